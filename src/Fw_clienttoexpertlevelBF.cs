/*
 * Maintains rows that pair a client class id with an expert level id, using stored procedures for
 * writes and plain SQL for reads of fw_clienttoexpertlevel. Each write runs its procedure on the
 * shared OracleDataAccess and reads the p_flag output. Unlike the sibling classes, a flag other
 * than "0" is resolved here by a second procedure, c_error_get_string_and_ins_log, whose
 * p_error_String output replaces the caller's errString. The same OracleDataAccess is opened and
 * closed once for the write and once more for that error call. Rows are keyed by COMPARE_ID, which
 * only UpDate and Delete send.
 */
using System;
using CheckUpBE;
using System.Data;
using Websharp.Data;


namespace CheckUpBF
{
    public class Fw_clienttoexpertlevelBF
    {
        /// <summary>
        /// Used for both the write procedures and the error procedure in every method.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_clienttoexpertlevelBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(Fw_clienttoexpertlevelBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Insert sends only the two linked ids. The key COMPARE_ID is not passed, so the
                  // procedure supplies it.
                  qp.Add("p_client_class_id",bean.Client_class_id,System.Data.DbType.Int32);
                  qp.Add("p_exlevl_id",bean.Exlevl_id,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             // The write procedure reports its status only here, and "0" means success.
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_clienttoexpertlevel",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 // The error path builds a new collection instead of reusing qp, so none of the
                 // write's parameters are sent again.
                 QueryParameterCollection qp01 = new QueryParameterCollection();
                 qp01.Add("p_error_code", flag, DbType.String);
                 // errString is bound as an Output parameter, so the procedure does not read its
                 // incoming value; the output replaces it afterwards.
                 qp01.Add("p_error_String", errString, DbType.String);
                 qp01.Add("p_worker_id", workID, DbType.Int32);
                 qp01["p_error_String"].Direction = ParameterDirection.Output;
                 // At most 300 characters of error text can come back.
                 qp01["p_error_String"].Size = 300;
                 oda.Open();
                 oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qp01);
                 oda.Close();
                 // Read after Close. For example, with flag "7" the procedure gets p_error_code
                 // "7" and p_worker_id workID, and whatever text it returns becomes errString,
                 // even if that text is empty.
                 errString = qp01["p_error_String"].Value.ToString();
             }
        }

        /// <summary>
        /// 修改一条记录
        /// </summary>
        /// <param name="bean"></param>
        public void UpDate(Fw_clienttoexpertlevelBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // COMPARE_ID picks the row, and the two ids replace its pairing.
                  qp.Add("p_compare_id",bean.Compare_id,System.Data.DbType.Int32);
                  qp.Add("p_client_class_id",bean.Client_class_id,System.Data.DbType.Int32);
                  qp.Add("p_exlevl_id",bean.Exlevl_id,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_clienttoexpertlevel",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 QueryParameterCollection qp01 = new QueryParameterCollection();
                 qp01.Add("p_error_code", flag, DbType.String);
                 qp01.Add("p_error_String", errString, DbType.String);
                 qp01.Add("p_worker_id", workID, DbType.Int32);
                 qp01["p_error_String"].Direction = ParameterDirection.Output;
                 qp01["p_error_String"].Size = 300;
                 oda.Open();
                 oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qp01);
                 oda.Close();
                 // As in Insert, the caller's errString is overwritten only on a failing flag.
                 errString = qp01["p_error_String"].Value.ToString();
             }
        }
        /// <summary>
        /// 删除一条信息
        /// </summary>
        /// <param name="bean"></param>
        public void Delete(Fw_clienttoexpertlevelBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Only COMPARE_ID is sent; the two linked ids are not needed to delete.
                  qp.Add("p_compare_id",bean.Compare_id,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_clienttoexpertlevel",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 QueryParameterCollection qp01 = new QueryParameterCollection();
                 qp01.Add("p_error_code", flag, DbType.String);
                 qp01.Add("p_error_String", errString, DbType.String);
                 qp01.Add("p_worker_id", workID, DbType.Int32);
                 qp01["p_error_String"].Direction = ParameterDirection.Output;
                 qp01["p_error_String"].Size = 300;
                 oda.Open();
                 oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qp01);
                 oda.Close();
                 errString = qp01["p_error_String"].Value.ToString();
             }
        }
        /// <summary>
        /// 取到所有数据
        /// </summary>
        public DataTable GetAll()
        {
            // Returns every pairing in whatever order the database gives, since no ORDER BY is
            // used.
            string sStrSql = @"select 
COMPARE_ID , CLIENT_CLASS_ID , EXLEVL_ID from fw_clienttoexpertlevel";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据ID取到数据
        /// </summary>
        /// <param name="compare_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int compare_id)
        {
            // The int id is added to the text, so 4 gives "where COMPARE_ID = 4". An unknown id
            // returns an empty table.
            string sStrSql = @"select 
COMPARE_ID , CLIENT_CLASS_ID , EXLEVL_ID from fw_clienttoexpertlevel
where COMPARE_ID = " + compare_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        } 
    }
}
