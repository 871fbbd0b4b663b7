/*
 * Writes and reads rows of the kh_area table. Insert, UpDate and Delete each call one stored
 * procedure (ins_kh_area, upd_kh_area, del_kh_area) and read back a string flag where "0" means
 * success. On any other flag, the same method makes a second call, c_error_get_string_and_ins_log,
 * passing the code and the worker id, and copies the returned message into errString. None of the
 * write methods throws on a nonzero flag, so callers learn of a failure only through errString.
 * The read methods return the first table of a select on kh_area: all rows, one area id, or one
 * city id.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Kh_areaBF
    {
        /// <summary>
        /// One connection object per instance, shared by all methods; each procedure call is
        /// wrapped in its own Open/Close pair.
        /// </summary>
        private OracleDataAccess oda;
        public Kh_areaBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// workID is used only on the error path here, as p_worker_id for the message lookup.
        /// Insert sends no area id and no p_palce; only UpDate passes the place value.
        /// </summary>
        public void Insert(Kh_areaBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();

            queryParam.Add("p_city_id", bean.City_id, DbType.Int32);
            queryParam.Add("p_area_code", bean.Area_code, DbType.String);
            queryParam.Add("p_area_name", bean.Area_name, DbType.String);
            queryParam.Add("p_memo", bean.Memo, DbType.String);
            queryParam.Add("p_key", bean.Key, DbType.String);
            queryParam.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);

            // "0" only seeds the parameter. Because its direction is Output, the procedure's
            // result replaces it, and the size of 100 limits how long that code can be.
            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_area", queryParam);
            flag = queryParam["p_flag"].Value.ToString();
            oda.Close();
            // Exact string comparison: only "0" is success. Any other returned text, for example
            // "1", takes the lookup path.
            if (flag != "0")
            {
                // 取得错误字符串

                Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
                param.Add("p_error_code", flag, DbType.String);
                // p_error_String is declared Output, so the caller's current errString is only a
                // starting value. The size of 300 bounds the message text the procedure can
                // return.
                param.Add("p_error_String", errString, DbType.String);

                param.Add("p_worker_id", workID, DbType.Int32);
                param["p_error_String"].Direction = ParameterDirection.Output;
                param["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", param);
                oda.Close();
                // errString is overwritten only on this path; on success it keeps whatever the
                // caller passed in.
                errString = param["p_error_String"].Value.ToString();


            }
        }
        /// <summary>
        /// Sends the full row keyed by p_area_id, including p_palce, which Insert does not send.
        /// The flag check and error lookup work exactly as in Insert.
        /// </summary>
        public void UpDate(Kh_areaBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();


            queryParam.Add("p_area_id", bean.Area_id, DbType.Int32);

            queryParam.Add("p_city_id", bean.City_id, DbType.Int32);
            queryParam.Add("p_area_code", bean.Area_code, DbType.String);
            queryParam.Add("p_area_name", bean.Area_name, DbType.String);
            queryParam.Add("p_memo", bean.Memo, DbType.String);
            queryParam.Add("p_palce", bean.Palce, DbType.Int32);
            queryParam.Add("p_key", bean.Key, DbType.String);
            queryParam.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);

            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_area", queryParam);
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
        /// Only bean.Area_id is read; every other field of the bean is ignored.
        /// </summary>
        public void Delete(Kh_areaBE bean, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();


            queryParam.Add("p_area_id", bean.Area_id, DbType.Int32);


            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_area", queryParam);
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
        /// Returns every kh_area row with no filter, including the pym column that none of the
        /// write methods here sets.
        /// </summary>
        public DataTable GetAll()
        {
            string strSql = "select ";
            strSql = strSql + "  area_id , city_id , area_code , area_name , memo , palce , pym , key , is_defalt_show ";
            strSql = strSql + "from kh_area";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        // 获取指定字段数据
        public DataTable GetDateByID(int area_id)
        {
            string strSql = "select ";
            strSql = strSql + "  area_id , city_id , area_code , area_name , memo , palce , pym , key , is_defalt_show ";
            strSql = strSql + "from kh_area ";
            // The integer is appended as text, so area_id 12 yields "... from kh_area where
            // area_id = 12".
            strSql = strSql + "where area_id = " + area_id;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        // 获取指定字段数据
        public DataTable GetDateByCity_ID(int city_id)
        {
            string strSql = "select ";
            strSql = strSql + "  area_id , city_id , area_code , area_name , memo , palce , pym , key , is_defalt_show ";
            strSql = strSql + "from kh_area ";
            // :city_id is an Oracle bind placeholder filled from the parameter named city_id. The
            // value therefore travels separately from the SQL text, unlike GetDateByID, which
            // splices the id into the string.
            strSql = strSql + "where city_id = :city_id";

            QueryParameterCollection queryParam = new QueryParameterCollection();
            queryParam.Add("city_id", city_id, DbType.Int32);
            DataSet ds = new DataSet();
            //Open a database connection.
            oda.Open();

            if (queryParam.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParam);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            //Close database connection
            oda.Close();

            // Only the first table of the DataSet is returned; it holds all areas whose city_id
            // matches.
            return ds.Tables[0];
        }
    }
}
