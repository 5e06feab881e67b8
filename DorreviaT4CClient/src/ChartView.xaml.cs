#pragma warning disable 8632, 8600, 8618, 8602, 8625, 8603, 8604

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Resources;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Forms.DataVisualization.Charting;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Dorrevia.T4CClient.Utility;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using MessageBox = Dorrevia.Utility.MessageBoxDisplay;
using Timer = System.Threading.Timer;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Drawing.Color;
using Application = System.Windows.Application;
using MenuItem = System.Windows.Controls.MenuItem;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public partial class ChartView : Window, IView, IDiscoveryStatus, IChartView
    {
        /// <summary>
        /// The six mName fields are set by the SetName methods or read back from a loaded file
        /// header. mName0 also selects product-specific behaviour in the label texts, the °F unit
        /// lookup and parameter registration; some of those comparisons are exact and some go
        /// through ToUpper.
        /// </summary>
        private string mName0 = null;
        private string mName1 = null;
        /// <summary>
        /// Holds only the SeriesInfo most recently built by addSeriesCollection; each entry is also
        /// stored in mSeriesCollection, and that dictionary is what the other methods read.
        /// </summary>
        private SeriesInfo mSeriesInfo;
        private string mName4 = null;
        private string mName5 = null;
        private string mName3 = null;
        /// <summary>
        /// One-shot auto-stop timer created by startEngine when a log period other than Manual is
        /// chosen. It runs stopEngine(object) on a thread-pool thread, and ResetView disposes it
        /// and sets it back to null.
        /// </summary>
        private System.Threading.Timer mPlotPeriodTimer = null;
        /// <summary>
        /// Created stopped in Init and armed for five seconds by showPlottingToolTipHelp. Its
        /// callback closes the hint through the dispatcher because timer callbacks do not run on
        /// the UI thread.
        /// </summary>
        private System.Threading.Timer mPlottingToolTipHelpClosingTimer = null;

        /// <summary>
        /// Palette indexed by parameter position: series i and grid row i take mColors[i]
        /// (mColors[i - 1] for file column i), so more than 20 parameters make the index throw.
        /// Each entry must be a SolidColorBrush, because its colour is cast and copied into a
        /// System.Drawing.Color for the chart series.
        /// </summary>
        public Brush[] mColors = new Brush[] { Brushes.Red, Brushes.Green, Brushes.Blue,
        Brushes.Orange,Brushes.Black,Brushes.Violet,Brushes.Yellow,Brushes.DarkBlue,
        Brushes.SkyBlue,Brushes.DarkGray,Brushes.Beige,Brushes.BlanchedAlmond,Brushes.BlueViolet,
        Brushes.Brown,Brushes.Coral,Brushes.Cornsilk,Brushes.Cyan,Brushes.DarkMagenta,Brushes.DarkSeaGreen,Brushes.Gold
        };

        public ObservableCollection<ParameterInfo> ParameterItems { get; set; } = new ObservableCollection<ParameterInfo>();

        private bool mIsChartRunning = false;
        /// <summary>
        /// Defaults to CHART. Init branches on it once, so SetMode must be called before Init for
        /// DATALOADER.
        /// </summary>
        private FunctionMode mMode = FunctionMode.CHART;
        private string mName2 = string.Empty;
        private string mFilePath = string.Empty;
        /// <summary>
        /// Index of the grid row that updateReadCycle expects to match next. It advances once per
        /// plotted parameter per cycle and wraps to zero at the row count, which keeps it aligned
        /// with mParameterList as long as the rows were added in that order.
        /// </summary>
        private int mGridCount = 0;
        /// <summary>
        /// Folder for automatic CSV logs, fetched from the controller in Init; UpdateStatus checks
        /// that it exists before creating a log file.
        /// </summary>
        string mDefaultLocation = string.Empty;

        private IHomePage mHomePage = null;
        /// <summary>
        /// Singleton obtained in Init only when a controller is set; Window_Closing uses it to
        /// re-enable notifications.
        /// </summary>
        private HomePage homePage = null;

        /// <summary>
        /// Windows Forms chart hosted in charthost. UnInit sets it to null, which turns the toggle
        /// methods into no-ops.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart mChart = null;

        // The X-axis of the chart
        Axis mAxisX = null;
        // The Y-axis of the chart
        Axis mAxisY = null;

        /// <summary>
        /// Writes usage events, error messages and CSV text. LogEngineData is used both for the
        /// automatic log file and for Save As CSV.
        /// </summary>
        private ILogFile mLogFile = new LogFile();
        private string mLogFilePath = string.Empty;

        private readonly object mLogFilePathLock = new object();

        /// <summary>
        /// Series metadata keyed by the trimmed parameter key in live mode, or by the key column of
        /// the file header in replay mode. loadSeriesFromFile maps data column i to ElementAt(i -
        /// 1), so it relies on that call returning the series added for column i.
        /// </summary>
        private Dictionary<string, SeriesInfo> mSeriesCollection = new Dictionary<string, SeriesInfo>();
        /// <summary>
        /// Device parameters supplied by the caller and keyed by trimmed key. Live-mode lookups
        /// index it directly and throw when a listed key is absent; only the header loop in
        /// UpdateStatus skips such keys.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection = new Dictionary<string, IParameter>();
        private IController mController = null;

        /// <summary>
        /// Set by startEngine and cleared once UpdateStatus has created the log file, so each start
        /// produces at most one new log file even if the engine-started status arrives again.
        /// </summary>
        private bool IsChartReadWriteEngine = false;
        /// <summary>
        /// Keys to plot, in grid and legend order. Entries may carry surrounding spaces, so every
        /// use trims them.
        /// </summary>
        private List<string> mParameterList = new List<string>();
        /// <summary>
        /// Extra keys read for two product names; startEngine merges mParameterList into this list
        /// without duplicates.
        /// </summary>
        private List<string> mSpecialParameterList = new List<string>();
        private string mDeviceKey = string.Empty;
        private IProductConfig mProductConfig = null;
        private IMAPMgr mMapMgr = null;
        private IView mParentView = null;
        /// <summary>
        /// Seconds between read cycles, set by startEngine from cmbSecs or from the file's interval
        /// line. It is a divisor in getScaleViewSize and getInterval, so it must be non-zero before
        /// either of them runs.
        /// </summary>
        private int mPlotIntervalInSec = 0;
        /// <summary>
        /// Auto-stop period in seconds, parsed from cmbLogPeriod by startEngine.
        /// </summary>
        private int mPlotPeriodInSec = 0;

        /// <summary>
        /// Read and written under mLogFilePathLock. The path set on engine start is the one
        /// updateReadCycle later appends to.
        /// </summary>
        public string LogFilePath
        { 
            get 
            {
                string lTempLogFilePath = string.Empty;
                lock (mLogFilePathLock)
                {
                    lTempLogFilePath = mLogFilePath;
                }
                return lTempLogFilePath;
            }

            set
            {
                lock (mLogFilePathLock)
                {
                    mLogFilePath = value;
                }
            }
        }

        private bool mLog = false;
        private readonly object mLogLock = new object();
        /// <summary>
        /// Decides for each cycle whether its CSV line also goes to LogFilePath. It is toggled by
        /// cbLog and guarded by mLogLock.
        /// </summary>
        public bool Log
        {
            get
            {
                bool lLog = false;
                lock (mLogLock)
                {
                    lLog = mLog;
                }
                return lLog;
            }
            set
            {
                lock (mLogLock)
                {
                    mLog = value;
                }
            }
        }

        private string mParameterNameColumnName = string.Empty;
        private string mUnitColumnName = string.Empty;
        private string mMenuCodeColumnName = string.Empty;
        private string mEnumColumnName = string.Empty;
        private string mUnitSetting = string.Empty;
        private string mDecimalColumnName = string.Empty;
        private ResourceManager mResourceMgr = null;
        private CultureInfo mCultureKey = null;
        private Stopwatch mCycleStopWatch = new Stopwatch();
        private readonly object mIsChartRunningLock = new object();
        /// <summary>
        /// True from startEngine until a stop or handleCloseView. updateReadCycle checks it to drop
        /// cycles queued after a stop, and UnInit checks it to block closing during a run; every
        /// access goes through mIsChartRunningLock.
        /// </summary>
        public bool IsChartRunning
        {
            get
            {
                bool lIsChartRunning = false;
                lock (mIsChartRunningLock)
                {
                    lIsChartRunning = mIsChartRunning;
                }
                return lIsChartRunning;
            }

            set
            {
                lock (mIsChartRunningLock)
                {
                    mIsChartRunning = value;
                }
            }
        }

        /// <summary>
        /// Whole-session CSV text. UpdateStatus clears it and writes the header on each engine
        /// start, updateReadCycle appends one row per cycle, and Save As CSV writes it out; it
        /// stays null until the first engine start.
        /// </summary>
        private StringBuilder mSBLog = null;

        public ChartView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Show opens the window modelessly and returns at once, unlike ShowDialog.
        /// </summary>
        public void DisplayDialog()
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Show();
        }

        public void SetParentView(IView ParentView)
        {
            mParentView = ParentView;
        }

        public void SetName0(string Name)
        {
            mName0 = Name;
        }

        public void SetName1(string Name)
        {
            mName1 = Name;
        }

        public void SetName2(string Name)
        {
            mName2 = Name;
        }

        public void SetName3(string Name)
        {
            mName3 = Name;
        }

        public void SetName4(string Name)
        {
            mName4 = Name;
        }

        public void SetName5(string Name)
        {
            mName5 = Name;
        }

        public void SetIMAPMGR(IMAPMgr IMAPMGR)
        {
            mMapMgr = IMAPMGR;
        }

        public void SetHomePage(IHomePage HOMEPAGE)
        {
            mHomePage = HOMEPAGE;
        }


        public void SetIPRODUCTCONFIG(IProductConfig IPRODUCTCONFIG)
        {
            mProductConfig = IPRODUCTCONFIG;
        }

        public void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection)
        {
            mParameterCollection = ParameterCollection;
        }


        /// <summary>
        /// Rebuilds the series and grid rows from the new list. addSeriesCollection needs
        /// mParameterCollection, mController and mDeviceKey already set, and it reads the
        /// column-name fields that Init fills, so the names and menu codes it gets depend on
        /// whether Init has run. A key already in mSeriesCollection makes Dictionary.Add throw.
        /// </summary>
        public void SetParameterList(List<string> ParameterList)
        {
            mParameterList = ParameterList;
            addSeriesCollection();
            addRowsToGrid();
        }

        public void SetAlarmList(List<string> AlarmParameterList)
        {
            // The list reference itself is kept, so the additions made by startEngine land in the
            // caller's list.
            mSpecialParameterList = AlarmParameterList;
        }

        public void SetDeviceKey(string DeviceKey)
        {
            mDeviceKey = DeviceKey;
        }

        public void SetMode(FunctionMode Mode)
        {
            mMode = Mode;
        }

        public void SetFilePath(string FilePath)
        {
            mFilePath = FilePath;
        }

        public void ShowProgress()
        {
        }

        /// <summary>
        /// Sets the chart name
        /// </summary>
        public string getChartName()
        {
            // Builds the text from localized labels and three mName fields, each as label:value
            // followed by a space. The result is stored in mChart.Name as well as returned, so
            // mResourceMgr and mChart must already exist; Init calls this after creating both.
            mChart.Name = (mResourceMgr.GetString("Product", mCultureKey) + ":" + mName0 + " ");
            mChart.Name += (mResourceMgr.GetString("Model", mCultureKey) + ":" + mName1 + " ");
            // For one product name the third label comes from the Application resource instead of
            // Code. The comparison goes through ToUpper, so the case of mName0 does not matter
            // here, but mName0 must not be null.
            if (mName0.ToUpper() == "ETC1HX")
            {
                mChart.Name += (mResourceMgr.GetString("Application", mCultureKey) + ":" + mName3);
            }
            else
            {
                mChart.Name += (mResourceMgr.GetString("Code", mCultureKey) + ":" + mName3);
            }
            return mChart.Name;
        }

        /// <summary>
        /// Builds the chart and the option lists and always returns 1. It must run after the Set
        /// methods, because it reads mMode, mFilePath, the mName fields, mProductConfig, mMapMgr
        /// and mController. It must also run before any toggle, scale or engine method, since those
        /// rely on mChart, mAxisX and mAxisY.
        /// </summary>
        public int Init()
        {
            // Both times are Timeout.Infinite, so the timer does not fire until
            // showPlottingToolTipHelp arms it.
            mPlottingToolTipHelpClosingTimer = new Timer(ToolTipClosingCallBack, null, Timeout.Infinite, Timeout.Infinite);

            mChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            // The Windows Forms chart becomes the child of the WPF host and is drawn inside this
            // window; OpenGraph later reads it back from charthost.Child.
            charthost.Child = mChart;

            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

            string lKey = String.Empty;
            // Without a controller, the culture and default location are never set. mCultureKey
            // stays null, so GetString falls back to the current UI culture, and homePage also
            // stays null.
            if (mController != null)
            {
                homePage = HomePage.GetInstance(mController);
                int lResult = mController.GetDefaultLanguage(out lKey);
                mController.GetDefaultLocation(out mDefaultLocation);
                if (lResult == RetCode.OK)
                {
                    lResult = mController.GetLanguageCulture(lKey, out mCultureKey);
                    if (lResult == RetCode.OK)
                    {
                        // Setting both cultures on the current thread affects later formatting and
                        // parsing, including float.Parse in updateReadCycle and the numbers shown
                        // in the grid.
                        Thread.CurrentThread.CurrentCulture = mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
                }
            }
            mChart.GetToolTipText += mChart_GetToolTipText;

            dpSettings.Visibility = System.Windows.Visibility.Hidden;
            dgParametersInfo.Visibility = System.Windows.Visibility.Visible;

            // These items are parsed by splitting on spaces: the first word is the count, and "Hr"
            // in the second word means hours. Any new entry must keep the "N Min view" or "N Hr
            // view" shape.
            cmbScaleView.Items.Add("1 Min view");
            cmbScaleView.Items.Add("15 Min view");
            cmbScaleView.Items.Add("30 Min view");
            cmbScaleView.Items.Add("1 Hr view");
            cmbScaleView.Items.Add("6 Hr view");
            cmbScaleView.Items.Add("12 Hr view");
            cmbScaleView.Items.Add("24 Hr view");

            // Both indices are set before the SelectionChanged handlers are attached, so no scale
            // recomputation runs during Init while mPlotIntervalInSec may still be zero.
            cmbScaleView.SelectedIndex = 0;

            // getInterval compares the selected text with these same resource strings, so both
            // must be fetched with the same culture.
            cmbInterval.Items.Add(mResourceMgr.GetString("LabelInSec", mCultureKey));
            cmbInterval.Items.Add(mResourceMgr.GetString("LabelInMin", mCultureKey));
            cmbInterval.Items.Add(mResourceMgr.GetString("LabelInHour", mCultureKey));

            cmbInterval.SelectedIndex = 0;

            cmbScaleView.SelectionChanged += cmbScaleView_SelectionChanged;
            cmbInterval.SelectionChanged += cmbInterval_SelectionChanged;

            hideProgress();

            // Replay mode: the file supplies the series, names and interval, and the live controls
            // are hidden because no engine runs.
            if (mMode == FunctionMode.DATALOADER)
            {
                gridInterval.Visibility = System.Windows.Visibility.Hidden;
                btnStop.Visibility = System.Windows.Visibility.Hidden;
                mChart.Series.Clear();
                // loadSeriesFromFile adds the chart area only when the file exists, and the
                // ChartAreas[0] reads that follow need that area.
                loadSeriesFromFile(mFilePath);

                //plot chart
                mAxisX = mChart.ChartAreas[0].AxisX;
                mAxisY = mChart.ChartAreas[0].AxisY;
                mChart.ChartAreas[0].CursorX.IsUserEnabled = true;
                mChart.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;

                mAxisX.ScrollBar.IsPositionedInside = true;
            }
            else if (mMode == FunctionMode.CHART)
            {
                // Live mode: the chart, legend and option lists are set up here, but series join
                // the chart only when updateReadCycle adds their first point.
                mChart.Name = getChartName();

                // Create a title for the chart
                Title lTitle = new Title(mChart.Name,
                  Docking.Top, new Font("Arial", 10), Color.Black);

                mChart.ChartAreas.Add("Line chart");

                // Add the title to the Chart
                mChart.Titles.Add(lTitle);

                // The title stays hidden until startEngine shows it.
                mChart.Titles[0].Visible = false;

                // Setting for ChartArea
                mAxisX = mChart.ChartAreas[0].AxisX;
                mAxisY = mChart.ChartAreas[0].AxisY;

                mAxisX.Title = mResourceMgr.GetString("Time", mCultureKey);
                mAxisY.Title = mResourceMgr.GetString("Parameters", mCultureKey);

                mChart.ChartAreas[0].CursorX.IsUserEnabled = true;
                mChart.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
                mAxisX.ScrollBar.IsPositionedInside = true;

                // Legend
                Legend lLegend = new Legend(mDeviceKey);
                // The legend is named after mDeviceKey, and addSeriesCollection gives each series
                // that same legend name, so the device key must not change between the two.
                lLegend.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Right;
                lLegend.Title = mResourceMgr.GetString("Parameters", mCultureKey);
                mChart.Legends.Add(lLegend);

                //plot parameters

                string lParameterDispaly = string.Empty;

                // The product config names the display table for mName0, and the map manager
                // resolves which column of it holds the name, enum, unit and menu code. These
                // column names are used by every GetColumnValue call afterwards.
                mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out lParameterDispaly);

                mMapMgr.GetColumnName(lParameterDispaly, "Name", out mParameterNameColumnName);
                mMapMgr.GetColumnName(lParameterDispaly, "Enum", out mEnumColumnName);
                mMapMgr.GetColumnName(lParameterDispaly, "Unit", out mUnitColumnName);
                mMapMgr.GetColumnName(lParameterDispaly, "MenuCode", out mMenuCodeColumnName);
                mController.GetTempratureUnit(out mUnitSetting);


                gridInterval.Visibility = System.Windows.Visibility.Visible;
                btnStop.Visibility = System.Windows.Visibility.Visible;
                txtName1.Text = mName1;
                // Substring(0, 8) requires mName3 to have at least eight characters; a shorter
                // value throws.
                txtName2.Text = mName3.Substring(0, 8);
                txtName3.Text = setRightTopText();
                txtName4.Text = setBottomLeftText();

                // Offers 1 to 60 seconds as "N Sec interval", and startEngine reads the number
                // from the first word.
                for (int i = 1; i < 61; i++)
                {
                    cmbSecs.Items.Add(i.ToString() + " Sec interval");
                }

                // startEngine parses the first word as the count and uses Min or Hr to pick the
                // unit. Manual means no auto-stop timer.
                cmbLogPeriod.Items.Add("Manual");
                cmbLogPeriod.Items.Add("30 Min");
                cmbLogPeriod.Items.Add("1 Hr");
                cmbLogPeriod.Items.Add("3 Hr");
                cmbLogPeriod.Items.Add("6 Hr");
                cmbLogPeriod.Items.Add("12 Hr");
                cmbLogPeriod.Items.Add("24 Hr");
                cmbLogPeriod.Items.Add("48 Hr");
                cmbLogPeriod.Items.Add("72 Hr");

                // Save and print stay disabled until ResetView enables them after a run stops.
                btnSave.IsEnabled = false;
                btnchartPrinter.IsEnabled = false;
            }

            // All three display options start off. updateReadCycle applies labels and legend again
            // when their checkboxes are checked, because series join the chart only with their
            // first point.
            toggleGridLine(false);
            toggleLabel(false);
            toggleLegend(false);

            return 1;
        }

        /// <summary>
        /// Chooses the name field for the bottom-left text, which is also the Application header
        /// line. Three product names take mName4 (one compared exactly, two after ToUpper), the
        /// rest take mName5, and one further product name takes mName2; the literal "Not Used"
        /// becomes empty.
        /// </summary>
        private string setBottomLeftText()
        {
            string lTemp = (mName0 == "AK-CC55" || mName0.ToUpper() == "EKE1X" || mName0.ToUpper() == "AK-CC25") ? mName4 : mName5;
            if (mName0.ToUpper() == "ETC1HX")
            {
                lTemp = mName2;
            }

            if (lTemp == "Not Used")
            {
                lTemp = string.Empty;
            }
            return lTemp;
        }

        /// <summary>
        /// Chooses the top-right text, which is also the Version header line: mName2 for two exact
        /// product names and for a third one compared after ToUpper, otherwise mName4.
        /// </summary>
        private string setRightTopText()
        {
            string lTemp = (mName0 == "AK-CC55" || mName0 == "AK-CC25") ? mName2 : mName4;
            if (mName0.ToUpper() == "EKE1X")
            {
                lTemp = mName2;
            }

            return lTemp;
        }

        /// <summary>
        /// Reads the CSV that a live run writes: six "label:value" header lines, a column header
        /// line, then one row per cycle; a missing file does nothing. Header lines are taken by
        /// position, not by label, and fill mName0, mName1, mName3, mName4, mName2 and the interval
        /// in that order.
        /// </summary>
        private void loadSeriesFromFile(string filePath)
        {
            string contents = string.Empty;
            int j = 0;
            if (File.Exists(filePath))
            {
                mDeviceKey = filePath.Split('.')[0];
                mChart.Name = filePath;

                // Create a title for the chart
                Title lTitle = new Title(mChart.Name,
                  Docking.Top, new Font("Arial", 10), Color.Black);

                mChart.ChartAreas.Add("Line chart");

                // Add the title to the Chart
                mChart.Titles.Add(lTitle);


                mChart.Titles[0].Visible = true;

                // Setting for ChartArea
                mAxisX = mChart.ChartAreas[0].AxisX;
                mAxisY = mChart.ChartAreas[0].AxisY;

                mAxisX.Title = mResourceMgr.GetString("Time", mCultureKey);
                mAxisY.Title = mResourceMgr.GetString("Parameters", mCultureKey);

                using (FileStream lFS = File.OpenRead(filePath))
                {
                    StreamReader lReader = new StreamReader(lFS);
                    if (lReader != null)
                    {
                        while (!lReader.EndOfStream)
                        {
                            contents = lReader.ReadLine();
                            //product info

                            if ((mSeriesCollection.Count) <= 0)
                            {
                                if (contents.IndexOf(":") != -1)
                                {
                                    // Split(':')[1] takes the text after the first colon up to any
                                    // second colon. A "UTF8" prefix before "Product:" on a
                                    // first-run file therefore does not reach mName0.
                                    mName0 = contents.Split(':')[1];
                                    contents = lReader.ReadLine();

                                    mName1 = contents.Split(':')[1];
                                    contents = lReader.ReadLine();

                                    mName3 = contents.Split(':')[1];
                                    contents = lReader.ReadLine();

                                    mName4 = contents.Split(':')[1];
                                    contents = lReader.ReadLine();

                                    mName2 = contents.Split(':')[1];
                                    contents = lReader.ReadLine();

                                    // Int32.Parse throws on a non-numeric interval, and the
                                    // exception leaves this method.
                                    mPlotIntervalInSec = Int32.Parse(contents.Split(':')[1]);

                                    txtName1.Text = mName1;
                                    txtName2.Text = mName3;
                                    txtName3.Text = mName4;
                                    // The values "0000" and "0" leave the bottom-left text
                                    // unchanged.
                                    if ((mName2 != "0000") && (mName2 != "0"))
                                    {
                                        txtName4.Text = mName2;
                                    }

                                    // The product image is loaded only here, after mName0, mName1
                                    // and mName2 are known, because UI_Loaded loads it only in
                                    // live mode.
                                    loadProductHelpImage();

                                    contents = lReader.ReadLine();
                                    // Column 0 is the time, and each later column describes one
                                    // series.
                                    string[] SeriesName = contents.Split(',');

                                    for (int i = 1; i < SeriesName.Length; i++)
                                    {
                                        string key = string.Empty;
                                        string parameterName = string.Empty;
                                        string menuCode = string.Empty;

                                        Series series = new Series();
                                        // The current format is "name (unit)|menuCode|key", and
                                        // with only two parts the name doubles as the key. For
                                        // example "Temp (°C)|m1|k1" gives key k1, name "Temp (°C)"
                                        // and menu code m1.
                                        if (SeriesName[i].IndexOf("|") != -1)
                                        {
                                            parameterName = SeriesName[i].Split('|')[0];
                                            menuCode = SeriesName[i].Split('|')[1];
                                            int lParamInfoLen = SeriesName[i].Split('|').Length;
                                            if (lParamInfoLen > 2)
                                            {
                                                key = SeriesName[i].Split('|')[2];
                                            }
                                            else
                                            {
                                                key = parameterName;
                                            }
                                            key = key.Trim();
                                            parameterName = parameterName.Trim();
                                            menuCode = menuCode.Trim();
                                        }
                                        else
                                        {
                                            // Backward compatibility (1.9 or less version)
                                            // Parameters are saved like (Control temp,....) instead of (Control temp|r01|1),....
                                            parameterName = SeriesName[i].Trim();
                                            parameterName = parameterName.Trim();
                                            key = parameterName;
                                        }

                                        series.Name = key;
                                        series.ChartType = SeriesChartType.Line;
                                        series.MarkerSize = 5;
                                        series.XValueType = ChartValueType.DateTime;
                                        series.LabelFormat = "{0:0.0,}";
                                        series.IsVisibleInLegend = false;
                                        SeriesInfo lSeriesInfo = new SeriesInfo();
                                        lSeriesInfo.Series = series;
                                        lSeriesInfo.ParameterName = parameterName;
                                        lSeriesInfo.MenuCode = menuCode;
                                        // Column i takes colour i - 1, the same index that live
                                        // mode gives parameter i - 1.
                                        Brush lColor = mColors[i - 1];
                                        SolidColorBrush lSolidColor = (SolidColorBrush)lColor;
                                        series.Color = System.Drawing.Color.FromArgb(lSolidColor.Color.A, lSolidColor.Color.R, lSolidColor.Color.G, lSolidColor.Color.B);
                                        lSeriesInfo.COLOR = mColors[i - 1];
                                        // Duplicate keys in the header make Dictionary.Add throw.
                                        mSeriesCollection.Add(series.Name, lSeriesInfo);
                                        if (!mChart.Series.Contains(lSeriesInfo.Series))
                                        {
                                            mChart.Series.Add(lSeriesInfo.Series);
                                        }

                                        // Rows are added in column order, so grid row i - 1
                                        // belongs to data column i in the loop below.
                                        dgParametersInfo.Items.Add(new ParameterInfo() { IsPlotted = true, Key = key, ParameterName = parameterName, MenuCode = menuCode, Value = string.Empty, Min = string.Empty, Max = string.Empty, COLOR = lSeriesInfo.COLOR });
                                    }

                                }
                                continue;
                            }

                            // Each row holds the time and then one value per series; a row with
                            // more values than series makes ElementAt throw.
                            string[] values = contents.Split(',');
                            string lDataTime = values[0];
                            // j counts data rows so that the first row seeds Min and Max.
                            j++;
                            for (int i = 1; i < values.Length; i++)
                            {
                                string lValue = values[i];
                                float lEngValue = 0.0f;
                                // TryParse with the invariant culture reads "12.5" whatever the
                                // thread culture is; an unparsable value yields 0 for Min, Max and
                                // Value.
                                float.TryParse(lValue, NumberStyles.Float, CultureInfo.InvariantCulture, out lEngValue);
                                SeriesInfo lSeriesInfo = mSeriesCollection.ElementAt(i - 1).Value;
                                //for getting minimum and maximum values.
                                if (j == 1)
                                {
                                    lSeriesInfo.Min = lEngValue;
                                    lSeriesInfo.Max = lEngValue;
                                }
                                else
                                {
                                    if (lEngValue < lSeriesInfo.Min)
                                    { lSeriesInfo.Min = lEngValue; }
                                    if (lEngValue > lSeriesInfo.Max)
                                    { lSeriesInfo.Max = lEngValue; }
                                }
                                lSeriesInfo.Value = lEngValue;

                                ((ParameterInfo)dgParametersInfo.Items[i - 1]).Min = lSeriesInfo.Min.ToString();
                                ((ParameterInfo)dgParametersInfo.Items[i - 1]).Max = lSeriesInfo.Max.ToString();
                                ((ParameterInfo)dgParametersInfo.Items[i - 1]).Value = lSeriesInfo.Value.ToString();

                                DataPoint lDataPoint = new DataPoint();
                                // The X is the time text and the Y is the raw column text, while
                                // the grid shows the parsed float.
                                lDataPoint.SetValueXY(lDataTime, new object[] { values[i] });
                                lDataPoint.MarkerStyle = MarkerStyle.Diamond;
                                lSeriesInfo.Series.Points.Add(lDataPoint);
                            }
                        }
                    }
                    lReader.Close();
                }
                if (mSeriesCollection.Count > 0)
                {
                    // The scale view is set from the combo choices and moved to the last full
                    // page, and the number of points on the last partial page primes
                    // mScaleViewCouter. For example 500 points with a 180-point view give a
                    // counter of 140 and a position of 2 × 180 = 360.
                    computeAndSetScaleViewAndInterval();
                    Math.DivRem(mSeriesCollection.ElementAt(0).Value.Series.Points.Count, (int)mAxisX.ScaleView.Size, out mScaleViewCouter);
                    if (mSeriesCollection.ElementAt(0).Value.Series.Points.Count > mAxisX.ScaleView.Size)
                    {
                        mAxisX.ScaleView.Position = ((int)(mSeriesCollection.ElementAt(0).Value.Series.Points.Count / mAxisX.ScaleView.Size)) * mAxisX.ScaleView.Size;
                    }
                }
                // The settings panel is shown once the file has been loaded.
                dpSettings.Visibility = System.Windows.Visibility.Visible;
            }

        }

        /// <summary>
        /// In live mode the chart's zoom-reset button jumps back to the auto-scroll page instead of
        /// doing the chart's own reset. Comparing the enum name means only that button is taken
        /// over, and every other case keeps default handling.
        /// </summary>
        private void mChart_AxisScrollBarClicked(object sender, System.Windows.Forms.DataVisualization.Charting.ScrollBarEventArgs e)
        {
            if (mMode == FunctionMode.CHART)
            {
                if (e.ButtonType.ToString() == "ZoomReset")
                {
                    adjustChartView();
                    e.IsHandled = true;
                }
                else
                {
                    e.IsHandled = false;
                }
            }
            else
            {
                e.IsHandled = false;
            }
        }

        private void mChart_CursorPositionChanged(object sender, System.Windows.Forms.DataVisualization.Charting.CursorEventArgs e)
        {
            // In live mode any cursor move runs the auto-scroll check again.
            if (mMode == FunctionMode.CHART)
            {
                adjustChartView();
            }
        }

        /// <summary>
        /// On mouse hovering this event will be called and displays parameter name 
        /// and its value at button top of the chart
        /// </summary>
        /// <param name="sender">this object</param>
        /// <param name="e">parameter name, time and value</param>
        private void mChart_GetToolTipText(object sender, System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs e)
        {
            // Only data points get a tooltip. The value is rounded to two decimals, so 21.456
            // shows as 21.46.
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                //Get Series Points/ Value/DateTime
                int j = e.HitTestResult.PointIndex;
                DataPoint dp = e.HitTestResult.Series.Points[j];
                float value = (float)Math.Round(dp.YValues[0], 2);

                IParameter lIParameter = null;
                // The series name is the parameter key, so in live mode the display name comes
                // from the parameter's name column. In replay mode the collection has no match and
                // the name from the file header is used; if neither matches, the key itself is
                // shown.
                this.mParameterCollection.TryGetValue(e.HitTestResult.Series.Name.Trim(), out lIParameter);
                string lParameterName = e.HitTestResult.Series.Name;
                if (lIParameter != null)
                {
                    //Get Series Value
                    lIParameter.GetColumnValue(this.mParameterNameColumnName, out lParameterName);
                }
                else
                {
                    SeriesInfo lSeriesInfo = null;
                    mSeriesCollection.TryGetValue(e.HitTestResult.Series.Name.Trim(), out lSeriesInfo);
                    if (lSeriesInfo != null)
                    {
                        lParameterName = lSeriesInfo.ParameterName;
                    }
                }

                string lValue = mResourceMgr.GetString("Value", mCultureKey);
                string lTime = mResourceMgr.GetString("Time", mCultureKey);
                e.Text = lParameterName + " " + lValue + ": " + value.ToString() + " " + lTime + ": " + dp.AxisLabel;
            }
        }

        /// <summary>
        /// Creates one line series per key in mParameterList without adding it to the chart;
        /// updateReadCycle adds each series when its first point arrives. A key missing from
        /// mParameterCollection throws KeyNotFoundException.
        /// </summary>
        private void addSeriesCollection()
        {
            if (mParameterList != null)
            {
                for (int i = 0; i < mParameterList.Count; i++)
                {
                    string lParameterName = string.Empty;
                    string lParameterUnit = string.Empty;
                    string lMenuCode = string.Empty;
                    IParameter lParameter = null;
                    lParameter = this.mParameterCollection[mParameterList[i].Trim()];
                    lParameter.GetColumnValue(mMenuCodeColumnName, out lMenuCode);
                    lParameter.GetColumnValue(mParameterNameColumnName, out lParameterName);
                    mController.CheckAndGetUnit(mUnitSetting, mUnitColumnName, lParameter, out lParameterUnit);
                    //Adding series to the collection
                    Series series = new Series();
                    series.Name = mParameterList[i].Trim();
                    series.Legend = mDeviceKey;
                    // The legend text is the menu code, the key and the unit separated by spaces,
                    // for example "m1 k1 °C".
                    series.LegendText = lMenuCode + " " + mParameterList[i].Trim() + " " + lParameterUnit;
                    series.ChartType = SeriesChartType.Line;
                    series.MarkerSize = 5;
                    series.XValueType = ChartValueType.DateTime;
                    series.LabelFormat = "{0:0.0,}";
                    // Legend entries start hidden, and toggleLegend shows them.
                    series.IsVisibleInLegend = false;

                    {
                        // The colour follows list position i, matching the row colour that
                        // addRowsToGrid gives the same key.
                        Brush lColor = mColors[i];
                        SolidColorBrush lSolidColor = (SolidColorBrush)lColor;
                        series.Color = System.Drawing.Color.FromArgb(lSolidColor.Color.A, lSolidColor.Color.R, lSolidColor.Color.G, lSolidColor.Color.B);
                    }

                    mSeriesInfo = new SeriesInfo();
                    mSeriesInfo.ParameterName = lParameterName;
                    mSeriesInfo.Series = series;
                    mSeriesInfo.COLOR = mColors[i];
                    mSeriesInfo.MenuCode = lMenuCode;

                    mSeriesCollection.Add(mParameterList[i].Trim(), mSeriesInfo);
                }

            }
        }

        public void SetICONROLLER(IController ICONTROLLER)
        {
            mController = ICONTROLLER;
        }

        /// <summary>
        /// Rebuilds the grid with one row per key in list order, each marked as plotted and with
        /// empty readings. The order matters because updateReadCycle matches rows by index through
        /// mGridCount.
        /// </summary>
        private void addRowsToGrid()
        {
            dgParametersInfo.Items.Clear();
            dgParametersInfo.UpdateLayout();

            int lColorId = 0;
            string lMenuCode = string.Empty;
            string lParameterUnit = string.Empty;
            string lParameterName = string.Empty;
            foreach (string lParameterKey in mParameterList)
            {
                IParameter lParameter = this.mParameterCollection[lParameterKey.Trim()];
                lParameter.GetColumnValue(mParameterNameColumnName, out lParameterName);
                lParameter.GetColumnValue(mMenuCodeColumnName, out lMenuCode);

                dgParametersInfo.Items.Add(new ParameterInfo() { IsPlotted = true, Key = lParameterKey.Trim(), ParameterName = lParameterName, MenuCode = lMenuCode, Value = string.Empty, Min = string.Empty, Max = string.Empty, COLOR = mColors[lColorId++] });

            }
        }

        /// <summary>
        /// Releases the chart and returns 1 only when no run is active. Otherwise it shows a
        /// warning and returns 0, which Window_Closing turns into a cancelled close. Escape calls
        /// it directly and then again through Window_Closing when Close runs.
        /// </summary>
        public int UnInit()
        {
            //CleanUp
            int lReturn = 0;

            if (!IsChartRunning)
            {
                if (mMode == FunctionMode.CHART)
                {
                    // stopEngine still stops the controller's engine if it runs for this device,
                    // even though IsChartRunning is already false.
                    stopEngine();
                }
                IsChartRunning = false;

                // The toggle methods skip their work from now on. OpenGraph restores the reference
                // from the host afterwards.
                mChart = null;
                mPlottingToolTipHelpClosingTimer = null;

                // The parent and the controller are told that the chart is closed only when a
                // parent view was set.
                if (mParentView != null)
                {
                    mParentView.UpdateChartOpenState(false);
                    mController.setChartIsOpenStatus(mDeviceKey, false);
                }

                lReturn = 1;
            }
            else
            {
                string lMessage = mResourceMgr.GetString("Msg_UnableToCompleteYourRequestStopChart", mCultureKey);
                MessageBox.Show(lMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            return lReturn;
        }

        private void updateStatus(string status)
        {
        }

        public void UpdateProgress(int TotalWork, int Progress, string Message, string Operation)
        {
        }

        /// <summary>
        /// Applies both combo choices to the X axis. Both values count data points, not seconds,
        /// because each read cycle adds one point.
        /// </summary>
        private void computeAndSetScaleViewAndInterval()
        {
            mAxisX.ScaleView.Size = getScaleViewSize();
            int lInterval = getInterval();
            mAxisX.Interval = lInterval;
        }


        /// <summary>
        /// Turns the selected view span into a number of points: minutes × (60 /
        /// mPlotIntervalInSec), where hours are first multiplied by 60. For example "6 Hr view"
        /// with a 10-second interval gives 360 × 6 = 2160 points. The division is integer division,
        /// so 60 / 7 yields 8.
        /// </summary>
        private int getScaleViewSize()
        {
            float lEngValue = 0;
            int lScaleVal = 0;
            string lScaleSelected = cmbScaleView.SelectedValue.ToString();
            // On a combo of plain strings, SelectedValue is the string itself; an empty string
            // leaves the span at 0.
            if (lScaleSelected != String.Empty)
            {
                if (lScaleSelected.Split(' ')[1].IndexOf("Hr") != -1)
                {
                    lScaleVal = Int32.Parse(cmbScaleView.SelectedItem.ToString().Split(' ')[0]) * 60;
                }
                else
                {
                    lScaleVal = Int32.Parse(cmbScaleView.SelectedItem.ToString().Split(' ')[0]);
                }

            }
            lEngValue = lScaleVal * (60 / mPlotIntervalInSec);

            return (int)Math.Round(lEngValue, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns the label spacing in points, rounded away from zero: 1 for seconds, 60 /
        /// interval for minutes and 3600 / interval for hours. With a 5-second interval, minutes
        /// give 12 and hours give 720; with 40 seconds, minutes give 1.5, which rounds to 2.
        /// </summary>
        private int getInterval()
        {
            float lTime = 1.0f;
            int lSecs = mPlotIntervalInSec;
            string lSelected = cmbInterval.SelectedItem.ToString();
            // The three checks compare with the same localized strings that Init put into the
            // combo, and a text that matches none keeps 1.
            if (lSelected == mResourceMgr.GetString("LabelInSec", mCultureKey))
            {
                lTime = 1;
            }
            if (lSelected == mResourceMgr.GetString("LabelInMin", mCultureKey))
            {
                lTime = 60.0f / lSecs;
            }
            if (lSelected == mResourceMgr.GetString("LabelInHour", mCultureKey))
            {
                lTime = 3600.0f / lSecs;
            }

            return (int)Math.Round(lTime, MidpointRounding.AwayFromZero);
        }

        // Scroll on screen if data are more than the visible area
        private void adjustChartView()
        {
            // Auto-scroll happens only while the view still has the size chosen in the combo, so a
            // user zoom stops it, and only once mScaleViewCouter cycles have filled a page. With a
            // 180-point view, the 180th cycle after the last jump moves the view to the newest
            // point and restarts the count. It reads Series[0], so the chart needs at least one
            // series.
            if ((mAxisX.ScaleView.Size == getScaleViewSize()) &&
               (mScaleViewCouter >= mAxisX.ScaleView.Size))
            {
                // Jump to last value
                mAxisX.ScaleView.Position = mChart.Series[0].Points.Count;
                mScaleViewCouter = 0;
            }
            Console.WriteLine("CHART::::" + mAxisX.ScaleView.Position + "-" + mScaleViewCouter + "-" + mAxisX.ScaleView.Size + "-" + mChart.Series[0].Points.Count);
        }

        /// <summary>
        /// Maps resolved text to "0" for OFF, NO or DISABLE in any case, and to "1" for every other
        /// text, including unexpected words.
        /// </summary>
        private void convertOnOff(ref string value)
        {
            if ((value.ToUpper() == "OFF") || (value.ToUpper() == "NO") || (value.ToUpper() == "DISABLE"))
            {
                value = "0";
            }
            else
            {
                value = "1";
            }
        }

        /// <summary>
        /// Cycles since the last auto-scroll. updateReadCycle increments it, adjustChartView resets
        /// it, and loadSeriesFromFile seeds it with the point count on the last partial page.
        /// </summary>
        private int mScaleViewCouter = 0;

        /// <summary>
        /// Runs on the UI dispatcher after each completed read cycle. It turns every parameter's
        /// current value into a number, adds it as a point to the matching series, refreshes the
        /// grid row and appends one CSV line. A cycle arriving after a stop does nothing because
        /// IsChartRunning is already false. It needs mSBLog from the engine-start status and every
        /// listed key present in mParameterCollection.
        /// </summary>
        private void updateReadCycle(DateTime now, int timeTaken)
        {
            if (IsChartRunning)
            {
                mScaleViewCouter++;

                if ((mParameterList.Count > 0) && (mParameterCollection.Count > 0))
                {
                    // chart visibility
                    if ((cbLegend.IsChecked == true) &&
                        (mChart.Series.Count > 0) &&
                      (!mChart.Series[0].IsVisibleInLegend))
                    {
                        toggleLegend(true);
                    }

                    if ((cbLabel.IsChecked == true) &&
                        (mChart.Series.Count > 0) &&
                      (!mChart.Series[0].IsValueShownAsLabel))
                    {
                        toggleLabel(true);
                    }


                    StringBuilder lSB = new StringBuilder();
                    // The CSV line starts with the short date and long time in the thread culture,
                    // followed by one value per parameter in list order, matching the header
                    // written at engine start.
                    lSB.Append(now.ToShortDateString() + " " + now.ToLongTimeString() + ",");

                    foreach (string s2 in mParameterList)
                    {
                        string key = s2.Trim();

                        string lParameterUnit = string.Empty;
                        IParameter lParameter = this.mParameterCollection[key];
                        string parameterName = string.Empty;
                        string value = string.Empty;
                        string lEngValue = string.Empty;
                        string lDecimalValue = string.Empty;

                        string temperatureUnit = string.Empty;
                        mController.GetTempratureUnit(out temperatureUnit);
                        lParameter.GetColumnValue(mUnitColumnName, out lParameterUnit);
                        lParameter.GetColumnValue(mParameterNameColumnName, out parameterName);

                        // Non-bit parameters use their stored value, converted when the
                        // temperature setting contains °F. Bit parameters are resolved to text and
                        // then mapped to 0 or 1.
                        if (lParameter.DataType.ToUpper() != "BIT")
                        {
                            lParameter.GetColumnValue(mDecimalColumnName, out lDecimalValue);

                            value = lParameter.Value.ToString();
                            if (temperatureUnit.Contains("°F"))
                            {
                                // convert to F
                                string unitId = string.Empty;

                                if (mName0 == "AK-CC55" || mName0 == "AK-CC25")
                                {
                                    // AK55 uses Unit Unique Id
                                    lParameter.GetColumnValue("UnitUniqueId", out unitId);
                                    mController.ConvertToF(temperatureUnit, unitId, lParameter.Value, lDecimalValue, out value);
                                }
                                else // Other devices use 'Unit'
                                {
                                    lParameter.GetColumnValue("Unit", out unitId);
                                    mController.ConvertToF(temperatureUnit, unitId, lParameter.Value, lDecimalValue, out value);
                                }
                            }
                            // lEngValue receives the unit text, not a value, and is appended after
                            // Min, Max and Value in the grid; for bit parameters it stays empty.
                            mController.CheckAndGetUnit(mUnitSetting, mUnitColumnName, lParameter, out lEngValue);
                        }
                        else
                        {
                            mController.ResolveValue(this.mDeviceKey, lParameter, lParameter.Value.ToString(), out value);
                            convertOnOff(ref value);
                        }

                        // float.Parse uses the thread culture that Init set; text that is not a
                        // number throws out of this method, so the remaining parameters of the
                        // cycle are skipped.
                        float fValue = float.Parse(value);
                        // Two-state values are drawn at 10 instead of 1, so an on state of 1 is
                        // plotted and logged as 10 while 0 stays 0.
                        if (isBitValue(lParameter) == true)
                        {
                            if (fValue == 1)
                            {
                                fValue = 10;
                            }
                        }

                        // Invariant formatting keeps a dot as the decimal separator, so a culture
                        // that uses a decimal comma cannot add extra CSV columns.
                        lSB.Append(fValue.ToString(NumberFormatInfo.InvariantInfo));
                        lSB.Append(",");

                        if (mSeriesCollection.Count > 0)
                        {
                            if (mSeriesCollection.ContainsKey(key))
                            {
                                int lDataGridRows = dgParametersInfo.Items.Count;
                                if (mGridCount >= lDataGridRows)
                                {
                                    mGridCount = 0;
                                }

                                SeriesInfo lSeriesInfo = mSeriesCollection[key];
                                // Counter counts the points since the last start, which
                                // startEngine resets, and the first point seeds Min and Max.
                                lSeriesInfo.Counter++;

                                if (lSeriesInfo.Counter == 1)
                                {
                                    lSeriesInfo.Min = fValue;
                                    lSeriesInfo.Max = fValue;
                                }
                                DataPoint lDataPoint = new DataPoint();
                                // The X is a time text with unpadded hour, minute and second, for
                                // example 9:5:3.
                                string lDataTime = now.ToShortDateString() + " " + now.Hour + ":" + now.Minute + ":" + now.Second;
                                lDataPoint.SetValueXY(lDataTime, new object[] { fValue });
                                lDataPoint.MarkerStyle = MarkerStyle.Diamond;
                                lSeriesInfo.Series.Points.Add(lDataPoint);
                                // A series joins the chart with its first point, so a parameter
                                // that is never read does not appear.
                                if (!mChart.Series.Contains(lSeriesInfo.Series))
                                {
                                    mChart.Series.Add(lSeriesInfo.Series);
                                }

                                ItemContainerGenerator itemContainerGenerator = dgParametersInfo.ItemContainerGenerator;
                                // ContainerFromIndex returns null for rows whose containers have
                                // not been generated, such as rows scrolled out of a virtualized
                                // grid. Min, Max and Value change only when the row exists and its
                                // key matches, while the point is added either way.
                                DataGridRow row = itemContainerGenerator.ContainerFromIndex(mGridCount++) as DataGridRow;
                                if (row != null && ((ParameterInfo)row.Item).Key == key)
                                {
                                    if (fValue < lSeriesInfo.Min)
                                    {
                                        lSeriesInfo.Min = fValue;
                                    }

                                    if (fValue > lSeriesInfo.Max)
                                    {
                                        lSeriesInfo.Max = fValue;
                                    }
                                    lSeriesInfo.Value = fValue;

                                    ParameterInfo lParameterInfo = (ParameterInfo)row.Item;
                                    lParameterInfo.Max = lSeriesInfo.Max.ToString() + " " + lEngValue;
                                    lParameterInfo.Min = lSeriesInfo.Min.ToString() + " " + lEngValue;
                                    lParameterInfo.Value = fValue.ToString() + " " + lEngValue;
                                }

                                dgParametersInfo.UpdateLayout();
                            }
                        }
                    }


                    //log
                    try
                    {
                        if (lSB.Length > 0)
                        {
                            string lTemp = lSB.ToString();
                            // Drops the trailing comma and ends the line with \n, whereas the
                            // header lines use Environment.NewLine.
                            lTemp = lTemp.Substring(0, lTemp.Length - 1);
                            lTemp += "\n";

                            // Every line is kept in mSBLog for Save As, and it is also appended to
                            // the log file only while Log is on.
                            mSBLog.Append(lTemp);
                            if (Log)
                            {
                                mLogFile.LogEngineData(LogFilePath, lTemp);
                            }
                        }
                    }
                    catch (Exception lEx)
                    {
                        // Errors while logging go to the framework log file and do not stop the
                        // cycle.
                        Console.WriteLine(lEx.Message);
                        mLogFile.LogData(Dorrevia.Framework.Constants.LOGFILE_PATH, lEx.Message);
                    }
                }
                // The status shows the end time of the cycle and the read duration in
                // milliseconds, as measured by UpdateStatus.
                txtStatus.Text = now.ToLongTimeString() + " | " + timeTaken;
                adjustChartView();
            }

        }

        /// <summary>
        /// Treats a parameter as two-state when its type is BIT, or when it is an Enum whose enum
        /// column has fewer than three comma-separated entries and contains ON with OFF, NO with
        /// YES, or ENABLE with DISABLE. For example "Off,On" counts, "Off,On,Auto" does not, and a
        /// null or empty enum text never counts. Matching uses substrings, so any entry containing
        /// those letters qualifies.
        /// </summary>
        private bool isBitValue(IParameter parameter)
        {

            bool isbit = false;
            if (parameter.DataType.ToUpper() == "BIT")
            {
                isbit = true;
            }
            else
            {
                if (parameter.DataType.ToUpper() == "Enum".ToUpper())
                {
                    string lEnumString = string.Empty;
                    parameter.GetColumnValue(mEnumColumnName, out lEnumString);
                    List<string> enumList = lEnumString?.Split(',').ToList();
                    // The null and empty checks run before enumList.Count, so a null enum text
                    // never reaches the null list.
                    if ((lEnumString != string.Empty) &&
                       (lEnumString != null) &&
                       (enumList.Count < 3))
                    {
                        if ((lEnumString.ToUpper().IndexOf("ON") != -1) &&
                            (lEnumString.ToUpper().IndexOf("OFF") != -1))
                        {
                            isbit = true;
                        }

                        if ((lEnumString.ToUpper().IndexOf("NO") != -1) &&
                            (lEnumString.ToUpper().IndexOf("YES") != -1))
                        {
                            isbit = true;
                        }

                        if ((lEnumString.ToUpper().IndexOf("ENABLE") != -1) &&
                            (lEnumString.ToUpper().IndexOf("DISABLE") != -1))
                        {
                            isbit = true;
                        }
                    }
                }
            }
            return isbit;
        }

        /// <summary>
        /// Handles engine status codes, each one independently. Work that touches controls is
        /// queued on the application dispatcher with BeginInvoke, so this method does not wait for
        /// it.
        /// </summary>
        public void UpdateStatus(int EngineStatus, int Status, string Message, DateTime Now)
        {
            if (EngineStatus == Constants.CORE_ENGINESTARTED) // Log information
            {
                if (mSBLog == null)
                {
                    // The StringBuilder(string) constructor seeds the buffer with the text "UTF8",
                    // so only the first run's header begins with it; later starts clear the
                    // buffer.
                    mSBLog = new StringBuilder("UTF8");
                }
                else
                {
                    mSBLog.Clear();
                }

                string lHeaders = string.Empty;
                StringBuilder lSBHeader = new StringBuilder();

                // Builds one header column per listed key: the trimmed name, then " (unit)" when a
                // unit exists, then "|menuCode|key" when a menu code exists, for example "Temp
                // (°C)|m1|k1". loadSeriesFromFile splits these columns on "|" to rebuild the
                // series.
                foreach (string lSeriesKey in mParameterList)
                {
                    string lKey = lSeriesKey.Trim();
                    if (!mParameterCollection.ContainsKey(lKey)) continue;
                    IParameter lParameter = this.mParameterCollection[lKey];
                    string lParameterName = string.Empty;
                    lParameter.GetColumnValue(mParameterNameColumnName, out lParameterName);
                    string lParameterUnit = string.Empty;
                    string lMenuCode = string.Empty;
                    lParameter.GetColumnValue(mMenuCodeColumnName, out lMenuCode);
                    mController.CheckAndGetUnit(mUnitSetting, mUnitColumnName, lParameter, out lParameterUnit);
                    lSBHeader.Append(lParameterName.Trim());
                    // A unit that is a single space counts as no unit.
                    if (!string.IsNullOrEmpty(lParameterUnit) && (lParameterUnit != " "))
                    {
                        lSBHeader.Append(" ").Append("(").Append(lParameterUnit).Append(")");
                    }

                    if (!string.IsNullOrEmpty(lMenuCode))
                    {
                        // The key is appended untrimmed, and loadSeriesFromFile trims it when
                        // reading.
                        lSBHeader.Append("|").Append(lMenuCode).Append("|").Append(lSeriesKey);
                    }

                    lSBHeader.Append(",");
                    lHeaders = lSBHeader.ToString();
                }
                // Removes the trailing comma; with no keys the header stays empty.
                if (lHeaders != string.Empty)
                {
                    lHeaders = lHeaders.Substring(0, lHeaders.Length - 1);
                }

                string lName4Col = setBottomLeftText();
                string lName2Col = setRightTopText();

                // The six header lines come in the order in which loadSeriesFromFile reads them by
                // position; the reader ignores the labels.
                mSBLog.Append("Product:" + mName0 + Environment.NewLine);
                mSBLog.Append("Model:" + mName1 + Environment.NewLine);
                mSBLog.Append("CodeNumber:" + mName3 + Environment.NewLine);
                mSBLog.Append("Version:" + lName2Col + Environment.NewLine);
                mSBLog.Append("Application:" + lName4Col + Environment.NewLine);
                mSBLog.Append("Log Interval:" + mPlotIntervalInSec.ToString() + Environment.NewLine);
                mSBLog.Append("Time," + lHeaders + Environment.NewLine);

                // Creates the log file once per start and writes the header to it; the cycle lines
                // are later appended to the same path.
                if (Log && IsChartReadWriteEngine)
                {
                    if (Directory.Exists(this.mDefaultLocation))
                    {
                        // The file is named Chart_ followed by the device key, an underscore, the
                        // timestamp and .csv. "hh" is the 12-hour hour and "tt" the AM/PM
                        // designator, so 14:30:05 appears as 023005PM after the day, month and
                        // year digits.
                        LogFilePath = this.mDefaultLocation + "\\Chart" + "_" + mDeviceKey + "_" + DateTime.Now.ToString("ddMMyyyyhhmmsstt") + ".csv";
                        mLogFile.LogEngineData(LogFilePath, mSBLog.ToString());
                        IsChartReadWriteEngine = false;
                    }
                    else
                    {
                        // A missing folder is reported through the dispatcher, the button text
                        // returns to Start, and the window closes with IsChartRunning cleared, so
                        // UnInit in Window_Closing lets the close go ahead.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => MessageBox.Show(mDefaultLocation + " Path could not be found. Change save file path in Preferences.", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error)));
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => this.btnStop.Content = this.mResourceMgr.GetString("Start", this.mCultureKey)));
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => { IsChartRunning = false; this.Close(); }));
                    }
                }
            }

            if (EngineStatus == Constants.CORE_CYCLESTARTED) //Cycle Start
            {
                // The stopwatch runs from cycle start to the last read of the cycle.
                mCycleStopWatch.Reset();
                mCycleStopWatch.Start();
            }

            if (EngineStatus == Constants.CORE_LASTREAD_LOG_SUCCESS) //Cycle End
            {
                mCycleStopWatch.Stop();
                // The cycle time and the engine's timestamp are passed to updateReadCycle on the
                // UI thread.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => updateReadCycle(Now, (int)mCycleStopWatch.ElapsedMilliseconds)));
            }

            if (EngineStatus == Constants.CORE_ENGINESTOPPED) // Update status
            {
                {
                    // An engine stop is passed with its status and message to handleCloseView on
                    // the dispatcher.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => handleCloseView(Status, Message)));
                }
            }
        }

        public void WriteParameterUpdated(int Status, string ParameterKey, float ParameterValue, string Message, DateTime Now)
        {
        }

        private void esc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.UnInit();
                this.Close();
            }
        }

        /// <summary>
        /// The close goes ahead only when UnInit returns 1; the home page notification button is
        /// then re-enabled and the notification window opened. This needs homePage, which Init sets
        /// only when there is a controller.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int lResult = this.UnInit();

            if (lResult == 1)
            {
                homePage.NotificationButton.IsEnabled = true;
                homePage.OpenNotificationWindow();
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Back");
            // Close goes through Window_Closing, so a running chart blocks it.
            this.Close();
        }

        /// <summary>
        /// In live mode the user may save the whole session buffer as CSV or the chart as PNG;
        /// other modes offer only PNG. A successful save stores the chosen folder through the
        /// controller in SettingsValue.xml under the common application data folder and reports
        /// success.
        /// </summary>
        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("SaveAs");
            System.Windows.Forms.SaveFileDialog lSaveFileDialog = new SaveFileDialog();
            string lKey = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg") + "\\SettingsValue.xml";
            string filter = string.Empty;
            if (mMode == FunctionMode.CHART)
            {
                filter = "CSV File (*.csv) |*.csv";
                lSaveFileDialog.Filter = filter + "|PNG File (*.png) |*.png";
            }
            else
            {
                filter = "PNG File (*.png) |*.png";
                lSaveFileDialog.Filter = filter;
            }
            lSaveFileDialog.DefaultExt = filter;
            lSaveFileDialog.AddExtension = false;
            string lOldSaveasFilePath;
            mController.GetSaveASLocation(out lOldSaveasFilePath);
            // If the stored folder no longer exists, the dialog opens in a fixed default folder
            // instead.
            if (!Directory.Exists(lOldSaveasFilePath))
                lOldSaveasFilePath = "C:\\KoolProg\\Configurations";

            lSaveFileDialog.InitialDirectory = lOldSaveasFilePath;
            lSaveFileDialog.SupportMultiDottedExtensions = false;
            DialogResult lResult = lSaveFileDialog.ShowDialog();
            if (lResult == System.Windows.Forms.DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(lSaveFileDialog.FileName))
                {
                    string lExt = System.IO.Path.GetExtension(lSaveFileDialog.FileName);
                    string lFileName = lSaveFileDialog.FileName;
                    string lFilePath = System.IO.Path.GetDirectoryName(lSaveFileDialog.FileName);
                    // The extension decides the format. CSV outside live mode, or any other
                    // extension, shows the controller's description for error -17.
                    if (lExt.Contains(".png"))
                    {
                        mChart.SaveImage(lFileName, ChartImageFormat.Png);
                        mController.SetXMLValue(lFileName, lFilePath, "SAVEASFILEPATH", lKey);
                        string lMsg_FileSavedSuccessfully = this.mResourceMgr.GetString("SavedSuccessfully", this.mCultureKey);
                        MessageBox.Show(lMsg_FileSavedSuccessfully, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else if ((lExt.Contains(".csv")) && (mMode == FunctionMode.CHART))
                    {
                        // mSBLog holds the header and every cycle since the last engine start.
                        mLogFile.LogEngineData(lFileName, mSBLog.ToString());
                        mController.SetXMLValue(lFileName, lFilePath, "SAVEASFILEPATH", lKey);
                        string lMsg_FileSavedSuccessfully = this.mResourceMgr.GetString("SavedSuccessfully", this.mCultureKey);
                        MessageBox.Show(lMsg_FileSavedSuccessfully, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        string msg1 = mController.GetErrorDescription(-17);
                        MessageBox.Show(msg1, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the menu item's Tag: About opens the about dialog, Help opens the help
        /// manual through GetHelpManual, and any other tag does nothing.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mnuItem = (MenuItem)sender;

            if (mnuItem.Tag.Equals("About"))
            {
                About lAbout = About.GetInstance(mController);
                lAbout.ShowDialog();
            }
            else if (mnuItem.Tag.Equals("Help"))
            {
                GetHelpManual lHelp = new GetHelpManual();
                lHelp.GetHelpDocument("https://assets.vendor.example/documents/latest/526768/BC227786440099en-001301.pdf");
            }
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            Settings lSettings = new Settings(mController, string.Empty);
            lSettings.ShowDialog();
        }

        /// <summary>
        /// Empties the points of every series but keeps the series themselves; the next run reseeds
        /// Min and Max through the reset Counter. It also resets the X zoom, so mAxisX must be set.
        /// </summary>
        private void clearChart()
        {
            if ((mChart != null) && (mChart.Series.Count > 0))
            {
                for (int i = 0; i < mChart.Series.Count; i++)
                {
                    mChart.Series[i].Points.Clear();
                }
            }
            mAxisX.ScaleView.ZoomReset();
        }

        /// <summary>
        /// Starts a live run, and the order of steps matters. Flags and counters are reset first,
        /// the interval is parsed before computeAndSetScaleViewAndInterval divides by it, and the
        /// parameters are registered before the engine starts. The controls stay locked afterwards
        /// until ResetView.
        /// </summary>
        private void startEngine()
        {
            IsChartRunning = true;
            IsChartReadWriteEngine = true;
            mGridCount = 0;
            foreach (SeriesInfo lInfo in mSeriesCollection.Values)
            {
                lInfo.Counter = 0;
            }

            // Parses the number before the first space of the cmbSecs text, so "5 Sec interval"
            // gives 5; an empty text throws.
            mPlotIntervalInSec = Int32.Parse(cmbSecs.Text.Split(' ')[0]);

            if (cmbSecs.Text.Split(' ')[1].IndexOf("Hr") != -1)
            {
                mPlotIntervalInSec = mPlotIntervalInSec * 60;
            }

            // For two product names the alarm keys are read along with the plotted keys, and the
            // Contains check keeps repeated starts from adding duplicates.
            if (mName0 == "AK-CC55" || mName0 == "AK-CC25")
            {
                foreach (string lPara in mParameterList)
                {
                    if (!mSpecialParameterList.Contains(lPara))
                    {
                        mSpecialParameterList.Add(lPara);
                    }
                }
                foreach (string lPara in mSpecialParameterList)
                {
                    mController.AddReadParameter(mDeviceKey, lPara.Trim());
                }
            }
            else
            {
                foreach (string lSeriesKey in mParameterList)
                {
                    mController.AddReadParameter(mDeviceKey, lSeriesKey.Trim());
                }
            }

            mChart.Titles[0].Visible = true;
            computeAndSetScaleViewAndInterval();
            // Manual means no auto-stop. Otherwise "30 Min" gives 1800 s and "72 Hr" gives 259200
            // s, and the largest due time, 259,200,000 ms, fits in an int. SelectedItem is read
            // here, so a period must be selected.
            if (cmbLogPeriod.Text != "Manual")
            {
                if (cmbLogPeriod.SelectedItem.ToString().IndexOf("Min") != -1)
                {
                    mPlotPeriodInSec = Int32.Parse(cmbLogPeriod.Text.Split(' ')[0]);
                    mPlotPeriodInSec = mPlotPeriodInSec * 60;
                }

                if (cmbLogPeriod.SelectedItem.ToString().IndexOf("Hr") != -1)
                {
                    mPlotPeriodInSec = Int32.Parse(cmbLogPeriod.Text.Split(' ')[0]);
                    mPlotPeriodInSec = mPlotPeriodInSec * 60 * 60;
                }

                // The timer fires once and calls stopEngine(object) on a thread-pool thread.
                mPlotPeriodTimer = new Timer(stopEngine, null, Timeout.Infinite, Timeout.Infinite);
                mPlotPeriodTimer.Change(mPlotPeriodInSec * 1000, Timeout.Infinite);
            }

            mController.setChartIsOpenStatus(mDeviceKey, true);
            // The engine takes the interval in milliseconds, so 5 s becomes 5000.
            mController.StartReadWriteEngine(mDeviceKey, mPlotIntervalInSec * 1000, mParentView, false);

            cbLog.IsEnabled = false;
            btnSave.IsEnabled = false;
            btnchartPrinter.IsEnabled = false;
            cmbSecs.IsEnabled = false;
            cmbLogPeriod.IsEnabled = false;
            btnStop.Content = mResourceMgr.GetString("Stop", mCultureKey);
            dpSettings.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Timer callback: Dispatcher.Invoke runs stopEngine on the UI thread and blocks the
        /// thread-pool thread until it finishes, because the stop path touches controls.
        /// </summary>
        private void stopEngine(object p_useless)
        {
            this.Dispatcher.Invoke(() => stopEngine());
        }

        /// <summary>
        /// Stops the controller's engine for this device when it runs and resets the view. With no
        /// engine running it only clears IsChartRunning through handleCloseView, and an empty
        /// device key does nothing.
        /// </summary>
        private void stopEngine()
        {
            if (mDeviceKey != String.Empty)
            {
                // The period timer is disposed only on this path; handleCloseView with
                // ReadwriteEngineError and "Chart" then resets the view.
                if (mController.IsReadWriteEngineRunning(mDeviceKey))
                {
                    if (mPlotPeriodTimer != null)
                    {
                        mPlotPeriodTimer.Dispose();
                    }

                    mController.StopReadWriteEngine(mDeviceKey);
                    handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Chart");
                }
                else
                {
                    handleCloseView(0, string.Empty);
                }

                // The sleep blocks the calling thread for half a second after every stop.
                Thread.Sleep(500);
            }
        }

        private void toggleChart()
        {
            string startStr = mResourceMgr.GetString("Start", mCultureKey);
            // The Stop button's text holds the run state: when it matches the localized Start text
            // a run begins, and any other text stops the run.
            if (btnStop.Content.ToString().Trim() == startStr)
            {
                mLogFile.LogUsageData("Start");
                startEngine();
            }
            else
            {
                mLogFile.LogUsageData("Stop");
                stopEngine();
                IsChartRunning = false;
            }

        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            string lstrStart = mResourceMgr.GetString("Start", mCultureKey);
            // Points are cleared only before a start, so a stopped chart keeps its data on screen
            // until the next run.
            if (btnStop.Content.ToString().Trim() == lstrStart)
            {
                clearChart();
            }
            toggleChart();
        }

        private void btnStop_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            // Marks double-clicks as handled so the routed event is not processed further.
            e.Handled = true;
        }

        /// <summary>
        /// Loads a chart saved in the chart serializer's XML format. A running engine is stopped
        /// first and the current areas and series are removed. Load errors go to the framework log
        /// without a message and leave an empty chart.
        /// </summary>
        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Open");
            System.Windows.Forms.OpenFileDialog lOpenFileDialog = new OpenFileDialog();
            lOpenFileDialog.Filter = "XML File|*.xml";
            // The dialog result is not checked; a cancelled dialog leaves FileName empty, which
            // the test below catches.
            lOpenFileDialog.ShowDialog();
            if (!string.IsNullOrEmpty(lOpenFileDialog.FileName))
            {
                try
                {
                    if (mController.IsReadWriteEngineRunning(this.mDeviceKey))
                    {
                        this.stopEngine();
                    }
                    mChart.ChartAreas.Clear();
                    mChart.Series.Clear();
                    mChart.Serializer.Load(lOpenFileDialog.FileName);
                }
                catch (Exception lEx)
                {
                    mLogFile.LogData(Dorrevia.Framework.Constants.LOGFILE_PATH, lEx.Message);
                }
            }

        }

        /// <summary>
        /// Shows a serialized chart file without the device controls. Returns 1, or 0 after logging
        /// when loading fails.
        /// </summary>
        public int OpenGraph(string FileName)
        {
            int lReturn = 1;
            try
            {
                dockpnldeviceinfo.Visibility = Visibility.Hidden;
                gridInterval.Visibility = Visibility.Hidden;
                btnStop.Visibility = Visibility.Hidden;
                mChart.Series.Clear();
                mChart.Serializer.Load(FileName);
                UnInit();
                // UnInit drops mChart, but the window goes on showing the loaded graph, so Reset
                // view, Save and Print keep using the chart in the host.
                mChart = (System.Windows.Forms.DataVisualization.Charting.Chart)charthost.Child;
            }
            catch (Exception lEx)
            {
                lReturn = 0;
                mLogFile.LogData(Dorrevia.Framework.Constants.LOGFILE_PATH, lEx.Message);
            }
            return lReturn;
        }

        /// <summary>
        /// Converts a GDI+ bitmap to a WPF image by writing BMP bytes to memory. CacheOption OnLoad
        /// makes EndInit read the whole stream, so the image stays usable after the using block
        /// disposes the stream.
        /// </summary>
        private BitmapImage bitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                return bitmapimage;
            }
        }

        private void UI_Loaded(object sender, RoutedEventArgs e)
        {

            // In live mode the window shows the five-second start hint and the product image once
            // it has loaded; the 100 ms sleep blocks the UI thread.
            if (mMode == FunctionMode.CHART)
            {
                showPlottingToolTipHelp();
                loadProductHelpImage();
                Thread.Sleep(100);
            }
        }

        private void loadProductHelpImage()
        {
            System.Drawing.Image lImage = null;
            // A null image from the controller leaves the current picture unchanged, and a
            // non-null image must be a Bitmap for the cast.
            mController.GetProductHelpImage(mName0, mName1, mName2, out lImage);
            if (lImage != null)
            {
                imgproductright.Source = bitmapToImageSource((Bitmap)lImage);
            }
        }

        /// <summary>
        /// Public stop entry point that always returns 1.
        /// </summary>
        public int StopEngine()
        {
            int lReturn = 1;
            stopEngine();
            return lReturn;
        }

        public void CloseDevice()
        {
            // Close runs Window_Closing, which cancels the close while a run is active.
            this.Close();
        }

        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Info");
            // The product information dialog opens only when mName0 is set.
            if (!string.IsNullOrEmpty(mName0))
            {
                Productinformation lProdInfo = new Productinformation(mController, mName0, mName1, mName2);
                lProdInfo.ShowDialog();
            }
        }

        private void toggleLabel(bool state)
        {
            // Applies only to series already in the chart; updateReadCycle sets the flag on series
            // added later.
            if (mChart != null)
            {
                for (int i = 0; i < mChart.Series.Count; i++)
                {
                    mChart.Series[i].IsValueShownAsLabel = state;
                }
            }
        }

        private void toggleGridLine(bool state)
        {
            // Skipped when mChart is null; the axes come from Init.
            if (mChart != null)
            {
                mAxisX.MajorGrid.Enabled = state;
                mAxisY.MajorGrid.Enabled = state;
            }
        }

        private void toggleLegend(bool state)
        {
            if (mChart != null)
            {
                for (int i = 0; i < mChart.Series.Count; i++)
                {
                    mChart.Series[i].IsVisibleInLegend = state;
                }
            }
        }

        private void toggleLog(bool state)
        {
            Log = state;
        }

        /// <summary>
        /// Log is checked on every cycle, but the log file is created only at engine start, and
        /// only when Log is already on.
        /// </summary>
        private void cbLog_Checked(object sender, RoutedEventArgs e)
        {
            toggleLog(true);
        }

        private void cbLog_Unchecked(object sender, RoutedEventArgs e)
        {
            toggleLog(false);
        }

        private void cbLabel_Checked(object sender, RoutedEventArgs e)
        {
            toggleLabel(true);
        }

        private void cbLabel_Unchecked(object sender, RoutedEventArgs e)
        {
            toggleLabel(false);
        }

        private void cbLegend_Checked(object sender, RoutedEventArgs e)
        {
            toggleLegend(true);
        }

        private void cbLegend_Unchecked(object sender, RoutedEventArgs e)
        {
            toggleLegend(false);
        }

        private void cbGrid_Checked(object sender, RoutedEventArgs e)
        {
            toggleGridLine(true);
        }

        private void cbGrid_Unchecked(object sender, RoutedEventArgs e)
        {
            toggleGridLine(false);
        }

        /// <summary>
        /// Resets the zoom, applies the combo span and label spacing again, and moves to the last
        /// full page, so 500 points with a 180-point view give position 360.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Reset View");
            mAxisX.ScaleView.ZoomReset();
            computeAndSetScaleViewAndInterval();

            if ((mChart.Series.Count > 0) && (mChart.Series[0].Points.Count > mAxisX.ScaleView.Size))
            {
                mAxisX.ScaleView.Position = ((int)(mChart.Series[0].Points.Count / mAxisX.ScaleView.Size)) * mAxisX.ScaleView.Size;
            }
        }

        public void UpdatePortStatus(string Status)
        {
        }

        private void cmbInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the label spacing changes meaning here, but both axis values are recomputed.
            computeAndSetScaleViewAndInterval();
        }

        private void cmbScaleView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Hour spans switch the label spacing to hours and minute spans to minutes. The
            // interval handler is detached while SelectedIndex changes, so the axis is recomputed
            // once instead of twice.
            string lScaleValue = this.cmbScaleView.SelectedValue.ToString();

            if (lScaleValue != String.Empty)
            {
                if (lScaleValue.Split(' ')[1].IndexOf("Hr") != -1)
                {
                    this.cmbInterval.SelectionChanged -= cmbInterval_SelectionChanged;
                    this.cmbInterval.SelectedIndex = 2;
                    computeAndSetScaleViewAndInterval();
                    this.cmbInterval.SelectionChanged += cmbInterval_SelectionChanged;
                }
                else
                {
                    this.cmbInterval.SelectionChanged -= cmbInterval_SelectionChanged;
                    this.cmbInterval.SelectedIndex = 1;
                    computeAndSetScaleViewAndInterval();
                    this.cmbInterval.SelectionChanged += cmbInterval_SelectionChanged;
                }
            }
        }

        private bool IsOfficeInstalled()
        {
            // Reports whether the App Paths key named here exists under HKEY_LOCAL_MACHINE; the
            // key is closed right after the check.
            RegistryKey officeKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");

            if (officeKey != null)
            {
                officeKey.Close();
            }

            return officeKey != null;
        }

        private void btnchartPrinter_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Print");
            // The progress panel is shown first and print is queued at Background priority, which
            // the dispatcher runs after rendering work, so the panel is drawn before printing
            // starts.
            showProgress();
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => print()));
        }

        private void showProgress()
        {
            dpProgress.Visibility = System.Windows.Visibility.Visible;
        }

        private void hideProgress()
        {
            dpProgress.Visibility = System.Windows.Visibility.Hidden;
        }

        private void ChkSelectParameters_Click(object sender, RoutedEventArgs e)
        {
            // Shows or hides the series of the grid row being edited by setting Series.Enabled
            // from its IsPlotted flag; the dictionary indexer throws if the row's key has no
            // series.
            ParameterInfo objParameterInfo = dgParametersInfo.CurrentCell.Item as ParameterInfo;
            SeriesInfo objSeriesInfo = mSeriesCollection[objParameterInfo.Key];
            if (objSeriesInfo != null)
            {
                objSeriesInfo.Series.Enabled = objParameterInfo.IsPlotted;
            }
        }

        public void UpdateChartOpenState(bool IsChartOpen)
        {
        }

        /// <summary>
        /// Prints the chart as drawn, on the printer chosen in the print dialog.
        /// </summary>
        private void print()
        {
            // hideProgress runs only after Print returns.
            mChart.Printing.Print(true);
            hideProgress();
        }

        #region IView members the chart does not serve: the parameter view runs the engine

        /// <summary>
        /// This and the other members in this region throw NotSupportedException when called on
        /// this view.
        /// </summary>
        public int Init(IHomePage homeUI, IController controller, string name0, string name1, string name2, string name3, string name4, string name5, Dictionary<string, IParameter> parameterCollection, string configFilePath, FunctionMode Mode)
        {
            throw new NotSupportedException();
        }

        public int UpdateSetParameters(IHomePage homeUI, IController controller, ref Dictionary<string, IParameter> ParameterCollection)
        {
            throw new NotSupportedException();
        }

        public int UpdateCopyController(IHomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        public int UpdateServicandTest(IHomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        public void ReadParameterUpdated(int Status, string ParameterKey, string Message, DateTime Now)
        {
            throw new NotSupportedException();
        }

        public void UpdateTheEndOfReadingStatus(bool value)
        {
            throw new NotSupportedException();
        }

        public void UpdateDiscoveryStatus(int EngineStatus, int Status, string Message, string[] Name0, string[] Name1, string[] Name2, string[] Name3, string[] Name4, string[] Name5, string[] CommName, string[] ProtocolName, string[] PortNumber, string[] DeviceKey)
        {
            throw new NotSupportedException();
        }

        #endregion

        private void UI_Closed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears IsChartRunning and, for any status other than 1, resets the view according to the
        /// code and message. Engine exceptions -614, -600 and -613 also disable Stop and show the
        /// controller's -204 description; -612 and -611 disable Stop silently. -206 and
        /// ReadwriteEngineError reset the view, and with "Disconnect" they also disable Stop; the
        /// unsupported-version code shows the given message. Status 0 only clears the flag, and the
        /// method always returns 1.
        /// </summary>
        private int handleCloseView(int status, string msg)
        {
            IsChartRunning = false;

            if (status != 1)
            {
                if ((status == -614) || (status == -600) || (status == -613)) // Engine Exception only
                {
                    ResetView();
                    btnStop.IsEnabled = false;
                    msg = mController.GetErrorDescription(-204);
                    MessageBox.Show(msg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else if ((status == -612) || (status == -611)) // Exception Only
                {
                    ResetView();
                    btnStop.IsEnabled = false;
                    msg = mController.GetErrorDescription(-204);
                }
                else if (status == -206)
                {
                    if (msg == "Chart")
                    {
                        ResetView();
                    }
                    else if (msg == "Disconnect")
                    {
                        ResetView();
                        msg = mController.GetErrorDescription(-204);
                        btnStop.IsEnabled = false;
                    }
                    else if (msg == "Home")
                    {
                        ResetView();
                    }
                    else
                    {
                        ResetView();
                    }
                }

                if (status == (int)ErrorCodes.ReadwriteEngineError)
                {
                    if (msg == "Chart")
                    {
                        ResetView();
                    }
                    if (msg == "Disconnect")
                    {
                        ResetView();
                        msg = mController.GetErrorDescription(-204);
                        btnStop.IsEnabled = false;
                    }
                    if (msg == "Home")
                    {
                        ResetView();
                    }
                }

                if (status == Constants.CORE_DEVICECHANGED_KOOLUSB_VERSION_NOTSUPPORTED)
                {
                    ResetView();
                    MessageBox.Show(msg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }

            }

            return 1;
        }

        /// <summary>
        /// Undoes startEngine: it unregisters every plotted key from the controller's reads,
        /// disposes the auto-stop timer, and re-enables the settings, save and print controls. It
        /// also restores the Start text that toggleChart reads as state. The settings panel is
        /// hidden only when the chart has no series.
        /// </summary>
        public void ResetView()
        {
            foreach (string lSeriesKey in mParameterList)
            {
                mController.RemoveReadParameter(mDeviceKey, lSeriesKey.Trim());
            }
            if (mPlotPeriodTimer != null)
            {
                mPlotPeriodTimer.Dispose();
            }
            mPlotPeriodTimer = null;
            if ((mChart != null) &&
               (mChart.Series != null) &&
                (!(mChart.Series.Count > 0)))
            {
                dpSettings.Visibility = System.Windows.Visibility.Hidden;
            }
            cbLog.IsEnabled = true;
            btnSave.IsEnabled = true;
            btnchartPrinter.IsEnabled = true;
            cmbSecs.IsEnabled = true;
            cmbLogPeriod.IsEnabled = true;
            btnStop.Content = mResourceMgr.GetString("Start", mCultureKey);
            txtStatus.Text = string.Empty;
        }

        private void showPlottingToolTipHelp()
        {
            // Opens the hint at the Stop button and arms the closing timer once for 5000 ms.
            btnPlottingToolTip.PlacementTarget = btnStop;
            btnPlottingToolTip.IsOpen = true;
            mPlottingToolTipHelpClosingTimer.Change(5000, Timeout.Infinite);
        }

        private void ToolTipClosingCallBack(object p_useless)
        {
            // Runs on a thread-pool thread, so the popup is closed through the dispatcher.
            this.Dispatcher.Invoke(() => btnPlottingToolTip.IsOpen = false);
        }

        private void dgParametersInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// A method to check is file in use or not
        /// </summary>
        /// <param name="Szpath"></param>
        /// <returns></returns>
        private bool IsFileinUse(string Szpath)
        {
            // Opens the file for read and write with FileShare.None. Any exception, including a
            // missing file or denied access, counts as in use, and a stream that did open is
            // closed in finally.
            FileStream lfs = null;
            try
            {
                lfs = File.Open(Szpath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception lEx)
            {
                Console.WriteLine(lEx.Message);
                return true;
            }
            finally
            {
                if (lfs != null)
                    lfs.Close();
            }
            return false;
        }

        /// <summary>
        /// function to get Parameter List
        /// </summary>
        /// <returns></returns>
        public List<string> GetParameterList()
        {
            // Returns the list itself, not a copy, so changes by callers affect the next start.
            return mParameterList;
        }

        public void ToggleChart()
        {
            // Re-enables the Stop button, which handleCloseView may have disabled, before
            // toggling.
            btnStop.IsEnabled = true;
            toggleChart();
        }

        public bool getchartstatus()
        {
            return IsChartRunning;
        }

        public string GetName1()
        {
            return mName1;
        }

        public string GetName3()
        {
            return mName3;
        }

        public string GetName0()
        {
            return mName0;
        }

        public void CloseView()
        {
            // Hide keeps the window and its state; unlike Close it does not raise Closing, so
            // Window_Closing and UnInit do not run.
            this.Hide();
        }
    }
}
