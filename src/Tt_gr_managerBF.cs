/*
 * Reads and writes tt_gr_manager rows, which carry a client id (CID) and a GROUP_ID, through a
 * shared OracleDataAccess. Insert, UpDate and Delete each call a stored procedure and read an
 * output flag. When the flag is not "0", they run c_error_get_string_and_ins_log with that code
 * and the worker id, and replace errString with the text it returns. GetAll and GetDateByID run
 * plain SELECTs on the table, while Get_TT_Group_Mamager_ClientByGroup reads a client view for one
 * group using a bound parameter.
 */
using CheckUpBE;

using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using Common;

namespace CheckUpBF
{
    public class Tt_gr_managerBF
    {
        /// <summary>
        /// Shared by every method here. The write methods and the group query open it before their
        /// calls and close it after.
        /// </summary>
        OracleDataAccess oda;
        public Tt_gr_managerBF()
        {
            oda = new OracleDataAccess();
        }

        #region public method

        /// <summary>
        /// 修改方法
        /// </summary>
        /// <param name="bean">实体tt_gr_managerBE</param>
        public void UpDate(CheckUpBE.Tt_gr_managerBE bean, ref string errString, int workID)
        {
            // The output flag starts as "0"; the procedure overwrites it, and only an exact "0"
            // afterwards counts as success.
            string p_flag = "0";//错误信息
            QueryParameterCollection paramers = new QueryParameterCollection();
            // All editable fields are sent, including Modify_by from the bean, so the procedure
            // receives the full field set rather than only changed values.
            paramers.Add("p_gr_manager_id", bean.Gr_manager_id, DbType.Int32);
            paramers.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramers.Add("p_cid", bean.Cid, DbType.Int32);
            paramers.Add("p_place", bean.Place, DbType.Int32);
            paramers.Add("p_memo", bean.Memo, DbType.String);
            paramers.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramers.Add("p_group_id", bean.Group_id, DbType.Int32);
            paramers.Add("p_flag", p_flag, DbType.String);
            paramers["p_flag"].Direction = ParameterDirection.Output;
            paramers["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tt_gr_manager", paramers);

            p_flag = paramers["p_flag"].Value.ToString();

            oda.Close();
            // On failure, the flag is passed on as an error code to a second procedure together
            // with the worker id, and that procedure returns the message text.
            if (p_flag != "0")//如果错误信息返回值不为0
            {
                QueryParameterCollection go = new QueryParameterCollection();
                go.Add("p_error_code", p_flag, DbType.String);
                go.Add("p_error_String", errString, DbType.String);
                go.Add("p_worker_id", workID, DbType.Int32);
                // p_error_String is added with the incoming errString and then switched to output.
                // It gets 300 characters, so returned messages can be longer than the 100 allowed
                // for p_flag.
                go["p_error_String"].Direction = ParameterDirection.Output;
                go["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", go);

                oda.Close();
                // Read after Close. errString ends up as whatever the lookup returned, replacing
                // any earlier text.
                errString = go["p_error_String"].Value.ToString();

            }
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <param name="bean">实体tt_gr_managerBE</param>
        public void Delete(CheckUpBE.Tt_gr_managerBE bean, ref string errString, int workID)
        {
            string p_flag = "0";//错误信息
            QueryParameterCollection paramers = new QueryParameterCollection();
            // Only the id is sent; Delete ignores every other field of the bean.
            paramers.Add("p_gr_manager_id", bean.Gr_manager_id, DbType.Int32);
            paramers.Add("p_flag", p_flag, DbType.String);
            paramers["p_flag"].Direction = ParameterDirection.Output;
            paramers["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tt_gr_manager", paramers);

            p_flag = paramers["p_flag"].Value.ToString();

            oda.Close();
            if (p_flag != "0")//如果错误信息返回值不为0
            {
                QueryParameterCollection go = new QueryParameterCollection();
                go.Add("p_error_code", p_flag, DbType.String);
                go.Add("p_error_String", errString, DbType.String);
                go.Add("p_worker_id", workID, DbType.Int32);
                go["p_error_String"].Direction = ParameterDirection.Output;
                go["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", go);

                oda.Close();
                errString = go["p_error_String"].Value.ToString();

            }
        }
        /// <summary>
        /// 查询全部方法
        /// </summary>
        /// <returns>返回DataTable</returns>
        public DataTable GetAll()
        {
            // No parameters and no filter. It returns every row of tt_gr_manager as the first
            // table of the DataSet.
            string sqlString = "select  GR_MANAGER_ID , CREATE_BY , MODIFY_BY , CID , PLACE , MEMO , USE_STATE_ID , CREATE_TIME , MODIFY_TIME , R_CLIENT_ID , GROUP_ID from tt_gr_manager";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            return ds.Tables[0];
        }
        /// <summary>
        /// 通过gr_manager_id查询方法
        /// </summary>
        /// <param name="gr_manager_id">subjectid</param>
        /// <returns>返回DataTable</returns>
        public DataTable GetDateByID(int gr_manager_id)
        {
            // A nonexistent id gives a table with zero rows, not null.
            string sqlString = "select  GR_MANAGER_ID , CREATE_BY , MODIFY_BY , CID , PLACE , MEMO , USE_STATE_ID , CREATE_TIME , MODIFY_TIME , R_CLIENT_ID , GROUP_ID from tt_gr_manager where GR_MANAGER_ID = " + gr_manager_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            return ds.Tables[0];
        }
        /// <param name="group_id">subjectid</param>
        /// <returns>返回DataTable</returns>
        public DataTable Get_TT_Group_Mamager_ClientByGroup(int group_id)
        {
            // AGE comes back as a null column, so the result includes it without a value. Rows are
            // filtered through the :group_id bind placeholder rather than by building text.
            string sqlString = @"select  NAME , null as AGE, SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD , CLASS_NAME , GR_MANAGER_ID ,  MEMO , CID , CCODE ,  USE_STATE_NAME , V_CLIENT_BASE_INFO_GROUP_NAME from v_tt_group_mamager_client where  GROUP_ID = :group_id";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("group_id", group_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 插入方法
        /// </summary>
        /// <param name="bean">实体tt_gr_managerBE</param>
        public void Insert(CheckUpBE.Tt_gr_managerBE bean, ref string errString, int workID)
        {
            string p_flag = "0";//错误信息
            QueryParameterCollection paramers = new QueryParameterCollection();
            // The creator is taken from workID, not from the bean, so p_create_by reflects the
            // calling worker. Place and id are not sent on insert.
            paramers.Add("p_create_by", workID, DbType.Int32);
            paramers.Add("p_cid", bean.Cid, DbType.Int32);
            paramers.Add("p_memo", bean.Memo, DbType.String);
            paramers.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramers.Add("p_group_id", bean.Group_id, DbType.Int32);
             
            paramers.Add("p_flag", p_flag, DbType.String);
            paramers["p_flag"].Direction = ParameterDirection.Output;
            paramers["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_gr_manager", paramers);

            p_flag = paramers["p_flag"].Value.ToString();

            oda.Close();
            if (p_flag != "0")//如果错误信息返回值不为0
            {
                QueryParameterCollection go = new QueryParameterCollection();
                go.Add("p_error_code", p_flag, DbType.String);
                go.Add("p_error_String", errString, DbType.String);
                go.Add("p_worker_id", workID, DbType.Int32);
                go["p_error_String"].Direction = ParameterDirection.Output;
                go["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", go);

                oda.Close();
                errString = go["p_error_String"].Value.ToString();

            }
        }
        #endregion
    }
}
