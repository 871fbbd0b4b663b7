/*
 * Manages the item records of fw_serverbodys. Writes go through three stored procedures, while
 * every read queries the view VFW_ServerBodys and selects the same fourteen columns, including
 * BODYTYPE_NAME, TYPENAME and RULENAME alongside the base fields. Most readers are exclusion
 * queries: each returns the items whose BODY_ID is absent from one link table for a given key,
 * such as a group, client class, CID, time rule, report, worker, body mod, type, registration,
 * batch or style. Each method builds and runs its own statement on the shared OracleDataAccess
 * instance. The writes report failure through a p_flag code, which ErrorBF turns into errString.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Fw_serverbodysBF
    /// Date : 2018/10/25 10:19:57
    /// Description : 项目基础编码设置BF
    /// </summary>
    public class Fw_serverbodysBF
    {

        /// <summary>
        /// A single data-access object per instance, used by every method. Writes call Open and
        /// Close around each stored procedure; the queries call ExecuteDataset directly.
        /// </summary>
        OracleDataAccess oda;
        public Fw_serverbodysBF()
        {

            oda = new OracleDataAccess();

        }

        /// <summary>
        /// 新增 项目基础编码设置信息
        /// </summary>
        /// <param name="bean">项目基础编码设置实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void Insert(Fw_serverbodysBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // Insert sends every editable column plus Create_by_id; no BODY_ID is passed to the
            // procedure.
            entParams.Add("p_bodytype_id", bean.Bodytype_id, DbType.Int32);
            entParams.Add("p_srvboy_crerule_id", bean.Srvboy_crerule_id, DbType.Int32);
            entParams.Add("p_body_name", bean.Body_name, DbType.String);
            entParams.Add("p_father", bean.Father, DbType.Int32);
            entParams.Add("p_isuse", bean.Isuse, DbType.Int32);
            entParams.Add("p_ismodifydel", bean.Ismodifydel, DbType.Int32);
            entParams.Add("p_bodyrule_code", bean.Bodyrule_code, DbType.String);
            // Only Insert sends the creator id; UpDate does not include it.
            entParams.Add("p_create_by_id", bean.Create_by_id, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            // p_flag is the output channel for the procedure's status code.
            entParams["p_flag"].Direction = ParameterDirection.Output;
            // A declared size is required for a string output parameter; 100 characters are
            // reserved for the code.
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_serverbodys", entParams);
            // The status is read back after the call; the affected-row count in rResult is not
            // consulted.
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            // "0" means success. Any other code, together with workID, is turned by ErrorBF into
            // the message left in errString.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 修改 项目基础编码设置信息
        /// </summary>
        /// <param name="bean">项目基础编码设置实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void UpDate(Fw_serverbodysBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // UpDate identifies the row by Body_id and sends every editable field from the bean
            // along with it.
            entParams.Add("p_body_id", bean.Body_id, DbType.Int32);
            entParams.Add("p_bodytype_id", bean.Bodytype_id, DbType.Int32);
            entParams.Add("p_srvboy_crerule_id", bean.Srvboy_crerule_id, DbType.Int32);
            entParams.Add("p_body_name", bean.Body_name, DbType.String);
            entParams.Add("p_father", bean.Father, DbType.Int32);
            entParams.Add("p_isuse", bean.Isuse, DbType.Int32);
            entParams.Add("p_ismodifydel", bean.Ismodifydel, DbType.Int32);
            entParams.Add("p_bodyrule_code", bean.Bodyrule_code, DbType.String);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            // Same output setup as Insert, so both procedures return their status the same way.
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_serverbodys", entParams);
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            // A non-"0" status is reported through errString; on success errString is left as the
            // caller passed it.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除  项目基础编码设置信息
        /// </summary>
        /// <param name="bean">项目基础编码设置实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void Delete(Fw_serverbodysBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // Delete passes only Body_id; nothing else on the bean is read.
            entParams.Add("p_body_id", bean.Body_id, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_serverbodys", entParams);
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            // A failed delete shows only in errString; the method itself returns nothing.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 查询  项目基础编码设置所有信息
        /// </summary>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetAll()
        {
            
            // Reads from the view rather than the base table, so the type and rule names come back
            // already joined. No filter and no ordering are applied.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }



        /// <summary>
        /// 查询  项目基础编码设置所有信息 不包括1000的
        /// </summary>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetAllNotJKGL()
        {

            // Identical to GetAll except that the row with BODY_ID 1000 is left out.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys  where body_id<>1000  ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }


        /// <summary>
        /// 查询  项目基础编码设置所有信息
        /// </summary>
        /// <param name="body_id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDateByID(Int32 body_id)
        {
            // body_id is appended as decimal text; an id with no match yields an empty table.
            string strSQL = @"  select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys  where BODY_ID = " + body_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

        /// <summary>
        /// 查询  项目基础编码设置所有信息 选择非机构存在于当前系统项目
        /// </summary>
        /// <param name="group_id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInGrpToSrvBody(Int32 group_id)
        {
            // NOT IN against FW_GrpToSrvBody for this group_id, so items already linked to the
            // group are left out. For a group with no links, every item is returned.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_GrpToSrvBody where group_id=" + group_id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询  项目基础编码设置所有信息 选择非等级存在于当前系统项目
        /// </summary>
        /// <param name="client_class_id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInGradeToServer(Int32 client_class_id)
        {
            // Same pattern keyed on client_class_id in FW_GradeToServer: items already attached to
            // that class are excluded.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_GradeToServer where client_class_id=" + client_class_id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

        //FW_CusToSrvBody

        /// <summary>
        /// 查询  项目基础编码设置所有信息 选择非单位存在于当前系统项目
        /// </summary>
        /// <param name="cid">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInCusToSrvBody(Int32 cid)
        {
            // Excludes the items FW_CusToSrvBody already links to this CID. A CID with no rows
            // there gets every item.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_CusToSrvBody where CID=" + cid + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

        /// <summary>
        /// 查询  项目基础编码设置所有信息 选择非时间规则存在于当前系统项目
        /// </summary>
        /// <param name="timeRule_Name_Id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInCusToBodyToTimeRule(Int32 timeRule_Name_Id)
        {
            // Keeps the items that have no FW_BodyToTimeRule row for this TimeRule_Name_Id.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_BodyToTimeRule where TimeRule_Name_Id=" + timeRule_Name_Id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        //FW_SevToReport
        /// <summary>
        /// 查询  项目基础编码设置所有信息 选择非报告存在于当前系统项目
        /// </summary>
        /// <param name="report_id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInSevToReport(Int32 report_id)
        {
            // Excludes the items already listed in FW_SevToReport for report_id.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_SevToReport where report_id=" + report_id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        //FW_OrganToSrvBody

        /// <summary>
        /// 查询  项目基础编码设置所有信息 选择非机构存在于当前系统项目
        /// </summary>
        /// <param name="work_id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInOrganToSrvBody(Int32 work_id)
        {
            // The key arrives as work_id but is compared with the worker_id column of
            // FW_OrganToSrvBody.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_OrganToSrvBody where worker_id=" + work_id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

        //FW_BodyToBodyMod
        /// <summary>
        /// 查询  项目基础编码设置所有信息 选择机构统筹(FW_BodyToBodyMod)
        /// </summary>
        /// <param name="body_mod_id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInBodyToBodyMod(Int32 body_mod_id)
        {
            // Excludes the items FW_BodyToBodyMod already links to this Body_Mod_Id.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_BodyToBodyMod where Body_Mod_Id=" + body_mod_id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询  项目基础编码设置所有信息 选择保障大类(FW_BodyToCreRstType)
        /// </summary>
        /// <param name="CreRestType_Id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInBodyToCreRstType(Int32 CreRestType_Id)
        {
            // Excludes the items FW_BodyToCreRstType already links to this CreRestType_Id.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_BodyToCreRstType where CreRestType_Id=" + CreRestType_Id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        //=======新登记
        //FW_Reg_SrvBody
        public DataTable GetDataNotInReg_SrvBody(Int32 reg_Id)
        {
            // Excludes the items already recorded in FW_Reg_SrvBody for reg_Id. With no such rows,
            // the full item list is returned.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_Reg_SrvBody where reg_id=" + reg_Id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

        //FW_batch_SrvBody
        public DataTable GetDataNotInBatch_SrvBody(Int32 batch_id)
        {
            // batch_id is matched against the gr_batch_id column of FW_batch_SrvBody, and the
            // items found there are excluded.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_batch_SrvBody where gr_batch_id=" + batch_id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

        //FW_BodyToStyle
        /// <summary>
        /// 查询  项目基础编码设置所有信息 使用的项目(FW_BodyToStyle)
        /// </summary>
        /// <param name="SerCreate_Id">自动</param>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInBodyToStyle(Int32 SerCreate_Id)
        {
            // Excludes the items FW_BodyToStyle already links to this SerCreate_Id.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from FW_BodyToStyle where SerCreate_Id=" + SerCreate_Id + " )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

        //W_QueueToServer_Set
        /// <summary>
        /// 查询  项目基础编码设置所有信息 检查分诊设置中不存在的 重症类(W_QueueToServer_Set)
        /// </summary>
        /// <returns>项目基础编码设置表的数据集</returns>
        public DataTable GetDataNotInW_QueueToServer_Set()
        {
            // Takes no key, so the subquery covers every BODY_ID in W_QueueToServer_Set. An item
            // present there under any entry is excluded.
            string strSQL = @" select BODY_ID,BODY_NAME,FATHER,ISUSE,ISMODIFYDEL,BODYRULE_CODE,CREATE_BY_ID,CREATE_TIME,BODYTYPE_ID,BODYTYPE_NAME,BODYNODE_TYPE_ID,TYPENAME,SRVBOY_CRERULE_ID,RULENAME from VFW_ServerBodys where BODY_ID not in ( select BODY_ID from W_QueueToServer_Set  )    ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
    }
}
