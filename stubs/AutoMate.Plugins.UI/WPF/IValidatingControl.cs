// Stand-in for the host's plug-in SDK: a control that can show a validation message.

namespace AutoMate.Plugins.UI.WPF
{
    public interface IValidatingControl
    {
        /// <summary>
        /// Shows the message on the control.
        /// </summary>
        void FailValidation(string message);
    }
}
