namespace Common
{
    /// <summary>Workstation a log entry comes from (jb_wks_lst.wks_id).</summary>
    public enum WksInfo
    {
        RegS = 1,
    }
}
