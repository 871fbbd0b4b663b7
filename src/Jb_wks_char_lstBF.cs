/*
 * Stores and reads jb_wks_char_lst rows, each tying a worker to a characteristic type id and a
 * value text. Insert, UpDate and Delete fill a parameter list from the bean, add a string output
 * p_flag, run the matching stored procedure between oda.Open and oda.Close, and then check p_flag.
 * Any p_flag other than "0" is passed with workID to a new ErrorBF, which gets errString by
 * reference. The select methods return the first table of the query result.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_wks_char_lstBF
    {
        OracleDataAccess oda;
        public Jb_wks_char_lstBF()
        {
            this.oda = new OracleDataAccess();
        }

        public void Insert(CheckUpBE.Jb_wks_char_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Insert omits wks_id; UpDate and Delete send it to name the row.
            qpc.Add("p_wks_char_type_id", bean.Wks_char_type_id, DbType.Int32);

            qpc.Add("p_char_values", bean.Char_values, DbType.String);

            qpc.Add("p_worker_id", bean.Worker_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            // The output parameter needs a buffer size; 100 characters is the most the procedure's
            // code can fill.
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_wks_char_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            // Only "0" means success. Any other text, such as "4", goes to ErrorBF unchanged
            // together with workID.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void UpDate(CheckUpBE.Jb_wks_char_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_wks_id", bean.Wks_id, DbType.Int32);

            qpc.Add("p_wks_char_type_id", bean.Wks_char_type_id, DbType.Int32);

            qpc.Add("p_char_values", bean.Char_values, DbType.String);

            qpc.Add("p_worker_id", bean.Worker_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_wks_char_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void Delete(CheckUpBE.Jb_wks_char_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Delete uses only Wks_id from the bean, so the other fields may be unset.
            qpc.Add("p_wks_id", bean.Wks_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_wks_char_lst", qpc);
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
            // All rows, with no filter or order, including create_time, which the write methods
            // never send.
            string SQL = "select  wks_id , wks_char_type_id , char_values , worker_id , create_time from jb_wks_char_lst";
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int wks_id)
        {
            // The int key is appended as text, so wks_id 8 gives "... where wks_id = 8".
            string SQL = "select  wks_id , wks_char_type_id , char_values , worker_id , create_time from jb_wks_char_lst where wks_id = " + wks_id;
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }
    }
}
