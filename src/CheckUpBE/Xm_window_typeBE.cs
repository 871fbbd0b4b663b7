/*
 * Holds one Window_type_id with its Window_type_name, the id that Xm_itemBE also carries, plus
 * display and bookkeeping fields as auto-properties.
 */
using System;

namespace CheckUpBE
{
    public class Xm_window_typeBE
    {
        public int Can_del { get; set; }
        public int Create_by { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
        public int Window_type_id { get; set; }
        public string Window_type_name { get; set; }
    }
}
