/*
 * Presents the home menu as a WPF user control whose four buttons (set parameters, copy to
 * controller, service and test, firmware) forward their clicks as public events for the host to
 * handle. Hovering a button swaps its image to a highlight picture, and leaving restores the
 * normal one; both are keyed by the sender button's Name. Of the interface members from IView,
 * IDiscoveryStatus and IMainUI, DisableControls and EnableControls return results, a few are
 * empty, and the rest throw NotSupportedException. The host must subscribe to the events and pass
 * a HomePage to DisableControls to hide its header buttons.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Dorrevia.Framework;
using Dorrevia.T4CClient;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for UcHomePage.xaml
    /// </summary>
   [ExcludeFromCodeCoverage]
    public partial class UcHomePage : System.Windows.Controls.UserControl, IView, IDiscoveryStatus, IMainUI
    {
        /// <summary>
        /// Each control instance creates its own LogFile, and only the set-parameters and
        /// copy-to-controller clicks write usage entries through it.
        /// </summary>
        private ILogFile mLogFile = new LogFile();
        public UcHomePage()
        {
            // Loads the XAML so the named buttons and images, such as imgSetParams, exist before
            // any handler below runs.
            InitializeComponent();
        }
        /// <summary>
        /// Each event is raised with the original button sender and routed event args. With no
        /// subscriber, a click has no effect beyond the usage log entry where one is written.
        /// </summary>
        public event System.EventHandler SetParameters;
        public event System.EventHandler CopytoController;
        public event System.EventHandler ServiceandTest;
        public event System.EventHandler FirmwareSelected;

       

        private void btnSetParameters_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Set parameters");

            // The null check skips raising when nobody has subscribed, since invoking a null
            // delegate would throw NullReferenceException.
            if (SetParameters != null)
                SetParameters(sender, e);
        }
        private void btnCopytocontroller_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Copy to controller");
            if (CopytoController != null)
                CopytoController(sender, e);


        }
        
        /// <summary>
        /// Throws NotSupportedException, so callers must not drive this control through these
        /// status, init or update members. The same holds for every member below whose body only
        /// throws.
        /// </summary>
        public void UpdateTheEndOfReadingStatus(bool value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unlike the set-parameters and copy clicks, the firmware and service-test clicks are
        /// forwarded without writing a usage log entry.
        /// </summary>
        private void btnFirmware_Click(object sender, RoutedEventArgs e)
        {
            if (FirmwareSelected != null)
                FirmwareSelected(sender, e);
        }

        private void btnServiceTest_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ServiceandTest != null)
                ServiceandTest(sender, e);
        }


        public int UpdateSetParameters(HomePage homeUI, IController controller, ref Dictionary<string, IParameter> ParameterCollection)
        {
            throw new NotSupportedException();
        }

        public int UpdateCopyController(HomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        public int UpdateServicandTest(HomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        public int Init(IHomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        public int Init(IHomePage homeUI, IController controller, FunctionMode Mode)
        {
            throw new NotSupportedException();
        }

        public int UpdateCopyController(IHomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        public void UpdateFWDownloadProgress(string message)
        {
            throw new NotSupportedException();
        }

        public int UpdateServicandTest(IHomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        public int UpdateSetParameters(IHomePage homeUI, IController controller, ref Dictionary<string, IParameter> ParameterCollection)
        {
            throw new NotSupportedException();
        }

        public int UnintUsercontrols()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Hides six header buttons of the host page and returns 1, or returns 0 without changes
        /// when IHOMEPAGE is null. The argument must be a HomePage instance, because the cast
        /// throws InvalidCastException for any other IHomePage implementation. For example, passing
        /// a HomePage gives 1 with Download, Open, Save, Home, Printer and SaveAs hidden.
        /// </summary>
        public int DisableControls(IHomePage IHOMEPAGE)
        {
            int flag = 0;
            if (IHOMEPAGE != null)
            {
                //Disable buttons in menu header
                ((HomePage)(IHOMEPAGE)).btnDownload.Visibility = Visibility.Hidden;
                ((HomePage)(IHOMEPAGE)).btnOpen.Visibility = Visibility.Hidden;
                ((HomePage)(IHOMEPAGE)).btnSave.Visibility = Visibility.Hidden;
                ((HomePage)(IHOMEPAGE)).btnHome.Visibility = Visibility.Hidden;
                ((HomePage)(IHOMEPAGE)).btnPrinter.Visibility = Visibility.Hidden;
                ((HomePage)(IHOMEPAGE)).btnSaveAs.Visibility = Visibility.Hidden;
                // Set only after all six hides have run, so a result of 1 means the header was
                // changed.
                flag = 1;
            }
            return flag;
        }

        /// <summary>
        /// Only reports whether IHOMEPAGE is non-null (1) or null (0). It does not touch the
        /// buttons DisableControls hid, so they stay Visibility.Hidden until something else resets
        /// them.
        /// </summary>
        public int EnableControls(IHomePage IHOMEPAGE)
        {
            int flag = 0;
            if (IHOMEPAGE != null)
            {
                flag = 1;
            }
            return flag;
        }

        public int Init(IHomePage homeUI, IController controller, string name0, string name1, string name2, string name3
            , string name4, string name5, Dictionary<string, IParameter> parameterCollection, string configFilePath,
            FunctionMode mode)
        {
            throw new NotSupportedException();
        }

        public int UnInit()
        {
            throw new NotSupportedException();
        }

        public void ReadParameterUpdated(int Status, string ParameterKey, string Message, DateTime Now)
        {
            throw new NotSupportedException();
        }

        public void UpdateProgress(int TotalWork, int Progress, string Message, string Operation)
        {
            throw new NotSupportedException();
        }

        public void UpdateStatus(int EngineStatus, int Status, string Message, DateTime Now)
        {
            throw new NotSupportedException();
        }

        public void WriteParameterUpdated(int Status, string ParameterKey, float ParameterValue, string Message)
        {
            throw new NotSupportedException();
        }

        public void WriteParameterUpdated(int Status, string ParameterKey, float ParameterValue, string Message, DateTime Now)
        {
            throw new NotSupportedException();
        }

        public void UpdateDiscoveryStatus(int EngineStatus, int Status, string Message,
            string[] name0, string[] name1, string[] name2, string[] name3, string[] name4, string[] name5,
            string[] CommName, string[] ProtocolName, string[] PortNumber, string[] DeviceKey)
        {
            throw new NotSupportedException();
        }

        public int HideControls(IHomePage IHOMEPAGE)
        {
            throw new NotSupportedException();
        }

        public int ShowControls(IHomePage IHOMEPAGE)
        {
            throw new NotSupportedException();
        }

        public int StopEngine()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns without doing anything, unlike the throwing members, so hosts can call it on
        /// this view without an exception.
        /// </summary>
        public void CloseDevice()
        {
        }

        /// <summary>
        /// Shared MouseEnter handler for all four buttons, which reads the sender's Name to choose
        /// which image to swap to its "Over" picture. The sender must be a Button or the cast
        /// throws, and a name that matches no case leaves every image unchanged.
        /// </summary>
        private void btnSetparameters_MouseEnter_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Writes a console marker tagged #perf with the current time, before any image is
            // loaded.
            Console.WriteLine(DateTime.Now.ToLongTimeString() + "-before Home page button click-UcHomePage.xaml.cs-#perf");
            string imgname = ((System.Windows.Controls.Button)sender).Name;
            // The case labels must match the buttons' Name values exactly, because string switch
            // comparison is case-sensitive; for example, "btnSetparameters" needs its lowercase p.
            switch (imgname)
            {
                case "btnSetparameters":
                     // The relative Uri resolves against the application's resources, and a new
                     // BitmapImage is built on every hover.
                     imgSetParams.Source = new BitmapImage(new System.Uri(@"/Views/Images/SetparamsOver.png", System.UriKind.Relative));
                    break;
                case "btnCopytocontroller":
                    imgCopycontroller.Source = new BitmapImage(new System.Uri(@"/Views/Images/CopyOver.png", System.UriKind.Relative));
                    break;
                case "btnServiceTest":
                    imgServicetest.Source = new BitmapImage(new System.Uri(@"/Views/Images/ServiceOver.png", System.UriKind.Relative));
                    break;
                case "btnFirmware":
                    imgFirmware.Source = new BitmapImage(new System.Uri(@"/Views/Images/FirmwareOver.png", System.UriKind.Relative));
                    break;

            }
        }

        /// <summary>
        /// Mirror of the MouseEnter handler that restores each button's normal picture by the same
        /// Name lookup. The two switch statements must stay in step when buttons are added or
        /// renamed, or an image can stay highlighted.
        /// </summary>
        private void btnSetparameters_MouseLeave_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            string imgname = ((System.Windows.Controls.Button)sender).Name;
            switch (imgname)
            {
                case "btnSetparameters":
                    imgSetParams.Source = new BitmapImage(new System.Uri(@"/Views/Images/Setparametersnew.png", System.UriKind.Relative));
                    break;
                case "btnCopytocontroller":
                    imgCopycontroller.Source = new BitmapImage(new System.Uri(@"/Views/Images/Copycontrollernew.png", System.UriKind.Relative));
                    break;
                case "btnServiceTest":
                    imgServicetest.Source = new BitmapImage(new System.Uri(@"/Views/Images/Servicetest.png", System.UriKind.Relative));
                    break;
                case "btnFirmware":
                    imgFirmware.Source = new BitmapImage(new System.Uri(@"/Views/Images/Firmwareupdatenew.png", System.UriKind.Relative));
                    break;

            }
        }

        /// <summary>
        /// Port status and chart state updates are accepted and ignored by this view.
        /// </summary>
        public void UpdatePortStatus(string Status)
        {
        }

       

        public void UpdateChartOpenState(bool IsChartOpen)
        {
        }
    }
}
