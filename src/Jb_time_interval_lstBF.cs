/*
 * Maintains jb_time_interval_lst rows, each holding a name, type id, begin and end dates, an aweek
 * value, begin and end time strings and a use flag. Insert, UpDate and Delete call the ins_, upd_
 * and del_ stored procedures with those values plus a string output p_flag. They open the shared
 * OracleDataAccess before the call and close it after. A p_flag other than "0" goes with workID to
 * ErrorBF, so an error text can reach the caller through errString. GetAll and GetDateByID read
 * the same nine columns with plain select text.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_time_interval_lstBF
    {
        /// <summary>
        /// Created once in the constructor and reused by all five methods of the instance.
        /// </summary>
        OracleDataAccess oda;
        public Jb_time_interval_lstBF()
        {
            this.oda = new OracleDataAccess();
        }

        public void Insert(CheckUpBE.Jb_time_interval_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Insert sends every column except time_interval_id, which UpDate and Delete use to
            // find the row.
            qpc.Add("p_time_interval_name", bean.Time_interval_name, DbType.String);

            qpc.Add("p_type_id", bean.Type_id, DbType.Int32);

            // Dates go as DbType.DateTime, while begin_time and end_time go as strings, so those
            // two keep whatever text format the bean holds.
            qpc.Add("p_begin_date", bean.Begin_date, DbType.DateTime);

            qpc.Add("p_end_date", bean.End_date, DbType.DateTime);

            qpc.Add("p_aweek", bean.Aweek, DbType.String);

            qpc.Add("p_begin_time", bean.Begin_time, DbType.String);

            qpc.Add("p_end_time", bean.End_time, DbType.String);

            qpc.Add("p_use_flag", bean.Use_flag, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            // The procedure writes its result code here. The size of 100 gives the string output
            // room for up to 100 characters.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_time_interval_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            // Only the text "0" means success, and then errString is not touched. Any other value,
            // such as "12", is passed on unchanged with workID.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
            }
        }

        public void UpDate(CheckUpBE.Jb_time_interval_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_time_interval_id", bean.Time_interval_id, DbType.Int32);

            qpc.Add("p_time_interval_name", bean.Time_interval_name, DbType.String);

            qpc.Add("p_type_id", bean.Type_id, DbType.Int32);

            qpc.Add("p_begin_date", bean.Begin_date, DbType.DateTime);

            qpc.Add("p_end_date", bean.End_date, DbType.DateTime);

            qpc.Add("p_aweek", bean.Aweek, DbType.String);

            qpc.Add("p_begin_time", bean.Begin_time, DbType.String);

            qpc.Add("p_end_time", bean.End_time, DbType.String);

            qpc.Add("p_use_flag", bean.Use_flag, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            // The parameter names match Insert's plus the key, so a change to the procedures'
            // parameters must be made in both methods.
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_time_interval_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
              
            }
        }

        public void Delete(CheckUpBE.Jb_time_interval_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Only the key is sent; the other bean fields are ignored here.
            qpc.Add("p_time_interval_id", bean.Time_interval_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_time_interval_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                
            }
        }

        public DataTable GetAll()
        {
            // No filter on use_flag, so rows of every flag value come back and any filtering is up
            // to the caller.
            string SQL = "select  time_interval_id , time_interval_name , type_id , begin_date , end_date , aweek , begin_time , end_time , use_flag from jb_time_interval_lst";
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int time_interval_id)
        {
            // The id is appended as integer text: id 5 gives "... where time_interval_id = 5".
            string SQL = "select  time_interval_id , time_interval_name , type_id , begin_date , end_date , aweek , begin_time , end_time , use_flag from jb_time_interval_lst where time_interval_id = " + time_interval_id;
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }
    }
}
