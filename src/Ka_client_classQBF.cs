/*
 * Reads client class rows for display or lookup and returns the first table of each query's
 * DataSet. GetAll selects every column straight from the table. GetAllIdAndName reads only the id
 * and name from a view, ordered by place.
 */
using CheckUpBE;
using CheckUpInterFace;
using System.Data;
using System.Linq;
using Websharp.Data;
namespace CheckUpBF
{
    public class Ka_client_classQBF
    {
        OracleDataAccess oda;

        public Ka_client_classQBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 获取全部客户类型,包括ID和名称
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            string strSql = "select  client_class_id ," +
       "client_class_type_id ," +
       "create_by ," +
       "modify_by ," +
       "use_state_id ," +
       "place ," +
       "memo ," +
       "can_del," +
       "create_time ," +
       "modify_time ," +
       "class_name " +
       " from ka_client_class";

            DataSet ds = new DataSet();
            // The empty DataSet created on the line above is replaced by the one the query
            // returns.
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];

        }
        /// <summary>
        /// 查询客户类型表信息，包括Id和名称
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllIdAndName()
        {
            string strSql = "select  client_class_id ," +
 "class_name " +
"from v_ka_client_class order by place";

            // No parameters are ever added to this collection, so Count stays 0 and the
            // parameterless ExecuteDataset branch is the one that runs.
            QueryParameterCollection list1 = new QueryParameterCollection();

            DataSet ds = new DataSet();
            oda.Open();
            if (list1.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, list1);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();

            return ds.Tables[0];

        }

    }
}
