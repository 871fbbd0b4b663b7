/*
 * Records the removal of items from a registration by calling the tuifeiremoveitem stored
 * procedure with the ids, removal text, count and prices supplied by the caller. If the procedure
 * returns a code other than "0" in p_flag, a second call to c_error_get_string_and_ins_log turns
 * that code into a message and writes it to errString. The workID argument is used only for that
 * error lookup.
 */
using System;
using CheckUpBE;
namespace CheckUpBF
{
    public class TuifeiremoveitemBF
    {
        private Websharp.Data.OracleDataAccess oda;
        public TuifeiremoveitemBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// Each argument except errString and workID is passed to the procedure under a parameter
        /// of the same name. The one exception is p_pay_kind_id, which the caller does not supply.
        /// </summary>
        public void Insert(
                    int p_cid, int p_reg_id, int p_create_by, string p_removestr, int p_removenum, decimal p_book_meal_price, decimal p_book_discont_price, decimal p_book_meal_discount, decimal p_remove_should_pay, ref string errString, int workID)
        {
            string flag = "0";//用于检查存储过程中的错误
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            para.Add("p_cid", p_cid, System.Data.DbType.Int32);
            para.Add("p_reg_id", p_reg_id, System.Data.DbType.Int32);
            para.Add("p_create_by", p_create_by, System.Data.DbType.Int32);
            para.Add("p_removestr", p_removestr, System.Data.DbType.String);
            para.Add("p_removenum", p_removenum, System.Data.DbType.Int32);
            // The payment kind is always sent as 1, so callers cannot choose another value.
            para.Add("p_pay_kind_id", 1, System.Data.DbType.Int32);
            para.Add("p_book_meal_price", p_book_meal_price, System.Data.DbType.Decimal);
            para.Add("p_book_discont_price", p_book_discont_price, System.Data.DbType.Decimal);
            para.Add("p_book_meal_discount", p_book_meal_discount, System.Data.DbType.Decimal);
            para.Add("p_remove_should_pay", p_remove_should_pay, System.Data.DbType.Decimal);
            para.Add("p_flag", flag, System.Data.DbType.String);
            // Output parameter sized 100 so the provider can return the error code string.
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            int oaf = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "tuifeiremoveitem", para);
            flag = para["p_flag"].Value.ToString();
            oda.Close();
            // errString keeps its incoming value when the code is "0".
            if (flag != "0")//用于检查存储过程中的错误
            {
                // The message parameter is given a Size of 300, and its returned value replaces
                // errString.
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
