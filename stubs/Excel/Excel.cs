// Stand-in for the Excel automation library (namespace Excel, Microsoft.Office.Interop.Excel): Excel
// itself cannot run here. The members the code calls, reading and writing real workbooks through NPOI
// (.xls by HSSF, anything else by XSSF). Sheets and cells count from 1, as in Excel.
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Excel
{
    public class Application
    {
        public Application() { Workbooks = new Workbooks(); }
        public Workbooks Workbooks { get; private set; }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Add(object template = null) { return new Workbook(new XSSFWorkbook(), null); }

        public Workbook Open(string fileName)
        {
            using (var fs = File.OpenRead(fileName))
            {
                return new Workbook(WorkbookFactory.Create(fs), fileName);
            }
        }
    }

    public class Workbook
    {
        private readonly IWorkbook book;
        private string path;

        internal Workbook(IWorkbook book, string path)
        {
            this.book = book;
            this.path = path;
            if (book.NumberOfSheets == 0) book.CreateSheet("Sheet1");
        }

        public Sheets Worksheets { get { return new Sheets(book); } }

        public void SaveAs(string fileName)
        {
            path = fileName;
            Save();
        }

        public void Save()
        {
            using (var fs = File.Create(path)) book.Write(fs);
        }

        public void Close(bool saveChanges = false)
        {
            if (saveChanges) Save();
            book.Close();
        }
    }

    public class Sheets
    {
        private readonly IWorkbook book;
        internal Sheets(IWorkbook book) { this.book = book; }
        public int Count { get { return book.NumberOfSheets; } }

        // By 1-based position or by name.
        public Worksheet this[object index]
        {
            get
            {
                ISheet s = index is string name ? book.GetSheet(name) : book.GetSheetAt(System.Convert.ToInt32(index) - 1);
                return s == null ? null : new Worksheet(s);
            }
        }
    }

    public class Worksheet
    {
        private readonly ISheet sheet;
        internal Worksheet(ISheet sheet) { this.sheet = sheet; Cells = new Cells(sheet); }
        public string Name { get { return sheet.SheetName; } }
        public Cells Cells { get; private set; }

        // The filled block from A1 to the last row and column that hold anything.
        public Range UsedRange
        {
            get
            {
                int rows = sheet.LastRowNum + 1, cols = 0;
                for (int r = 0; r < rows; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row != null && row.LastCellNum > cols) cols = row.LastCellNum;
                }
                return new Range(sheet, 1, 1, rows, cols);
            }
        }
    }

    public class Cells
    {
        private readonly ISheet sheet;
        internal Cells(ISheet sheet) { this.sheet = sheet; }
        public Range this[int row, int column] { get { return new Range(sheet, row, column, 1, 1); } }
    }

    public class Range
    {
        private readonly ISheet sheet;
        private readonly int row, column;

        internal Range(ISheet sheet, int row, int column, int rows, int columns)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            Rows = new Counted(rows);
            Columns = new Counted(columns);
        }

        public Counted Rows { get; private set; }
        public Counted Columns { get; private set; }

        // A number comes back as double, text as string, an empty cell as null, as Excel gives them.
        public object Value2
        {
            get
            {
                ICell c = sheet.GetRow(row - 1)?.GetCell(column - 1);
                if (c == null) return null;
                CellType t = c.CellType == CellType.Formula ? c.CachedFormulaResultType : c.CellType;
                switch (t)
                {
                    case CellType.Numeric: return c.NumericCellValue;
                    case CellType.Boolean: return c.BooleanCellValue;
                    case CellType.String: return c.StringCellValue == "" ? null : c.StringCellValue;
                    default: return null;
                }
            }
            set
            {
                IRow r = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
                ICell c = r.GetCell(column - 1) ?? r.CreateCell(column - 1);
                if (value == null) c.SetBlank();
                else if (value is string s) c.SetCellValue(s);
                else if (value is bool b) c.SetCellValue(b);
                else if (value is System.DateTime d) c.SetCellValue(d);
                else c.SetCellValue(System.Convert.ToDouble(value));
            }
        }

        public object Value { get { return Value2; } set { Value2 = value; } }
    }

    public class Counted
    {
        internal Counted(int count) { Count = count; }
        public int Count { get; private set; }
    }
}
