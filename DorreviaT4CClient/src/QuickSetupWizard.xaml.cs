/*
 * Runs a quick-setup window that lists a device-specific subset of parameters and lets the user
 * edit them, as combo boxes for enum parameters and text boxes for numeric ones. Window_Loaded
 * finds a parameter list file for the device's application id and version, then builds one
 * QuickSetupModel row per listed key from the parameter collection it shares with the caller. Each
 * edit goes through readQuickSetupFile, which records a pending value in mTempQWCollection and
 * runs the matching block of a QuickWizard script; the block's SetVar lines set dependent
 * parameters and dynamic min/max limits. btnFinish_Click writes the pending values either through
 * the parameter display's UpdateQuickSetup or through UpdateQWValues. UpdateQWValues saves through
 * the controller, adds a checksum and may rebuild a .cbk archive.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.T4CClient.Utility;
using Dorrevia.Utility;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dorrevia.T4CClient
{
	[ExcludeFromCodeCoverage]
	public partial class QuickSetupWizard : Window
	{
		/// <summary>
		/// The four device names are copied from the connected device info in the constructor.
		/// mName0 selects the device-specific branches. mName2 must hold a dot with at least one
		/// character after it, and mName3 must be at least 8 characters long, because the file
		/// lookups cut them on those terms.
		/// </summary>
		public string mName0 { get; set; } = null;

		public string mName1 { get; set; } = null;

		public string mName2 { get; set; } = null;

		public string mName3 { get; set; } = null;

		public string mConfigName { get; set; } = null;

		/// <summary>
		/// This is the same dictionary object the caller passed in, so saved values written here
		/// appear in the caller's collection. Keys that contain '#' are extra copies of a base
		/// parameter.
		/// </summary>
		private Dictionary<string, IParameter> mParameterCollection;

		private FunctionMode mMode;

		private string mFrom;

		private List<EventHandler> mDelegateList;

		private ResourceManager mResourceMgr = null;

		private CultureInfo mCultureKey = null;

		private TextBoxValidation txtValidation = new TextBoxValidation();

		private IMAPMgr mMapMgr = null;

		private IController mController = null;

		private IProductConfig mProductConfig = null;

		/// <summary>
		/// When a key is present here, its ParameterModel supplies the limits, value and visibility
		/// in the display unit, and these take precedence over the parameter's data row. The
		/// lookups treat this field as never null once the window is loaded.
		/// </summary>
		private Dictionary<string, ParameterModel> mParameterModelListToRead = null;

		/// <summary>
		/// Holds copies of parameters that carry the values chosen in this session.
		/// GetParameterEDRule receives it, so its rules see pending values before anything is
		/// saved. btnFinish_Click clears it.
		/// </summary>
		private ConcurrentDictionary<string, IParameter> mTempParameterCollection = new ConcurrentDictionary<string, IParameter>();

		private string mDeviceKey = null;

		private ObservableCollection<QuickSetupModel> QuickSetupList = new ObservableCollection<QuickSetupModel>();

		/// <summary>
		/// Holds the pending writes as key to value text. btnFinish_Click and UpdateQWValues walk
		/// it in enumeration order, and btnClose_Click sets it to null so nothing is written.
		/// </summary>
		private Dictionary<string, string> mTempQWCollection = new Dictionary<string, string>();

		/// <summary>
		/// Filled in Window_Loaded with every key that contains '#', so UpdateQWValues can write
		/// the same value to each copy.
		/// </summary>
		private List<string> mDuplicateKeyList = new List<string>();

		/// <summary>
		/// Holds the keys named in the quick-setup parameter file, in file order. It decides which
		/// rows get a dynamic-limit refresh and which script targets update a visible row.
		/// </summary>
		private List<string> mQuickSetupParametersList = new List<string>();

		/// <summary>
		/// Holds the last numeric enum value chosen per key, both from the combo boxes and from
		/// enum SetVar lines in the script.
		/// </summary>
		private Dictionary<string, int> mQuicksettingValueCollection = new Dictionary<string, int>();

		/// <summary>
		/// Each entry has the form "source,Min#target" or "source,Max#target". For example, a
		/// target B whose DynMin column names A produces "A,Min#B".
		/// </summary>
		private List<string> mDynMinMaxDependencyList = new List<string>();

		/// <summary>
		/// Holds the controller's temperature unit setting. Wherever it contains "°F", values are
		/// converted between the display unit and Celsius.
		/// </summary>
		private string mTempUnitsettings;

		private string mGroupColumnName;

		private string mEnumColumnName;

		private string mParameterNameColumnName;

		private string mHelpColumnName;

		private ShowWizardParameterInfo mShowWizardParameterInfo = new ShowWizardParameterInfo();

		private ucParametersDisplay paramDisplay = null;

		private IHomePage mHomePage = null;

		/// <summary>
		/// Holds the current text of the numeric box being edited, as set by TextBox_TextChanged.
		/// The text-input validator checks each typed character against it.
		/// </summary>
		private string mNumericTextboxText = string.Empty;

		/// <summary>
		/// The constructor only gathers state and resolves column names; rows are built later in
		/// Window_Loaded. Controller, product config and map manager must be available, because
		/// their results are used without null checks.
		/// </summary>
		public QuickSetupWizard(IController controller, HomePage homeUI, ConnectedDeviceInfo productInfo, Dictionary<string, ParameterModel> ParameterModelListToRead, ref Dictionary<string, IParameter> ParameterCollection, string DeviceKey, FunctionMode mode, List<EventHandler> delegateList, string From, ucParametersDisplay objParameterDisplay)
		{
			InitializeComponent();
			mController = controller;
			mMapMgr = mController.GetMapMgr();
			mProductConfig = mController.GetproductConfig();
			mParameterCollection = ParameterCollection;
			mDeviceKey = DeviceKey;
			mName0 = productInfo.Name0;
			mName1 = productInfo.Name1;
			mName2 = productInfo.Name2;
			mName3 = productInfo.Name3;
			mMode = mode;
			mFrom = From;
			mDelegateList = delegateList;
			paramDisplay = objParameterDisplay;
			mParameterModelListToRead = ParameterModelListToRead;
			// The temperature unit setting is read once here, and every later conversion in this
			// window uses it.
			controller.GetTempratureUnit(out mTempUnitsettings);
			string defaultLanguage = string.Empty;
			if (mController != null)
			{
				int status = mController.GetDefaultLanguage(out defaultLanguage);
				if (status == RetCode.OK)
				{
					status = mController.GetLanguageCulture(defaultLanguage, out mCultureKey);
					if (status == RetCode.OK)
					{
						// The thread culture follows the saved default language. If either lookup
						// fails the culture stays unchanged and mCultureKey stays null, so the
						// numeric handlers and isValidNumber fall back to the thread culture.
						Thread.CurrentThread.CurrentCulture = mCultureKey;
						Thread.CurrentThread.CurrentUICulture = mCultureKey;
					}
				}
			}
			mHomePage = homeUI;
			// When the window is opened from the parameter setting view, the display is flagged as
			// having the wizard open and receives the delegate list. btnClose_Click and
			// btnFinish_Click clear that flag.
			if (mFrom == "SetParameter")
			{
				paramDisplay.mQuickWizardOpen = true;
				paramDisplay.mDelegateList = delegateList;
			}
			mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
			string mapFile = string.Empty;
			// The map file name comes from product config. The column names are then resolved so
			// that later reads use the header names that this map file defines.
			mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mapFile);
			mMapMgr.GetColumnName(mapFile, "Name", out mParameterNameColumnName);
			mMapMgr.GetColumnName(mapFile, "Enum", out mEnumColumnName);
			mMapMgr.GetColumnName(mapFile, "Help", out mHelpColumnName);
			mMapMgr.GetColumnName(mapFile, "GroupName", out mGroupColumnName);
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape is marked handled at window level, so the key does not travel further.
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
			}
		}

		private void Window_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// DragMove throws unless the left button is down, so only a left-button press starts
			// the drag.
			if (e.ChangedButton == MouseButton.Left)
			{
				DragMove();
			}
		}

		/// <summary>
		/// Runs only when the window was opened from the wizard. For each listed key, it copies the
		/// current Value of the parameter named in DynMin or DynMax into the Min or Max column of
		/// that key's data row. For example, if B has DynMin A and A holds 4, then B's Min becomes
		/// 4.
		/// </summary>
		private void updateDynMinMaxData()
		{
			if (mFrom == "Wizard")
			{
				foreach (string quickSetupKey in mQuickSetupParametersList)
				{
					mParameterCollection.TryGetValue(quickSetupKey, out IParameter parameter);
					parameter.GetColumnValue("DynMin", out string dynMinKey);
					parameter.GetColumnValue("DynMax", out string dynMaxKey);
					if (!string.IsNullOrEmpty(dynMinKey))
					{
						mParameterCollection.TryGetValue(dynMinKey, out IParameter dynMinSource);
						parameter.ParameterDataRow["Min"] = dynMinSource.Value;
					}
					if (!string.IsNullOrEmpty(dynMaxKey))
					{
						mParameterCollection.TryGetValue(dynMaxKey, out IParameter dynMaxSource);
						parameter.ParameterDataRow["Max"] = dynMaxSource.Value;
					}
				}
			}
		}

		/// <summary>
		/// One device name maps to its own variant list file, and every other device uses the
		/// default file.
		/// </summary>
		private void getVariantFile(out string VariantFile)
		{
			VariantFile = "AKCC_Variants.txt";
			if (mName0 == "EKC22x")
			{
				VariantFile = "EKC_Variants.txt";
			}
		}

		/// <summary>
		/// Returns the text before the first '#' on the first line of the variant file that
		/// contains the first 8 characters of name3. For example, the line "A1#B#C#K7" yields "A1".
		/// The result is empty when the file or a matching line is missing.
		/// </summary>
		private string getAKCCAppId(string name3)
		{
			string result = string.Empty;
			name3 = name3.Substring(0, 8);
			getVariantFile(out string VariantFile);
			string variantFilePath = Constants.AppDataPath + "\\" + VariantFile;
			if (File.Exists(variantFilePath))
			{
				using (StreamReader streamReader = new StreamReader(variantFilePath))
				{
					while (streamReader.Peek() >= 0)
					{
						string line = streamReader.ReadLine();
						if (line.Contains(name3))
						{
							result = line.Split('#')[0];
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds the list rows once the window is shown. Duplicate keys and dynamic-limit
		/// dependencies are gathered before the parameter file is read, because building the rows
		/// and the later edits rely on both.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			mDuplicateKeyList.Clear();
			string aKCCAppId = getAKCCAppId(mName3);
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			// TrimStart leaves "Appdata", so the folder is the common application data directory,
			// then Appdata, then a fixed subfolder.
			string appDataFolder = Path.Combine(folderPath, "\\Appdata".TrimStart('\\', '/'), "KoolProg");
			// Takes the first digit of the minor version. With mName2 "2.15" it is "1": the exact
			// name ends "_2.15.txt" and the fallback pattern ends "_2.1*.txt", of which the first
			// match returned is used.
			string minorFirstDigit = this.mName2.Split('.')[1][0].ToString();
			string exactParametersFile = Path.Combine(appDataFolder, "QuickWizardParameters_" + aKCCAppId + "_" + this.mName2 + ".txt");
			// This uses the same exact-then-pattern lookup as readQuickSetupFile. If nothing
			// matches, parametersFile is null, File.Exists returns false and the list stays
			// empty.
			string parametersFile = (File.Exists(exactParametersFile) ? exactParametersFile : Directory.GetFiles(appDataFolder, "QuickWizardParameters_" + aKCCAppId + "_" + this.mName2.Split('.')[0] + "." + minorFirstDigit + "*.txt").FirstOrDefault());
			// Keys containing '#' are extra copies of a parameter. UpdateQWValues writes the same
			// value to every copy of the base key.
			for (int i = 0; i < mParameterCollection.Count; i++)
			{
				string parameterKey = mParameterCollection.ElementAt(i).Key;
				if (parameterKey.Contains('#'))
				{
					mDuplicateKeyList.Add(parameterKey);
				}
			}
			// Dependencies must be known before rows are built, because updateDynMinMaxData and
			// the later edits read them.
			getDynamicMinMaxDependency(mParameterCollection);
			if (File.Exists(parametersFile))
			{
				using (StreamReader streamReader = new StreamReader(parametersFile))
				{
					while (streamReader.Peek() >= 0)
					{
						string line = streamReader.ReadLine();
						string listedKey = line.Trim();
						// Each line holds one trimmed key. The indexer below throws if that key is
						// not in the parameter collection, so the file may list only known keys.
						mQuickSetupParametersList.Add(listedKey);
						string parameterName = string.Empty;
						float rawValue = 0f;
						string enumList = null;
						string uniqueID = string.Empty;
						string defaultValue = string.Empty;
						string unit = string.Empty;
						string scaleValue = string.Empty;
						string minValue = string.Empty;
						string maxValue = string.Empty;
						string displayValue = string.Empty;
						bool isParameterVisible = false;
						float paramValue = 0f;
						int selectedIndex = 0;
						string selectedEnumName = string.Empty;
						List<string> allowedEnumNames = new List<string>();
						IParameter parameter = mParameterCollection[listedKey.Trim()];
						parameter.GetColumnValue(mParameterNameColumnName, out parameterName);
						parameter.GetColumnValue("UniqueID", out uniqueID);
						parameter.GetColumnValue("DefaultValue", out defaultValue);
						parameter.GetColumnValue("Unit", out unit);
						rawValue = parameter.Value;
						try
						{
							paramValue = rawValue;
						}
						catch (Exception ex)
						{
							Console.WriteLine(ex.Message);
							paramValue = int.Parse(defaultValue);
						}
						// The combo index starts as the numeric value. For the application-mode
						// key it is raised by one, so a value of 2 gives index 3 and the image
						// name "<type>_App2".
						selectedIndex = (int)paramValue;
						GetApplicationModeKey(mName3, out string ApplicationUniqueID);
						if (listedKey == ApplicationUniqueID)
						{
							selectedIndex++;
						}
						parameter.GetColumnValue(mEnumColumnName, out enumList);
						string[] enumNames = null;
						// For two device names the row key is the unique ID with an "Id_" prefix.
						// That key is what the model lookup uses and what each row carries as its
						// UniqueID.
						string key = ((mName0 == "AK-CC55" || mName0 == "AK-CC25") ? ("Id_" + uniqueID) : uniqueID);
						// A row is visible when its model says Visible. It is also visible when no
						// model exists for its key.
						if (mParameterModelListToRead != null && mParameterModelListToRead.ContainsKey(key))
						{
							mParameterModelListToRead.TryGetValue(key, out ParameterModel parameterModel);
							if (parameterModel.Visibility == Visibility.Visible)
							{
								isParameterVisible = true;
							}
						}
						else
						{
							isParameterVisible = true;
						}
						// The enum column holds comma-separated "value:name" pairs. Only the names
						// are kept, filtered by the model's Enum list when a model exists; for
						// example, "0:Off,1:On" gives Off and On.
						if (enumList != "")
						{
							string[] enumEntries = enumList.Split(',');
							mController.GetEnumName(mDeviceKey, enumList, (int)paramValue, out selectedEnumName);
							if (listedKey == ApplicationUniqueID)
							{
								mController.GetAppTypeByName13(mName0, mName1, mName3, out string AppTypeName);
								string appName = AppTypeName + "_App" + (selectedIndex - 1).ToString();
								showDescriptionImage(mName0, appName, this.mName2, selectedEnumName);
							}
							foreach (string enumEntry in enumEntries)
							{
								string enumName = enumEntry.Split(':')[1];
								if (mParameterModelListToRead != null && mParameterModelListToRead.ContainsKey(key))
								{
									mParameterModelListToRead.TryGetValue(key, out ParameterModel parameterModel);
									if (parameterModel.Enum.Contains(enumName))
									{
										allowedEnumNames.Add(enumName);
									}
								}
								else
								{
									allowedEnumNames.Add(enumName);
								}
							}
							enumNames = allowedEnumNames.ToArray();
							QuickSetupList.Add(new QuickSetupModel
							{
								ParameterName = parameterName,
								UniqueID = key,
								SelectedIndex = selectedIndex,
								Enums = enumNames,
								Value = selectedEnumName,
								ParameterValue = paramValue,
								IsComboBoxVisibile = true,
								IsTextBoxVisible = false,
								IsParameterVisible = isParameterVisible,
								ParameterUnit = unit
							});
							// The same collection object is assigned after each row, so rows added
							// later still appear without a rebind.
							lstQuickWizardSetting.ItemsSource = QuickSetupList;
							continue;
						}
						// When a unit ID is present, the controller returns the value, default,
						// limits and unit converted for display. Otherwise the raw value is shown.
						// float.Parse then uses the thread culture set in the constructor.
						parameter.GetColumnValue("UnitUniqueId", out string UnitUniqueID);
						if (!string.IsNullOrEmpty(UnitUniqueID))
						{
							mController.CheckAndConvertUnitInfo(mTempUnitsettings, "Unit", UnitUniqueID, "DefaultValue", "Min", "Max", "ReadOnly", "Decimal", parameter, out unit, out defaultValue, out minValue, out maxValue, out displayValue, out scaleValue);
						}
						else
						{
							displayValue = paramValue.ToString();
						}
						float parameterValue = float.Parse(displayValue);
						QuickSetupList.Add(new QuickSetupModel
						{
							ParameterName = parameterName,
							UniqueID = key,
							SelectedIndex = selectedIndex,
							Enums = enumNames,
							Value = displayValue,
							ParameterValue = parameterValue,
							IsComboBoxVisibile = false,
							IsTextBoxVisible = true,
							IsParameterVisible = isParameterVisible,
							ParameterUnit = unit
						});
						lstQuickWizardSetting.ItemsSource = QuickSetupList;
					}
				}
				// Dynamic limits are applied only after every listed row exists, and only when a
				// parameter file was found.
				updateDynMinMaxData();
			}
			lstQuickWizardSetting.ItemsSource = QuickSetupList;
			// The info panel starts with the list view's current item, which is normally the first
			// row. It stays empty when there are no rows.
			if (lstQuickWizardSetting.Items.CurrentItem is QuickSetupModel quickSetupModel)
			{
				string paramName = quickSetupModel.UniqueID;
				setValuesUI(paramName);
			}
		}

		/// <summary>
		/// Records every DynMin or DynMax reference as a dependency entry. The walk stops at the
		/// first parameter whose table has no DynMin column, so a collection without that column
		/// yields no entries.
		/// </summary>
		private void getDynamicMinMaxDependency(Dictionary<string, IParameter> parameterCollection)
		{
			IParameter parameter = null;
			string dynMin = string.Empty;
			string dynMax = string.Empty;
			// An exception is only written to the console. Entries added before it stay in the
			// list.
			try
			{
				for (int i = 0; i < parameterCollection.Count; i++)
				{
					string targetKey = parameterCollection.Keys.ElementAt(i);
					parameterCollection.TryGetValue(targetKey, out parameter);
					if (!parameter.ParameterDataRow.Table.Columns.Contains("DynMin"))
					{
						break;
					}
					parameter.GetColumnValue("DynMin", out dynMin);
					parameter.GetColumnValue("DynMax", out dynMax);
					if (!string.IsNullOrEmpty(dynMin))
					{
						mDynMinMaxDependencyList.Add(dynMin + ",Min#" + targetKey);
					}
					if (!string.IsNullOrEmpty(dynMax))
					{
						mDynMinMaxDependencyList.Add(dynMax + ",Max#" + targetKey);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Reads the same variant file and matching line as getAKCCAppId, but returns the fourth
		/// '#' field through the out value. In the example line "A1#B#C#K7" that field is "K7". The
		/// return value is 1 in every case.
		/// </summary>
		private int GetApplicationModeKey(string CodeNumber, out string ApplicationUniqueID)
		{
			ApplicationUniqueID = string.Empty;
			int result = 1;
			getVariantFile(out string VariantFile);
			CodeNumber = CodeNumber.Substring(0, 8);
			string variantFilePath = Constants.AppDataPath + "\\" + VariantFile;
			if (File.Exists(variantFilePath))
			{
				using (StreamReader streamReader = new StreamReader(variantFilePath))
				{
					while (streamReader.Peek() >= 0)
					{
						string line = streamReader.ReadLine();
						if (line.Contains(CodeNumber))
						{
							ApplicationUniqueID = line.Split('#')[3];
							break;
						}
					}
				}
			}
			return result;
		}

		private void showDescriptionImage(string name0, string name1, string name2, string applicationName)
		{
			// The image is cleared first so the previous picture does not remain while the new one
			// is fetched.
			imgGeneralA.Source = null;
			productInfoPanelTemplateA.Visibility = Visibility.Visible;
			txtTitleTemplate.Text = applicationName;
			System.Drawing.Image HelpMainImage = null;
			mController.GetProductHelpImage(name0, name1, name2, out HelpMainImage);
			System.Drawing.Image HelpSuppImage = null;
			mController.GetProductHelpSupportImage(name0, name1, name2, out HelpSuppImage);
			// The support image from the controller is shown if present. Otherwise a relative
			// NoImage.png is loaded.
			if (HelpSuppImage != null)
			{
				imgGeneralA.Source = BitmapToImageSource((Bitmap)HelpSuppImage);
			}
			else
			{
				imgGeneralA.Source = new BitmapImage(new Uri("Images\\NoImage.png", UriKind.RelativeOrAbsolute));
			}
		}

		private void txtNumeric_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// The decimal separator comes from mCultureKey, the same culture the constructor put
			// on the thread, or from the thread culture when no culture was found.
			char decimalSeparator = (mCultureKey ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator[0];
			TextBox textBox = sender as TextBox;
			// Each text box carries its parameter key in Tag, and the key's data type selects the
			// validation rules.
			string key = textBox.Tag.ToString();
			mParameterCollection.TryGetValue(key, out IParameter parameter);
			string dataType = parameter.DataType;
			// With a selection, the typed character replaces it, so the validator is given empty
			// text instead of the old contents.
			if (textBox.SelectedText != string.Empty)
			{
				mNumericTextboxText = string.Empty;
			}
			// Handled set to true drops the character before it reaches the box.
			e.Handled = txtValidation.TxtNumeric_PreviewTextInput(dataType, decimalSeparator, mNumericTextboxText, mParameterCollection, e);
		}

		private void setValuesUI(string paramName)
		{
			// Fills the info panel with the code, name and help text that ShowWizardParameterInfo
			// reads from the map columns.
			mShowWizardParameterInfo.ShowParameterInfo(paramName, mParameterCollection, mParameterNameColumnName, mHelpColumnName, out var ParamCode, out var ParameterName, out var Description);
			txtParameterName.Text = ParameterName;
			txtDescription.Text = Description;
			txtMenuCode.Text = ParamCode + " :";
		}

		private BitmapImage BitmapToImageSource(Bitmap bitmap)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				bitmap.Save(memoryStream, ImageFormat.Bmp);
				// The stream is rewound after Save, because the decoder reads from its current
				// position.
				memoryStream.Position = 0L;
				BitmapImage bitmapImage = new BitmapImage();
				bitmapImage.BeginInit();
				bitmapImage.StreamSource = memoryStream;
				// OnLoad decodes the pixels during EndInit, so the image stays usable after the
				// using block disposes the stream.
				bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapImage.EndInit();
				return bitmapImage;
			}
		}

		private void tabQuickSetupWizard_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Return, Escape and Space are suppressed inside the tab control.
			if (e.Key == Key.Return)
			{
				e.Handled = true;
			}
			else if (e.Key == Key.Escape)
			{
				e.Handled = true;
			}
			else if (e.Key == Key.Space)
			{
				e.Handled = true;
			}
		}

		private void tabQuickSetupWizard_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
		}

		private void tabQuickSetupWizard_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			// Setting the pending values to null discards every edit, so closing writes nothing.
			mTempQWCollection = null;
			paramDisplay.mQuickWizardOpen = false;
			// When the window was opened from the wizard, the user is told through the resource
			// message keyed Msg_ProjectCreateWithDefaultvalue.
			if (mFrom == "Wizard")
			{
				string messageName = mResourceMgr.GetString("Msg_ProjectCreateWithDefaultvalue", mCultureKey);
				MessageBoxDisplay.Show(messageName, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			Close();
			// Model limits that were moved during the session are set back from their source
			// models after the window closes.
			resetDynMinMaxValues();
		}

		private void txtParamInfo_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// A click on a text box shows that parameter's info in the panel.
			string key = ((TextBox)sender).Tag.ToString();
			mParameterCollection.TryGetValue(key, out IParameter _);
			setValuesUI(key);
		}

		private void cmbParamInfo_MouseDown(object sender, MouseButtonEventArgs e)
		{
			string paramName = ((ComboBox)sender).Tag.ToString();
			mParameterCollection.TryGetValue(paramName, out IParameter parameter);
			// A combo box whose Tag has no parameter in the collection leaves the panel unchanged.
			if (parameter != null)
			{
				setValuesUI(paramName);
			}
		}

		private void btnLeftArrow_Click(object sender, RoutedEventArgs e)
		{
		}

		private void btnFinish_Click(object sender, RoutedEventArgs e)
		{
			IParameter parameter = null;
			mTempParameterCollection.Clear();
			// With no pending edits nothing is written, but the service-test restart below still
			// runs.
			if (mTempQWCollection.Count > 0)
			{
				// The write path depends on the window title: when it equals the localized
				// QuickSetup text, values go through UpdateQuickSetup; otherwise they go through
				// UpdateQWValues.
				if (lblTitle.Content.ToString() == mResourceMgr.GetString("QuickSetup", mCultureKey))
				{
					// This fixed key is moved to the end so it is handled last. Concat keeps the
					// order of the other entries, so {A, K, B} becomes {A, B, K}.
					string key = "Id_1053499";
					if (mTempQWCollection.Keys.Contains(key))
					{
						mTempQWCollection.TryGetValue(key, out string deferredValue);
						mTempQWCollection.Remove(key);
						Dictionary<string, string> lastEntry = new Dictionary<string, string>();
						lastEntry.Add(key, deferredValue);
						mTempQWCollection = mTempQWCollection.Concat(lastEntry).ToDictionary((KeyValuePair<string, string> x) => x.Key, (KeyValuePair<string, string> x) => x.Value);
					}
					// The first pass only sends dynamic limits to their targets, converting °F
					// input to Celsius first. The stored pending values are not changed.
					for (int i = 0; i < mTempQWCollection.Count; i++)
					{
						string pendingKey = mTempQWCollection.Keys.ElementAt(i);
						string pendingValue = mTempQWCollection.Values.ElementAt(i).ToString();
						if (mTempUnitsettings.Contains("°F"))
						{
							string unitUniqueID = string.Empty;
							string decimals = string.Empty;
							mParameterCollection.TryGetValue(pendingKey, out parameter);
							parameter.GetColumnValue("Decimal", out decimals);
							parameter.GetColumnValue("UnitUniqueID", out unitUniqueID);
							mController.ConvertToC(mTempUnitsettings, unitUniqueID, float.Parse(pendingValue), decimals, out pendingValue);
						}
						checkDynMinMaxDepenedency(pendingKey, pendingValue);
					}
					// The second pass writes each value. The data type is Enum when the parameter
					// has an enum list and FLOAT otherwise, and °F values are converted to Celsius
					// again from the stored text.
					for (int j = 0; j < mTempQWCollection.Count; j++)
					{
						string enumList = string.Empty;
						string dataType = string.Empty;
						string pendingKey = mTempQWCollection.Keys.ElementAt(j);
						string pendingValue = mTempQWCollection.Values.ElementAt(j).ToString();
						mParameterCollection.TryGetValue(pendingKey, out parameter);
						parameter.GetColumnValue("Enum", out enumList);
						parameter.GetColumnValue("ItemType", out string itemType);
						// Read-only items, with ItemType "R", are skipped, except for one device
						// name in offline mode.
						if (!(itemType == "R") || (mName0 == "AK-CC25" && mMode == FunctionMode.OFFLINE))
						{
							if (enumList != string.Empty)
							{
								dataType = "Enum";
							}
							else
							{
								dataType = "FLOAT";
							}
							if (mTempUnitsettings.Contains("°F"))
							{
								string unitUniqueID = string.Empty;
								string decimals = string.Empty;
								parameter.GetColumnValue("Decimal", out decimals);
								parameter.GetColumnValue("UnitUniqueID", out unitUniqueID);
								mController.ConvertToC(mTempUnitsettings, unitUniqueID, float.Parse(pendingValue), decimals, out pendingValue);
							}
							// The display performs the write and returns 1 on success.
							int status = paramDisplay.UpdateQuickSetup(pendingKey, pendingValue, dataType, mMode, "QUICKWIZARD");
							paramDisplay.mQuickWizardOpen = false;
							// The first failure, or an empty collection, clears the pending values
							// and stops the loop. Later keys are not written.
							if (status != 1 || mParameterCollection.Count < 1)
							{
								mTempQWCollection.Clear();
								break;
							}
						}
					}
				}
				else
				{
					// The other path saves every pending value directly and then shows a
					// please-wait message on the home page.
					UpdateQWValues(mTempQWCollection);
					mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
				}
			}
			// In service test polling is restarted if it is not running, whether or not anything
			// was saved.
			if (mMode == FunctionMode.SERVICETEST && !mController.IsReadWriteEngineRunning(mDeviceKey))
			{
				mController.StartReadWriteEngine(mDeviceKey, -1000, paramDisplay, false);
			}
			Close();
		}

		private void checkDynMinMaxDepenedency(string key, string value)
		{
			// Nothing happens when no dependencies were found at load.
			if (mDynMinMaxDependencyList.Count <= 0)
			{
				return;
			}
			// Contains is only a quick first filter. The exact match on the source part follows.
			IEnumerable<string> dependencies = from x in mDynMinMaxDependencyList
				where x.Contains(key)
				select x;
			IParameter targetParameter = null;
			foreach (string dependency in dependencies)
			{
				string[] entryParts = dependency.Split(',');
				// For example, with key "A", the entry "A,Min#B" goes on, while "AB,Max#C" passes
				// Contains but is skipped here.
				if (!(entryParts[0] == key))
				{
					continue;
				}
				string[] limitAndTarget = entryParts[1].Split('#');
				string minOrMax = limitAndTarget[0];
				string targetKey = limitAndTarget[1];
				mParameterCollection.TryGetValue(targetKey, out targetParameter);
				targetParameter.GetColumnValue("Unit", out string _);
				targetParameter.GetColumnValue("Decimal", out string _);
				updateDynamicMinMax(targetKey, value, minOrMax, targetParameter);
			}
		}

		private void updateDynamicMinMax(string targetKey, string value, string valMinOrMax, IParameter objParameter)
		{
			// A target with a model gets the new limit in display units on that model. Any other
			// target gets the raw value written into its data row's Min or Max column.
			if (mParameterModelListToRead.ContainsKey(targetKey))
			{
				objParameter.GetColumnValue("UnitUniqueId", out string unitUniqueID);
				objParameter.GetColumnValue("Decimal", out string decimals);
				mController.ConvertToF(mTempUnitsettings, unitUniqueID, float.Parse(value), decimals, out var ValueInF);
				ParameterModel parameterModel = mParameterModelListToRead[targetKey];
				if (valMinOrMax == "Min")
				{
					parameterModel.Minvalue = ValueInF;
				}
				else
				{
					parameterModel.Maxvalue = ValueInF;
				}
			}
			else
			{
				objParameter.ParameterDataRow[valMinOrMax] = value;
			}
		}

		private void resetDynMinMaxValues()
		{
			// Runs only when dependencies and listed keys both exist.
			if (mDynMinMaxDependencyList.Count <= 0 || mQuickSetupParametersList.Count <= 0)
			{
				return;
			}
			foreach (string dependency in mDynMinMaxDependencyList)
			{
				string[] entryParts = dependency.Split(',');
				string[] limitAndTarget = entryParts[1].Split('#');
				string targetKey = limitAndTarget[1];
				string sourceKey = entryParts[0];
				// A limit is set again only for a listed target whose source and target both have
				// models.
				if (mQuickSetupParametersList.Contains(targetKey) && mParameterModelListToRead.ContainsKey(targetKey) && mParameterModelListToRead.ContainsKey(sourceKey))
				{
					string minOrMax = limitAndTarget[0];
					mParameterCollection.TryGetValue(targetKey, out IParameter _);
					mParameterCollection.TryGetValue(sourceKey, out IParameter _);
					mParameterModelListToRead.TryGetValue(targetKey, out ParameterModel targetModel);
					mParameterModelListToRead.TryGetValue(sourceKey, out ParameterModel sourceModel);
					if (minOrMax == "Min")
					{
						// The target's Min or Max is set to the source model's current Value.
						targetModel.Minvalue = sourceModel.Value;
					}
					else
					{
						targetModel.Maxvalue = sourceModel.Value;
					}
				}
			}
		}

		public bool isValidNumber(string number)
		{
			bool result = false;
			char decimalSeparator = (mCultureKey ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator[0];
			// Input made of a lone "-", a lone separator, or a separator and minus together is
			// rejected before parsing. For example, with ',' as the separator, "-," is false and
			// "1,5" goes on to TryParse.
			if (!string.IsNullOrEmpty(number) && number != "-" && number != decimalSeparator.ToString() && number != decimalSeparator + "-" && number != "-" + decimalSeparator)
			{
				try
				{
					// TryParse uses the thread culture, which the constructor set from the default
					// language when it could.
					result = float.TryParse(number, out var _);
				}
				catch
				{
					result = false;
				}
			}
			return result;
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			string key = string.Empty;
			string oldValue = string.Empty;
			string newValue = string.Empty;
			TextBox textBox = sender as TextBox;
			key = textBox.Tag.ToString();
			string minStr;
			string maxStr;
			string parameterName = string.Empty;
			string decimalValue = string.Empty;
			newValue = textBox.Text;
			// A valid number is range-checked against the limits. An invalid one falls through to
			// the message at the end.
			if (new GetValidNumber().IsValidNumber(textBox.Text, mCultureKey))
			{
				// When a model exists, its limits and value are in display units, and
				// setValueBasedOnDatatype normalizes the typed text before the check.
				if (mParameterModelListToRead.ContainsKey(key))
				{
					mParameterModelListToRead.TryGetValue(key, out ParameterModel parameterModel);
					minStr = parameterModel.Minvalue;
					maxStr = parameterModel.Maxvalue;
					parameterName = parameterModel.ParameterName;
					oldValue = parameterModel.Value;
					IParameter objParameter = mParameterCollection[key];
					paramDisplay.setValueBasedOnDatatype(key, parameterModel.Datatype, ref newValue, parameterModel, objParameter, ref decimalValue, mDeviceKey, "QUICKWIZARD", out var ParamValue);
					newValue = ParamValue;
					// Both bounds are inclusive. Only in-range input is recorded, and the script
					// block for index 0 is run for it.
					if (isWithInRange(parameterModel, newValue))
					{
						// readQuickSetupFile may round the value to the parameter's decimals, and
						// the box shows the result.
						readQuickSetupFile(mDeviceKey, key, "FLOAT", 0, ref newValue);
						textBox.Text = newValue;
					}
					else
					{
						MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey) + " " + minStr + " " + mResourceMgr.GetString("to", mCultureKey) + " " + maxStr + " " + mResourceMgr.GetString("For", mCultureKey) + " " + parameterName, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						textBox.Text = oldValue;
					}
				}
				else
				{
					// Keys found in neither collection are ignored.
					if (!mParameterCollection.ContainsKey(key))
					{
						return;
					}
					mParameterCollection.TryGetValue(key, out IParameter paramIParameterObj);
					// Without a model, a temporary one is built from the data row with limits
					// converted for display. The value shown in the box is converted the same way.
					getParameterProperties(paramIParameterObj, out minStr, out maxStr, out parameterName, out var type, out oldValue);
					ParameterModel parameterModel = new ParameterModel();
					parameterModel.Datatype = type;
					parameterModel.Minvalue = minStr;
					parameterModel.Maxvalue = maxStr;
					if (isWithInRange(parameterModel, newValue))
					{
						readQuickSetupFile(mDeviceKey, key, "FLOAT", 0, ref newValue);
						textBox.Text = newValue;
					}
					else
					{
						MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey) + " " + minStr + " " + mResourceMgr.GetString("to", mCultureKey) + " " + maxStr + " " + mResourceMgr.GetString("For", mCultureKey) + " " + parameterName, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						textBox.Text = oldValue;
					}
				}
				return;
			}
			// For invalid input, the range message is shown and the previous value is restored if
			// the key is known.
			if (mParameterCollection.ContainsKey(key))
			{
				mParameterCollection.TryGetValue(key, out IParameter paramIParameterObj2);
				getParameterProperties(paramIParameterObj2, out minStr, out maxStr, out parameterName, out var _, out oldValue);
				MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey) + " " + minStr + " " + mResourceMgr.GetString("to", mCultureKey) + " " + maxStr + " " + mResourceMgr.GetString("For", mCultureKey) + " " + parameterName, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				textBox.Text = oldValue;
			}
		}

		private void getParameterProperties(IParameter objIParameter, out string min, out string max, out string name, out string dataType, out string val)
		{
			// Reads the value, limits and name, converting the value and both limits into the
			// display unit.
			objIParameter.GetColumnValue("Datatype", out dataType);
			objIParameter.GetColumnValue("Min", out float minRaw);
			objIParameter.GetColumnValue("Max", out float maxRaw);
			objIParameter.GetColumnValue("UnitUniqueId", out string unitUniqueID);
			objIParameter.GetColumnValue("Decimal", out string decimals);
			objIParameter.GetColumnValue(mParameterNameColumnName, out name);
			mController.ConvertToF(mTempUnitsettings, unitUniqueID, objIParameter.Value, decimals, out val);
			mController.ConvertToF(mTempUnitsettings, unitUniqueID, minRaw, decimals, out min);
			mController.ConvertToF(mTempUnitsettings, unitUniqueID, maxRaw, decimals, out max);
		}

		private bool isWithInRange(ParameterModel parameterModel, string value)
		{
			bool result = false;
			string datatype = parameterModel.Datatype;
			// Only INT, FLOAT and DOUBLE data types, in any letter case, can pass. With min "0"
			// and max "10", the value "10" passes and "10.5" fails. Every value is parsed in the
			// thread culture.
			if (!string.IsNullOrEmpty(value.ToString()) && (datatype.ToUpper() == "INT" || datatype.ToUpper() == "FLOAT" || datatype.ToUpper() == "DOUBLE") && float.Parse(value) >= float.Parse(parameterModel.Minvalue) && float.Parse(value) <= float.Parse(parameterModel.Maxvalue))
			{
				result = true;
			}
			return result;
		}

		private void TextBox_MouseMove(object sender, MouseEventArgs e)
		{
			string paramName = string.Empty;
			string TooltipText = string.Empty;
			TextBox textBox = sender as TextBox;
			paramName = textBox.Tag.ToString();
			// The tooltip is rebuilt on each mouse move, so it follows limits that changed during
			// the session.
			GetTooltipText(paramName, out TooltipText);
			textBox.ToolTip = TooltipText;
		}

		private void GetTooltipText(string ParameterName, out string TooltipText)
		{
			TooltipText = string.Empty;
			IParameter parameter = null;
			string dataType = string.Empty;
			string unitUniqueID = string.Empty;
			string decimals = string.Empty;
			string min;
			string max;
			// Model limits are used when present. Otherwise the data row limits are converted for
			// display.
			if (mParameterModelListToRead.ContainsKey(ParameterName))
			{
				mParameterModelListToRead.TryGetValue(ParameterName, out ParameterModel parameterModel);
				string rangeText = mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey);
				TooltipText = rangeText + " " + parameterModel.Minvalue + " to " + parameterModel.Maxvalue;
				return;
			}
			mParameterCollection.TryGetValue(ParameterName, out parameter);
			if (parameter != null)
			{
				parameter.GetColumnValue("Datatype", out dataType);
				parameter.GetColumnValue("Min", out float minRaw);
				parameter.GetColumnValue("Max", out float maxRaw);
				parameter.GetColumnValue("UnitUniqueId", out unitUniqueID);
				parameter.GetColumnValue("Decimal", out decimals);
				mController.ConvertToF(mTempUnitsettings, unitUniqueID, minRaw, decimals, out min);
				mController.ConvertToF(mTempUnitsettings, unitUniqueID, maxRaw, decimals, out max);
				string rangeText = mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey);
				TooltipText = rangeText + " " + min + " to " + max;
			}
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Space is blocked at key level, separate from the text-input check.
			if (e.Key == Key.Space)
			{
				e.Handled = true;
			}
		}

		private void TextBox_GotMouseCapture(object sender, MouseEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			// Selecting all text on a click lets typing replace the old value. This pairs with the
			// selection check in txtNumeric_PreviewTextInput.
			textBox.SelectAll();
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			// Keeps the current text for the validator, which uses it to judge the next typed
			// character.
			mNumericTextboxText = textBox.Text;
		}

		public void readQuickSetupFile(string deviceKey, string uniqueID, string datatype, int index, ref string value)
		{
			// The script file is located the same way as the parameter list in Window_Loaded, with
			// the "QuickWizard_" prefix, for example "QuickWizard_<id>_2.1*.txt".
			string aKCCAppId = getAKCCAppId(mName3);
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			string appDataFolder = Path.Combine(folderPath, "\\Appdata".TrimStart('\\', '/'), "KoolProg");
			string minorFirstDigit = mName2.Split('.')[1][0].ToString();
			string exactScriptFile = Path.Combine(appDataFolder, "QuickWizard_" + aKCCAppId + "_" + mName2 + ".txt");
			string scriptFile = (File.Exists(exactScriptFile) ? exactScriptFile : Directory.GetFiles(appDataFolder, "QuickWizard_" + aKCCAppId + "_" + mName2.Split('.')[0] + "." + minorFirstDigit + "*.txt").FirstOrDefault());
			// With no matching script scriptFile is null, and only the edited value is recorded.
			string[] scriptLines = scriptFile == null ? new string[0] : File.ReadAllLines(scriptFile);
			bool inBlock = false;
			IParameter objParameter = null;
			string enumList = string.Empty;
			// For enums, the value arrives as a name and is recorded as its number. For FLOAT and
			// DOUBLE parameters, the value is rounded in place, and the caller gets the rounded
			// text back through the ref.
			if (datatype.ToUpper() == "Enum".ToUpper())
			{
				int EnumValue = -1;
				mParameterCollection.TryGetValue(uniqueID, out objParameter);
				objParameter.GetColumnValue(mEnumColumnName, out enumList);
				mController.GetEnumValue(deviceKey, enumList, value, out EnumValue);
				mTempQWCollection[uniqueID] = EnumValue.ToString();
			}
			else
			{
				mParameterCollection.TryGetValue(uniqueID, out objParameter);
				if (objParameter.DataType.ToUpper() == "FLOAT" || objParameter.DataType.ToUpper() == "DOUBLE")
				{
					txtValidation.checkDecimalPrecision(objParameter, ref value);
				}
				mTempQWCollection[uniqueID] = value;
			}
			List<string> blockLines = new List<string>();
			foreach (string line in scriptLines)
			{
				// Script blocks are matched by exact text and tab depth. A parameter block opens
				// with two tabs and "case <UniqueID>:" and closes at the first line that is
				// exactly three tabs plus "break;". Every line in between is copied into
				// blockLines, including both markers.
				if (line == "\t\tcase " + uniqueID + ":" && line.Count((char x) => x == '\t') < 3)
				{
					inBlock = true;
				}
				if (inBlock)
				{
					blockLines.Add(line);
				}
				if (line == "\t\t\tbreak;" && inBlock && line.Count((char x) => x == '\t') == 3)
				{
					inBlock = false;
					break;
				}
			}
			// Inside the copied block, a value case opens at four tabs plus "case <index>:" and
			// ends at five tabs plus "break;". Every SetVar line seen while inBlock is set is
			// applied.
			foreach (string blockLine in blockLines)
			{
				if (blockLine == "\t\t\t\tcase " + index + ":" && blockLine.Count((char x) => x == '\t') == 4)
				{
					inBlock = true;
				}
				if (inBlock && blockLine.Contains("SetVar"))
				{
					// For "SetVar(B,3.5)" the target is "B" and the value 3.5. The value is parsed
					// with the invariant culture, so the script always uses '.' as the decimal
					// point.
					string[] setVarParts = blockLine.Split(',');
					string targetKey = setVarParts[0].Split('(')[1];
					float scriptValue = float.Parse(setVarParts[1].Split(')')[0], CultureInfo.InvariantCulture);
					mParameterCollection.TryGetValue(targetKey, out objParameter);
					objParameter.GetColumnValue("Datatype", out datatype);
					// The raw script value is recorded first. It is replaced below with the
					// display-unit value for numeric targets.
					mTempQWCollection[targetKey] = scriptValue.ToString();
					// Targets whose keys contain '#' are kept out of the rule copy. Otherwise the
					// first SetVar adds a copy, and later ones change its value.
					if (mParameterCollection.ContainsKey(targetKey) && !targetKey.Contains("#"))
					{
						IParameter parameter = new Parameter(mParameterCollection[targetKey]);
						parameter.Value = scriptValue;
						if (mTempParameterCollection.ContainsKey(targetKey))
						{
							mTempParameterCollection[targetKey].Value = scriptValue;
						}
						else
						{
							parameter = new Parameter(mParameterCollection[targetKey]);
							parameter.Value = scriptValue;
							mTempParameterCollection.TryAdd(targetKey, parameter);
						}
					}
					// A target that has a row shows the new value at once: a numeric one in
					// display units, an enum one as its name.
					if (mQuickSetupParametersList.Contains(targetKey))
					{
						QuickSetupModel quickSetupModel = QuickSetupList.FirstOrDefault((QuickSetupModel x) => x.UniqueID == targetKey);
						if (quickSetupModel != null)
						{
							if (datatype.ToUpper() != "Enum".ToUpper())
							{
								objParameter.GetColumnValue("UnitUniqueId", out string unitUniqueID);
								objParameter.GetColumnValue("Decimal", out string decimals);
								mController.ConvertToF(mTempUnitsettings, unitUniqueID, scriptValue, decimals, out var ValueInF);
								quickSetupModel.Value = ValueInF;
								mTempQWCollection[targetKey] = ValueInF.ToString();
							}
							else
							{
								string enumName = string.Empty;
								objParameter.GetColumnValue(mEnumColumnName, out enumList);
								mController.GetEnumName(deviceKey, enumList, (int)scriptValue, out enumName);
								quickSetupModel.Value = enumName;
								mQuicksettingValueCollection[targetKey] = (int)scriptValue;
							}
						}
					}
					else if (datatype.ToUpper() != "Enum".ToUpper())
					{
						// A numeric target without a row is recorded in display units, and its own
						// dependents get the raw script value as their new limit.
						objParameter.GetColumnValue("UnitUniqueId", out string unitUniqueID);
						objParameter.GetColumnValue("Decimal", out string decimals);
						mController.ConvertToF(mTempUnitsettings, unitUniqueID, scriptValue, decimals, out var ValueInF2);
						mTempQWCollection[targetKey] = ValueInF2.ToString();
						checkDynMinMaxDepenedency(targetKey, scriptValue.ToString());
					}
				}
				if (blockLine == "\t\t\t\t\tbreak;" && inBlock && blockLine.Count((char x) => x == '\t') == 5)
				{
					break;
				}
			}
		}

		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			string paramKey = string.Empty;
			int EnumValue = -1;
			string enumList = string.Empty;
			ComboBox comboBox = sender as ComboBox;
			List<string> visibilityResultList = new List<string>();
			List<string> rowRuleList = new List<string>();
			// When there are more than one model, changes made while the box is closed, unfocused
			// and not hovered are ignored. This covers selections set by binding when the list
			// loads.
			if ((comboBox == null || (!comboBox.IsDropDownOpen && !comboBox.IsKeyboardFocusWithin && !comboBox.IsMouseOver)) && mParameterModelListToRead != null && mParameterModelListToRead.Count > 1)
			{
				return;
			}
			paramKey = comboBox.Tag.ToString();
			// The key in Tag must exist in the collection, otherwise the indexer throws.
			IParameter parameter = mParameterCollection[paramKey.Trim()];
			parameter.GetColumnValue(mEnumColumnName, out enumList);
			if (comboBox.SelectedValue == null)
			{
				return;
			}
			string enumStr = comboBox.SelectedItem.ToString();
			// The chosen name becomes its numeric value through the parameter's enum list.
			mController.GetEnumValue(mDeviceKey, enumList, enumStr, out EnumValue);
			mQuicksettingValueCollection[paramKey] = EnumValue;
			// The rule copy for this key carries the chosen value, unless the key contains '#'.
			if (mParameterCollection.ContainsKey(paramKey) && !paramKey.Contains("#"))
			{
				IParameter tempParameter = new Parameter(mParameterCollection[paramKey]);
				tempParameter.Value = EnumValue;
				if (mTempParameterCollection.ContainsKey(paramKey))
				{
					mTempParameterCollection[paramKey].Value = EnumValue;
				}
				else
				{
					tempParameter = new Parameter(mParameterCollection[paramKey]);
					tempParameter.Value = EnumValue;
					mTempParameterCollection.TryAdd(paramKey, tempParameter);
				}
			}
			if (comboBox.SelectedIndex > -1)
			{
				// The script case index is the combo index. For the application-mode key it is one
				// higher, so index 0 runs case 1 and shows "<type>_App1".
				int caseIndex = comboBox.SelectedIndex;
				string selectedName = comboBox.SelectedItem.ToString();
				string ApplicationUniqueID = string.Empty;
				GetApplicationModeKey(mName3, out ApplicationUniqueID);
				if (paramKey == ApplicationUniqueID)
				{
					caseIndex = comboBox.SelectedIndex + 1;
					string applicationName = comboBox.SelectedValue.ToString();
					string AppTypeName = string.Empty;
					mController.GetAppTypeByName13(mName0, mName1, mName3, out AppTypeName);
					string appName = AppTypeName + "_App" + caseIndex.ToString();
					showDescriptionImage(mName0, appName, this.mName2, applicationName);
				}
				// Runs the script block for this key and case, which may update other rows and
				// pending values.
				readQuickSetupFile(mDeviceKey, paramKey, "Enum", caseIndex, ref selectedName);
			}
			// Rules are strings of the form "type:key:data". EC and EV act on a key's enum
			// entries. C and V act on whole rows, but only when the key field contains '_'.
			mController.GetParameterEDRule(mDeviceKey, paramKey, EnumValue, parameter, mTempParameterCollection, out var rulesList);
			if (rulesList != null)
			{
				for (int i = 0; i < rulesList.Length; i++)
				{
					if (rulesList[i].Split(':')[0] == "EC")
					{
						visibilityResultList.Add(rulesList[i]);
					}
					if (rulesList[i].Split(':')[0] == "EV")
					{
						visibilityResultList.Add(rulesList[i]);
					}
					if (rulesList[i].Split(':')[0] == "C" && rulesList[i].Split(':')[1].Contains('_'))
					{
						rowRuleList.Add(rulesList[i]);
					}
					if (rulesList[i].Split(':')[0] == "V" && rulesList[i].Split(':')[1].Contains('_'))
					{
						rowRuleList.Add(rulesList[i]);
					}
				}
			}
			// Entries with the same key are merged, joining their data with commas. For example,
			// "EC:B:2" and "EC:B:3" give B the CollapseData "2,3".
			Dictionary<string, EnumVisibility> enumVisibilities = new Dictionary<string, EnumVisibility>();
			foreach (string rule in visibilityResultList)
			{
				if (rule.Split(':')[0] == "EC")
				{
					string[] ruleParts = rule.Split(':');
					enumVisibilities.TryGetValue(ruleParts[1], out var enumVisibility);
					if (enumVisibility == null)
					{
						enumVisibility = new EnumVisibility();
						enumVisibility.CollapseData = ruleParts[2];
						enumVisibilities.Add(ruleParts[1], enumVisibility);
					}
					else
					{
						enumVisibility.CollapseData = enumVisibility.CollapseData + "," + ruleParts[2];
						enumVisibilities[ruleParts[1]] = enumVisibility;
					}
				}
				if (rule.Split(':')[0] == "EV")
				{
					string[] ruleParts = rule.Split(':');
					enumVisibilities.TryGetValue(ruleParts[1], out var enumVisibility);
					if (enumVisibility == null)
					{
						enumVisibility = new EnumVisibility();
						enumVisibility.VisibleData = ruleParts[2];
						enumVisibilities.Add(ruleParts[1], enumVisibility);
					}
					else
					{
						enumVisibility.VisibleData = enumVisibility.VisibleData + "," + ruleParts[2];
						enumVisibilities[ruleParts[1]] = enumVisibility;
					}
				}
			}
			// Row visibility is applied before the enum lists are trimmed.
			if (rowRuleList.Count > 0)
			{
				evalParameters(paramKey, rowRuleList);
			}
			// Each affected key's enum list is rebuilt from its full enum column, so an earlier
			// collapse does not carry over.
			foreach (string key in enumVisibilities.Keys)
			{
				enumVisibilities.TryGetValue(key, out var enumVisibility);
				if (enumVisibility != null)
				{
					EvalEnumeration(key, enumVisibility);
				}
			}
		}

		private void EvalEnumeration(string key, EnumVisibility visibilityRule)
		{
			List<string> enumEntries = new List<string>();
			List<string> enumNames = new List<string>();
			bool currentValueRemoved = false;
			string[] enumEntryArray = null;
			string enumList = string.Empty;
			// The key must exist in the collection. The full "value:name" list is the starting
			// point on each call.
			IParameter parameter = mParameterCollection[key];
			parameter.GetColumnValue(mEnumColumnName, out enumList);
			enumEntryArray = enumList.Split(',');
			enumEntries = enumEntryArray.ToList();
			// Only CollapseData removes entries.
			if (visibilityRule.CollapseData != null)
			{
				string[] collapsedIndexes = visibilityRule.CollapseData.Split(',');
				QuickSetupModel quickSetupModel = QuickSetupList.FirstOrDefault((QuickSetupModel x) => x.UniqueID == key);
				foreach (string iIndex in collapsedIndexes)
				{
					if (string.IsNullOrEmpty(iIndex))
					{
						continue;
					}
					string collapsedEntry = string.Empty;
					// Each collapsed index removes the first "value:name" entry that contains it.
					// currentValueRemoved records that the current value, in the data row or in the
					// list row, was removed.
					collapsedEntry = enumEntries.Find((string x) => x.Contains(iIndex));
					if (!string.IsNullOrEmpty(collapsedEntry))
					{
						enumEntries.Remove(collapsedEntry);
						if (parameter.Value.ToString() == iIndex)
						{
							currentValueRemoved = true;
						}
						if (quickSetupModel != null)
						{
							string Enumarator = string.Empty;
							int Value = 0;
							parameter.GetColumnValue(mEnumColumnName, out Enumarator);
							mController.GetEnumValue(mDeviceKey, Enumarator, quickSetupModel.Value, out Value);
							if (Value.ToString() == iIndex)
							{
								currentValueRemoved = true;
							}
						}
					}
				}
			}
			// The names of the remaining entries become the new combo items.
			for (int i = 0; i < enumEntries.Count; i++)
			{
				string enumName = enumEntries[i].Split(':')[1];
				enumNames.Add(enumName);
			}
			string remainingEnumList = string.Join(",", enumEntries.ToArray());
			// Keys containing '#' have no row of their own, so their result is only computed.
			if (!key.Contains('#'))
			{
				QuickSetupModel quickSetupModel2 = QuickSetupList.FirstOrDefault((QuickSetupModel x) => x.UniqueID == key);
				if (quickSetupModel2 == null)
				{
					return;
				}
				quickSetupModel2.Enums = enumNames.ToArray();
				// The value is changed only when its entry was removed and its name is no longer
				// among the remaining names.
				if (!currentValueRemoved || quickSetupModel2.Enums.Contains(quickSetupModel2.Value))
				{
					return;
				}
				// The default value's name is used if the remaining list still has it. Otherwise
				// the first remaining name is used, and the pending value follows that choice.
				parameter.GetColumnValue("DefaultValue", out float defaultValue);
				string defaultName = string.Empty;
				mController.GetEnumName(mDeviceKey, remainingEnumList, (int)defaultValue, out defaultName);
				if (!string.IsNullOrEmpty(defaultName))
				{
					quickSetupModel2.Value = defaultName;
					mTempQWCollection[key] = defaultValue.ToString();
					return;
				}
				// This branch expects at least one name to remain.
				quickSetupModel2.Value = enumNames[0];
				int firstValue = 0;
				mController.GetEnumValue(mDeviceKey, remainingEnumList, enumNames[0], out firstValue);
				mTempQWCollection[key] = firstValue.ToString();
			}
		}

		private void evalParameters(string key, List<string> ruleList)
		{
			// A rule's key field selects the row. V shows the row, and any other type, here C,
			// hides it.
			for (int i = 0; i < ruleList.Count; i++)
			{
				string ruleType = ruleList[i].Split(':')[0];
				string keyVis = ruleList[i].Split(':')[1];
				QuickSetupModel quickSetupModel = QuickSetupList.FirstOrDefault((QuickSetupModel x) => x.UniqueID == keyVis);
				if (quickSetupModel != null)
				{
					if (ruleType == "V")
					{
						quickSetupModel.IsParameterVisible = true;
					}
					else
					{
						quickSetupModel.IsParameterVisible = false;
					}
				}
			}
		}

		private bool IsValidCBKCreationCondition()
		{
			// Only two device names qualify, and only when the device key is a path containing
			// ".cbk".
			if (mDeviceKey != null && (mName0 == "AK-CC55" || mName0 == "AK-CC25"))
			{
				return mDeviceKey.Contains(".cbk");
			}
			return false;
		}

		private static void DeleteIfExists(string path)
		{
			if (File.Exists(path))
			{
				// The read-only flag is cleared first, because File.Delete fails on read-only
				// files.
				File.SetAttributes(path, FileAttributes.Normal);
				File.Delete(path);
			}
		}

		private void CreateZipFile(string fullPath, string zipFilePath)
		{
			string settingsFile = Path.Combine(fullPath, "SETTINGS.BCK");
			string opModeFile = Path.Combine(fullPath, "OPMODE.JSO");
			string checksumFile = Path.Combine(fullPath, "CHKSUMS.MD5");
			// ZipFile.Open in Create mode fails if the zip already exists, so the caller deletes
			// it first. A missing input file makes CreateEntryFromFile throw.
			using (ZipArchive zipArchive = ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
			{
				zipArchive.CreateEntryFromFile(settingsFile, Path.GetFileName(settingsFile));
				// The operating-mode file is added for one device name only.
				if (mName0 == "AK-CC25")
				{
					zipArchive.CreateEntryFromFile(opModeFile, Path.GetFileName(opModeFile));
				}
				zipArchive.CreateEntryFromFile(checksumFile, Path.GetFileName(checksumFile));
			}
		}

		private static void ReplaceExistingCBK(string newCBKPath, string existingCBKPath)
		{
			// File.Copy without overwrite fails when the target exists, so the old archive is
			// deleted first.
			if (File.Exists(existingCBKPath))
			{
				File.SetAttributes(existingCBKPath, FileAttributes.Normal);
				File.Delete(existingCBKPath);
			}
			File.Copy(newCBKPath, existingCBKPath);
		}

		private void CleanupBackupDirectory(string bckDirectoryPath)
		{
			if (Directory.Exists(bckDirectoryPath))
			{
				// Attributes are set to Normal throughout the tree first, because the recursive
				// delete fails on read-only files.
				DirectoryInfo dir = new DirectoryInfo(bckDirectoryPath);
				setAttributesNormal(dir);
				dir.Delete(recursive: true);
			}
		}

		private void createCBKFromZip()
		{
			// The rebuild runs only when the device key is an archive path of a supported device.
			if (!IsValidCBKCreationCondition())
			{
				return;
			}
			// For "C:\p\site.cbk" the work folder is "C:\p\BCKFILE\site". Its zip is renamed to
			// "C:\p\BCKFILE\site.cbk" and copied over "C:\p\site.cbk", and then all of BCKFILE is
			// deleted.
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(mDeviceKey);
			string directoryName = Path.GetDirectoryName(mDeviceKey);
			string workFolder = Path.Combine(directoryName, "BCKFILE", fileNameWithoutExtension);
			string existingCBKPath = Path.Combine(directoryName, fileNameWithoutExtension + ".cbk");
			string bckFolder = Path.Combine(directoryName, "BCKFILE");
			// Without an unpacked work folder the existing archive is left as it is.
			if (Directory.Exists(workFolder))
			{
				string zipPath = workFolder + ".zip";
				DeleteIfExists(zipPath);
				CreateZipFile(workFolder, zipPath);
				string newCBKPath = Path.ChangeExtension(zipPath, ".cbk");
				File.Move(zipPath, newCBKPath);
				ReplaceExistingCBK(newCBKPath, existingCBKPath);
				CleanupBackupDirectory(bckFolder);
			}
		}

		private void setAttributesNormal(DirectoryInfo dir)
		{
			// Subfolders are handled first, then this folder's files.
			foreach (DirectoryInfo subDir in dir.GetDirectories())
			{
				setAttributesNormal(subDir);
			}
			foreach (FileInfo file in dir.GetFiles())
			{
				file.Attributes = FileAttributes.Normal;
			}
		}

		private void UpdateQWValues(Dictionary<string, string> tempQWCollection)
		{
			IParameter parameter = null;
			int saveResult = 0;
			// Each pending entry is checked and written on its own. The checksum and archive steps
			// run once per entry.
			if (tempQWCollection.Count > 0)
			{
				for (int i = 0; i < tempQWCollection.Count; i++)
				{
					string key = string.Empty;
					string pendingValue = string.Empty;
					float min;
					float max = 0f;
					string parameterName = string.Empty;
					string itemType = string.Empty;
					// Keys are trimmed, and the trimmed key must exist in the collection.
					key = tempQWCollection.ElementAt(i).Key.Trim();
					tempQWCollection.TryGetValue(tempQWCollection.ElementAt(i).Key.Trim(), out pendingValue);
					mParameterCollection.TryGetValue(key, out parameter);
					parameter.GetColumnValue("Min", out min);
					parameter.GetColumnValue("Max", out max);
					parameter.GetColumnValue(mParameterNameColumnName, out parameterName);
					parameter.GetColumnValue("VariableName", out string variableName);
					parameter.GetColumnValue("ItemType", out itemType);
					// Items of type F or P are skipped, as are read-only R items (except one
					// device name offline) and one variable name.
					if (!(itemType == "F") && !(itemType == "P") && (itemType != "R" || (mName0 == "AK-CC25" && mMode == FunctionMode.OFFLINE)) && !(variableName == "Params_o62Quicksetup"))
					{
						// The base key is written first, then every '#' copy of it.
						List<string> keysToWrite = mDuplicateKeyList.FindAll((string x) => x.Split('#').Contains(key));
						// For key "A" with copies "A#1" and "A#2", the write order is A, A#1, A#2.
						// The match is on whole '#' parts, so "AB#1" is not a copy of A.
						keysToWrite.Insert(0, key);
						// FLOAT values are converted from the display unit to Celsius, and INT
						// values are converted as well when the setting is °F.
						if (parameter.DataType.ToUpper() == "FLOAT" || (parameter.DataType.ToUpper() == "INT" && mTempUnitsettings.Contains("°F")))
						{
							parameter.GetColumnValue("Decimal", out string decimals);
							parameter.GetColumnValue("UnitUniqueID", out string unitUniqueID);
							mController.ConvertToC(mTempUnitsettings, unitUniqueID, float.Parse(pendingValue), decimals, out pendingValue);
						}
						float numericValue = float.Parse(pendingValue);
						foreach (string writeKey in keysToWrite)
						{
							// The saved text uses the invariant culture, so the decimal point is
							// '.' whatever the UI language. Min and max are passed in the thread
							// culture.
							string invariantValue = numericValue.ToString(CultureInfo.InvariantCulture.NumberFormat);
							saveResult = mController.Save(writeKey, invariantValue, min.ToString(), max.ToString(), parameter.DataType, mDeviceKey);
							if (saveResult == 1)
							{
								// The in-memory value changes only for keys whose save returned 1.
								mParameterCollection[writeKey].Value = numericValue;
							}
						}
						// saveResult holds the result of the last write in the loop. When it is 1,
						// the checksum is added and the archive is rebuilt.
						if (saveResult == 1)
						{
							saveResult = mController.AddCheckSumValue(mDeviceKey, mDeviceKey);
							createCBKFromZip();
						}
					}
				}
			}
		}
	}
}
