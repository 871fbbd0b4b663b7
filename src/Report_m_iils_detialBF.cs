/*
 * Maintains report_m_iils_detial rows, which are named detail entries (DETIAL_NAME, PLACE) under a
 * REPORT_M_IILS_ID. It also finds candidate check_result values in the v_zj_main_admin_detail
 * view. Writes go through stored procedures that return an output p_flag; "0" means success and
 * anything else sets errString to a fixed message. Insert first skips a name already stored under
 * the same id. The three GetM_Advice lookups filter candidates by ksnameid, by pym or by text in
 * check_result. Unless illsid is -1, they also leave out values already stored as DETIAL_NAME for
 * that id.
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
    public class Report_m_iils_detialBF
    {
        /// <summary>
        /// 췽
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// 캯
        /// </summary>
        public Report_m_iils_detialBF()
        {
            oda = new OracleDataAccess();
        }

        #region 

        /// <summary>
        /// Detial_name must not be null, because it is trimmed before use. The duplicate check
        /// compares the trimmed name, with quotes doubled for the literal, so " A " and "A" count
        /// as the same entry. A match returns silently and leaves errString unchanged.
        /// </summary>
        public void Insert(Report_m_iils_detialBE bean,ref string errString,int workID)
        {
            DataTable dtCheck=new QueryBF().GetTable("select * from REPORT_M_IILS_DETIAL where REPORT_M_IILS_ID="+bean.Report_m_iils_id+" and DETIAL_NAME='"+bean.Detial_name.Trim().Replace("'", "''")+"'");
            if (dtCheck.Rows.Count > 0)
            {
                return;
            }
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                                                                                                                    // The trimmed name is what gets stored, which keeps
                                                                                                                                                    // stored names in the form the duplicate check above
                                                                                                                                                    // compares against.
                                                                                                                                                    qpc.Add("p_detial_name", bean.Detial_name.Trim(), DbType.String);    qpc.Add("p_report_m_iils_id", bean.Report_m_iils_id, DbType.Int32);    qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_report_m_iils_detial", qpc);
            // A null output flag becomes an empty string here and so counts as a failure. In that
            // case errString receives a fixed message rather than a looked-up one.
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = "添加失败！";
            }
        }


        #endregion

        #region 

        /// <summary>
        /// Sends every editable field, including Place. The name goes as given, without trimming
        /// and without the existence check that Insert makes.
        /// </summary>
        public void UpDate(Report_m_iils_detialBE bean,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                                                                                                qpc.Add("p_report_m_iils_detial_id", bean.Report_m_iils_detial_id, DbType.Int32); qpc.Add("p_detial_name", bean.Detial_name, DbType.String); qpc.Add("p_report_m_iils_id", bean.Report_m_iils_id, DbType.Int32); qpc.Add("p_place", bean.Place, DbType.Int32); qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_report_m_iils_detial", qpc);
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
        /// Removes a single detail by Report_m_iils_detial_id. DeleteAllByIll_Id removes every
        /// detail of a parent id instead.
        /// </summary>
        public void Delete(Report_m_iils_detialBE bean,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                qpc.Add("p_report_m_iils_detial_id", bean.Report_m_iils_detial_id, DbType.Int32);     qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_report_m_iils_detial", qpc);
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
            // Returns every detail row, without a filter or an order.
            string sqlStr = @"select  REPORT_M_IILS_DETIAL_ID , DETIAL_NAME , REPORT_M_IILS_ID , PLACE from report_m_iils_detial";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }

        #endregion

        #region ݻȡ
        /// <summary>
        /// ݻȡ
        /// </summary>
        /// <param name="REPORT_M_IILS_ID">REPORT_M_IILS_ID</param>
        /// <returns>ݼ</returns>
        public DataTable GetDateByID(int REPORT_M_IILS_ID)
        {
            // Filters by the parent REPORT_M_IILS_ID, so this returns every detail of that id
            // rather than a single row.
            string sqlStr = @"select  REPORT_M_IILS_DETIAL_ID , DETIAL_NAME , REPORT_M_IILS_ID , PLACE from report_m_iils_detial where REPORT_M_IILS_ID = " + REPORT_M_IILS_ID;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }
		#endregion

        /// <summary>
        /// żĿһĿĿȡɸѡʾĽ
        /// </summary>
        /// <param name="illsid">żĿID</param>
        /// <param name="itemid">ŵİĿID</param>
        /// <returns>ݼ</returns>
        public DataTable GetM_AdviceByIlls_IDAndKsNameId(int illsid,int itemid)
        {
            // An illsid of -1 returns every distinct check_result for the given ksnameid. Any
            // other value also excludes results already stored as DETIAL_NAME under that illsid.
            // Under NOT IN, a single NULL DETIAL_NAME for that id makes every row fail the test,
            // which gives an empty table.
            if (illsid == -1)
            {
                string sqlStr = @"select distinct check_result from v_zj_main_admin_detail where ksnameid=" + itemid+" order by check_result";
                QueryParameterCollection qpc = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                // No parameters are ever added, so the overload without parameters runs and the
                // connection is closed afterwards.
                if (qpc.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, sqlStr, qpc);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
                }
                oda.Close();
                return ds.Tables[0];
            }
            else
            {
                string sqlStr = @"select distinct check_result from v_zj_main_admin_detail where ksnameid= " + itemid + " and check_result not in(select DETIAL_NAME from report_m_iils_detial where REPORT_M_IILS_ID=" + illsid + ")  order by check_result";
                QueryParameterCollection qpc = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                if (qpc.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, sqlStr, qpc);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
                }
                oda.Close();
                return ds.Tables[0];
            }
        }

        ///  <summary>
        ///  żĿԴƴmҩ
        /// </summary>
        /// <param name="illsid">żĿID</param>
        /// <param name="pym">ƴm</param>
        /// <returns>ݼ</returns>
        public DataTable GetM_AdviceByIlls_IDAndPym(int illsid,string pym)
        {
            // pym is trimmed, its quotes are doubled and it is wrapped in % signs, so "ab" becomes
            // like '%ab%' and matches anywhere in the column. An empty or all-space pym matches
            // every row with a non-null pym, and a null pym throws.
            if (illsid == -1)
            {
                return new QueryBF().GetTable("select distinct check_result from v_zj_main_admin_detail where pym like '%" + pym.Trim().Replace("'", "''") + "%'  order by check_result");
            }
            return new QueryBF().GetTable("select distinct check_result from v_zj_main_admin_detail where pym like '%" + pym.Trim().Replace("'", "''") + "%' and check_result not in(select DETIAL_NAME from report_m_iils_detial where REPORT_M_IILS_ID=" + illsid + ") order by check_result");

        }

        ///  <summary>
        ///  żĿԴμģϢ
        /// </summary>
        /// <param name="illsid">żĿID</param>
        /// <param name="mc">ģϢ</param>
        /// <returns>ݼ</returns>
        public DataTable GetM_AdviceByIlls_IDAndMc(int illsid, string mc)
        {
            // Follows the same pattern as the pym search, but matches the text inside check_result
            // itself. The -1 rule and the NOT IN rule are the same as in the other lookups.
            if (illsid == -1)
            {
                return new QueryBF().GetTable("select distinct check_result from v_zj_main_admin_detail where check_result like '%" + mc.Trim().Replace("'", "''") + "%'  order by check_result");
            }
            return new QueryBF().GetTable("select distinct check_result from v_zj_main_admin_detail where check_result like '%" + mc.Trim().Replace("'", "''") + "%' and check_result not in(select DETIAL_NAME from report_m_iils_detial where REPORT_M_IILS_ID=" + illsid + ") order by check_result");
        }

        /// <summary>
        /// żĿͶ
        /// </summary>
        /// <param name="ill_Id">żĿID</param>
        /// <returns>ַ </returns>
        public string DeleteAllByIll_Id(int ill_Id)
        {
            // Returns an empty string on success, or the exception message if the delete fails,
            // instead of throwing. The connection is opened only if it is closed, and it is closed
            // in finally.
            string errorMessage = string.Empty;
            string sqlStr = @" delete from report_m_iils_detial where REPORT_M_IILS_ID = " + ill_Id;
            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                oda.ExecuteNonQuery(sqlStr);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return errorMessage;
        }
    }
}
