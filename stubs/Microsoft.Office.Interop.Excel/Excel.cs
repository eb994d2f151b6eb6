// Stand-in for Microsoft.Office.Interop.Excel: Excel is a host program that is not on this machine.
// Only the types and members that SelsaTo's Util.ListViewToExcel and Hippo.Data.Excel call; the
// workbook file itself is read and written by NPOI (.xls for xlWorkbookNormal, else .xlsx).
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlVAlign { xlVAlignCenter = -4108, xlVAlignTop = -4160, xlVAlignBottom = -4107 }
    public enum XlFileFormat { xlWorkbookNormal = -4143, xlOpenXMLWorkbook = 51 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlPlatform { xlMacintosh = 1, xlWindows = 2, xlMSDOS = 3 }

    public class Application
    {
        private readonly Workbooks m_workbooks = new Workbooks();
        public Workbooks Workbooks { get { return m_workbooks; } }
        /// <summary>
        /// This stub only stores the value and shows no window, whereas Excel's Visible displays
        /// the application.
        /// </summary>
        public bool Visible { get; set; }

        public void Quit()
        {
            m_workbooks.Close();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        private readonly List<Workbook> m_list = new List<Workbook>();

        /// <summary>
        /// Template is ignored here, and the stub always makes an .xls-format workbook holding one
        /// sheet. Excel builds the new workbook from Template when one is given.
        /// </summary>
        public Workbook Add(object Template)
        {
            Workbook book = new Workbook(new HSSFWorkbook());
            book.Worksheets.Add(null, null, null, null);
            m_list.Add(book);
            return book;
        }

        /// <summary>
        /// Only Filename is used here, so ReadOnly, Password and the other options have no effect,
        /// unlike in Excel.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            using (FileStream stream = File.OpenRead(Filename))
            {
                Workbook book = new Workbook(WorkbookFactory.Create(stream));
                m_list.Add(book);
                return book;
            }
        }

        public void Close()
        {
            m_list.Clear();
        }
    }

    public class Workbook
    {
        internal readonly IWorkbook Book;
        private readonly Sheets m_sheets;

        internal Workbook(IWorkbook book)
        {
            Book = book;
            m_sheets = new Sheets(this);
        }

        public Sheets Worksheets { get { return m_sheets; } }

        /// <summary>
        /// In this stub FileFormat and the other options are ignored. The file is written in the
        /// format the workbook already has, whereas Excel saves in the requested FileFormat.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            using (FileStream stream = File.Create((string)Filename))
            {
                Book.Write(stream);
            }
        }
    }

    public class Sheets
    {
        private readonly Workbook m_book;

        internal Sheets(Workbook book)
        {
            m_book = book;
        }

        /// <summary>Adds a sheet named Sheet1, Sheet2, ... and returns it.</summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            // Before, After, Count and Type are ignored here, and one sheet is always appended at
            // the end. Excel uses them to place and count the new sheets.
            int n = m_book.Book.NumberOfSheets + 1;
            while (m_book.Book.GetSheet("Sheet" + n) != null)
                n++;
            return new Worksheet(m_book.Book.CreateSheet("Sheet" + n));
        }

        /// <summary>A sheet by name, or by its 1-based number.</summary>
        public object this[object Index]
        {
            get
            {
                ISheet sheet = Index is string ? m_book.Book.GetSheet((string)Index) : m_book.Book.GetSheetAt(Convert.ToInt32(Index) - 1);
                if (sheet == null)
                    throw new ArgumentException("No sheet " + Index);
                return new Worksheet(sheet);
            }
        }
    }

    public class Worksheet
    {
        internal readonly ISheet Sheet;

        internal Worksheet(ISheet sheet)
        {
            Sheet = sheet;
        }

        public Range Cells { get { return new Range(Sheet, 0, 0); } }

        public Range get_Range(object Cell1, object Cell2)
        {
            // Cell2 is ignored here, so a call such as get_Range("A1", "C3") gives only A1; Excel
            // returns the whole rectangle.
            CellReference cell = new CellReference((string)Cell1);
            return new Range(Sheet, cell.Row, cell.Col);
        }
    }

    /// <summary>One cell, given by its 0-based row and column; Cells[row, column] is 1-based as in Excel.</summary>
    public class Range
    {
        private readonly ISheet m_sheet;
        private readonly int m_iRow;
        private readonly int m_iCol;

        internal Range(ISheet sheet, int row, int col)
        {
            m_sheet = sheet;
            m_iRow = row;
            m_iCol = col;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(m_sheet, Convert.ToInt32(RowIndex) - 1, Convert.ToInt32(ColumnIndex) - 1); }
            set { new Range(m_sheet, Convert.ToInt32(RowIndex) - 1, Convert.ToInt32(ColumnIndex) - 1).Value2 = value; }
        }

        private ICell GetCell(bool create)
        {
            IRow row = m_sheet.GetRow(m_iRow) ?? (create ? m_sheet.CreateRow(m_iRow) : null);
            if (row == null)
                return null;
            return row.GetCell(m_iCol) ?? (create ? row.CreateCell(m_iCol) : null);
        }

        public object Value2
        {
            get
            {
                ICell cell = GetCell(false);
                if (cell == null)
                    return null;
                CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                switch (type)
                {
                    case CellType.Numeric: return cell.NumericCellValue;
                    case CellType.Boolean: return cell.BooleanCellValue;
                    case CellType.String: return cell.StringCellValue;
                    default: return null;
                }
            }
            set
            {
                ICell cell = GetCell(true);
                if (value == null)
                    cell.SetBlank();
                else if (value is string)
                    cell.SetCellValue((string)value);
                else if (value is bool)
                    cell.SetCellValue((bool)value);
                else
                    cell.SetCellValue(Convert.ToDouble(value));
            }
        }

        public object Text
        {
            get
            {
                ICell cell = GetCell(false);
                return cell == null ? "" : new DataFormatter().FormatCellValue(cell, m_sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator());
            }
        }

        public object ColumnWidth
        {
            get { return m_sheet.GetColumnWidth(m_iCol) / 256.0; }
            set { m_sheet.SetColumnWidth(m_iCol, (int)(Convert.ToDouble(value) * 256)); }
        }

        public object RowHeight
        {
            get { return (double)GetCell(true).Row.HeightInPoints; }
            set { GetCell(true).Row.HeightInPoints = (float)Convert.ToDouble(value); }
        }

        public Font Font { get { return new Font(this); } }

        public object HorizontalAlignment
        {
            // In this stub the property is set-only, and any value other than center or right
            // becomes Left. Excel's HorizontalAlignment can also be read.
            set { SetStyle(s => s.Alignment = (XlHAlign)value == XlHAlign.xlHAlignCenter ? NPOI.SS.UserModel.HorizontalAlignment.Center : (XlHAlign)value == XlHAlign.xlHAlignRight ? NPOI.SS.UserModel.HorizontalAlignment.Right : NPOI.SS.UserModel.HorizontalAlignment.Left); }
        }

        public object VerticalAlignment
        {
            set { SetStyle(s => s.VerticalAlignment = (XlVAlign)value == XlVAlign.xlVAlignCenter ? NPOI.SS.UserModel.VerticalAlignment.Center : (XlVAlign)value == XlVAlign.xlVAlignTop ? NPOI.SS.UserModel.VerticalAlignment.Top : NPOI.SS.UserModel.VerticalAlignment.Bottom); }
        }

        /// <summary>Gives the cell a style of its own (copied from its present one) and changes it.</summary>
        internal void SetStyle(Action<ICellStyle> change)
        {
            ICell cell = GetCell(true);
            ICellStyle style = m_sheet.Workbook.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            change(style);
            cell.CellStyle = style;
        }

        internal void SetFont(Action<IFont> change)
        {
            IWorkbook book = m_sheet.Workbook;
            IFont font = book.CreateFont();
            IFont old = GetCell(true).CellStyle.GetFont(book);
            font.FontName = old.FontName;
            font.FontHeightInPoints = old.FontHeightInPoints;
            font.IsBold = old.IsBold;
            change(font);
            SetStyle(s => s.SetFont(font));
        }
    }

    public class Font
    {
        private readonly Range m_range;

        internal Font(Range range)
        {
            m_range = range;
        }

        public object Size
        {
            set { m_range.SetFont(f => f.FontHeightInPoints = Convert.ToDouble(value)); }
        }

        public object Bold
        {
            set { m_range.SetFont(f => f.IsBold = Convert.ToBoolean(value)); }
        }
    }
}
