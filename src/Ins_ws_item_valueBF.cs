/*
 * Sends one lab result per call to a stored procedure, keyed by barcode and item name. Insert
 * passes separate upper and lower bounds to ins_ws_item_value, InsertAddStateAndSH passes one
 * direction value, a result state and a second name to ins_ws_item_value_new, and
 * InsertAddStateAndUnit adds a unit and calls ins_ws_item_value_new_unit. Each method reads p_flag
 * after the call and reports a value other than "0" by writing it into errString instead of
 * throwing; on success errString is left untouched.
 */
using System;
using System.Data;

using Websharp.Data;
using System.Data.OracleClient;

namespace CheckUpBF
{
    public class Ins_ws_item_valueBF
    {
        /// <summary>
        /// Shared by all three methods, each of which opens it before its call and closes it right
        /// after reading p_flag.
        /// </summary>
        private OracleDataAccess oda = null;

        public Ins_ws_item_valueBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入检验数据
        /// </summary>
        /// <param name="p_barcode"></param>
        /// <param name="p_check_result"></param>
        /// <param name="p_doc_name"></param>
        /// <param name="p_tdate"></param>
        /// <param name="p_item_name"></param>
        /// <param name="p_up"></param>
        /// <param name="p_down"></param>
        public void Insert(string p_barcode, string p_check_result
            , string p_doc_name, DateTime p_tdate
            , string p_item_name, string p_up, string p_down,ref string errString)
        {
            //待写入的输出参数p_flag
            string op_p_flag = "0";
            //参数内存
            QueryParameterCollection tParamsC = new QueryParameterCollection();
            //为存储过程传递参数
            tParamsC.Add("p_barcode", p_barcode, DbType.String);
            // Names passed to Add must match the ins_ws_item_value parameter names; p_up and
            // p_down carry the bounds as text.
            tParamsC.Add("p_check_result", p_check_result, DbType.String);
            tParamsC.Add("p_doc_name", p_doc_name, DbType.String);
            tParamsC.Add("p_tdate", p_tdate, DbType.DateTime);
            tParamsC.Add("p_item_name", p_item_name, DbType.String);
            tParamsC.Add("p_up", p_up, DbType.String);
            tParamsC.Add("p_down", p_down, DbType.String);
            tParamsC.Add("p_flag", op_p_flag, DbType.String);

            // p_flag starts as "0" and becomes an output of up to 100 characters holding the
            // procedure's status after the call.
            tParamsC["p_flag"].Direction = ParameterDirection.Output;
            tParamsC["p_flag"].Size = 100;


            //调用存储过程写入
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ws_item_value", tParamsC);
            // p_flag is read before Close; any value other than "0" is treated as an error
            // message.
            op_p_flag = tParamsC["p_flag"].Value.ToString();
            oda.Close();
            //获取返回参数
            if (op_p_flag != "0")
            {
                // Failure is reported only through errString, so callers must check it; a value
                // left there by an earlier call is not cleared on success.
                errString =   op_p_flag;
            }
        }

        /// <summary>
        /// 插入检验数据以及复查状态
        /// </summary>
        /// <param name="p_barcode"></param>
        /// <param name="p_check_result"></param>
        /// <param name="p_doc_name"></param>
        /// <param name="p_tdate"></param>
        /// <param name="p_item_name"></param>
        /// <param name="p_updown"></param>
        /// <param name="p_result_state"></param>
        /// <param name="p_sh_doc_name"></param>
        public void InsertAddStateAndSH(string p_barcode, string p_check_result
            , string p_doc_name, DateTime p_tdate
            , string p_item_name, string p_updown,string p_result_state,string p_sh_doc_name, ref string errString)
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
            // A single p_updown value replaces the separate bounds of Insert, and p_result_state
            // and p_sh_doc_name add the extra values this procedure takes.
            tParamsC.Add("p_updown", p_updown, DbType.String);
            tParamsC.Add("p_result_state", p_result_state, DbType.String);
            tParamsC.Add("p_sh_doc_name", p_sh_doc_name, DbType.String);
            tParamsC.Add("p_flag", op_p_flag, DbType.String);

            tParamsC["p_flag"].Direction = ParameterDirection.Output;
            tParamsC["p_flag"].Size = 100;


            //调用存储过程写入
            oda.Open();
            // Same flow as Insert, but against ins_ws_item_value_new.
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ws_item_value_new", tParamsC);
            op_p_flag = tParamsC["p_flag"].Value.ToString();
            oda.Close();
            //获取返回参数
            if (op_p_flag != "0")
            {
                // As in Insert, errString is assigned only on failure.
                errString =  op_p_flag;
            }
        }

        /// <summary>
        /// 插入检验数据以及单位
        /// </summary>
        /// <param name="p_barcode"></param>
        /// <param name="p_check_result"></param>
        /// <param name="p_doc_name"></param>
        /// <param name="p_tdate"></param>
        /// <param name="p_item_name"></param>
        /// <param name="p_updown"></param>
        /// <param name="p_result_state"></param>
        /// <param name="p_sh_doc_name"></param>
        /// <param name="p_unit"></param>
        public void InsertAddStateAndUnit(string p_barcode, string p_check_result
            , string p_doc_name, DateTime p_tdate
            , string p_item_name, string p_updown, string p_result_state, string p_sh_doc_name,string p_unit, ref string errString)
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
            tParamsC.Add("p_updown", p_updown, DbType.String);
            tParamsC.Add("p_result_state", p_result_state, DbType.String);
            tParamsC.Add("p_sh_doc_name", p_sh_doc_name, DbType.String);
            // p_unit is the only parameter this method adds over InsertAddStateAndSH.
            tParamsC.Add("p_unit", p_unit, DbType.String);
            tParamsC.Add("p_flag", op_p_flag, DbType.String);

            tParamsC["p_flag"].Direction = ParameterDirection.Output;
            tParamsC["p_flag"].Size = 100;


            //调用存储过程写入
            oda.Open();
            // Calls ins_ws_item_value_new_unit; the flag is read and compared exactly as in the
            // other two methods.
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ws_item_value_new_unit", tParamsC);
            op_p_flag = tParamsC["p_flag"].Value.ToString();
            oda.Close();
            //获取返回参数
            if (op_p_flag != "0")
            {
                errString = op_p_flag;
            }
        }
    }
}
