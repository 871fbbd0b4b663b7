/*
 * Fills a copy of a sex-specific Excel template with counts of examined people split into seven
 * age bands, then opens it for the user. The counts come from database queries through QueryBF,
 * are narrowed in memory, and are reduced to distinct people before counting. The column layout is
 * fixed: columns 5 to 11 hold totals per age band and columns 14 to 20 hold abnormal results. The
 * rows come from index tables in the database, plus fixed rows for the overall total and for blood
 * lipids.
 */
using System;
using System.Linq;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Office.Interop;
using Common;
using System.Data;
using CommonAccess;
using System.Windows.Forms;
namespace CheckUpBF
{
    /// <summary>
    /// Has no state of its own; each export builds its own Excel instance, query helper and tables
    /// inside outPut2.
    /// </summary>
    public class DorleRioExcel
    {
        /// <summary>
        /// sexID selects the male (1) or female (2) sheet, SavefileName is the target folder, and
        /// inStr is an SQL condition fragment added to every query. inStr must be empty or start
        /// with a conjunction such as " and ...", because it follows "where 1=1" or another
        /// condition directly.
        /// </summary>
        public void outPut2(int sexID, string SavefileName, String inStr)
        {
            Common.Tools TO = new Common.Tools();
            // Appended to several queries so that rows are limited to the requested sex.
            string strSexID = "and sex_id = " + sexID;
            // Any sexID other than 2 falls back to the male template and male output name.
            string fileName = Application.StartupPath + "\\健康体检阳性统计表(男).xls";
            if(sexID == 2)
                fileName = Application.StartupPath + "\\健康体检阳性统计表(女).xls";
            // The date in the name means a second export of the same sex on the same day targets
            // the same file.
            string SavefileName2 = SavefileName + "\\健康体检阳性统计表(男)_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls";
            if (sexID == 2)
                SavefileName2 = SavefileName + "\\健康体检阳性统计表(女)_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls";
            bool tf = true;
            // Overwrite is true, so an earlier same-day export is replaced by a fresh, empty
            // template copy.
            File.Copy(fileName, SavefileName2, tf);

            #region 操作excel
            // Only on the sex 1 run, any Excel process with no main window is ended before a new
            // instance is started.
            if (sexID == 1)
            {
                System.Diagnostics.Process[] myproc = System.Diagnostics.Process.GetProcessesByName("Excel");
                foreach (System.Diagnostics.Process thisproc in myproc)
                {
                    if (thisproc.MainWindowHandle == IntPtr.Zero)
                        thisproc.Kill();
                }

            }

            // Passed to every optional COM parameter of Workbooks.Open that should keep its
            // default.
            object misValue = System.Reflection.Missing.Value;
            Excel.Application excel = new Excel.Application();

            #region 打开模板
            Excel.Workbook xlBook;

            // The copy is opened with ReadOnly false, so the Save at the end writes into
            // SavefileName2 and the template stays untouched.
            xlBook = excel.Application.Workbooks.Open(SavefileName2,
                                                        3,
                                                        false,
                                                        5,
                                                        "",
                                                        misValue,
                                                        true,
                                                        misValue,
                                                        misValue,
                                                        false,
                                                        true,
                                                        misValue,
                                                        false,
                                                        true,
                                                        misValue);
            // All cell writes below go through excel.Cells, which addresses the active sheet of
            // this workbook. In a freshly opened workbook that is normally this first sheet.
            Excel.Worksheet xlSheet = (Excel.Worksheet)xlBook.Worksheets[1];
            #endregion

            // tabIndex maps each template row (rowindex) to the list of company ids (comids) whose
            // people are counted on that row.
            QueryBF QBF = new QueryBF();
            //行索引表
            DataTable tabIndex = QBF.GetTable("select comids,rowindex from xts_rowIndex_comids where sex_id = "+sexID);
            //所有行的单位id
            String comids = TO.GetTabelToString(tabIndex); ;
            // All company lists are merged into one IN clause so the meal rows are fetched in a
            // single query and split per row in memory.
            string strCom = " and com_id in (" + comids + ") ";
            DataTable tableMeal = QBF.GetTable("select * from xts_tj_person_meal where 1=1 " + inStr+strCom+ strSexID);
            // Each index row fills columns 5 to 11 of its own template row with the number of
            // people per age band.
            for (int i = 0; i < tabIndex.Rows.Count; i++)
            {
                string index = tabIndex.Rows[i]["rowindex"].ToString();
                string comid = tabIndex.Rows[i]["comids"].ToString();
                // comid is placed inside "in(...)", so the comids column must hold a
                // comma-separated list, as in "12,15".
                DataTable tableCom = QBF.GetCondisonTable(tableMeal,"com_id in("+comid+")");
                DataView dataView = tableCom.DefaultView;
                // 过滤age重复的人
                DataTable distinctAgeTable = dataView.ToTable(true, new string[] { "reg_id", "reg_age" });
                // The bands are 18–29, 30–39, 40–49, 50–59, 60–69, 70–79 and 80+. Anyone younger
                // than 18 is counted in none of them.
                int countAge1 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=18 and reg_age<=29");
                int countAge2 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=30 and reg_age<=39");
                int countAge3 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=40 and reg_age<=49");
                int countAge4 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=50 and reg_age<=59");
                int countAge5 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=60 and reg_age<=69");
                int countAge6 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=70 and reg_age<=79");
                int countAge7 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=80 ");
                excel.Cells[index, 5] = countAge1;
                excel.Cells[index, 6] = countAge2;
                excel.Cells[index, 7] = countAge3;
                excel.Cells[index, 8] = countAge4;
                excel.Cells[index, 9] = countAge5;
                excel.Cells[index, 10] = countAge6;
                excel.Cells[index, 11] = countAge7;
            }

            // The first five item ids drive the per-item totals. The same list is extended later
            // for the abnormal-result section, so its order and contents are shared.
            ArrayList listItem = new ArrayList();
            listItem.Add(15621);
            listItem.Add(15609);
            listItem.Add(15618);
            listItem.Add(15615);
            listItem.Add(15622);
            string strLi = "and item_id in (15621,15609,15618,15615,15622)";
            // tabSex links item ids to template rows for this sex. It also carries result_state
            // and check_rusult, which the abnormal-result section uses.
            DataTable tabSex = QBF.GetTable("select * from xts_itemid_rowindex where sex_id = " + sexID);
            // Items marked as given up (is_giveup = 1) are excluded from the examined counts,
            // while a null is_giveup is kept.
            DataTable tabTemp = QBF.GetTable("select * from xts_tj_check_item where (is_giveup !=1 or is_giveup is null) "+strLi+inStr);
            // The sex filter is applied in memory here, not in the query above.
            DataTable tableCheckItem = QBF.GetCondisonTable(tabTemp, "sex_id = " + sexID);
            for (int i = 0; i < listItem.Count; i++)
            {
                int item_id = Convert.ToInt32(listItem[i]);
                // A return of -1 means this item has no row for this sex, so it is skipped and
                // nothing is written.
                int index = QBF.GetConditionInt(tabSex, "rowindex", "item_id = " + item_id);
                if (index == -1)
                    continue;

                DataTable tableClass = QBF.GetCondisonTable(tableCheckItem, "item_id = " + item_id);
                DataView dataView = tableClass.DefaultView;
                DataTable distinctAgeTable = dataView.ToTable(true, new string[] { "reg_id", "reg_age" });
                int countAge1 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=18 and reg_age<=29");
                int countAge2 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=30 and reg_age<=39");
                int countAge3 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=40 and reg_age<=49");
                int countAge4 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=50 and reg_age<=59");
                int countAge5 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=60 and reg_age<=69");
                int countAge6 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=70 and reg_age<=79");
                int countAge7 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=80 ");
                excel.Cells[index, 5] = countAge1;
                excel.Cells[index, 6] = countAge2;
                excel.Cells[index, 7] = countAge3;
                excel.Cells[index, 8] = countAge4;
                excel.Cells[index, 9] = countAge5;
                excel.Cells[index, 10] = countAge6;
                excel.Cells[index, 11] = countAge7;
            }

            // Row 11 holds the overall totals. It uses every meal row matching inStr and sex,
            // without the company restriction used for the per-company rows above.
            DataTable tableMealDistinct = QBF.GetTable("select distinct reg_id,reg_age from xts_tj_person_meal where 1=1 " + inStr+ strSexID);
            int countAge11 = QBF.GetCondisonCount(tableMealDistinct, "reg_age>=18 and reg_age<=29");
            int countAge22 = QBF.GetCondisonCount(tableMealDistinct, "reg_age>=30 and reg_age<=39");
            int countAge33 = QBF.GetCondisonCount(tableMealDistinct, "reg_age>=40 and reg_age<=49");
            int countAge44 = QBF.GetCondisonCount(tableMealDistinct, "reg_age>=50 and reg_age<=59");
            int countAge55 = QBF.GetCondisonCount(tableMealDistinct, "reg_age>=60 and reg_age<=69");
            int countAge66 = QBF.GetCondisonCount(tableMealDistinct, "reg_age>=70 and reg_age<=79");
            int countAge77 = QBF.GetCondisonCount(tableMealDistinct, "reg_age>=80 ");
            excel.Cells[11, 5] = countAge11;
            excel.Cells[11, 6] = countAge22;
            excel.Cells[11, 7] = countAge33;
            excel.Cells[11, 8] = countAge44;
            excel.Cells[11, 9] = countAge55;
            excel.Cells[11, 10] = countAge66;
            excel.Cells[11, 11] = countAge77;
            //**********************************************疾病***************************************************
            string sqlIll = "select * from v_xts_ills where sex_id =  " + sexID + inStr ;
            // Each returned row ties a person (reg_id, reg_age) to an illness (ill_id). The
            // template row for that illness is kept in a sex-specific column.
            DataTable tabYcIll = QBF.GetTable(sqlIll);
            DataView dataViewIll = tabYcIll.DefaultView;
            // The column named here picks the template row for the current sex's sheet.
            string newName = "row_index_man";
            if (sexID == 2)
                newName = "row_index_woman";
            // Distinct (ill_id, row) pairs are used. If one ill_id has two different row values,
            // it is processed twice, and each time its full counts are written to that row.
            DataTable distinctIllId = dataViewIll.ToTable(true, new string[] { "ill_id", newName });
            for (int i = 0; i < distinctIllId.Rows.Count; i++)
            {
                int ill_id = Convert.ToInt32(distinctIllId.Rows[i]["ill_id"]);
                // An empty or "0" row index means the illness has no place on this sheet, so it is
                // skipped.
                if (distinctIllId.Rows[i][newName].ToString() == "" || distinctIllId.Rows[i][newName].ToString() == "0")
                    continue;
                int indexIll = Convert.ToInt32(distinctIllId.Rows[i][newName]);
                // Counts for an illness use all of its rows in tabYcIll, whichever row index those
                // rows carry.
                DataTable tableIll = QBF.GetCondisonTable(tabYcIll, "ill_id = " + ill_id);
                DataView dataViewIll2 = tableIll.DefaultView;
                DataTable distinctTableIll = dataViewIll2.ToTable(true, new string[] { "reg_id", "reg_age" });
                int countAgeIll1 = QBF.GetCondisonCount(distinctTableIll, "reg_age>=18 and reg_age<=29");
                int countAgeIll2 = QBF.GetCondisonCount(distinctTableIll, "reg_age>=30 and reg_age<=39");
                int countAgeIll3 = QBF.GetCondisonCount(distinctTableIll, "reg_age>=40 and reg_age<=49");
                int countAgeIll4 = QBF.GetCondisonCount(distinctTableIll, "reg_age>=50 and reg_age<=59");
                int countAgeIll5 = QBF.GetCondisonCount(distinctTableIll, "reg_age>=60 and reg_age<=69");
                int countAgeIll6 = QBF.GetCondisonCount(distinctTableIll, "reg_age>=70 and reg_age<=79");
                int countAgeIll7 = QBF.GetCondisonCount(distinctTableIll, "reg_age>=80 ");
                // Illness counts go to the abnormal columns 14 to 20, with the same age bands as
                // columns 5 to 11.
                excel.Cells[indexIll, 14] = countAgeIll1;
                excel.Cells[indexIll, 15] = countAgeIll2;
                excel.Cells[indexIll, 16] = countAgeIll3;
                excel.Cells[indexIll, 17] = countAgeIll4;
                excel.Cells[indexIll, 18] = countAgeIll5;
                excel.Cells[indexIll, 19] = countAgeIll6;
                excel.Cells[indexIll, 20] = countAgeIll7;
            }

            //***********************************************分标准填充*****************************************
            listItem.Add(15616);
            // Together with the line above, this extends listItem to nine ids, adding the four
            // that the blood-lipid section below queries.
            listItem.Add(15599);
            listItem.Add(15605);
            listItem.Add(15606);
            // check_result_flag_id = 2 keeps only results flagged with that value. These are what
            // columns 14 to 20 count per item and standard.
            string strLi2 = "and item_id in (15621,15609,15618,15615,15622,15616,15599,15605,15606)";
            string sqlOut2 = "select * from xts_tj_check_item where check_result_flag_id = 2" + strLi2 + inStr + strSexID;

            DataTable tableRes = QBF.GetTable(sqlOut2);
            for (int i = 0; i < listItem.Count; i++)
            {
                int item_id = Convert.ToInt32(listItem[i]);
                // One item can map to several template rows, each describing a different result
                // standard.
                DataTable xzTable2 = QBF.GetCondisonTable(tabSex, "item_id =" + item_id);

                if (xzTable2.Rows.Count == 0)
                    continue;
                for (int j = 0; j < xzTable2.Rows.Count; j++)
                {
                    int row_index = Convert.ToInt32(xzTable2.Rows[j]["rowindex"]);
                    string result_state = xzTable2.Rows[j]["result_state"].ToString();
                    string check_rusult = xzTable2.Rows[j]["check_rusult"].ToString();
                    DataTable table = new DataTable();
                    // A non-empty result_state wins. Otherwise the row matches on check_rusult,
                    // including an empty value, which then matches only results whose text is
                    // empty.
                    if (result_state != "")
                    {
                        // The value is quoted into the filter text, so a quote character inside
                        // result_state would break the expression.
                        table = QBF.GetCondisonTable(tableRes, "item_id = " + item_id + " and result_state = '" + result_state + "'");
                    }
                    else
                    {
                        table = QBF.GetCondisonTable(tableRes, "item_id = " + item_id + " and check_rusult = '" + check_rusult + "'");
                    }
                    DataView dataView = table.DefaultView;
                    // As above, a person with several matching results for the same item and
                    // standard counts once per distinct age.
                    DataTable distinctAgeTable = dataView.ToTable(true, new string[] { "reg_id", "reg_age" });
                    int countAge1 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=18 and reg_age<=29");
                    int countAge2 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=30 and reg_age<=39");
                    int countAge3 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=40 and reg_age<=49");
                    int countAge4 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=50 and reg_age<=59");
                    int countAge5 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=60 and reg_age<=69");
                    int countAge6 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=70 and reg_age<=79");
                    int countAge7 = QBF.GetCondisonCount(distinctAgeTable, "reg_age>=80 ");
                    // Each standard row gets its own counts in the abnormal columns. The totals in
                    // columns 5 to 11 for the first five items come from the earlier loop.
                    excel.Cells[row_index , 14] = countAge1;
                    excel.Cells[row_index , 15] = countAge2;
                    excel.Cells[row_index , 16] = countAge3;
                    excel.Cells[row_index , 17] = countAge4;
                    excel.Cells[row_index , 18] = countAge5;
                    excel.Cells[row_index , 19] = countAge6;
                    excel.Cells[row_index , 20] = countAge7;
                }
            }

            //***********************************************血脂(总人数和异常)*********************************

            string sqlxz ="select * from xts_tj_check_item where item_id in(15616,15599,15605,15606) "+inStr+"and sex_id ="+sexID;
            // Every stage of the blood-lipid totals is written to the log file so the figures can
            // be compared against the sheet.
            StaticTool.SaveLog("sqlxz查询血脂全部人数的语句:" + sqlxz, "血脂导出.txt");
            // Given-up items are not excluded here, unlike the per-item totals earlier.
            DataTable xzTable = QBF.GetTable(sqlxz);
            StaticTool.SaveLog("xzTable.Rows.Count:" + xzTable.Rows.Count.ToString(), "血脂导出.txt");

            DataView dataViewItem = xzTable.DefaultView;
            StaticTool.SaveLog("xzdataViewItem.Count:" + dataViewItem.Count.ToString(), "血脂导出.txt");
            // Distinct across all four items, so someone examined on several of them counts once
            // in the combined lipid total.
            DataTable distinctAgeTable1 = dataViewItem.ToTable(true, new string[] { "reg_id", "reg_age" });
            StaticTool.SaveLog("distinctXzTable.Rows.Count(血脂总人数):" + distinctAgeTable1.Rows.Count.ToString(), "血脂导出.txt");

            int ageCount21 = QBF.GetCondisonCount(distinctAgeTable1, "reg_age>=18 and reg_age<=29");
            StaticTool.SaveLog("reg_age>=18 and reg_age<=29:" + ageCount21.ToString(), "血脂导出.txt");

            int ageCount22 = QBF.GetCondisonCount(distinctAgeTable1, "reg_age>=30 and reg_age<=39");
            StaticTool.SaveLog("reg_age>=30 and reg_age<=39:" + ageCount22.ToString(), "血脂导出.txt");

            int ageCount23 = QBF.GetCondisonCount(distinctAgeTable1, "reg_age>=40 and reg_age<=49");
            StaticTool.SaveLog("reg_age>=40 and reg_age<=49:" + ageCount23.ToString(), "血脂导出.txt");

            int ageCount24 = QBF.GetCondisonCount(distinctAgeTable1, "reg_age>=50 and reg_age<=59");
            StaticTool.SaveLog("reg_age>=50 and reg_age<=59:" + ageCount24.ToString(), "血脂导出.txt");

            int ageCount25 = QBF.GetCondisonCount(distinctAgeTable1, "reg_age>=60 and reg_age<=69");
            StaticTool.SaveLog("reg_age>=60 and reg_age<=69:" + ageCount25.ToString(), "血脂导出.txt");

            int ageCount26 = QBF.GetCondisonCount(distinctAgeTable1, "reg_age>=70 and reg_age<=79");
            StaticTool.SaveLog("reg_age>=70 and reg_age<=79:" + ageCount26.ToString(), "血脂导出.txt");

            int ageCount27 = QBF.GetCondisonCount(distinctAgeTable1, "reg_age>=80");
            StaticTool.SaveLog("reg_age>=80:" + ageCount27.ToString(), "血脂导出.txt");

            // The blood-lipid row sits at 52 on the male sheet and 62 on the female one. Any sexID
            // other than 1 uses 62.
            int indexBlood = 62;
            if(sexID == 1)
            {
                indexBlood = 52;
            }
            excel.Cells[indexBlood, 5] = ageCount21;
            excel.Cells[indexBlood, 6] = ageCount22;
            excel.Cells[indexBlood, 7] = ageCount23;
            excel.Cells[indexBlood, 8] = ageCount24;
            excel.Cells[indexBlood, 9] = ageCount25;
            excel.Cells[indexBlood, 10] = ageCount26;
            excel.Cells[indexBlood, 11] = ageCount27;


            // Uses the same four items as the query above, restricted to flag 2. This gives the
            // number of distinct people with at least one abnormal lipid result.
            string sqlyc ="select * from xts_tj_check_item where  check_result_flag_id = 2 and item_id in(15616,15599,15605,15606) " + inStr + "and sex_id =" + sexID;
            StaticTool.SaveLog("sqlxz查询血脂异常人数的语句:" + sqlyc, "血脂导出.txt");
            DataTable yctable = QBF.GetTable(sqlyc);
            StaticTool.SaveLog("xzycTable.Rows.Count:" + yctable.Rows.Count.ToString(), "血脂导出.txt");

            DataView ycdataViewItem = yctable.DefaultView;
            StaticTool.SaveLog("xzycDataViewItem.Count:" + ycdataViewItem.Count.ToString(), "血脂导出.txt");
            DataTable distinctycAgeTable = ycdataViewItem.ToTable(true, new string[] { "reg_id", "reg_age" });
            StaticTool.SaveLog("distinctXzycTable.Rows.Count(血脂异常总人数):" + distinctycAgeTable.Rows.Count.ToString(), "血脂导出.txt");


            int ycageCount21 = QBF.GetCondisonCount(distinctycAgeTable, "reg_age>=18 and reg_age<=29");
            StaticTool.SaveLog("reg_age>=18 and reg_age<=29:" + ycageCount21.ToString(), "血脂导出.txt");

            int ycageCount22 = QBF.GetCondisonCount(distinctycAgeTable, "reg_age>=30 and reg_age<=39");
            StaticTool.SaveLog("reg_age>=30 and reg_age<=39:" + ycageCount22.ToString(), "血脂导出.txt");

            int ycageCount23 = QBF.GetCondisonCount(distinctycAgeTable, "reg_age>=40 and reg_age<=49");
            StaticTool.SaveLog("reg_age>=40 and reg_age<=49:" + ycageCount23.ToString(), "血脂导出.txt");

            int ycageCount24 = QBF.GetCondisonCount(distinctycAgeTable, "reg_age>=50 and reg_age<=59");
            StaticTool.SaveLog("reg_age>=50 and reg_age<=59:" + ycageCount24.ToString(), "血脂导出.txt");

            int ycageCount25 = QBF.GetCondisonCount(distinctycAgeTable, "reg_age>=60 and reg_age<=69");
            StaticTool.SaveLog("reg_age>=60 and reg_age<=69:" + ycageCount25.ToString(), "血脂导出.txt");

            int ycageCount26 = QBF.GetCondisonCount(distinctycAgeTable, "reg_age>=70 and reg_age<=79");
            StaticTool.SaveLog("reg_age>=70 and reg_age<=79:" + ycageCount26.ToString(), "血脂导出.txt");

            int ycageCount27 = QBF.GetCondisonCount(distinctycAgeTable, "reg_age>=80 ");
            StaticTool.SaveLog("reg_age>=80:" + ycageCount27.ToString(), "血脂导出.txt");

            // The abnormal counts go to the same lipid row, in columns 14 to 20 beside the totals.
            excel.Cells[indexBlood, 14] = ycageCount21;
            excel.Cells[indexBlood, 15] = ycageCount22;
            excel.Cells[indexBlood, 16] = ycageCount23;
            excel.Cells[indexBlood, 17] = ycageCount24;
            excel.Cells[indexBlood, 18] = ycageCount25;
            excel.Cells[indexBlood, 19] = ycageCount26;
            excel.Cells[indexBlood, 20] = ycageCount27;


            // Saves into the opened copy. The Excel instance is then shown and left running for
            // the user instead of being closed.
            xlBook.Save();
            excel.Visible = true;
            #endregion
        }
    }
}
