/*
 * Stores links between a srvbodypers id and a body id in fw_perssettoserbody, each row keyed by
 * AUTO_ID. Insert, UpDate and Delete run stored procedures with a string output p_flag. Each opens
 * the shared oda object, executes, reads the flag and closes, handing any non-"0" code with workID
 * to ErrorBF. Reads return the first table of a SELECT. DeleteBySrvBodyPersId works differently:
 * it runs a plain DELETE with no flag or errString, so it reports nothing back.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_perssettoserbodyBF
    {
        /// <summary>
        /// Single data-access object for this instance, used by every read and write below.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_perssettoserbodyBF()
        {
            this.oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入参检人员创建规则对应服务团体项目控制表
        /// </summary>
        /// <param name="bean">插入参检人员创建规则对应服务团体项目控制表对象</param>
        /// <param name="errString">异常</param>
        public void Insert(Fw_perssettoserbodyBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perssettoserbodyParam = new QueryParameterCollection();
            // Insert sends only the pair of ids, without AUTO_ID, and the new row's AUTO_ID is not
            // read back.
            fw_perssettoserbodyParam.Add("p_srvbodypers_id", bean.Srvbodypers_id, DbType.Int32);
            fw_perssettoserbodyParam.Add("p_body_id", bean.Body_id, DbType.Int32);
            fw_perssettoserbodyParam.Add("p_flag", strFlag, DbType.String);
            fw_perssettoserbodyParam["p_flag"].Direction = ParameterDirection.Output;
            // A 100-character buffer for the returned code; output strings need a size before
            // execution.
            fw_perssettoserbodyParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_perssettoserbody", fw_perssettoserbodyParam);
            // The output is filled in only by ExecuteNonQuery, so it is read after that call and
            // before the close.
            strFlag = (fw_perssettoserbodyParam["p_flag"].Value).ToString();
            this.oda.Close();
            // errString is left as passed in when the code is "0"; only other codes reach ErrorBF.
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
        public void UpDate(Fw_perssettoserbodyBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perssettoserbodyParam = new QueryParameterCollection();
            // AUTO_ID selects the row, and both link columns are overwritten from bean, so the
            // unchanged one must still be set.
            fw_perssettoserbodyParam.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            fw_perssettoserbodyParam.Add("p_srvbodypers_id", bean.Srvbodypers_id, DbType.Int32);
            fw_perssettoserbodyParam.Add("p_body_id", bean.Body_id, DbType.Int32);
            fw_perssettoserbodyParam.Add("p_flag", strFlag, DbType.String);
            fw_perssettoserbodyParam["p_flag"].Direction = ParameterDirection.Output;
            fw_perssettoserbodyParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_perssettoserbody", fw_perssettoserbodyParam);
            strFlag = (fw_perssettoserbodyParam["p_flag"].Value).ToString();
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
        public void Delete(Fw_perssettoserbodyBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perssettoserbodyParam = new QueryParameterCollection();
            // Delete needs only Auto_id; the other bean values are ignored.
            fw_perssettoserbodyParam.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            fw_perssettoserbodyParam.Add("p_flag", strFlag, DbType.String);
            fw_perssettoserbodyParam["p_flag"].Direction = ParameterDirection.Output;
            fw_perssettoserbodyParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_perssettoserbody", fw_perssettoserbodyParam);
            strFlag = (fw_perssettoserbodyParam["p_flag"].Value).ToString();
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
            // Returns every link row with no filter or ordering.
            string sqlQuery = "select  AUTO_ID , SRVBODYPERS_ID , BODY_ID from fw_perssettoserbody";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID读取参检人员创建规则对应服务团体项目控制表数据
        /// </summary>
        /// <param name="auto_id">自动编号id</param>
        /// <returns>返回DataTable表</returns>
        public DataTable GetDateByID(int auto_id)
        {
            // With auto_id = 7 the filter reads "AUTO_ID = 7"; no match gives an empty table.
            string sqlQuery = @"select  AUTO_ID , SRVBODYPERS_ID , BODY_ID from fw_perssettoserbody where AUTO_ID = " + auto_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据人员签到创建Id读取参检人员创建规则对应服务团体项目控制表数据
        /// </summary>
        /// <param name="srvbodypers_id">人员签到创建Id</param>
        /// <returns>返回DataTable表</returns>
        public DataTable GetDataBySrvBodyPersId(int srvbodypers_id)
        {
            // Selects only body_id, so the table has one column; with srvbodypers_id = 9 it holds
            // one row per body linked to 9, or none.
            string sqlQuery = @" select body_id from fw_perssettoserbody where srvbodypers_id=" + srvbodypers_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }


        /// <summary>
        /// 根据SrvBodyPersId 删除参检人员创建规则对应服务团体项目控制表
        /// </summary>
        /// <param name="srvbodypers_id">人员签到创建Id</param>
        public void DeleteBySrvBodyPersId(int srvbodypers_id)
        {
            // Removes every row for the given srvbodypers_id in one statement, and nothing when
            // there are no matches. No stored procedure or p_flag is involved, so no error code is
            // produced.
            string sqlQuery = @" delete from  fw_perssettoserbody where srvbodypers_id=" + srvbodypers_id;

            // Open and Close bracket the statement in the same way as the procedure-based writes.
            this.oda.Open();

            this.oda.ExecuteNonQuery(sqlQuery);

            this.oda.Close();

        }
    }
}
