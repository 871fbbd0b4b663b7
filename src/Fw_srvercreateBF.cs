/*
 * Provides data access for the result-book creator table fw_srvercreate, with one OracleDataAccess
 * created in the constructor and used by every method. Insert, UpDate and Delete pass bean fields
 * to stored procedures along with an output flag p_flag. A flag other than "0" is turned into
 * errString through ErrorBF.GetErrStrByCode for the given workID. GetAll and GetDateByID query the
 * table directly and return the first table of the result.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// 功能:数据层处理----体检结果书创建者表
    /// </summary>
    public  class Fw_srvercreateBF
    {
        #region Fields
        private OracleDataAccess oda;
        #endregion

        #region Constructors
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Fw_srvercreateBF()
        {
            // The connection object is kept for the instance's lifetime; each write method opens
            // it before its procedure call and closes it afterward.
            oda = new OracleDataAccess();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sends the name, flags, memo and Create_by_id, but no id, Place or Modify_by_id.
        /// </summary>
        public void Insert(CheckUpBE.Fw_srvercreateBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_sercreate_name", bean.Sercreate_name, DbType.String);
            qpc.Add("p_isdel", bean.Isdel, DbType.Int32);
            qpc.Add("p_memo", bean.Memo, DbType.String);
            qpc.Add("p_isuse", bean.Isuse, DbType.Int32);
            qpc.Add("p_create_by_id", bean.Create_by_id, DbType.Int32);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_srvercreate", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// Sends Sercreate_id, Place and Modify_by_id in place of Create_by_id, so the bean must
        /// carry the id of an existing creator.
        /// </summary>
        public void UpDate(CheckUpBE.Fw_srvercreateBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_sercreate_id", bean.Sercreate_id, DbType.Int32);
            qpc.Add("p_sercreate_name", bean.Sercreate_name, DbType.String);
            qpc.Add("p_place", bean.Place, DbType.Int32);
            qpc.Add("p_isdel", bean.Isdel, DbType.Int32);
            qpc.Add("p_memo", bean.Memo, DbType.String);
            qpc.Add("p_isuse", bean.Isuse, DbType.Int32);
            qpc.Add("p_modify_by_id", bean.Modify_by_id, DbType.Int32);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_srvercreate", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// Sends only Sercreate_id; the rest of the bean is not read.
        /// </summary>
        public void Delete(CheckUpBE.Fw_srvercreateBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_sercreate_id", bean.Sercreate_id, DbType.Int32);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_srvercreate", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 获取所有体检结果书创建者信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Returns every row, including rows with ISDEL or ISUSE set, because no filter is
            // applied; callers must filter on those columns themselves.
            string strSql = "select  SERCREATE_ID , SERCREATE_NAME , PLACE , ISDEL , MEMO , ISUSE , CREATE_BY_ID , MODIFY_BY_ID , CREATE_TIME , MODIFY_TIME from fw_srvercreate";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据体检结果书创建者ID查找信息
        /// </summary>
        /// <param name="sercreate_id">体检结果书创建者编号</param>
        /// <returns></returns>
        public DataTable GetDateByID(int sercreate_id)
        {
            // The id is appended to the SQL text; an unknown id returns an empty table.
            string strSql = "select  SERCREATE_ID , SERCREATE_NAME , PLACE , ISDEL , MEMO , ISUSE , CREATE_BY_ID , MODIFY_BY_ID , CREATE_TIME , MODIFY_TIME from fw_srvercreate where SERCREATE_ID = " + sercreate_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        #endregion

    }
}
