/*
 * Copies DataSet or DataTable contents into new Excel workbooks through Excel automation, writing
 * one cell at a time. Each method starts its own Excel application, fills worksheets through
 * 1-based Cells indexes and hides the application. It then saves a copy, closes the workbook,
 * calls Quit, and passes the application to PublicMethod.Kill. DataTableToExcel can also merge
 * column spans on sheet rows 2 and 3, as listed in two flag tables. DataTableToExcelnew spreads a
 * wide table over several sheets of 255 columns each.
 */
using System;
using System.Reflection;
using System.Data;


namespace CheckUpBF
{
    public class ExportExcel
    {

        /// <summary>
        /// Writes one sheet per table, with column names in row 1 and data from row 2, and renames
        /// each sheet after its table; for example, three tables fill Sheet1 to Sheet3.
        /// </summary>
        public  void DataSetToExcel(System.Data.DataSet ds)
        {
            Excel.Application excelApp;
            Excel._Workbook workbookData;
            Excel._Worksheet worksheetData;
            object objTempSheet = System.Reflection.Missing.Value;
            excelApp = new Excel.ApplicationClass();
            // This must be set before Workbooks.Add, because the default sheets "Sheet1" to
            // "SheetN" looked up below only exist in workbooks created after it.
            excelApp.SheetsInNewWorkbook = ds.Tables.Count;
            workbookData = excelApp.Workbooks.Add(objTempSheet);
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                worksheetData = (Excel._Worksheet)workbookData.Worksheets["Sheet" + (i + 1).ToString()];
                worksheetData.Activate();
                worksheetData.Name = ds.Tables[i].TableName;
                // j is the sheet row: it starts on the header row and is incremented before each
                // data row, so the first data row lands on row 2.
                int j = 1;
                int k = 0;
                foreach (DataColumn dcCol in ds.Tables[i].Columns)
                {
                    k++;
                    excelApp.Cells[1, k] = dcCol.ColumnName;

                }
                foreach (DataRow drRow in ds.Tables[i].Rows)
                {

                    j++;
                    k = 0;
                    foreach (DataColumn dcCol in ds.Tables[i].Columns)
                    {
                        k++;
                        excelApp.Cells[j, k] = drRow[dcCol.ColumnName].ToString();

                    }


                }

            }
            excelApp.Visible = false;

            workbookData.SaveCopyAs("F:\\a.xls");

            ds = null;
            // Missing.Value is passed for the file name and routing arguments, because the copy
            // has already been written by SaveCopyAs.
            workbookData.Close(true, objTempSheet, objTempSheet);
            excelApp.Quit();
            PublicMethod.Kill(excelApp);
        }

