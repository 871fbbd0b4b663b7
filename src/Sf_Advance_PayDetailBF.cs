/*
 * Reads payment detail rows from the Oracle view v_sf_advance_pay_detail, filtered by payment id,
 * by group id or by both, and adds detail rows through two stored procedures. Insert links a
 * detail to an existing payment through Advance_Pay_Id. Insert2 sends a group id in its place to
 * ins_sf_advance_pay_detail2. Every method opens the shared OracleDataAccess before its call and
 * closes it afterwards. The inserts copy a flag other than "0" into errString without translating
 * it.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Sf_Advance_PayDetailBF
    {
        /// <summary>
        /// Shared by all methods of this instance; each method opens it before its call and closes
        /// it after.
        /// </summary>
        private OracleDataAccess oda;
        public Sf_Advance_PayDetailBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 根据预交金ID获取该笔交易明细
        /// </summary>
        /// <param name="advance_pay_id">预交金ID</param>
        /// <returns></returns>
        public DataTable GetAllById(int advance_pay_id)
        {
            // All details of one payment, with no ORDER BY, so the row order is up to the
            // database.
            string sql = @"select advance_pay_detail_id,advance_pay_id,advance_detail_price,pay_direction,create_by,create_name,create_time,memo,group_id,group_name from v_sf_advance_pay_detail where 1=1
                           and advance_pay_id=:advance_pay_id";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("advance_pay_id", advance_pay_id, System.Data.DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            // The id parameter is always present, so the parameterised branch always runs.
            if (parms.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parms);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据体检队ID获取交易明细(按交易时间排序)
        /// </summary>
        /// <param name="group_id">体检队ID</param>
        /// <returns></returns>
        public DataTable GetAllByGroupId(int group_id)
        {
            // Ordered by create_time, so a group's details come back in the order they were
            // recorded. This is the one query in this class with a set order.
            string sql = @"select group_id,group_name,advance_pay_detail_id,advance_pay_id,advance_detail_price,pay_direction,create_by,create_name,create_time,memo from v_sf_advance_pay_detail where 1=1
                           and group_id=:group_id order by create_time";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("group_id", group_id, System.Data.DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (parms.Count > 0)
            {
                // group_id is always bound, so this is the path taken.
                ds = oda.ExecuteDataset(CommandType.Text, sql, parms);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据体检队ID和预交金ID获取交易明细
        /// </summary>
        /// <param name="group_id">体检队ID</param>
        /// <returns></returns>
        public DataTable GetAllByGroupAndAdvancePayId(int group_id,int advance_pay_id)
        {
            // A row must match both ids. A payment id that belongs to another group gives an empty
            // table.
            string sql = @"select advance_pay_detail_id,advance_pay_id,advance_detail_price,pay_direction,create_by,create_name,create_time,memo,group_id,group_name from v_sf_advance_pay_detail where 1=1
                           and group_id=:group_id and advance_pay_id=:advance_pay_id";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("group_id", group_id, System.Data.DbType.Int32);
            parms.Add("advance_pay_id", advance_pay_id, System.Data.DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            // Two parameters are always present here, so the first branch runs.
            if (parms.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parms);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 添加预交金
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        public void Insert(Sf_Advance_Pay_DetailBE bean, ref string errString)
        {
            string flag = "0";
            //调用ORACLE存储过程插入
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_advance_pay_id", bean.Advance_Pay_Id, DbType.Int32);
            parms.Add("p_advance_detail_price", bean.Advance_Detail_Price, DbType.Decimal);
            // Pay_Direction is passed through as a string; this code does not check its value.
            parms.Add("p_pay_direction", bean.Pay_Direction, DbType.String);
            parms.Add("p_create_by", bean.Create_By, DbType.Int32);
            parms.Add("p_memo",bean.Memo,DbType.String);
            parms.Add("p_flag", flag, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            // The procedure's flag decides success; the returned row count is not looked at.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_sf_advance_pay_detail", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // The raw flag text is what errString receives, e.g. "3", not a message.
                errString = flag;
            }
        }

        /// <summary>
        /// 添加预交金
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        public void Insert2(Sf_Advance_Pay_DetailBE bean,int group_id, ref string errString)
        {
            string flag = "0";
            //调用ORACLE存储过程插入
            QueryParameterCollection parms = new QueryParameterCollection();
            // The group_id argument takes the place of bean.Advance_Pay_Id, which this method does
            // not send.
            parms.Add("p_group_id", group_id, DbType.Int32);
            parms.Add("p_advance_detail_price", bean.Advance_Detail_Price, DbType.Decimal);
            parms.Add("p_pay_direction", bean.Pay_Direction, DbType.String);
            parms.Add("p_create_by", bean.Create_By, DbType.Int32);
            parms.Add("p_memo", bean.Memo, DbType.String);
            parms.Add("p_flag", flag, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            // A separate procedure, ins_sf_advance_pay_detail2, receives the group id.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_sf_advance_pay_detail2", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // As in Insert, the untranslated flag is stored.
                errString = flag;
            }
        }
    }
}
