/*
 * A WPF dialog for confirming a code number and choosing a file extension, returning the result
 * through its properties. The caller sets CodeNumber and FileType before showing it. On load,
 * setFileTypeItems fills the combo box with two extensions chosen by FileType and selects the
 * first. btnOK_Click checks the text against the chosen extension, sets FullCodeNumber and IsOK
 * and closes; otherwise focus returns to the text box and the dialog stays open.
 */
using System;

namespace Dorrevia.Utility
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class UIONLInput
    {
        public string CodeNumber { get; set; }
        public string FullCodeNumber { get; set; }
        public string FileType { get; set; }
        /// <summary>
        /// Set to true only on a successful OK, so closing through any other button leaves it
        /// false.
        /// </summary>
        public bool IsOK { get; set; }

        public UIONLInput()
        {
            InitializeComponent();
        }

        private void btnclose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The length of 8 is counted before trimming. This branch leaves CodeNumber unchanged.
            if (txtCodeNumber.Text != "" && txtCodeNumber.Text.Length == 8 && cmbFileType.Text == ".xml")
            {
                try
                {
                    FullCodeNumber = txtCodeNumber.Text.Trim() + ".xml";
                    this.IsOK = true;
                    this.Close();
                }
                catch
                {
                    txtCodeNumber.Focus();
                }
            }
            else if (txtCodeNumber.Text != "" && cmbFileType.Text == ".erc")
            {
                // Ignores the typed text and uses characters 4 to 7 of CodeNumber; "AB121234"
                // gives "1234". CodeNumber needs at least 8 characters or Substring throws here,
                // outside the try.
                txtCodeNumber.Text = CodeNumber.Substring(4, 4);
                var codeTail = txtCodeNumber.Text.Trim();
                try
                {
                    // The parse is only a numeric check; a failure lands in the catch and the
                    // dialog stays open.
                    float.Parse(codeTail);
                    CodeNumber = codeTail;
                    FullCodeNumber = txtCodeNumber.Text.Trim() + ".erc";
                    this.IsOK = true;
                    this.Close();
                }
                catch
                {
                    txtCodeNumber.Focus();
                }
            }
            else if (txtCodeNumber.Text != "" && txtCodeNumber.Text.Length == 8 && cmbFileType.Text == ".dpf")
            {
                CodeNumber = txtCodeNumber.Text.Trim();
                try
                {
                    FullCodeNumber = txtCodeNumber.Text.Trim() + ".dpf";
                    this.IsOK = true;
                    this.Close();
                }
                catch
                {
                    txtCodeNumber.Focus();
                }
            }
            else if (txtCodeNumber.Text != "" && txtCodeNumber.Text.Length == 8 && cmbFileType.Text == ".cbk")
            {
                CodeNumber = txtCodeNumber.Text.Trim();
                try
                {
                    FullCodeNumber = txtCodeNumber.Text.Trim() + ".cbk";
                    IsOK = true;
                    Close();
                }
                catch
                {
                    txtCodeNumber.Focus();
                }
            }
            else
            {
                txtCodeNumber.Focus();
            }
        }

        private void cmbFileType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            txtCodeNumber.Text = CodeNumber.Substring(4, 4);
            // && binds tighter than ||. For ".erc" with .xml selected, and for ".dpf" or ".cbk",
            // the full code is shown; otherwise the four-character tail stays.
            if (FileType == ".erc" && cmbFileType.SelectedIndex == 0 || (FileType == ".dpf" || FileType == ".cbk"))
            {
                txtCodeNumber.Text = CodeNumber;
            }
        }
        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.setFileTypeItems();
            // Items must be added before an index can be selected.
            this.cmbFileType.SelectedIndex = 0;
        }

        private void setFileTypeItems()
        {
            this.txtCodeNumber.Text = CodeNumber;
            // The first item added becomes the default selection: ".cbk" for ".cbk" files, ".xml"
            // otherwise.
            if (FileType == ".erc")
            {
                this.cmbFileType.Items.Add(".xml");
                this.cmbFileType.Items.Add(".erc");
            }
            else if(FileType == ".cbk")
            {
                this.cmbFileType.Items.Add(".cbk");
                this.cmbFileType.Items.Add(".xml");
            }
            else
            {
                this.cmbFileType.Items.Add(".xml");
                this.cmbFileType.Items.Add(".dpf");
            }
        }
    }
}
