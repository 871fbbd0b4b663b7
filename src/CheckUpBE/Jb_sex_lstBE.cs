/*
 * Holds ten settable fields with no logic. The flag is spelled Is_defalt_show, unlike
 * Is_default_show on the G_ records, so code that works by name must use this spelling.
 */
using System;

namespace CheckUpBE
{
    public class Jb_sex_lstBE
    {
        public int Create_by { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public string Sex { get; set; }
        public int Sex_id { get; set; }
        public string Sex_name { get; set; }
        public int Use_state_id { get; set; }
    }
}
