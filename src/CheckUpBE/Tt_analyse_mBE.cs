/*
 * Holds one Content string under an Analyse_m_type_id, keyed by Ill_analyse_m_id, with place,
 * memo, audit ids and use state.
 */
using System;

namespace CheckUpBE
{
    public class Tt_analyse_mBE
    {
        public int Analyse_m_type_id { get; set; }
        public string Content { get; set; }
        public int Create_by { get; set; }
        public int Ill_analyse_m_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
