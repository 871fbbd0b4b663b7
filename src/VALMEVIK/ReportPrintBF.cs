/*
 * Handles report-printing data in Oracle. One method runs a stored procedure to set a
 * registration's print state and turns its output flag into true or false. The other reads every
 * report type.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;
using CommonHelper;

namespace CheckUpBF.VALMEVIK
{
    public class ReportPrintBF
    {
        private OracleDataAccess oda;

        private ErrorBF errBF;

        public ReportPrintBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
        }
      
        /// <summary>
        /// 更新打印状态
        /// </summary>
        public bool UpdateUser_PrintState(int regId, int printState_Id, int workID)
        {
            string flag = "0";

            QueryParameterCollection param = new QueryParameterCollection();

            param.Add("p_reg_id", regId, DbType.Int32);
            param.Add("p_print_state_id", printState_Id, DbType.Int32);

            param.Add("p_flag", flag, DbType.String);
            // p_flag is an output parameter of up to 100 characters; the procedure returns "0" on
            // success.
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_regist_printState", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            // Any other flag is treated as an error code and handed to ErrorBF together with the
            // worker ID, and the method returns false.
            if (flag != "0")
            {
                string strErrName = "报表打印状态";
                errBF.GetErrStrByCode(flag.ToString(), ref strErrName,workID);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取所有报告类型的DataTable
        /// </summary>
        public DataTable GetPrint_StateTb(int index)
        {
            string sqlCondition = "select  REPORT_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , REPORT_TYPE_NAME , FATHER , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME from bb_rpt_type_lst";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlCondition);
            // Returns the first table of the result, with one row per report type and the listed
            // columns.
            return ds.Tables[0];
        }


    }
}
