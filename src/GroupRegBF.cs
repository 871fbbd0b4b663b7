/*
 * Records a group payment by calling the group_money stored procedure with the batch, account,
 * amount, operator and pay type, then reads back its output flag. A flag other than "0" counts as
 * failure; it is passed, with the caller's errString and workID, to GetErrStrByCode on the ErrorBF
 * instance made in the constructor.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;
namespace CheckUpBF
{
    public  class GroupRegBF
    {
            private OracleDataAccess oda;
            private ErrorBF errBF;
           public GroupRegBF()
           {
              oda = new OracleDataAccess();
              errBF = new ErrorBF();
           }
        /// <summary>
        /// [团检缴费p_gr_batch_id,p_account_id,p_should_pay,p_create_by]
        /// 
        /// </summary>
        /// <param name="P_GR_BATCH_ID">批次号</param>
        /// <param name="P_ACCOUNT_ID">帐户信息，p_account_id</param>
        /// <param name="P_SHOULD_PAY">金额分</param>
        /// <param name="p_create_by">操作员</param>
        public void InsertGroupMoney(int p_gr_batch_id, int p_account_id, int p_should_pay, int p_create_by, int p_pay_type_id, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();

            parameters.Add("p_pay_type_id", p_pay_type_id, DbType.Int32); //支付类型	

            parameters.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            parameters.Add("p_account_id", p_account_id, DbType.Int32);
            parameters.Add("p_should_pay", p_should_pay, DbType.Int32);
            parameters.Add("p_create_by", p_create_by, DbType.Int32);
            // p_flag is an output string with a 100-character buffer. The "0" set first is only a
            // starting value, and the procedure's own flag replaces it.
            parameters.Add("p_flag", flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            int val = oda.ExecuteNonQuery(CommandType.StoredProcedure, "group_money", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            // Only "0" means success. On success errString is left as the caller passed it.
            if (flag != "0")
            {

                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);//错误代码，错误信息，操作员

                
            }

        }

    }
}
