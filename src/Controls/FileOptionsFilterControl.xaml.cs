/*
 * Code-behind for a file-options filter user control; it only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace AutoMate.Plugins.Cryptography.UI.Controls
{
    /// <summary>
    /// Interaction logic for FileOptionsFilterControl.xaml
    /// </summary>
    public partial class FileOptionsFilterControl : UserControl
    {
        public FileOptionsFilterControl()
        {
            InitializeComponent();
        }
    }
}
