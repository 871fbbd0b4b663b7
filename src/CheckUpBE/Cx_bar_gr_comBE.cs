/*
 * Holds Bar_gr_com_id, Bar_gr_id and Com_id together with bookkeeping ints and a Memo string.
 * Nothing here validates any of them.
 */
using System;

namespace CheckUpBE
{
    public class Cx_bar_gr_comBE
    {
        public int Bar_gr_com_id { get; set; }
        public int Bar_gr_id { get; set; }
        public int Com_id { get; set; }
        public int Create_by { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
