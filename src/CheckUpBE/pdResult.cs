namespace CheckUpBE
{
    /// <summary>
    /// The answer of the queue web API: success, its code and the text to show.
    /// </summary>
    public class pdResult
    {
        public bool success { get; set; }
        public string code { get; set; }
        public string message { get; set; }
    }
}
