using System.Data;

namespace CheckUpBE
{
    /// <summary>
    /// The queue web API's list of departments.
    /// </summary>
    public class pdResultList
    {
        public bool success { get; set; }
        public string code { get; set; }
        public string message { get; set; }
        public DataTable data { get; set; }
    }
}
