/*
 * Data holder carrying Report_templ_id and Datasheet_id beside its own Temp_sheet_id. The class
 * does not enforce that the pair is unique or that either id exists.
 */
using System;

namespace CheckUpBE
{
    public class Bb_rpt_template_datasheetBE
    {
        public int Create_by { get; set; }
        public int Datasheet_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public DateTime Modify_time { get; set; }
        public int Place { get; set; }
        public int Report_templ_id { get; set; }
        public int Temp_sheet_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
