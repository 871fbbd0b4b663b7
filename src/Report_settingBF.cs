/*
 * Maintains report_setting rows, which are title/value pairs grouped by report_setting_type, and
 * assembles them into a report template table. Insert, UpDate and Delete call stored procedures
 * with an output p_flag; "0" means success and any other value sets errString to a fixed message.
 * The readers join report_setting to report_setting_type, so each row carries its
 * setting_type_name. GetReportModeTable looks settings up by type name, and for the cover also by
 * title. The digit helpers turn the cover date into Chinese numerals.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// ۲
    /// </summary>
    public class Report_settingBF
    {
        /// <summary>
        /// 췽
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// 캯
        /// </summary>
        public Report_settingBF()
        {
            oda = new OracleDataAccess();
        }

        #region 

        /// <summary>
        /// errString is assigned only when the flag is not "0", which includes the empty string
        /// produced by a null output. Place is not sent here, unlike in UpDate.
        /// </summary>
        public void Insert(Report_settingBE bean,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                                                                                                                                                                                                                    qpc.Add("p_title", bean.Title, DbType.String);    qpc.Add("p_value", bean.Value, DbType.String);    qpc.Add("p_report_setting_type_id", bean.Report_setting_type_id, DbType.Int32);    qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_report_setting", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = "保存失败！";
            }
        }

        #endregion

        #region 

        /// <summary>
        /// Finds the row by Report_setting_id and replaces its title, value, place and type id.
        /// </summary>
        public void UpDate(Report_settingBE bean,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                                                                                                                                                                                qpc.Add("p_report_setting_id", bean.Report_setting_id, DbType.Int32);    qpc.Add("p_title", bean.Title, DbType.String);    qpc.Add("p_value", bean.Value, DbType.String);    qpc.Add("p_place", bean.Place, DbType.Int32);    qpc.Add("p_report_setting_type_id", bean.Report_setting_type_id, DbType.Int32);    qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_report_setting", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = "修改失败！";
            }
        }

        #endregion

        #region 

        /// <summary>
        /// Removes a single setting by Report_setting_id. Any non-"0" flag sets the fixed
        /// delete-failure message.
        /// </summary>
        public void Delete(Report_settingBE bean,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                qpc.Add("p_report_setting_id", bean.Report_setting_id, DbType.Int32);     qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_report_setting", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = "删除失败！";
            }
        }

        #endregion

        #region 

        /// <summary>
        /// для͵getall
        /// </summary>
        /// <returns>ݼ</returns>
        public DataTable GetAll()
        {
            // The inner join leaves out any setting whose type id has no report_setting_type row.
            string sqlStr = @"select  REPORT_SETTING_ID , TITLE , VALUE , report_setting.PLACE , report_setting.REPORT_SETTING_TYPE_ID ,report_setting_type.setting_type_name from report_setting,report_setting_type where report_setting.report_setting_type_id=report_setting_type.report_setting_type_id";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }

        #endregion

        #region ݻȡ
        /// <summary>
        /// ݻȡ
        /// </summary>
        /// <param name="report_setting_id">REPORT_SETTING_ID</param>
        /// <returns>ݼ</returns>
        public DataTable GetDateByID(int report_setting_id)
        {
            // Uses the same join restricted to one id, so an unknown id returns no rows.
            string sqlStr = @"select  REPORT_SETTING_ID , TITLE , VALUE , report_setting.PLACE , report_setting.REPORT_SETTING_TYPE_ID ,report_setting_type.setting_type_name from report_setting,report_setting_type where report_setting.report_setting_type_id=report_setting_type.report_setting_type_id and report_setting.REPORT_SETTING_ID = " + report_setting_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }
		#endregion

        #region ڲѯ
        /// <summary>
        /// ڲѯ
        /// </summary>
        /// <param name="setting_type_name">Ŀ</param>
        /// <returns>ݼ</returns>
        public DataTable GetDateBysetting_type_name(string setting_type_name)
        {
            // A null type name is treated as empty, and single quotes are doubled, so a'b becomes
            // the literal 'a''b'.
            string sqlStr = "select  REPORT_SETTING_ID , TITLE , VALUE , report_setting.PLACE , report_setting.REPORT_SETTING_TYPE_ID ,report_setting_type.setting_type_name from report_setting,report_setting_type where report_setting.report_setting_type_id=report_setting_type.report_setting_type_id and report_setting_type.setting_type_name = '" + (setting_type_name ?? "").Replace("'", "''") + "'";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }

        /// <summary>
        /// ݲѯ
        /// </summary>
        /// <param name="setting_type_name">Ŀ</param>
        /// <param name="title">title</param>
        /// <returns>ݼ</returns>
        public DataTable GetDateBysetting_type_nameAndTitle(string setting_type_name,string title)
        {
            // Adds an exact title match on top of the type filter. A null in either input becomes
            // an empty string.
            string sqlStr = "select  REPORT_SETTING_ID , TITLE , VALUE , report_setting.PLACE , report_setting.REPORT_SETTING_TYPE_ID ,report_setting_type.setting_type_name from report_setting,report_setting_type where report_setting.report_setting_type_id=report_setting_type.report_setting_type_id and report_setting_type.setting_type_name = '" + (setting_type_name ?? "").Replace("'", "''") + "' and title='"+(title ?? "").Replace("'", "''")+"'";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }

		#endregion

        /// <summary>
        /// õģ屨
        /// </summary>
        public DataTable GetReportModeTable(string group_name, bool isaddfm, bool isaddml, bool isaddfwjg, bool isaddfwln, bool isaddzyyq)
        {
            // Produces a two-column table. Its rows come in the fixed order cover, contents,
            // service organisation, service philosophy, main equipment, and each appears only if
            // its flag is true, so all flags false give an empty table.
            DataTable dt = new DataTable();
            dt.Columns.Add("title", typeof(string));
            dt.Columns.Add("values", typeof(string));


            string fm = "";
            string ml = "";
            string fwjg = "";
            string fwln = "";
            string zyyq = "";
            if (isaddfm)
            {
                // The date comes from QueryBF.GetSysDateLongString and is parsed with
                // Convert.ToDateTime, so that string must parse in the current culture.
                DateTime date = Convert.ToDateTime(new QueryBF().GetSysDateLongString());
                // The cover value has four parts joined by "@#": the year with group_name, the
                // value of title 标题1, the value of title 标题2, and the date in Chinese numerals.
                // Both titles must exist under type 封面, since Rows[0] throws on an empty result.
                // The "value" lookup finds column VALUE because DataRow lookup by name is
                // case-insensitive when no other column differs only by case.
                fm = date.Year.ToString() + " 年 " + group_name + "@#" + GetDateBysetting_type_nameAndTitle("封面","标题1").Rows[0]["value"].ToString() + "@#" + GetDateBysetting_type_nameAndTitle("封面", "标题2").Rows[0]["value"].ToString() + "@#" + dateToUpper(date);
                DataRow dr = dt.NewRow();
                dr["title"] = "封面";
                dr["values"] = fm;
                dt.Rows.Add(dr);
            }
            if (isaddml)
            {
                // Unlike the cover, a missing 目录 setting still adds the row, with an empty value.
                // When several settings match, only the first is used.
                DataTable mlDT= GetDateBysetting_type_name("目录");
                if (mlDT.Rows.Count > 0)
                {
                    ml = mlDT.Rows[0]["VALUE"].ToString();
                }
                DataRow drMl = dt.NewRow();
                drMl["title"] = "目录";
                drMl["values"] = ml;
                dt.Rows.Add(drMl);
            }
            if (isaddfwjg)
            {
                DataTable fwjgDT = GetDateBysetting_type_name("服务机构");
                if (fwjgDT.Rows.Count > 0)
                {
                    fwjg = fwjgDT.Rows[0]["VALUE"].ToString();
                }
                DataRow drFwjg = dt.NewRow();
                drFwjg["title"] = "服务机构";
                drFwjg["values"] = fwjg;
                dt.Rows.Add(drFwjg);
            }
            if (isaddfwln)
            {
                DataTable fwlnDT = GetDateBysetting_type_name("服务理念");
                if (fwlnDT.Rows.Count > 0)
                {
                    fwln = fwlnDT.Rows[0]["VALUE"].ToString();
                }
                DataRow drFwln = dt.NewRow();
                drFwln["title"] = "服务理念";
                drFwln["values"] = fwln;
                dt.Rows.Add(drFwln);
            }
            if (isaddzyyq)
            {
                // Same fallback as the other sections: the first 主要仪器设备 setting's value, or an
                // empty string if there is none.
                DataTable zyyqDT = GetDateBysetting_type_name("主要仪器设备");
                if (zyyqDT.Rows.Count > 0)
                {
                    zyyq = zyyqDT.Rows[0]["VALUE"].ToString();
                }
                DataRow drZyyq = dt.NewRow();
                drZyyq["title"] = "主要仪器设备";
                drZyyq["values"] = zyyq;
                dt.Rows.Add(drZyyq);
            }
            return dt;
        }

        /// <summary>
        /// ݴдд
        /// </summary>
        public string numtoUpper(int num)
        {
            // Maps each decimal digit of num to a Chinese digit in order, without place words, so
            // 305 gives 三零五. The default branch covers 9. A negative num throws, because
            // Convert.ToInt16 cannot parse "-".
            string temp = num.ToString();
            string re = "";
            int tem;
            for (int i = 0; i < temp.Length; i++)
            {
                tem = Convert.ToInt16(temp[i].ToString());
                switch (tem)
                {
                    case 0:
                        re += "零";
                        break;
                    case 1:
                        re += "一";
                        break;
                    case 2:
                        re += "二";
                        break;
                    case 3:
                        re += "三";
                        break;
                    case 4:
                        re += "四";
                        break;
                    case 5:
                        re += "五";
                        break;
                    case 6:
                        re += "六";
                        break;
                    case 7:
                        re += "七";
                        break;
                    case 8:
                        re += "八";
                        break;
                    default:
                        re += "九";
                        break;
                }
            }
            return re;
        }

        public string monthtoUpper(int month)
        {
            // Gives counting forms for 0 to 19: below 10 a single digit, 10 as 十, and 11 to 19 as
            // 十 plus the units digit, so 12 gives 十二. A value of 20 or more would give 十 followed
            // by numtoUpper(value - 10), such as 十一五 for 25, which is why daytoUpper handles those
            // values itself.
            if(month<10)
            {
                return numtoUpper(month);
            }
            if (month == 10)
            {
                return "十";
            }
            else
            {
                return "十" + numtoUpper(month - 10);
            }
        }

        public string daytoUpper(int day)
        {
            // Days 1 to 19 reuse monthtoUpper. From 20 up, the tens digit is followed by 十 and,
            // unless the units digit is 0, by the units digit, so 20 gives 二十 and 31 gives 三十一.
            // Indexing temp[1] relies on day having two digits, which holds for every day from 20
            // to 31.
            if (day < 20)
            {
                return monthtoUpper(day);
            }
            else
            {
                string temp=day.ToString();
                if (temp[1] == '0')
                {
                    return numtoUpper(Convert.ToInt16(temp[0].ToString()))+"十";
                }
                else
                {
                    return numtoUpper(Convert.ToInt16(temp[0].ToString()))+"十"+numtoUpper(Convert.ToInt16(temp[1].ToString()));
                }
            }
        }

        public string dateToUpper(DateTime date)
        {
            int year = date.Year;
            int month = date.Month;
            int day = date.Day;

            // The year is read digit by digit, while month and day use the counting forms, so
            // month 12 and day 25 give 十二月二十五日 after the year.
            return numtoUpper(year) + "年" + monthtoUpper(month) + "月" + daytoUpper(day) + "日";
        }
    }
}
