/*
 * Preview window that shows another Image's picture, closes from its button, can be dragged with
 * the left mouse button, and takes focus once loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorrevia.T4CClient
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ImagePreview : Window
    {
        public Image ImageToDisplay { get; set; }

        public ImagePreview()
        {
            InitializeComponent();
        }

		public void SetImage(Image imageToDisplay)
		{
            // Only the Source is shared, so the caller's Image control stays where it is.
            imgWizardPreview.Source = imageToDisplay.Source;
        }

		void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is down, so other buttons are ignored.
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                this.DragMove();
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Activate();
        }
    }
}
