using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using Dorrevia.Framework;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Asks the name of the settings file made from the connected controller's values. The file
    /// goes into the default folder, as .cbk for AK-CC55/AK-CC25 and .xml for the others.
    /// mProjectName is its full path, or empty when the dialog was cancelled.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class NewFileName : Window
    {
        private readonly IController mController = null;
        private readonly ConnectedDeviceInfo mDeviceInfo = null;
        private readonly ResourceManager mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());

        public string mProjectName = string.Empty;

        public NewFileName(IController controller, ConnectedDeviceInfo deviceInfo)
        {
            InitializeComponent();
            mController = controller;
            mDeviceInfo = deviceInfo;
            lblFileName.Text = mResourceMgr.GetString("ProjectName_text");
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string name = txtFileName.Text.Trim();
            if (!new ProjectNameValidation().ValidProjectName(name) || !new ProjectNameValidation().ValidateAKCCFileName(name, mDeviceInfo.Name0))
            {
                MessageBoxDisplay.Show(mResourceMgr.GetString("Msg_CharacterNotSupport"), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string folder;
            mController.GetDefaultLocation(out folder);
            string extension = (mDeviceInfo.Name0 == "AK-CC55" || mDeviceInfo.Name0 == "AK-CC25") ? ".cbk" : ".xml";
            string filePath = Path.Combine(folder, name + extension);
            if (File.Exists(filePath) && MessageBoxDisplay.Show(mResourceMgr.GetString("FileAlreadyExist_Overwright"), "KoolProg", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            mProjectName = filePath;
            DialogResult = true;
        }
    }
}
