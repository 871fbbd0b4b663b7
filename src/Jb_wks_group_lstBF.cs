/*
 * Maintains jb_wks_group_lst, where each group has a parent_id and an order_id. Insert, UpDate and
 * Delete run stored procedures between oda.Open and oda.Close and then check the string output
 * p_flag. A value other than "0" goes with workID to ErrorBF, which may fill errString. GetAll
 * returns the groups sorted by parent and then by order, GetDateByID returns one group by key, and
 * GetMaxId returns the highest wks_group_id or 0.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_wks_group_lstBF
    {
        OracleDataAccess oda;
        public Jb_wks_group_lstBF()
        {
            this.oda = new OracleDataAccess();
        }

        public void Insert(CheckUpBE.Jb_wks_group_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Insert sends name, parent and use flag but no order_id; only UpDate passes
            // p_order_id.
            qpc.Add("p_wks_group_name", bean.Wks_group_name, DbType.String);

            qpc.Add("p_parent_id", bean.Parent_id, DbType.Int32);

            qpc.Add("p_use_flag", bean.Use_flag, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            // The procedure reports its result code here; a string output needs a buffer size, and
            // 100 is used.
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_wks_group_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            // Only the exact text "0" is success; any other code, such as "7", is passed on
            // unchanged with workID.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void UpDate(CheckUpBE.Jb_wks_group_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_wks_group_id", bean.Wks_group_id, DbType.Int32);

            qpc.Add("p_wks_group_name", bean.Wks_group_name, DbType.String);

            qpc.Add("p_parent_id", bean.Parent_id, DbType.Int32);

            // This is the only write that sends order_id.
            qpc.Add("p_order_id", bean.Order_id, DbType.Int32);

            qpc.Add("p_use_flag", bean.Use_flag, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_wks_group_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
               
            }
        }

        public void Delete(CheckUpBE.Jb_wks_group_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Only the key is sent; the other bean fields play no part in Delete.
            qpc.Add("p_wks_group_id", bean.Wks_group_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_wks_group_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
               
            }
        }

        public DataTable GetAll()
        {
            // Rows sort by parent_id and then order_id, so groups with the same parent sit
            // together in order. Parents 0, 0 and 5 with orders 2, 1 and 1 come out as (0,1),
            // (0,2), (5,1).
            string SQL = "select  wks_group_id , wks_group_name , parent_id , order_id , use_flag from jb_wks_group_lst order by parent_id,order_id";
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int wks_group_id)
        {
            // The key is appended as integer text, so id 3 gives "... where wks_group_id = 3".
            string SQL = "select  wks_group_id , wks_group_name , parent_id , order_id , use_flag from jb_wks_group_lst where wks_group_id = " + wks_group_id;
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }

        public int GetMaxId()
        {
            // An aggregate with no group by returns exactly one row, so Rows[0] exists even when
            // the table is empty. Ids 3, 7 and 12 give 12.
            string SQL = " select max(wks_group_id) as maxId from jb_wks_group_lst ";
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);

            // max() over an empty table gives DBNull, and Convert.ToInt32 throws on it, so 0 is returned then.
            object maxId = ds.Tables[0].Rows[0][0];
            return maxId == DBNull.Value ? 0 : Convert.ToInt32(maxId);
        }
    }
}
