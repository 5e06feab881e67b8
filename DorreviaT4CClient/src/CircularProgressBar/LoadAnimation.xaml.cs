using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Dorrevia.T4CClient.CircularProgressBar
{
    /// <summary>
    /// Interaction logic for LoadAnimation.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class LoadAnimation : UserControl
    {
        /// <summary>
        /// initializes a new instance of the <see cref="LoadAnimation"/> class.
        /// </summary>
        public LoadAnimation()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Set this before the control loads.
        /// </summary>
        public string Title { get; set; }
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Title is copied only on Loaded, so changes made after loading never reach the
            // caption.
            txtTitle.Text = this.Title;
        }

    }
}
