/*
 * Stores and reads the detail fields of a client (marriage, nation, country, group, address, title
 * and similar) in kh_client_info, keyed by cid. Insert calls ins_kh_client_info and treats a
 * returned p_flag of "0" as success. Otherwise it fills errString through
 * c_error_get_string_and_ins_log without throwing. GetAll and GetDateByID select the same column
 * list, the latter filtered by cid.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Kh_client_infoBF
    {
        /// <summary>
        /// Connection object shared by all methods of the instance.
        /// </summary>
        private OracleDataAccess oda;
        public Kh_client_infoBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// The row is keyed by bean.Cid, so the client id has to be set on the bean before calling.
        /// workID is only passed to the error lookup.
        /// </summary>
        public void Insert(Kh_client_infoBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();


            queryParam.Add("p_cid", bean.Cid, DbType.Int32);
            queryParam.Add("p_marriage_type_id", bean.Marriage_type_id, DbType.Int32);


            queryParam.Add("p_nation_type_id", bean.Nation_type_id, DbType.Int32);


            queryParam.Add("p_country_type_id", bean.Country_type_id, DbType.Int32);


            queryParam.Add("p_group_id", bean.Group_id, DbType.Int32);


            queryParam.Add("p_address", bean.Address, DbType.String);


            queryParam.Add("p_technical_title", bean.Technical_title, DbType.Int32);


            queryParam.Add("p_identity_card", bean.Identity_card, DbType.Int32);


            queryParam.Add("p_memo", bean.Memo, DbType.String);


            // Output parameter of size 100; the "0" only seeds it until the procedure writes its
            // result code.
            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_client_info", queryParam);
            flag = queryParam["p_flag"].Value.ToString();
            oda.Close();
            // Only the exact string "0" is treated as success; anything else leads to the message
            // lookup.
            if (flag != "0")
            {
                // 取得错误字符串

                Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
                param.Add("p_error_code", flag, DbType.String);
                // Declared Output below, so the procedure's message, up to 300 characters,
                // overwrites the caller's errString.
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
        /// Unfiltered read of every kh_client_info row; only the first table of the DataSet is
        /// returned.
        /// </summary>
        public DataTable GetAll()
        {
            string strSql = "select ";
            strSql = strSql + "  cid , marriage_type_id , nation_type_id , country_type_id , group_id , address , technical_title , identity_card , memo ";
            strSql = strSql + "from kh_client_info";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        // 获取指定字段数据
        public DataTable GetDateByID(int cid)
        {
            string strSql = "select ";
            strSql = strSql + "  cid , marriage_type_id , nation_type_id , country_type_id , group_id , address , technical_title , identity_card , memo ";
            strSql = strSql + "from kh_client_info ";
            // cid is appended as text; for example, 5 gives "where cid = 5".
            strSql = strSql + "where cid = " + cid;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

    }
}
