namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：一份体检数据（调用方未用到其成员）
    /// </summary>
    public class CheckMainInputParameterBE
    {
    }
}
