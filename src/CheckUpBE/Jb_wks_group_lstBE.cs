/*
 * Holds five settable fields; Wks_group_id shares name and type with Jb_wk_login_ruleBE.
 */
using System;

namespace CheckUpBE
{
    public class Jb_wks_group_lstBE
    {
        public int Order_id { get; set; }
        public int Parent_id { get; set; }
        public int Use_flag { get; set; }
        public int Wks_group_id { get; set; }
        public string Wks_group_name { get; set; }
    }
}
