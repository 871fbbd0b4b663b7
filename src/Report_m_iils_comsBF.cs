/*
 * Inserts, updates and deletes report_m_iils_coms rows, which link a report_m_iils_id to
 * combination ids (com_id), and reads them back with inline SQL. Each write method sends the
 * bean's fields to a stored procedure along with an output parameter, p_flag. A p_flag of "0"
 * means success. Any other value is passed with workID to c_error_get_string_and_ins_log, and that
 * procedure's output replaces the caller's errString. The read methods run text queries through
 * the same oda field and return the first table of the result.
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
    public class Report_m_iils_comsBF
    {
        /// <summary>
        /// 췽
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// 캯
        /// </summary>
        public Report_m_iils_comsBF()
        {
            oda = new OracleDataAccess();
        }

        #region 

        /// <summary>
        /// errString is written only when the procedure reports failure, so callers should check it
        /// afterwards. workID is used only in that failure path. p_flag is read after
        /// ExecuteNonQuery, once the output value has been filled in.
        /// </summary>
        public void Insert(Report_m_iils_comsBE bean,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                                                                                                                                                                                                                    qpc.Add("p_report_m_iils_id", bean.Report_m_iils_id, DbType.Int32);    qpc.Add("p_com_id", bean.Com_id, DbType.Int32);    qpc.Add("p_flag", flag, DbType.String);
            // The provider needs an explicit Size to allocate an output string parameter, so up to
            // 100 characters come back here.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_report_m_iils_coms", qpc);
            // If the procedure leaves p_flag null, DBNull.Value.ToString() gives an empty string.
            // That differs from "0", so it is handled as a failure.
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // The first connection has already been closed, so the error lookup opens it again
                // and runs as a separate call.
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", flag, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                // p_error_String is switched to Output with room for 300 characters. Its returned
                // text overwrites errString once the connection is closed.
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
            }
        }

        #endregion

        #region 

        /// <summary>
        /// Follows the same flow as Insert, but the row is found by Report_m_iils_coms_id and its
        /// report id and com_id are replaced through upd_report_m_iils_coms.
        /// </summary>
        public void UpDate(Report_m_iils_comsBE bean,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                                                                                                                                                                                                                    qpc.Add("p_report_m_iils_coms_id", bean.Report_m_iils_coms_id, DbType.Int32);    qpc.Add("p_report_m_iils_id", bean.Report_m_iils_id, DbType.Int32);    qpc.Add("p_com_id", bean.Com_id, DbType.Int32);    qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_report_m_iils_coms", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", flag, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
            }
        }

        #endregion

        #region 

        /// <summary>
        /// Removes one link row by Report_m_iils_coms_id through del_report_m_iils_coms. Failures
        /// are reported the same way as in Insert.
        /// </summary>
        public void Delete(Report_m_iils_comsBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
                                                qpc.Add("p_report_m_iils_coms_id", bean.Report_m_iils_coms_id, DbType.Int32);     qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_report_m_iils_coms", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", flag, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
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
            // Returns every link row, without a filter or an order.
            string sqlStr = @"select  REPORT_M_IILS_COMS_ID , REPORT_M_IILS_ID , COM_ID from report_m_iils_coms";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }

        #endregion

        #region ݻȡ
        /// <summary>
        /// ݻȡ
        /// </summary>
        /// <param name="report_m_iils_coms_id">REPORT_M_IILS_COMS_ID</param>
        /// <returns>ݼ</returns>
        public DataTable GetDateByID(int report_m_iils_coms_id)
        {
            string sqlStr = @"select  REPORT_M_IILS_COMS_ID , REPORT_M_IILS_ID , COM_ID from report_m_iils_coms where REPORT_M_IILS_COMS_ID = " + report_m_iils_coms_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }
		#endregion

       /// <summary>
       /// Lists combinations from V_TC_COM_ISSHOW that are not yet linked to the given id. It joins
       /// tc_com_type to sort them by place, and aliases the columns to Chinese display headers.
       /// The exclusion subquery joins tc_com, so a linked com_id that has no tc_com row is not
       /// excluded.
       /// </summary>
       public DataTable GetMealComByREPORT_M_IILS_ID(int rEPORT_M_IILS_ID)
       {
           string sqlStr = @"select com_id,com_name 组合名称,V_TC_COM_ISSHOW.COM_TYPE_ID,V_TC_COM_ISSHOW.COM_TYPE_NAME 组合类型  from   V_TC_COM_ISSHOW,tc_com_type where  V_TC_COM_ISSHOW.com_type_id=tc_com_type.com_type_id and com_id not in( select  report_m_iils_coms.COM_ID from report_m_iils_coms,tc_com where report_m_iils_coms.com_id=tc_com.com_id and REPORT_M_IILS_ID = " + rEPORT_M_IILS_ID + ") order by tc_com_type.place";
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
           return ds.Tables[0];
       }
       /// <summary>
       /// Returns the combinations already linked to the given id, with their names from tc_com.
       /// The inner join drops links whose com_id has no tc_com row, so this list and
       /// GetMealComByREPORT_M_IILS_ID can both omit such a combination.
       /// </summary>
       public DataTable GetDateByREPORT_M_IILS_ID(int rEPORT_M_IILS_ID)
       {
           string sqlStr = @"select  tc_com.com_name 组合名称,REPORT_M_IILS_COMS_ID , report_m_iils_coms.COM_ID from report_m_iils_coms,tc_com where report_m_iils_coms.com_id=tc_com.com_id and REPORT_M_IILS_ID = " + rEPORT_M_IILS_ID;
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
           return ds.Tables[0];
       }
    }
}
