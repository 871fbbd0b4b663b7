namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：一个科室的工作量（调用方未用到其成员）
    /// </summary>
    public class WorkNumBE
    {
    }
}
