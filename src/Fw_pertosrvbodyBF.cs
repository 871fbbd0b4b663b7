/*
 * Maintains rows of fw_pertosrvbody, each keyed by PERTOSRVBODY_ID. A row links a PERCRERULE_ID to
 * a BODY_ID and holds ISDEFAULT and ISUSE integers. Writes go through the ins_, upd_ and
 * del_fw_pertosrvbody procedures. Each opens the shared oda object, reads the string output p_flag
 * after execution and closes. A flag other than "0" goes with workID to ErrorBF.GetErrStrByCode to
 * set errString. Reads run SQL text and return the first result table.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_pertosrvbodyBF
    {
        /// <summary>
        /// Created by the constructor; every method of the instance opens, uses or closes this same
        /// object.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_pertosrvbodyBF()
        {
            this.oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入参检人员创建规则对应服务团体项目控制表
        /// </summary>
        /// <param name="bean">插入参检人员创建规则对应服务团体项目控制表对象</param>
        /// <param name="errString">异常</param>
        public void Insert(Fw_pertosrvbodyBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_pertosrvbodyParam = new QueryParameterCollection();
            // No PERTOSRVBODY_ID is sent on insert and none is returned.
            fw_pertosrvbodyParam.Add("p_percrerule_id", bean.Percrerule_id, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_body_id", bean.Body_id, DbType.Int32);
            // Isdefault and Isuse are bound as Int32 with no range check here, so whatever bean
            // holds reaches the procedure.
            fw_pertosrvbodyParam.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_isuse", bean.Isuse, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_flag", strFlag, DbType.String);
            fw_pertosrvbodyParam["p_flag"].Direction = ParameterDirection.Output;
            // Output strings need a buffer size; the returned code must fit in 100 characters.
            fw_pertosrvbodyParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_pertosrvbody", fw_pertosrvbodyParam);
            strFlag = (fw_pertosrvbodyParam["p_flag"].Value).ToString();
            this.oda.Close();
            // Only a code other than "0" touches errString; on success the caller's string is left
            // as it was.
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新参检人员创建规则对应服务团体项目控制表
        /// </summary>
        /// <param name="bean">更新参检人员创建规则对应服务团体项目控制表对象</param>
        /// <param name="errString">异常</param>
        public void UpDate(Fw_pertosrvbodyBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_pertosrvbodyParam = new QueryParameterCollection();
            // The id picks the row, and all four data columns are replaced with bean's values, so
            // unchanged ones must still be filled in.
            fw_pertosrvbodyParam.Add("p_pertosrvbody_id", bean.Pertosrvbody_id, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_percrerule_id", bean.Percrerule_id, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_body_id", bean.Body_id, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_isuse", bean.Isuse, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_flag", strFlag, DbType.String);
            fw_pertosrvbodyParam["p_flag"].Direction = ParameterDirection.Output;
            fw_pertosrvbodyParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_pertosrvbody", fw_pertosrvbodyParam);
            strFlag = (fw_pertosrvbodyParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除参检人员创建规则对应服务团体项目控制表
        /// </summary>
        /// <param name="bean">删除参检人员创建规则对应服务团体项目控制表对象</param>
        /// <param name="errString">异常</param>
        public void Delete(Fw_pertosrvbodyBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_pertosrvbodyParam = new QueryParameterCollection();
            // Only Pertosrvbody_id matters for the delete.
            fw_pertosrvbodyParam.Add("p_pertosrvbody_id", bean.Pertosrvbody_id, DbType.Int32);
            fw_pertosrvbodyParam.Add("p_flag", strFlag, DbType.String);
            fw_pertosrvbodyParam["p_flag"].Direction = ParameterDirection.Output;
            fw_pertosrvbodyParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_pertosrvbody", fw_pertosrvbodyParam);
            strFlag = (fw_pertosrvbodyParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 读取所有参检人员创建规则对应服务团体项目控制表 返回DataTable表
        /// </summary>
        /// <returns>返回DataTable表</returns>
        public DataTable GetAll()
        {
            // Whole table with no filter or ordering.
            string sqlQuery = "select  PERTOSRVBODY_ID , PERCRERULE_ID , BODY_ID , ISDEFAULT , ISUSE from fw_pertosrvbody";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID读取参检人员创建规则对应服务团体项目控制表数据
        /// </summary>
        /// <param name="pertosrvbody_id">控制表id</param>
        /// <returns>返回DataTable表</returns>
        public DataTable GetDateByID(int pertosrvbody_id)
        {
            // pertosrvbody_id = 15 gives "where PERTOSRVBODY_ID = 15"; no match yields an empty
            // table.
            string sqlQuery = @"select  PERTOSRVBODY_ID , PERCRERULE_ID , BODY_ID , ISDEFAULT , ISUSE from fw_pertosrvbody where PERTOSRVBODY_ID = " + pertosrvbody_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }
    }
}
