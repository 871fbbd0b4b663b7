/*
 * Creates and deletes client records through the ins_kh_client and del_kh_client procedures and
 * reads client data from two views. Each write reads a string p_flag where "0" means success.
 * Otherwise it calls c_error_get_string_and_ins_log with the code and worker id and stores the
 * returned text in errString without throwing. GetAll and GetDateByID select a fixed column list
 * from V_CLIENT_BASE_INFO. GetDateByStr and GetDateByStr_LW append a caller-supplied condition
 * string after "where 1=1".
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;
using log4net;

namespace CheckUpBF
{
    public class Kh_clientBF
    {
        /// <summary>
        /// One connection object per instance; the write methods open and close it around each
        /// procedure call.
        /// </summary>
        private OracleDataAccess oda;
        public Kh_clientBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// workID is used only for the error lookup; the record's p_create_by value comes from
        /// bean.Create_by. Birthday is bound as DbType.DateTime.
        /// </summary>
        public void Insert(Kh_clientBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();

            queryParam.Add("p_ccode", bean.Ccode, DbType.String);
            queryParam.Add("p_name", bean.Name, DbType.String);
            queryParam.Add("p_birthday", bean.Birthday, DbType.DateTime);
            queryParam.Add("p_client_use_state_id", bean.Client_use_state_id, DbType.Int32);
            queryParam.Add("p_sex_id", bean.Sex_id, DbType.Int32);
            queryParam.Add("p_create_by", bean.Create_by, DbType.Int32);

            // Output parameter of size 100; the "0" is only a starting value that the procedure's
            // result code replaces.
            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_client", queryParam);
            flag = queryParam["p_flag"].Value.ToString();
            oda.Close();
            // Any flag other than exactly "0" counts as failure and triggers the message lookup.
            if (flag != "0")
            {
                // 取得错误字符串

                Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
                param.Add("p_error_code", flag, DbType.String);
                // Output direction: the procedure's message of up to 300 characters replaces the
                // caller's errString.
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
        /// Only bean.Cid is sent. Failure handling is the same as in Insert, and nothing is thrown.
        /// </summary>
        public void Delete(Kh_clientBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();


            queryParam.Add("p_cid", bean.Cid, DbType.Int32);


            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_client", queryParam);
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
        /// Returns every client from V_CLIENT_BASE_INFO; the age column is taken from the view as
        /// is.
        /// </summary>
        public DataTable GetAll()
        {
            string strSql = "select ";
            strSql = strSql + "  NAME ,SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD , CLASS_NAME , CID , CCODE , ";
            strSql = strSql + " age ";
            strSql = strSql + "from V_CLIENT_BASE_INFO";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        // 获取指定字段数据
        public DataTable GetDateByID(int cid)
        {
            string strSql = "select ";
            strSql = strSql + "  NAME ,  SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD , CLASS_NAME , CID , CCODE , ";
            strSql = strSql + " age ";
            strSql = strSql + "from V_CLIENT_BASE_INFO ";
            // cid is spliced in as text, so cid 42 reads "where cid = 42".
            strSql = strSql + "where cid = " + cid;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// str is appended directly after "where 1=1", so it must bring its own leading space and
        /// connector. For example, " and sex_id = 1" yields "... where 1=1 and sex_id = 1", while
        /// an empty string returns every row. The text reaches the database unchanged. Unlike
        /// GetAll, this read also selects group_name.
        /// </summary>
        public DataTable GetDateByStr(string str)
        {
            string strSql = "select ";
            strSql = strSql + "  NAME ,  SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD , CLASS_NAME , CID , CCODE , ";
            strSql = strSql + " age,group_name ";
            strSql = strSql + "from V_CLIENT_BASE_INFO ";
            strSql = strSql + "where 1=1";
            strSql = strSql + str;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Same where-1=1 scheme as GetDateByStr, with the same rules for str. It queries
        /// V_CLIENT_Info_Query and selects its own column set, such as pym, birthday, sex_id and
        /// phonenumber.
        /// </summary>
        public DataTable GetDateByStr_LW(string str)
        {
            string strSql = "select ";
            strSql = strSql + "cid,ccode,pym, name,age,birthday,sex_id,sex_name,marriage_type_name,phonenumber,identity_card,Group_Name ";
            strSql = strSql + "from V_CLIENT_Info_Query ";
            strSql = strSql + "where 1=1";
            strSql = strSql + str;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
