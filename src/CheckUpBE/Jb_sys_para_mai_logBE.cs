/*
 * Holds four settable fields; Para_record_data is free text, null until set.
 */
using System;

namespace CheckUpBE
{
    public class Jb_sys_para_mai_logBE
    {
        public int Developer_id { get; set; }
        public string Para_record_data { get; set; }
        public int Sys_para_id { get; set; }
        public int Sys_para_mai_id { get; set; }
    }
}
