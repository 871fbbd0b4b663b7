/*
 * Gives read-only access to jb_wk_info_type_lst. GetAll returns every row and GetDateByID returns
 * the rows for one info_type_id, each as the first table of a dataset fetched through a
 * per-instance OracleDataAccess.
 */
using System.Data;
using CheckUpBE;
using Common;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    ///表 Jb_wk_info_type_lst BF层，实现项目数据的操作，提供数据访问的方法
    /// </summary>
    public class Jb_wk_info_type_lstBF
    {
        private OracleDataAccess oda;
        public Jb_wk_info_type_lstBF()
        {
            oda = new OracleDataAccess();
        }
       
        /// <summary>
        /// 在表jb_wk_info_type_lst中查找符合条件的数据
        /// </summary>
        public DataTable GetAll()
        {            
            string sql = @"select  info_type_id , info_type_name , parent_id , order_id , info_type_grp_code , use_flag from jb_wk_info_type_lst";
    
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据jb_wk_info_type_lst的主键，查询jb_wk_info_type_lst的相应记录
        /// </summary>
        public DataTable GetDateByID(int info_type_id)
        {
            
            // The id is concatenated as a number, e.g. 7 gives "where info_type_id = 7"; an
            // unknown id gives an empty table.
            string sql = "select  info_type_id , info_type_name , parent_id , order_id , info_type_grp_code , use_flag from jb_wk_info_type_lst where info_type_id = " + info_type_id;
            
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }

    }
}
