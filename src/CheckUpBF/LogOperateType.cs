namespace CheckUpBF
{
    /// <summary>
    /// 操作日志的操作类型（0删除 1新增 2修改）
    /// </summary>
    public enum LogOperateType
    {
        Delete = 0,
        Add = 1,
        Update = 2
    }
}
