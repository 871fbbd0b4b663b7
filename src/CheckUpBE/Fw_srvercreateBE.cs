/*
 * Data holder for one entry with Sercreate_id and Sercreate_name. Isdel and Isuse are ints that
 * read 0 until set.
 */
using System;

namespace CheckUpBE
{
    public class Fw_srvercreateBE
    {
        public int Create_by_id { get; set; }
        public int Isdel { get; set; }
        public int Isuse { get; set; }
        public string Memo { get; set; }
        public int Modify_by_id { get; set; }
        public int Place { get; set; }
        public int Sercreate_id { get; set; }
        public string Sercreate_name { get; set; }
    }
}
