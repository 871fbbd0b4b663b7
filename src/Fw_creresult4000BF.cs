/*
 * Stores, changes, removes and reads rows of one result set on an Oracle database through the
 * shared data access object made in the constructor. Insert, UpDate and Delete each copy bean
 * fields into a QueryParameterCollection, open the connection, call a stored procedure, read its
 * string output parameter p_flag and close. Any code other than "0" is passed with workID to
 * ErrorBF, which fills errString. The two read methods run a plain select against the view
 * VFW_CreResult4000 and return the first table of the resulting DataSet.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_creresult4000BF : FW_SrvResultFatherBF
    {
        /// <summary>
        /// Created once per instance and reused by every method below.
        /// </summary>
        OracleDataAccess oda;

        public Fw_creresult4000BF()
            : base()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 新增Fw_creresult4000
        /// </summary>
        public override void Insert(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            // "0" is both the starting value and the success code tested after the call; the
            // procedure replaces it through the output parameter.
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_CreRestType_Id", bean.Creresttype_id, DbType.Int32);
            paras.Add("p_resultbody", bean.Resultbody, DbType.String);
            paras.Add("p_barcode", bean.Barcode, DbType.String);
            paras.Add("p_cid", bean.Cid, DbType.String);
            paras.Add("p_groupcode", bean.Groupcode, DbType.String);
            paras.Add("p_empcode", bean.Empcode, DbType.String);
            // Marked as output with room for 100 characters so the procedure can hand back its
            // status code.
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_creresult4000", paras);
            // Read after the call returns and before Close, then kept as a string for the
            // comparison with "0".
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // On success errString is left exactly as the caller passed it, so an unchanged
            // errString is how a caller tells success from failure.
            if (flag != "0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
                
            }
        }

        /// <summary>
        /// 更新Fw_creresult4000
        /// </summary>
        public override void UpDate(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            // The row to change is picked by Srvcrerest_id; unlike Insert, this call also sends
            // Printnums, Isuse and Isdispose.
            paras.Add("p_srvcrerest4000_id", bean.Srvcrerest_id, DbType.Int32);
            paras.Add("p_CreRestType_Id", bean.Creresttype_id, DbType.Int32);
            paras.Add("p_resultbody", bean.Resultbody, DbType.String);
            paras.Add("p_barcode", bean.Barcode, DbType.String);
            paras.Add("p_cid", bean.Cid, DbType.String);
            paras.Add("p_groupcode", bean.Groupcode, DbType.String);
            paras.Add("p_empcode", bean.Empcode, DbType.String);
            paras.Add("p_printnums", bean.Printnums, DbType.Int32);
            paras.Add("p_isuse", bean.Isuse, DbType.Int32);
            paras.Add("p_isdispose", bean.Isdispose, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_creresult4000", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
                
            }
        }

        /// <summary>
        /// 删除Fw_creresult4000
        /// </summary>
        public override void Delete(FW_SrvResultFatherBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            // Only the key is sent, so no other bean field affects which row is removed.
            paras.Add("p_srvcrerest4000_id", bean.Srvcrerest_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_creresult4000", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
                
            }
        }
        /// <summary>
        /// 获取所有的数据
        /// </summary>
        public DataTable GetAll()
        {
            // No where clause, so every row of the view comes back with this fixed column list.
            string sql = " select SrvCreRest4000_Id,ResultBody, "
                +" CRERESTTYPE_ID,CRERESTTYPE_NAME,  BARCODE,CID,EMPCODE,GROUPCODE,CREATE_TIME,PRINTNUMS,ISUSE,ISDEL,PLACE,ISDISPOSE from VFW_CreResult4000  "; 
            
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }
        public DataTable GetDateByID(int srvcrerest4000_id)
        {
            // The integer id is appended as text, e.g. 42 gives "where SRVCREREST4000_ID = 42".
            string sql = " select SrvCreRest4000_Id,ResultBody, "
                + " CRERESTTYPE_ID,CRERESTTYPE_NAME,  BARCODE,CID,EMPCODE,GROUPCODE,CREATE_TIME,PRINTNUMS,ISUSE,ISDEL,PLACE,ISDISPOSE from VFW_CreResult4000  where SRVCREREST4000_ID = " + srvcrerest4000_id;

            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }
    }
}
