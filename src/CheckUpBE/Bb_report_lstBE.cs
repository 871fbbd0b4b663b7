/*
 * Data holder for one report entry. It has settable properties only, so Report_type_id and
 * Use_state_id stay 0 until assigned.
 */
using System;

namespace CheckUpBE
{
    public class Bb_report_lstBE
    {
        public int Create_by { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public DateTime Modify_time { get; set; }
        public int Place { get; set; }
        public int Report_id { get; set; }
        public string Report_name { get; set; }
        public int Report_type_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
