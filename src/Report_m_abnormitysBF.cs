/*
 * Maps rows of report_m_abnormitys to and from Oracle. Insert, UpDate and Delete pass a bean's
 * fields to a stored procedure and read back its p_flag output; GetAll, GetAll_State and
 * GetIdAndName return the table as a DataTable with different column sets. Each instance owns one
 * OracleDataAccess, created in the constructor and shared by every method. The write methods open
 * the connection, execute, read the flag and then close. Failure is reported only by setting the
 * caller's errString, which stays untouched when the flag is "0".
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Report_m_abnormitysBF
    {
        #region Data Access

        /// <summary>
        /// Shared by every method of the instance; the write methods open and close it around each
        /// stored procedure call.
        /// </summary>
        private OracleDataAccess oda;

        #endregion

        #region Constructors

        public Report_m_abnormitysBF()
        {
            this.oda = new OracleDataAccess();
        }

        #endregion

        #region Block Common Methods

        /// <summary>
        /// Adds one abnormity row through ins_report_m_abnormitysnew, and no id parameter is sent.
        /// For example, a returned flag of "1" sets the add-failed message, while "0" leaves any
        /// earlier text in errString as it was.
        /// </summary>
        public void Insert(Report_m_abnormitysBE bean, ref string errString, int workID)
        {
            string strFlag = "0";                                  // 传出参数


            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("p_abnormitys_name", bean.Abnormitys_name, DbType.String);
            queryParameters.Add("p_place", bean.Place, DbType.Int32);
            queryParameters.Add("p_pym", bean.Pym, DbType.String);
            queryParameters.Add("p_sicken_rate", bean.Sicken_rate, DbType.Decimal);
            queryParameters.Add("p_abnormitys_type_id", bean.Abnormitys_type_id, DbType.Int32);
            queryParameters.Add("p_memo", bean.Memo, DbType.String);
            queryParameters.Add("p_state", bean.State, DbType.String);

            // The starting "0" only fills the parameter slot; the value read back after the call
            // is the procedure's output.
            queryParameters.Add("p_flag", strFlag, DbType.String);			//(out) - 子程序是否运行成功
            // Marking p_flag as Output lets its value be read from the collection after the call;
            // Size gives the output string a declared length of 100.
            queryParameters["p_flag"].Direction = ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;


            oda.Open();

            int row = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_report_m_abnormitysnew", queryParameters);
          
            // Read after the call and before Close; this text is the only result the method
            // inspects.
            strFlag = queryParameters["p_flag"].Value.ToString();

            oda.Close();

            // Only the exact string "0" counts as success, so an empty flag or "0 " is treated as
            // failure.
            if (strFlag != "0")
            {
                errString = "添加失败！";
            }
        }

        /// <summary>
        /// Sends the same fields as Insert plus Report_m_abnormitys_id first, calling
        /// upd_report_m_abnormitysnew; a flag other than "0" sets the modify-failed message.
        /// </summary>
        public void UpDate(Report_m_abnormitysBE bean, ref string errString, int workID)
        {
            string strFlag = "0";                                  // 传出参数


            QueryParameterCollection queryParameters = new QueryParameterCollection();

            queryParameters.Add("p_report_m_abnormitys_id", bean.Report_m_abnormitys_id, DbType.Int32);
            queryParameters.Add("p_abnormitys_name", bean.Abnormitys_name, DbType.String);
            queryParameters.Add("p_place", bean.Place, DbType.Int32);
            queryParameters.Add("p_pym", bean.Pym, DbType.String);
            queryParameters.Add("p_sicken_rate", bean.Sicken_rate, DbType.Decimal);
            queryParameters.Add("p_abnormitys_type_id", bean.Abnormitys_type_id, DbType.Int32);
            queryParameters.Add("p_memo", bean.Memo, DbType.String);
            queryParameters.Add("p_state", bean.State, DbType.String);

            queryParameters.Add("p_flag", strFlag, DbType.String);			//(out) - 子程序是否运行成功
            queryParameters["p_flag"].Direction = ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;


            oda.Open();

            int row = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_report_m_abnormitysnew", queryParameters);

            strFlag = queryParameters["p_flag"].Value.ToString();

            oda.Close();


            if (strFlag != "0")
            {
                errString = "修改失败！";
            }
        }

        /// <summary>
        /// Deletes by Report_m_abnormitys_id alone, and every other bean field is ignored.
        /// </summary>
        public void Delete(Report_m_abnormitysBE bean, ref string errString, int workID)
        {
            string strFlag = "0";                                  // 传出参数


            QueryParameterCollection queryParameters = new QueryParameterCollection();

            queryParameters.Add("p_report_m_abnormitys_id", bean.Report_m_abnormitys_id, DbType.Int32);

            queryParameters.Add("p_flag", strFlag, DbType.String);			//(out) - 子程序是否运行成功

            queryParameters["p_flag"].Direction = ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;


            oda.Open();

            int row = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_report_m_abnormitys", queryParameters);

            strFlag = queryParameters["p_flag"].Value.ToString();

            oda.Close();

            if (strFlag != "0")
            {
                errString = "删除失败！";
            }
        }

        /// <summary>
        /// Returns every row with no filter or ordering. ABNORMITYS_NAME and MEMO come back under
        /// Chinese aliases, so callers must look up those two columns by the alias names.
        /// </summary>
        public DataTable GetAll()
        {
            string strSQL = "select " +
"  REPORT_M_ABNORMITYS_ID , " +
"  ABNORMITYS_NAME 异常结果查询名称, " +
"  PLACE , " +
"  PYM , " +
"  SICKEN_RATE , " +
"  ABNORMITYS_TYPE_ID , " +
"  MEMO 异常结果防治建议" +

" from report_m_abnormitys";
             

            DataSet ds = new DataSet();
            // The empty DataSet created above is replaced by the one ExecuteDataset returns;
            // Tables[0] holds the query's result.
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }

        /// <summary>
        /// Same as GetAll, with the STATE column added under its own alias.
        /// </summary>
        public DataTable GetAll_State()
        {
            string strSQL = "select " +
"  REPORT_M_ABNORMITYS_ID , " +
"  ABNORMITYS_NAME 异常结果查询名称, " +
"  PLACE , " +
"  PYM , " +
"  SICKEN_RATE , " +
"  ABNORMITYS_TYPE_ID , " +
"  MEMO 异常结果防治建议," +
"state 异常状态" +

" from report_m_abnormitys";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }

        /// <summary>
        /// Returns only the id and name, aliased as yc_id and yc_name, for callers that need just a
        /// key and a label.
        /// </summary>
        public DataTable GetIdAndName()
        {
            string strSQL = "select " +
                                  "  REPORT_M_ABNORMITYS_ID as yc_id, " +
                                  "  ABNORMITYS_NAME yc_name " +

                                    "from report_m_abnormitys";
             
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }
        #endregion
    }
}
