/*
 * Wraps a list of T that starts empty, so it is not null unless a caller assigns null.
 */
using System.Collections.Generic;

namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口返回的数据列表
    /// </summary>
    public class BaseData<T>
    {
        public List<T> list { get; set; } = new List<T>();
    }
}
