/*
 * Data holder with three id members: Report_id, Report_temp_change_id and Report_templ_id. Each is
 * a plain int that reads 0 until assigned, with no cross-check between them.
 */
using System;

namespace CheckUpBE
{
    public class Bb_rpt_templ_change_histBE
    {
        public int Create_by { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public DateTime Modify_time { get; set; }
        public int Place { get; set; }
        public int Report_id { get; set; }
        public int Report_temp_change_id { get; set; }
        public int Report_templ_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
