/*
 * Manages the rows that link meals to their components, using one OracleDataAccess object created
 * per instance. Insert, UpDate and Delete call stored procedures that report through the output
 * parameter p_flag. A value other than "0" is handed, with the worker ID, to
 * ErrorBF.GetErrStrByCode, which receives errString by reference. The read methods select from the
 * link table or from a view that combines meals with their components, and return the first table
 * of the result.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tc_meal_comBF
    {
        private OracleDataAccess oda;

        public Tc_meal_comBF()
        {
            oda = new OracleDataAccess();
        }
        //插入一条记录
        public void Insert(Tc_meal_comBE bean, ref string errString, int workID)
        {
            // Stays "0" on success; the procedure replaces it through the output parameter.
            string flag = "0";

            QueryParameterCollection paras = new QueryParameterCollection();

            paras.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paras.Add("p_com_id", bean.Com_id, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_meal_com", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // On a non-zero code a new ErrorBF is created and given the code, workID and errString
            // by reference; on "0" errString keeps its incoming value.
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //修改一条记录
        public void UpDate(Tc_meal_comBE bean, ref string errString, int workID)
        {
            // Identifies the link by p_meal_com_id and sends the remaining fields, including
            // p_place, for the procedure to apply.
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_meal_com_id", bean.Meal_com_id, DbType.Int32);
            paras.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paras.Add("p_com_id", bean.Com_id, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_place", bean.Place, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tc_meal_com", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // Same error path as Insert: a non-zero flag is resolved through ErrorBF into
            // errString.
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        //根据ID删除一条Tc_meal_com
        public void Delete(Tc_meal_comBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();

            // Delete sends only the link ID; the other fields of bean are not read.
            paras.Add("p_meal_com_id", bean.Meal_com_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tc_meal_com", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        //取所有Tc_meal_com
        public DataTable GetAll()
        {
            // Returns the ten listed columns of the link table in this order.
            string sqlstr = "select "
                          + " meal_com_id , "
                          + " meal_id , "
                          + " com_id , "
                          + " use_state_id , "
                          + " create_by , "
                          + " modify_by , "
                          + " place , "
                          + " memo , "
                          + " create_time , "
                          + " modify_time "
          + " from tc_meal_com";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
        //根据ID取一条数据
        public DataTable GetDateByID(int meal_com_id)
        {
            // The integer ID is appended to the query text, e.g. 7 gives "where meal_com_id = 7".
            string sqlstr = "select "
                           + " meal_com_id , "
                           + " meal_id , "
                           + " com_id , "
                           + " use_state_id , "
                           + " create_by , "
                           + " modify_by , "
                           + " place , "
                           + " memo , "
                           + " create_time , "
                           + " modify_time "
          + " from tc_meal_com where meal_com_id = " + meal_com_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
        //根据套餐号查询套餐与套餐子项

        public DataTable GetMealAndComInfo(int meal_Id)
        {
            // Returns the meal's price and discount columns next to each com_id and com_name that
            // the view holds for the given meal_id. The leading empty string only starts the
            // concatenation.
            string sqlstr = "" +
                " select "+
                " t.meal_id"+
                ",t.meal_name"+
                ",t.meal_price"+
                ",t.meal_payPrice"+
                ",t.meal_mPrice"+
                ",t.meal_discount"+
                ",t.meal_m_discount"+
                ",t.com_id"+
                 ",t.com_name " +
                " from v_Tc_Meal_Com_Selected t where t.meal_id= " + meal_Id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
    }
}
