/*
 * Shows conversion-setting report rows in a draggable window, grouped by GroupName, and can export
 * them as a CSV file. The constructor fills the grid through showReport before it stores the
 * controller and device info. btnSaveReport_Click later uses those two to find the output folder
 * and file name. Saving runs from btnSaveReport_Click, which builds the path and asks before
 * overwriting, to createReport, which copies the whole grid through the clipboard and writes that
 * CSV text to disk. The convert and close buttons both just close the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.TextFormatting;
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.Utility;
using System.Windows.Forms;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public partial class ConvertSettingReport : Window
    {
        /// <summary>
        /// Grouped view over mConvertReportList; it stays null when the constructor receives an
        /// empty list.
        /// </summary>
        public ICollectionView ConvertReportCollection { get; private set; }
        /// <summary>
        /// Holds the window's own copy of the rows passed in; the collection view wraps this list
        /// rather than the caller's.
        /// </summary>
        private List<ConvertSettingReportModel> mConvertReportList = new List<ConvertSettingReportModel>();
        private IController mController = null;
        private ConnectedDeviceInfo mProjectInfo = null;
        public ConvertSettingReport(IController ICONTROLLER, ConnectedDeviceInfo ProjectInfo, List<ConvertSettingReportModel> ReportList)
        {
            InitializeComponent();
            showReport(ReportList);
            mProjectInfo = ProjectInfo;
            mController = ICONTROLLER;
        }

        private void showReport(List<ConvertSettingReportModel> reportList)
        {
            Dictionary<string, string> groupNameList = new Dictionary<string, string>();
            // With an empty list, the grid keeps its markup visibility and no view or grouping is
            // created.
            if (reportList.Count > 0)
            {
                dgConvertSettingReport.Visibility = Visibility.Visible;
                foreach (ConvertSettingReportModel item in reportList)
                {
                    if (!groupNameList.ContainsKey(item.GroupName))
                    {
                        groupNameList.Add(item.GroupName, item.GroupName);
                    }
                    mConvertReportList.Add(item);
                }
                ConvertReportCollection = new ListCollectionView(mConvertReportList);
                dgConvertSettingReport.ItemsSource = ConvertReportCollection;
                // Rows with the same GroupName appear under one group header, in the order they
                // were added.
                ConvertReportCollection.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
            }
        }

        /// <summary>
        /// Only closes the window; this class starts no conversion itself.
        /// </summary>
        private void btnConv_Click(object sender, RoutedEventArgs e) { this.Close(); }

        private void btnClose_Click(object sender, RoutedEventArgs e) { this.Close(); }

        /// <summary>
        /// Limited to the left button because DragMove is only valid while the left mouse button is
        /// pressed.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        private void createReport(string filePath)
        {
            // The grid's own copy command produces the CSV. Selecting every cell with headers
            // included puts the grid text on the system clipboard, replacing whatever was there,
            // and the CSV format is then read back.
            dgConvertSettingReport.SelectAllCells();
            dgConvertSettingReport.ClipboardCopyMode = DataGridClipboardCopyMode.IncludeHeader;
            ApplicationCommands.Copy.Execute(null, dgConvertSettingReport);
            dgConvertSettingReport.UnselectAllCells();
            String result = (string)System.Windows.Clipboard.GetData(System.Windows.DataFormats.CommaSeparatedValue);
            // Only IOException, such as the file being open elsewhere, is caught; other exceptions
            // from writing propagate to the caller.
            try
            {
                StreamWriter file = new StreamWriter(filePath);
                file.WriteLine(result);
                file.Close();

                MessageBoxDisplay.Show("Report saved successfully in folder path selected under preference settings.", "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (IOException)
            {
                MessageBoxDisplay.Show("File in use.", "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnSaveReport_Click(object sender, RoutedEventArgs e)
        {
            string workingLocation = string.Empty;
            // The controller supplies the folder set under preference settings.
            this.mController.GetDefaultLocation(out workingLocation);

            string filenameWithNoExtension = System.IO.Path.GetFileNameWithoutExtension(mProjectInfo.DeviceKey);
            string path = workingLocation + @"\" + filenameWithNoExtension + "_Report.csv";

            if (File.Exists(path))
            {
                string message = "File already exists. Do you want to overwrite?";
                System.Windows.Forms.DialogResult overwrite = MessageBoxDisplay.Show(message, "KoolProg", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                // If the user answers No, nothing is written and no message is shown.
                if (overwrite == System.Windows.Forms.DialogResult.Yes)
                    createReport(path);
            }
            else
            {
                createReport(path);
            }
        }
    }
}
