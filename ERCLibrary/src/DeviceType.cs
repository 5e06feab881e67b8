using System.Windows.Forms;

namespace ERCLibrary
{
    /// <summary>
    /// Asked when a controller reports no relay count: the user picks the variant of the product
    /// on the port (A to D, one to four relays). returnval is the relay count chosen.
    /// </summary>
    public class DeviceType : Form
    {
        private readonly ComboBox cmbVariant = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = 40, Width = 260 };

        public uint returnval;

        public DeviceType(string ProductType, string CommPort)
        {
            Text = "Device type";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(284, 110);

            cmbVariant.Items.AddRange(new object[] { ProductType + "A", ProductType + "B", ProductType + "C", ProductType + "D" });
            cmbVariant.SelectedIndex = 0;
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 116, Top = 75 };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 197, Top = 75 };
            btnOk.Click += (sender, e) => returnval = (uint)cmbVariant.SelectedIndex + 1;
            Controls.Add(new Label { Text = "Select the variant of " + ProductType + " on " + CommPort + ":", Left = 12, Top = 12, Width = 260 });
            Controls.Add(cmbVariant);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
