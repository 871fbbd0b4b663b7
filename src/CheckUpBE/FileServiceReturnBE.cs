namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：取图片数据的条件（调用方未用到其成员）
    /// </summary>
    public class FileServiceReturnBE
    {
    }
}
