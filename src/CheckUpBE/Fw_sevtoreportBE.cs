using System;

namespace CheckUpBE
{
    /// <summary>
    /// Holds three ints: Body_id, Report_id and Srvtoreport_id.
    /// </summary>
    public class Fw_sevtoreportBE
    {
        public int Body_id { get; set; }
        public int Report_id { get; set; }
        public int Srvtoreport_id { get; set; }
    }
}
