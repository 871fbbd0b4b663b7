using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 操作员查询
    /// </summary>
    public class Query_jb_worker_lstBF
    {
        /// <summary>
        /// 操作员的姓名，没有该操作员时为空
        /// </summary>
        public string GetWorker_nameById(int workerId)
        {
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("worker_id", workerId, DbType.Int32);
            // The :worker_id placeholder is bound to the parameter added above by name, so
            // renaming either one breaks the lookup.
            return new QueryBF().GetScalar("select real_name from jb_worker_lst where worker_id = :worker_id", p);
        }
    }
}
