/*
 * Shows the tables of a DataSet in a debug window: the constructor sizes and titles the window,
 * fills a combo box with the sorted table names, and shows the requested table in a data grid.
 * Each later combo box selection swaps the grid to the chosen table's default view.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;

namespace Cyvofen.Core.DebugViews
{
    /// <summary>
    /// Interaction logic for DebugProjectTablesWindow.xaml
    /// </summary>
    public partial class DebugProjectTablesWindow : Window
    {
        /// <summary>
        /// Set once in the constructor; the selection handler looks up tables here by the name
        /// chosen in the combo box.
        /// </summary>
        private DataSet _DataSet = null;

        /// <summary>
        /// Creates a instance of the window.
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="tableName"></param>
        public DebugProjectTablesWindow(DataSet dataSet, string tableName)
        {
            InitializeComponent();
            _DataSet = dataSet;

            // Takes a quarter of the primary screen's height and half its width, so a 1920×1080
            // work area gives about 960×270.
            Height = SystemParameters.FullPrimaryScreenHeight / 4;
            Width = SystemParameters.FullPrimaryScreenWidth / 2;

            // Set window title
            if (_DataSet.DataSetName == "ProjectDataSet")
            {
                // get name
                DataRow settingsRow = _DataSet.Tables["Settings"].Rows[0];
                // A project data set takes its title from the Name column of the first Settings
                // row, so that table needs at least one row.
                string name = (string)settingsRow["Name"];
                Title = "DEBUG-TABLES => " + name;
            }
            else
            {
                Title = _DataSet.DataSetName;
            }

            // Generate list of tables
            var tableNameList = new List<string>();
            foreach (DataTable table in _DataSet.Tables)
            {
                tableNameList.Add(table.TableName);
            }
            // The list is sorted, so the combo box order can differ from the order of the tables
            // in the DataSet.
            tableNameList.Sort();

            theComboBox.ItemsSource = tableNameList;
            // tableName must be one of the DataSet's table names. The handler is attached only
            // after the first selection is made, so that selection does not run it.
            theComboBox.SelectedIndex = theComboBox.Items.IndexOf(tableName);
            theComboBox.SelectionChanged += handler_theComboBox_SelectionChanged;

            // Show first table
            theDataGrid.ItemsSource = _DataSet.Tables[tableName].DefaultView;
        }

        /// <summary>
        /// Reads the selection back as a string, because the combo box items are the table names
        /// from the list above.
        /// </summary>
        void handler_theComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Show selected table
            theDataGrid.ItemsSource = _DataSet.Tables[(string)theComboBox.SelectedItem].DefaultView;
        }
    }
}
