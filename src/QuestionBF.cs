/*
 * Loads every row of xm_result_type as id and name pairs ordered by the place column, running the
 * query on the class's own OracleDataAccess and returning the first result table.
 */
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    public class QuestionBF
    {
        private OracleDataAccess oda;
        public QuestionBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 获取所有题目类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllXmResultType()
        {
            string sql = "select result_type_id ,result_type_name from xm_result_type order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];

        }
    }
}
