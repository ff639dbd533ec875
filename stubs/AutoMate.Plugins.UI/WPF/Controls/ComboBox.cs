// Stand-in for the host's plug-in SDK combo box: a WPF combo box whose DropDownOpened is a routed
// event, so that its handlers take RoutedEventArgs.

using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AutoMate.Plugins.UI.WPF.Controls
{
    public class ComboBox : UserControl, IValidatingControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ComboBox));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ComboBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly RoutedEvent DropDownOpenedEvent = EventManager.RegisterRoutedEvent("DropDownOpened", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(ComboBox));

        private readonly System.Windows.Controls.ComboBox box = new System.Windows.Controls.ComboBox();

        public ComboBox()
        {
            box.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { Source = this });
            box.SetBinding(System.Windows.Controls.ComboBox.TextProperty,
                new Binding("Text") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            box.DropDownOpened += (s, e) => RaiseEvent(new RoutedEventArgs(DropDownOpenedEvent, this));
            Content = box;
        }

        public event RoutedEventHandler DropDownOpened
        {
            add { AddHandler(DropDownOpenedEvent, value); }
            remove { RemoveHandler(DropDownOpenedEvent, value); }
        }

        public bool IsEditable
        {
            get { return box.IsEditable; }
            set { box.IsEditable = value; }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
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
