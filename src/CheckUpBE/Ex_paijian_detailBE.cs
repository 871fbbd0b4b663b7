/*
 * Day is stored as a string, not a DateTime, so nothing here checks that it holds a valid day. Num
 * is a plain int count.
 */
using System;

namespace CheckUpBE
{
    public class Ex_paijian_detailBE
    {
        public int Create_by_id { get; set; }
        public string Day { get; set; }
        public string Group_name { get; set; }
        public string Memo { get; set; }
        public int Num { get; set; }
        public int Pj_id { get; set; }
    }
}
