/*
 * Reads jb_version_lst only: GetAll returns every version row, and GetDateByID the rows whose
 * system_version_id equals the given int. Both return the first table of the result from the
 * OracleDataAccess built in the constructor. No method here writes to the table.
 */
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_version_lstBF
    {
        OracleDataAccess oda;
        public Jb_version_lstBF()
        {
            this.oda = new OracleDataAccess();
        }
       
        public DataTable GetAll()
        {
            string SQL = "select  system_version_id , version_no , use_flag , update_time , end_date , serial_no , user_name , developer_id , remark from jb_version_lst";
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int system_version_id)
        {
            string SQL = "select  system_version_id , version_no , use_flag , update_time , end_date , serial_no , user_name , developer_id , remark from jb_version_lst where system_version_id = " + system_version_id;
            DataSet ds = new DataSet();
            ds = this.oda.ExecuteDataset(System.Data.CommandType.Text, SQL);
            return ds.Tables[0];
        }
    }
}
