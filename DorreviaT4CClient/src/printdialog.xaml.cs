/*
 * Asks which sheet to print. Each button stores a fixed choice in PrintOn and closes the window,
 * so the caller reads PrintOn after the window has closed. The title text is set in code after
 * InitializeComponent, which replaces anything set in the XAML.
 */
namespace Dorrevia.T4CClient
{
    using System.Windows;
    using System.Windows.Xps.Packaging;
    using System.Windows.Controls;
    using System.Drawing.Imaging;
    using System.IO.Packaging;
    using Microsoft.Win32;
    using System.Printing;
    using System.Drawing.Printing;
    using System.Diagnostics.CodeAnalysis;
    

    [ExcludeFromCodeCoverage]
    public partial class PrintDialog : Window
    {
        /// <summary>
        /// This is null if the window closes without any button being pressed, and an empty string
        /// if the Close button is used. Otherwise it holds the name of the chosen sheet.
        /// </summary>
        public string PrintOn {get;set;} = null;
        public PrintDialog()
        {
            InitializeComponent();
            this.lblTitle.Text = "KoolProg";
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Activate();
        }

        private void btnParamSheet_Click(object sender, RoutedEventArgs e)
        {
            this.PrintOn = "PARAMETER SHEET";
            this.Close();
        }

        private void btnEngrSheet_Click(object sender, RoutedEventArgs e)
        {
            this.PrintOn = "ENGINEER SHEET";
            this.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.PrintOn = "";
            this.Close();
        }

    }
}
