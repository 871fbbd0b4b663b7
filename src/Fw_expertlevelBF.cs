/*
 * Reads and writes fw_expertlevel rows, which pair EXLEVL_ID with EXLEVL_NAME. UpDate and Delete
 * call upd_ and del_fw_expertlevel through the object's single OracleDataAccess, opening it before
 * and closing it after, while the reads run plain SELECTs. The error text is fetched inline here:
 * a p_flag other than "0" triggers a second procedure call, c_error_get_string_and_ins_log, and
 * its output replaces errString.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_expertlevelBF
    {
        /// <summary>
        /// Shared by every method of the instance; the write methods open and close it around each
        /// procedure call.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_expertlevelBF()
        {
            oda = new OracleDataAccess();
        }

        #region--数据更新 
        /// <summary>
        /// Sends bean.Exlevl_id to pick the row and bean.Exlevl_name as the value to store.
        /// </summary>
        public void UpDate(Fw_expertlevelBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_exlevl_id", bean.Exlevl_id, DbType.Int32);
            ParaCollection.Add("p_exlevl_name", bean.Exlevl_name, DbType.String);
            // An output string initialised to "0"; Size 100 reserves space for what the procedure
            // writes back.
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_expertlevel", ParaCollection);

            _returnCode = ParaCollection["p_flag"].Value.ToString();
            oda.Close();
            // A failure costs a second round trip, and because the connection was closed just
            // above, it is opened again for the error procedure.
            if (_returnCode != "0")
            {
                QueryParameterCollection p = new QueryParameterCollection();
                p.Add("p_error_code", _returnCode, DbType.String);
                // errString is given as the value but the direction is Output, so the procedure's
                // result, with 300 characters reserved, is what comes back.
                p.Add("p_error_String", errString, DbType.String);
                p.Add("p_worker_id", workID, DbType.Int32);
                p["p_error_String"].Direction = ParameterDirection.Output;
                p["p_error_String"].Size = 300;
                oda.Open();//数据库处于open状态   
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", p);
                oda.Close();
                // Overwrites the caller's errString through ref. On the "0" path this line is
                // never reached and errString is untouched.
                errString = p["p_error_String"].Value.ToString();
            }
        }

        #endregion

        #region 数据删除
        /// <summary>
        /// Only Exlevl_id is read from bean; the failure handling matches UpDate's.
        /// </summary>
        public void Delete(Fw_expertlevelBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_exlevl_id", bean.Exlevl_id, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_expertlevel", ParaCollection);

            _returnCode = ParaCollection["p_flag"].Value.ToString();
            oda.Close();
            if (_returnCode != "0")
            {
                QueryParameterCollection p = new QueryParameterCollection();
                p.Add("p_error_code", _returnCode, DbType.String);
                p.Add("p_error_String", errString, DbType.String);
                p.Add("p_worker_id", workID, DbType.Int32);
                p["p_error_String"].Direction = ParameterDirection.Output;
                p["p_error_String"].Size = 300;
                oda.Open();//数据库处于open状态   
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", p);
                oda.Close();
                errString = p["p_error_String"].Value.ToString();
            }
        }
        #endregion
        #region 自定义方法
        public DataTable GetAll()
        {
            // Lists every level with no filter; an empty table gives a DataTable with no rows.
            string sql = @"select  EXLEVL_ID , EXLEVL_NAME from fw_expertlevel";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int exlevl_id)
        {
            // The id is concatenated into the text, so exlevl_id 3 gives "where EXLEVL_ID = 3". An
            // unknown id returns an empty table.
            string sql = @"select  EXLEVL_ID , EXLEVL_NAME from fw_expertlevel where EXLEVL_ID = " + exlevl_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion
    }
}
