/*
 * Creates a group payment record through the ins_tt_group_sf_pay procedure and returns its new ID
 * to the caller by reference. When the procedure reports a non-zero flag, a second procedure is
 * called on the same data-access object. That call turns the code into a message, logs it against
 * the worker, and hands the message back in errString.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using CheckUpBE;
using Websharp.Data;
namespace CheckUpBF
{
   public class Ins_tt_group_sf_payBF
    {

       private OracleDataAccess oda;
        public Ins_tt_group_sf_payBF()
        {
             oda = new OracleDataAccess();
        }
       /// <summary>
       /// p_SF_GR_PAYID is reset to 0 first, so the caller never sees a value it passed in.
       /// </summary>
       public void Insert(ref int p_SF_GR_PAYID,int p_group_id, int p_create_by, int p_pay_type_id, decimal  p_should_pay, int p_gr_batch_id, ref string errString, int workID) {
           string p_flag = "0";
           p_SF_GR_PAYID = 0;
           var queryParams = new QueryParameterCollection();
           queryParams.Add("p_group_id", p_group_id, DbType.Int32);
           queryParams.Add("p_create_by", p_create_by, DbType.Int32);
           queryParams.Add("p_pay_type_id", p_pay_type_id, DbType.Int32);
           queryParams.Add("p_should_pay", p_should_pay, DbType.Decimal);
           queryParams.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
           queryParams.Add("p_flag", p_flag, DbType.String);
           queryParams["p_flag"].Direction = System.Data.ParameterDirection.Output;
           queryParams.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
           queryParams["p_SF_GR_PAYID"].Direction = System.Data.ParameterDirection.Output;
           queryParams["p_flag"].Size = 100;
           this.oda.Open();
           int result = this.oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_tt_group_sf_pay", queryParams);
           p_flag = queryParams["p_flag"].Value.ToString();
           // The new pay ID is read before the flag is checked, so it is overwritten with the
           // procedure's output even when the call fails.
           p_SF_GR_PAYID = Convert.ToInt32( queryParams["p_SF_GR_PAYID"].Value.ToString());
           this.oda.Close();
           if (p_flag != "0") {
               // Failure path: the flag is sent as p_error_code together with workID, and the
               // current errString goes in as the starting value.
               Websharp.Data.QueryParameterCollection p_error_param = new Websharp.Data.QueryParameterCollection();
               p_error_param.Add("p_error_code", p_flag, System.Data.DbType.String);
               p_error_param.Add("p_error_String", errString, System.Data.DbType.String);
               p_error_param.Add("p_worker_id", workID, System.Data.DbType.Int32);
               p_error_param["p_error_String"].Direction = System.Data.ParameterDirection.Output;
               // A size of 300 bounds the message text the error procedure can return.
               p_error_param["p_error_String"].Size = 300;
               this.oda.Open();
               int p_error_result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", p_error_param);
               this.oda.Close();
               // Read after Close, replacing errString with the message the error procedure
               // produced.
               errString = p_error_param["p_error_String"].Value.ToString();
           }
       }
    }
}
