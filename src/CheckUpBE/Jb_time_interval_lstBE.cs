/*
 * Holds nine settable fields with no logic. The dates are DateTime, but Begin_time, End_time and
 * Aweek are strings, so their format is not checked here.
 */
using System;

namespace CheckUpBE
{
    public class Jb_time_interval_lstBE
    {
        public string Aweek { get; set; }
        public DateTime Begin_date { get; set; }
        public string Begin_time { get; set; }
        public DateTime End_date { get; set; }
        public string End_time { get; set; }
        public int Time_interval_id { get; set; }
        public string Time_interval_name { get; set; }
        public int Type_id { get; set; }
        public int Use_flag { get; set; }
    }
}
