/*
 * Returns the use-state id and name pairs from qt_use_state as a DataTable, with the rows sorted
 * by the place column.
 */
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class UseStateBF
    {
        private OracleDataAccess oda;

        public UseStateBF()
        {
            oda = new OracleDataAccess();
        }

        #region 获取使用状态下拉框
        public DataTable GetUseState()
        {
            // The order by place clause sets the order in which the rows reach the caller.
            string strSql = "select  use_state_id , use_state_name from qt_use_state order by place";
            QueryParameterCollection param = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();

            // param is created empty just above, so Count is 0 and the overload without parameters
            // runs; adding parameters to param would switch the call to the other branch.
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();

            // Tables[0] is the single result of the select; the connection was already closed
            // above.
            return ds.Tables[0];
        }
        #endregion
    }
}
