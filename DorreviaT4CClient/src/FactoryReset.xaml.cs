/*
 * Asks the user where a factory reset should apply and reports the choice through Operation, which
 * is readable after the window closes. The constructor argument decides which of the two target
 * buttons are shown.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for FactoryReset.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class FactoryReset : Window
    {
        /// <summary>
        /// Stays null if the window closes without a button click. Otherwise it is an empty string
        /// for close, SAVE for the project button, or DOWNLOAD for the controller button.
        /// </summary>
        public string Operation { get; set; } = null;

        public FactoryReset(string For)
        {
            InitializeComponent();
            lblTitle.Text = "KoolProg";
            // The comparison is exact and case-sensitive; any other value, null included, shows
            // both buttons.
            if (For == "PROJECT")
            {
                btnInProject.Visibility = Visibility.Visible;
                btnInController.Visibility = Visibility.Collapsed;
            }
            else if (For == "CONTROLLER")
            {
                btnInProject.Visibility = Visibility.Collapsed;
                btnInController.Visibility = Visibility.Visible;
            }
            else
            {
                btnInProject.Visibility = Visibility.Visible;
                btnInController.Visibility = Visibility.Visible;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Operation = "";
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Brings the window to the foreground once it has loaded.
            this.Activate();
        }

        private void btnInProject_Click(object sender, RoutedEventArgs e)
        {
            this.Operation = "SAVE";
            this.Close();
        }

        private void btnInController_Click(object sender, RoutedEventArgs e)
        {
            this.Operation = "DOWNLOAD";
            this.Close();
        }
    }
}
