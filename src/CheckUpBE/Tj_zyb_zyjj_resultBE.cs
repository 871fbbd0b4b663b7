/*
 * Holds one Zyjj_id with Zyjj_name and Whys_name strings for a Reg_id and Group_id; its own id is
 * spelled Ztb_zyjj_result_id.
 */
using System;

namespace CheckUpBE
{
    public class Tj_zyb_zyjj_resultBE
    {
        public DateTime Check_date { get; set; }
        public int Creat_by { get; set; }
        public int Group_id { get; set; }
        public int Reg_id { get; set; }
        public string Whys_name { get; set; }
        public int Ztb_zyjj_result_id { get; set; }
        public int Zyjj_id { get; set; }
        public string Zyjj_name { get; set; }
    }
}
