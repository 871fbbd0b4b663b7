namespace CheckUpBE
{
    /// <summary>
    /// The request for one person's merged report from the merged liver/gallbladder report web API.
    /// </summary>
    public class GetMergedPDFInput
    {
        public string userId { get; set; }
    }
}
