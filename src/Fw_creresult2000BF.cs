/*
 * Stores result rows for a FW_SrvResultFatherBF subtype. Its three overrides let callers that hold
 * the base type write through this class, each mapping base-bean fields to the ins_, upd_ or
 * del_fw_creresult2000 procedure on the shared OracleDataAccess. A p_flag output other than "0"
 * goes to ErrorBF.GetErrStrByCode with errString and workID. GetAll and GetDateByID read the
 * VFW_CreResult2000 view, which supplies columns such as CRERESTTYPE_NAME, CREATE_TIME, ISDEL and
 * PLACE that no write here sends.
 */
using System;
using CheckUpBE;
using System.Data;
using Websharp.Data;


namespace CheckUpBF
{
    public class Fw_creresult2000BF : FW_SrvResultFatherBF
    {
        /// <summary>
        /// Used by every member of this class, both the overridden writes and the reads.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_creresult2000BF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="bean"></param>
        public override void Insert(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Insert sends six fields and no id. Printnums, Isuse and Isdispose are not
                  // passed, so their values on a new row are left to the procedure.
                  qp.Add("p_creresttype_id",bean.Creresttype_id,System.Data.DbType.Int32);
                  qp.Add("p_resultbody",bean.Resultbody,System.Data.DbType.String);
                  qp.Add("p_barcode",bean.Barcode,System.Data.DbType.String);
                  qp.Add("p_cid",bean.Cid,System.Data.DbType.String);
                  qp.Add("p_groupcode",bean.Groupcode,System.Data.DbType.String);
                  qp.Add("p_empcode",bean.Empcode,System.Data.DbType.String);
                     qp.Add("p_flag", flag, DbType.String);
             // The status comes back only here, and the 100-character Size sets the most text it
             // can hold.
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_creresult2000",qp);
             // Only "0" skips the error lookup; the empty string from a DBNull does not.
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }

        /// <summary>
        /// 修改一条记录
        /// </summary>
        /// <param name="bean"></param>
        public override void UpDate(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // The base bean's Srvcrerest_id fills the p_srvcrerest2000_id key. UpDate also
                  // rewrites Printnums, Isuse and Isdispose, which Insert does not send, so the
                  // bean must carry their current values.
                  qp.Add("p_srvcrerest2000_id",bean.Srvcrerest_id,System.Data.DbType.Int32);
                  qp.Add("p_creresttype_id",bean.Creresttype_id,System.Data.DbType.Int32);
                  qp.Add("p_resultbody",bean.Resultbody,System.Data.DbType.String);
                  qp.Add("p_barcode",bean.Barcode,System.Data.DbType.String);
                  qp.Add("p_cid",bean.Cid,System.Data.DbType.String);
                  qp.Add("p_groupcode",bean.Groupcode,System.Data.DbType.String);
                  qp.Add("p_empcode",bean.Empcode,System.Data.DbType.String);
                  qp.Add("p_printnums",bean.Printnums,System.Data.DbType.Int32);
                  qp.Add("p_isuse",bean.Isuse,System.Data.DbType.Int32);
                  qp.Add("p_isdispose",bean.Isdispose,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_creresult2000",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }
        /// <summary>
        /// 删除一条信息
        /// </summary>
        /// <param name="bean"></param>
        public override void Delete(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Delete needs only the id, mapped the same way as in UpDate.
                  qp.Add("p_srvcrerest2000_id",bean.Srvcrerest_id,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_creresult2000",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }
        /// <summary>
        /// 取到所有数据
        /// </summary>
        public DataTable GetAll()
        {
            // GetAll is declared without override, so a call made through a FW_SrvResultFatherBF
            // reference never reaches this method.
            string sStrSql = @" select 
SrvCreRest2000_Id,ResultBody,
CRERESTTYPE_ID,CRERESTTYPE_NAME,
 BARCODE,CID,EMPCODE,GROUPCODE,CREATE_TIME,PRINTNUMS,ISUSE,ISDEL,PLACE,ISDISPOSE from VFW_CreResult2000   ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据ID取到数据
        /// </summary>
        /// <param name="srvcrerest2000_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int srvcrerest2000_id)
        {
            // The int id is added to the text, so 21 gives "where SRVCREREST2000_ID = 21". An id
            // with no row returns an empty table with the view's columns.
            string sStrSql = @" select 
SrvCreRest2000_Id,ResultBody,
CRERESTTYPE_ID,CRERESTTYPE_NAME,
 BARCODE,CID,EMPCODE,GROUPCODE,CREATE_TIME,PRINTNUMS,ISUSE,ISDEL,PLACE,ISDISPOSE from VFW_CreResult2000
 where SRVCREREST2000_ID = " + srvcrerest2000_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        } 
    }
}
