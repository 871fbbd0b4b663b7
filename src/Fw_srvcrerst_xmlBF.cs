/*
 * Stores XML-format custom report results in Oracle as the XML implementation of
 * FW_SrvResultFatherBF. Its overridden Insert, UpDate and Delete accept the shared
 * FW_SrvResultFatherBE, so code working through the base type reaches this class for XML results.
 * Each write binds bean fields to the ins_, upd_ or del_fw_srvcrerst_xml procedure with an output
 * p_flag. It opens the connection, runs the procedure, reads the flag and closes; a flag other
 * than "0" goes to ErrorBF.GetErrStrByCode. GetAll and GetDateByID read the view VFW_SrvCreRst_XML
 * and return the first table of the DataSet.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
namespace CheckUpBF
{
    /// <summary>
    /// XML格式的结果业务类
    /// </summary>
    public class Fw_srvcrerst_xmlBF : FW_SrvResultFatherBF
    {
         /// <summary>
         /// Per-instance connection; the write methods open it before and close it after each
         /// procedure call.
         /// </summary>
         OracleDataAccess oda;

        public Fw_srvcrerst_xmlBF()
        {
            oda = new OracleDataAccess();

        }
        /// <summary>
        /// 添加XML 自定义格式报告
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public override void Insert(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            // Seeds the output parameter; after the call "0" is the only success value.
            string flag = "0";
            QueryParameterCollection parm = new QueryParameterCollection();
            parm.Add("p_creresttype_id", bean.Creresttype_id, DbType.Int32);
            // Resultbody from the base bean becomes p_rstbody. Insert sends no print count or
            // usage flags; those are passed only by UpDate.
            parm.Add("p_rstbody", bean.Resultbody, DbType.String);
            parm.Add("p_barcode", bean.Barcode, DbType.String);
            parm.Add("p_cid", bean.Cid, DbType.String);
            parm.Add("p_groupcode", bean.Groupcode, DbType.String);
            parm.Add("p_empcode", bean.Empcode, DbType.String);

            parm.Add("p_flag", flag, DbType.String);
            parm["p_flag"].Direction = ParameterDirection.Output;
            // Gives the output string parameter room for up to 100 characters.
            parm["p_flag"].Size = 100;
            oda.Open();
            int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_srvcrerst_xml", parm);
            // Read after ExecuteNonQuery, when the procedure has set it.
            flag = parm["p_flag"].Value.ToString();
            oda.Close();
            // errString is passed on only here; on success the caller's value is left unchanged.
            if (flag != "0")
            {
                ErrorBF obj = new ErrorBF();
                obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 修改XML 自定义格式报告
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public override void UpDate(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parm = new QueryParameterCollection();
            // The base bean's Srvcrerest_id is the key of the XML row and is bound as
            // p_crerstxml_id. Every field sent is overwritten, so the bean must hold current
            // values for fields meant to stay the same.
            parm.Add("p_crerstxml_id", bean.Srvcrerest_id, DbType.Int32);
            parm.Add("p_creresttype_id", bean.Creresttype_id, DbType.Int32);
            parm.Add("p_rstbody", bean.Resultbody, DbType.String);
            parm.Add("p_barcode", bean.Barcode, DbType.String);
            parm.Add("p_cid", bean.Cid, DbType.String);
            parm.Add("p_groupcode", bean.Groupcode, DbType.String);
            parm.Add("p_empcode", bean.Empcode, DbType.String);
            parm.Add("p_printnums", bean.Printnums, DbType.Int32);
            parm.Add("p_isuse", bean.Isuse, DbType.Int32);
            parm.Add("p_isdispose", bean.Isdispose, DbType.Int32);
            parm.Add("p_flag", flag, DbType.String);
            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;
            oda.Open();
            int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_srvcrerst_xml", parm);
            flag = parm["p_flag"].Value.ToString();
            oda.Close();
            // Same flag rule as Insert: anything but "0" fills errString via ErrorBF.
            if (flag != "0")
            {
                ErrorBF obj = new ErrorBF();
                obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 删除XML 自定义格式报告
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public override void Delete(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parm = new QueryParameterCollection();
            // Delete needs only the key; the rest of the bean is ignored.
            parm.Add("p_crerstxml_id", bean.Srvcrerest_id, DbType.Int32);
            parm.Add("p_flag", flag, DbType.String);
            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;
            oda.Open();
            int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_srvcrerst_xml", parm);
            flag = parm["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF obj = new ErrorBF();
                obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 获取所有XML 自定义格式报告
        /// </summary>
        public System.Data.DataTable GetAll()
        {
            // Columns such as CRERESTTYPE_NAME, CREATE_TIME, ISDEL and PLACE come from the view
            // and are not written by any method in this class.
            string strSql = " select CRERSTXML_ID, CRERESTTYPE_ID,CRERESTTYPE_NAME,  RSTBODY,BARCODE,CID,EMPCODE,GROUPCODE,CREATE_TIME,PRINTNUMS,ISUSE,ISDEL,PLACE,ISDISPOSE from VFW_SrvCreRst_XML   ";
            System.Data.DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 按主键查询XML 自定义格式报告
        /// </summary>
        /// <param name="crerstxml_id"></param>
        public System.Data.DataTable GetDateByID(int crerstxml_id)
        {
            // The id is concatenated into the SQL. For example, crerstxml_id 12 gives "... where
            // CRERSTXML_ID = 12".
            string strSql = "select CRERSTXML_ID, CRERESTTYPE_ID,CRERESTTYPE_NAME,  RSTBODY,BARCODE,CID,EMPCODE,GROUPCODE,CREATE_TIME,PRINTNUMS,ISUSE,ISDEL,PLACE,ISDISPOSE from VFW_SrvCreRst_XML    where CRERSTXML_ID = " + crerstxml_id + "";
            System.Data.DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
