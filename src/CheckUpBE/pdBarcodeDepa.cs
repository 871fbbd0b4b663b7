namespace CheckUpBE
{
    /// <summary>
    /// A queue web API request about one examinee in one department.
    /// </summary>
    public class pdBarcodeDepa
    {
        public string barcode { get; set; }
        public int depa_id { get; set; }
    }
}
