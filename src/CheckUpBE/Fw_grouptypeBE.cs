/*
 * Data holder for one group type. Isdel, Isshow and Use_flag are ints, so they are not limited to
 * 0 or 1.
 */
using System;

namespace CheckUpBE
{
    public class Fw_grouptypeBE
    {
        public int Create_by_id { get; set; }
        public int Grouptype_id { get; set; }
        public string Grouptype_name { get; set; }
        public int Isdel { get; set; }
        public int Isshow { get; set; }
        public int Modify_by_id { get; set; }
        public int Place { get; set; }
        public int Use_flag { get; set; }
    }
}
