/*
 * Reads jb_log_type rows into DataTables through an OracleDataAccess object owned by each
 * instance. GetAll returns every row and GetDateByID returns the rows matching one id, both with
 * the same ten columns.
 */
namespace CheckUpBF
{
    /// <summary>
    /// jb_log_typeBF业务处理类
    /// </summary>
    public class Jb_log_typeBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_log_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // There is no WHERE or ORDER BY, so all rows come back in whatever order the database
            // chooses.
            string strSql = "select  log_type_id , create_by , modify_by , log_type_name , memo , place , pym , key , create_time , modify_time from jb_log_type";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            // Only the first table of the returned DataSet is passed back.
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="log_type_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int log_type_id)
        {
            // The int id is appended to the SQL text, so 7 yields "where log_type_id = 7".
            string strSql = "select  log_type_id , create_by , modify_by , log_type_name , memo , place , pym , key , create_time , modify_time from jb_log_type where log_type_id = " + log_type_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
