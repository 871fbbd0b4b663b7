namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：取体检数据的条件（调用方未用到其成员）
    /// </summary>
    public class Chcek_Out_CheckDateBE
    {
    }
}
