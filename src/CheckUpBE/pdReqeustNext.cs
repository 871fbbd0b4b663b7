namespace CheckUpBE
{
    /// <summary>
    /// A queue web API request that the department is done with the examinee, who goes on to the next one.
    /// </summary>
    public class pdReqeustNext
    {
        public string barcode { get; set; }
        public int depa_id { get; set; }
    }
}
