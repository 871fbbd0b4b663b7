/*
 * Assigning FileBytes stores the array reference without copying it, so later changes to that
 * array show through this object.
 */
namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：一份图片数据
    /// </summary>
    public class FileServiceBE
    {
        public string FileGuid { get; set; }
        public byte[] FileBytes { get; set; }
        /// <summary>图片所属的体检号</summary>
        public int fid { get; set; }
    }
}
