/*
 * Describes one auditing state by Auditing_state_id and key; unlike the other state classes here
 * it has no name, Can_del or Create_by field.
 */
using System;

namespace CheckUpBE
{
    public class Tj_auditing_stateBE
    {
        public int Auditing_state_id { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
