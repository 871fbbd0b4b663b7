/*
 * Pairs an M_ks_summary_id with a Result_disct_id, plus flags and bookkeeping ids, as
 * auto-properties with no logic.
 */
using System;

namespace CheckUpBE
{
    public class Xm_summary_resultBE
    {
        public int Can_del { get; set; }
        public int Create_by { get; set; }
        public int Is_show { get; set; }
        public int M_ks_summary_id { get; set; }
        public string Memo { get; set; }
        public int Result_disct_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
