/*
 * Mirrors Tc_com_group_detailBF for unions. tc_com_union_detail rows link a union ID to com_ids,
 * and UpDate replaces a union's members through upd_tc_com_union_detail. The reads return those
 * rows, in some cases joined to v_tc_com for names, and GetHuChiComList returns the other com_ids
 * that share any union with a given one.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 功能类型: 组合关联明细
    /// </summary>
    public class Tc_com_union_detailBF
    {
        private OracleDataAccess oda;

        public Tc_com_union_detailBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 获取互斥套餐ID
        /// </summary>
        /// <param name="com_Id">套餐Id</param>
        /// <returns></returns>
        public DataTable GetHuChiComList(int com_Id)
        {
            // Example: union 3 holds 8, 9 and union 4 holds 8, 6; com_Id 8 gives 6 and 9 in no
            // fixed order, and DISTINCT removes repeats of members shared by several unions. A
            // com_Id that is in no union gives an empty table.
            string sql = string.Format(@" select distinct t.com_id from tc_Com_union_Detail t where  
                                          t.tc_com_union_id in (select t.tc_com_union_id from tc_Com_union_Detail t where t.com_id={0})
                                          and t.com_id <> {0} ", com_Id);
            return oda.ExecuteDataset(sql).Tables[0];
        }
        public void UpDate(Tc_com_union_detailBE bean, ref string errString, int workID)
        {
            string p_flag = @"0";

            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tc_com_union_id", bean.Tc_com_union_id, DbType.Int32);
            // Com_id_str carries the whole member list as one string, whose format the procedure
            // parses.
            parameters.Add("p_com_id_str", bean.Com_id_str, DbType.String);
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_flag", p_flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            Int32 res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tc_com_union_detail", parameters);
            p_flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            // A non-zero flag does not throw; ErrorBF writes the message for that code into
            // errString, so callers read errString to detect failure.
            if (p_flag != "0")
            {
                ErrorBF eb = new ErrorBF();
                eb.GetErrStrByCode(p_flag.ToString(), ref errString, workID);

            }

        }
        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <param name="tc_com_union_id">编码</param>
        /// <returns>数据DataTable对象</returns>
        public DataTable GetDateByID(Int32 tc_com_union_id)
        {
            string sql = @"select  TC_COM_union_ID , COM_ID , CREATE_BY , CREATE_TIME from tc_com_union_detail where TC_COM_union_ID = " + tc_com_union_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];

        }

        public DataTable GetDataByID_LW(Int32 tc_com_union_id)
        {
            // The inner join leaves out detail rows whose COM_ID is missing from v_tc_com.
            string sql = @"select  a.COM_ID ,b.com_name,b.com_type_name from tc_com_union_detail a 
                           inner join v_tc_com b on  a.com_id = b.com_id where TC_COM_union_ID=" + tc_com_union_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];

        }
        /// <summary>
        /// 获取所有组套列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetComData()
        {
            // Returns every row of v_tc_com with no filter or ordering.
            string sql = @"select COM_ID,COM_NAME,COM_TYPE_NAME from v_tc_com";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
