namespace CommonAccess
{
    /// <summary>
    /// 一个客户编号和其体检次数
    /// </summary>
    public class UserCheckCount<TCode, TCount>
    {
        /// <summary>
        /// Both values are set through the constructor, but the setters stay public.
        /// </summary>
        public TCode userCode { get; set; }
        public TCount CheckCount { get; set; }

        public UserCheckCount(TCode code, TCount count)
        {
            userCode = code;
            CheckCount = count;
        }
    }
}
