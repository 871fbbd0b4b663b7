/*
 * Holds one Mc_state_id with display flags and Key text; it has no name or Create_by member, only
 * Modify_by.
 */
using System;

namespace CheckUpBE
{
    public class Zj_mc_stateBE
    {
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public int Mc_state_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
