/*
 * Maintains combination unions in tc_com_union and the one-way links between combinations in
 * TC_COM_INNER. Creating, editing and deleting a union calls stored procedures whose output p_flag
 * must be "0"; otherwise the method throws with a fixed message. Insert and AddComJoin return the
 * new key from p_newCid. The link methods work together: GetSetedComList lists a combination's
 * current links with their join_id as KeyId, and GetNotSetedComList lists candidates in the same
 * columns. AddComJoin inserts a link and DelComJoin removes one by that KeyId.
 * GetFatherInnerComList reads links in the opposite direction.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 功能类型: 组合关联
    /// </summary>
    public class Tc_com_unionBF
    {
        private OracleDataAccess oda;

        public Tc_com_unionBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 新增组合关联数据
        /// </summary>
        /// <param name="bean">组合关联实体对象</param>
        public string Insert(Tc_com_unionBE bean, ref string errString, int workID)
        {
            string p_flag = @"0";
            string newID = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tc_com_union_name", bean.Tc_com_union_name, DbType.String);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            // p_flag and p_newCid become output parameters below, so the values the procedure
            // writes replace these initial ones.
            parameters.Add("p_flag", p_flag, DbType.String);
            parameters.Add("p_newCid", newID, DbType.Int32);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_newCid"].Direction = ParameterDirection.Output;
            // The output string needs a size; 100 bounds the flag text the procedure can return.
            parameters["p_flag"].Size = 100;
            oda.Open();
            Int32 res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_com_union", parameters);
            p_flag = parameters["p_flag"].Value.ToString();
            newID = parameters["p_newCid"].Value.ToString();
            oda.Close();
            // The flag is checked after Close, so a failing flag leaves the connection closed when
            // the exception is thrown.
            if (p_flag != "0")
            {
                throw new Exception("保存组合关联失败！");
            }
            return newID;
        }
        /// <summary>
        /// 修改组合关联数据
        /// </summary>
        /// <param name="bean">组合关联实体对象</param>
        public void UpDate(Tc_com_unionBE bean, ref string errString, int workID)
        {
            string p_flag = @"0";

            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tc_com_union_id", bean.Tc_com_union_id, DbType.Int32);
            parameters.Add("p_tc_com_union_name", bean.Tc_com_union_name, DbType.String);
            // Place is sent on update only; GetAll and GetDateByID sort by it.
            parameters.Add("p_place", bean.Place, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_flag", p_flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            Int32 res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tc_com_union", parameters);
            p_flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                throw new Exception("修改组合关联失败！");
            }

        }

        /// <summary>
        /// 删除组合关联
        /// </summary>
        /// <param name="bean">组合关联实体对象</param>
        public void Delete(Tc_com_unionBE bean, ref string errString, int workID)
        {
            string p_flag = @"0";

            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_tc_com_union_id", bean.Tc_com_union_id, DbType.Int32);
            parameters.Add("p_flag", p_flag, DbType.String);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            Int32 res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tc_com_union", parameters);
            p_flag = parameters["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                throw new Exception("删除组合关联失败！");

            }
        }
        /// <summary>
        /// 取得所有组合关联列表
        /// </summary>	
        /// <returns>组合关联dataTable对象</returns>
        public DataTable GetAll()
        {
            // Unlike Tc_com_groupBF.GetAll, only rows with USE_STATE_ID 1 are returned, still
            // ordered by PLACE.
            string sql = @"select  TC_COM_union_ID , TC_COM_union_NAME ,Memo, PLACE , USE_STATE_ID , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from tc_com_union where USE_STATE_ID=1 order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <param name="tc_com_union_id">编码</param>
        /// <returns>数据DataTable对象</returns>
        public DataTable GetDateByID(Int32 tc_com_union_id)
        {
            // The ID is appended as an integer; an unknown ID gives an empty table.
            string sql = @"select  TC_COM_union_ID , TC_COM_union_NAME , PLACE , USE_STATE_ID ,Memo, CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from tc_com_union where TC_COM_union_ID = " + tc_com_union_id + " order by place";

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
            // Substring match on PYM, so "lx" finds "alxb"; this select leaves out Memo.
            string sql = @"select  TC_COM_union_ID , TC_COM_union_NAME , PLACE , USE_STATE_ID , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from tc_com_union where pym like '%' || :p_pym || '%'";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_pym", pym, DbType.String);

            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取所有套餐列表（待选）
        /// </summary>
        /// <returns></returns>
        public DataTable GetComList()
        {
            // For each combination in v_tc_com, the correlated count looks for TC_COM_INNER rows
            // where it is the parent com_id. Decode gives '' for a count of 0 and the marker text
            // for any other count, so IsSet flags combinations that already have links.
            string sql = @" select com_id,com_name,com_type_name,decode((select count(*) from TC_COM_INNER where com_id=t.com_id),0,'','已关联') as IsSet from v_tc_com t ";
            return oda.ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 获取已设置关联的ID
        /// </summary>
        /// <param name="com_id"></param>
        /// <returns></returns>
        public DataTable GetSetedComList(int com_id)
        {
            // Joins on com_id_join, so each row describes the linked combination, not com_id
            // itself. KeyId is the link's join_id, the value DelComJoin expects.
            string sql = string.Format(@"  select t.join_id as KeyId,tt.com_id,tt.com_name,tt.com_type_name,tt.pym from TC_COM_INNER t inner join v_tc_com tt on t.com_id_join = tt.com_id where t.com_id={0}", com_id);
            return oda.ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 获取未设置关联的ID
        /// </summary>
        /// <param name="com_id"></param>
        /// <returns></returns>
        public DataTable GetNotSetedComList(int com_id,int setCount)
        {
            string sql = string.Empty;
            // setCount comes from the caller and only chooses the query. At 0 the NOT IN subquery
            // is skipped, so any links that exist anyway are not excluded.
            if (setCount == 0 )
            {
                // KeyId is a constant 0 so the columns match GetSetedComList; the combination is
                // excluded from its own candidates.
                sql = string.Format(@" select 0 as KeyId, com_id,com_name,com_type_name,pym from v_tc_com t where t.com_id <> {0} ", com_id);
            }
            else
            {
                // Example: combination 10 is linked to 11 and 12 and setCount is 2, so every
                // combination except 10, 11 and 12 is returned.
                sql = string.Format(@" select 0 as KeyId, com_id,com_name,com_type_name,pym from v_tc_com t where t.com_id not in (select com_id_join from TC_COM_INNER a where a.com_id={0}) and t.com_id <> {1} ", com_id,com_id);
            }
            
            return oda.ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 获取将该com_id作为关联项目的父套餐ID
        /// </summary>
        /// <param name="com_id"></param>
        /// <returns></returns>
        public DataTable GetFatherInnerComList(int com_id)
        {
            // Reverse lookup: finds the parent com_id of every link whose com_id_join is the given
            // one, taking the name from tc_com rather than v_tc_com.
            string sql = string.Format(@" select t.com_id, tc.com_name from TC_COM_INNER t inner join tc_com tc on t.com_id = tc.com_id where t.com_id_join ={0} ", com_id);
            return oda.ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 添加套餐联项设置
        /// </summary>
        /// <param name="com_id"></param>
        /// <param name="com_id_join"></param>
        /// <returns></returns>
        public string AddComJoin(int com_id, int com_id_join)
        {
            string p_flag = @"0";
            string newID = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_com_id", com_id, DbType.Int32);
            parameters.Add("p_com_id_join", com_id_join, DbType.Int32);
            parameters.Add("p_flag", p_flag, DbType.String);
            parameters.Add("p_newCid", newID, DbType.Int32);
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_newCid"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;
            oda.Open();
            // Adds one link from com_id to com_id_join and returns its new key from p_newCid; a
            // non-zero flag throws below.
            Int32 res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_com_inner", parameters);
            p_flag = parameters["p_flag"].Value.ToString();
            newID = parameters["p_newCid"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                throw new Exception("组合关联设置失败！");
            }
            return newID;
        }

        public string DelComJoin(int keyId)
        {
            string result = string.Empty;
            // keyId is the join_id from GetSetedComList's KeyId column; the integer is formatted
            // into the DELETE text.
            string sql = string.Format(@" delete from TC_COM_INNER where join_id={0} ", keyId);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                oda.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                // Failures are not rethrown; the message becomes the return value. An empty result
                // means the delete ran without an exception, which also holds for a keyId that
                // matches no row.
                result = ex.Message;
            }
            finally
            {
                // Closes the connection whether or not the delete threw.
                oda.Close();
            }
            return result;
        }
    }
}
