/*
 * Xm_item_equipmentBF maintains equipment rows attached to items. Insert, UpDate and Delete each
 * call a stored procedure that returns a status in p_flag. On a non-zero status they call
 * c_error_get_string_and_ins_log with the code, the current errString and the worker id, then copy
 * that procedure's message back into errString. None of them throw on a non-zero status, so
 * callers learn of a failure only through errString. The two readers query xm_item_equipment
 * directly and return the first table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CheckUpBE;

namespace CheckUpBF {
    public class Xm_item_equipmentBF {
        private Websharp.Data.OracleDataAccess oda; //声明对象

        /// <summary>
        /// 构造函数
        /// </summary>
        public Xm_item_equipmentBF() {
            oda = new Websharp.Data.OracleDataAccess();  //实例化对象
        }

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="bean">实体Bean</param>
        public void Insert(Xm_item_equipmentBE bean, ref string errString, int workID) {

            // flag is sent as the initial value of the output parameter; the procedure's value
            // replaces it after the call.
            string flag = "0";

            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add("p_item_id", bean.Item_id, DbType.Int32);
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_e_code", bean.E_code, DbType.String);
            paras.Add("p_e_name", bean.E_name, DbType.String);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paras.Add("p_is_show", bean.Is_show, DbType.Int32);
            paras.Add("p_can_del", bean.Can_del, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            // The status comes back as a string output, so it is given a size of 100 to hold the
            // returned code.
            paras["p_flag"].Size = 100;

            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_item_equipment", paras);

            // The status is read before Close. A null status becomes an empty string through
            // ToString, which differs from "0", so the error lookup below also runs in that case.
            flag = paras["p_flag"].Value.ToString();

            oda.Close();
            // The message lookup uses its own parameter set and reopens the connection, which was
            // closed after the first procedure call.
            if (flag != "0") {
                Websharp.Data.QueryParameterCollection paras2 = new Websharp.Data.QueryParameterCollection();
                paras2.Add("p_error_code", flag, DbType.String);
                // The incoming errString is passed as the starting value of the output parameter,
                // and the procedure's text replaces it after the call.
                paras2.Add("p_error_String", errString, DbType.String);
                paras2.Add("p_worker_id", workID, DbType.Int32);
                // The output is given a size so that the message can be carried back.
                paras2["p_error_String"].Direction = ParameterDirection.Output;
                paras2["p_error_String"].Size = 100;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paras2);
                oda.Close();
                // The message is read after Close and written back to the caller through the ref
                // parameter.
                errString = paras2["p_error_String"].Value.ToString();
            }
        } //end Insert()

        /// <summary>
        /// 更新实体bean所对应的记录
        /// </summary>
        /// <param name="bean">实体bean</param>
        public void UpDate(Xm_item_equipmentBE bean, ref string errString, int workID) {

            // UpDate identifies the row by Item_equ_id and also sends Place and Modify_by, which
            // Insert does not send.
            string flag = "0";

            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add("p_item_equ_id", bean.Item_equ_id, DbType.Int32);
            paras.Add("p_item_id", bean.Item_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_e_code", bean.E_code, DbType.String);
            paras.Add("p_e_name", bean.E_name, DbType.String);
            paras.Add("p_place", bean.Place, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paras.Add("p_is_show", bean.Is_show, DbType.Int32);
            paras.Add("p_can_del", bean.Can_del, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_item_equipment", paras);

            flag = paras["p_flag"].Value.ToString();

            oda.Close();
            // This is the same error path as Insert: the database procedure turns the code into
            // the message, not ErrorBF.
            if (flag != "0") {
                Websharp.Data.QueryParameterCollection paras2 = new Websharp.Data.QueryParameterCollection();
                paras2.Add("p_error_code", flag, DbType.String);
                paras2.Add("p_error_String", errString, DbType.String);
                paras2.Add("p_worker_id", workID, DbType.Int32);
                paras2["p_error_String"].Direction = ParameterDirection.Output;
                paras2["p_error_String"].Size = 100;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paras2);
                oda.Close();
                errString = paras2["p_error_String"].Value.ToString();
            }
        } //end UpDate()

        /// <summary>
        /// 删除指定的记录
        /// </summary>
        /// <param name="bean">实体bean</param>
        public void Delete(Xm_item_equipmentBE bean, ref string errString, int workID) {

            string flag = "0";

            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            // Delete uses only the bean's Item_equ_id; the other fields are not sent.
            paras.Add("p_item_equ_id", bean.Item_equ_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_item_equipment", paras);

            flag = paras["p_flag"].Value.ToString();

            oda.Close();
            if (flag != "0") {
                Websharp.Data.QueryParameterCollection paras2 = new Websharp.Data.QueryParameterCollection();
                paras2.Add("p_error_code", flag, DbType.String);
                paras2.Add("p_error_String", errString, DbType.String);
                paras2.Add("p_worker_id", workID, DbType.Int32);
                paras2["p_error_String"].Direction = ParameterDirection.Output;
                paras2["p_error_String"].Size = 100;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paras2);
                oda.Close();
                errString = paras2["p_error_String"].Value.ToString();
            }
        } //end Delete()

        /// <summary>
        /// 得到所有
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetAll() {
            // The selected columns include is_show2, which none of the write methods in this class
            // set.
            string sql = "select  item_equ_id , item_id , create_by , modify_by , use_state_id , e_code , e_name , memo , place , is_show , is_defalt_show , create_time , modify_time , can_del , is_show2 from xm_item_equipment";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }//end GetAll()

        /// <summary>
        /// 得到指定item_id的记录
        /// </summary>
        /// <param name="item_id">item_id</param>
        /// <returns>DataTable</returns>
        public DataTable GetDateByItem_id(int item_id) {
            // Rows are selected by item_id alone, so every equipment row of that item is returned
            // regardless of its use state or display flags.
            string sql = "select  item_equ_id , item_id , create_by , modify_by , use_state_id , e_code , e_name , memo , place , is_show , is_defalt_show , create_time , modify_time , can_del , is_show2 from xm_item_equipment where item_id = " + item_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }//end GetDateByItem_id()

    } //end class
} //end namespace
