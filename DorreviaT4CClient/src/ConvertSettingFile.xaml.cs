/*
 * Presents a dialog that converts a product settings file to another code number and software or
 * PV version, then saves the converted parameter set under a new project name. Loading sets the
 * thread culture, chooses which version controls are shown for the product family, and fills the
 * code-number, software-version and PV-version lists from the controller. Selection and typing
 * events keep the convert button's enabled state current, and the button checks the target path
 * before running the conversion and writing the result. The fields mName0–mName4, mdeviceKey,
 * mFileName and mParameterCollection are shared across these handlers, so the click handler must
 * set mFileName before validateProjectName reads it.
 */
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Dorrevia.Framework;
    using Dorrevia.Utility;

    /// <summary>
    /// Interaction logic for ConvertSettingFile.xaml.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ConvertSettingFile : Window
    {
        /// <summary>
        /// Set true by the Closing handler on every close; validateProjectName closes the window
        /// and then resets it to false, so after a conversion attempt it reads false, while closing
        /// by the close or cancel buttons leaves it true.
        /// </summary>
        public bool IsClosed = false;

        /// <summary>
        /// Mode stored at construction and passed unchanged to SaveConfigurationAsXML when the
        /// converted file is written.
        /// </summary>
        public Dorrevia.Framework.FunctionMode mMode;

        /// <summary>
        /// Field Name mController - IController interface.
        /// </summary>
        private Dorrevia.Framework.IController mController = null;

        /// <summary>
        /// Fiel Mresourcemgr - Resource manager.
        /// </summary>
        private ResourceManager mResourceMgr = null;

        /// <summary>
        /// Field Mculturekey - culture info.
        /// </summary>
        private CultureInfo mCultureKey = null;

        /// <summary>
        /// Field Name - name0.
        /// </summary>
        private string mName0 = "";

        /// <summary>
        /// Field Name - name1.
        /// </summary>
        private string mName1 = "";

        /// <summary>
        /// Field Name - name2.
        /// </summary>
        private string mName2 = "";

        /// <summary>
        /// Field Name - name3.
        /// </summary>
        private string mName3 = "";

        /// <summary>
        /// Field Name - name4.
        /// </summary>
        private string mName4 = "";

        /// <summary>
        /// Field Name - cmbSWversionnumber.
        /// </summary>
        private string mcmbSWversionNumber = "";

        /// <summary>
        /// Field Name - devicekey.
        /// </summary>
        private string mdeviceKey = "";
        /// <summary>
        /// Receives the changed-parameter keys through the out argument of Convertsettingfile
        /// during conversion.
        /// </summary>
        public List<string> mdiffParamKeyList;
        /// <summary>
        /// Full target path built in btnConvertFie_Click from the default location, project name
        /// and family extension; checkExistFilePath and validateProjectName both read it
        /// afterwards.
        /// </summary>
        public string mFileName = string.Empty;
        public List<string> diffParamKeyList;
        /// <summary>
        /// Holds the dictionary reference passed in by ref; Convertsettingfile receives it by ref,
        /// so a dictionary replaced there updates only this field, not the caller's variable, and
        /// the field's contents are what gets saved.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Dorrevia.Framework.IParameter> mParameterCollection = new System.Collections.Generic.Dictionary<string, Dorrevia.Framework.IParameter>();
        /// <summary>
        /// Initializes a new instance of the ConvertSettingFile class.
        /// </summary>
        /// <param name="Controller">Controller.</param>
        /// <param name="mMode">mode.</param>
        /// <param name="name0">name0.</param>
        /// <param name="name1">name1 .</param>
        /// <param name="name2">name2.</param>
        /// <param name="name3">name3.</param>
        /// <param name="name4">name4.</param>
        /// <param name="name5">name5.</param>
        /// <param name="deviceKey">devicekey.</param>
        /// <param name="ParameterCollection">Parameter.</param>
        /// <param name="fn">Fn.</param>
        public ConvertSettingFile(Dorrevia.Framework.IController Controller, Dorrevia.Framework.FunctionMode mMode, string name0, string name1, string name2, string name3, string name4, string name5, string deviceKey, ref System.Collections.Generic.Dictionary<string, Dorrevia.Framework.IParameter> ParameterCollection, string fn, out List<string> mdiffParamKeyList)
        {
            // Copies the product identifiers, device key and parameter set into fields; no
            // controller calls happen here, they wait for the Loaded handler.
            this.mController = Controller;
            this.mMode = mMode;
            this.mName0 = name0;
            this.mName1 = name1;
            this.mName2 = name2;
            this.mName3 = name3;
            this.mName4 = name4;
            this.mdeviceKey = deviceKey;
            mParameterCollection = ParameterCollection;
            this.InitializeComponent();
            // The out argument is filled from the diffParamKeyList field as it stands at
            // construction, not from the list that a later conversion produces.
            mdiffParamKeyList = diffParamKeyList;
            // Subscribed after InitializeComponent so every way of closing, including the title
            // bar, passes through ConvertSettingFile_Closing and marks IsClosed.
            this.Closing += this.ConvertSettingFile_Closing;
        }

        /// <summary>
        /// this method privides is close.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void ConvertSettingFile_Closing(object sender, CancelEventArgs e)
        {
            this.IsClosed = true;
        }

        /// <summary>
        /// this method provides the button click of the close button.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Close already raises Closing, which sets IsClosed to true; this assignment repeats
            // that value.
            this.IsClosed = true;
        }

        /// <summary>
        /// this method executes the window loaded event.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void Window_Loaded_ConvSetFil(object sender, RoutedEventArgs e)
        {
            // The resource manager is created before anything else in loading because
            // checkExistFilePath, validateProjectName and the text-input check all read strings
            // from it.
            this.mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
            string language = string.Empty;
            if (this.mController != null)
            {
                int returnValue = this.mController.GetDefaultLanguage(out language);
                // The culture is applied only when both the default-language lookup and the
                // culture lookup return RetCode.OK; otherwise the thread keeps its culture and
                // mCultureKey stays null.
                if (returnValue == RetCode.OK)
                {
                    returnValue = this.mController.GetLanguageCulture(language, out this.mCultureKey);
                    if (returnValue == RetCode.OK)
                    {
                        Thread.CurrentThread.CurrentCulture = this.mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = this.mCultureKey;
                    }
                }
            }

            // Visibility must be settled before showinfo fills the lists, since the family decides
            // whether the software version comes from the combo box or the text box.
            this.ShowUIBasedOnFamily();
            this.showinfo();
        }

        /// <summary>
        /// Method to show ui based on family.
        /// </summary>
        private void ShowUIBasedOnFamily()
        {
            // For these three families the software version is picked from cmbSWversion and the PV
            // controls are hidden; for every other family the PV combo box plus a read-only
            // software text are shown instead.
            if (this.mName0.ToUpper() == "AK-CC55" || this.mName0.ToUpper() == "EKE-100" || this.mName0.ToUpper() == "EKE-110")
            {
                this.txtPVVersion.Visibility = Visibility.Hidden;
                this.cmbPVVersion.Visibility = Visibility.Hidden;
                this.sepPVVersion.Visibility = Visibility.Hidden;
                this.txtSWversion.Visibility = Visibility.Hidden;
                this.cmbSWversion.Visibility = Visibility.Visible;
            }
            else
            {
                this.txtPVVersion.Visibility = Visibility.Visible;
                this.cmbPVVersion.Visibility = Visibility.Visible;
                this.sepPVVersion.Visibility = Visibility.Visible;
                this.txtSWversion.Visibility = Visibility.Visible;
                this.cmbSWversion.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// this method shows the info.
        /// </summary>
        private void showinfo()
        {
            System.Drawing.Image bitimage = null;
            // The help image is optional; when the controller returns no image the image control
            // keeps whatever source the XAML gave it.
            this.mController.GetProductHelpImage(this.mName0, this.mName1, this.mName2, out bitimage);
            if (bitimage != null)
            {
                this.imgProductleft.Source = this.BitmapToImageSource((Bitmap)bitimage);
            }

            this.tbProductInfoValue0.Text = this.mName1;

            /*Get CodeNumbers*/
            string[] codeNumbers = null;
            // A return of 1 with a non-empty array is required before the combo box is rebuilt;
            // otherwise its current items are left as they are.
            int returnVal = this.mController.GetProductsNamesList(this.mName0, this.mName1, "Name3", true, out codeNumbers);
            if (returnVal == 1 && codeNumbers != null && codeNumbers.Length > 0)
            {
                this.cmbCodeNumbers.Items.Clear();
                foreach (var name3 in codeNumbers)
                {
                    // Each entry may hold several code numbers joined by ';'; they are split and
                    // added once each, so entries "A;B" and "B;C" produce the items A, B and C in
                    // that order.
                    var Name3ForCombination = name3.Split(';');
                    foreach (var singleName3Value in Name3ForCombination)
                    {
                        if (!this.cmbCodeNumbers.Items.Contains(singleName3Value))
                        {
                            this.cmbCodeNumbers.Items.Add(singleName3Value);
                        }
                    }
                }

                // Shows the first code number; updateSWPVVersion below returns at once if this
                // does not also give the combo box a selected item.
                this.cmbCodeNumbers.Text = this.cmbCodeNumbers.Items[0].ToString();
            }

            this.updateSWPVVersion();
        }

        /// <summary>
        /// to convert bitmap to image source.
        /// </summary>
        /// <param name="bitmap">bitmap.</param>
        /// <returns>bitmap image.</returns>
        private BitmapImage BitmapToImageSource(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                // The bitmap is written as BMP into memory and the stream rewound to position 0 so
                // the decoder reads from the start rather than from the end of the data.
                bitmap.Save(memory, ImageFormat.Bmp);
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                // OnLoad makes EndInit decode the whole stream immediately, which is what allows
                // the MemoryStream to be disposed when the using block ends while the returned
                // image stays usable.
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();
                return bitmapimage;
            }
        }

        /// <summary>
        /// this method updates the PV version.
        /// </summary>
        /// <param name="selectedCN"> selectedCN.</param>
        /// <param name="pvVersions">pvVersions.</param>
        private void updatePVVersion(string selectedCN, out string[] pvVersions)
        {
            // Set to null first so the out parameter is assigned even when the family is skipped
            // or the lookup fails.
            pvVersions = null;

            /*******************************PV Version*******************************/
            if (this.mName0.ToUpper() != "AK-CC55")
            {
                int retVal = this.mController.GetPVVersionList(this.mName0, this.mName1, selectedCN, out pvVersions);
                // Duplicates are dropped as items are added; choosing index 0 raises
                // cmbPVVersion_SelectionChanged, which fills the software version text for that PV
                // version.
                if (retVal == 1)
                {
                    this.cmbPVVersion.Items.Clear();
                    for (int iCnt = 0; iCnt < pvVersions.Length; iCnt++)
                    {
                        if (!this.cmbPVVersion.Items.Contains(pvVersions[iCnt].ToString()))
                        {
                            this.cmbPVVersion.Items.Add(pvVersions[iCnt].ToString());
                        }
                    }

                    this.cmbPVVersion.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// this method updates the Software and PV version.
        /// </summary>
        private void updateSWPVVersion()
        {
            // Stays 0 for families not handled below, so for those the software-version combo box
            // is not touched.
            int returnVal = 0;
            string[] softwareversion = null, pVversion = null;
            // Nothing can be looked up until a code number is selected, which also guards the
            // ToString call below.
            if (this.cmbCodeNumbers.SelectedItem == null)
            {
                return;
            }

            string selectedCN = this.cmbCodeNumbers.SelectedItem.ToString();

            if (this.mName0.ToUpper() == "AK-CC55")
            {
                // The two lookups differ in key: the first family needs name0, name1 and the code
                // number, the other three families also pass mName2.
                returnVal = this.mController.GetName2ByName013(this.mName0, this.mName1, selectedCN, out softwareversion);
            }
            else if (this.mName0.ToUpper() == "ERC11X" || this.mName0.ToUpper() == "EKE-100" || this.mName0.ToUpper() == "EKE-110")
            {
                returnVal = this.mController.GetName4ByName0123(this.mName0, this.mName1, this.mName2, selectedCN, out softwareversion);
            }

            if (returnVal == 1)
            {
                // Sorted with the default string comparer and then reversed, giving descending
                // order; for "1.10" and "1.2" the comparison goes by the character after the dot,
                // so the list becomes "1.2", "1.10".
                var list = softwareversion.ToList<string>();
                list.Sort();
                list.Reverse();
                this.cmbSWversion.Items.Clear();
                for (int sCnt = 0; sCnt < list.Count; sCnt++)
                {
                    if (!this.cmbSWversion.Items.Contains(list[sCnt].ToString()))
                    {
                        this.cmbSWversion.Items.Add(list[sCnt].ToString());
                    }
                }

                // Choosing the first entry raises cmbSWversion_SelectionChanged, which records the
                // version and re-evaluates the convert button.
                this.cmbSWversion.SelectedIndex = 0;
            }

            // The two EKE families have no PV version, so the PV lookup runs only for the
            // remaining families.
            if (this.mName0.ToUpper() != "EKE-100" && this.mName0.ToUpper() != "EKE-110")
            {
                this.updatePVVersion(selectedCN, out pVversion);
            }
        }

        /// <summary>
        /// this method presents the selection changed event of code numbers.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void cmbCodeNumbers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            /*******************************PV Version and SW Version for the specific code number*******************************/
            this.updateSWPVVersion();
            // The button state depends on the new code number as well as on the project name, so
            // it is recomputed after the version lists are refreshed.
            this.ValidateandEnableConvertSettingsButton(this.txtprojectName.Text.Trim());
        }

        /// <summary>
        /// this method presents the partial name typed in textbox.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void txtprojectName_LostFocus(object sender, RoutedEventArgs e)
        {
            this.ValidateandEnableConvertSettingsButton(this.txtprojectName.Text.Trim());
        }

        /// <summary>
        /// this method validates the project name.
        /// </summary>
        /// <param name="configName">Configname.</param>
        /// <param name="selectedSWVersion">Selectedswversion.</param>
        /// <param name="selectedCodenumber">Selectedcodenumber.</param>
        /// <returns>returns - A bool value.</returns>
        private bool validateProjectName(string configName, string selectedSWVersion, string selectedCodenumber)
        {
            bool isValidated = false;
            ProjectNameValidation projName = new ProjectNameValidation();
            // Only shown to the user in the warning text; the actual name check is done by
            // ProjectNameValidation.
            string strDefaultUnSupportChars = "& * | ; : < > / \" ? \\ , ' ";

            // A name of exactly "." is rejected separately with its own message; any other name,
            // valid or not, makes the method return true.
            if (configName != ".")
            {
                if (projName.ValidProjectName(configName.ToString()))
                {
                    // The window closes before the conversion starts; Closing sets IsClosed to
                    // true, so it is reset to false afterwards to tell the caller a conversion was
                    // attempted.
                    this.Close();
                    this.IsClosed = false;
                    int returnVal = 0;

                    if (this.mName0.ToUpper() == "EKE-100" || this.mName0.ToUpper() == "EKE-110")
                    {
                        // For the two EKE families the chosen software version is stored in mName4
                        // before the call, so both the source-version argument and the
                        // target-version argument carry it.
                        this.mName4 = selectedSWVersion;
                        returnVal = this.mController.Convertsettingfile(
                                            this.mName0,
                                            this.mName1,
                                            this.mName2,
                                            this.mName3,
                                            this.mName4,
                                            selectedSWVersion,
                                            selectedCodenumber,
                                            this.mdeviceKey,
                                            ref mParameterCollection, out mdiffParamKeyList);
                    }
                    else
                    {
                        returnVal = this.mController.Convertsettingfile(
                                            this.mName0,
                                            this.mName1,
                                            this.mName2,
                                            this.mName3,
                                            this.mName4,
                                            selectedSWVersion,
                                            selectedCodenumber,
                                            this.mdeviceKey,
                                            ref mParameterCollection, out mdiffParamKeyList);
                    }

                    // The old file is removed and the new one written only when the conversion
                    // returns 1; on any other result an existing file at mFileName is left alone.
                    if (returnVal == 1)
                    {
                        if (File.Exists(mFileName))
                        {
                            // File.Delete fails on read-only files, so attributes are reset to
                            // Normal first.
                            File.SetAttributes(mFileName, FileAttributes.Normal);
                            File.Delete(mFileName);
                        }

                        this.mController.SaveConfigurationAsXML(this.mdeviceKey, mParameterCollection, mFileName, mMode);
                    }
                }
                else
                {
                    // An invalid name leaves the window open, clears the text box and returns
                    // focus there for another try.
                    string strResourceString = this.mResourceMgr.GetString("Msg_CharacterNotSupport", this.mCultureKey);
                    MessageBoxDisplay.Show(strDefaultUnSupportChars + " " + strResourceString, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    this.txtprojectName.Text = "";
                    this.txtprojectName.Focus();
                }

                isValidated = true;
            }
            else
            {
                string filenameNotsupported = "'" + configName+ "' Filename Not Supported!";
                MessageBoxDisplay.Show(filenameNotsupported, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.txtprojectName.Text = "";
                this.txtprojectName.Focus();
            }

            return isValidated;
        }

        /// <summary>
        /// Method to update pv and sw versions.
        /// </summary>
        /// <param name="name0">family detail.</param>
        /// <returns>returns - A string value.</returns>
        private string getFileExtension(string name0)
        {
            // The first family is saved with the ".cbk" extension; every other family gets ".xml".
            if (name0.ToUpper() == "AK-CC55")
            {
                return ".cbk";
            }
            else
            {
                return ".xml";
            }
        }

        /// <summary>
        /// this method checks the exiting file path.
        /// </summary>
        /// <param name="filePath">file path.</param>
        /// <param name="isCancelled">iscancelled.</param>
        private void checkExistFilePath(string filePath, out bool isCancelled)
        {
            isCancelled = false;
            if (File.Exists(filePath))
            {
                // When the target path equals mdeviceKey, overwriting is not offered: the OK-only
                // box always cancels. For any other existing file, answering Yes lets a successful
                // conversion replace it.
                if (this.mdeviceKey != filePath)
                {
                    string strResourceString = this.mResourceMgr.GetString("FileAlreadyExist_Overwright", this.mCultureKey);
                    System.Windows.Forms.DialogResult result = MessageBoxDisplay.Show(strResourceString, "KoolProg", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);

                    // The Yes/No box can only return Yes or No here; Cancel is tested as well, and
                    // any answer other than Yes marks the conversion as cancelled.
                    if (result == System.Windows.Forms.DialogResult.Cancel || result == System.Windows.Forms.DialogResult.No)
                    {
                        this.txtprojectName.Clear();
                        this.txtprojectName.Focus();
                        isCancelled = true;
                    }
                    else if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The existing file is removed only after the conversion returns 1.
                    }
                }
                else
                {
                    string strResourceString = this.mResourceMgr.GetString("FileAlreadyExist", this.mCultureKey);
                    System.Windows.Forms.DialogResult result = MessageBoxDisplay.Show(strResourceString, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                    // The OK-only box ends in cancellation whichever way it is dismissed.
                    if (result == System.Windows.Forms.DialogResult.Cancel || result == System.Windows.Forms.DialogResult.OK)
                    {
                        this.txtprojectName.Clear();
                        this.txtprojectName.Focus();
                        isCancelled = true;
                    }
                }
            }
        }

        /// <summary>
        /// the method executes the convert settings button.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void btnConvertFie_Click(object sender, RoutedEventArgs e)
        {
            ProjectNameValidation projName = new ProjectNameValidation();
            // An empty name or one rejected by ValidateAKCCFileName for this family skips all path
            // work and only shows the warning below.
            if (!string.IsNullOrEmpty(this.txtprojectName.Text.Trim()) && projName.ValidateAKCCFileName(this.txtprojectName.Text.Trim(), this.mName0))
            {
                string selectedSWVersion = string.Empty;
                string selectedCodenumber = string.Empty;

                string DefaultLocation;
                string projectFolderName=string.Empty;
                // The return code of GetDefaultLocation is not checked; DefaultLocation is used as
                // it comes back.
                this.mController.GetDefaultLocation(out DefaultLocation);

                projectFolderName = txtprojectName.Text.Trim();
                string fileExtension = this.getFileExtension(this.mName0);
                // With default location L and project name "store1", a family other than the first
                // yields L\store1.xml, and the first family yields L\store1.cbk.
                mFileName= DefaultLocation + "\\" + projectFolderName + fileExtension;

                // Matches ShowUIBasedOnFamily: the three combo-box families read the version from
                // cmbSWversion, the rest from the txtSWversion text.
                selectedSWVersion = (this.mName0.ToUpper() == "AK-CC55" || this.mName0.ToUpper() == "EKE-110" || this.mName0.ToUpper() == "EKE-100") ? this.cmbSWversion.Text : this.txtSWversion.Text;
                selectedCodenumber = this.cmbCodeNumbers.Text;

                // The existing-file check must come before validateProjectName, which closes the
                // window and may delete and rewrite the file at mFileName.
                this.checkExistFilePath(mFileName, out var isCancelled);
                if (!isCancelled)
                {
                    if (!this.validateProjectName(projectFolderName, selectedSWVersion, selectedCodenumber))
                    {
                        // validateProjectName returns false only for the name ".", in which case
                        // the click is marked handled.
                        e.Handled = true;
                    }
                }
                else
                {
                    this.txtprojectName.Focus();
                }
            }
            else
            {
                System.Windows.Forms.DialogResult result = MessageBoxDisplay.Show("Please Enter valid Project Name", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                if (result == System.Windows.Forms.DialogResult.Cancel || result == System.Windows.Forms.DialogResult.OK)
                {
                    this.txtprojectName.Text = "";
                    this.txtprojectName.Focus();
                }
            }
        }

        /// <summary>
        /// this method executes the combobox selection changed in productinfo.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void cmbPVVersion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The software combo box is cleared first; for families that use it, updateSWPVVersion
            // fills it again afterwards.
            this.cmbSWversion.Items.Clear();
            // Assumes a code number is selected, which holds once the PV list has been filled from
            // one by updateSWPVVersion.
            string selectedCN = this.cmbCodeNumbers.SelectedItem.ToString();
            if (this.cmbPVVersion.SelectedItem != null)
            {
                string selectedPV = this.cmbPVVersion.SelectedItem.ToString();
                string name2 = string.Empty;
                string name4 = string.Empty;
                // Only the name4 output is shown, as the software version for the chosen code
                // number and PV version.
                this.mController.GetERCName2andName4(this.mName0, this.mName1, selectedCN, selectedPV, out name2, out name4);
                this.txtSWversion.Text = name4;
                this.ValidateandEnableConvertSettingsButton(this.txtprojectName.Text.Trim());
            }
        }

        /// <summary>
        /// this method is  used to restrict textbox values.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void txtprojectName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Empty input needs no handling and goes on to the text box unchanged.
            if (string.IsNullOrEmpty(e.Text))
            {
            }
            else
            {
                // Only the first typed character is tested; a carriage return (Enter) does not
                // trigger the button check.
                string character = e.Text[0].ToString();
                if (character != "\r")
                {
                    // Checks the typed text rather than the box's full content, since the new
                    // character has not yet been inserted at this preview stage.
                    this.ValidateandEnableConvertSettingsButton(e.Text);
                }

                // The unsupported-character check runs for every non-empty input, Enter included,
                // using the culture and resources set while loading.
                UnSupportCharactersUtils.CheckUnSupportChars(e, this.mResourceMgr, this.mCultureKey);
            }
        }

        /// <summary>
        /// this method exceutes the cancel button.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Only shows a message; the window stays open and IsClosed is unchanged.
            MessageBox.Show("Cancelled");
        }

        /// <summary>
        /// this method opens the productinformatin window.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            // Opens the product information dialog modally for the current family, type and name2,
            // so this window waits until it is closed.
            Productinformation productinformation = new Productinformation(this.mController, this.mName0, this.mName1, this.mName2);
            productinformation.ShowDialog();
        }

        /// <summary>
        /// this method exceutes the itemselection in software.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void cmbSWversion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbSWversion.SelectedItem != null)
            {
                // Stored so ValidateandEnableConvertSettingsButton can compare the chosen software
                // version with mName2.
                this.mcmbSWversionNumber = this.cmbSWversion.SelectedItem.ToString();
                this.ValidateandEnableConvertSettingsButton(this.txtprojectName.Text.Trim());
            }
        }


        /// <summary>
        /// this method exeuctes the button click.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void btnCancel(object sender, RoutedEventArgs e)
        {
            this.Close();
            this.IsClosed = true;
        }

        /// <summary>
        /// this method  provides the mouse dragging.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is pressed, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// this method validates and enables the convert settings and button.
        /// </summary>
        /// <param name="projectName">projectName.</param>
        private void ValidateandEnableConvertSettingsButton(string projectName)
        {
            // The empty-name hint is shown exactly when the name is empty; the version notice is
            // re-evaluated only when a name exists.
            this.txtEmptyProjectName.Visibility = string.IsNullOrEmpty(projectName) ? Visibility.Visible : Visibility.Hidden;

            if (this.txtEmptyProjectName.Visibility == Visibility.Hidden)
            {
                // The notice appears for the three combo-box families when the selected software
                // version equals mName2, the source file's version.
                this.txtSWVersionNotify.Visibility = ((this.mName0.ToUpper() == "AK-CC55" || this.mName0.ToUpper() == "EKE-100" || this.mName0.ToUpper() == "EKE-110") && (this.mName2 == this.mcmbSWversionNumber)) ? Visibility.Visible : Visibility.Hidden;
            }

            // Because && binds tighter than ||, the button is disabled when the name is empty, or
            // when the target version equals the source version and the first 8 characters of
            // mName3 equal those of the selected code number; both strings need at least 8
            // characters.
            if ((((this.mName0.ToUpper() == "AK-CC55" || this.mName0.ToUpper() == "EKE-100" || this.mName0.ToUpper() == "EKE-110") && (this.mName2 == this.mcmbSWversionNumber)) ||
                   (this.mName0.ToUpper() == "ERC11X" && this.mName4 == this.txtSWversion.Text)) &&
                   this.mName3.Substring(0, 8) == this.cmbCodeNumbers.SelectedItem.ToString().Substring(0, 8)
                || projectName == "")
            {
                this.btnConvertFile.IsEnabled = false;
            }
            else
            {
                // Enabling the button also hides both hints, including a version notice set just
                // above in this call.
                this.btnConvertFile.IsEnabled = true;
                this.txtEmptyProjectName.Visibility = Visibility.Hidden;
                this.txtSWVersionNotify.Visibility = Visibility.Hidden;
            }
        }
    }
}
