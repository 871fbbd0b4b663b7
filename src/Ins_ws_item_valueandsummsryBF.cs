/*
 * Sends one lab result with its bounds and a summary text to the ins_ws_item_valueandsummsry
 * stored procedure, keyed by barcode and item name. A p_flag output other than "0" is copied into
 * errString rather than thrown, and errString keeps its earlier value on success.
 */
using System;
using System.Data;

using Websharp.Data;
using System.Data.OracleClient;

namespace CheckUpBF
{
    public class Ins_ws_item_valueandsummsryBF
    {
        private OracleDataAccess oda = null;

        public Ins_ws_item_valueandsummsryBF()
        {
            oda = new OracleDataAccess();
        }

        public void Insert(string p_barcode, string p_check_result
    , string p_doc_name, DateTime p_tdate
    , string p_item_name, string p_up, string p_down, string p_summary, ref string errString)
        {
            //待写入的输出参数p_flag
            string op_p_flag = "0";
            //参数内存
            QueryParameterCollection tParamsC = new QueryParameterCollection();
            //为存储过程传递参数
            tParamsC.Add("p_barcode", p_barcode, DbType.String);
            tParamsC.Add("p_check_result", p_check_result, DbType.String);
            tParamsC.Add("p_doc_name", p_doc_name, DbType.String);
            tParamsC.Add("p_tdate", p_tdate, DbType.DateTime);
            tParamsC.Add("p_item_name", p_item_name, DbType.String);
            tParamsC.Add("p_up", p_up, DbType.String);
            tParamsC.Add("p_down", p_down, DbType.String);
            // p_summary is the only parameter beyond those of Ins_ws_item_valueBF.Insert; p_flag
            // is added last and made an output below.
            tParamsC.Add("p_summary", p_summary, DbType.String);
            tParamsC.Add("p_flag", op_p_flag, DbType.String);

            tParamsC["p_flag"].Direction = ParameterDirection.Output;
            tParamsC["p_flag"].Size = 100;


            //调用存储过程写入
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ws_item_valueandsummsry", tParamsC);
            op_p_flag = tParamsC["p_flag"].Value.ToString();
            oda.Close();
            //获取返回参数
            if (op_p_flag != "0")
            {
                // Callers must check errString after the call, because a failure reported through
                // p_flag does not raise an exception here.
                errString = op_p_flag;
            }
        }
    }
}
