/*
 * Links one Com_id to one Item_id through Com_detail_id, with place, memo, audit ids and use
 * state.
 */
using System;

namespace CheckUpBE
{
    public class Tc_com_detailBE
    {
        public int Com_detail_id { get; set; }
        public int Com_id { get; set; }
        public int Create_by { get; set; }
        public int Item_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
