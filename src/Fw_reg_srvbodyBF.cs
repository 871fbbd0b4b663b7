/*
 * Maintains the link rows between a group check-up registration and the check-up subjects (bodies)
 * it includes in fw_reg_srvbody. Insert and Delete call stored procedures that report a status
 * text through p_flag, opening and closing oda around each call; a status other than "0" is turned
 * into a message in errString by a new ErrorBF. The Get methods read the view vFW_Reg_SrvBody,
 * which adds BODY_NAME, and return the first result table, while UpdateFinish marks one
 * registration/subject pair finished with plain SQL.
 */
using System;
using System.Data;

using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// 团队体检登记科目表业务类
    /// </summary>
    public class Fw_reg_srvbodyBF
    {
        /// <summary>
        /// Shared by every method of the instance; write methods open and close it per call.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_reg_srvbodyBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入一条
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString">用户好看的错误提示信息</param>
        /// <param name="workID"></param>
        public void Insert(Fw_reg_srvbodyBE bean, ref string errString, int workID)
        {
            // The status is compared as text, so success means exactly "0".
            string flag = "0";
            QueryParameterCollection ps = new QueryParameterCollection();

            ps.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            ps.Add("p_body_id", bean.Body_id, DbType.Int32);
            ps.Add("p_flag", flag, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            // A string output parameter needs a buffer size; 100 characters is the most status
            // text the procedure can return here.
            ps["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_reg_srvbody", ps);
            flag = ps["p_flag"].Value.ToString();

            oda.Close();
            // A nonzero status such as "4" is handed to ErrorBF with workID, which fills
            // errString; on "0" errString is left as passed.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }


        }
        /// <summary>
        /// 删除一条
        /// </summary>
        /// <param name="bean"></param>
        public void Delete(Fw_reg_srvbodyBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection ps = new QueryParameterCollection();

            // A link row is removed by its own id alone.
            ps.Add("p_reg_srvbody_id", bean.Reg_srvbody_id, DbType.Int32);
            ps.Add("p_flag", flag, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;


            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_reg_srvbody", ps);
            // Read after the call and before Close so the procedure's status is available.
            flag = ps["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 取出从表的所有记录,追加关联表的其他字段，用于修改的界面
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // All registration/subject links with subject names, for screens that edit them.
            string sql = " SELECT REG_SRVBODY_ID,REG_ID,IS_FINISHED,FINISH_TIME,BODY_ID,BODY_NAME FROM vFW_Reg_SrvBody";
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 取出一条记录
        /// </summary>
        /// <param name="reg_srvbody_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int reg_srvbody_id)
        {


            string sql = "SELECT REG_SRVBODY_ID,REG_ID,IS_FINISHED,FINISH_TIME,BODY_ID,BODY_NAME FROM vFW_Reg_SrvBody where REG_SRVBODY_ID = " + reg_srvbody_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns every subject registered under one registration id.
        /// </summary>
        public DataTable GetDateByRegId(int reg_Id)
        { string sql = "SELECT REG_SRVBODY_ID,REG_ID,IS_FINISHED,FINISH_TIME,BODY_ID,BODY_NAME FROM vFW_Reg_SrvBody where REG_ID = " + reg_Id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        
        }

        /// <summary>
        /// Returns every registration link that includes the given subject.
        /// </summary>
        public DataTable GetDateByBodyId(int body_Id)
        { string sql = "SELECT REG_SRVBODY_ID,REG_ID,IS_FINISHED,FINISH_TIME,BODY_ID,BODY_NAME FROM vFW_Reg_SrvBody where BODY_ID = " + body_Id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        
        
        }

        public bool UpdateFinish(int reg_id, int body_id)
        {
            // Only is_finished changes; the registration id and subject id together pick the rows.
            string sql = " update fw_reg_srvbody set is_finished=1 where reg_id=" + reg_id + " and body_id = " + body_id + "  ";
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row was updated; 0 rows or several matching rows both
            // return false, though several rows have still been changed.
            if (result == 1)
            {
                return true;
            }
            else
            { return false; }
        }


    }
}
