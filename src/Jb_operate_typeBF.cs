/*
 * Reads jb_operate_type rows into DataTables. GetAll returns all rows and GetDateByID returns
 * those for one operate_type_id. Unlike the other lookup readers here, it selects only six
 * columns, with no creator, modifier or timestamp fields.
 */
namespace CheckUpBF
{
    /// <summary>
    /// jb_operate_typeBF业务处理类
    /// </summary>
    public class Jb_operate_typeBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_operate_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // The query is unsorted and unfiltered.
            string strSql = "select  operate_type_id , operate_type_name , memo , place , pym , key from jb_operate_type";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="operate_type_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int operate_type_id)
        {
            // The int id is appended to the SQL, so 2 gives "where operate_type_id = 2".
            string strSql = "select  operate_type_id , operate_type_name , memo , place , pym , key from jb_operate_type where operate_type_id = " + operate_type_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
