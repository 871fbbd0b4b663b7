/*
 * Builds a health-report summary table with one row per examinee barcode. It first composes a
 * sub-select of registration ids, filtered by a date range (on arrange_time or reg_date), optional
 * group ids and a caller-supplied SQL fragment. It then loads the matching checkup rows and groups
 * them by barcode. For each barcode it asks Tj_Report_TJ_ZJ.CreateTjZjTable_TR for the report's
 * item rows and flattens them into a findings text and a numbered advice text. GetEmptySpace
 * supplies the space padding that lines those texts up.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CheckUpBE;
using System.Data;

namespace CheckUpBF
{
    public partial class Illstat
    {
        #region 客户体检概况表

        /// <summary>
        /// 导出体检健康报告模板（郑州二版），主页面
        /// </summary>
        /// <param name="BYY"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="inStr"></param>
        /// <returns></returns>
        public DataTable MainResult2(bool BYY, string startDate, string endDate, string groupIDString, string inStr)
        {
            string regIdSql = string.Empty;
            string str = "";
            // Doubling single quotes lets the date strings sit inside SQL literals, and the added
            // times make the range cover whole days from the start of startDate to the end of
            // endDate.
            string ss = (startDate ?? "").Replace("'", "''") + " 00:00:00";
            string ee = (endDate ?? "").Replace("'", "''") + " 23:59:59";
            // BYY chooses which date column is filtered: arrange_time when true, reg_date
            // otherwise. Either filter is added only when startDate is non-empty, and endDate is
            // used as given.
            if (BYY == true)
            {
                if (startDate != "")
                {
                    string strSTART = " and (arrange_time >= to_date('" + ss + "','yyyy-MM-dd hh24:mi:ss')  and arrange_time <=  to_date('" + ee + "','yyyy-MM-dd hh24:mi:ss'))";
                    str += strSTART;
                }
            }
            else
            {
                if (startDate != "")
                {
                    string strSTART = " and (reg_date >= to_date('" + ss + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + ee + "','yyyy-MM-dd hh24:mi:ss'))";
                    str += strSTART;
                }
            }
            // groupIDString goes verbatim into an IN list, so it must already be a comma-separated
            // list of group ids.
            if (groupIDString != "")
            {
                str = str + "and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }                                     // 单位名称
            // "1=1" lets every optional filter be appended as an "and" clause; inStr is appended
            // last and unchanged, so it must begin with " and" or be empty.
            regIdSql = "select reg_id from V_CLIENT_CHECK_STATE_LW where 1=1";
            regIdSql = regIdSql + str + inStr;

            // The registration query becomes the IN sub-select. Every row carries the name of
            // hospital 1, and ordering by barcode keeps each examinee's rows together.
            string strSql = string.Format(" select  cid,reg_id,（select hospital_name from kh_hospital where hospital_id=1 ） as 体检机构,barcode, ksname, item_name, check_result, advice, reportdate, chushen, zhongshen from V_ZJ_CHECK_MAIN_LW where reg_id in({0}) order by barcode  ", regIdSql);
            DataTable dt = query.GetTable(strSql);

            // Header fields come from the first row of each barcode group. cid and reg_id are read
            // as decimal (Oracle NUMBER), and reportdate as a non-null DateTime.
            var ss1 = from t in dt.AsEnumerable()
                      group t by t.Field<string>("barcode") into g
                      select new
                      {
                          tjjg = g.First().Field<string>("体检机构"),
                          cid = g.First().Field<decimal>("cid"),
                          regId = g.First().Field<decimal>("reg_id"),
                          barcode = g.Key,
                          reportdate = g.First().Field<DateTime>("reportdate"),
                          chushen = g.First().Field<string>("chushen"),
                          zhongshen = g.First().Field<string>("zhongshen"),
                          data = g.CopyToDataTable()
                      };

            // All seven output columns are strings; the report time is stored as the DateTime's
            // string form.
            DataTable dt1 = new DataTable();
            dt1.Columns.Add("体检机构", typeof(string));
            dt1.Columns.Add("体检号", typeof(string));
            dt1.Columns.Add("综述", typeof(string));
            dt1.Columns.Add("结论建议", typeof(string));
            dt1.Columns.Add("报告时间", typeof(string));
            dt1.Columns.Add("主检医生", typeof(string));
            dt1.Columns.Add("审核医生", typeof(string));

            DataRow newRow = null;

            foreach (var item in ss1)
            {
                newRow = dt1.NewRow();
                newRow["体检机构"] = item.tjjg;
                newRow["体检号"] = item.barcode;
                newRow["报告时间"] = item.reportdate;
                newRow["主检医生"] = item.chushen;
                newRow["审核医生"] = item.zhongshen;

                // The ids are narrowed to Int32 for the report builder. Of the returned DataSet,
                // only the "Item" table is used to build the texts.
                DataSet DS = new Tj_Report_TJ_ZJ().CreateTjZjTable_TR(Convert.ToInt32(item.cid), Convert.ToInt32(item.regId));
                DataTable dtKsType = DS.Tables["KsType"];
                DataTable dtItem = DS.Tables["Item"];
                string szstr = string.Empty;
                string jyjystr = string.Empty;
                string lastksTypeIDstr = string.Empty;
                int tspos = 0;
                // Rows with an ItemName feed the findings text (综述); rows with an empty ItemName
                // become numbered entries of the advice text (结论建议).
                for (int i = 0; i < dtItem.Rows.Count; i++)
                {
                    string ksTypeIDstr = dtItem.Rows[i]["KsTypeID"].ToString().Trim();
                    string ItemNameStr = dtItem.Rows[i]["ItemName"].ToString().Trim();
                    string ItemCol1Str = dtItem.Rows[i]["ItemCol1"].ToString().Trim();  // 体检项目名称
                    string ItemCol2Str = dtItem.Rows[i]["ItemCol2"].ToString().Trim();  // 单位
                    string ItemCol3Str = dtItem.Rows[i]["ItemCol3"].ToString().Trim();  // 参考值内容
                    string ItemCol4Str = dtItem.Rows[i]["ItemCol4"].ToString().Trim();  // 检查结果
                    int optLen = ItemNameStr.Length;                                    // 体检项目检查项目长度
                    string strTemp = string.Empty;
                    if (ItemNameStr != string.Empty)
                    {
                        // A row whose KsTypeID differs from the previous row's starts a new
                        // heading block, so the Item rows must be ordered by KsTypeID. A type that
                        // reappears later gets a second heading.
                        if (lastksTypeIDstr == ksTypeIDstr)
                        {
                            if (ItemCol3Str != string.Empty)
                            {
                                // Follow-up lines are indented 20 spaces, and the reference range
                                // is shown only when ItemCol3 is non-empty.
                                strTemp = string.Format("{0}   {1} {2}    参考范围({3})    {4}\r\n", GetEmptySpace(20), ItemCol1Str, ItemCol4Str, ItemCol3Str, ItemCol2Str);
                            }
                            else
                            {
                                strTemp = string.Format("{0}   {1} {2}\r\n", GetEmptySpace(20), ItemCol1Str, ItemCol4Str);
                            }
                        }
                        else
                        {
                            lastksTypeIDstr = ksTypeIDstr;
                            // The padding counts each name character as two columns. For example,
                            // a 4-character name gets 20 - 8 = 12 spaces, and names over 10
                            // characters get none. This heading line always prints the range part,
                            // even when ItemCol3 is empty.
                            strTemp = string.Format("\r\n{0}{1}{2} {3}    参考范围({4})    {5}\r\n", ItemNameStr, GetEmptySpace(20 - optLen * 2), ItemCol1Str, ItemCol4Str, ItemCol3Str, ItemCol2Str);
                        }
                        szstr += strTemp;
                    }
                    else
                    {
                        // tspos numbers advice entries from 1 within each barcode. Each entry is
                        // the number, the ItemCol1 title, the ItemCol3 text, and a blank line.
                        tspos++;
                        jyjystr += string.Format("{0}、{1}\r\n{2}\r\n\r\n",tspos,ItemCol1Str, ItemCol3Str);
                    }
                }
                newRow["综述"] = szstr;
                newRow["结论建议"] = jyjystr;

                dt1.Rows.Add(newRow);
            }
            return dt1;
        }
        /// <summary>
        /// 插入空格
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private string GetEmptySpace(int count)
        {
            // Returns count spaces; zero or a negative count yields an empty string.
            string tempstr = string.Empty;
            for (int i = 0; i < count; i++)
            {
                tempstr += " ";
            }
            return tempstr;
        }
        #endregion

    }
}