        /// <summary>
        /// 导出Excel  方法一
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="flagTable">这里传一个动态列数存储的DataTable，例如：col_i=1,col_j=4,表示第二行的第1列到第4列合并</param>
        public void DataTableToExcel(System.Data.DataTable dt, string fileName, System.Data.DataTable flagTable, System.Data.DataTable flagTable2)
        {
            Excel.Application excelApp;
            Excel._Workbook workbookData;
            Excel._Worksheet worksheetData;
            object objTempSheet = System.Reflection.Missing.Value;

            excelApp = new Excel.ApplicationClass();
            excelApp.SheetsInNewWorkbook = 1;
            workbookData = excelApp.Workbooks.Add(objTempSheet);
            worksheetData = (Excel._Worksheet)workbookData.Worksheets["Sheet1"];
            worksheetData.Activate();
            int j = 1;
            int k = 0;
            // No header is written here: j is incremented before each row, so dt's first row goes
            // to sheet row 2 and row 1 stays empty; for example, 2 rows by 3 columns fill A2:C3.
            foreach (DataRow drRow in dt.Rows)
            {

                j++;
                k = 0;
                foreach (DataColumn dcCol in dt.Columns)
                {
                    k++;
                    excelApp.Cells[j, k] = drRow[dcCol.ColumnName].ToString();
                }
            }
            excelApp.Visible = false;
            //设置为最适合列宽
            worksheetData.Cells.EntireColumn.AutoFit();
            worksheetData.Columns.EntireColumn.AutoFit();
            // Each flagTable row gives a first and last column (columns 0 and 1) to merge on sheet
            // row 2, and flagTable2 does the same on row 3; for example, the row (1, 4) merges
            // A2:D2.
            for (int j1 = 0; j1 < flagTable.Rows.Count; j1++)
            {
                int col_i = Convert.ToInt32(flagTable.Rows[j1][0]);
                int col_j = Convert.ToInt32(flagTable.Rows[j1][1]);
                Excel.Range range = worksheetData.get_Range(excelApp.Cells[2, col_i], excelApp.Cells[2, col_j]);
                // Merging several filled cells makes Excel warn that only the upper-left value is
                // kept, so alerts are switched off around each merge.
                excelApp.Application.DisplayAlerts = false;
                range.MergeCells = true;
                excelApp.Application.DisplayAlerts = true;
            }

            for (int j1 = 0; j1 < flagTable2.Rows.Count; j1++)
            {
                int col_i = Convert.ToInt32(flagTable2.Rows[j1][0]);
                int col_j = Convert.ToInt32(flagTable2.Rows[j1][1]);
                Excel.Range range = worksheetData.get_Range(excelApp.Cells[3, col_i], excelApp.Cells[3, col_j]);
                excelApp.Application.DisplayAlerts = false;
                range.MergeCells = true;
                excelApp.Application.DisplayAlerts = true;
            }
            

            // Alerts stay off through saving and closing so that no prompt stops the automated
            // run.
            excelApp.DisplayAlerts = false;

            workbookData.SaveCopyAs(fileName);

            dt = null;
            workbookData.Close(true, objTempSheet, objTempSheet);
            excelApp.Quit();
            PublicMethod.Kill(excelApp);
        }
        /// <summary>
        /// 导出Excel  方法二 超过256列时，自动生成新的工作表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="flagTable">这里传一个动态列数存储的DataTable，例如：col_i=1,col_j=4,表示第二行的第1列到第4列合并</param>
        public void DataTableToExcelnew(System.Data.DataTable dt, string fileName, System.Data.DataTable flagTable, System.Data.DataTable flagTable2)
        {
            Excel.Application excelApp;
            Excel._Workbook workbookData;
            Excel._Worksheet worksheetData;
            object objTempSheet = System.Reflection.Missing.Value;

            excelApp = new Excel.ApplicationClass();
            // Ten sheets are created up front, and each sheet takes 255 of dt's columns, so this
            // holds tables of up to 2550 columns.
            excelApp.SheetsInNewWorkbook = 10;//创建工作簿
            workbookData = excelApp.Workbooks.Add(objTempSheet);//获取模板页
            worksheetData = (Excel._Worksheet)workbookData.Worksheets["Sheet1"];
            worksheetData.Activate();
            int i = 1;//sheet的序号
            string sheetname;//sheet的名称
            int k = 0;
            // Column j goes to sheet 1 + j/255 at column j%255 + 1, with rows starting at row 1
            // and no header; for example, j = 300 lands on the second sheet in column 46.
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                if (j % 255 == 0 && j != 0)//生成新的工作簿
                {
                    i++;
                    sheetname = "sheet" + i;
                    //给Excel中的Sheet页赋值
                    worksheetData = (Excel._Worksheet)workbookData.Worksheets[sheetname];
                    //激活读取的Sheet页
                    worksheetData.Activate();
                }
                k = j % 255;
                for (int j1 = 0; j1 < dt.Rows.Count; j1++)
                {
                    // excelApp.Cells always refers to the active sheet, which is why each newly
                    // selected sheet has to be activated before it is written to.
                    excelApp.Cells[j1 + 1, k + 1] = dt.Rows[j1][j].ToString();

                }
            }
            excelApp.Visible = false;
            //设置为最适合列宽
            worksheetData.Cells.EntireColumn.AutoFit();
            // Only worksheetData, the last sheet that received columns, is autofitted; earlier
            // sheets keep their default widths.
            worksheetData.Columns.EntireColumn.AutoFit();

            //设置禁止弹出保存和覆盖的询问提示框   
            excelApp.DisplayAlerts = false;

            //保存工作表   

            workbookData.SaveCopyAs(fileName);
            dt = null;
            //关闭工作表
            workbookData.Close(true, objTempSheet, objTempSheet);
            //结束Excel进程，避免占用内存
            excelApp.Quit();
            PublicMethod.Kill(excelApp);
        }

   }
}
