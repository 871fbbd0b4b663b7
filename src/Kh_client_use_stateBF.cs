/*
 * Reads and writes the table of client use states. Insert, UpDate and Delete each fill a parameter
 * collection from the bean and run a stored procedure between oda.Open and oda.Close. They then
 * read the p_flag output. A flag of "0" counts as success and leaves errString as the caller
 * passed it. Any other flag starts a second procedure, which takes the flag, the incoming
 * errString and workID, and hands back the text that replaces errString. The three queries build
 * select text and return the first table of the result, using the one oda instance that every
 * method shares.
 */
#region Using directives

using Websharp.Data;
using System;
using System.Data;
using System.Data.SqlClient;

using CheckUpBE;

#endregion

namespace CheckUpBF
{
    public class Kh_client_use_stateBF
    {
        /// <summary>
        /// Created once in the constructor and shared by all six methods, so every call on one
        /// object goes through the same access object.
        /// </summary>
        private OracleDataAccess oda;
        public Kh_client_use_stateBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Sends create_by but no id and no place, unlike UpDate. pym, create_time and modify_time
        /// are read back by the queries but sent by none of the write methods.
        /// </summary>
        public void Insert(Kh_client_use_stateBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_create_by", bean.Create_by,DbType.Int32);
            parameters.Add("p_client_use_state_name", bean.Client_use_state_name,DbType.String);
            parameters.Add("p_memo", bean.Memo,DbType.String);
            parameters.Add("p_key", bean.Key,DbType.String);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show,DbType.Int32);
            parameters.Add("p_is_show", bean.Is_show,DbType.Int32);
            parameters.Add("p_can_del", bean.Can_del,DbType.Int32);
            // The flag is marked Output with a size of 100 before the call so that the procedure's
            // string can be returned through it. The initial "0" is only what is sent in.
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
			parameters["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_client_use_state", parameters);
            // Success is judged from this flag alone, read after the procedure returns. The row
            // count in num plays no part.
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            // Example: a flag of "1" sends "1", the caller's errString and workID to the lookup
            // procedure. errString then holds whatever that procedure returns in p_error_String,
            // up to the 300 size set below.
            if (flag != "0")
            {
                QueryParameterCollection parameters1 = new QueryParameterCollection();
                parameters1.Add("p_error_code", flag, DbType.String);

				parameters1.Add("p_error_String", errString, DbType.String);

				parameters1.Add("p_worker_id", workID, DbType.Int32);

				parameters1["p_error_String"].Direction = ParameterDirection.Output;

				parameters1["p_error_String"].Size = 300;      //输出参数大小

				oda.Open();

				oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parameters1);

				oda.Close();
				errString = parameters1["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Keys the row on client_use_state_id and sends modify_by and place, which Insert leaves
        /// out. The flag check and error path are the same as in Insert.
        /// </summary>
        public void UpDate(Kh_client_use_stateBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_client_use_state_id", bean.Client_use_state_id,DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by,DbType.Int32);
            parameters.Add("p_client_use_state_name", bean.Client_use_state_name,DbType.String);
            parameters.Add("p_memo", bean.Memo,DbType.String);
            parameters.Add("p_place", bean.Place,DbType.Int32);
            parameters.Add("p_key", bean.Key,DbType.String);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show,DbType.Int32);
            parameters.Add("p_is_show", bean.Is_show,DbType.Int32);
            parameters.Add("p_can_del", bean.Can_del,DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
			parameters["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_client_use_state", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection parameters1 = new QueryParameterCollection();
                parameters1.Add("p_error_code", flag, DbType.String);

				parameters1.Add("p_error_String", errString, DbType.String);

				parameters1.Add("p_worker_id", workID, DbType.Int32);

				parameters1["p_error_String"].Direction = ParameterDirection.Output;

				parameters1["p_error_String"].Size = 300;      //输出参数大小

				oda.Open();

				oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parameters1);

				oda.Close();
				errString = parameters1["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Only the id reaches the procedure, so the bean needs nothing else set. A non-"0" flag
        /// fills errString in the same way as Insert.
        /// </summary>
        public void Delete(Kh_client_use_stateBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_client_use_state_id", bean.Client_use_state_id,DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
			parameters["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_client_use_state", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
				QueryParameterCollection parameters1 = new QueryParameterCollection();
                parameters1.Add("p_error_code", flag, DbType.String);

				parameters1.Add("p_error_String", errString, DbType.String);

				parameters1.Add("p_worker_id", workID, DbType.Int32);

				parameters1["p_error_String"].Direction = ParameterDirection.Output;

				parameters1["p_error_String"].Size = 300;      //输出参数大小

				oda.Open();

				oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parameters1);

				oda.Close();
				errString = parameters1["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Each fragment ends in a space so the joined text keeps its tokens apart. For example,
        /// "can_del " + "from" gives "can_del from", not "can_delfrom".
        /// </summary>
        public DataTable GetAll()
        {
            string sql =
                        "select "
                    + "  client_use_state_id "
                    + ", create_by "
                    + ", modify_by "
                    + ", client_use_state_name "
                    + ", memo "
                    + ", place "
                    + ", pym "
                    + ", key "
                    + ", create_time "
                    + ", modify_time "
                    + ", is_defalt_show "
                    + ", is_show "
                    + ", can_del "
                    + "from kh_client_use_state";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// Only the id and name columns are selected, with no filter or ordering.
        /// </summary>
        public DataTable GetDataSource()
        {
            string sql =
                        "select "
                    + "  client_use_state_id "
                    + ", client_use_state_name "
                    + "from kh_client_use_state";
            // The collection is created empty and nothing is added, so Count is 0 and the call
            // without parameters is the one that runs.
            QueryParameterCollection parameters = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (parameters.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// The integer is appended straight into the text. GetDateByID(5) ends the statement with
        /// "where client_use_state_id = 5". It returns the same columns as GetAll, limited to rows
        /// with that id.
        /// </summary>
        public DataTable GetDateByID(int client_use_state_id)
        {
            string sql =
                        "select "
                    + "  client_use_state_id "
                    + ", create_by "
                    + ", modify_by "
                    + ", client_use_state_name "
                    + ", memo "
                    + ", place "
                    + ", pym "
                    + ", key "
                    + ", create_time "
                    + ", modify_time "
                    + ", is_defalt_show "
                    + ", is_show "
                    + ", can_del "
                    + "from kh_client_use_state where client_use_state_id = " + client_use_state_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
