/*
 * Data holder for one module. It carries Father as an int and Modbody and Modshow as text.
 * Isdefault and Isuse are ints, so they are not limited to 0 or 1.
 */
using System;

namespace CheckUpBE
{
    public class Fw_bodymoduleBE
    {
        public int Body_mod_id { get; set; }
        public int Create_by_id { get; set; }
        public int Father { get; set; }
        public int Isdefault { get; set; }
        public int Isuse { get; set; }
        public string Memo { get; set; }
        public string Modbody { get; set; }
        public int Modify_by_id { get; set; }
        public string Modshow { get; set; }
        public int Place { get; set; }
        public int Srvbodymodnodetype_id { get; set; }
    }
}
