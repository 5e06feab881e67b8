// Stand-in for Microsoft.Office.Interop.Word (Office's primary interop assembly, not served
// here). Like the real one it only declares the COM interfaces and enums; Word itself does the
// work. It carries just the members the client's PrintUtils names (its Word header and footer
// helpers for engineering sheets).
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }

    public enum WdParagraphAlignment { wdAlignParagraphRight = 2 }

    public enum WdSeekView { wdSeekCurrentPageFooter = 10 }

    public enum WdFieldType { wdFieldPage = 33, wdFieldNumPages = 26 }

    public interface Document
    {
        Sections Sections { get; }
        Tables Tables { get; }
        Window ActiveWindow { get; }
    }

    public interface Sections : IEnumerable { }

    public interface Section
    {
        HeadersFooters Headers { get; }
    }

    public interface HeadersFooters
    {
        HeaderFooter this[WdHeaderFooterIndex Index] { get; }
    }

    public interface HeaderFooter
    {
        Range Range { get; }
    }

    public interface Range
    {
        string Text { get; set; }
        ParagraphFormat ParagraphFormat { get; }
        void PasteSpecial();
    }

    public interface ParagraphFormat
    {
        WdParagraphAlignment Alignment { get; set; }
        float SpaceAfter { get; set; }
    }

    public interface Tables
    {
        Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior);
    }

    public interface Table
    {
        Cell Cell(int Row, int Column);
    }

    public interface Cell
    {
        Range Range { get; }
    }

    public interface Window
    {
        Pane ActivePane { get; }
        Selection Selection { get; }
    }

    public interface Pane
    {
        View View { get; }
    }

    public interface View
    {
        WdSeekView SeekView { get; set; }
    }

    public interface Selection
    {
        Range Range { get; }
        Fields Fields { get; }
        void TypeText(string Text);
    }

    public interface Fields
    {
        Field Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting);
    }

    public interface Field { }
}
