/*
 * Maintains the kh_city table. Insert, UpDate and Delete call ins_kh_city, upd_kh_city and
 * del_kh_city and read a string p_flag where "0" means success. On any other value, the method
 * calls c_error_get_string_and_ins_log with the code and worker id and stores the returned message
 * in errString. No method throws on a failed flag, so errString is the only signal to the caller.
 * GetAll and GetDateByID return the first table of a select on kh_city.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Kh_cityBF
    {
        /// <summary>
        /// Shared connection object; every procedure call opens it just before executing and closes
        /// it right after.
        /// </summary>
        private OracleDataAccess oda;
        public Kh_cityBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Insert sends no city id and no p_palce. workID reaches the database only through the
        /// error lookup.
        /// </summary>
        public void Insert(Kh_cityBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();

            queryParam.Add("p_city_code", bean.City_code, DbType.String);
            queryParam.Add("p_city_name", bean.City_name, DbType.String);
            queryParam.Add("p_memo", bean.Memo, DbType.String);
            queryParam.Add("p_key", bean.Key, DbType.String);
            queryParam.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);

            // Seed value only; as an Output parameter of size 100 it is replaced by the
            // procedure's result code.
            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_city", queryParam);
            flag = queryParam["p_flag"].Value.ToString();
            oda.Close();
            // Only the exact string "0" counts as success; any other returned text, such as "1",
            // takes the lookup path.
            if (flag != "0")
            {
                // 取得错误字符串

                Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
                param.Add("p_error_code", flag, DbType.String);
                // Declared Output below, so the caller does not get the incoming errString back.
                // The procedure's message, up to 300 characters, replaces it.
                param.Add("p_error_String", errString, DbType.String);

                param.Add("p_worker_id", workID, DbType.Int32);
                param["p_error_String"].Direction = ParameterDirection.Output;
                param["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", param);
                oda.Close();
                // On success this line is not reached, and errString stays as the caller passed
                // it.
                errString = param["p_error_String"].Value.ToString();


            }
        }
        /// <summary>
        /// Keyed by p_city_id, and the only write method that sends p_palce. Failure handling
        /// matches Insert.
        /// </summary>
        public void UpDate(Kh_cityBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();


            queryParam.Add("p_city_id", bean.City_id, DbType.Int32);

            queryParam.Add("p_city_code", bean.City_code, DbType.String);
            queryParam.Add("p_city_name", bean.City_name, DbType.String);
            queryParam.Add("p_memo", bean.Memo, DbType.String);
            queryParam.Add("p_palce", bean.Palce, DbType.Int32);
            queryParam.Add("p_key", bean.Key, DbType.String);
            queryParam.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);

            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_city", queryParam);
            flag = queryParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // 取得错误字符串

                Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
                param.Add("p_error_code", flag, DbType.String);
                param.Add("p_error_String", errString, DbType.String);

                param.Add("p_worker_id", workID, DbType.Int32);
                param["p_error_String"].Direction = ParameterDirection.Output;
                param["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", param);
                oda.Close();
                errString = param["p_error_String"].Value.ToString();


            }
        
        }
        /// <summary>
        /// Reads nothing from the bean except City_id.
        /// </summary>
        public void Delete(Kh_cityBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();


            queryParam.Add("p_city_id", bean.City_id, DbType.Int32);


            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_city", queryParam);
            flag = queryParam["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // 取得错误字符串

                Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
                param.Add("p_error_code", flag, DbType.String);
                param.Add("p_error_String", errString, DbType.String);

                param.Add("p_worker_id", workID, DbType.Int32);
                param["p_error_String"].Direction = ParameterDirection.Output;
                param["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", param);
                oda.Close();
                errString = param["p_error_String"].Value.ToString();


            }
        
        }
        /// <summary>
        /// Returns all cities with no filter, including the pym column that no write method here
        /// sets.
        /// </summary>
        public DataTable GetAll()
        {
            string strSql = "select ";
            strSql = strSql + "  city_id , city_code , city_name , memo , palce , pym , key , is_defalt_show ";
            strSql = strSql + "from kh_city";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        // 获取指定字段数据
        public DataTable GetDateByID(int city_id)
        {
            string strSql = "select ";
            strSql = strSql + "  city_id , city_code , city_name , memo , palce , pym , key , is_defalt_show ";
            strSql = strSql + "from kh_city ";
            // city_id is concatenated as digits; for example, 7 gives "where city_id = 7". This
            // method uses no bind parameter.
            strSql = strSql + "where city_id = " + city_id;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

    }
}
