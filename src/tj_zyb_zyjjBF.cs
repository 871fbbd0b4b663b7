/*
 * Maps one table and its view to an Oracle back end through stored procedures and plain SQL.
 * Insert, UpDate and Delete each pass the bean's fields to a stored procedure through the shared
 * oda object and read a string status back from the output parameter p_flag. On any status other
 * than "0", they call a second procedure that turns the code into a message, logs it against
 * workID and returns it through the caller's errString. The three Get methods run SQL text and
 * return the first table of the resulting DataSet.
 */
using CheckUpBE;
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Tj_zyb_zyjjBF
    {
        /// <summary>
        /// Created once in the constructor and reused by every method of this instance; each write
        /// opens and closes it around each procedure call, so no connection stays open between
        /// calls.
        /// </summary>
        OracleDataAccess oda;


        public Tj_zyb_zyjjBF()
        {
             oda = new OracleDataAccess();
        }



        /// <summary>
        /// Sends the bean's fields as named procedure parameters. No row id is passed here, so any
        /// new key has to come from the procedure itself.
        /// </summary>
        public void Insert(Tj_zyb_zyjjBE bean, ref string errString, int workID)//添加
        {

            string code = "0";//过程中输出错误编码

            QueryParameterCollection ps = new QueryParameterCollection();
            ps.Add("p_tj_zyb_whys_id", bean.Tj_zyb_whys_id, DbType.Int32);
            ps.Add("p_zyjj_name", bean.Zyjj_name, DbType.String);
            ps.Add("p_place", bean.Place, DbType.Int32);
            ps.Add("p_memo", bean.Memo, DbType.String);
            ps.Add("p_is_show", bean.Is_show, DbType.Int32);



            // The "0" start value is only a placeholder. Direction Output with Size 100 makes room
            // for the status string the procedure writes back.
            ps.Add("p_flag", code, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_zyb_zyjj", ps);

            // Read only after ExecuteNonQuery returns, since output values are filled by the call.
            // The row count in result is not used, so success is judged from this code alone.
            code = ps["p_flag"].Value.ToString();

            oda.Close();

            // Example: a flag of "0" skips this block and errString keeps whatever value the
            // caller passed in; any other text triggers the message lookup below.
            if (code != "0")
            {
                QueryParameterCollection psErr = new QueryParameterCollection();
                psErr.Add("p_error_code", code, DbType.String);
                // errString goes in as the start value, but the parameter is Output, so the
                // procedure's text replaces it; Size 300 caps how much of that text comes back.
                psErr.Add("p_error_String", errString, DbType.String);
                psErr.Add("p_worker_id", workID, DbType.Int32);
                psErr["p_error_String"].Direction = ParameterDirection.Output;
                psErr["p_error_String"].Size = 300;
                // A new Open is needed here because oda was already closed after the first
                // procedure call.
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", psErr);
                oda.Close();
                errString = psErr["p_error_String"].Value.ToString();

            }


        }


        /// <summary>
        /// Same flow as Insert, with the row key p_tj_zyb_zyjj_id added first so the procedure
        /// knows which row to change.
        /// </summary>
        public void UpDate(Tj_zyb_zyjjBE bean, ref string errString, int workID)//修改
        {

            string code = "0";//过程中输出错误编码

            QueryParameterCollection ps = new QueryParameterCollection();
            ps.Add("p_tj_zyb_zyjj_id", bean.Tj_zyb_zyjj_id, DbType.Int32);
            ps.Add("p_tj_zyb_whys_id", bean.Tj_zyb_whys_id, DbType.Int32);
            ps.Add("p_zyjj_name", bean.Zyjj_name, DbType.String);
            ps.Add("p_place", bean.Place, DbType.Int32);
            ps.Add("p_memo", bean.Memo, DbType.String);
            ps.Add("p_is_show", bean.Is_show, DbType.Int32);



            ps.Add("p_flag", code, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_zyb_zyjj", ps);

            code = ps["p_flag"].Value.ToString();

            oda.Close();

            if (code != "0")
            {
                QueryParameterCollection psErr = new QueryParameterCollection();
                psErr.Add("p_error_code", code, DbType.String);
                psErr.Add("p_error_String", errString, DbType.String);
                psErr.Add("p_worker_id", workID, DbType.Int32);
                psErr["p_error_String"].Direction = ParameterDirection.Output;
                psErr["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", psErr);
                oda.Close();
                errString = psErr["p_error_String"].Value.ToString();

            }


        }//end


        /// <summary>
        /// Only the key is taken from the bean; its other fields are ignored.
        /// </summary>
        public void Delete(Tj_zyb_zyjjBE bean, ref string errString, int workID)//删除
        {

            string code = "0";//过程中输出错误编码

            QueryParameterCollection ps = new QueryParameterCollection();
            ps.Add("p_tj_zyb_zyjj_id", bean.Tj_zyb_zyjj_id, DbType.Int32);
            


            ps.Add("p_flag", code, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_zyb_zyjj", ps);

            code = ps["p_flag"].Value.ToString();

            oda.Close();

            if (code != "0")
            {
                QueryParameterCollection psErr = new QueryParameterCollection();
                psErr.Add("p_error_code", code, DbType.String);
                psErr.Add("p_error_String", errString, DbType.String);
                psErr.Add("p_worker_id", workID, DbType.Int32);
                psErr["p_error_String"].Direction = ParameterDirection.Output;
                psErr["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", psErr);
                oda.Close();
                errString = psErr["p_error_String"].Value.ToString();

            }


        }//End


        /// <summary>
        /// Reads from the view rather than the table, so the returned columns follow the view's
        /// definition.
        /// </summary>
        public DataTable GetAll()       //返回全部
        {
            string sqlCmd = @"select  * from v_tj_zyb_zyjj";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlCmd);
            return ds.Tables[0];
        }

        /// <summary>
        /// Queries the table itself and returns its six listed columns; because the id is an int,
        /// only a number is joined into the WHERE text.
        /// </summary>
        public DataTable GetDateByID(int tj_zyb_zyjj_id)
        {


            string sqlCmd = @"select  TJ_ZYB_ZYJJ_ID , TJ_ZYB_WHYS_ID , ZYJJ_NAME , PLACE , MEMO , IS_SHOW from tj_zyb_zyjj where TJ_ZYB_ZYJJ_ID = " + tj_zyb_zyjj_id + "";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlCmd);
            return ds.Tables[0];
        }

        public DataTable GetDateByWhysID(int tj_zyb_whys_id)   //返回根据危害因素id获得职业病记录
        {
            
            // The view must expose a column named 危害因素id; for example, an id of 5 gives the filter
            // 危害因素id = 5.
            string sqlCmd = @"select  * from v_tj_zyb_zyjj where 危害因素id = " + tj_zyb_whys_id + "";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlCmd);
            return ds.Tables[0];
        }


    }
}
