/*
 * Holds Zyjj_name for one Tj_zyb_zyjj_id under a Tj_zyb_whys_id, with Is_show, Place and Memo.
 */
using System;

namespace CheckUpBE
{
    public class Tj_zyb_zyjjBE
    {
        public int Is_show { get; set; }
        public string Memo { get; set; }
        public int Place { get; set; }
        public int Tj_zyb_whys_id { get; set; }
        public int Tj_zyb_zyjj_id { get; set; }
        public string Zyjj_name { get; set; }
    }
}
