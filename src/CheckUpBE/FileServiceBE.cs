namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：一份图片数据
    /// </summary>
    public class FileServiceBE
    {
        public byte[] FileBytes { get; set; }
    }
}
