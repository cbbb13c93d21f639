// Stand-in for DevExpress.Xpf.Spreadsheet and DevExpress.Spreadsheet (no registry serves DevExpress): the
// document is a ClosedXML workbook, so Save As writes a real .xlsx file. The control does not draw the cells.
using System.Windows.Controls;
using System.Windows.Input;
using ClosedXML.Excel;
using DevExpress.Spreadsheet;

namespace DevExpress.Spreadsheet
{
    public enum SpreadsheetHorizontalAlignment { General, Left, Center }

    public class Workbook
    {
        internal readonly XLWorkbook Book;

        internal Workbook(XLWorkbook book) { Book = book; }

        public CellRangeCollection Range { get { return new CellRangeCollection(Book.Worksheet(1)); } }
        public WorksheetCollection Worksheets { get { return new WorksheetCollection(Book); } }

        public void SaveDocument(string path) { Book.SaveAs(path); }
    }

    public class WorksheetCollection
    {
        readonly XLWorkbook book;
        internal WorksheetCollection(XLWorkbook book) { this.book = book; }

        /// <summary>Appends a new sheet after the last one.</summary>
        public Worksheet Add() { return new Worksheet(book.AddWorksheet("Sheet" + (book.Worksheets.Count + 1))); }
    }

    public class CellRangeCollection
    {
        readonly IXLWorksheet sheet;
        internal CellRangeCollection(IXLWorksheet sheet) { this.sheet = sheet; }

        /// <summary>An address such as "A1:K1" on the workbook's first worksheet, or on the worksheet it came from.</summary>
        public CellRange this[string address] { get { return new CellRange(sheet.Range(address)); } }
    }

    public class CellRange
    {
        readonly IXLRange range;
        internal CellRange(IXLRange range) { this.range = range; }

        public System.Drawing.Color FillColor { set { range.Style.Fill.BackgroundColor = XLColor.FromColor(value); } }
    }

    public class Worksheet
    {
        readonly IXLWorksheet sheet;
        internal Worksheet(IXLWorksheet sheet) { this.sheet = sheet; Rows = new RowCollection(sheet); }

        public string Name { get { return sheet.Name; } set { sheet.Name = value; } }
        public RowCollection Rows { get; private set; }
        public CellRangeCollection Range { get { return new CellRangeCollection(sheet); } }

        /// <summary>Freezes the rows from the top through the row at the zero-based offset.</summary>
        public void FreezeRows(int rowOffset) { sheet.SheetView.FreezeRows(rowOffset + 1); }
    }

    public class RowCollection
    {
        readonly IXLWorksheet sheet;
        internal RowCollection(IXLWorksheet sheet) { this.sheet = sheet; }

        public Row this[int index] { get { return new Row(sheet.Row(index + 1)); } }
    }

    public class Row
    {
        readonly IXLRow row;
        internal Row(IXLRow row) { this.row = row; }

        public Cell this[int column] { get { return new Cell(row.Cell(column + 1)); } }
    }

    public class Cell
    {
        readonly IXLCell cell;
        internal Cell(IXLCell cell) { this.cell = cell; Alignment = new Alignment(cell); }

        public void SetValue(object value) { cell.Value = XLCellValue.FromObject(value ?? ""); }
        public double ColumnWidthInCharacters { get { return cell.WorksheetColumn().Width; } set { cell.WorksheetColumn().Width = value; } }
        public Alignment Alignment { get; private set; }
    }

    public class Alignment
    {
        readonly IXLCell cell;
        internal Alignment(IXLCell cell) { this.cell = cell; }

        public SpreadsheetHorizontalAlignment Horizontal
        {
            set
            {
                cell.Style.Alignment.Horizontal = value == SpreadsheetHorizontalAlignment.Left ? XLAlignmentHorizontalValues.Left
                    : value == SpreadsheetHorizontalAlignment.Center ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.General;
            }
        }
    }
}

namespace DevExpress.Xpf.Spreadsheet
{
    /// <summary>The ribbon's file commands; the control carries out New, Open and Save As (Ctrl+S).</summary>
    public class SpreadsheetUICommand
    {
        public static RoutedUICommand FileNew { get { return ApplicationCommands.New; } }
        public static RoutedUICommand FileOpen { get { return ApplicationCommands.Open; } }
        public static RoutedUICommand FileSaveAs { get { return ApplicationCommands.SaveAs; } }
        /// <summary>
        /// The control binds no handler for Print or PrintPreview, so in this stub these three
        /// print commands do nothing, unlike DevExpress, whose control prints or previews the
        /// document.
        /// </summary>
        public static RoutedUICommand FileQuickPrint { get { return ApplicationCommands.Print; } }
        public static RoutedUICommand FilePrint { get { return ApplicationCommands.Print; } }
        public static RoutedUICommand FilePrintPreview { get { return ApplicationCommands.PrintPreview; } }
    }

    public class SpreadsheetControl : Control
    {
        const string Filter = "Excel Workbook (*.xlsx)|*.xlsx";

        public SpreadsheetControl()
        {
            Focusable = true;
            CreateNewDocument();
            CommandBindings.Add(new CommandBinding(ApplicationCommands.New, (s, e) => CreateNewDocument()));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, (s, e) =>
            {
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { Filter = Filter };
                if (dialog.ShowDialog() == true) Document = new Workbook(new XLWorkbook(dialog.FileName));
            }));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveAs, (s, e) =>
            {
                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog { Filter = Filter, FileName = ActiveWorksheet.Name };
                if (dialog.ShowDialog() == true) Document.SaveDocument(dialog.FileName);
            }));
            InputBindings.Add(new KeyBinding(ApplicationCommands.SaveAs, Key.S, ModifierKeys.Control));
        }

        public Workbook Document { get; private set; }

        /// <summary>
        /// This stub always returns the workbook's first worksheet, wrapped anew on each call,
        /// unlike the DevExpress control, which returns the worksheet currently active in it.
        /// </summary>
        public Worksheet ActiveWorksheet { get { return new Worksheet(Document.Book.Worksheet(1)); } }

        public void CreateNewDocument()
        {
            XLWorkbook book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            Document = new Workbook(book);
        }
    }
}
