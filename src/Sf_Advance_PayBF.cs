/*
 * Reads advance-payment records from the Oracle view v_sf_advance_pay and adds new ones through
 * the ins_sf_advance_pay procedure. Each query uses the shared OracleDataAccess, binds any id as
 * an Oracle :name parameter and returns the first table. Insert reads back p_flag. Unlike the
 * classes that use ErrorBF, it copies a flag other than "0" straight into errString.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
	/// Description:	预交金 Biz类
    /// </summary>
    public class Sf_Advance_PayBF
    {
        /// <summary>
        /// One connection object per instance, opened and closed by each method in turn.
        /// </summary>
        private OracleDataAccess oda;

        public Sf_Advance_PayBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 得到全部预交金信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // No filter and no ORDER BY, so every payment comes back in the order the database
            // chooses.
            string sql = @"select advance_pay_id,advance_price,group_id,group_name,create_time,modify_time,memo,create_by,create_name,modify_by,modify_name from v_sf_advance_pay ";

            DataSet ds = new DataSet();
            // Opens only when closed, so a connection that is already open is reused.
            if (oda.IsClosed)
                oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据预交金ID获取预交金信息
        /// </summary>
        /// <param name="advance_pay_id">预交金ID</param>
        /// <returns></returns>
        public DataTable GetAllById(int advance_pay_id)
        {
            // "where 1=1" lets each condition start with "and". The :advance_pay_id placeholder is
            // bound by the parameter added below under the name without the colon.
            string sql = @"select advance_pay_id,advance_price,group_id,group_name,create_time,modify_time,memo,create_by,create_name,modify_by,modify_name from v_sf_advance_pay where 1=1
                           and advance_pay_id=:advance_pay_id";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("advance_pay_id", advance_pay_id, System.Data.DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            // One parameter is always added just above, so the parameterised branch is the one
            // that runs.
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
        /// 根据体检队ID获取预交金信息
        /// </summary>
        /// <param name="group_id">体检队ID</param>
        /// <returns></returns>
        public DataTable GetAllByGroupId(int group_id)
        {
            string sql = @"select advance_pay_id,advance_price,group_id,group_name,create_time,modify_time,memo,create_by,create_name,modify_by,modify_name from v_sf_advance_pay where 1=1
                           and group_id=:group_id";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("group_id", group_id, System.Data.DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            // group_id is always bound, so this branch always runs. The result holds every payment
            // row of that group.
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
        public void Insert(Sf_Advance_PayBE bean, ref string errString)
        {
            // Left as "0" on success, so errString changes only when the procedure reports a code.
            string flag = "0";
            //调用ORACLE存储过程插入
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_group_id", bean.Group_Id, DbType.Int32);
            parms.Add("p_advance_price", bean.Advance_Price, DbType.Decimal);
            // Creator and group are sent as Int32 ids, and the amount as Decimal so that it is not
            // rounded as a binary double.
            parms.Add("p_create_by", bean.Create_By, DbType.Int32);
            parms.Add("p_memo", bean.Memo, DbType.String);
            parms.Add("p_flag", flag, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_sf_advance_pay", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // The raw code is stored, e.g. a flag of "3" puts "3" in errString rather than
                // message text.
                errString = flag;
            }
        }
    }
}
