/*
 * Carries only FileGuid, a string that is null until a caller sets it.
 */
namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：取图片数据的条件
    /// </summary>
    public class FileServiceReturnBE
    {
        public string FileGuid { get; set; }
    }
}
