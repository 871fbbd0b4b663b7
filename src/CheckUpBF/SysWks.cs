namespace CheckUpBF
{
    /// <summary>
    /// 操作日志记录的工作站
    /// </summary>
    public enum SysWks
    {
        后台 = 1
    }
}
