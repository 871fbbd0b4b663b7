/*
 * Writes rows of jb_sys_para_mai_log through stored procedures and reads them back with plain
 * select text. Each write fills a QueryParameterCollection from the bean and adds a string output
 * p_flag. It then opens the shared OracleDataAccess, runs the procedure, reads p_flag and closes.
 * A p_flag other than "0" is handed with workID to ErrorBF, which receives errString by reference;
 * with "0" the caller's errString is left as it was. The two reads return the first table of the
 * query result.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_sys_para_mai_logBF
    {
        /// <summary>
        /// One data-access object per instance, built in the constructor and used by every method
        /// of that instance.
        /// </summary>
        OracleDataAccess oda;
        public Jb_sys_para_mai_logBF()
        {
            this.oda = new OracleDataAccess();
        }

        public void Insert(CheckUpBE.Jb_sys_para_mai_logBE bean, ref string errString, int workID)
        {
            // Starts as "0" only so the output parameter has an initial value; the procedure's own
            // value replaces it after the call.
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // No sys_para_mai_id is sent on insert; only UpDate and Delete pass it, to pick the
            // row they act on.
            qpc.Add("p_sys_para_id", bean.Sys_para_id, DbType.Int32);

            qpc.Add("p_developer_id", bean.Developer_id, DbType.Int32);

            qpc.Add("p_para_record_data", bean.Para_record_data, DbType.String);

            qpc.Add("p_flag", flag, DbType.String);
            // The procedure reports its result code through this output parameter. String outputs
            // need a buffer size, and 100 bounds the length of the code it can send back.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_sys_para_mai_log", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            // Only the exact text "0" counts as success. Any other text, empty included, is
            // treated as an error code: a returned "3" goes to ErrorBF as "3" together with
            // workID.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void UpDate(CheckUpBE.Jb_sys_para_mai_logBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_sys_para_mai_id", bean.Sys_para_mai_id, DbType.Int32);

            qpc.Add("p_sys_para_id", bean.Sys_para_id, DbType.Int32);

            qpc.Add("p_developer_id", bean.Developer_id, DbType.Int32);

            qpc.Add("p_para_record_data", bean.Para_record_data, DbType.String);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_sys_para_mai_log", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void Delete(CheckUpBE.Jb_sys_para_mai_logBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Delete needs only the key, so a bean with just Sys_para_mai_id set is enough.
            qpc.Add("p_sys_para_mai_id", bean.Sys_para_mai_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_sys_para_mai_log", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public DataTable GetAll()
        {
            // No filter and no order by, so all rows come back in whatever order the database
            // gives.
            string SQL = "select  sys_para_mai_id , sys_para_id , developer_id , para_record_data , create_time from jb_sys_para_mai_log";
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int sys_para_mai_id)
        {
            // The int is appended to the SQL as text, so id 42 gives "... where sys_para_mai_id =
            // 42". An id that matches no row yields a table with no rows.
            string SQL = "select  sys_para_mai_id , sys_para_id , developer_id , para_record_data , create_time from jb_sys_para_mai_log where sys_para_mai_id = " + sys_para_mai_id;
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }
    }
}
