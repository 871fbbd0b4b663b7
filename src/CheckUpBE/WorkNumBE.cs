/*
 * Pairs check_doctor text with an int work_num; when unset they read as null and 0.
 */
namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：一个总检医生的工作量
    /// </summary>
    public class WorkNumBE
    {
        public string check_doctor { get; set; }
        public int work_num { get; set; }
    }
}
