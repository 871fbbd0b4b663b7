/*
 * Stores and reads discounts attached to individual items, keeping one OracleDataAccess object per
 * instance. Insert and UpDate send the discount, the start and end times, and the is_show and
 * can_del values to stored procedures, while Delete sends only the discount ID. Each write reads
 * the output flag p_flag. For any value other than "0", it passes the flag with the worker ID to
 * ErrorBF.GetErrStrByCode, which sets errString by reference. Three read methods select the same
 * fourteen columns with no filter, by discount ID, or by item ID.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Xm_item_discontBF
    {
        private OracleDataAccess oda;

        public Xm_item_discontBF()
        {
            oda = new OracleDataAccess();
        }
        //插入一条记录
        public void Insert(Xm_item_discontBE bean, ref string errString, int workID)
        {
            // "0" marks success; the procedure returns its own code through p_flag.
            string flag = "0";

            QueryParameterCollection paras = new QueryParameterCollection();

            paras.Add("p_item_id", bean.Item_id, DbType.Int32);
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_discount", bean.Discount, DbType.Decimal);
            paras.Add("p_start_time", bean.Start_time, DbType.DateTime);
            paras.Add("p_end_time", bean.End_time, DbType.DateTime);
            paras.Add("p_memo", bean.Memo, DbType.String);
            // is_show and can_del are passed as integers straight from the bean, with no value
            // check here.
            paras.Add("p_is_show", bean.Is_show, DbType.Int32);
            paras.Add("p_can_del", bean.Can_del, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_item_discont", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // A non-zero flag is turned into a message by ErrorBF with workID; a "0" leaves
            // errString as passed in.
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //修改一条记录
        public void UpDate(Xm_item_discontBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            // Keys on p_item_discont_id. The parameters match Insert's, with p_modify_by in place
            // of p_create_by and p_place added.
            paras.Add("p_item_discont_id", bean.Item_discont_id, DbType.Int32);
            paras.Add("p_item_id", bean.Item_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_discount", bean.Discount, DbType.Decimal);
            paras.Add("p_start_time", bean.Start_time, DbType.DateTime);
            paras.Add("p_end_time", bean.End_time, DbType.DateTime);
            paras.Add("p_place", bean.Place, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_is_show", bean.Is_show, DbType.Int32);
            paras.Add("p_can_del", bean.Can_del, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_item_discont", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // Same error path as Insert.
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        //根据ID删除一条Xm_item_discont
        public void Delete(Xm_item_discontBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();

            // Delete sends only the discount ID; other bean fields are not read.
            paras.Add("p_item_discont_id", bean.Item_discont_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);

            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;

            oda.Open();
            int rtn = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_item_discont", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        //取所有Xm_item_discont
        public DataTable GetAll()
        {
            // Returns the fourteen listed columns of the item discount table in this order.
            string sqlstr = "select "
                          + " item_discont_id , "
                          + " item_id , "
                          + " create_by , "
                          + " modify_by , "
                          + " use_state_id , "
                          + " discount , "
                          + " start_time , "
                          + " end_time , "
                          + " memo , "
                          + " place , "
                          + " create_time , "
                          + " modify_time , "
                          + " is_show , "
                          + " can_del "
          + " from xm_item_discont";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
        //根据ID取一条数据
        public DataTable GetDateByID(int item_discont_id)
        {
            // The ID is appended to the text, e.g. 9 gives "where item_discont_id = 9".
            string sqlstr = "select "
                           + " item_discont_id , "
                           + " item_id , "
                           + " create_by , "
                           + " modify_by , "
                           + " use_state_id , "
                           + " discount , "
                           + " start_time , "
                           + " end_time , "
                           + " memo , "
                           + " place , "
                           + " create_time , "
                           + " modify_time , "
                           + " is_show , "
                           + " can_del "
          + " from xm_item_discont where item_discont_id = " + item_discont_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }

        //根据Item_Id查折扣
        public Object GetDateByItem_ID(int item_id)
        {
            // Filters on item_id rather than the discount's own ID, so an item with several
            // discount rows yields several rows.
            string sqlstr = "select "
                           + " item_discont_id , "
                           + " item_id , "
                           + " create_by , "
                           + " modify_by , "
                           + " use_state_id , "
                           + " discount , "
                           + " start_time , "
                           + " end_time , "
                           + " memo , "
                           + " place , "
                           + " create_time , "
                           + " modify_time , "
                           + " is_show , "
                           + " can_del "
          + " from xm_item_discont where item_id = " + item_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            // The DataTable is returned typed as Object, so a caller needs a cast to DataTable to
            // use it as a table.
            return ds.Tables[0];
        }
    }
}
