/*
 * Pairs a Worker_ks_summary_id with a Worker_result_disc_id for one Worker_id, as auto-properties.
 */
using System;

namespace CheckUpBE
{
    public class Xm_wk_summary_reslutBE
    {
        public int Create_by { get; set; }
        public string Memo { get; set; }
        public int Use_state_id { get; set; }
        public int Worker_id { get; set; }
        public int Worker_ks_summary_id { get; set; }
        public int Worker_result_disc_id { get; set; }
    }
}
