/*
 * Describes one type by Tj_zyb_whystype_id and Whystype_name, with Pym, key, memo, Is_show, Place
 * and an int Father value.
 */
using System;

namespace CheckUpBE
{
    public class Tj_zyb_whystypeBE
    {
        public int Father { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Place { get; set; }
        public string Pym { get; set; }
        public int Tj_zyb_whystype_id { get; set; }
        public string Whystype_name { get; set; }
    }
}
