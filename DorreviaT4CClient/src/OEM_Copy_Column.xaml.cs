/*
 * Lets the user pick one of two OEM sets as a copy target and exposes that choice through
 * Operation after the window closes.
 */
using Dorrevia.T4CClient;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for OEM_Copy_Column.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class OEM_Copy_Column : Window
    {
        /// <summary>
        /// Null if the window closes without a button click; an empty string on cancel; otherwise
        /// the chosen set's name.
        /// </summary>
        public string Operation { get; set; } = null;

        public OEM_Copy_Column()
        {
            InitializeComponent();
            lblTitle.Text = "KoolProg";
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Brings the window to the foreground once it has loaded.
            this.Activate();
        }

        private void btnOEMSet1_Click(object sender, RoutedEventArgs e)
        {
            this.Operation = "OEM Set1";
            this.Close();
        }

        private void btnOEMSet2_Click(object sender, RoutedEventArgs e)
        {
            this.Operation = "OEM Set2";
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Operation = "";
            this.Close();
        }

        private void copytooem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return, Down and Up are marked handled during the preview pass, so these keys never
            // reach the controls inside the window.
            if (e.Key == Key.Return || e.Key == Key.Down || e.Key == Key.Up)
                e.Handled = true;
        }
    }
}
