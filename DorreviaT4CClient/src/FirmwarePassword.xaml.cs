/*
 * Asks for a password and checks it through the controller under a fixed user name. The window
 * closes with a true DialogResult only when the check succeeds. SetController must be called
 * before the user submits, because authenticateUser calls mController directly.
 */
using Dorrevia.Utility;
using Dorrevia.Framework;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows;
using System.Windows.Input;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for FirmwarePassword.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class FirmwarePassword : Window
    {
        public bool IsValidUser { get; set; } = false;
        private IController mController = null;
        public FirmwarePassword()
        {
            InitializeComponent();
        }

        public void SetController(IController controller)
        {
            mController = controller;
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to false makes ShowDialog return false.
            this.DialogResult = false;
            this.Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            authenticateUser();
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Return submits just like the OK button; marking the event handled keeps the key from
            // reaching later handlers.
            if (e.Key == Key.Return)
            {
                authenticateUser();
                e.Handled = true;
            }
        }

        private void authenticateUser()
        {
            string UserName = "Admin";
            string Password = txtPassword.Password;
            // The controller alone decides whether the password is valid; this window stores
            // nothing but the outcome.
            bool result = mController.AuthenticateUser(UserName, Password);
            if (result)
            {
                IsValidUser = true;
                // The controller records the signed-in user before the dialog result is set and
                // the window closes.
                mController.SetUser(UserName);
                this.DialogResult = true;
                Close();
            }
            else
            {
                // On failure the window stays open so the user can retry.
                IsValidUser = false;
                MessageBoxDisplay.Show("Invalid User name and password", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
