/*
 * Stores and reads person-creation rules in Oracle. Writes call stored procedures, and reads run
 * SQL text against the Vfw_perscreaterule view. Each write builds a QueryParameterCollection of
 * inputs plus a string output p_flag. It then opens the shared oda object, runs the procedure,
 * reads p_flag and closes. A p_flag of "0" counts as success and leaves errString alone. Any other
 * code goes, with workID, to ErrorBF.GetErrStrByCode, which receives errString by reference. Reads
 * return the first table of the DataSet that ExecuteDataset builds.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Fw_perscreateruleBF
    {
        /// <summary>
        /// One OracleDataAccess per instance, created in the constructor and reused by every
        /// method, so each write opens and closes this same object around its procedure call.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_perscreateruleBF()
        {
            this.oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入参检人员创建规则
        /// </summary>
        /// <param name="bean">插入参检人员创建规则对象</param>
        /// <param name="errString">异常</param>
        public void Insert(Fw_perscreateruleBE bean, ref string errString, int workID)
        {
            // Seeded with "0", the same text that means success after the call; before the call it
            // only fills the output parameter's initial value.
            string strFlag = "0";
            QueryParameterCollection fw_perscreateruleParam = new QueryParameterCollection();
            // Unlike UpDate, Insert sends no p_percrerule_id or p_place, and no new id is read
            // back, so the caller does not learn the new row's key from this method.
            fw_perscreateruleParam.Add("p_percreruletype_id", bean.Percreruletype_id, DbType.Int32);
            fw_perscreateruleParam.Add("p_rulename", bean.Rulename, DbType.String);
            fw_perscreateruleParam.Add("p_rulesql", bean.Rulesql, DbType.String);
            fw_perscreateruleParam.Add("p_grpidfieldname", bean.Grpidfieldname, DbType.String);
            fw_perscreateruleParam.Add("p_cusidfieldname", bean.Cusidfieldname, DbType.String);
            fw_perscreateruleParam.Add("p_isuse", bean.Isuse, DbType.Int32);
            fw_perscreateruleParam.Add("p_create_by_id", bean.Create_by_id, DbType.Int32);
            fw_perscreateruleParam.Add("p_flag", strFlag, DbType.String);
            // Marking p_flag as Output lets ins_fw_perscreaterule write its result code back into
            // this collection, replacing the "0" bound before the call.
            fw_perscreateruleParam["p_flag"].Direction = ParameterDirection.Output;
            // Output string parameters need a buffer size; a result code longer than 100
            // characters cannot come back through p_flag.
            fw_perscreateruleParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_perscreaterule", fw_perscreateruleParam);
            // Read after ExecuteNonQuery, once the output value has been filled in; the code is
            // compared as text, so only the exact string "0" counts as success.
            strFlag = (fw_perscreateruleParam["p_flag"].Value).ToString();
            this.oda.Close();
            // errString is assigned only on a non-"0" code, so a caller that passes in leftover
            // text still sees it after a successful call and should clear it first.
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新参检人员创建规则
        /// </summary>
        /// <param name="bean">更新参检人员创建规则对象</param>
        /// <param name="errString">异常</param>
        public void UpDate(Fw_perscreateruleBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perscreateruleParam = new QueryParameterCollection();
            // UpDate picks the row by p_percrerule_id and, unlike Insert, also sends p_place and
            // p_modify_by_id in place of p_create_by_id.
            fw_perscreateruleParam.Add("p_percrerule_id", bean.Percrerule_id, DbType.Int32);
            fw_perscreateruleParam.Add("p_percreruletype_id", bean.Percreruletype_id, DbType.Int32);
            fw_perscreateruleParam.Add("p_rulename", bean.Rulename, DbType.String);
            fw_perscreateruleParam.Add("p_rulesql", bean.Rulesql, DbType.String);
            fw_perscreateruleParam.Add("p_grpidfieldname", bean.Grpidfieldname, DbType.String);
            fw_perscreateruleParam.Add("p_cusidfieldname", bean.Cusidfieldname, DbType.String);
            fw_perscreateruleParam.Add("p_isuse", bean.Isuse, DbType.Int32);
            fw_perscreateruleParam.Add("p_place", bean.Place, DbType.Int32);
            fw_perscreateruleParam.Add("p_modify_by_id", bean.Modify_by_id, DbType.Int32);
            fw_perscreateruleParam.Add("p_flag", strFlag, DbType.String);
            fw_perscreateruleParam["p_flag"].Direction = ParameterDirection.Output;
            fw_perscreateruleParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_perscreaterule", fw_perscreateruleParam);
            strFlag = (fw_perscreateruleParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除参检人员创建规则
        /// </summary>
        /// <param name="bean">删除参检人员创建规则对象</param>
        /// <param name="errString">异常</param>
        public void Delete(Fw_perscreateruleBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perscreateruleParam = new QueryParameterCollection();
            // Only Percrerule_id is sent, so a bean with just that property set is enough to
            // delete the row.
            fw_perscreateruleParam.Add("p_percrerule_id", bean.Percrerule_id, DbType.Int32);
            fw_perscreateruleParam.Add("p_flag", strFlag, DbType.String);
            fw_perscreateruleParam["p_flag"].Direction = ParameterDirection.Output;
            fw_perscreateruleParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_perscreaterule", fw_perscreateruleParam);
            strFlag = (fw_perscreateruleParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 读取所有参检人员创建规则表 返回DataTable表
        /// </summary>
        /// <returns>返回DataTable表</returns>
        public DataTable GetAll()
        {
            // The view adds PERCRERULETYPE_NAME next to the rule's own columns; there is no WHERE
            // or ORDER BY, so every rule comes back in database order.
            string sqlQuery = @" select  PERCRERULE_ID , PERCRERULETYPE_ID ,PERCRERULETYPE_NAME, RULENAME , RULESQL , GRPIDFIELDNAME , CUSIDFIELDNAME , ISUSE , PYM , PLACE , CREATE_BY_ID , MODIFY_BY_ID , CREATE_TIME , MODIFY_TIME from Vfw_perscreaterule ";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            // This single SELECT yields one table; Tables[0] is that table, and it is empty rather
            // than missing when there are no rules.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID读取参检人员创建规则表数据
        /// </summary>
        /// <param name="percrerule_id">参检人员创建规则id</param>
        /// <returns>返回DataTable表</returns>
        public DataTable GetDateByID(int percrerule_id)
        {
            // The int is appended as text, so percrerule_id = 12 gives "where PERCRERULE_ID = 12";
            // an unknown id returns an empty table.
            string sqlQuery = @"select  PERCRERULE_ID , PERCRERULETYPE_ID ,PERCRERULETYPE_NAME, RULENAME , RULESQL , GRPIDFIELDNAME , CUSIDFIELDNAME , ISUSE , PYM , PLACE , CREATE_BY_ID , MODIFY_BY_ID , CREATE_TIME , MODIFY_TIME from vfw_perscreaterule where PERCRERULE_ID = " + percrerule_id;


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }
        /// <summary>
        /// 读取所有参检人员创建规则表 返回DataTable表--获取不存在于某分组中的创建规则
        /// </summary>
        /// <returns>返回DataTable表</returns>
        public DataTable GetAllNotInDY(int grouptype_id)
        {
            // Returns the rules not yet linked to a group type: with grouptype_id = 3, any rule
            // whose id appears in an FW_GrpTyp_PerCreRul row with GroupType_Id=3 is left out.
            // Under SQL NOT IN rules, a null PerCreRule_Id from the subquery makes the condition
            // unknown for every row, giving an empty table. Fewer columns than GetAll: no ISUSE,
            // PLACE, PYM or audit fields.
            string sqlQuery = @" select  PERCRERULE_ID , PERCRERULETYPE_ID ,PERCRERULETYPE_NAME, RULENAME , GRPIDFIELDNAME , CUSIDFIELDNAME, RULESQL   from Vfw_perscreaterule "
                              + @" where PerCreRule_Id not in( select PerCreRule_Id from FW_GrpTyp_PerCreRul where GroupType_Id=" + grouptype_id + " )  ";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }


        /// <summary>
        /// 读取所有参检人员创建规则表 返回DataTable表--获取不存在于某时间规则中的创建规则
        /// </summary>
        /// <returns>返回DataTable表</returns>
        public DataTable GetAllNotInToDY(int timeRule_Name_Id)
        {
            // Same shape as GetAllNotInDY, but leaves out rules already tied to the given
            // TimeRule_NameId in FW_PerCreTimeRule_Name.
            string sqlQuery = @" select  PERCRERULE_ID , PERCRERULETYPE_ID ,PERCRERULETYPE_NAME, RULENAME , GRPIDFIELDNAME , CUSIDFIELDNAME, RULESQL   from Vfw_perscreaterule "
                              + @" where PerCreRule_Id not in( select PerCreRule_Id from FW_PerCreTimeRule_Name where TimeRule_NameId=" + timeRule_Name_Id + " )  ";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }

        /// <summary>
        /// Writes one rule from loose arguments instead of a bean, keyed by serBody_id. Whether a
        /// row is inserted or updated is decided inside insorupdate_FW_PERSCREATERULE, not here.
        /// The flags argument is an ordinary Int32 input and is separate from the p_flag output
        /// that carries the result code.
        /// </summary>
        public void InsOrUpd_FwPersCreateRule(  int serBody_id,String ruleName,String ruleSql,
                                                String grpidfield_Name,String cusidfield_Name,int createid,
                                                int modifyid,	int flags,  ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perscreateruleParam = new QueryParameterCollection();
            fw_perscreateruleParam.Add("p_serBody_ID", serBody_id, DbType.Int32);
            fw_perscreateruleParam.Add("p_RULENAME", ruleName, DbType.String);
            fw_perscreateruleParam.Add("p_RULESQL", ruleSql, DbType.String);
            fw_perscreateruleParam.Add("p_GRPIDFIELDNAME", grpidfield_Name, DbType.String);
            fw_perscreateruleParam.Add("p_CUSIDFIELDNAME", cusidfield_Name, DbType.String);
            fw_perscreateruleParam.Add("p_CREATE_BY_ID", createid, DbType.Int32);
            fw_perscreateruleParam.Add("p_MODIFY_BY_ID", modifyid, DbType.Int32);
            fw_perscreateruleParam.Add("p_flags", flags, DbType.Int32);
            fw_perscreateruleParam.Add("p_flag", strFlag, DbType.String);
            fw_perscreateruleParam["p_flag"].Direction = ParameterDirection.Output;
            fw_perscreateruleParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "insorupdate_FW_PERSCREATERULE", fw_perscreateruleParam);
            strFlag = (fw_perscreateruleParam["p_flag"].Value).ToString();
            this.oda.Close();
            // Same result handling as Insert: "0" leaves errString untouched, and any other code
            // goes with workID to ErrorBF.
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }
    }
}
