/*
 * Reads and writes meal records in an Oracle database through one OracleDataAccess object that the
 * constructor creates and every method of the instance shares. Insert, UpDate and Delete pass the
 * record's fields to a stored procedure, which reports the outcome in the output parameter p_flag.
 * Any value other than "0" goes, with the worker ID, to a second procedure that returns a message,
 * and that message is handed back through the ref errString argument. The query methods build
 * SELECT text over the meal table or related views and return the first table of the resulting
 * DataSet. Each write opens the connection before its call and closes it after reading the output.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tc_mealBF
    {
        /// <summary>
        /// The one data-access object for this instance; write methods and parameterised queries
        /// open it before executing and close it after reading results.
        /// </summary>
        private OracleDataAccess oda;

        public Tc_mealBF()
        {
            oda = new OracleDataAccess();
        }
        //插入一条记录
        public void Insert(Tc_mealBE bean, ref string errString, int workID)
        {
            // "0" is the success code; the procedure overwrites it through the output parameter,
            // and any other value selects the error path below.
            string flag = "0";

            QueryParameterCollection paras = new QueryParameterCollection();

            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_meal_name", bean.Meal_name, DbType.String);
            paras.Add("p_price", bean.Price, DbType.Decimal);
            paras.Add("p_s_price", bean.S_price, DbType.Decimal);
            paras.Add("p_discount", bean.Discount, DbType.Decimal);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_flag", flag, DbType.String);

            // p_flag must be an output parameter with a declared size so the procedure can write
            // its code back; 100 characters is the buffer given to it.
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_meal", paras);
            // The flag is read after execution and before Close. A returned "0" ends the method
            // and leaves errString as the caller passed it.
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // Example: a flag of "3" is sent as p_error_code, together with workID, to
            // c_error_get_string_and_ins_log; a flag of "0" skips the whole block.
            if (flag != "0")
            {
                QueryParameterCollection paras1 = new QueryParameterCollection();

                paras1.Add("p_error_code", flag, DbType.String);
                // Declared as a string because it is read back as the message; errString's incoming
                // value is only the initial input.
                paras1.Add("p_error_String", errString, DbType.String);
                paras1.Add("p_worker_id", workID, DbType.Int32);

                paras1["p_error_String"].Direction = ParameterDirection.Output;
                // The message comes back in an output buffer declared as 300 characters.
                paras1["p_error_String"].Size = 300;

                // The connection was closed after the first procedure, so it is reopened for the
                // separate lookup call.
                oda.Open();
                int rtns = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paras1);
                oda.Close();

                // This reads the parameter's Value, so errString receives the returned message.
                errString = paras1["p_error_String"].Value.ToString();
            }
        }

        //修改一条记录
        public void UpDate(Tc_mealBE bean, ref string errString, int workID)
        {
            // Uses the same flag protocol as Insert. It adds p_meal_id to identify the row, sends
            // p_modify_by instead of p_create_by, and adds p_place.
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_meal_name", bean.Meal_name, DbType.String);
            paras.Add("p_price", bean.Price, DbType.Decimal);
            paras.Add("p_s_price", bean.S_price, DbType.Decimal);
            paras.Add("p_discount", bean.Discount, DbType.Decimal);
            paras.Add("p_place", bean.Place, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tc_meal", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // The error handling repeats Insert: the code and workID go to the lookup procedure,
            // and errString is replaced by its output.
            if (flag != "0")
            {
                QueryParameterCollection paras1 = new QueryParameterCollection();

                paras1.Add("p_error_code", flag, DbType.String);
                paras1.Add("p_error_String", errString, DbType.String);
                paras1.Add("p_worker_id", workID, DbType.Int32);

                paras1["p_error_String"].Direction = ParameterDirection.Output;
                paras1["p_error_String"].Size = 300;

                oda.Open();
                int rtns = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paras1);
                oda.Close();

                errString = paras1["p_error_String"].Value.ToString();
            }
        }
        //根据ID删除一条Tc_meal
        public void Delete(Tc_mealBE bean, ref string errString, int workID)
        {
            // Only the meal ID is sent; the other fields of bean are not read.
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();

            paras.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tc_meal", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection paras1 = new QueryParameterCollection();

                paras1.Add("p_error_code", flag, DbType.String);
                paras1.Add("p_error_String", errString, DbType.String);
                paras1.Add("p_worker_id", workID, DbType.Int32);

                paras1["p_error_String"].Direction = ParameterDirection.Output;
                paras1["p_error_String"].Size = 300;

                oda.Open();
                int rtns = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paras1);
                oda.Close();

                errString = paras1["p_error_String"].Value.ToString();
            }
        }
        //取所有Tc_meal
        public DataTable GetAll()
        {
            // The columns are listed explicitly, so the returned DataTable has these fifteen
            // columns in this order.
            string sqlstr = "select "
                          + " meal_id , "
                          + " use_state_id , "
                          + " meal_type_id , "
                          + " create_by , "
                          + " modify_by , "
                          + " meal_name , "
                          + " price , "
                          + " s_price , "
                          + " discount , "
                          + " place , "
                          + " memo , "
                          + " key , "
                          + " pym , "
                          + " create_time , "
                          + " modify_time "
          + " from tc_meal";
            DataSet ds = new DataSet();
            // The empty DataSet created above is replaced by the one the call returns; Tables[0]
            // holds the result of the single SELECT.
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
        //根据ID取一条数据
        public DataTable GetDateByID(int meal_id)
        {
            // Same columns as GetAll, narrowed to one meal. The integer is placed directly into
            // the text, e.g. 12 gives "... from tc_meal where meal_id = 12".
            string sqlstr = "select "
                           + " meal_id , "
                           + " use_state_id , "
                           + " meal_type_id , "
                           + " create_by , "
                           + " modify_by , "
                           + " meal_name , "
                           + " price , "
                           + " s_price , "
                           + " discount , "
                           + " place , "
                           + " memo , "
                           + " key , "
                           + " pym , "
                           + " create_time , "
                           + " modify_time "
          + " from tc_meal where meal_id = " + meal_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }

        //根据套餐获取套餐子项

        public DataTable GetMeal_ComByMealID(int meal_id)
        {
            // Reads the meal's component rows from the view, keeping only rows with is_show=1; the
            // meal ID is bound to :meal_id rather than written into the text.
            string sqlstr = " select  COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,PYM,com_m_price,com_use_state_id from V_TC_MEAL_COM_Selected where is_show=1 and meal_id = :meal_id";
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("meal_id", meal_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            // With the one parameter added above, Count is 1, so the parameterised overload is
            // used.
            if (paras.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, paras);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }

        //根据套餐子项查询套餐子项明细

        public DataTable GetItemsByCom_ID(int com_id)
        {
            // Each row carries lis_ids, which the database computes by calling get_xm_lis_lst for
            // that row's item_id.
            string sqlstr = "select  item_id , item_name,father,NOTE_TYPE_ID,NOTE_TYPE_NAME,price,discount,get_xm_lis_lst(item_id) as lis_ids,com_code from v_tc_com_detail where com_id = :com_id";
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("com_id", com_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (paras.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, paras);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();



            return ds.Tables[0];
        }


        public DataTable GetByPym(string pym)
        {

            // Only the column is lower-cased, so the caller's text has to be lower case to match.
            // The view adds type, state, sex and use-date columns beyond the plain table fields.
            string sqlstr = "select meal_id , use_state_id , meal_type_id , create_by , modify_by , meal_name , price , s_price , discount , place , memo , key , pym , create_time , modify_time , meal_type_name , use_state_name,Applysex,applysex_name,is_usedate,usedate_start,usedate_end,M_PRICE,TRADE_TYPE_ID " +

" from v_tc_meal  where Lower(pym) like :pym";
            QueryParameterCollection paras = new QueryParameterCollection();
            // The argument is wrapped in %, so "abc" becomes "%abc%" and matches any pym
            // containing it; an empty string gives "%%", which matches every non-null pym.
            paras.Add("pym", "%" + pym + "%", DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (paras.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, paras);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }



    }
}
