/*
 * Pairs an integer time-type id with its name, both settable.
 */
using System;

namespace CheckUpBE
{
    public class Fw_timetypeBE
    {
        public int Timetype_id { get; set; }
        public string Timetype_name { get; set; }
    }
}
