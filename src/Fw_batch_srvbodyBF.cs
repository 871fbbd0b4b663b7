/*
 * Maintains the link rows between a group check-up batch and the check-up subjects (bodies) it
 * covers in fw_batch_srvbody. Insert, UpDate and Delete each call a stored procedure that returns
 * a status text in p_flag, opening and closing oda around the call; any status other than "0" is
 * turned into a message in errString by a new ErrorBF. The Get methods read the view
 * Vfw_batch_srvbody, which supplies BODY_NAME next to the link columns, and return the first table
 * of the result. IsExistBatch reads the base table directly, and UpdateFinish marks one
 * batch/subject pair finished with plain SQL.
 */
using System;
using System.Data;

using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// 体检批次与体检科目关系表业务类
    /// </summary>
    public class Fw_batch_srvbodyBF
    {
        /// <summary>
        /// One connection wrapper shared by all methods of the instance; the write methods open and
        /// close it around each call.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_batch_srvbodyBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入一条
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString">用户好看的错误提示信息</param>
        /// <param name="workID"></param>
        public void Insert(Fw_batch_srvbodyBE bean, ref string errString, int workID)
        {
            // Status is handled as text here, so success is the exact string "0" rather than the
            // integer 0.
            string flag = "0";
            QueryParameterCollection ps = new QueryParameterCollection();

            ps.Add("p_gr_batch_id", bean.Gr_batch_id, DbType.Int32);
            ps.Add("p_body_id", bean.Body_id, DbType.Int32);
            ps.Add("p_flag", flag, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            // A string output parameter needs a buffer size; 100 limits the status text the
            // procedure can return to 100 characters.
            ps["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_batch_srvbody", ps);
            // Read after execution and before Close; ToString turns whatever the provider returns
            // into the text compared below.
            flag = ps["p_flag"].Value.ToString();

            oda.Close();
            if (flag != "0")
            {
                // ErrorBF is created only on the failure path, so a successful call never builds
                // one.
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新一条
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        public void UpDate(Fw_batch_srvbodyBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection ps = new QueryParameterCollection();

            // The update identifies the row by Batch_srvbody_id and rewrites batch, subject,
            // finished flag and finish time from the bean.
            ps.Add("p_Batch_Srvbody_Id", bean.Batch_srvbody_id, DbType.Int32);
            ps.Add("p_gr_batch_id", bean.Gr_batch_id, DbType.Int32);
            ps.Add("p_body_id", bean.Body_id, DbType.Int32);
            ps.Add("p_is_finished", bean.Is_finished, DbType.Int32);
            ps.Add("p_finish_time", bean.Finish_time, DbType.DateTime);
            ps.Add("p_flag", flag, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_batch_srvbody", ps);
            flag = ps["p_flag"].Value.ToString();
            oda.Close();
            // Any status text other than "0", for example "15", is passed to ErrorBF with workID
            // to fill errString.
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
        public void Delete(Fw_batch_srvbodyBE bean, ref string errString, int workID)
        {
           string flag = "0";
            QueryParameterCollection ps = new QueryParameterCollection();

            // Only the link row's id is needed to remove it.
            ps.Add("p_Batch_Srvbody_Id", bean.Batch_srvbody_id, DbType.Int32);
            ps.Add("p_flag", flag, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;


            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_batch_srvbody", ps);
            // The procedure's status text decides whether errString is filled below.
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
            // Lists every link row with its subject name from the view; the DataSet's first table
            // is returned.
            string sql = " select BATCH_SRVBODY_ID,GR_BATCH_ID,IS_FINISHED,FINISH_TIME,BODY_ID,BODY_NAME from Vfw_batch_srvbody ";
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

            string sql = " select BATCH_SRVBODY_ID,GR_BATCH_ID,IS_FINISHED,FINISH_TIME,BODY_ID,BODY_NAME from Vfw_batch_srvbody where REG_SRVBODY_ID = " + reg_srvbody_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns all subjects linked to one batch; the integer is written straight into the WHERE
        /// clause.
        /// </summary>
        public DataTable GetDateByBatchID(int batch_id)
        {
            string sql = " select BATCH_SRVBODY_ID,GR_BATCH_ID,IS_FINISHED,FINISH_TIME,BODY_ID,BODY_NAME from Vfw_batch_srvbody where GR_BATCH_ID = " + batch_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// Returns every batch link that includes the given subject.
        /// </summary>
        public DataTable GetDateByBody_Id(int body_id)
        {
            string sql = " select BATCH_SRVBODY_ID,GR_BATCH_ID,IS_FINISHED,FINISH_TIME,BODY_ID,BODY_NAME from Vfw_batch_srvbody where BODY_ID = " + body_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 判断批次是否存在
        /// </summary>
        /// <param name="batch_id">批次ID</param>
        /// <returns></returns>
        public bool IsExistBatch(int batch_id)
        {
            // Existence is judged from the base table rather than the view, so a link row counts
            // even if the view would not show it.
            string sql = "select  BATCH_SRVBODY_ID , GR_BATCH_ID , BODY_ID , IS_FINISHED , FINISH_TIME from fw_batch_srvbody where GR_BATCH_ID = " + batch_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sql);

            // True when at least one link row exists for the batch, e.g. 3 rows gives true and 0
            // rows gives false.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 更改完成项目状态
        /// </summary>
        /// <param name="gr_batch_id">团队批次</param>
        /// <param name="body_id">科目ID</param>
        /// <returns></returns>
        public bool UpdateFinish(int gr_batch_id,int body_id)
        {
            // Sets only is_finished; the pair (gr_batch_id, body_id) selects the rows to change.
            string sql = " update fw_batch_srvbody set is_finished=1 where gr_batch_id=" + gr_batch_id + " and body_id = " + body_id + "  ";
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            
            // True only when exactly one row changed: 0 rows (no such pair) gives false, and so do
            // 2 rows, although both rows have still been updated.
            if (result == 1)
            {
                return true;
            }
            else
            { return false; }
        }
    }
}
