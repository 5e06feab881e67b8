/*
 * Switches the controller's user to Admin when the typed password passes the controller's check.
 * SetController must be called before OK is clicked, because the OK handler uses the controller
 * without a null check.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;
using System.Windows;
using Dorrevia.Framework;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Signs in as Admin with the Admin password. Cancel closes with DialogResult false, and the
    /// caller then keeps the standard user.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ChangeUser : Window
    {
        private IController mController = null;
        private readonly ResourceManager mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());

        public ChangeUser()
        {
            InitializeComponent();
        }

        public void SetController(IController controller)
        {
            mController = controller;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty password is rejected before the controller is asked, and the dialog stays
            // open.
            if (pwdPassword.Password == "")
            {
                MessageBoxDisplay.Show(mResourceMgr.GetString("PasswordIsEmpty"), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else if (mController.AuthenticateUser("Admin", pwdPassword.Password))
            {
                mController.SetUser("Admin");
                // Setting DialogResult closes the window and makes ShowDialog return true.
                DialogResult = true;
            }
            else
            {
                MessageBoxDisplay.Show(mResourceMgr.GetString("PasswordIsWrong"), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // A wrong password empties the box for the next attempt, and the dialog stays
                // open.
                pwdPassword.Clear();
            }
        }
    }
}
