// Stand-in for the host's plug-in SDK password box: a WPF password box (whose class is sealed)
// that can show a validation message. Its Password is not a dependency property, so the panes
// copy it to and from their binders by hand.

using System.Windows.Controls;

namespace AutoMate.Plugins.UI.WPF.Controls
{
    public class PasswordBox : UserControl, IValidatingControl
    {
        private readonly System.Windows.Controls.PasswordBox box = new System.Windows.Controls.PasswordBox();

        public PasswordBox()
        {
            Content = box;
        }

        public string Password
        {
            get { return box.Password; }
            set { box.Password = value; }
        }

        public void FailValidation(string message)
        {
            ActivityPropertyPane.ShowError(this, message);
        }
    }
}
