/*
 * Reads the jb_module table into DataTables. GetAll fetches every row and GetDateByID fetches the
 * rows for one module_id; both select the same ten columns and return only the first table of the
 * result.
 */
namespace CheckUpBF
{
    /// <summary>
    /// jb_moduleBF业务处理类
    /// </summary>
    public class Jb_moduleBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_moduleBF()
        {
            // Each instance creates the data-access object that both read methods use.
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // No filter or sort is applied, so row order is up to the database.
            string strSql = "select  module_id , create_by , modify_by , module_name , memo , place , pym , key , create_time , modify_time from jb_module";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="module_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int module_id)
        {
            // module_id is formatted straight into the query, so 3 becomes "where module_id = 3".
            string strSql = "select  module_id , create_by , modify_by , module_name , memo , place , pym , key , create_time , modify_time from jb_module where module_id = " + module_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
