namespace AutoMate.Plugins.Cryptography.UI.Controls
{
    using AutoMate.Plugins.Cryptography.Data;
    using AutoMate.Plugins.UI;
    using AutoMate.Plugins.UI.WPF;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class KeyData
    {
        public string User { get; set; }
        public string Key { get; set; }
        public string Bits { get; set; }
    }

    /// <summary>
    /// Interaction logic for KeyDataGrid.xaml
    /// </summary>
    public partial class KeyDataGrid : UserControl
    {
        AutoMate.Plugins.UI.WPF.ActivityPropertyPane _parentPropertyPane;

        public AutoMate.Plugins.UI.WPF.ActivityPropertyPane ParentPropertyPane
        {
            get { return _parentPropertyPane; }
            set { _parentPropertyPane = value; }
        }

        public ObservableCollection<LegacyKey> KeyCollection = new ObservableCollection<LegacyKey>();

        public KeyDataGrid()
        {
            InitializeComponent();
            this.dataGrid.ItemsSource = this.KeyCollection;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show passphrase column].
        /// </summary>
        /// <value><c>true</c> if [show passphrase column]; otherwise, <c>false</c>.</value>
        public bool ShowPassphraseColumn
        {
            get
            {
                if (this.dataGrid.Columns[1].Visibility == Visibility.Visible)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (value)
                {
                    this.dataGrid.Columns[1].Visibility = Visibility.Visible;
                }
                else
                {
                    this.dataGrid.Columns[1].Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Called on Delete.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void OnDeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (0 != this.dataGrid.SelectedCells.Count)
            {
                DataGridCellInfo dataGridInfo = this.dataGrid.SelectedCells[0];

                ((System.Collections.IList)this.dataGrid.ItemsSource).Remove(dataGridInfo.Item);
            }
        }

        /// <summary>
        /// Handles the Click event of the TextBox_ButtonClick control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void TextBox_ButtonClick(object sender, RoutedEventArgs e)
        {
            _parentPropertyPane.LaunchExpressionBuilder(sender);
        }
    }
}
