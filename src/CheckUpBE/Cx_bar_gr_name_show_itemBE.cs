/*
 * Holds three id ints, Bar_gr_id, Bar_gr_name_show_item_id and Bar_gr_show_item_id, plus
 * bookkeeping members. All ids read 0 when unset.
 */
using System;

namespace CheckUpBE
{
    public class Cx_bar_gr_name_show_itemBE
    {
        public int Bar_gr_id { get; set; }
        public int Bar_gr_name_show_item_id { get; set; }
        public int Bar_gr_show_item_id { get; set; }
        public int Create_by { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
