namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：保存的总检数据（调用方未用到其成员）
    /// </summary>
    public class Check_Main_SaveBE
    {
    }
}
