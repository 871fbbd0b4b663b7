namespace CheckUpBE
{
    /// <summary>
    /// The queue web API's answer whether an examinee is queueing.
    /// </summary>
    public class pdResult2
    {
        public bool success { get; set; }
        public string code { get; set; }
        public string message { get; set; }
    }
}
