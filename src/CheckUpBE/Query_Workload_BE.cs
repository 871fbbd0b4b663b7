namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：查询科室工作量的条件（调用方未用到其成员）
    /// </summary>
    public class Query_Workload_BE
    {
    }
}
