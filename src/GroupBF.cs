/*
 * Answers yes/no questions about groups by counting rows in tt_groups and the
 * v_tt_gr_batch_regist_client view through a QueryBF helper, and deletes a group through the
 * del_group_all stored procedure on its own OracleDataAccess connection. The three checks each
 * build a count query, read it with QueryBF.GetInt and treat any positive count as true. GetInt
 * returns -1 when no row comes back, and that also reads as false.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    public class GroupBF
    {
        /// <summary>
        /// Connection used only by DelGroupByID, which opens it just before the procedure call and
        /// closes it right after.
        /// </summary>
        private OracleDataAccess oda;
        private QueryBF query;
        private ErrorBF errBF;
        public GroupBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            errBF = new ErrorBF();
        }
        /// <summary>
        /// 团体是否有子团体
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public bool IsHasChild(int groupID)
        {
            string sql = "select count(group_id)  from tt_groups where father = " + groupID;
            int count = query.GetInt(sql);
            // A count query without grouping yields exactly one row, so count is zero or more
            // here; the -1 "no row" value from GetInt would also fall to false.
            if (count > 0)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 客户是否登记到了该团体
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        public bool IsClientReged(int groupID, int cid)
        {
            string sql = "select count(cid) from v_tt_gr_batch_regist_client  where cid = " + cid + " and group_id = " + groupID;
            int count = query.GetInt(sql);
            if (count > 0)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 团体下面是否登记了人
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public bool IsGroupReged(int groupID)
        {
            string sql = "select count(cid) from v_tt_gr_batch_regist_client  where  group_id = " + groupID;
            int count = query.GetInt(sql);
            if (count > 0)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 删除团体
        /// </summary>
        /// <param name="group_id"></param>
        /// <param name="errString"></param>
        public void DelGroupByID(int group_id,ref string errString,int workID)
        {
            string returns = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_group_id", group_id, DbType.Int32);
            parms.Add("p_flag", returns, DbType.String);
            // The procedure writes its status into p_flag; the "0" passed in only seeds the
            // parameter, and Size 100 limits the text it can hold.
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_group_all", parms);
            returns = parms["p_flag"].Value.ToString();
            oda.Close();
            // Any flag other than "0" is copied into errString as the error text; on "0" errString
            // keeps whatever the caller passed in.
            if (returns != "0")
            {
                errString = returns;
            }

        }
    }
}
