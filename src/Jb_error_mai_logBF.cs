/*
 * Reads jb_error_mai_log with one OracleDataAccess and returns either all rows or the rows for one
 * error_mai_log_id, as the first table of the result. Nothing here writes to the table.
 */
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_error_mai_logBF
    {
        private OracleDataAccess oda;

        public Jb_error_mai_logBF()
        {
            oda = new OracleDataAccess();
        }

        
        
        public DataTable GetAll()
        {
            string sql=@"select  error_mai_log_id , error_id , error_record_data , developer_id , create_time from jb_error_mai_log";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        
        
        public DataTable GetDateByID(int error_mai_log_id)
        {
            // The int id is appended to the text, so 4 gives "where error_mai_log_id = 4".
            string sql = @"select  error_mai_log_id , error_id , error_record_data , developer_id , create_time from jb_error_mai_log where error_mai_log_id = " + error_mai_log_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
