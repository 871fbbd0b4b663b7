/*
 * Carries three string fields of a web call's result; each starts null until assigned.
 */
namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口的操作结果
    /// </summary>
    public class OperationResult
    {
        public string result { get; set; }
        public string rtnCode { get; set; }
        public string retDesc { get; set; }
    }
}
