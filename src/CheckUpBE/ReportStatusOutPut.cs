namespace CheckUpBE
{
    /// <summary>
    /// One person's merged report status, as the merged liver/gallbladder report web API returns it.
    /// </summary>
    public class ReportStatusOutPut
    {
        public string userId { get; set; }
        public string status { get; set; }
    }
}
