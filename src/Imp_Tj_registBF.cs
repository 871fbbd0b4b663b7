/*
 * Imports registrations and their check items. Insert first looks up the barcode with IshasInTable
 * and reuses an existing reg_id. Otherwise it runs imp_ins_tj_regist and returns the new id from
 * an output parameter, or -1 when the procedure's flag is not "0". Insert_Tj_Check_Item writes one
 * item for a registration through ins_tj_check_item and reports success from the affected row
 * count. The inserts and the barcode lookup open and close the shared data access object around
 * each database call.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class imp_Tj_registBF
    {
        private OracleDataAccess oda;


        public imp_Tj_registBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Registers a person unless the barcode is already present. Example: if tj_regist already
        /// holds the barcode with reg_id 57, the method returns 57 and no procedure runs.
        /// </summary>
        public int Insert(int p_cid, string p_barcode, int p_check_state_id, int p_trade_type_id, int p_guide_b_state_id, int p_create_by, string p_memo, string p_card_code,
            decimal p_discount,string p_com_id_string,int p_count,string p_meal_name,DateTime p_reg_time,int p_reg_age)
        {
            // The lookup opens and closes the connection itself, so it runs before this method
            // opens the connection below.
            DataTable dt = IshasInTable(p_barcode);
            if (dt.Rows.Count > 0)
            {
                // The first column of the first matching row is reg_id; when several rows share
                // the barcode, the first one returned is used.
                return Convert.ToInt32(dt.Rows[0][0].ToString());
            }
            //保存存储过程的输出参数
            string flag = "0";
            int p_new_reg_id = 0;
            //创建参数对象并赋值
            QueryParameterCollection parm_now = new QueryParameterCollection();
            parm_now.Add("p_cid", p_cid, DbType.Int32);
            parm_now.Add("p_barcode", p_barcode, DbType.String);
            parm_now.Add("p_check_state_id", p_check_state_id, DbType.Int32);
            parm_now.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            parm_now.Add("p_guide_b_state_id", p_guide_b_state_id, DbType.Int32);
            parm_now.Add("p_create_by", p_create_by, DbType.Int32);
            parm_now.Add("p_memo", p_memo, DbType.String);
            parm_now.Add("p_card_code", p_card_code, DbType.String);
            parm_now.Add("p_discount", p_discount, DbType.Decimal);
            parm_now.Add("p_meal_name", p_meal_name, DbType.String);
            parm_now.Add("p_reg_time", p_reg_time, DbType.Date);
            parm_now.Add("p_reg_age", p_reg_age, DbType.Int32);
            parm_now.Add("p_flag", flag, DbType.String);
            parm_now.Add("p_new_reg_id", p_new_reg_id, DbType.Int32);
            // Both outputs are read after the call, and Size reserves space for the returned
            // values.
            parm_now["p_new_reg_id"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Size = 100;
            parm_now["p_new_reg_id"].Size = 100;

            oda.Open();

            //执行数据修改，并返回受影响的行数
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "imp_ins_tj_regist", parm_now);

            //获取输出参数,并保存
            flag = parm_now["p_flag"].Value.ToString();
            string new_reg_id = "";
            new_reg_id = parm_now["p_new_reg_id"].Value.ToString();
           
           
            oda.Close();
            // A non-zero flag yields -1 and discards new_reg_id. On success the output id is
            // parsed, and an empty output would make Convert.ToInt32 throw.
            if (flag != "0")
            {
                return -1;
            }
            return Convert.ToInt32(new_reg_id);
        }
        /// <summary>
        /// Returns the reg_id of every registration with this barcode, bound through :barcode; an
        /// empty table means the barcode is not yet registered.
        /// </summary>
        public DataTable IshasInTable(string barcode)
        {
            string sql = "select  reg_id from tj_regist where barcode = :barcode";
            QueryParameterCollection parmCon = new QueryParameterCollection();
            parmCon.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (parmCon.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parmCon);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        public DataTable GetAll()
        {
            string sql = "select  reg_id , cid , meal_type_id , barcode , check_state_id , print_state_id , auditing_state_id , trade_type_id , guide_b_state_id , create_by , modify_by , check_times , discount , is_pay , should_pay , real_pay , print_times , arrange_start_time , arrange_end_time , reg_age , place , memo , create_time , modify_time , card_code from tj_regist";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// The integer id is appended to the query, which returns zero or more rows.
        /// </summary>
        public DataTable GetDateByID(int reg_id)
        {
            string sql = "select  reg_id , cid , meal_type_id , barcode , check_state_id , print_state_id , auditing_state_id , trade_type_id , guide_b_state_id , create_by , modify_by , check_times , discount , is_pay , should_pay , real_pay , print_times , arrange_start_time , arrange_end_time , reg_age , place , memo , create_time , modify_time , card_code from tj_regist where reg_id = " + reg_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Adds one check item for a registration via ins_tj_check_item. errString is cleared
        /// first, so on return it is empty unless the flag is non-zero; in that case it holds the
        /// raw flag code, not a message. The bool reflects only whether the reported affected row
        /// count is above zero, so it can be true while errString holds a code.
        /// </summary>
        public bool Insert_Tj_Check_Item(Tj_check_itemBE bean, ref string errString, int workID)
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
            parm_now.Add("p_flag", flag, DbType.String);
            parm_now["p_flag"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Size = 100;

            oda.Open();

            //执行数据修改，并返回受影响的行数

            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_check_item", parm_now);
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
            if (flag != "0")
            {
                errString = flag;
            }
            return flag_ins;
        }
    }
}
