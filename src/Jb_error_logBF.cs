/*
 * Reads jb_error_log through one OracleDataAccess and returns either all rows or the rows whose
 * error_log_id equals the given int, each as the first table of the result.
 */
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_error_logBF
    {
        private OracleDataAccess oda;

        public Jb_error_logBF()
        {
            oda = new OracleDataAccess();
        }

        
        
        public DataTable GetAll()
        {
            string sql=@"select  error_log_id , error_id , worker_id , create_time from jb_error_log";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        
        
        public DataTable GetDateByID(int error_log_id)
        {
            // The id is concatenated as digits, so 9 gives "where error_log_id = 9".
            string sql = @"select  error_log_id , error_id , worker_id , create_time from jb_error_log where error_log_id = " + error_log_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
