/*
 * Holds four settable fields; Wks_char_type_id shares name and type with Jb_wks_char_type_lstBE.
 */
using System;

namespace CheckUpBE
{
    public class Jb_wks_char_lstBE
    {
        public string Char_values { get; set; }
        public int Wks_char_type_id { get; set; }
        public int Wks_id { get; set; }
        public int Worker_id { get; set; }
    }
}
