/*
 * Keeps prerequisite rules between departments, where a row links a department (DEPA_ID) to a
 * department it depends on (PREP_DEPA_ID). Insert, UpDate and Delete go through stored procedures
 * and report failure through the p_flag output code, which ErrorBF turns into errString. The two
 * DelWT methods run DELETE statements directly and signal failure by throwing fendavioException
 * instead. Reads return DataTables through QueryBF, mostly from the view v_w_depa_prerequisite,
 * which carries department names beside the ids.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class W_depa_prerequisiteBF
    {
        /// <summary>
        /// Opened and closed around each statement; the same instance serves both the procedure
        /// calls and the direct DELETE statements.
        /// </summary>
        private OracleDataAccess oda;
        private QueryBF query;

        public W_depa_prerequisiteBF()
        {
            this.oda = new OracleDataAccess();
            this.query = new QueryBF();
        }

        public void Insert(W_depa_prerequisiteBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_depa_id", bean.Depa_id, System.Data.DbType.Int32);
            p.Add("p_prep_depa_id", bean.Prep_depa_id, System.Data.DbType.Int32);
            p.Add("p_created_by", bean.Created_by, System.Data.DbType.Int32);
            // Status code written by the procedure; "0" means success.
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // Output strings need an explicit Size; 100 bounds the length of the returned code.
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_w_depa_prerequisite", p);
            // Must be read after the call returns; ret, the affected-row count, is ignored, so
            // only this code signals an error.
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            // A code other than "0", including the empty string from a DBNull value, is passed
            // with workID to ErrorBF, which fills errString; on success errString is left
            // untouched.
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }
        public void UpDate(W_depa_prerequisiteBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            // The key selects the row, and depa and prep_depa are overwritten; the creator is not
            // changed.
            p.Add("p_depa_prerequisite_id", bean.Depa_prerequisite_id, System.Data.DbType.Int32);
            p.Add("p_depa_id", bean.Depa_id, System.Data.DbType.Int32);
            p.Add("p_prep_depa_id", bean.Prep_depa_id, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_w_depa_prerequisite", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }
        public void Delete(W_depa_prerequisiteBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            // Only the key is needed; the other fields of bean are ignored.
            p.Add("p_depa_prerequisite_id", bean.Depa_prerequisite_id, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_w_depa_prerequisite", p);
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
            // Returns every rule with both department names from the view, unfiltered and
            // unordered.
            string sql = "select DEPA_ID,depa_name,PREP_DEPA_ID,PREP_DEPA_name from v_w_depa_prerequisite";
            return query.GetTable(sql);
        }

        public DataTable GetDateByID(int depa_prerequisite_id)
        {
            string sql = "select  DEPA_PREREQUISITE_ID , DEPA_ID , PREP_DEPA_ID , CREATED_BY , CREATED_TIME from w_depa_prerequisite where DEPA_PREREQUISITE_ID = " + depa_prerequisite_id;
            return query.GetTable(sql);
        }
        public DataTable GetDateByDepaID(int depaID)
        {
            // Returns the rules for one dependent department, with the departments it depends on
            // in PREP_DEPA_ID.
            string sql = "select DEPA_ID,depa_name,PREP_DEPA_ID,PREP_DEPA_name from v_w_depa_prerequisite where depa_id = " + depaID;
            return query.GetTable(sql);
        }

        public DataTable GetDepaIDAndName()
        {
            // distinct collapses the several rules of one department into a single row, so each
            // department with at least one prerequisite appears once.
            string sql = "select distinct DEPA_ID,depa_name from v_w_depa_prerequisite ";
            return query.GetTable(sql);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="depaID">depa</param>
        /// <param name="prepDepaID">prep</param>
        public void DelWTDepaPrerequisite(int depaID, int prepDepaID)
        {
            // Removes the single rule for this pair with direct SQL, so no p_flag code is
            // returned. Any database error is replaced by fendavioException with a generic
            // message, and the original exception is not kept.
            string sql = "delete w_depa_prerequisite where Depa_ID = " + depaID + " and  PREP_DEPA_ID = " + prepDepaID;
            try
            {
                oda.Open();
                // result is not checked, so deleting a pair that does not exist completes without
                // error.
                int result =  oda.ExecuteNonQuery(sql);
                oda.Close();
            }
            catch(Exception )
            {
                throw new fendavioException("删除失败");
            }
        }

        /// <summary>
        /// 根据parge_depa 删除
        /// </summary>
        public void DelWTDepaPrerequisiteByDepaID(int depaID)
        {
            // Removes every rule where depaID is the dependent side; rules that name it as
            // PREP_DEPA_ID are kept.
            string sql = "delete w_depa_prerequisite where Depa_ID = " + depaID  ;
            try
            {
                oda.Open();
                int result = oda.ExecuteNonQuery(sql);
                oda.Close();
            }
            catch (Exception)
            {
                // The caught exception is dropped, so the caller sees only the generic 删除失败
                // message.
                throw new fendavioException("删除失败");
            }
        }

        /// <param name="depaID">不等于此科室名称</param>
        public DataTable GetAllNameAndIDNotDepaID(int depaID)
        {
            // Lists candidate prerequisites for depaID: active departments other than itself,
            // minus those that already list depaID as their prerequisite, so a direct two-way
            // dependency is not offered. For example, with depaID 7, a department 3 that has a row
            // with PREP_DEPA_ID 7 is left out.
            string sql = "select  DEPA_ID , DEPA_NAME from jb_department_lst where status = 1 and depa_id <> " + depaID + "and depa_id not in (select depa_id  from w_depa_prerequisite  where prep_depa_id = " + depaID + ") order by order_id ";
            QueryBF query = new QueryBF();
            return query.GetTable(sql);
        }
    }
}
