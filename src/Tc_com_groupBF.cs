/*
 * Creates, edits, deletes and reads groups in the tc_com_group table. Writes go through the stored
 * procedures ins_tc_com_group, upd_tc_com_group and del_tc_com_group, which report their result in
 * an output p_flag. A p_flag of "0" means success; any other value makes the method throw with a
 * fixed message. Reads run plain SELECTs on the same OracleDataAccess instance and return the
 * first table of the result. Insert returns the new group's ID, read from the p_newCid output
 * parameter.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 功能类型: 组合分组
    /// </summary>
    public class Tc_com_groupBF
    {
        /// <summary>
        /// Connection wrapper reused by every method of this instance.
        /// </summary>
        private OracleDataAccess oda;

        public Tc_com_groupBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 新增组合分组数据
        /// </summary>
        /// <param name="bean">组合分组实体对象</param>
        public string Insert(Tc_com_groupBE bean, ref string errString, int workID)
        {
            string p_flag = @"0";
            string newID = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tc_com_group_name", bean.Tc_com_group_name, DbType.String);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            // p_flag starts as "0" but is made an output parameter below, so the value the
            // procedure writes replaces it.
            parameters.Add("p_flag", p_flag, DbType.String);
            parameters.Add("p_newCid", newID, DbType.Int32);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_newCid"].Direction = ParameterDirection.Output;
            // An output string parameter needs a size for the provider to hold the returned text;
            // 100 characters bounds the flag value.
            parameters["p_flag"].Size = 100;
            oda.Open();
            Int32 res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_com_group", parameters);
            // Output values are read after ExecuteNonQuery returns. p_newCid comes back as an
            // object and is turned into a string, so the method returns text such as "42" rather
            // than an int.
            p_flag = parameters["p_flag"].Value.ToString();
            newID = parameters["p_newCid"].Value.ToString();
            oda.Close();
            // The flag is tested after Close, so a non-zero flag leaves the connection closed
            // before the exception propagates.
            if (p_flag != "0")
            {
                throw new Exception("保存组合分组失败！");
            }
            return newID;
        }
        /// <summary>
        /// 修改组合分组数据
        /// </summary>
        /// <param name="bean">组合分组实体对象</param>
        public void UpDate(Tc_com_groupBE bean, ref string errString, int workID)
        {
            string p_flag = @"0";

            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tc_com_group_id", bean.Tc_com_group_id, DbType.Int32);
            parameters.Add("p_tc_com_group_name", bean.Tc_com_group_name, DbType.String);
            // Unlike Insert, an update also sends Place, the column that GetAll and GetDateByID
            // sort by.
            parameters.Add("p_place", bean.Place, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_flag", p_flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            Int32 res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tc_com_group", parameters);
            p_flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                throw new Exception("修改组合分组失败！");
            }

        }

        /// <summary>
        /// 删除组合分组
        /// </summary>
        /// <param name="bean">组合分组实体对象</param>
        public void Delete(Tc_com_groupBE bean, ref string errString, int workID)
        {
            string p_flag = @"0";

            QueryParameterCollection parameters = new QueryParameterCollection();
            // Delete needs only the group ID from the bean; its other fields are not sent.
            parameters.Add("p_tc_com_group_id", bean.Tc_com_group_id, DbType.Int32);
            parameters.Add("p_flag", p_flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            Int32 res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tc_com_group", parameters);
            p_flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                throw new Exception("删除组合分组失败！");
                
            }
        }
        /// <summary>
        /// 取得所有组合分组列表
        /// </summary>	
        /// <returns>组合分组dataTable对象</returns>
        public DataTable GetAll()
        {
            // Returns groups in every use state, sorted by PLACE.
            string sql = @"select  TC_COM_GROUP_ID , TC_COM_GROUP_NAME ,Memo, PLACE , USE_STATE_ID , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from tc_com_group  order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <param name="tc_com_group_id">编码</param>
        /// <returns>数据DataTable对象</returns>
        public DataTable GetDateByID(Int32 tc_com_group_id)
        {
            // The integer ID is appended to the SQL text; an unknown ID yields an empty table
            // rather than an exception.
            string sql = @"select  TC_COM_GROUP_ID , TC_COM_GROUP_NAME , PLACE , USE_STATE_ID ,Memo, CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from tc_com_group where TC_COM_GROUP_ID = " + tc_com_group_id + " order by place";

            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);

            return ds.Tables[0];

        }
        /// <summary>
        /// 根据拼音简码检索
        /// </summary>
        /// <param name="pym"></param>
        /// <returns></returns>
        public DataTable GetDateByPym(string pym)
        {
            // Substring match on the PYM column: pym "zh" matches a stored "azhb" as well as "zh".
            // Unlike GetDateByID, this select omits Memo and has no ordering.
            string sql = @"select  TC_COM_GROUP_ID , TC_COM_GROUP_NAME , PLACE , USE_STATE_ID , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from tc_com_group where pym like '%' || :p_pym || '%'";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_pym", pym, DbType.String);

            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);

            return ds.Tables[0];
        }
    }
}
