namespace CheckUpBE
{
    /// <summary>
    /// A queue web API request about one examinee.
    /// </summary>
    public class pdRequest
    {
        public string barcode { get; set; }
    }
}
