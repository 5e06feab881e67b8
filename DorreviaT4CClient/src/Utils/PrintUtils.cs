/*
 * Gathers an engineering parameter sheet and shows it in a modal print viewer.
 * printReportViewerSheet collects localized column titles, controller code number, description,
 * project name, date and a Base64 product image into PrintDetails. It then walks the parameter
 * models and keeps only writable, visible entries in shown groups, reading display columns through
 * the map manager. The rest of the class holds helpers that write a logo header and a
 * page-numbered footer into a Word document through Office interop, plus checks for Word being
 * installed and for a locked file. Culture and column-title state are set at construction or
 * through setColumnNameForAKCC25 before printing.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.T4CClient.Properties;
using Dorrevia.T4CClient.Utility;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows;
using Dorrevia.Utility;
using Microsoft.Win32;
using System.Text;
using System.Globalization;
using System.Data;

namespace Dorrevia.T4CClient.Utils
{
    [ExcludeFromCodeCoverage]
    public class PrintUtils
    {
        readonly ResourceManager mResourceMgr;
        private readonly IController mController;
        private readonly ConnectedDeviceInfo mProjectInfo;
        private readonly IMAPMgr mMapMgr;
        private readonly IProductConfig mProductConfig;
        /// <summary>
        /// Column keys for the map file. They are filled again for each printed parameter inside
        /// the loop rather than at construction.
        /// </summary>
        private string mDefaultValueColumnName;
        private string mMinColumnName;
        private string mMaxColumnName;
        private string mUnitColumnName;
        private string mReadOnlyColName;
        private string mDecimalColumnName;
        private string mTempUnitSettings;
        private string mParameterNameColumnName;
        private readonly Dictionary<string, IParameter> mParameterCollection;
        private readonly Dictionary<string, ParameterModel> mParameterModelListToRead;
        private readonly string mName0;
        /// <summary>
        /// Holds the most recently built instance; getInstance overwrites it on every call.
        /// </summary>
        private static PrintUtils mPrintUtils;
        private readonly Dictionary<string, string> mGroupVisibilityCollection;
        readonly CultureInfo mCultureKey = null;
        string mGroupName = string.Empty;
        /// <summary>
        /// Group name hidden from the sheet for the special-cased model, read from one fixed
        /// parameter. It remains on the instance between prints.
        /// </summary>
        string mInvisibileGroupName = string.Empty;
        /// <summary>
        /// Resource key for the value column title. Defaults to "Value" and is changed by
        /// setColumnNameForAKCC25.
        /// </summary>
        private string mColumnName = "Value";
        /// <summary>
        /// Stores the collections it is given and fetches the map manager and product config from
        /// the controller. A null controller would fail at these calls before the later null check
        /// is reached.
        /// </summary>
        public PrintUtils(IController controller, ConnectedDeviceInfo projectInfo, Dictionary<string, IParameter> parameterCollection, Dictionary<string, ParameterModel> ParameterModelListToRead, Dictionary<string, string> GroupVisibilityCollection, string name0)
        {
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
            mController = controller;
            mProjectInfo = projectInfo;
            mMapMgr = controller.GetMapMgr();
            mProductConfig = controller.GetproductConfig();
            mParameterCollection = parameterCollection;
            mParameterModelListToRead = ParameterModelListToRead;
            mGroupVisibilityCollection = GroupVisibilityCollection;
            mName0 = name0;

            var strLanguage = string.Empty;

            // Applies the controller's default-language culture to the current thread and keeps it
            // for resource lookups. When either controller call does not return OK, mCultureKey
            // stays null and lookups use the thread's current UI culture.
            if (mController != null)
                if (mController.GetDefaultLanguage(out strLanguage) == RetCode.OK)
                    if (mController.GetLanguageCulture(strLanguage, out mCultureKey) == RetCode.OK)
                    {
                        Thread.CurrentThread.CurrentCulture = mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
        }
        /// <summary>
        /// Spaces are removed so the title becomes a resource key, for example "Actual Value" gives
        /// "ActualValue".
        /// </summary>
        public void setColumnNameForAKCC25(string selectedColumnName)
        {
            mColumnName = selectedColumnName.Replace(" ", "");
        }
        /// <summary>
        /// Each call constructs a fresh instance and replaces the static one, so no state carries
        /// over between calls.
        /// </summary>
        public static PrintUtils getInstance(IController controller, ConnectedDeviceInfo projectInfo,CultureInfo cultureInfo, Dictionary<string, IParameter> parameterCollection, Dictionary<string, ParameterModel> ParameterModelListToRead, Dictionary<string, string> GroupVisibilityCollection, string name0)
        {
            mPrintUtils = new PrintUtils(controller, projectInfo, parameterCollection, ParameterModelListToRead, GroupVisibilityCollection, name0);
            return mPrintUtils;
        }

        /// <summary>
        /// Tests only whether the App Paths registry entry for Winword.exe exists under the local
        /// machine hive. The key is closed at once, since only its presence matters.
        /// </summary>
        bool IsOfficeInstalled()
        {
            RegistryKey appPath = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
            if (appPath != null) appPath.Close();

            return appPath != null;
        }
        /// <summary>
        /// For each section, inserts a one-row, two-cell table in the primary header, leaves the
        /// left cell empty and pastes the logo into the right-aligned cell. Because oRng is passed
        /// by reference, the caller afterwards holds the last section's header range.
        /// </summary>
        void makeEnggSheetHeader(ref Microsoft.Office.Interop.Word.Document objDoc, ref object oMissing, ref object oRng, ref object oEndOfDoc, ref ResourceManager commonResource)
        {
            // Make Header 
            foreach (Section wordSection in objDoc.Sections)
            {
                // Go to Header to add text of image 
                oRng = wordSection.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                Microsoft.Office.Interop.Word.Table firstTable;
                firstTable = objDoc.Tables.Add((Microsoft.Office.Interop.Word.Range)oRng, 1, 2, ref oMissing, ref oMissing);
                firstTable.Cell(1, 1).Range.Text = "";
                firstTable.Cell(1, 2).Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
                Microsoft.Office.Interop.Word.Range cellrange = firstTable.Cell(1, 2).Range;
                Image image = null;
                // The logo comes from the resource manager supplied by the caller. It is scaled to
                // fit 141 by 57 before pasting.
                image = (Image)commonResource.GetObject("Dorrevia_Logo");
                Graphics graph = Graphics.FromImage(image);
                Image resizedImage = ScaleImage(image, 141, 57);
                // Copy the image to clipboard
                System.Windows.Clipboard.SetData(System.Windows.DataFormats.Bitmap, resizedImage);
                // Paste the image into Word
                cellrange.PasteSpecial();
                // The clipboard carries the image into Word and is emptied afterwards, so anything
                // it held before this call is lost.
                System.Windows.Clipboard.Clear();
                ((Microsoft.Office.Interop.Word.Range)oRng).ParagraphFormat.SpaceAfter = 0;
            }

            // End Header   
        }
        /// <summary>
        /// Moves the active pane to the current page footer and types the notice text. It then
        /// inserts a PAGE field, " of " and a NUMPAGES field at the selection, in that order, which
        /// yields text like "Page 3 of 10".
        /// </summary>
        void makeEnggSheetFooter(ref Microsoft.Office.Interop.Word.Document objDoc, ref object oMissing, ref object oRng, ref object oEndOfDoc, ref ResourceManager commonResource, string projectName)
        {
            // Go To Footer
            int year = DateTime.Now.Year;
            objDoc.ActiveWindow.ActivePane.View.SeekView = Microsoft.Office.Interop.Word.WdSeekView.wdSeekCurrentPageFooter;
            string str = string.Format("© 2015-{0} Dorrevia A/S.All rights reserved \t Page", year);
            objDoc.ActiveWindow.Selection.TypeText(str);
            object totnoOfPages = WdFieldType.wdFieldNumPages;
            object currentPage = WdFieldType.wdFieldPage;
            objDoc.ActiveWindow.Selection.Fields.Add(objDoc.ActiveWindow.Selection.Range, ref currentPage, ref oMissing, ref oMissing);
            objDoc.ActiveWindow.Selection.TypeText(" of ");
            objDoc.ActiveWindow.Selection.Fields.Add(objDoc.ActiveWindow.Selection.Range, ref totnoOfPages, ref oMissing, ref oMissing);
        }

        /// <summary>
        /// Keeps the aspect ratio by using the smaller of the two scale factors. For example, 300
        /// by 100 gives ratios 0.47 and 0.57, so the result is 141 by 47. Images smaller than the
        /// box are enlarged.
        /// </summary>
        static Image ScaleImage(Image image, int maxWidth, int maxHeight)
        {
            var ratioX = (double)maxWidth / image.Width;
            var ratioY = (double)maxHeight / image.Height;
            var ratio = Math.Min(ratioX, ratioY);

            var newWidth = (int)(image.Width * ratio);
            var newHeight = (int)(image.Height * ratio);

            var newImage = new Bitmap(newWidth, newHeight);
            using (var graphics = Graphics.FromImage(newImage))
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);

            return newImage;
        }

        /// <summary>
        /// Attempts an exclusive read-write open. Any IOException counts as in use, including
        /// FileNotFoundException, which derives from it, so a missing file also returns true. Other
        /// exception types propagate.
        /// </summary>
        private bool IsFileinUse(string Szpath)
        {
            FileStream fs = null;
            try
            {
                fs = File.Open(Szpath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (fs != null) fs.Close();
            }
            return false;
        }
        /// <summary>
        /// The engineering sheet of an ERC or ETC project: its parameters in the print viewer,
        /// laid out as the parameter sheet.
        /// </summary>
        internal void printEngineeringSheet()
        {
            printReportViewerSheet(FunctionMode.OFFLINE, mProjectInfo.Name0, mProjectInfo.Name1, mProjectInfo.Name2, mProjectInfo.DeviceKey);
        }

        /// <summary>
        /// The mode selects where the code number comes from. OFFLINE and ONLINE take the first
        /// entry of the product info dictionary. SERVICETEST asks the controller for the connected
        /// device. Any other mode leaves the code number and its title empty.
        /// </summary>
        internal void printReportViewerSheet(Dorrevia.Framework.FunctionMode mode, string name0, string name1, string name2,string deviceKey)
        {
            PrintDetails details = new PrintDetails();
            details.parameterTitle = mResourceMgr.GetString("ParameterSheet",mCultureKey);
            details.projectNameTitle = mResourceMgr.GetString("ProjectName_text",mCultureKey);
            details.dateTitle = mResourceMgr.GetString("Date", mCultureKey);
            details.modelTitle = mResourceMgr.GetString("ControllerModel", mCultureKey);
            String codeNoTitle = string.Empty;
            String descTitle = string.Empty;
            Dictionary<string, string> dict;
            mController.GetProductSpecificInfo(deviceKey, out dict);
            // The project name is the deviceKey's file name without extension, so a key ending in
            // Proj1.xml gives "Proj1".
            string projectname = Path.GetFileNameWithoutExtension(deviceKey);
            string printDateTime = System.DateTime.Now.ToString();
            string codenumber = string.Empty;
            string description = string.Empty;
            string strBase64 = string.Empty;

            if (mode == FunctionMode.OFFLINE || mode == FunctionMode.ONLINE)
            {
                codeNoTitle = mResourceMgr.GetString("ControllerCode",mCultureKey);
                // For the special-cased model only the first 8 characters are kept, so a value
                // shorter than 8 throws. The dictionary's first entry in enumeration order is
                // used.
                codenumber = name0.ToUpper() == "AK-CC55" ? dict.ElementAt(0).Value.ToString().Substring(0, 8) : dict.ElementAt(0).Value.ToString();
                if (dict.Keys.Contains("Description"))
                {
                    descTitle =  mResourceMgr.GetString("DG_Description", mCultureKey);
                    description = dict["Description"];
                }
            }
            else if (mode == FunctionMode.SERVICETEST)
            {
                codeNoTitle = mResourceMgr.GetString("ControllerCode",mCultureKey);
                ConnectedDeviceInfo device = mController.GetConnectedDeviceInfo();
                // For this device name the code number comes from Name4. Otherwise it comes from
                // Name3, truncated to 8 characters for the special-cased model.
                if (device.Name0.ToUpper() == "EKE1X")
                {
                    codenumber = device.Name4;
                }
                else
                {
                    codenumber = device.Name0.ToUpper() == "AK-CC55" ? device.Name3.Substring(0, 8) : device.Name3;
                }
            }
            details.codeNoTitle = codeNoTitle;
            details.descTitle = descTitle;
            details.m_projectname = projectname;
            details.m_date = printDateTime;
            details.m_controllermodel = name1.ToString();
            details.m_codenumber = codenumber;
            details.m_description = description;
            details.nameTitle = mResourceMgr.GetString("ParameterName",mCultureKey);
            details.menuCodeTitle = mResourceMgr.GetString("MenuCode",mCultureKey);
            details.unitTitle = mResourceMgr.GetString("Unit",mCultureKey);
            details.minValueTitle = mResourceMgr.GetString("MinValue",mCultureKey);
            details.maxValueTitle = mResourceMgr.GetString("MaxValue",mCultureKey);
            details.defaultValueTitle = mResourceMgr.GetString("DefaultValue",mCultureKey);
            // The value column title uses mColumnName as its resource key, so
            // setColumnNameForAKCC25 must run before this call to change it.
            details.valueTitle = mResourceMgr.GetString(mColumnName,mCultureKey);

            if (mController != null)
            {
                System.Drawing.Image image = null;
                // The help image is converted to bytes and Base64 so the viewer receives it as a
                // string. This step and the temperature-unit read are skipped only when there is
                // no controller.
                mController.GetProductHelpImage(name0, name1, name2, out image);
                byte[] imageBytes = (byte[])new ImageConverter().ConvertTo(image, typeof(byte[]));
                strBase64 = Convert.ToBase64String(imageBytes);
                mController.GetTempratureUnit(out mTempUnitSettings);
            }
            List<ParameterPrint> printModel = new List<ParameterPrint>();
            // For this model, the group of one fixed parameter names the group to hide. Its group
            // value is split on '|' and the second part is kept, so "A|B" gives "B". A value
            // without '|' throws.
            if (mName0 == "AK-CC55")
            {
                var mapFilePath=string.Empty;
                mProductConfig.GetProductConfigInfo(name0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mapFilePath);
                IParameter invisibleparam = null;
                mParameterCollection.TryGetValue("Id_1048590", out invisibleparam);
                if (invisibleparam != null)
                {
                    string invisibleColumKey = string.Empty;
                    string groupValueResult = string.Empty;
                    mMapMgr.GetColumnName(mapFilePath, "GroupName", out invisibleColumKey);
                    invisibleparam.GetColumnValue(invisibleColumKey, out groupValueResult);
                    mInvisibileGroupName = groupValueResult.Split('|')[1];
                }
            }
            // Parameters are visited in the model dictionary's enumeration order and looked up by
            // key in the parameter collection. A key missing from that collection throws rather
            // than yielding null.
            for (int i = 0; i < mParameterModelListToRead.Count; i++)
            {
                // Pauses 10 ms per entry, so 200 parameters add about two seconds before the
                // viewer opens.
                System.Threading.Thread.Sleep(10);
                IParameter parameter = null;
                string filePath = string.Empty;
                string parameterKey = string.Empty;
                string pnucolumnKey = string.Empty;
                string menucodecolumnKey = string.Empty;
                string datatypecolumnKey = string.Empty;
                float pnuColumnValue = 0;
                string MenuCodecolumnValue = string.Empty;
                string unitColumnValue = string.Empty;
                float minValuecolumnValue = 0;
                string minValueColumnValueString = string.Empty;
                float maxValuecolumnValue = 0;
                float defaultValuecolumnValue = 0;
                string strEnumKey = string.Empty;
                string EnumvalueString = string.Empty;
                string datatypeString = string.Empty;
                string paramName = string.Empty;
                string GroupKey = string.Empty;
                string GroupName = string.Empty;
                ParameterModel paraValue = null;
                ParameterPrint param = new ParameterPrint();
                string key = mParameterModelListToRead.Keys.ElementAt(i).Trim();
                paraValue = mParameterModelListToRead[key];
                parameter = mParameterCollection[key];

                GetCollapseGroupResult resultCollapse = new GetCollapseGroupResult();
                var groupResultPrint = resultCollapse.getGroupName(paraValue.GroupName, mGroupVisibilityCollection);
                // A row is printed only if the parameter exists, is not read-only (ReadOnly 1),
                // its model is Visible and its group is reported as shown (1).
                if (parameter != null && parameter.ReadOnly != 1 && paraValue.Visibility == Visibility.Visible  && groupResultPrint == 1)
                {
                    // parameterKey first holds the collection key at the same index. The Name
                    // column read overwrites it, so the sheet shows the display name.
                    parameterKey = mParameterCollection.Keys.ElementAt(i).ToString();
                    // The map file path and every column key are read again for each kept
                    // parameter. Each column key then names the column read from the parameter.
                    mProductConfig.GetProductConfigInfo(name0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out filePath);
                    mMapMgr.GetColumnName(filePath, "PNU", out pnucolumnKey);
                    mMapMgr.GetColumnName(filePath, "MenuCode", out menucodecolumnKey);
                    mMapMgr.GetColumnName(filePath, "Datatype", out datatypecolumnKey);
                    mMapMgr.GetColumnName(filePath, "ReadOnly", out mReadOnlyColName);
                    mMapMgr.GetColumnName(filePath, "Unit", out mUnitColumnName);
                    mMapMgr.GetColumnName(filePath, "DefaultValue", out mDefaultValueColumnName);
                    mMapMgr.GetColumnName(filePath, "MinimumValue", out mMinColumnName);
                    mMapMgr.GetColumnName(filePath, "MaximumValue", out mMaxColumnName);
                    mMapMgr.GetColumnName(filePath, "Decimal", out mDecimalColumnName);
                    mMapMgr.GetColumnName(filePath, "Name", out mParameterNameColumnName);
                    mMapMgr.GetColumnName(filePath, "Enum", out strEnumKey);
                    mMapMgr.GetColumnName(filePath, "GroupName", out mGroupName);
                    parameter.GetColumnValue(pnucolumnKey, out pnuColumnValue);
                    parameter.GetColumnValue(menucodecolumnKey, out MenuCodecolumnValue);
                    parameter.GetColumnValue(mUnitColumnName, out unitColumnValue);
                    parameter.GetColumnValue(mMinColumnName, out minValuecolumnValue);
                    parameter.GetColumnValue(mMaxColumnName, out maxValuecolumnValue);
                    parameter.GetColumnValue(mDefaultValueColumnName, out defaultValuecolumnValue);
                    parameter.GetColumnValue(strEnumKey, out EnumvalueString);
                    parameter.GetColumnValue(datatypecolumnKey, out datatypeString);
                    parameter.GetColumnValue(mGroupName, out GroupName);
                    parameter.GetColumnValue(mParameterNameColumnName, out parameterKey);
                    param.Name = parameterKey.ToString();
                    param.MenuCode = MenuCodecolumnValue.ToString();
                    param.Unit = unitColumnValue.ToString();
                    param.GroupName = GroupName;
                    string[] enumNames=null;
                    // Enum rows show no min or max. The default is shown as the enum name for the
                    // integer default, where the float is truncated, so 2.0 gives 2, while the
                    // current value comes from the model.
                    if (datatypeString.ToUpper() == "Enum".ToUpper())
                    {
                        param.MinValue = string.Empty;
                        param.MaxValue = string.Empty;
                        mController.GetEnumNames(deviceKey, EnumvalueString, out enumNames);
                         mController.GetEnumName(deviceKey, EnumvalueString, (int)defaultValuecolumnValue, out EnumvalueString);
                        param.DefaultValue = EnumvalueString;
                        param.Value = paraValue.Value;
                    }
                    else if (datatypeString.ToUpper() == "BIT")
                    {
                        string Valueforbitenum = string.Empty;
                        param.MinValue = string.Empty;
                        param.MaxValue = string.Empty;
                        mController.ResolveValue(deviceKey, parameter, defaultValuecolumnValue.ToString(), out EnumvalueString);
                        mController.ResolveValue(deviceKey, parameter, parameter.Value.ToString(), out Valueforbitenum);
                        param.DefaultValue = EnumvalueString.ToString();
                        param.Value = Valueforbitenum.ToString();
                    }
                    else
                    {
                        // Other rows take unit, limits, default and value from the model,
                        // replacing the unit read from the map.
                        param.Unit = paraValue.Unit;
                        param.MinValue = paraValue.Minvalue;
                        param.MaxValue = paraValue.Maxvalue;
                        param.DefaultValue = paraValue.DefaultValue;
                        param.Value = paraValue.Value;
                    }
                    
                    if (mName0 != "AK-CC55")
                    {
                        // Outside the special-cased model, only parameters with a PNU below 32678
                        // are printed, except for the two listed names, which print every PNU.
                        if (pnuColumnValue < 32678 || mName0.ToUpper() == "ERC21X" || mName0 == string.Format("EKC22x"))
                            printModel.Add(param);

                    }
                    else
                    {
                        // For the special-cased model, a row is dropped when its group name
                        // contains the hidden group name. When that name is empty, every row is
                        // kept.
                        if (string.IsNullOrEmpty(mInvisibileGroupName) || !param.GroupName.Contains(mInvisibileGroupName)) { 
                        printModel.Add(param);
                        }
                    }
                }
            }
            details.parameterList = printModel;
            PrintForm form = new PrintForm();
            form.OpenPrintViewer(details, strBase64);
            // ShowDialog is modal, so this method returns only after the print viewer is closed.
            form.ShowDialog();
        }
    }
}
