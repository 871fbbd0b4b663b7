/*
 * Holds five settable fields; Error_type_id shares name and int type with Jb_error_lstBE.
 */
using System;

namespace CheckUpBE
{
    public class Jb_error_type_lstBE
    {
        public int Error_type_id { get; set; }
        public string Error_type_name { get; set; }
        public int Order_id { get; set; }
        public int Parent_id { get; set; }
        public int Use_flag { get; set; }
    }
}
