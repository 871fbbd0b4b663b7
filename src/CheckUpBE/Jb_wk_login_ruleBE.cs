/*
 * Holds three int ids: Group_id, Time_interval_id and Wks_group_id.
 */
using System;

namespace CheckUpBE
{
    public class Jb_wk_login_ruleBE
    {
        public int Group_id { get; set; }
        public int Time_interval_id { get; set; }
        public int Wks_group_id { get; set; }
    }
}
