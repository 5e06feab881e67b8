using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;

namespace Dorrevia.T4CClient.Utils
{
    /// <summary>
    /// Provides functionality to generate and print a comparison report of device parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ComparisonReport
    {
        private readonly ResourceManager mResourceMgr;

        IController mController = null;

        private readonly CultureInfo mCultureKey = null;
        private readonly ConnectedDeviceInfo mProjectInfo;
        private readonly FunctionMode mode;
        private readonly List<ParameterPrint> mParameterList;


        /// <summary>
        /// Initializes a new instance of the <see cref="ComparisonReport"/> class.
        /// </summary>
        /// <param name="ICONTROLLER">The device controller interface.</param>
        /// <param name="ProjectInfo">Information about the connected device/project.</param>
        /// <param name="mMode">The current function mode (e.g., readonly or normal).</param>
        /// <param name="parameterList">List of parameters to be included in the report.</param>
        public ComparisonReport(IController ICONTROLLER, ConnectedDeviceInfo ProjectInfo, FunctionMode mMode, List<ParameterPrint> parameterList)
        {
            mController = ICONTROLLER;
            // The base name must match the embedded resource name, or every GetString call in the
            // report returns null.
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
            string strLang = string.Empty;
            if (mController != null)
            {
                // A result of 1 is treated as success. On any other result mCultureKey stays null,
                // and GetString then falls back to the thread's current UI culture.
                int result = mController.GetDefaultLanguage(out strLang);
                if (result == RetCode.OK)
                {
                    result = mController.GetLanguageCulture(strLang, out mCultureKey);
                  
                        if (result == RetCode.OK)
                        {
                            Thread.CurrentThread.CurrentCulture = mCultureKey;
                            Thread.CurrentThread.CurrentUICulture = mCultureKey;
                        }
                 
                }
            }
            mProjectInfo = ProjectInfo;
            mode = mMode;
            mParameterList = parameterList;
        }


        /// <summary>
        /// Sets up the print details and opens the print viewer window to display the comparison report.
        /// </summary>
        public void printComparisonReportViewer()
        {
            // Initialize print details with localized titles.
            PrintDetails printDetails = new PrintDetails();
            // mController and mProjectInfo must be non-null here. The constructor tolerates a null
            // controller, but this method calls both without checks.
            printDetails.parameterTitle = mResourceMgr.GetString("ClickToOpenCompareSettings", mCultureKey);
            printDetails.projectNameTitle = mResourceMgr.GetString("ProjectName_text", mCultureKey);
            printDetails.dateTitle = mResourceMgr.GetString("Date", mCultureKey);
            printDetails.modelTitle = mResourceMgr.GetString("ControllerModel", mCultureKey);

            string strCodeNo = string.Empty;
            Dictionary<String, String> productInfo;

            // Retrieve product-specific information from the controller using the device key.
            mController.GetProductSpecificInfo(mProjectInfo.DeviceKey, out productInfo);


            //Fill print details from the controller's product information.
            string Projectname = Path.GetFileNameWithoutExtension(mProjectInfo.DeviceKey);
            // The timestamp is formatted with the thread culture, which the constructor may have
            // switched to the controller's language.
            string Date = DateTime.Now.ToString();
            string ControllerCode = string.Empty;
            string sImageText = string.Empty;

            strCodeNo = mResourceMgr.GetString("ControllerCode", mCultureKey);
            ControllerCode = mProjectInfo.Name3;

            printDetails.codeNoTitle = strCodeNo;
            // This title is a literal, so it is not localized the way the other titles are.
            printDetails.descTitle = "Software Version";


            printDetails.m_projectname = Projectname;
            printDetails.m_date = Date;
            // Name1 and Name4 must be non-null, because ToString on null throws.
            printDetails.m_controllermodel = mProjectInfo.Name1.ToString();
            printDetails.m_codenumber = ControllerCode;
            printDetails.m_description = mProjectInfo.Name4.ToString();

            //solution for EKC-EKE combined single ksa file
            if (mProjectInfo.Name0.ToUpper() == ("EKE1X").ToUpper())
            {
                printDetails.descTitle = "Software Version";
                // For EKE1X the description comes from Name2 instead of Name4.
                printDetails.m_description = mProjectInfo.Name2.ToString();
            }

            //Solution for AK-CC55 & AK-CC25
            if (mProjectInfo.Name0.ToUpper() == ("AK-CC55").ToUpper()
                || mProjectInfo.Name0.ToUpper() == ("AK-CC25").ToUpper())
            {
                printDetails.m_description = mProjectInfo.Name2.ToString();
                // Only the first 8 characters of the code are kept, so a 10-character code prints
                // as its first 8. A code shorter than 8 characters throws
                // ArgumentOutOfRangeException.
                printDetails.m_codenumber = ControllerCode.Substring(0, 8);
            }

            printDetails.nameTitle = mResourceMgr.GetString("ParameterName", mCultureKey);
            printDetails.menuCodeTitle = mResourceMgr.GetString("Label", mCultureKey);
            printDetails.unitTitle = mResourceMgr.GetString("Unit", mCultureKey);
            printDetails.minValueTitle = mResourceMgr.GetString("Min", mCultureKey);
            printDetails.maxValueTitle = mResourceMgr.GetString("Max", mCultureKey);


            // Set value titles differently depending on the function mode.
            if (mode == FunctionMode.OFFLINE)
            {
                // Offline the first value column holds file values. Otherwise it holds
                // defaults. The second column is always the controller value.
                printDetails.defaultValueTitle = mResourceMgr.GetString("FileValue", mCultureKey);
                printDetails.valueTitle = mResourceMgr.GetString("ControllerValue", mCultureKey);
            }
            else
            {
                printDetails.defaultValueTitle = mResourceMgr.GetString("DefaultValue", mCultureKey);
                printDetails.valueTitle = mResourceMgr.GetString("ControllerValue", mCultureKey);
            }


            Image image = null;
            mController.GetProductHelpImage(mProjectInfo.Name0, mProjectInfo.Name1, mProjectInfo.Name2, out image);
            ImageConverter converter = new ImageConverter();
            // The help image is converted to bytes and then to Base64, so the print viewer
            // receives it as text.
            var imageArray = (Byte[])converter.ConvertTo(image, typeof(Byte[]));
            sImageText = Convert.ToBase64String(imageArray);


            printDetails.parameterList = mParameterList;
            // Open the PrintForm window with the prepared print details.
            PrintForm PrintForm = new PrintForm();
            PrintForm.OpenPrintViewer(printDetails, sImageText);

            // Show the print preview modally.
            PrintForm.ShowDialog();
        }

    }
}
