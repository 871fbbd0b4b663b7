/*
 * Holds three settable fields: Type_name, Use_flag and Wks_char_type_id.
 */
using System;

namespace CheckUpBE
{
    public class Jb_wks_char_type_lstBE
    {
        public string Type_name { get; set; }
        public int Use_flag { get; set; }
        public int Wks_char_type_id { get; set; }
    }
}
