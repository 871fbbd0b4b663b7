/*
 * Inserts one imported check item through the imp_ins_tj_check_item procedure, binding the fields
 * of an imp_Tj_check_itemBE plus an output flag. Success is reported by the affected row count,
 * while a non-zero flag is copied into errString with the registration id appended.
 */
using System;
using System.Data;
using Websharp.Data;
using Excel;

namespace CheckUpBF
{
    public class imp_tj_check_itemBF
    {
        /// <summary>
        /// Shared by the instance; it is opened just before the procedure call and closed just
        /// after.
        /// </summary>
        private OracleDataAccess oda;

        public imp_tj_check_itemBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// errString is reset to empty first. The return value is true only when the affected row
        /// count is above zero, whatever the flag says.
        /// </summary>
        public bool Insert_Tj_Check_Item(imp_Tj_check_itemBE bean, ref string errString, int workID)
        {
            //保存存储过程的输出参数
            string flag = "0";
            errString = "";
            bool flag_ins = false;
            //创建参数对象并赋值
            QueryParameterCollection parm_now = new QueryParameterCollection();
            parm_now.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            parm_now.Add("p_item_type_id", bean.Item_type_id, DbType.Int32);
            parm_now.Add("p_origin_id", bean.Origin_id, DbType.Int32);
            parm_now.Add("p_item_id", bean.Item_id, DbType.Int32);
            parm_now.Add("p_create_by", bean.Create_by, DbType.Int32);
            parm_now.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            parm_now.Add("p_check_rusult", bean.Check_rusult, DbType.String);
            parm_now.Add("p_result_state", bean.Result_state, DbType.String);
            parm_now.Add("p_is_checked", bean.Is_checked, DbType.Int32);
            parm_now.Add("p_check_time", bean.Check_time, DbType.String);
            parm_now.Add("p_up", bean.Up, DbType.Decimal);
            parm_now.Add("p_down", bean.Down, DbType.Decimal);
            parm_now.Add("p_memo", bean.Memo, DbType.String);
            parm_now.Add("p_is_giveup", bean.Is_giveup, DbType.Int32);
            parm_now.Add("p_com_id", bean.Place, DbType.Int32);
            parm_now.Add("p_flag", flag, DbType.String);
            parm_now["p_flag"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Size = 100;

            oda.Open();

            //执行数据修改，并返回受影响的行数

            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "imp_ins_tj_check_item", parm_now);
            if (i > 0)
            {
                flag_ins = true;
            }
            else
            {
                flag_ins = false;
            }
            //获取输出参数,并保存
            flag = parm_now["p_flag"].Value.ToString();
            oda.Close();
            // The text is the flag followed directly by Reg_id with no separator, e.g. flag "2"
            // and Reg_id 57 give "257".
            if (flag != "0")
            {
                errString = flag + bean.Reg_id;
            }
            return flag_ins;
        }
       
    }
}   
