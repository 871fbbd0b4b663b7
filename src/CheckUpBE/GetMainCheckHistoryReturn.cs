namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：一条体检或复查记录（调用方未用到其成员）
    /// </summary>
    public class GetMainCheckHistoryReturn
    {
    }
}
