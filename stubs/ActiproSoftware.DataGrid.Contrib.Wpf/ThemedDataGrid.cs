// Stand-in for the themed data grid of the grid library that KeyDataGrid uses: a plain WPF
// DataGrid, with the library's theming left out.

namespace ActiproSoftware.Windows.Controls.DataGrid
{
    public class ThemedDataGrid : System.Windows.Controls.DataGrid
    {
    }
}
