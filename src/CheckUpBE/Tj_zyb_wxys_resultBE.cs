/*
 * Holds one Whys_id for a Reg_id and Group_id, with Whys_name and Whystype_name carried as strings
 * and a non-nullable Check_date.
 */
using System;

namespace CheckUpBE
{
    public class Tj_zyb_wxys_resultBE
    {
        public DateTime Check_date { get; set; }
        public int Creat_by { get; set; }
        public int Group_id { get; set; }
        public int Reg_id { get; set; }
        public int Whys_id { get; set; }
        public string Whys_name { get; set; }
        public string Whystype_name { get; set; }
        public int Zyb_wxyy_result_id { get; set; }
    }
}
