/*
 * Holds Repcretype_id and Repcretype_name, and nothing else.
 */
using System;

namespace CheckUpBE
{
    public class Fw_reportcretypeBE
    {
        public int Repcretype_id { get; set; }
        public string Repcretype_name { get; set; }
    }
}
