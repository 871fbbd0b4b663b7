/*
 * Reads jb_module_function rows into DataTables. GetAll returns every row and GetDateByID returns
 * the rows for one module_function_id, both with the same eleven columns. Each row carries a
 * module_id and a module_function_type_id, the same id names that the Jb_moduleBF and
 * Jb_module_function_typeBF queries filter on.
 */
namespace CheckUpBF
{
    /// <summary>
    /// jb_module_functionBF业务处理类
    /// </summary>
    public class Jb_module_functionBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_module_functionBF()
        {
            // Each instance owns its own data-access object, shared by both read methods.
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // The query is unfiltered and unsorted, so row order is whatever the database returns.
            string strSql = "select  module_function_id , module_id , module_function_type_id , create_by , modify_by , memo , place , pym , key , create_time , modify_time from jb_module_function";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="module_function_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int module_function_id)
        {
            // The int id is concatenated into the SQL, so 12 yields "where module_function_id =
            // 12".
            string strSql = "select  module_function_id , module_id , module_function_type_id , create_by , modify_by , memo , place , pym , key , create_time , modify_time from jb_module_function where module_function_id = " + module_function_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
