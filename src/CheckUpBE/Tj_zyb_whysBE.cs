/*
 * Describes one entry by Tj_zyb_whys_id with name, number, Pym and key strings, a Whys_type_id,
 * int show flags, and creation and modify stamps.
 */
using System;

namespace CheckUpBE
{
    public class Tj_zyb_whysBE
    {
        public int Create_by { get; set; }
        public DateTime Create_time { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        /// <summary>
        /// Create_time and Modify_time are non-nullable, so unset stamps read as DateTime.MinValue.
        /// </summary>
        public DateTime Modify_time { get; set; }
        public int Place { get; set; }
        public string Pym { get; set; }
        public int Tj_zyb_whys_id { get; set; }
        public int Use_state_id { get; set; }
        public string Whys_name { get; set; }
        public string Whys_no { get; set; }
        public int Whys_type_id { get; set; }
    }
}
