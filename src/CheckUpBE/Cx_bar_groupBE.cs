/*
 * Data holder for one bar group. It carries Bar_gr_type_id and Tube_clour_type_id as plain ints
 * next to its own Bar_gr_id. Is_after_eat is an int, so it can hold values other than 0 and 1.
 */
using System;

namespace CheckUpBE
{
    public class Cx_bar_groupBE
    {
        public int Bar_gr_id { get; set; }
        public string Bar_gr_name { get; set; }
        public int Bar_gr_type_id { get; set; }
        public int Create_by { get; set; }
        public int Is_after_eat { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Tube_clour_type_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
