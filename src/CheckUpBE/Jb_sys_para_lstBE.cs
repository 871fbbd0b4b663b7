/*
 * Holds nine settable fields with no logic; Para_values is a single string, so any typed value
 * must be parsed by whoever reads it.
 */
using System;

namespace CheckUpBE
{
    public class Jb_sys_para_lstBE
    {
        public int Order_id { get; set; }
        public string Para_code { get; set; }
        public int Para_id { get; set; }
        public string Para_name { get; set; }
        public string Para_values { get; set; }
        public int Parameter_type_id { get; set; }
        public int Parent_id { get; set; }
        public string Remark { get; set; }
        public int State { get; set; }
    }
}
