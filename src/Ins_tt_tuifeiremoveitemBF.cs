/*
 * Records items removed from a registration, together with their count, the money removed and the
 * booked meal prices, by calling one stored procedure. The procedure reports a p_flag code. On any
 * code other than "0", a second procedure resolves the code to a message, logs it under workID and
 * returns it through errString. The Oracle connection is opened only around each procedure call.
 */
using CheckUpBE;
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Ins_tt_tuifeiremoveitemBF
    {
        OracleDataAccess oda;

        public Ins_tt_tuifeiremoveitemBF()
        { 
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// The removal string, count and amounts are passed as the caller gives them, with no check
        /// here. p_create_by is sent from its own argument, not from workID.
        /// </summary>
        public void Insert(int p_reg_id, int p_create_by, string p_removestr, int p_removenum, decimal p_remove_money, decimal p_book_meal_price, decimal p_book_discont_price, decimal p_book_meal_discount, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection list1 = new QueryParameterCollection();
            list1.Add("p_reg_id",p_reg_id,DbType.Int32 );
            list1.Add("p_create_by", p_create_by, DbType.Int32); 
            list1.Add("p_removestr", p_removestr, DbType.String); 
            list1.Add("p_removenum", p_removenum,DbType.Int32 );
            list1.Add("p_remove_money", p_remove_money, DbType.Decimal); 
            list1.Add("p_book_meal_price", p_book_meal_price, DbType.Decimal); 
            list1.Add("p_book_discont_price", p_book_discont_price, DbType.Decimal);
            list1.Add("p_book_meal_discount", p_book_meal_discount, DbType.Decimal); 
            list1.Add("p_flag", flag, DbType.String);
            list1["p_flag"].Direction = ParameterDirection.Output;
            list1["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_tuifeiremoveitem", list1);
            flag = list1["p_flag"].Value.ToString();
            oda.Close();
            // 更新错误信息
            if (flag != "0")
            {
                // Error path: the flag goes in as the error code, and the text written back into
                // errString replaces whatever errString held before.
                QueryParameterCollection list2 = new QueryParameterCollection();
                list2.Add("p_error_code", flag, DbType.String);
                list2.Add("p_error_String", errString, DbType.String);
                list2.Add("p_worker_id", workID, DbType.Int32);
                list2["p_error_String"].Direction = ParameterDirection.Output;
                list2["p_error_String"].Size = 300;
                oda.Open();
                int result2 = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", list2);
                oda.Close();
                errString = list2["p_error_String"].Value.ToString();
            }
            
        }
    }
}
