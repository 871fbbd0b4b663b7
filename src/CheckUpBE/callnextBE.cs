namespace CheckUpBE
{
    /// <summary>
    /// A queue web API request that a department calls its next examinee.
    /// </summary>
    public class callnextBE
    {
        public int depa_id { get; set; }
    }
}
