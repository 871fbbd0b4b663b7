/*
 * Reads and writes the table of country types in the same way as the client use state class. The
 * write methods send bean values to a stored procedure between oda.Open and oda.Close and check
 * the p_flag output string. On "0", errString is left alone. On any other value, a second
 * procedure turns the flag, the caller's errString and workID into the message that replaces
 * errString. The three queries select columns of kh_country_type and return the first table of the
 * result.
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
    public class Kh_country_typeBF
    {
        /// <summary>
        /// Built once per object and reused by every method, including the error-message lookup
        /// that runs after a failed write.
        /// </summary>
        private OracleDataAccess oda;
        public Kh_country_typeBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Passes create_by and use_state_id but no country_type_id and no place. Those two are
        /// sent only by UpDate.
        /// </summary>
        public void Insert(Kh_country_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_create_by", bean.Create_by,DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id,DbType.Int32);
            parameters.Add("p_country_type_name", bean.Country_type_name,DbType.String);
            parameters.Add("p_memo", bean.Memo,DbType.String);
            parameters.Add("p_key", bean.Key,DbType.String);
            parameters.Add("p_can_del", bean.Can_del,DbType.Int32);
            parameters.Add("p_is_show", bean.Is_show,DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show,DbType.Int32);
            // The output flag needs its Direction and Size set before ExecuteNonQuery so that the
            // returned string, up to 100 long, can come back through it.
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
			parameters["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_country_type", parameters);
            // Read after the procedure returns and before Close. This flag, not num, decides
            // whether the error path runs.
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            // Example: a flag of "2" is passed as p_error_code with workID. errString is
            // overwritten with the p_error_String output, sized 300.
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
        /// The row is picked by country_type_id. modify_by, use_state_id and place are sent
        /// alongside the fields Insert uses, and the error handling follows Insert.
        /// </summary>
        public void UpDate(Kh_country_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_country_type_id", bean.Country_type_id,DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by,DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id,DbType.Int32);
            parameters.Add("p_country_type_name", bean.Country_type_name,DbType.String);
            parameters.Add("p_memo", bean.Memo,DbType.String);
            parameters.Add("p_place", bean.Place,DbType.Int32);
            parameters.Add("p_key", bean.Key,DbType.String);
            parameters.Add("p_can_del", bean.Can_del,DbType.Int32);
            parameters.Add("p_is_show", bean.Is_show,DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show,DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
			parameters["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_country_type", parameters);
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
        /// Needs only Country_type_id from the bean. A failing flag sets errString through the same
        /// lookup procedure.
        /// </summary>
        public void Delete(Kh_country_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_country_type_id", bean.Country_type_id,DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
			parameters["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_country_type", parameters);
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
        /// Lists use_state_id, the three flag columns and both time columns as well. The trailing
        /// space in each piece keeps, for example, "modify_time " and "from" apart when joined.
        /// </summary>
        public DataTable GetAll()
        {
            string sql =
                        "select "
                    + "  country_type_id "
                    + ", create_by "
                    + ", modify_by "
                    + ", use_state_id "
                    + ", country_type_name "
                    + ", memo "
                    + ", place "
                    + ", pym "
                    + ", key "
                    + ", can_del "
                    + ", is_show "
                    + ", is_defalt_show "
                    + ", create_time "
                    + ", modify_time "
                    + "from kh_country_type";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// Returns just the id and name of every row.
        /// </summary>
        public DataTable GetDataSource()
        {
            string sql =
                        "select "
                    + "  country_type_id "
                    + ", country_type_name "
                    + "from kh_country_type";
            // Nothing is ever added to this collection, so its Count is 0 and ExecuteDataset runs
            // without parameters.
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
        /// The id is concatenated into the where clause. GetDateByID(12) selects rows whose
        /// country_type_id equals 12, in the same column order as GetAll.
        /// </summary>
        public DataTable GetDateByID(int country_type_id)
        {
            string sql =
                        "select "
                    + "  country_type_id "
                    + ", create_by "
                    + ", modify_by "
                    + ", use_state_id "
                    + ", country_type_name "
                    + ", memo "
                    + ", place "
                    + ", pym "
                    + ", key "
                    + ", can_del "
                    + ", is_show "
                    + ", is_defalt_show "
                    + ", create_time "
                    + ", modify_time "
                    + "from kh_country_type where country_type_id = " + country_type_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
