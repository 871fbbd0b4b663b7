/*
 * Holds one Content text tagged with an Ill_sum_m_type_id, whose name and type match
 * Tt_ill_sum_m_typeBE; there is no logic or check.
 */
using System;

namespace CheckUpBE
{
    public class Tt_ill_sum_mBE
    {
        public string Content { get; set; }
        public int Create_by { get; set; }
        public int Ill_sum_m_id { get; set; }
        public int Ill_sum_m_type_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
