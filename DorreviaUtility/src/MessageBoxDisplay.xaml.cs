/*
 * Modal WPF dialog that stands in for a WinForms message box. The static Show method builds a new
 * window, and showMessage reveals the buttons for the requested MessageBoxButtons and blocks in
 * ShowDialog. The click handlers write a DialogResult into a static field and close the window,
 * and Show returns that field. In RetryCancel mode a drop-down appears; picking an entry stores
 * the entry's tag and the current Unix time in an XML file under common application data, then
 * closes with Cancel.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Reflection;
using Dorrevia.Framework;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;

namespace Dorrevia.Utility
{
    [ExcludeFromCodeCoverage]
    public partial class MessageBoxDisplay : Window
    {

        /// <summary>
        /// Set only in the RetryCancel branch, so selection events raised in other modes, or before
        /// the drop-down is shown, are ignored.
        /// </summary>
        private bool isComboBoxLoaded = false;
        private ResourceManager mResourceMgr;

        private MessageBoxDisplay()
        {
            InitializeComponent();
            mResourceMgr = new ResourceManager("Dorrevia.Utility.Properties.Resources", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Shared by every instance and written only by the handlers below, so a dialog closed any
        /// other way returns whatever value the field already held.
        /// </summary>
        private static DialogResult msgboxresult;
        private DialogResult showMessage(string message, string Caption, MessageBoxButtons button, MessageBoxIcon image)
        {
            dropDown.Visibility = Visibility.Hidden;
            lblMsg.Text = message;
            // An exact "SAVEDISCARD" caption is replaced by a fixed title, while the YesNo case
            // below uses Contains to swap in the Save and Discard buttons.
            if (Caption == "SAVEDISCARD")
            {
                lblCaption.Text = "KoolProg";
            }
            else
            {
                lblCaption.Text = Caption;
            }
            // Button values without a case here make none of these buttons visible.
            switch (button)
            {

                case MessageBoxButtons.OK:
                    btnOK.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButtons.OKCancel:
                    btnOK.Visibility = Visibility.Visible;
                    btnCancel.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButtons.YesNo:
                    if (Caption.Contains("SAVEDISCARD"))
                    {
                        btnSave.Visibility = Visibility.Visible;
                        btnDiscard.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btnYes.Visibility = Visibility.Visible;
                        btnNO.Visibility = Visibility.Visible;
                    }

                    break;

                case MessageBoxButtons.YesNoCancel:
                    btnYes.Visibility = Visibility.Visible;
                    btnNO.Visibility = Visibility.Visible;
                    btnCancel.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButtons.RetryCancel:
                    // Set before the drop-down becomes visible so that its selection handler is
                    // active for this dialog.
                    isComboBoxLoaded = true;
                    dropDown.Visibility = Visibility.Visible;
                    btnYes.Visibility = Visibility.Visible;
                    // The button text depends only on whether the message mentions KoolProg.
                    if (message.Contains("KoolProg"))
                    {
                        btnYes.Content = "Update now";
                    }
                    else
                    {
                        btnYes.Content = "Install now";
                    }
                    Keyboard.Focus(btnYes);
                    break;
            }

            // Blocks until a handler calls Close, by which point msgboxresult holds the choice.
            ShowDialog();
            return msgboxresult;
        }

        private void addAutoUpdateOptions(string optionSelected)
        {
            string commonAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // Path.Combine with a single argument returns it unchanged; the separators come from
            // the string concatenation. The file name that follows has no extension.
            string inTunePath = Path.Combine(commonAppDataPath + "\\Appdata\\KoolProg\\");
            string filePath = inTunePath + "RemindMeOptions";
            // Whole seconds since the Unix epoch, in UTC.
            long unixTimestamp = ((DateTimeOffset)DateTime.UtcNow).ToUnixTimeSeconds();

            if (System.IO.File.Exists(filePath))
            {
                UpdateXmlFile(filePath, optionSelected, unixTimestamp);
            }
            else
            {
                // The folder is created first if it does not exist, so saving the new file
                // can succeed.
                Directory.CreateDirectory(inTunePath);
                CreateAndAddValues(filePath, optionSelected, unixTimestamp);
            }
        }

        static void UpdateXmlFile(string filePath, string laterOptionValue, long date)
        {
            // Load the XML file
            XDocument doc = XDocument.Load(filePath);

            // Find the LaterOption element
            XElement laterOption = doc.Root.Element("LaterOption");
            XElement currenttime = doc.Root.Element("currentTime");
            // If the root has no LaterOption element the file is left as it was.
            if (laterOption != null)
            {
                laterOption.Value = laterOptionValue;
                currenttime.Value = date.ToString();
                // Save the changes
                doc.Save(filePath);
            }
        }

        /// <summary>
        /// Writes a Root element with LaterOption and currentTime children, replacing any file at
        /// that path.
        /// </summary>
        static void CreateAndAddValues(string filePath, string laterOptionValue, long date)
        {
            // Create a new XML document
            XDocument doc = new XDocument(
                new XElement("Root",
                    new XElement("LaterOption", laterOptionValue),
                    new XElement("currentTime", date.ToString())
                )
            );

            // Save the XML document to the file
            doc.Save(filePath);
        }

        public static DialogResult Show(string message, string caption, MessageBoxButtons button, MessageBoxIcon image)
        {
            MessageBoxDisplay Messagebox = new MessageBoxDisplay();
            // Keeps the dialog above other windows while it is shown.
            Messagebox.Topmost = true;
            Messagebox.showMessage(message, caption, button, image);
            // Returns the static field, which holds the same value showMessage returned.
            return msgboxresult;
        }

        private void btnclose_Click(object sender, RoutedEventArgs e)
        {
            msgboxresult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets any mouse-down on the window drag it; WPF allows this only while the
            // left button is pressed.
            DragMove();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            msgboxresult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            msgboxresult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            msgboxresult = System.Windows.Forms.DialogResult.Yes;
            Close();
        }

        private void btnNO_Click(object sender, RoutedEventArgs e)
        {
            msgboxresult = System.Windows.Forms.DialogResult.No;
            Close();
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
        }
        private void dropDown_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isComboBoxLoaded)
            {
                return;
            }

            System.Windows.Controls.ComboBox comboBox = sender as System.Windows.Controls.ComboBox;

            if (comboBox.SelectedItem != null)
            {
                // The stored value is the item's Tag, not its displayed text.
                string selectedOption = (comboBox.SelectedItem as ComboBoxItem).Tag.ToString();
                addAutoUpdateOptions(selectedOption);
            }
            // Any selection closes the dialog with the same result as the close button.
            msgboxresult = System.Windows.Forms.DialogResult.Cancel;
            // Reached even when SelectedItem is null, so clearing the selection also closes the
            // dialog.
            this.Close();
        }

        private void dropDown_Closed(object sender, EventArgs e)
        {
            // Selecting the first entry is undone when the list closes. Setting -1 raises
            // SelectionChanged with no selected item, which skips the file write.
            if (dropDown.SelectedIndex == 0)
            {
                dropDown.SelectedIndex = -1;
            }
        }
    }
}
