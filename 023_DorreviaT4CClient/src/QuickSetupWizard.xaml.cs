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
		public string mName0 { get; set; } = null;

		public string mName1 { get; set; } = null;

		public string mName2 { get; set; } = null;

		public string mName3 { get; set; } = null;

		public string mConfigName { get; set; } = null;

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

		private Dictionary<string, ParameterModel> mParameterModelListToRead = null;

		private ConcurrentDictionary<string, IParameter> mTempParameterCollection = new ConcurrentDictionary<string, IParameter>();

		private string mDeviceKey = null;

		private ObservableCollection<QuickSetupModel> QuickSetupList = new ObservableCollection<QuickSetupModel>();

		private Dictionary<string, string> mTempQWCollection = new Dictionary<string, string>();

		private List<string> mDuplicateKeyList = new List<string>();

		private List<string> mQuickSetupParametersList = new List<string>();

		private Dictionary<string, int> mQuicksettingValueCollection = new Dictionary<string, int>();

		private List<string> mDynMinMaxDependencyList = new List<string>();

		private string mTempUnitsettings;

		private string mGroupColumnName;

		private string mEnumColumnName;

		private string mParameterNameColumnName;

		private string mHelpColumnName;

		private ShowWizardParameterInfo mShowWizardParameterInfo = new ShowWizardParameterInfo();

		private ucParametersDisplay paramDisplay = null;

		private IHomePage mHomePage = null;

		private string mNumericTextboxText = string.Empty;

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
			controller.GetTempratureUnit(out mTempUnitsettings);
			string result = string.Empty;
			if (mController != null)
			{
				int num = mController.GetDefaultLanguage(out result);
				if (num == RetCode.OK)
				{
					num = mController.GetLanguageCulture(result, out mCultureKey);
					if (num == RetCode.OK)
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
			if (mFrom == "SetParameter")
			{
				// When opened from the parameter view, that view is marked as having the wizard
				// open and receives the same delegate list.
				paramDisplay.mQuickWizardOpen = true;
				paramDisplay.mDelegateList = delegateList;
			}
			mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
			string result2 = string.Empty;
			// Column names come from this product's map file, so name, enum, help and group
			// lookups use map-specific columns.
			mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out result2);
			mMapMgr.GetColumnName(result2, "Name", out mParameterNameColumnName);
			mMapMgr.GetColumnName(result2, "Enum", out mEnumColumnName);
			mMapMgr.GetColumnName(result2, "Help", out mHelpColumnName);
			mMapMgr.GetColumnName(result2, "GroupName", out mGroupColumnName);
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Escape is consumed, so it has no effect in this window.
				e.Handled = true;
			}
		}

		private void Window_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == MouseButton.Left)
			{
				// The window has no title bar, so a left-drag anywhere moves it.
				DragMove();
			}
		}

		private void updateDynMinMaxData()
		{
			if (mFrom == "Wizard")
			{
				foreach (string mQuickSetupParameters in mQuickSetupParametersList)
				{
					mParameterCollection.TryGetValue(mQuickSetupParameters, out IParameter value);
					value.GetColumnValue("DynMin", out string item);
					value.GetColumnValue("DynMax", out string item2);
					if (!string.IsNullOrEmpty(item))
					{
						mParameterCollection.TryGetValue(item, out IParameter value2);
						value.ParameterDataRow["Min"] = value2.Value;
					}
					if (!string.IsNullOrEmpty(item2))
					{
						mParameterCollection.TryGetValue(item2, out IParameter value3);
						value.ParameterDataRow["Max"] = value3.Value;
					}
				}
			}
		}

		private void getVariantFile(out string VariantFile)
		{
			VariantFile = "AKCC_Variants.txt";
			// Only EKC22x reads the EKC variant list. Every other product uses the AKCC list.
			if (mName0 == "EKC22x")
			{
				VariantFile = "EKC_Variants.txt";
			}
		}

		private string getAKCCAppId(string name3)
		{
			string result = string.Empty;
			// name3 must hold at least 8 characters, or Substring throws. Only those 8 are matched
			// against each line, and the first '#' field of the first matching line is returned.
			// The result is empty if there is no file or no match.
			name3 = name3.Substring(0, 8);
			getVariantFile(out string VariantFile);
			string text = Constants.AppDataPath + "\\" + VariantFile;
			if (File.Exists(text))
			{
				using (StreamReader streamReader = new StreamReader(text))
				{
					while (streamReader.Peek() >= 0)
					{
						string text2 = streamReader.ReadLine();
						if (text2.Contains(name3))
						{
							result = text2.Split('#')[0];
							break;
						}
					}
				}
			}
			return result;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			mDuplicateKeyList.Clear();
			string aKCCAppId = getAKCCAppId(mName3);
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			string text2 = Path.Combine(folderPath, "\\Appdata".TrimStart('\\', '/'), "KoolProg");
			string c = this.mName2.Split('.')[1][0].ToString();
			string text3 = Path.Combine(text2, "QuickWizardParameters_" + aKCCAppId + "_" + this.mName2 + ".txt");
			// This uses the same exact-then-pattern lookup as readQuickSetupFile. If nothing
			// matches, arg is null, File.Exists returns false and the list stays empty.
			string arg = (File.Exists(text3) ? text3 : Directory.GetFiles(text2, "QuickWizardParameters_" + aKCCAppId + "_" + this.mName2.Split('.')[0] + "." + c + "*.txt").FirstOrDefault());
			// Keys containing '#' are extra copies of a parameter. UpdateQWValues writes the same
			// value to every copy of the base key.
			for (int i = 0; i < mParameterCollection.Count; i++)
			{
				string item = mParameterCollection.ElementAt(i).Key;
				if (item.Contains('#'))
				{
					mDuplicateKeyList.Add(item);
				}
			}
			// Dependencies are gathered before the list is read, so updateDynMinMaxData and later
			// edits can look them up.
			getDynamicMinMaxDependency(mParameterCollection);
			if (File.Exists(arg))
			{
				using (StreamReader streamReader = new StreamReader(arg))
				{
					while (streamReader.Peek() >= 0)
					{
						string text4 = streamReader.ReadLine();
						string text5 = text4.Trim();
						// Each line of the file is one UniqueID. The indexer below throws if the
						// collection has no such key.
						mQuickSetupParametersList.Add(text5);
						string result = string.Empty;
						float result2 = 0f;
						string text6 = null;
						string result3 = string.Empty;
						string result4 = string.Empty;
						string result5 = string.Empty;
						string result6 = string.Empty;
						string result7 = string.Empty;
						string result8 = string.Empty;
						string result9 = string.Empty;
						string result10 = string.Empty;
						bool isParameterVisible = false;
						float num = 0f;
						int num2 = 0;
						string value = string.Empty;
						List<string> list = new List<string>();
						IParameter parameter = mParameterCollection[text5.Trim()];
						parameter.GetColumnValue(mParameterNameColumnName, out result);
						parameter.GetColumnValue("UniqueID", out result3);
						parameter.GetColumnValue("DefaultValue", out result4);
						parameter.GetColumnValue("Unit", out result5);
						result2 = parameter.Value;
						try
						{
							num = result2;
						}
						catch (Exception ex)
						{
							Console.WriteLine(ex.Message);
							num = int.Parse(result4);
						}
						num2 = (int)num;
						GetApplicationModeKey(mName3, out string ApplicationUniqueID);
						// For the application-mode parameter the model's SelectedIndex is one
						// above the stored value. The image name subtracts it again, so a stored
						// value of 2 gives "<AppType>_App2".
						if (text5 == ApplicationUniqueID)
						{
							num2++;
						}
						parameter.GetColumnValue(mEnumColumnName, out text6);
						string[] array = null;
						// For AK-CC55 and AK-CC25 the key is "Id_" plus the UniqueID. The same key
						// becomes the row's UniqueID and Tag, which the handlers use to index both
						// mParameterCollection and mParameterModelListToRead.
						string key = ((mName0 == "AK-CC55" || mName0 == "AK-CC25") ? ("Id_" + result3) : result3);
						// Without a model entry the row is always visible and every enum choice is
						// offered.
						if (mParameterModelListToRead != null && mParameterModelListToRead.ContainsKey(key))
						{
							mParameterModelListToRead.TryGetValue(key, out ParameterModel value2);
							if (value2.Visibility == Visibility.Visible)
							{
								isParameterVisible = true;
							}
						}
						else
						{
							isParameterVisible = true;
						}
						// The enum column is a comma-separated list of "value:name" pairs. Only
						// the names go into the drop-down, filtered to those the model entry still
						// allows. For example, "0:Off,1:On" gives Off and On.
						if (text6 != "")
						{
							string[] array2 = text6.Split(',');
							mController.GetEnumName(mDeviceKey, text6, (int)num, out value);
							if (text5 == ApplicationUniqueID)
							{
								mController.GetAppTypeByName13(mName0, mName1, mName3, out string AppTypeName);
								string appName = AppTypeName + "_App" + (num2 - 1).ToString();
								showDescriptionImage(mName0, appName, this.mName2, value);
							}
							string[] array3 = array2;
							foreach (string text7 in array3)
							{
								string item2 = text7.Split(':')[1];
								if (mParameterModelListToRead != null && mParameterModelListToRead.ContainsKey(key))
								{
									mParameterModelListToRead.TryGetValue(key, out ParameterModel value3);
									if (value3.Enum.Contains(item2))
									{
										list.Add(item2);
									}
								}
								else
								{
									list.Add(item2);
								}
							}
							array = list.ToArray();
							QuickSetupList.Add(new QuickSetupModel
							{
								ParameterName = result,
								UniqueID = key,
								SelectedIndex = num2,
								Enums = array,
								Value = value,
								ParameterValue = num,
								IsComboBoxVisibile = true,
								IsTextBoxVisible = false,
								IsParameterVisible = isParameterVisible,
								ParameterUnit = result5
							});
							lstQuickWizardSetting.ItemsSource = QuickSetupList;
							continue;
						}
						parameter.GetColumnValue("UnitUniqueId", out string UnitUniqueID);
						if (!string.IsNullOrEmpty(UnitUniqueID))
						{
							mController.CheckAndConvertUnitInfo(mTempUnitsettings, "Unit", UnitUniqueID, "DefaultValue", "Min", "Max", "ReadOnly", "Decimal", parameter, out result5, out result4, out result8, out result9, out result10, out result6);
						}
						else
						{
							result10 = num.ToString();
						}
						float parameterValue = float.Parse(result10);
						QuickSetupList.Add(new QuickSetupModel
						{
							ParameterName = result,
							UniqueID = key,
							SelectedIndex = num2,
							Enums = array,
							Value = result10,
							ParameterValue = parameterValue,
							IsComboBoxVisibile = false,
							IsTextBoxVisible = true,
							IsParameterVisible = isParameterVisible,
							ParameterUnit = result5
						});
						lstQuickWizardSetting.ItemsSource = QuickSetupList;
					}
				}
				// For every listed parameter with DynMin or DynMax, Min or Max is taken from the
				// current value of the referenced parameter. This happens only when opened from
				// the wizard.
				updateDynMinMaxData();
			}
			lstQuickWizardSetting.ItemsSource = QuickSetupList;
			// IsSynchronizedWithCurrentItem makes the first row current, so its description shows
			// as soon as the window opens.
			if (lstQuickWizardSetting.Items.CurrentItem is QuickSetupModel quickSetupModel)
			{
				string paramName = quickSetupModel.UniqueID;
				setValuesUI(paramName);
			}
		}

		private void getDynamicMinMaxDependency(Dictionary<string, IParameter> parameterCollection)
		{
			IParameter value = null;
			string result = string.Empty;
			string result2 = string.Empty;
			try
			{
				for (int i = 0; i < parameterCollection.Count; i++)
				{
					string text = parameterCollection.Keys.ElementAt(i);
					parameterCollection.TryGetValue(text, out value);
					if (!value.ParameterDataRow.Table.Columns.Contains("DynMin"))
					{
						// The whole scan stops at the first parameter whose table lacks a DynMin
						// column, not just that parameter.
						break;
					}
					value.GetColumnValue("DynMin", out result);
					value.GetColumnValue("DynMax", out result2);
					if (!string.IsNullOrEmpty(result))
					{
						// Entries read "<source>,Min#<target>" or "<source>,Max#<target>". For
						// example, target P2 with DynMax "P1" adds "P1,Max#P2".
						mDynMinMaxDependencyList.Add(result + ",Min#" + text);
					}
					if (!string.IsNullOrEmpty(result2))
					{
						mDynMinMaxDependencyList.Add(result2 + ",Max#" + text);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private int GetApplicationModeKey(string CodeNumber, out string ApplicationUniqueID)
		{
			ApplicationUniqueID = string.Empty;
			int result = 1;
			getVariantFile(out string VariantFile);
			CodeNumber = CodeNumber.Substring(0, 8);
			string text = Constants.AppDataPath + "\\" + VariantFile;
			if (File.Exists(text))
			{
				using (StreamReader streamReader = new StreamReader(text))
				{
					while (streamReader.Peek() >= 0)
					{
						string text2 = streamReader.ReadLine();
						if (text2.Contains(CodeNumber))
						{
							// The fourth '#'-separated field of the first matching variant line is
							// the application-mode UniqueID. It stays empty if the file or the
							// line is missing. The method always returns 1.
							ApplicationUniqueID = text2.Split('#')[3];
							break;
						}
					}
				}
			}
			return result;
		}

		private void showDescriptionImage(string name0, string name1, string name2, string applicationName)
		{
			imgGeneralA.Source = null;
			productInfoPanelTemplateA.Visibility = Visibility.Visible;
			txtTitleTemplate.Text = applicationName;
			System.Drawing.Image HelpMainImage = null;
			mController.GetProductHelpImage(name0, name1, name2, out HelpMainImage);
			System.Drawing.Image HelpSuppImage = null;
			mController.GetProductHelpSupportImage(name0, name1, name2, out HelpSuppImage);
			if (HelpSuppImage != null)
			{
				imgGeneralA.Source = BitmapToImageSource((Bitmap)HelpSuppImage);
			}
			else
			{
				// Without a support image a placeholder is shown. The main help image is not
				// displayed.
				imgGeneralA.Source = new BitmapImage(new Uri("Images\\NoImage.png", UriKind.RelativeOrAbsolute));
			}
		}

		private void txtNumeric_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// The decimal separator comes from mCultureKey, the same culture the constructor put
			// on the thread, or from the thread culture when no culture was found.
			char c = (mCultureKey ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator[0];
			TextBox textBox = sender as TextBox;
			string key = textBox.Tag.ToString();
			mParameterCollection.TryGetValue(key, out IParameter value);
			string text = value.DataType;
			// Typing over a selection replaces it, so the validator is given empty prior text
			// instead of the cached full text.
			if (textBox.SelectedText != string.Empty)
			{
				mNumericTextboxText = string.Empty;
			}
			e.Handled = txtValidation.TxtNumeric_PreviewTextInput(text, c, mNumericTextboxText, mParameterCollection, e);
		}

		private void setValuesUI(string paramName)
		{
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
				memoryStream.Position = 0L;
				BitmapImage bitmapImage = new BitmapImage();
				bitmapImage.BeginInit();
				bitmapImage.StreamSource = memoryStream;
				// OnLoad decodes during EndInit, so the MemoryStream can be disposed on return.
				bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapImage.EndInit();
				return bitmapImage;
			}
		}

		private void tabQuickSetupWizard_PreviewKeyDown(object sender, KeyEventArgs e)
		{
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
			// Closing discards pending edits. Min and Max limits changed during the session are
			// restored from the source parameters' model values after the window closes.
			mTempQWCollection = null;
			paramDisplay.mQuickWizardOpen = false;
			if (mFrom == "Wizard")
			{
				// From the project wizard, closing leaves the project with default values, so the
				// user is told.
				string messageName = mResourceMgr.GetString("Msg_ProjectCreateWithDefaultvalue", mCultureKey);
				MessageBoxDisplay.Show(messageName, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			Close();
			resetDynMinMaxValues();
		}

		private void txtParamInfo_MouseDown(object sender, MouseButtonEventArgs e)
		{
			string key = ((TextBox)sender).Tag.ToString();
			mParameterCollection.TryGetValue(key, out IParameter _);
			setValuesUI(key);
		}

		private void cmbParamInfo_MouseDown(object sender, MouseButtonEventArgs e)
		{
			string paramName = ((ComboBox)sender).Tag.ToString();
			mParameterCollection.TryGetValue(paramName, out IParameter obj);
			if (obj != null)
			{
				setValuesUI(paramName);
			}
		}

		private void btnLeftArrow_Click(object sender, RoutedEventArgs e)
		{
		}

		private void btnFinish_Click(object sender, RoutedEventArgs e)
		{
			IParameter value = null;
			mTempParameterCollection.Clear();
			if (mTempQWCollection.Count > 0)
			{
				if (lblTitle.Content.ToString() == mResourceMgr.GetString("QuickSetup", mCultureKey))
				{
					// "Id_1053499" is moved to the end so it is written after all other pending
					// values. Rebuilding the dictionary from the concatenation keeps that order.
					string key = "Id_1053499";
					if (mTempQWCollection.Keys.Contains(key))
					{
						mTempQWCollection.TryGetValue(key, out string value2);
						mTempQWCollection.Remove(key);
						Dictionary<string, string> dictionary = new Dictionary<string, string>();
						dictionary.Add(key, value2);
						mTempQWCollection = mTempQWCollection.Concat(dictionary).ToDictionary((KeyValuePair<string, string> x) => x.Key, (KeyValuePair<string, string> x) => x.Value);
					}
					// This first pass only settles dynamic Min and Max limits, with °F values
					// turned back to °C. The converted text is not stored, so the second pass
					// converts again from the original.
					for (int i = 0; i < mTempQWCollection.Count; i++)
					{
						string key2 = mTempQWCollection.Keys.ElementAt(i).ToString();
						string text = mTempQWCollection.Values.ElementAt(i).ToString();
						if (mTempUnitsettings.Contains("°F"))
						{
							string result = string.Empty;
							string result2 = string.Empty;
							mParameterCollection.TryGetValue(key2, out value);
							value.GetColumnValue("Decimal", out result2);
							value.GetColumnValue("UnitUniqueID", out result);
							mController.ConvertToC(mTempUnitsettings, result, float.Parse(text), result2, out text);
						}
						checkDynMinMaxDepenedency(key2, text);
					}
					for (int j = 0; j < mTempQWCollection.Count; j++)
					{
						string result3 = string.Empty;
						string method = string.Empty;
						string key3 = mTempQWCollection.Keys.ElementAt(j).ToString();
						string text2 = mTempQWCollection.Values.ElementAt(j).ToString();
						mParameterCollection.TryGetValue(key3, out value);
						value.GetColumnValue("Enum", out result3);
						value.GetColumnValue("ItemType", out string result4);
						// Items of type "R" are not written, except for AK-CC25 in offline mode.
						if (!(result4 == "R") || (mName0 == "AK-CC25" && mMode == FunctionMode.OFFLINE))
						{
							if (result3 != string.Empty)
							{
								method = "Enum";
							}
							else
							{
								method = "FLOAT";
							}
							if (mTempUnitsettings.Contains("°F"))
							{
								string result5 = string.Empty;
								string result6 = string.Empty;
								value.GetColumnValue("Decimal", out result6);
								value.GetColumnValue("UnitUniqueID", out result5);
								mController.ConvertToC(mTempUnitsettings, result5, float.Parse(text2), result6, out text2);
							}
							int num = paramDisplay.UpdateQuickSetup(key3, text2, method, mMode, "QUICKWIZARD");
							paramDisplay.mQuickWizardOpen = false;
							// A failed write, or an empty parameter collection, drops all
							// remaining pending values and stops the loop.
							if (num != 1 || mParameterCollection.Count < 1)
							{
								mTempQWCollection.Clear();
								break;
							}
						}
					}
				}
				else
				{
					// Any other title saves directly through UpdateQWValues.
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
			if (mDynMinMaxDependencyList.Count <= 0)
			{
				return;
			}
			IEnumerable<string> enumerable = from x in mDynMinMaxDependencyList
				where x.Contains(key)
				select x;
			IParameter value2 = null;
			foreach (string item in enumerable)
			{
				string[] array = item.Split(',');
				// The LINQ filter matches substrings, so "P1" also picks "P10,Min#P2". This exact
				// comparison keeps only entries whose source is the key itself.
				if (!(array[0] == key))
				{
					continue;
				}
				string[] array2 = array[1].Split('#');
				string item2 = array2[0];
				string text = array2[1];
				mParameterCollection.TryGetValue(text, out value2);
				value2.GetColumnValue("Unit", out string _);
				value2.GetColumnValue("Decimal", out string _);
				updateDynamicMinMax(text, value, item2, value2);
			}
		}

		private void updateDynamicMinMax(string targetKey, string value, string valMinOrMax, IParameter objParameter)
		{
			// Model limits are shown in the display unit, so the raw value is converted first.
			// Parameters without a model entry get the raw value written into their data row.
			if (mParameterModelListToRead.ContainsKey(targetKey))
			{
				objParameter.GetColumnValue("UnitUniqueId", out string result);
				objParameter.GetColumnValue("Decimal", out string result2);
				mController.ConvertToF(mTempUnitsettings, result, float.Parse(value), result2, out var ValueInF);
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
			if (mDynMinMaxDependencyList.Count <= 0 || mQuickSetupParametersList.Count <= 0)
			{
				return;
			}
			foreach (string mDynMinMaxDependency in mDynMinMaxDependencyList)
			{
				string[] array = mDynMinMaxDependency.Split(',');
				string[] array2 = array[1].Split('#');
				string text = array2[1];
				string text2 = array[0];
				// Only targets that are both in the quick setup list and in the model list are
				// reset, back to the source model's current Value.
				if (mQuickSetupParametersList.Contains(text) && mParameterModelListToRead.ContainsKey(text) && mParameterModelListToRead.ContainsKey(text2))
				{
					string text3 = array2[0];
					mParameterCollection.TryGetValue(text, out IParameter _);
					mParameterCollection.TryGetValue(text2, out IParameter _);
					mParameterModelListToRead.TryGetValue(text, out ParameterModel value);
					mParameterModelListToRead.TryGetValue(text2, out ParameterModel value2);
					if (text3 == "Min")
					{
						value.Minvalue = value2.Value;
					}
					else
					{
						value.Maxvalue = value2.Value;
					}
				}
			}
		}

		public bool isValidNumber(string number)
		{
			bool result = false;
			char c = (mCultureKey ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator[0];
			// A lone "-", a lone decimal separator, or the two together are partial input and
			// count as invalid. float.TryParse uses the thread culture.
			if (!string.IsNullOrEmpty(number) && number != "-" && number != c.ToString() && number != c + "-" && number != "-" + c)
			{
				try
				{
					result = float.TryParse(number.ToString(), out var _);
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
			string text = string.Empty;
			string empty = string.Empty;
			string text2 = string.Empty;
			TextBox textBox = sender as TextBox;
			text = textBox.Tag.ToString();
			string minStr;
			string maxStr;
			string empty2 = string.Empty;
			string empty3 = string.Empty;
			text2 = textBox.Text;
			// A valid number is range-checked in display units and then applied through script
			// case 0. An out-of-range value shows the limits and restores the previous value.
			if (new GetValidNumber().IsValidNumber(textBox.Text, mCultureKey))
			{
				if (mParameterModelListToRead.ContainsKey(text))
				{
					mParameterModelListToRead.TryGetValue(text, out ParameterModel value);
					minStr = value.Minvalue;
					maxStr = value.Maxvalue;
					empty2 = value.ParameterName;
					empty = value.Value;
					IParameter objParameter = mParameterCollection[text];
					paramDisplay.setValueBasedOnDatatype(text, value.Datatype, ref text2, value, objParameter, ref empty3, mDeviceKey, "QUICKWIZARD", out var ParamValue);
					text2 = ParamValue;
					if (isWithInRange(value, text2))
					{
						readQuickSetupFile(mDeviceKey, text, "FLOAT", 0, ref text2);
						textBox.Text = text2;
					}
					else
					{
						MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey) + " " + minStr + " " + mResourceMgr.GetString("to", mCultureKey) + " " + maxStr + " " + mResourceMgr.GetString("For", mCultureKey) + " " + empty2, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						textBox.Text = empty;
					}
				}
				else
				{
					if (!mParameterCollection.ContainsKey(text))
					{
						return;
					}
					mParameterCollection.TryGetValue(text, out IParameter paramIParameterObj);
					// Without a model entry the limits come from the data row, converted to the
					// display unit like the value.
					getParameterProperties(paramIParameterObj, out minStr, out maxStr, out empty2, out var type, out empty);
					ParameterModel parameterModel = new ParameterModel();
					parameterModel.Datatype = type;
					parameterModel.Minvalue = minStr;
					parameterModel.Maxvalue = maxStr;
					if (isWithInRange(parameterModel, text2))
					{
						readQuickSetupFile(mDeviceKey, text, "FLOAT", 0, ref text2);
						textBox.Text = text2;
					}
					else
					{
						MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey) + " " + minStr + " " + mResourceMgr.GetString("to", mCultureKey) + " " + maxStr + " " + mResourceMgr.GetString("For", mCultureKey) + " " + empty2, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						textBox.Text = empty;
					}
				}
				return;
			}
			// Invalid text on a known parameter shows the same message and reverts. Unknown keys
			// keep what was typed.
			if (mParameterCollection.ContainsKey(text))
			{
				mParameterCollection.TryGetValue(text, out IParameter paramIParameterObj2);
				getParameterProperties(paramIParameterObj2, out minStr, out maxStr, out empty2, out var _, out empty);
				MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey) + " " + minStr + " " + mResourceMgr.GetString("to", mCultureKey) + " " + maxStr + " " + mResourceMgr.GetString("For", mCultureKey) + " " + empty2, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				textBox.Text = empty;
			}
		}

		private void getParameterProperties(IParameter objIParameter, out string min, out string max, out string name, out string dataType, out string val)
		{
			objIParameter.GetColumnValue("Datatype", out dataType);
			objIParameter.GetColumnValue("Min", out float min2);
			objIParameter.GetColumnValue("Max", out float max2);
			objIParameter.GetColumnValue("UnitUniqueId", out string result);
			objIParameter.GetColumnValue("Decimal", out string result2);
			objIParameter.GetColumnValue(mParameterNameColumnName, out name);
			mController.ConvertToF(mTempUnitsettings, result, objIParameter.Value, result2, out val);
			mController.ConvertToF(mTempUnitsettings, result, min2, result2, out min);
			mController.ConvertToF(mTempUnitsettings, result, max2, result2, out max);
		}

		private bool isWithInRange(ParameterModel parameterModel, string value)
		{
			bool result = false;
			string datatype = parameterModel.Datatype;
			// Only INT, FLOAT and DOUBLE can pass, and both bounds are inclusive, so 5 passes for
			// Min 0 and Max 5. Empty text fails.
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
			GetTooltipText(paramName, out TooltipText);
			textBox.ToolTip = TooltipText;
		}

		private void GetTooltipText(string ParameterName, out string TooltipText)
		{
			TooltipText = string.Empty;
			IParameter value = null;
			string result = string.Empty;
			string text = string.Empty;
			string text2 = string.Empty;
			string min;
			string max;
			if (mParameterModelListToRead.ContainsKey(ParameterName))
			{
				mParameterModelListToRead.TryGetValue(ParameterName, out ParameterModel value2);
				string @string = mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey);
				TooltipText = @string + " " + value2.Minvalue + " to " + value2.Maxvalue;
				return;
			}
			mParameterCollection.TryGetValue(ParameterName, out value);
			if (value != null)
			{
				value.GetColumnValue("Datatype", out result);
				value.GetColumnValue("Min", out float dataRow);
				value.GetColumnValue("Max", out float dataRow2);
				value.GetColumnValue("UnitUniqueId", out text);
				value.GetColumnValue("Decimal", out text2);
				mController.ConvertToF(mTempUnitsettings, text, dataRow, text2, out min);
				mController.ConvertToF(mTempUnitsettings, text, dataRow2, text2, out max);
				string string2 = mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey);
				TooltipText = string2 + " " + min + " to " + max;
			}
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space)
			{
				e.Handled = true;
			}
		}

		private void TextBox_GotMouseCapture(object sender, MouseEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			// Clicking into a field selects its whole text, so typing replaces the old value.
			textBox.SelectAll();
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			// The text is cached for txtNumeric_PreviewTextInput, which runs before the new
			// character reaches Text.
			mNumericTextboxText = textBox.Text;
		}

		public void readQuickSetupFile(string deviceKey, string uniqueID, string datatype, int index, ref string value)
		{
			string aKCCAppId = getAKCCAppId(mName3);
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			string text = Path.Combine(folderPath, "\\Appdata".TrimStart('\\', '/'), "KoolProg");
			string c = mName2.Split('.')[1][0].ToString();
			string text2 = Path.Combine(text, "QuickWizard_" + aKCCAppId + "_" + mName2 + ".txt");
			// The exact-version script is used if present. Otherwise the first file matching the
			// major version plus the first digit of the minor is used. For example, mName2 "2.15"
			// with no exact file matches "QuickWizard_<id>_2.1*.txt". mName2 must contain a '.'
			// followed by at least one character.
			string arg = (File.Exists(text2) ? text2 : Directory.GetFiles(text, "QuickWizard_" + aKCCAppId + "_" + mName2.Split('.')[0] + "." + c + "*.txt").FirstOrDefault());
			// With no matching script arg is null and ReadAllLines throws, so a QuickWizard file
			// must exist whenever a value is applied.
			string[] array = File.ReadAllLines(arg);
			bool flag = false;
			IParameter objParameter = null;
			string result = string.Empty;
			// The edited value itself is recorded first. An enum is stored as its number looked up
			// from the display name. A FLOAT or DOUBLE is rounded to the parameter's decimal
			// precision.
			if (datatype.ToUpper() == "Enum".ToUpper())
			{
				int EnumValue = -1;
				mParameterCollection.TryGetValue(uniqueID, out objParameter);
				objParameter.GetColumnValue(mEnumColumnName, out result);
				mController.GetEnumValue(deviceKey, result, value, out EnumValue);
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
			List<string> list = new List<string>();
			string[] array2 = array;
			foreach (string text3 in array2)
			{
				// Script blocks are matched by exact text and tab depth. A parameter block opens
				// with two tabs and "case <UniqueID>:" and closes at the first line that is
				// exactly three tabs plus "break;". Every line in between is copied into list,
				// including both markers.
				if (text3 == "\t\tcase " + uniqueID + ":" && text3.Count((char x) => x == '\t') < 3)
				{
					flag = true;
				}
				if (flag)
				{
					list.Add(text3);
				}
				if (text3 == "\t\t\tbreak;" && flag && text3.Count((char x) => x == '\t') == 3)
				{
					flag = false;
					break;
				}
			}
			// Inside the copied block, a value case opens at four tabs plus "case <index>:" and
			// ends at five tabs plus "break;". Every SetVar line seen while flag is set is
			// applied.
			foreach (string q in list)
			{
				if (q == "\t\t\t\tcase " + index + ":" && q.Count((char x) => x == '\t') == 4)
				{
					flag = true;
				}
				if (flag && q.Contains("SetVar"))
				{
					// A line such as "SetVar(P2,5)" yields target "P2" and value 5. The name sits
					// between "(" and the first comma, and the number sits between that comma and
					// ")".
					string[] array3 = q.Split(',');
					string text4 = array3[0].Split('(')[1];
					float num = float.Parse(array3[1].Split(')')[0], CultureInfo.InvariantCulture);
					mParameterCollection.TryGetValue(text4, out objParameter);
					objParameter.GetColumnValue("Datatype", out datatype);
					// The raw script value is stored first. For numeric targets it is then
					// replaced by the value converted to the display unit, so the collection holds
					// display units until Finish converts them back. Enum targets keep the raw
					// enum number.
					mTempQWCollection[text4] = num.ToString();
					if (mParameterCollection.ContainsKey(text4) && !text4.Contains("#"))
					{
						// Pending values go into copies in mTempParameterCollection, so the
						// dependency rules see them while mParameterCollection keeps the device
						// values until Finish. Keys containing '#' are skipped.
						IParameter parameter = new Parameter(mParameterCollection[text4]);
						parameter.Value = num;
						if (mTempParameterCollection.ContainsKey(text4))
						{
							mTempParameterCollection[text4].Value = num;
						}
						else
						{
							parameter = new Parameter(mParameterCollection[text4]);
							parameter.Value = num;
							mTempParameterCollection.TryAdd(text4, parameter);
						}
					}
					if (mQuickSetupParametersList.Contains(text4))
					{
						QuickSetupModel quickSetupModel = QuickSetupList.FirstOrDefault((QuickSetupModel x) => x.UniqueID == text4);
						if (quickSetupModel != null)
						{
							if (datatype.ToUpper() != "Enum".ToUpper())
							{
								objParameter.GetColumnValue("UnitUniqueId", out string result2);
								objParameter.GetColumnValue("Decimal", out string result3);
								mController.ConvertToF(mTempUnitsettings, result2, num, result3, out var ValueInF);
								quickSetupModel.Value = ValueInF;
								mTempQWCollection[text4] = ValueInF.ToString();
							}
							else
							{
								string result4 = string.Empty;
								objParameter.GetColumnValue(mEnumColumnName, out result);
								mController.GetEnumName(deviceKey, result, (int)num, out result4);
								quickSetupModel.Value = result4;
								mQuicksettingValueCollection[text4] = (int)num;
							}
						}
					}
					else if (datatype.ToUpper() != "Enum".ToUpper())
					{
						objParameter.GetColumnValue("UnitUniqueId", out string result5);
						objParameter.GetColumnValue("Decimal", out string result6);
						mController.ConvertToF(mTempUnitsettings, result5, num, result6, out var ValueInF2);
						mTempQWCollection[text4] = ValueInF2.ToString();
						// A dependent that is not shown in the list may itself be the source of a
						// dynamic Min or Max, so its new raw value is passed on.
						checkDynMinMaxDepenedency(text4, num.ToString());
					}
				}
				if (q == "\t\t\t\t\tbreak;" && flag && q.Count((char x) => x == '\t') == 5)
				{
					break;
				}
			}
		}

		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			string text = string.Empty;
			int EnumValue = -1;
			string result = string.Empty;
			ComboBox comboBox = sender as ComboBox;
			List<string> visibilityResultList = new List<string>();
			List<string> list = new List<string>();
			// Selection changes that arrive with the drop-down closed and neither focus nor mouse
			// on it are ignored once the model list has more than one entry. This way only user
			// choices run scripts and rules.
			if ((comboBox == null || (!comboBox.IsDropDownOpen && !comboBox.IsKeyboardFocusWithin && !comboBox.IsMouseOver)) && mParameterModelListToRead != null && mParameterModelListToRead.Count > 1)
			{
				return;
			}
			text = comboBox.Tag.ToString();
			IParameter parameter = mParameterCollection[text.Trim()];
			parameter.GetColumnValue(mEnumColumnName, out result);
			if (comboBox.SelectedValue == null)
			{
				return;
			}
			string enumStr = comboBox.SelectedItem.ToString();
			mController.GetEnumValue(mDeviceKey, result, enumStr, out EnumValue);
			mQuicksettingValueCollection[text] = EnumValue;
			if (mParameterCollection.ContainsKey(text) && !text.Contains("#"))
			{
				IParameter parameter2 = new Parameter(mParameterCollection[text]);
				parameter2.Value = EnumValue;
				if (mTempParameterCollection.ContainsKey(text))
				{
					mTempParameterCollection[text].Value = EnumValue;
				}
				else
				{
					parameter2 = new Parameter(mParameterCollection[text]);
					parameter2.Value = EnumValue;
					mTempParameterCollection.TryAdd(text, parameter2);
				}
			}
			if (comboBox.SelectedIndex > -1)
			{
				// SelectedIndex is the position in the filtered list and is used as the script
				// case number. The application-mode parameter uses it plus one, so its first entry
				// runs "case 1:".
				int num = comboBox.SelectedIndex;
				string text2 = comboBox.SelectedItem.ToString();
				string ApplicationUniqueID = string.Empty;
				GetApplicationModeKey(mName3, out ApplicationUniqueID);
				if (text == ApplicationUniqueID)
				{
					num = comboBox.SelectedIndex + 1;
					string result2 = comboBox.SelectedValue.ToString();
					string AppTypeName = string.Empty;
					mController.GetAppTypeByName13(mName0, mName1, mName3, out AppTypeName);
					string appName = AppTypeName + "_App" + num.ToString();
					showDescriptionImage(mName0, appName, this.mName2, result2);
				}
				readQuickSetupFile(mDeviceKey, text, "Enum", num, ref text2);
			}
			// "EC:<key>:<n>" and "EV:<key>:<n>" rules change which enum entries a key offers.
			// "C:<key>" and "V:<key>" rules with '_' in the key hide or show a list row.
			mController.GetParameterEDRule(mDeviceKey, text, EnumValue, parameter, mTempParameterCollection, out var rulesList);
			if (rulesList != null)
			{
				for (int i = 0; i < rulesList.Length; i++)
				{
					if (rulesList[i].Split(':')[0] == "EC")
					{
						visibilityResultList.Add(rulesList[i].ToString());
					}
					if (rulesList[i].Split(':')[0] == "EV")
					{
						visibilityResultList.Add(rulesList[i].ToString());
					}
					if (rulesList[i].Split(':')[0] == "C" && rulesList[i].Split(':')[1].Contains('_'))
					{
						list.Add(rulesList[i].ToString());
					}
					if (rulesList[i].Split(':')[0] == "V" && rulesList[i].Split(':')[1].Contains('_'))
					{
						list.Add(rulesList[i].ToString());
					}
				}
			}
			Dictionary<string, EnumVisibility> dictionary = new Dictionary<string, EnumVisibility>();
			foreach (string item in visibilityResultList)
			{
				if (item.Split(':')[0] == "EC")
				{
					string[] array2 = item.Split(':');
					// Several rules for one key are merged into a comma-separated list. For
					// example, EC rules with 3 and 4 give CollapseData "3,4".
					dictionary.TryGetValue(array2[1].ToString(), out var value);
					if (value == null)
					{
						value = new EnumVisibility();
						value.CollapseData = array2[2];
						dictionary.Add(array2[1], value);
					}
					else
					{
						value.CollapseData = value.CollapseData + "," + array2[2];
						dictionary[array2[1]] = value;
					}
				}
				if (item.Split(':')[0] == "EV")
				{
					string[] array3 = item.Split(':');
					dictionary.TryGetValue(array3[1].ToString(), out var value2);
					if (value2 == null)
					{
						value2 = new EnumVisibility();
						value2.VisibleData = array3[2];
						dictionary.Add(array3[1], value2);
					}
					else
					{
						value2.VisibleData = value2.VisibleData + "," + array3[2];
						dictionary[array3[1]] = value2;
					}
				}
			}
			// Row visibility is applied before enum entries are narrowed.
			if (list.Count > 0)
			{
				evalParameters(text, list);
			}
			foreach (string key in dictionary.Keys)
			{
				dictionary.TryGetValue(key, out var value3);
				if (value3 != null)
				{
					EvalEnumeration(key, value3);
				}
			}
		}

		private void EvalEnumeration(string key, EnumVisibility visibilityRule)
		{
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			List<string> list3 = new List<string>();
			bool flag = false;
			string[] array = null;
			string text = string.Empty;
			IParameter parameter = mParameterCollection[key];
			parameter.GetColumnValue(mEnumColumnName, out text);
			array = text.Split(',');
			list = array.ToList();
			if (visibilityRule.CollapseData != null)
			{
				string[] array2 = visibilityRule.CollapseData.Split(',');
				QuickSetupModel quickSetupModel = QuickSetupList.FirstOrDefault((QuickSetupModel x) => x.UniqueID == key);
				string[] array3 = array2;
				foreach (string iIndex in array3)
				{
					if (string.IsNullOrEmpty(iIndex))
					{
						continue;
					}
					string text2 = string.Empty;
					// Each collapsed index removes the first "value:name" entry that contains it.
					// flag records that the current value, in the data row or in the list row, was
					// removed.
					text2 = list.Find((string x) => x.Contains(iIndex));
					if (!string.IsNullOrEmpty(text2))
					{
						list.Remove(text2);
						if (parameter.Value.ToString() == iIndex)
						{
							flag = true;
						}
						if (quickSetupModel != null)
						{
							string Enumarator = string.Empty;
							int Value = 0;
							parameter.GetColumnValue(mEnumColumnName, out Enumarator);
							mController.GetEnumValue(mDeviceKey, Enumarator, quickSetupModel.Value, out Value);
							if (Value.ToString() == iIndex)
							{
								flag = true;
							}
						}
					}
				}
			}
			for (int i = 0; i < list.Count; i++)
			{
				string item = list[i].Split(':')[1];
				list2.Add(item);
				list3.Add(list[i].ToString());
			}
			string value = string.Join(",", list.ToArray());
			// Keys containing '#' have no list row to update.
			if (!key.Contains('#'))
			{
				QuickSetupModel quickSetupModel2 = QuickSetupList.FirstOrDefault((QuickSetupModel x) => x.UniqueID == key);
				if (quickSetupModel2 == null)
				{
					return;
				}
				quickSetupModel2.Enums = list2.ToArray();
				// The shown value is replaced only when it was collapsed and is no longer offered.
				// It becomes the default's name if that exists, otherwise the first remaining
				// entry, and the pending value is updated to match.
				if (!flag || quickSetupModel2.Enums.Contains(quickSetupModel2.Value))
				{
					return;
				}
				parameter.GetColumnValue("DefaultValue", out float defaultValue);
				string result = string.Empty;
				mController.GetEnumName(mDeviceKey, value, (int)defaultValue, out result);
				if (!string.IsNullOrEmpty(result))
				{
					quickSetupModel2.Value = result;
					mTempQWCollection[key] = defaultValue.ToString();
					return;
				}
				quickSetupModel2.Value = list2[0];
				int result2 = 0;
				mController.GetEnumValue(mDeviceKey, value, list2[0], out result2);
				mTempQWCollection[key] = result2.ToString();
			}
		}

		private void evalParameters(string key, List<string> ruleList)
		{
			for (int i = 0; i < ruleList.Count; i++)
			{
				string text = ruleList[i].Split(':')[0];
				string keyVis = ruleList[i].Split(':')[1];
				QuickSetupModel quickSetupModel = QuickSetupList.FirstOrDefault((QuickSetupModel x) => x.UniqueID == keyVis);
				if (quickSetupModel != null)
				{
					if (text == "V")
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
			if (mDeviceKey != null && (mName0 == "AK-CC55" || mName0 == "AK-CC25"))
			{
				// The backup package is rebuilt only for AK-CC55 and AK-CC25 project files whose
				// key contains ".cbk".
				return mDeviceKey.Contains(".cbk");
			}
			return false;
		}

		private static void DeleteIfExists(string path)
		{
			if (File.Exists(path))
			{
				// File.Delete throws on read-only files, so the attribute is cleared first.
				File.SetAttributes(path, FileAttributes.Normal);
				File.Delete(path);
			}
		}

		private void CreateZipFile(string fullPath, string zipFilePath)
		{
			string text = Path.Combine(fullPath, "SETTINGS.BCK");
			string text2 = Path.Combine(fullPath, "OPMODE.JSO");
			string text3 = Path.Combine(fullPath, "CHKSUMS.MD5");
			using (ZipArchive zipArchive = ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
			{
				// SETTINGS.BCK and CHKSUMS.MD5 always go in, and OPMODE.JSO only for AK-CC25. Each
				// must exist or CreateEntryFromFile throws.
				zipArchive.CreateEntryFromFile(text, Path.GetFileName(text));
				if (mName0 == "AK-CC25")
				{
					zipArchive.CreateEntryFromFile(text2, Path.GetFileName(text2));
				}
				zipArchive.CreateEntryFromFile(text3, Path.GetFileName(text3));
			}
		}

		private static void ReplaceExistingCBK(string newCBKPath, string existingCBKPath)
		{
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
				DirectoryInfo dir = new DirectoryInfo(bckDirectoryPath);
				setAttributesNormal(dir);
				dir.Delete(recursive: true);
			}
		}

		private void createCBKFromZip()
		{
			if (!IsValidCBKCreationCondition())
			{
				return;
			}
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(mDeviceKey);
			string directoryName = Path.GetDirectoryName(mDeviceKey);
			// For example, mDeviceKey "D:\proj\Site.cbk" works in "D:\proj\BCKFILE\Site". The zip
			// "D:\proj\BCKFILE\Site.zip" is renamed to Site.cbk beside it and copied over
			// "D:\proj\Site.cbk", then BCKFILE is deleted. Nothing happens if the working folder
			// is missing.
			string text = Path.Combine(directoryName, "BCKFILE", fileNameWithoutExtension);
			string text2 = Path.Combine(directoryName, fileNameWithoutExtension + ".cbk");
			string text3 = Path.Combine(directoryName, "BCKFILE");
			if (Directory.Exists(text))
			{
				string text4 = text + ".zip";
				// ZipArchiveMode.Create cannot open an existing file, so a stale zip is removed
				// first.
				DeleteIfExists(text4);
				CreateZipFile(text, text4);
				string newCBKPath = Path.ChangeExtension(text4, ".cbk");
				File.Move(text4, newCBKPath);
				ReplaceExistingCBK(newCBKPath, text2);
				CleanupBackupDirectory(text3);
			}
		}

		private void setAttributesNormal(DirectoryInfo dir)
		{
			// A recursive delete fails on read-only files, so every file in the tree is reset
			// first. Directories keep their attributes.
			foreach (DirectoryInfo dir2 in dir.GetDirectories())
			{
				setAttributesNormal(dir2);
			}
			foreach (FileInfo dir3 in dir.GetFiles())
			{
				dir3.Attributes = FileAttributes.Normal;
			}
		}

		private void UpdateQWValues(Dictionary<string, string> tempQWCollection)
		{
			IParameter value = null;
			int num = 0;
			if (tempQWCollection.Count > 0)
			{
				for (int i = 0; i < tempQWCollection.Count; i++)
				{
					string key = string.Empty;
					string result = string.Empty;
					float result2;
					float result3 = 0f;
					string result4 = string.Empty;
					string result5 = string.Empty;
					key = tempQWCollection.ElementAt(i).Key.Trim();
					tempQWCollection.TryGetValue(tempQWCollection.ElementAt(i).Key.Trim(), out result);
					mParameterCollection.TryGetValue(key, out value);
					value.GetColumnValue("Min", out result2);
					value.GetColumnValue("Max", out result3);
					value.GetColumnValue(mParameterNameColumnName, out result4);
					value.GetColumnValue("VariableName", out string result6);
					value.GetColumnValue("ItemType", out result5);
					// Skipped items are ItemType "F" and "P", "R" except for AK-CC25 offline, and
					// the variable "Params_o62Quicksetup".
					if (!(result5 == "F") && !(result5 == "P") && (result5 != "R" || (mName0 == "AK-CC25" && mMode == FunctionMode.OFFLINE)) && !(result6 == "Params_o62Quicksetup"))
					{
						// The base key is written first, then every '#' copy of it.
						List<string> list = mDuplicateKeyList.FindAll((string x) => x.Split('#').Contains(key));
						list.Insert(0, key);
						// Pending values are in display units. INT values are converted back
						// only when the unit setting is °F, while FLOAT always goes through
						// ConvertToC.
						if (value.DataType.ToUpper() == "FLOAT" || (value.DataType.ToUpper() == "INT" && mTempUnitsettings.Contains("°F")))
						{
							value.GetColumnValue("Decimal", out string result7);
							value.GetColumnValue("UnitUniqueID", out string result8);
							mController.ConvertToC(mTempUnitsettings, result8, float.Parse(result), result7, out result);
						}
						float result9 = float.Parse(result);
						foreach (string item in list)
						{
							// The value is sent in invariant culture, so a comma decimal separator
							// in the UI culture never reaches Save.
							string value2 = result9.ToString(CultureInfo.InvariantCulture.NumberFormat);
							num = mController.Save(item, value2, result2.ToString(), result3.ToString(), value.DataType, mDeviceKey);
							if (num == 1)
							{
								mParameterCollection[item].Value = result9;
							}
						}
						// The checksum and backup package are rebuilt after each parameter whose
						// last write succeeded.
						if (num == 1)
						{
							num = mController.AddCheckSumValue(mDeviceKey, mDeviceKey);
							createCBKFromZip();
						}
					}
				}
			}
		}
	}
}
