/*
 * Reads jb_error_lst through one OracleDataAccess and returns either every row or the rows with a
 * given error_id, as the first table of the result. It offers no writes.
 */
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_error_lstBF
    {
        private OracleDataAccess oda;

        public Jb_error_lstBF()
        {
            oda = new OracleDataAccess();
        }

        
        
        public DataTable GetAll()
        {
            string sql=@"select  error_id , error_type_id , error_detail_type_id , error_code , parent_id , order_id , error_content , use_flag from jb_error_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        
        
        public DataTable GetDateByID(int error_id)
        {
            // error_id is an int, so it is appended as digits; for example, 15 gives "where
            // error_id = 15", and an id with no row matches nothing.
            string sql = @"select  error_id , error_type_id , error_detail_type_id , error_code , parent_id , order_id , error_content , use_flag from jb_error_lst where error_id = " + error_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
