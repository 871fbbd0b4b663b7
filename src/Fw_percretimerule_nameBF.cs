/*
 * Handles the links between creation rules and time-rule names, plus the work that rebuilds a
 * group's tt_gr_client rows. Insert, UpDate and Delete on the link run stored procedures, and the
 * simple readers select from VFW_PerCreTimeRule_Name. GetDataForBack and GetSendSerForBack join
 * from a named time rule down to service bodies and their result types; they filter on time types
 * 21 and 22 respectively. IsCreatePerCreTimeRule reads a group's create time from tt_gr_client.
 * DelIns_tt_gr_client and Ins_tt_gr_client_Forback pass a group id, a worker id and rule SQL text
 * to procedures, and report a flag other than "0" through ErrorBF.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_percretimerule_nameBF
    {
        /// <summary>
        /// Shared data-access object; the procedure calls and the parameterised queries open and
        /// close it around each use.
        /// </summary>
        OracleDataAccess oda;
        public Fw_percretimerule_nameBF() 
        {
            oda = new OracleDataAccess();
        }
        public void Insert(Fw_percretimerule_nameBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // Insert sends the rule id and the time-rule name id; the link id Cretime_name_id is
            // not sent.
            _par.Add("p_percrerule_id", bean.Percrerule_id,DbType.Int32);
            _par.Add("p_timerule_nameid", bean.Timerule_nameid,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_percretimerule_name", _par);
            // The output flag is read only after the call returns, while the connection is still
            // open.
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public void UpDate(Fw_percretimerule_nameBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // Update picks the row by Cretime_name_id and resends both linked ids.
            _par.Add("p_cretime_name_id", bean.Cretime_name_id,DbType.Int32);
            _par.Add("p_percrerule_id", bean.Percrerule_id,DbType.Int32);
            _par.Add("p_timerule_nameid", bean.Timerule_nameid,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_percretimerule_name", _par);
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            if(rt!="0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
        public void Delete(Fw_percretimerule_nameBE bean, ref string errString, int workID)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // Delete needs only the link id.
            _par.Add("p_cretime_name_id", bean.Cretime_name_id,DbType.Int32);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_percretimerule_name", _par);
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
            // Returns every link with the rule name and time-rule name the view supplies.
            string qrySql = @" select CRETIME_NAME_ID,PERCRERULE_ID,RULENAME,TIMERULE_NAME_ID,TIMERULE_NAME from VFW_PerCreTimeRule_Name ";
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text,qrySql);
            return Ds.Tables[0];
        }
        public DataTable GetDateByID(int cretime_name_id)
        {
            string qrySql = @" select CRETIME_NAME_ID,PERCRERULE_ID,RULENAME,TIMERULE_NAME_ID,TIMERULE_NAME from VFW_PerCreTimeRule_Name where CRETIME_NAME_ID = " + cretime_name_id;
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            return Ds.Tables[0];
        }
        public DataTable GetDateByTimeRuleName_Id(int timerulename_id)
        {
            // Lists every creation rule attached to one time-rule name.
            string qrySql = @" select CRETIME_NAME_ID,PERCRERULE_ID,RULENAME,TIMERULE_NAME_ID,TIMERULE_NAME from VFW_PerCreTimeRule_Name where TIMERULE_NAME_ID = " + timerulename_id;
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            return Ds.Tables[0];
        }

        /// <summary>
        /// 2014-12-29 取回退数据   
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataForBack(string timeRule_Name)
        {
            // Every join is an inner join, so a name with no creation rule, no body or no result
            // type on the chain yields no rows. Rows fan out: a name linked to one rule that
            // covers two bodies, each with three result types, returns 2 × 3 = 6 rows, and each
            // row repeats the rule's RULESQL and FLAG.
            string qrySql = "   select A.Timerule_Name_Id, A.Timetype_Id,A.Timerule_Name,a.startdate,a.enddate, a.isbelate,a.belatedays,c.rulesql,e.body_id,C.Flag,F.CRERESTTYPE_ID,G.Crerstfidname " +
                        " from fw_timerule_name A  " +
                        " inner join fw_percretimerule_name B on A.Timerule_Name_Id = B.Timerule_Nameid " +
                        " inner join FW_PersCreateRule C on b.Percrerule_Id = C.PERCRERULE_ID " +
                        " inner join FW_PerToSrvBody D on C.Percrerule_Id = D.Percrerule_Id " +
                        " inner join fw_serverbodys E on D.Body_Id = E.Body_Id " +
                        " inner join fw_bodytocrersttype F ON E.Body_Id = F.Body_Id " +
                        " inner join fw_crersttype G on F.CRERESTTYPE_ID = G.Creresttype_Id " +
                        " where A.Timetype_Id=21 and A.Timerule_Name=:p_timerule_name  ";
            QueryParameterCollection _par = new QueryParameterCollection();
            // The name is trimmed and bound as :p_timerule_name, so spaces around the caller's
            // text do not block a match; a null name throws on Trim before any query runs.
            _par.Add("p_timerule_name", timeRule_Name.Trim(), DbType.String);
            DataSet Ds = new DataSet();
            this.oda.Open();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql, _par);
            this.oda.Close();
            return Ds.Tables[0];
        }


        /// <summary>
        /// 发送解析规则根据 2014-12-30取回退数据
        /// </summary>
        /// <param name="timeRule_Name"></param>
        /// <returns></returns>
        public DataTable GetSendSerForBack(string timeRule_Name)
        {
            // Reaches bodies through fw_bodytotimerule straight from the time rule, not through a
            // creation rule, so it returns no RULESQL or FLAG; its rows fan out per body and
            // result type in the same way.
            string qrySql = @" select A.Timerule_Name_Id, A.Timetype_Id,A.Timerule_Name,a.startdate,a.enddate,
                               a.isbelate,a.belatedays,C.Body_Id,E.Creresttype_Id,E.CRERSTFIDNAME
                               from  FW_TIMERULE_NAME A
                               inner join fw_bodytotimerule B On A.Timerule_Name_Id = B.Timerule_Name_Id
                               inner join fw_serverbodys C on B.Body_Id = C.Body_Id
                               inner join fw_bodytocrersttype D on C.Body_Id = D.Body_Id
                               inner join fw_crersttype E on D.CRERESTTYPE_ID = E.Creresttype_Id
                               where A.Timetype_Id=22 and A.Timerule_Name=:p_timerule_name ";
            QueryParameterCollection _par = new QueryParameterCollection();
            // The name is trimmed and bound as in GetDataForBack.
            _par.Add("p_timerule_name", timeRule_Name.Trim(), DbType.String);
            DataSet Ds = new DataSet();
            this.oda.Open();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql, _par);
            this.oda.Close();
            return Ds.Tables[0];

        }

        /// <summary>
        /// 判断该组是否发送制验体检目录 2014-12-29
        /// </summary>
        /// <returns></returns>
        public string IsCreatePerCreTimeRule(int group_id)
        {
            string createTime = "";
            // rownum=1 keeps at most one row; with no ORDER BY, the value comes from any one
            // client row of the group, not necessarily the earliest.
            string qrySql = @"  select Create_Time from tt_gr_client where group_id="+group_id+" and rownum=1 ";
            DataSet Ds = new DataSet();
            Ds = this.oda.ExecuteDataset(CommandType.Text, qrySql);
            // No row leaves the empty string. A row whose Create_Time is null also gives an empty
            // string, because DBNull converts to "".
            if (Ds.Tables[0].Rows.Count > 0)
            {
                createTime =Ds.Tables[0].Rows[0][0].ToString();
            }
            return createTime;
        }
        /// <summary>
        ///  2014-12-29 删除并插入按照新的解析规则执行 
        /// </summary>
        public void DelIns_tt_gr_client(int group_id, string ruleSql, int workID, ref string errString)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // workID is used twice: once as p_CREATE_BY and again when ErrorBF builds the error
            // text.
            _par.Add("p_groupId", group_id, DbType.Int32);
            _par.Add("p_CREATE_BY", workID, DbType.Int32);
            _par.Add("p_ruleSql", ruleSql, DbType.String);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            // The output flag buffer is limited to 100 characters.
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "delins_tt_gr_client", _par);
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            // On a flag other than "0", errString is filled through ErrorBF; on success it keeps
            // the caller's value.
            if (rt != "0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 2014-12-30 返回时插入数据
        /// </summary>
        /// <param name="group_id"></param>
        /// <param name="ruleSql"></param>
        /// <param name="workID"></param>
        /// <param name="errString"></param>
        public void Ins_tt_gr_client_Forback(int group_id, string ruleSql, int workID, ref string errString)
        {
            string rt = "0";
            QueryParameterCollection _par = new QueryParameterCollection();
            // Same parameters and flag handling as DelIns_tt_gr_client; the only difference is the
            // procedure called, ins_tt_gr_client_forback.
            _par.Add("p_groupId", group_id, DbType.Int32);
            _par.Add("p_CREATE_BY", workID, DbType.Int32);
            _par.Add("p_ruleSql", ruleSql, DbType.String);
            _par.Add("p_flag", rt, DbType.String);
            _par["p_flag"].Direction = ParameterDirection.Output;
            _par["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_gr_client_forback", _par);
            rt = _par["p_flag"].Value.ToString();
            oda.Close();
            // The method returns nothing, so errString is the only way a failure flag reaches the
            // caller.
            if (rt != "0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(rt.ToString(), ref errString, workID);
            }
        }
    }
}
