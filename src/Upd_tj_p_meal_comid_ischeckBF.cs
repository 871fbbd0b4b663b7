/*
 * Calls the upd_tj_p_meal_comid_ischeck stored procedure for a registration id and a ksnameid. Any
 * error code other than "0" returned in p_flag is then turned into a message in errString through
 * c_error_get_string_and_ins_log. Although the method is named Insert, the only write it performs
 * is that procedure call.
 */
using System;
using CheckUpBE;
namespace CheckUpBF
{
    public class Upd_tj_p_meal_comid_ischeckBF
    {
        private Websharp.Data.OracleDataAccess oda;
        public Upd_tj_p_meal_comid_ischeckBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// workID is not passed to the main procedure; it is sent only with the error lookup.
        /// </summary>
        public void Insert(int p_reg_id, int p_ksnameid, ref string errString, int workID)
        {
            string flag = "0";//用于检查存储过程中的错误
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("p_reg_id", p_reg_id, System.Data.DbType.Int32);
            para.Add("p_ksnameid", p_ksnameid, System.Data.DbType.Int32);
            para.Add("p_flag", flag, System.Data.DbType.String);
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            int oaf = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_tj_p_meal_comid_ischeck", para);
            flag = para["p_flag"].Value.ToString();
            oda.Close();
            // Only a code other than "0" triggers the second call; on success errString stays as
            // it was passed in.
            if (flag != "0")//用于检查存储过程中的错误
            {
                Websharp.Data.QueryParameterCollection para2 = new Websharp.Data.QueryParameterCollection();
                para2.Add("p_error_code", flag, System.Data.DbType.String);
                para2.Add("p_error_String", errString, System.Data.DbType.String);
                para2.Add("p_worker_id", workID, System.Data.DbType.Int32);
                para2["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                para2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
                oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }
    }
}
