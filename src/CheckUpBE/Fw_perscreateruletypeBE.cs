/*
 * Holds Percreruletype_id and Percreruletype_name, and nothing else.
 */
using System;

namespace CheckUpBE
{
    public class Fw_perscreateruletypeBE
    {
        public int Percreruletype_id { get; set; }
        public string Percreruletype_name { get; set; }
    }
}
