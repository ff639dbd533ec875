/*
 * Reports a failed field check from outside an editor's own validation. It switches the window to
 * its action tab, opens the nearest collapsed Expander around the control, and then shows the
 * error on the control itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;

namespace AutoMate.Plugins.Cryptography.UI
{
    public class Utilities
    {
        /// <summary>
        /// Returns true at once when the check passed; otherwise always returns false, and a
        /// control that is not a UserControl fails without showing any message.
        /// </summary>
        public static bool ValidateOutside(IValidatingControl control, bool validationPassed, string errorMessage, ActionEditor actionWindow)
        {
            if (validationPassed)
                return true;

            var userControl = control as UserControl;
            if (userControl == null)
                return false;

            if (actionWindow != null)
                actionWindow.OpenActionTab();

            Expander expander = null;
            // Walks up the visual tree and stops at the first Expander, which is the one closest
            // to the control.
            for (var dependencyObject = VisualTreeHelper.GetParent(userControl);
                dependencyObject != null;
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject))
            {
                if (dependencyObject is Expander)
                {
                    expander = (Expander)dependencyObject;
                    break;
                }
            }

			// Is this control inside a collapsed Expander (whether its a primary expander on the view model or a nested control in another expander)?
            if (expander != null && !expander.IsExpanded)
            {
				expander.IsExpanded = true;

				// Validate outside again now that the expander is open.
				PerformDelayedValidation();
				// The recursive call finds the same expander now open, so it takes the else branch
				// and shows the error. An outer expander that is still collapsed is not opened.
				ValidateOutside(control, validationPassed, errorMessage, actionWindow);
			}
            else
            {
                // Scrolls the control into view and refreshes layout before flagging it, so the
                // message appears on a visible control.
                userControl.BringIntoView();
                userControl.UpdateLayout();
                control.FailValidation(errorMessage);
            }

            return false;
        }

		/// <summary>
		/// Starts a 250 ms dispatcher timer whose tick handler only stops it.
		/// </summary>
		private static void PerformDelayedValidation()
		{
			var t = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
			t.Tick += (s, a) => t.Stop();
			t.Start();
		}

    }
}
