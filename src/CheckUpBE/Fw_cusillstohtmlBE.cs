/*
 * Holds three ints: Autoid, Compare_id and Crersthtml_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_cusillstohtmlBE
    {
        public int Autoid { get; set; }
        public int Compare_id { get; set; }
        public int Crersthtml_id { get; set; }
    }
}
