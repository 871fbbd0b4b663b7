/*
 * Reads and writes the department-to-department time table, where each row gives the seconds
 * needed to go from a department to a target department. Every write method passes bean fields to
 * an Oracle stored procedure through oda and learns the outcome from the string output parameter
 * p_flag. "0" means success, and any other code is turned into a message in errString by ErrorBF,
 * so on success errString is left as the caller passed it. The read methods build SQL text and
 * return a DataTable from QueryBF, with Chinese column aliases used as headings.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class W_depa_distanceBF
    {
        /// <summary>
        /// Shared connection for the stored-procedure calls; each write method opens it just before
        /// executing and closes it right after reading p_flag.
        /// </summary>
        private OracleDataAccess oda;
        private QueryBF query;

        public W_depa_distanceBF()
        {
            this.oda = new OracleDataAccess();
            this.query = new QueryBF();
        }

        public void Insert(W_depa_distanceBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_depa_id", bean.Depa_id, System.Data.DbType.Int32);
            p.Add("p_target_depa_id", bean.Target_depa_id, System.Data.DbType.Int32);
            p.Add("p_seconds", bean.Seconds, System.Data.DbType.Int32);
            p.Add("p_created_by", bean.Created_by, System.Data.DbType.Int32);
            // p_flag starts as "0" but is declared Output below, so the value read back is
            // whatever the procedure writes, not this initial value.
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // Variable-length output parameters need an explicit Size so the provider can hold the
            // returned code; 100 characters is the longest code that can come back.
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_w_depa_distance", p);
            // Read after ExecuteNonQuery returns, since only then does the parameter hold the
            // procedure's code; ret is not consulted, so the flag alone decides success.
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            // Any code other than the exact string "0", including the empty string a DBNull value
            // gives from ToString, counts as failure and is handed to ErrorBF with workID to build
            // the message.
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }
        public void UpDate(W_depa_distanceBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            // The row is identified by Depa_distance_id, and depa, target and seconds are
            // overwritten; Created_by is not sent, so the creator stays as stored.
            p.Add("p_depa_distance_id", bean.Depa_distance_id, System.Data.DbType.Int32);
            p.Add("p_depa_id", bean.Depa_id, System.Data.DbType.Int32);
            p.Add("p_target_depa_id", bean.Target_depa_id, System.Data.DbType.Int32);
            p.Add("p_seconds", bean.Seconds, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_w_depa_distance", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }
        public void Delete(W_depa_distanceBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            // Only the row key is sent; the other fields of bean are ignored.
            p.Add("p_depa_distance_id", bean.Depa_distance_id, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_w_depa_distance", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        public void DeleteByDepaID(int depaID, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            // Removes distance rows by department id through a separate procedure; which column it
            // matches is decided inside that procedure.
            p.Add("p_depa_id", depaID, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_w_DISTANCE_by_depa_id", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        public DataTable GetAll()
        {
            // Returns every row with no filter or ordering.
            string sql = "select  DEPA_DISTANCE_ID , DEPA_ID , TARGET_DEPA_ID , SECONDS , CREATED_BY , CREATED_TIME from w_depa_distance";
            return query.GetTable(sql);
        }
        public DataTable GetAllDepa()
        {
            // Only departments with status 1 are listed, ordered by order_id, with the name shown
            // under the heading 部门名称.
            string sql = "select  DEPA_ID , DEPA_NAME as 部门名称 from jb_department_lst where status = 1 order by order_id ";
            QueryBF query = new QueryBF();
            return query.GetTable(sql);
        }

        public DataTable GetDateByID(int depa_distance_id)
        {
            string sql = "select  DEPA_DISTANCE_ID , DEPA_ID , TARGET_DEPA_ID , SECONDS , CREATED_BY , CREATED_TIME from w_depa_distance where DEPA_DISTANCE_ID = " + depa_distance_id;
            return query.GetTable(sql);
        }

        public DataTable GetAllNameAndIDNotDepaID(int depaID)
        {
            // Lists active departments other than depaID and adds an empty 需要时间 column; the 目标部门
            // and 需要时间 headings match those returned by GetDistans.
            string sql = "select  DEPA_ID , DEPA_NAME as 目标部门,null as 需要时间 from jb_department_lst where status = 1 and depa_id <> " + depaID + "order by order_id ";
            QueryBF query = new QueryBF();
            return query.GetTable(sql);
        }

        public DataTable GetDistans(int depaID)
        {
            // Reads saved times from the view for one source department; here the id column is
            // target_depa_id, whereas GetAllNameAndIDNotDepaID names its id column DEPA_ID.
            string sql = "select target_depa_id, target_depa_name as 目标部门,seconds as 需要时间 from v_w_depa_distance where depa_id = " + depaID;
            return query.GetTable(sql);
        }

    }
}
