/*
 * Manages the assignment of workers to service bodies in FW_ORGANTOSRVBODY, with an ISDEFAULT and
 * an ISUSE value on each link. Insert, UpDate and Delete run stored procedures and pass any p_flag
 * other than "0" to ErrorBF. The Get methods select from VFW_ORGANTOSRVBODY, which adds
 * WORKER_NAME and BODY_NAME, and filter by link id, body or worker. UpdateFinish and
 * DeleteBySerBody_Id run plain SQL against the base table and turn the affected-row count into a
 * bool.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_organtosrvbodyBF
    {
        /// <summary>
        /// One data-access object shared by all methods; the writes open and close it around each
        /// statement.
        /// </summary>
        OracleDataAccess oda;
        public Fw_organtosrvbodyBF() 
        {
            oda = new OracleDataAccess();
        }
        public void Insert(Fw_organtosrvbodyBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            _par.Add("p_worker_id", bean.Worker_id,DbType.Int32);
            _par.Add("p_body_id", bean.Body_id,DbType.Int32);
            // Isdefault and Isuse are sent as Int32; UpdateFinish later sets ISUSE to 1 for one
            // worker and body pair.
            _par.Add("p_isdefault", bean.Isdefault,DbType.Int32);
            _par.Add("p_isuse",bean.Isuse, DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            // The output string buffer holds up to 100 characters of returned flag.
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_organtosrvbody", _par);
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public void UpDate(Fw_organtosrvbodyBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // The link id comes first to pick the row, followed by the same four values Insert
            // sends.
            _par.Add("p_organtosrvbody_id", bean.Organtosrvbody_id,DbType.Int32);
            _par.Add("p_worker_id", bean.Worker_id,DbType.Int32);
            _par.Add("p_body_id", bean.Body_id,DbType.Int32);
            _par.Add("p_isdefault", bean.Isdefault,DbType.Int32);
            _par.Add("p_isuse",  bean.Isuse, DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_organtosrvbody", _par);
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public void Delete(Fw_organtosrvbodyBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // Delete keys on the link id alone.
            _par.Add("p_organtosrvbody_id", bean.Organtosrvbody_id,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_organtosrvbody", _par);
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public DataTable GetAll()
        {
            string qrySql = @"  select ORGANTOSRVBODY_ID,WORKER_ID,WORKER_NAME,BODY_ID,BODY_NAME,ISDEFAULT,ISUSE from VFW_ORGANTOSRVBODY ";
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text,qrySql);
            return Ds.Tables[0];
        }
        public DataTable GetDateByID(int organtosrvbody_id)
        {
            string qrySql = @" select ORGANTOSRVBODY_ID,WORKER_ID,WORKER_NAME,BODY_ID,BODY_NAME,ISDEFAULT,ISUSE from VFW_ORGANTOSRVBODY where ORGANTOSRVBODY_ID = " + organtosrvbody_id;
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            return Ds.Tables[0];
        }
        /// <summary>
        /// 根据体检大类id获取该体检大类下的检验项目
        /// </summary>
        /// <param name="body_id">体检大类id</param>
        /// <returns>datatable</returns>
        public DataTable GetDateByBody_Id(int body_id)
        {
            // Returns every worker link for one body; the table is empty in rows when the body has
            // none.
            string qrySql = @" select ORGANTOSRVBODY_ID,WORKER_ID,WORKER_NAME,BODY_ID,BODY_NAME,ISDEFAULT,ISUSE from VFW_ORGANTOSRVBODY where BODY_ID = " + body_id;
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            return Ds.Tables[0];
        }

        /// <summary>
        /// 根据work_id获取检验医师对应信息
        /// </summary>
        /// <param name="work_id"></param>
        /// <returns></returns>
        public DataTable GetDateByWork_Id(int work_id)
        {
            // work_id is matched against WORKER_ID, the same value Insert sends as p_worker_id.
            string qrySql = @" select ORGANTOSRVBODY_ID,WORKER_ID,WORKER_NAME,BODY_ID,BODY_NAME,ISDEFAULT,ISUSE from VFW_ORGANTOSRVBODY where WORKER_ID = " + work_id;
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            return Ds.Tables[0];
        }

        /// <summary>
        /// 更新检验完成标志位
        /// </summary>
        /// <param name="worker_id">医生ID</param>
        /// <param name="body_id">大类医师</param>
        /// <returns>BOOL</returns>
        public bool UpdateFinish(int worker_id, int body_id)
        {
            // Sets ISUSE to 1 on links that match both the worker and the body; both ids are
            // integers concatenated into the text.
            string qrySql = " update FW_ORGANTOSRVBODY set isuse=1 where worker_id=" + worker_id + " and body_id = " + body_id + "  ";
            oda.Open();
            // This overload runs the text directly and returns the number of rows changed.
            int j = oda.ExecuteNonQuery(qrySql);
            oda.Close();
            // Only exactly one changed row counts as success. If no link matches, j is 0 and the
            // result is false. If two links share the same worker and body, j is 2 and the result
            // is also false, although both rows were changed.
            if (j == 1)
            { 
                return true; 
            }
            else
            {
                return false; 
            }
        }
        /// <summary>
        /// 根据大类id删除
        /// </summary>
        /// <returns></returns>
        public bool DeleteBySerBody_Id(int serBody_id)
        {
            // Deletes every doctor link of the category and returns true when at least one
            // row went.
            string qrySql = @" delete FW_ORGANTOSRVBODY where body_id= " + serBody_id;
            oda.Open();
            int j = oda.ExecuteNonQuery(qrySql);
            oda.Close();
            // A body with no links gives j = 0 and false, so false can mean there was nothing to
            // delete, not that the delete failed.
            if (j >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
