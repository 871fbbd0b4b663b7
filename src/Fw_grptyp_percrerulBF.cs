/*
 * Maintains the links between group types and creation rules. Writes go through Oracle stored
 * procedures and reads select from the vfw_grptyp_percrerul view. Each write builds a parameter
 * collection, opens the shared oda connection, runs the procedure, reads the p_flag output and
 * closes the connection. A flag other than "0" is handed to ErrorBF together with errString by
 * reference and workID. Reads return the first table of the dataset that ExecuteDataset produces.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_grptyp_percrerulBF
    {
        /// <summary>
        /// One data-access object per instance, used by every method; each write opens it before
        /// its procedure call and closes it after.
        /// </summary>
        OracleDataAccess oda;
        public Fw_grptyp_percrerulBF() 
        {
            oda = new OracleDataAccess();
        }
        public void Insert(Fw_grptyp_percrerulBE bean, ref string errString, int workID)
        {
            // The status starts as "0", and "0" is the only value the check below treats as
            // success; anything else reaches ErrorBF.
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            _par.Add("p_percrerule_id", bean.Percrerule_id,DbType.Int32);
            _par.Add("p_grouptype_id", bean.Grouptype_id,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            // An output string parameter needs a buffer size, so 100 characters caps how long a
            // returned flag can be.
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_grptyp_percrerul", _par);
            // The output value is only filled once ExecuteNonQuery has returned, so the flag is
            // read here and not before the call.
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            // The method returns nothing, so errString is the only failure signal; when the flag
            // stays "0", errString keeps whatever the caller passed in.
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public void UpDate(Fw_grptyp_percrerulBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // Update selects the row by Gtype_pcrule_id and resends both link ids; Insert sends no
            // link id at all.
            _par.Add("p_gtype_pcrule_id", bean.Gtype_pcrule_id,DbType.Int32);
            _par.Add("p_percrerule_id", bean.Percrerule_id,DbType.Int32);
            _par.Add("p_grouptype_id", bean.Grouptype_id,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_grptyp_percrerul", _par);
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public void Delete(Fw_grptyp_percrerulBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // Delete needs only the link id, and the flag is handled as in Insert.
            _par.Add("p_gtype_pcrule_id", bean.Gtype_pcrule_id,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_grptyp_percrerul", _par);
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
            string qrySql = "select  GTYPE_PCRULE_ID , PERCRERULE_ID , RULENAME, GROUPTYPE_ID,GROUPTYPE_NAME from vfw_grptyp_percrerul";
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text,qrySql);
            return Ds.Tables[0];
        }
        public DataTable GetDateByID(int gtype_pcrule_id)
        {
            // The id is an int concatenated into the text, so the filter matches exactly that
            // number.
            string qrySql = @" select  GTYPE_PCRULE_ID , PERCRERULE_ID , RULENAME, GROUPTYPE_ID,GROUPTYPE_NAME from vfw_grptyp_percrerul where GTYPE_PCRULE_ID = " + gtype_pcrule_id;
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            return Ds.Tables[0];
        }
        /// <summary>
        /// 获取某个组所能制订的加载规则
        /// </summary>
        /// <param name="group_typeId"></param>
        /// <returns></returns>
        public DataTable GetDataByGroupTypeId(int group_typeId)
        {
            // Returns every rule linked to one group type, with the rule and group names the view
            // supplies.
            string qrySql = @"select  GTYPE_PCRULE_ID , PERCRERULE_ID , RULENAME, GROUPTYPE_ID,GROUPTYPE_NAME from vfw_grptyp_percrerul  where GROUPTYPE_ID = "+group_typeId+" ";
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            return Ds.Tables[0];
        }
    }
}
