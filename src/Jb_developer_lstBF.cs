/*
 * Reads jb_developer_lst: GetAll returns every row and GetDateByID the rows that match one
 * developer_id, each as the first table of an ExecuteDataset call on the instance's
 * OracleDataAccess.
 */
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_developer_lstBF
    {
        private OracleDataAccess oda;

        public Jb_developer_lstBF()
        {
            oda = new OracleDataAccess();
        }

        
        
        public DataTable GetAll()
        {
            string sql=@"select  developer_id , developer_name , real_name , password , use_flag from jb_developer_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        
        
        public DataTable GetDateByID(int developer_id)
        {
            // The id is appended as digits, so 3 gives "where developer_id = 3".
            string sql = @"select  developer_id , developer_name , real_name , password , use_flag from jb_developer_lst where developer_id = " + developer_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
