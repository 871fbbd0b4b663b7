/*
 * Maintains xm_item_expressions rows through one OracleDataAccess per instance. Each write builds
 * a QueryParameterCollection from the bean, runs the ins_, upd_ or del_ stored procedure and reads
 * the output p_flag back. When the flag is not "0", ErrorBF.GetErrStrByCode puts the message for
 * that code into errString for workID. is_show, is_defalt_show and can_del are sent as Int32.
 * GetAll and GetDateByID return the first table of a SELECT over all thirteen columns, including
 * create_time and modify_time, which neither write passes.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Xm_item_expressionsBF
    {
        private OracleDataAccess oda;

        public Xm_item_expressionsBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Insert sends Create_by as the author; the row id, place and Modify_by are not passed.
        /// </summary>
        public void Insert(Xm_item_expressionsBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_item_id", bean.Item_id, DbType.Int32);
            pc.Add("p_create_by", bean.Create_by, DbType.Int32);
            pc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            pc.Add("p_expressions", bean.Expressions, DbType.String);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            pc.Add("p_is_show", bean.Is_show, DbType.Int32);
            pc.Add("p_can_del", bean.Can_del, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            // Direction Output lets the procedure write p_flag back, and Size 100 bounds the
            // string it can return.
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // insert
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_item_expressions", pc);
            flag = pc["p_flag"].Value.ToString();
            // 关闭会话
            oda.Close();
            // When the flag is "0", errString keeps whatever the caller passed in.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                //返回错误信息
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// UpDate locates the row by Item_expressions_id and adds Modify_by and place, which Insert
        /// does not send; item_id can also be changed here.
        /// </summary>
        public void UpDate(Xm_item_expressionsBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_item_expressions_id", bean.Item_expressions_id, DbType.Int32);
            pc.Add("p_item_id", bean.Item_id, DbType.Int32);
            pc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            pc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            pc.Add("p_expressions", bean.Expressions, DbType.String);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            pc.Add("p_is_show", bean.Is_show, DbType.Int32);
            pc.Add("p_can_del", bean.Can_del, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // update
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_item_expressions", pc);
            flag = pc["p_flag"].Value.ToString();
            // 关闭会话
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                //返回错误信息
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// Only the id is sent; the other fields of bean are not read.
        /// </summary>
        public void Delete(Xm_item_expressionsBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_item_expressions_id", bean.Item_expressions_id, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // delete
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_item_expressions", pc);
            flag = pc["p_flag"].Value.ToString();
            // 关闭会话
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                //返回错误信息
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        
        
        public DataTable GetAll()
        {
            string sql=@"select  item_expressions_id , item_id , create_by , modify_by , use_state_id , expressions , memo , place , is_show , is_defalt_show , create_time , modify_time , can_del from xm_item_expressions";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        
        
        public DataTable GetDateByID(int item_expressions_id)
        {
            // The int id is appended as digits, so 20 gives "where item_expressions_id = 20".
            string sql = @"select  item_expressions_id , item_id , create_by , modify_by , use_state_id , expressions , memo , place , is_show , is_defalt_show , create_time , modify_time , can_del from xm_item_expressions where item_expressions_id = " + item_expressions_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
