    /*
     * Shows an XPS chart file in docviewer and deletes the file when the window closes. This is
     * like the Print window, but here the file is opened read-write and the viewer gets keyboard
     * focus. Closing runs in a set order: it closes the document, detaches the viewer, closes and
     * unregisters the package under the document's URI, and then deletes the file.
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
        public partial class PrintChart : Window
        {
            private string szPath;
            private XpsDocument xpsDoc = null;
            public PrintChart(string szpath)
            {
                this.InitializeComponent();
                this.szPath = szpath;
                
            }

            private void Window_Loaded_1(object sender, RoutedEventArgs e)
            {
                xpsDoc = new XpsDocument(szPath, FileAccess.ReadWrite);

                docviewer.Document = xpsDoc.GetFixedDocumentSequence();
                docviewer.Focus();
            }

            private void Window_Closed_1(object sender, EventArgs e)
            {
                // The document is closed before the package lookup, but its Uri is still read
                // afterwards to find the package.
                xpsDoc.Close();
                docviewer.Document = null;
                docviewer = null;
                System.Uri uri = xpsDoc.Uri;
                Package package = PackageStore.GetPackage(uri);

                package.Close();
                PackageStore.RemovePackage(uri);
            // The delete comes last, after the document and package are closed, so no open package
            // still refers to the file.
            File.SetAttributes(szPath, FileAttributes.Normal);
                File.Delete(szPath);

                
            }
        }
    }
