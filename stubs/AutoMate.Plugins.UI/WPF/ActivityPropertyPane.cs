// Stand-in for the host's plug-in SDK: the base of the property panes. The host's step editor
// (ActionEditor) opens a step in a pane and saves the step through it.

using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AutoMate.Plugins.UI.WPF
{
    public class ActivityPropertyPane : UserControl
    {
        public event ActivityChangedEventHandler ActivityChanged;

        public event ActivityChangingEventHandler ActivityChanging;

        public event ActivityValidateEventHandler ActivityValidating;

        /// <summary>
        /// The step editor the pane sits in.
        /// </summary>
        public ActionEditor ActionWindow { get; internal set; }

        /// <summary>
        /// The step's binder, which the pane's controls are bound to.
        /// </summary>
        public object Binder
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        private bool AutowireBinder
        {
            get
            {
                var presentation = GetType().GetCustomAttribute<ActivityPresentationAttribute>();
                return presentation != null && presentation.AutowireBinder;
            }
        }

        /// <summary>
        /// Shows the message on the control when validation did not pass; returns whether it did.
        /// </summary>
        public bool Validate(IValidatingControl control, bool validationPassed, string errorMessage)
        {
            if (!validationPassed)
                control.FailValidation(errorMessage);
            return validationPassed;
        }

        /// <summary>
        /// The same as Validate, for a control that is no IValidatingControl.
        /// </summary>
        public bool ValidatePlain(Control control, bool validationPassed, string errorMessage)
        {
            if (!validationPassed)
                ShowError(control, errorMessage);
            return validationPassed;
        }

        internal static void ShowError(Control control, string message)
        {
            control.ToolTip = message;
            control.BorderBrush = Brushes.Red;
            control.BorderThickness = new Thickness(1);
        }

        /// <summary>
        /// Stands in for the host's expression builder, which is not rebuilt: it lets the user
        /// edit the text of the text box whose button was clicked, and writes it back on OK.
        /// </summary>
        public void LaunchExpressionBuilder(object sender)
        {
            var target = (Controls.TextBox)sender;
            var expression = new System.Windows.Controls.TextBox { Text = target.Text, AcceptsReturn = true, MinWidth = 300, MinHeight = 80 };
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            var builder = new Window
            {
                Title = "Expression builder",
                Owner = ActionWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                Content = new StackPanel { Margin = new Thickness(4), Children = { expression, ok } }
            };
            ok.Click += (s, e) => builder.DialogResult = true;
            if (builder.ShowDialog() == true)
                target.Text = expression.Text;
        }

        internal void OpenStep(object binder)
        {
            if (AutowireBinder)
                Binder = binder;
            if (ActivityChanged != null)
                ActivityChanged(this, new ActivityChangedEventArgs(binder));
        }

        internal bool SaveStep(IDictionary<string, string> parameters)
        {
            var validation = new ActivityValidateEventArgs { IsValid = true };
            if (ActivityValidating != null)
                ActivityValidating(this, validation);
            if (!validation.IsValid)
                return false;

            if (ActivityChanging != null)
                ActivityChanging(this, new ActivityChangingEventArgs(parameters));
            if (AutowireBinder)
                Binder.GetType().GetMethod("Save").Invoke(Binder, new object[] { parameters, this });
            return true;
        }
    }
}
