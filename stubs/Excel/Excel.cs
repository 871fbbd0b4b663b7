// Stand-in for the Excel automation library (namespace Excel, Microsoft.Office.Interop.Excel): Excel
// itself cannot run here. The members the code calls, reading and writing real workbooks through NPOI
// (.xls by HSSF, anything else by XSSF). Sheets and cells count from 1, as in Excel.
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Excel
{
    // Gives Application its Application property (a class may not declare a member of its own name).
    public abstract class ApplicationBase : Microsoft.Office.Interop.Excel.Application
    {
        public Application Application { get { return (Application)this; } }
    }

    // The interop Application (Interop.cs) is its base, so it goes where that name is asked for.
    public class Application : ApplicationBase
    {
        public Application() { Workbooks = new Workbooks(this); SheetsInNewWorkbook = 1; }
        public Workbooks Workbooks { get; private set; }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public void Quit() { }
        // How many sheets (Sheet1 to SheetN) Workbooks.Add gives a new workbook.
        public int SheetsInNewWorkbook { get; set; }
        // The cells of the active sheet (the one last activated).
        public AppCells Cells { get { return new AppCells(ActiveSheet); } }
        internal ISheet ActiveSheet { get; set; }
    }

    public class ApplicationClass : Application { }

    public class AppCells
    {
        private readonly ISheet sheet;
        internal AppCells(ISheet sheet) { this.sheet = sheet; }
        // Row and column as numbers or as text holding a number, as Excel takes them.
        public object this[object row, object column]
        {
            get { return new Range(sheet, System.Convert.ToInt32(row), System.Convert.ToInt32(column), 1, 1); }
            set { new Range(sheet, System.Convert.ToInt32(row), System.Convert.ToInt32(column), 1, 1).Value2 = value; }
        }
    }

    public class Workbooks
    {
        private readonly Application app;
        internal Workbooks(Application app) { this.app = app; }

        public Workbook Add(object template = null)
        {
            var book = new XSSFWorkbook();
            for (int i = 1; i <= app.SheetsInNewWorkbook; i++) book.CreateSheet("Sheet" + i);
            return new Workbook(book, null, app);
        }

        // The interop form with all of Excel's optional arguments; the file is opened as above.
        public Workbook Open(string fileName, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            return Open(fileName);
        }

        public Workbook Open(string fileName)
        {
            using (var fs = File.OpenRead(fileName))
            {
                return new Workbook(WorkbookFactory.Create(fs), fileName, app);
            }
        }
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }
        void SaveCopyAs(string fileName);
        void Close(object saveChanges, object fileName, object routeWorkbook);
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Cells Cells { get; }
        Cells Columns { get; }
        void Activate();
        Range get_Range(object cell1, object cell2);
    }

    public class Workbook : _Workbook
    {
        private readonly IWorkbook book;
        private readonly Application app;
        private string path;

        internal Workbook(IWorkbook book, string path, Application app = null)
        {
            this.book = book;
            this.path = path;
            this.app = app;
            if (book.NumberOfSheets == 0) book.CreateSheet("Sheet1");
            if (app != null) app.ActiveSheet = book.GetSheetAt(0);
        }

        public Sheets Worksheets { get { return new Sheets(book, app); } }

        public void SaveCopyAs(string fileName)
        {
            using (var fs = File.Create(fileName)) book.Write(fs);
        }

        // Saves first when asked to and the workbook has a file (its own or the one given).
        public void Close(object saveChanges, object fileName, object routeWorkbook)
        {
            if (fileName is string f) path = f;
            Close(saveChanges is bool b && b && path != null);
        }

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
        private readonly Application app;
        internal Sheets(IWorkbook book, Application app = null) { this.book = book; this.app = app; }
        public int Count { get { return book.NumberOfSheets; } }

        // By 1-based position or by name.
        public Worksheet this[object index]
        {
            get
            {
                ISheet s = index is string name ? book.GetSheet(name) : book.GetSheetAt(System.Convert.ToInt32(index) - 1);
                return s == null ? null : new Worksheet(s, app);
            }
        }
    }

    public class Worksheet : _Worksheet
    {
        private readonly ISheet sheet;
        private readonly Application app;
        internal Worksheet(ISheet sheet, Application app = null) { this.sheet = sheet; this.app = app; Cells = new Cells(sheet); }
        public string Name
        {
            get { return sheet.SheetName; }
            set { sheet.Workbook.SetSheetName(sheet.Workbook.GetSheetIndex(sheet), value); }
        }
        public Cells Cells { get; private set; }
        public Cells Columns { get { return Cells; } }

        // Application.Cells writes to this sheet from now on.
        public void Activate() { if (app != null) app.ActiveSheet = sheet; }

        // The block from one cell to the other.
        public Range get_Range(object cell1, object cell2)
        {
            Range a = (Range)cell1, b = (Range)cell2;
            return new Range(sheet, a.row, a.column, b.row - a.row + 1, b.column - a.column + 1);
        }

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
        public Cells EntireColumn { get { return this; } }

        // Widens each filled column to its contents.
        public void AutoFit()
        {
            int cols = 0;
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null && row.LastCellNum > cols) cols = row.LastCellNum;
            }
            for (int c = 0; c < cols; c++) sheet.AutoSizeColumn(c);
        }
    }

    public class Range
    {
        private readonly ISheet sheet;
        internal readonly int row, column;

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

        // Setting it true merges the block into one cell.
        public bool MergeCells
        {
            set { if (value) sheet.AddMergedRegion(new CellRangeAddress(row - 1, row + Rows.Count - 2, column - 1, column + Columns.Count - 2)); }
        }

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
