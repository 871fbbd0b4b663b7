/*
 * Stores HTML-format custom report results in Oracle as the HTML implementation of
 * FW_SrvResultFatherBF. The overridden Insert, UpDate and Delete take the shared
 * FW_SrvResultFatherBE, so code holding the base type can write this format without knowing the
 * concrete class. Insert1 takes the concrete Fw_srvcrerst_htmlBE and also returns the id the
 * database assigns. Each write binds bean fields to a stored procedure and adds an output p_flag;
 * it opens the connection, runs the procedure, reads the flag and closes. Any flag other than "0"
 * goes to ErrorBF.GetErrStrByCode. Reads select from the view VFW_SrvCreRst_HTML.
 * DeleteHTMLByCusIll_Id removes the results linked to one AUTOID through fw_cusillstohtml.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Fw_srvcrerst_htmlBF:FW_SrvResultFatherBF
    {
        /// <summary>
        /// Per-instance connection, opened and closed by the write methods around each call.
        /// </summary>
        OracleDataAccess oda;

        public Fw_srvcrerst_htmlBF()
        {
            oda = new OracleDataAccess();

        }
        /// <summary>
        /// 添加Html 自定义格式报告
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public override void Insert(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            // Seeds the output parameter; after the call only "0" means success.
            string flag = "0";

            QueryParameterCollection parm = new QueryParameterCollection();
            parm.Add("p_creresttype_id", bean.Creresttype_id, DbType.Int32);
            // The base bean's Resultbody becomes p_rstbody. Print count, in-use and disposed
            // values are not sent on insert; only UpDate passes them.
            parm.Add("p_rstbody", bean.Resultbody, DbType.String);
            parm.Add("p_barcode", bean.Barcode, DbType.String);
            parm.Add("p_cid", bean.Cid, DbType.String);
            parm.Add("p_groupcode", bean.Groupcode, DbType.String);
            parm.Add("p_empcode", bean.Empcode, DbType.String);

            parm.Add("p_flag", flag, DbType.String);
            parm["p_flag"].Direction = ParameterDirection.Output;
            // Room for up to 100 characters of returned code in the output string parameter.
            parm["p_flag"].Size = 100;
            oda.Open();
            int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_srvcrerst_html", parm);
            // Read only after ExecuteNonQuery, which fills the output value.
            flag = parm["p_flag"].Value.ToString();
            oda.Close();
            // errString changes only on this branch; on success it keeps whatever the caller
            // passed in.
            if (flag != "0")
            {
                ErrorBF obj = new ErrorBF();
                obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 添加Html 自定义格式报告
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public int Insert1(CheckUpBE.Fw_srvcrerst_htmlBE bean, ref string errString, int workID)
        {
            // Unlike Insert, this calls ins_fw_srvcrerst_html1, which also returns the new key
            // through p_NewId. It reads Rstbody from the concrete bean rather than Resultbody from
            // the base bean.
            string flag = "0";
            // Stays 0 whenever the flag is not "0", so the return value is 0 on every reported
            // failure.
            int flag1 = 0;
            QueryParameterCollection parm = new QueryParameterCollection();
            parm.Add("p_creresttype_id", bean.Creresttype_id, DbType.Int32);
            parm.Add("p_rstbody", bean.Rstbody, DbType.String);
            parm.Add("p_barcode", bean.Barcode, DbType.String);
            parm.Add("p_cid", bean.Cid, DbType.String);
            parm.Add("p_groupcode", bean.Groupcode, DbType.String);
            parm.Add("p_empcode", bean.Empcode, DbType.String);
            parm.Add("p_flag", flag, DbType.String);
            parm.Add("p_NewId", flag1, DbType.Int32);
            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;
            // Both p_flag and p_NewId must be marked as output before the call for their values to
            // be read back afterwards.
            parm["p_NewId"].Direction = ParameterDirection.Output;
            parm["p_NewId"].Size = 100;
            oda.Open();
            int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_srvcrerst_html1", parm);
            flag = parm["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF obj = new ErrorBF();
                obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
            else
            {
                // The new id is read only on success. For example, flag "0" with p_NewId 57 makes
                // Insert1 return 57.
                flag1 = Convert.ToInt32(parm["p_NewId"].Value);   
            }
            return flag1;
        }

        /// <summary>
        /// 修改Html 自定义格式报告
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public override void UpDate(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parm = new QueryParameterCollection();
            // The base bean's Srvcrerest_id is the key of the HTML row and is bound as
            // p_crersthtml_id. Update overwrites every field it sends, including print count,
            // in-use and disposed values.
            parm.Add("p_crersthtml_id", bean.Srvcrerest_id, DbType.Int32);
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
            // Same flag handling as Insert: "0" means success, anything else fills errString
            // through ErrorBF.
            int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_srvcrerst_html", parm);
            flag = parm["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF obj = new ErrorBF();
                obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 删除Html 自定义格式报告
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public override void Delete(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parm = new QueryParameterCollection();
            // Only the key from the base bean is used; the other fields are ignored.
            parm.Add("p_crersthtml_id", bean.Srvcrerest_id, DbType.Int32);
            parm.Add("p_flag", flag, DbType.String);
            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;
            oda.Open();
            int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_srvcrerst_html", parm);
            flag = parm["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF obj = new ErrorBF();
                obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 获取所有Html 自定义格式报告
        /// </summary>
        public System.Data.DataTable GetAll()
        {
            // The view also carries CRERESTTYPE_NAME, CREATE_TIME, ISDEL and PLACE, none of which
            // any method in this class writes.
            string strSql = " select CreRstHtml_Id,RstBody, CRERESTTYPE_ID, CRERESTTYPE_NAME,  BARCODE,CID,EMPCODE,GROUPCODE,CREATE_TIME,PRINTNUMS,ISUSE,ISDEL,PLACE,ISDISPOSE from VFW_SrvCreRst_HTML    ";
            System.Data.DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }


        /// <summary>
        /// 按主键查询Html 自定义格式报告
        /// </summary>
        /// <param name="crersthtml_id"></param>
        public System.Data.DataTable GetDateByID(int crersthtml_id)
        {
            // The id is concatenated into the SQL. For example, crersthtml_id 57 gives "... where
            // CRERSTHTML_ID = 57", matching the key Insert1 returns.
            string strSql = " select CreRstHtml_Id,RstBody, CRERESTTYPE_ID, CRERESTTYPE_NAME,  BARCODE,CID,EMPCODE,GROUPCODE,CREATE_TIME,PRINTNUMS,ISUSE,ISDEL,PLACE,ISDISPOSE from VFW_SrvCreRst_HTML   where CRERSTHTML_ID = " + crersthtml_id + "";
            System.Data.DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 按照体检信息AutoId删除
        /// </summary>
        /// <param name="cusIll_Id"></param>
        public void DeleteHTMLByCusIll_Id(int cusIll_Id)
        {
            // The subquery collects every CRERSTHTML_ID linked in fw_cusillstohtml to the given
            // AUTOID, so several HTML results can be removed in one statement. The link rows
            // themselves are not deleted here.
            string strSql = " delete from fw_srvcrerst_html where CRERSTHTML_ID in  (  select CRERSTHTML_ID from fw_cusillstohtml where AUTOID= " + cusIll_Id + "    ) ";
            oda.Open();
            // Plain SQL with no p_flag, so this method reports nothing through errString and takes
            // no workID.
            int rt = oda.ExecuteNonQuery(strSql);
            oda.Close();
        }

    }
}
