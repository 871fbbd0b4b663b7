/*
 * Holds six settable fields; Function_id shares name and type with Jb_function_logBE.
 */
using System;

namespace CheckUpBE
{
    public class Jb_function_lstBE
    {
        public int Function_id { get; set; }
        public string Function_name { get; set; }
        public int Order_id { get; set; }
        public int Parent_id { get; set; }
        public string Remark { get; set; }
        public int Use_flag { get; set; }
    }
}
