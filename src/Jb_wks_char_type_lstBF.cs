/*
 * Maintains the characteristic types in jb_wks_char_type_lst, each a type name and a use flag
 * keyed by wks_char_type_id, the same id name that Jb_wks_char_lstBF sends. Writes call the ins_,
 * upd_ and del_ stored procedures between oda.Open and oda.Close and read back a string output
 * p_flag. Any p_flag other than "0" is passed with workID to ErrorBF, which receives errString by
 * reference. The reads return the first table of a plain select.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_wks_char_type_lstBF
    {
        OracleDataAccess oda;
        public Jb_wks_char_type_lstBF()
        {
            this.oda = new OracleDataAccess();
        }

        public void Insert(CheckUpBE.Jb_wks_char_type_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Insert sends only the name and use flag; wks_char_type_id is sent only by UpDate and
            // Delete.
            qpc.Add("p_type_name", bean.Type_name, DbType.String);

            qpc.Add("p_use_flag", bean.Use_flag, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            // The procedure returns its result code in this output string, sized for up to 100
            // characters.
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_wks_char_type_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            // Only the text "0" counts as success; for any other code errString may be set by
            // ErrorBF.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void UpDate(CheckUpBE.Jb_wks_char_type_lstBE bean, ref string errString,int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_wks_char_type_id", bean.Wks_char_type_id, DbType.Int32);

            qpc.Add("p_type_name", bean.Type_name, DbType.String);

            qpc.Add("p_use_flag", bean.Use_flag, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_wks_char_type_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
        
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);
               
            }
        }

        public void Delete(CheckUpBE.Jb_wks_char_type_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection qpc = new QueryParameterCollection();

            // Delete sends only the key, so a bean with just Wks_char_type_id set is enough.
            qpc.Add("p_wks_char_type_id", bean.Wks_char_type_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();


            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_wks_char_type_lst", qpc);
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
            // Every type comes back regardless of use_flag, with no order by.
            string SQL = "select  wks_char_type_id , type_name , use_flag from jb_wks_char_type_lst";
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int wks_char_type_id)
        {
            // The key is appended as integer text, so id 2 gives "... where wks_char_type_id = 2".
            string SQL = "select  wks_char_type_id , type_name , use_flag from jb_wks_char_type_lst where wks_char_type_id = " + wks_char_type_id;
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }
    }
}
