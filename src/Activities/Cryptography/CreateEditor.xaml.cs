/*
 * Provides the editor for a CreateActivity. Its validation handler accepts the activity only when
 * the container-name text box holds text.
 */
#region Using directives

using AutoMate.Plugins.Cryptography.Activities.Cryptography;
using AutoMate.Plugins.Cryptography.Binders.Cryptography;
using AutoMate.Plugins.Cryptography.Data;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Resources.Plugins.Cryptography;
using AutoMate.Utilities.v10;

#endregion

namespace AutoMate.Plugins.Cryptography.UI.Activities.Cryptography
{
    /// <summary>
    ///     Interaction logic for CreateEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof (CreateActivity), AutowireBinder = true)]
    public partial class CreateEditor
    {
        public CreateEditor()
        {
            InitializeComponent();

            ActivityValidating += CreateEditor_ActivityValidating;
        }

        private void CreateEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // IsValid starts false so that the early return leaves the activity rejected; it
            // becomes true only after the check passes.
            args.IsValid = false;

            if (!Validate(txtContainerName, !string.IsNullOrEmpty(txtContainerName.Text), R.ErrorCryptographyMissingContainerName)) return;

            args.IsValid = true;
        }
    }
}
