/*
 * Holds an Ill_name with its Reason text and bookkeeping fields as auto-properties; strings stay
 * null until set.
 */
using System;

namespace CheckUpBE
{
    public class Tt_ill_reason_mBE
    {
        public int Create_by { get; set; }
        public string Ill_name { get; set; }
        public int Ill_reason_m_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public string Reason { get; set; }
        public int Use_state_id { get; set; }
    }
}
