/*
 * Holds three ints: Client_class_id, Compare_id and Exlevl_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_clienttoexpertlevelBE
    {
        public int Client_class_id { get; set; }
        public int Compare_id { get; set; }
        public int Exlevl_id { get; set; }
    }
}
