namespace CheckUpBE
{
    /// <summary>
    /// The reply of the merged liver/gallbladder report web API: rc 1 marks an error told in msg, data is the answer.
    /// </summary>
    public class GanZhenAPIBE<T>
    {
        public int rc { get; set; }
        public string msg { get; set; }
        public T data { get; set; }
    }
}
