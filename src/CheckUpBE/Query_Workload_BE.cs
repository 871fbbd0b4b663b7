/*
 * Both bounds are non-nullable DateTime, so an unset one reads as DateTime.MinValue.
 */
using System;

namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：查询科室工作量的条件（保存时间的起止）
    /// </summary>
    public class Query_Workload_BE
    {
        public DateTime begin_date { get; set; }
        public DateTime end_date { get; set; }
    }
}
