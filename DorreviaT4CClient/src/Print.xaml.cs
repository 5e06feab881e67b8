/*
 * Shows an XPS file in a viewer window and deletes that file when the window closes. Loading opens
 * the file read-only and gives its fixed document sequence to the viewer dv. Closing closes the
 * package found under the document's URI, then deletes the file and unregisters the package.
 * Window_Closed_1 assumes Window_Loaded_1 has already set xpsDoc.
 */
namespace Dorrevia.T4CClient
{
    using System;
    using System.Windows;
    using System.Windows.Xps.Packaging;
    using System.IO;
    using System.IO.Packaging;
    using System.Diagnostics.CodeAnalysis;
    
    

    [ExcludeFromCodeCoverage]
    public partial class Print : Window
    {
        private string szPath;
        XpsDocument xpsDoc = null;
        public Print(string szpath)
        {
            this.szPath = szpath;
            InitializeComponent();
     

        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            this.Activate();
            xpsDoc = new XpsDocument(szPath, FileAccess.Read);
            this.dv.Document = xpsDoc.GetFixedDocumentSequence();
        }

        private void Window_Closed_1(object sender, EventArgs e)
        {
            System.Uri uri = xpsDoc.Uri;
            Package package = PackageStore.GetPackage(uri);

            package.Close();
            // Clearing the attributes first means a read-only flag cannot stop File.Delete.
            File.SetAttributes(szPath, FileAttributes.Normal);
            File.Delete(szPath);
            PackageStore.RemovePackage(uri);
        }
    }
}
