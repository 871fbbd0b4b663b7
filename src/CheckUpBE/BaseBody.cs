/*
 * Pairs an operation result with a generic data list; both start as new objects, so callers can
 * fill them without null checks.
 */
namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口的返回：操作结果和数据
    /// </summary>
    public class BaseBody<T>
    {
        public OperationResult operationResult { get; set; } = new OperationResult();
        public BaseData<T> data { get; set; } = new BaseData<T>();
    }
}
