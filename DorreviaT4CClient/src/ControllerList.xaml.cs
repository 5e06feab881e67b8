using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControllerList.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ControllerList : Window
    {
        /// <summary>
        /// Gets or sets name0.
        /// </summary>
        public string[] mName0 { get; set; } = new string[0];

        /// <summary>
        /// Gets or sets name1.
        /// </summary>
        public string mName1 { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets Mcomport.
        /// </summary>
        public string mComPort { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets Mselectedindex.
        /// </summary>
        public int mSelectedIndex { get; set; } = -1;

        /// <summary>
        /// Field Name mController - IController interface.
        /// </summary>
        private Dorrevia.Framework.IController mController = null;

        /// <summary>
        /// Initializes a new instance of the ControllerList  class.
        /// </summary>
        /// <param name="Name0">product family.</param>
        /// <param name="Name1">product type.</param>
        /// <param name="PortNumber">Port Number.</param>
        /// <param name="Controller">controller instance.</param>
        public ControllerList(string[] Name0, string[] Name1, string[] PortNumber, Dorrevia.Framework.IController Controller)
        {
            // Name0, Name1 and PortNumber are parallel arrays: the list row at position n shows
            // Name1[n] and PortNumber[n], and the selection handler reads mName0[n] for the same
            // row.
            this.InitializeComponent();
            this.mController = Controller;
            this.mName0 = Name0;
            this.loadControllerList(Name1, PortNumber);
        }

        /// <summary>
        /// this method executes window loaded.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event args.</param>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            this.Activate();
        }

        /// <summary>
        /// this method loads controller list.
        /// </summary>
        /// <param name="Name1">Name1.</param>
        /// <param name="PortNumber">Port Number.</param>
        private void loadControllerList(string[] Name1, string[] PortNumber)
        {
            // i steps through PortNumber in line with Name1, so PortNumber must hold at least as
            // many entries as Name1.
            int i = 0;
            foreach (string name1 in Name1)
            {
                this.lsbControllerList.Items.Add("Model: " + name1 + ", Connected Port: " + PortNumber[i++].ToString());
            }
        }

        /// <summary>
        /// this method executes the button click.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event arguments.</param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// this method executes listbox selection changed.
        /// </summary>
        /// <param name="sender">reference object.</param>
        /// <param name="e">event args.</param>
        private void lsbControllerList_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            int returnValue;
            int seletectedIndex = this.lsbControllerList.SelectedIndex;
            if (seletectedIndex < 0)
            {
                return;
            }

            string strProductsupport = string.Empty;
            // The window closes only when the controller returns 1 and a non-empty PRODUCTSUPPORT
            // value for the chosen family. Otherwise the window stays open and mSelectedIndex
            // keeps its previous value.
            returnValue = this.mController.GetProductFeatures(this.mName0[seletectedIndex].ToString(), "GROUP", "PRODUCTSUPPORT", "VALUE", out strProductsupport);
            if (returnValue == 1 && !string.IsNullOrEmpty(strProductsupport))
            {
                // Closing with the X button leaves mSelectedIndex at -1, which tells the caller
                // that no controller was chosen.
                this.mSelectedIndex = this.lsbControllerList.SelectedIndex;
                this.Close();
            }
        }
    }
}
