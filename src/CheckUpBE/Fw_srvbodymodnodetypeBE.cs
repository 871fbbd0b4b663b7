/*
 * Holds Srvbodymodnodetype_id, its name and Place, and nothing else.
 */
using System;

namespace CheckUpBE
{
    public class Fw_srvbodymodnodetypeBE
    {
        public int Place { get; set; }
        public int Srvbodymodnodetype_id { get; set; }
        public string Srvbodymodnodetype_name { get; set; }
    }
}
