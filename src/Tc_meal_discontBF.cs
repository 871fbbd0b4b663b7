/*
 * Stores and reads time-bounded discounts for meals through one OracleDataAccess object per
 * instance. Each write sends the record's fields, including start and end times as DateTime
 * parameters, to a stored procedure and reads back the output flag p_flag. Any value but "0" is
 * passed, with the worker ID, to ErrorBF.GetErrStrByCode to fill errString. GetAll and GetDateByID
 * select the discount table's columns and return the first table of the result.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tc_meal_discontBF
    {
        private OracleDataAccess oda;

        public Tc_meal_discontBF()
        {
            oda = new OracleDataAccess();
        }
        //插入一条记录
        public void Insert(Tc_meal_discontBE bean, ref string errString, int workID)
        {
            // "0" means success; the stored procedure overwrites it through the output parameter.
            string flag = "0";

            QueryParameterCollection paras = new QueryParameterCollection();

            paras.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_discount", bean.Discount, DbType.Decimal);
            // Start and end go to the procedure as DateTime values; nothing here compares them, so
            // any ordering rule is left to the procedure.
            paras.Add("p_dis_start_time", bean.Dis_start_time, DbType.DateTime);
            paras.Add("p_dis_end_time", bean.Dis_end_time, DbType.DateTime);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_meal_discont", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // A non-zero code is resolved by ErrorBF into errString; on "0" errString is left
            // unchanged.
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //修改一条记录
        public void UpDate(Tc_meal_discontBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            // Keys on p_meal_discont_id and also sends p_place and p_modify_by, which Insert does
            // not send.
            paras.Add("p_meal_discont_id", bean.Meal_discont_id, DbType.Int32);
            paras.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_discount", bean.Discount, DbType.Decimal);
            paras.Add("p_dis_start_time", bean.Dis_start_time, DbType.DateTime);
            paras.Add("p_dis_end_time", bean.Dis_end_time, DbType.DateTime);
            paras.Add("p_place", bean.Place, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tc_meal_discont", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // Error handling matches Insert, with workID passed on to ErrorBF.
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        //根据ID删除一条Tc_meal_discont
        public void Delete(Tc_meal_discontBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();

            // Only the discount ID is sent; other bean fields are ignored.
            paras.Add("p_meal_discont_id", bean.Meal_discont_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tc_meal_discont", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        //取所有Tc_meal_discont
        public DataTable GetAll()
        {
            // Returns the twelve listed columns of the discount table in this order.
            string sqlstr = "select "
                          + " meal_discont_id , "
                          + " meal_id , "
                          + " use_state_id , "
                          + " create_by , "
                          + " modify_by , "
                          + " discount , "
                          + " dis_start_time , "
                          + " dis_end_time , "
                          + " place , "
                          + " memo , "
                          + " create_time , "
                          + " modify_time "
          + " from tc_meal_discont";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
        //根据ID取一条数据
        public DataTable GetDateByID(int meal_discont_id)
        {
            // The ID is appended to the text, e.g. 5 gives "where meal_discont_id = 5".
            string sqlstr = "select "
                           + " meal_discont_id , "
                           + " meal_id , "
                           + " use_state_id , "
                           + " create_by , "
                           + " modify_by , "
                           + " discount , "
                           + " dis_start_time , "
                           + " dis_end_time , "
                           + " place , "
                           + " memo , "
                           + " create_time , "
                           + " modify_time "
          + " from tc_meal_discont where meal_discont_id = " + meal_discont_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
    }
}
