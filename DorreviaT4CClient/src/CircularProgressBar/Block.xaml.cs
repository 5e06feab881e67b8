/*
 * Code-behind for a XAML user control; constructing it loads its markup and nothing more.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorrevia.T4CClient.CircularProgressBar
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class Block : UserControl
    {
        public Block()
        {
            this.InitializeComponent();
        }
    }
}
