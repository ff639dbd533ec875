// Stand-in for the host's plug-in SDK text box: a text box with a button beside it, whose click
// is raised as ButtonClick with the text box as sender (the panes open the expression builder
// from it).

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AutoMate.Plugins.UI.WPF.Controls
{
    public class TextBox : UserControl, IValidatingControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly RoutedEvent ButtonClickEvent = EventManager.RegisterRoutedEvent("ButtonClick", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(TextBox));

        public TextBox()
        {
            var box = new System.Windows.Controls.TextBox();
            box.SetBinding(System.Windows.Controls.TextBox.TextProperty,
                new Binding("Text") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var button = new Button { Content = "...", Width = 24 };
            button.Click += (s, e) => RaiseEvent(new RoutedEventArgs(ButtonClickEvent, this));
            DockPanel.SetDock(button, Dock.Right);
            Content = new DockPanel { Children = { button, box } };
        }

        public event RoutedEventHandler ButtonClick
        {
            add { AddHandler(ButtonClickEvent, value); }
            remove { RemoveHandler(ButtonClickEvent, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public void FailValidation(string message)
        {
            ActivityPropertyPane.ShowError(this, message);
        }
    }
}
