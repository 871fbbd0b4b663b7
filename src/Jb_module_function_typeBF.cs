/*
 * Reads jb_module_function_type rows into DataTables through an OracleDataAccess object owned by
 * each instance. GetAll returns the whole table and GetDateByID returns the rows for one
 * module_function_type_id, both with the same ten columns.
 */
namespace CheckUpBF
{
    /// <summary>
    /// jb_module_function_typeBF业务处理类
    /// </summary>
    public class Jb_module_function_typeBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_module_function_typeBF()
        {
            // Each instance creates its own data-access object, which both read methods use.
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // There is no WHERE or ORDER BY, so every row comes back in database order.
            string strSql = "select  module_function_type_id , create_by , modify_by , module_function_type_name , memo , place , pym , key , create_time , modify_time from jb_module_function_type";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="module_function_type_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int module_function_type_id)
        {
            // The id is placed in the SQL text as a number, so 5 becomes "where
            // module_function_type_id = 5".
            string strSql = "select  module_function_type_id , create_by , modify_by , module_function_type_name , memo , place , pym , key , create_time , modify_time from jb_module_function_type where module_function_type_id = " + module_function_type_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
