/*
 * Provides a modal OK/Cancel dialog that MainWindow reaches as MessageBox.Show, because a type in
 * the AutoUpdate namespace takes precedence over System.Windows.MessageBox. Show builds a new
 * window, fills it through showMessage and blocks on ShowDialog, then returns the result that a
 * button handler stored in a static field.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace AutoUpdate
{
    public partial class MessageBox : Window
    {
        /// <summary>
        /// Shared by all instances. The OK, Cancel and close handlers set it before closing; the
        /// Yes and No handlers leave the earlier value.
        /// </summary>
        static MessageBoxResult msgboxresult;

        public MessageBox()
        {
            InitializeComponent();
        }

        private void btnclose_Click(object sender, RoutedEventArgs e)
        {
            msgboxresult = MessageBoxResult.Cancel;
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            msgboxresult = MessageBoxResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            msgboxresult = MessageBoxResult.Cancel;
            Close();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnNO_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public static MessageBoxResult Show(string message, string caption)
        {
            MessageBox msgBox = new MessageBox();
            msgBox.Topmost = true;
            msgboxresult = msgBox.showMessage(message, caption);
            return msgboxresult;
        }

        MessageBoxResult showMessage(string message, String Caption)
        {
            lblMsg.Text = message;
            lblCaption.Text = Caption;
            btnOK.Visibility = Visibility.Visible;
            btnCancel.Visibility = Visibility.Visible;
            // ShowDialog blocks until a handler calls Close, so msgboxresult holds the answer when
            // it returns.
            this.ShowDialog();
            return msgboxresult;
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
        }

        public void UpdateMsgBoxText(string okButtonText, string cancelButtonText)
        {
            // Changes only the button captions; the buttons still return OK and Cancel.
            btnOK.Content = okButtonText;
            btnCancel.Content = cancelButtonText;
        }
    }
}
