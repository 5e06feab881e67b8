using System;
using System.Windows.Forms;

namespace ETCLibrary
{
    /// <summary>
    /// Asks the user for the hardware of a connected ETC1Hx controller that reports no valid hardware
    /// code (ETCConfigurationMgr.DeviceIdentification). HardwareValue is the code written back to PNU 7,
    /// 406 to 411 as DeviceIdentification decodes them; it stays 0 when the dialog is cancelled.
    /// </summary>
    public class UIETC1HHardwareInput : Form
    {
        private static readonly string[] mNames = { "ETC1H1", "ETC1H2", "ETC1H3", "ETC1H1", "ETC1H2", "ETC1H3" };
        private static readonly string[] mLabels = { "ETC1H1 - 120V", "ETC1H2 - 120V", "ETC1H3 - 120V", "ETC1H1 - 230V", "ETC1H2 - 230V", "ETC1H3 - 230V" };
        private readonly ComboBox cmbHardware = new ComboBox { Left = 12, Top = 12, Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };

        public string HardwareName { get; private set; } = string.Empty;

        public int HardwareValue { get; private set; }

        public UIETC1HHardwareInput()
        {
            Text = "Select hardware";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(224, 80);
            cmbHardware.Items.AddRange(mLabels);
            cmbHardware.SelectedIndex = 0;
            Button btnOk = new Button { Text = "OK", Left = 56, Top = 44, DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Left = 137, Top = 44, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { cmbHardware, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            HardwareName = mNames[cmbHardware.SelectedIndex];
            HardwareValue = 406 + cmbHardware.SelectedIndex;
        }
    }
}
