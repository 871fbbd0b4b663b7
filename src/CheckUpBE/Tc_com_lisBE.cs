/*
 * Links one Com_id to one Lis_id through Com_lis_id, with place, memo, audit ids and use state.
 */
using System;

namespace CheckUpBE
{
    public class Tc_com_lisBE
    {
        public int Com_id { get; set; }
        public int Com_lis_id { get; set; }
        public int Create_by { get; set; }
        public int Lis_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
