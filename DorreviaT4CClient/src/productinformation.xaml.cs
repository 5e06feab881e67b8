/*
 * Shows help for one product: its name, a product image, a description and a wiring diagram. The
 * constructor stores a controller and three names. When the window loads, showinfo passes those
 * same three names to three controller lookups. Images returned as System.Drawing bitmaps are
 * converted to WPF BitmapImage through a BMP stream in memory. The window can be dragged with the
 * left mouse button.
 */
using Dorrevia.Framework;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ProductInformation.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class Productinformation : Window
    {

        private IController mController = null;
        private string mName0;
        private string mName1;
        private string mName2;
        /// <summary>
        /// The names are only stored here, and the lookups happen at load. The three names are
        /// passed unchanged, in the same order, to every controller call.
        /// </summary>
        public Productinformation(IController Controller, string name0, string name1, string name2)
        {
            mController = Controller;
            this.mName0 = name0;
            this.mName1 = name1;
            this.mName2 = name2;

            InitializeComponent();


        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Converts the bitmap by encoding it as BMP in memory and decoding it again. OnLoad makes
        /// the decoding happen at EndInit, so the image stays usable after the using block disposes
        /// the stream.
        /// </summary>
        private BitmapImage BitmapToImageSource(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                // The stream is rewound after Save, so the decoder reads from the start of the BMP
                // data.
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                return bitmapimage;
            }
        }
        
            private void Window_Loaded(object sender, RoutedEventArgs e)
         {
              showinfo();
         }
        private void showinfo()
        {
            string descrptn = string.Empty;
            lblProductName.Content = mName1.ToString();
            // To get the Help image (product image) from application
            System.Drawing.Image img = null;
            mController.GetProductHelpImage(mName0, mName1, mName2, out img);
            // If the controller returns no image, the image control keeps whatever source it
            // already had.
            if (img != null)
            {
                // This cast requires the controller to return a Bitmap. Any other Image subtype
                // would throw InvalidCastException.
                imgProductimage.Source = BitmapToImageSource((Bitmap)img);
            }
            // To get the help data (Description)
            txtproductDescription.Text = string.Empty;
            mController.GetProductHelpDescription(mName0, mName1, mName2, out descrptn);
            // Only a null description gets the placeholder text. An empty string is shown as an
            // empty text box.
            if (descrptn != null)
            {
                txtproductDescription.Text = descrptn;
            }
            else
            {
                txtproductDescription.Text = "Text not available yet.";
            }

            // To get the wire diagram (support image) from application
            System.Drawing.Image wiringimg = null;
            mController.GetProductHelpSupportImage(mName0, mName1, mName2, out wiringimg);
            if (wiringimg != null)
            {
                imgWireDiagram.Source = BitmapToImageSource((Bitmap)wiringimg);
            }

        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called only for the left button, because it must be used while that
            // button is held down.
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                this.DragMove();
        }
    }
}
