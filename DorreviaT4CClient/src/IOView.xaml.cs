using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.T4CClient.Utility;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// The input/output tab of service test: the controller's analog and digital inputs and
    /// outputs with their live status, and the manual override of a pin while the main switch is
    /// in manual. The parameter view filters the groups by the node selected in the tree.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class IOView : UserControl
    {
        private Dictionary<string, IParameter> mParameterCollection = null;
        private ucParametersDisplay mParametersDisplay = null;
        private IOViewModel mIOViewModel = null;
        private ResourceManager mResourceMgr = null;
        private CultureInfo mCultureKey = null;

        /// <summary>
        /// Set while an override list is open, so the view does not reload the grid under it.
        /// </summary>
        public bool mIsComboBoxOpened = false;
        /// <summary>
        /// Key of the first analog input row, whose help the view shows first.
        /// </summary>
        public string mManualIOFirstKey = string.Empty;

        public IOView()
        {
            InitializeComponent();
        }

        public void Init(IController controller, FunctionMode mode, string tempUnitSettings, ConnectedDeviceInfo connectedDeviceInfo,
            Dictionary<string, ParameterModel> parameterModelListToRead, Dictionary<string, IParameter> parameterCollection,
            ucParametersDisplay parametersDisplay, IHomePage homePage)
        {
            mParameterCollection = parameterCollection;
            mParametersDisplay = parametersDisplay;
            new LangaugeCulture().GetLanuageCulture(controller, out mResourceMgr, out mCultureKey);
            mIOViewModel = new IOViewModel(controller, connectedDeviceInfo, tempUnitSettings, tempUnitSettings, parameterModelListToRead, ref parameterCollection);

            treeViewManualIO.Items.Clear();
            foreach (string group in new string[] { "All", "AIAnalogInput", "DIDigitalInput", "AOAnalogOutput", "DODigitalOutput" })
            {
                treeViewManualIO.Items.Add(new TreeViewItem() { Header = mResourceMgr.GetString(group, mCultureKey) });
            }
            loadManualIO();
        }

        /// <summary>
        /// Reads the pins again and shows them with their present status.
        /// </summary>
        public void loadManualIO()
        {
            mIOViewModel.ReadManualIOParameters();
            mManualIOFirstKey = mIOViewModel.mManualIOFirstKey;
            datagridInputOutput.ItemsSource = mIOViewModel.ManualIOCollection;
        }

        private void cmbManual_DropDownOpened(object sender, EventArgs e)
        {
            mIsComboBoxOpened = true;
        }

        private void cmbManual_DropDownClosed(object sender, EventArgs e)
        {
            mIsComboBoxOpened = false;
        }

        /// <summary>
        /// An override chosen from the list is written by the parameter view, as an edit of its
        /// own grid; the row keeps the chosen value while the write is pending.
        /// </summary>
        private void cmbManual_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (!mIsComboBoxOpened || comboBox.SelectedItem == null)
            {
                return;
            }
            string key = comboBox.Tag.ToString().Trim();
            IParameter parameter;
            if (mParameterCollection.TryGetValue(key, out parameter))
            {
                mIOViewModel.mIOLastSelectedKey = key;
                mParametersDisplay.manualLostFocus(comboBox, parameter.DataType);
            }
        }
    }
}
