/*
 * Reads jb_sys_model_ver_lst rows into DataTables. GetAll returns every row and GetDateByID
 * returns the rows for one sys_model_id; both select the same nine columns, including md5_value
 * and update_time.
 */
namespace CheckUpBF
{
    /// <summary>
    /// jb_sys_model_ver_lstBF业务处理类
    /// </summary>
    public class Jb_sys_model_ver_lstBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_sys_model_ver_lstBF()
        {
            // Each instance creates the data-access object that both methods use.
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // There is no filter or ordering, so rows come back in database order.
            string strSql = "select  sys_model_id , sys_version_no , model_no , model_name , version_no , new_version_no , md5_value , developer_id , update_time from jb_sys_model_ver_lst";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="sys_model_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int sys_model_id)
        {
            // The id is concatenated into the SQL as a number, so 10 gives "where sys_model_id =
            // 10".
            string strSql = "select  sys_model_id , sys_version_no , model_no , model_name , version_no , new_version_no , md5_value , developer_id , update_time from jb_sys_model_ver_lst where sys_model_id = " + sys_model_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
