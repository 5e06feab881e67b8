/*
 * Builds a WPF FlowDocument from a PrintDetails and shows it in a FlowDocumentReader that fills
 * the window. The constructor sets the window up once; OpenPrintViewer builds a new document on
 * each call and hands it to the reader, so calling it again replaces the shown report. makeRow
 * builds every table row: the header row in bold, each parameter row in normal weight.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Dorrevia.T4CClient.models;

namespace Dorrevia.T4CClient.Utils
{
    /// <summary>
    /// The print viewer: shows a parameter sheet or comparison report as a document, which the
    /// reader's print button (or Ctrl+P) sends to a printer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PrintForm : Window
    {
        private readonly FlowDocumentReader mReader = new FlowDocumentReader();

        public PrintForm()
        {
            Title = "KoolProg";
            Width = 1000;
            Height = 750;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = mReader;
        }

        /// <summary>
        /// Lays out the report: title, product image (Base64), project lines, then one table row
        /// per parameter under the column titles.
        /// </summary>
        public void OpenPrintViewer(PrintDetails Details, string Base64Image)
        {
            FlowDocument document = new FlowDocument() { FontFamily = new System.Windows.Media.FontFamily("Arial"), FontSize = 11 };
            document.Blocks.Add(new Paragraph(new Run(Details.parameterTitle)) { FontSize = 18, FontWeight = FontWeights.Bold });
            if (!string.IsNullOrEmpty(Base64Image))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad makes EndInit read the whole stream, so the image does not depend on the
                // MemoryStream afterwards. Base64 text that does not decode throws a
                // FormatException out of this method.
                image.StreamSource = new MemoryStream(Convert.FromBase64String(Base64Image));
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                document.Blocks.Add(new BlockUIContainer(new Image() { Source = image, Height = 80, HorizontalAlignment = HorizontalAlignment.Left }));
            }
            string[][] lines =
            {
                new[] { Details.projectNameTitle, Details.m_projectname },
                new[] { Details.dateTitle, Details.m_date },
                new[] { Details.modelTitle, Details.m_controllermodel },
                new[] { Details.codeNoTitle, Details.m_codenumber },
                new[] { Details.descTitle, Details.m_description },
            };
            // Only the title decides whether a line is shown; a null value still prints, as
            // "Title: ", because concatenation treats null as empty.
            foreach (string[] line in lines.Where(line => !string.IsNullOrEmpty(line[0])))
            {
                document.Blocks.Add(new Paragraph(new Run(line[0] + ": " + line[1])) { Margin = new Thickness(0) });
            }

            // The column order here must match the cell order built per parameter below, or values
            // land under the wrong titles.
            string[] titles = { Details.nameTitle, Details.menuCodeTitle, Details.valueTitle, Details.unitTitle, Details.minValueTitle, Details.maxValueTitle, Details.defaultValueTitle };
            Table table = new Table() { CellSpacing = 0, Margin = new Thickness(0, 10, 0, 0) };
            TableRowGroup rows = new TableRowGroup();
            table.RowGroups.Add(rows);
            rows.Rows.Add(makeRow(titles, FontWeights.Bold));
            // An empty parameterList leaves a table holding only the header row.
            foreach (ParameterPrint parameter in Details.parameterList)
            {
                rows.Rows.Add(makeRow(new[] { parameter.Name, parameter.MenuCode, parameter.Value, parameter.Unit, parameter.MinValue, parameter.MaxValue, parameter.DefaultValue }, FontWeights.Normal));
            }
            document.Blocks.Add(table);
            // Setting Document replaces whatever report the reader showed before.
            mReader.Document = document;
        }

        private static TableRow makeRow(string[] cells, FontWeight weight)
        {
            TableRow row = new TableRow();
            foreach (string cell in cells)
            {
                // A null cell becomes empty text, so the row keeps all its columns; thin borders
                // with CellSpacing 0 make the cells read as one grid.
                row.Cells.Add(new TableCell(new Paragraph(new Run(cell ?? string.Empty)) { FontWeight = weight }) { BorderBrush = System.Windows.Media.Brushes.Gray, BorderThickness = new Thickness(0.5), Padding = new Thickness(2) });
            }
            return row;
        }
    }
}
