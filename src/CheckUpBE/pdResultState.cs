using System.Data;

namespace CheckUpBE
{
    /// <summary>
    /// The queue web API's queue of a department.
    /// </summary>
    public class pdResultState
    {
        public bool success { get; set; }
        public string code { get; set; }
        public string message { get; set; }
        public DataTable data { get; set; }
    }
}
