/*
 * Holds eight settable fields with no logic; Create_by and Modify_by are ints defaulting to 0, as
 * on Jb_error_detail_typeBE and Jb_para_typeBE.
 */
using System;

namespace CheckUpBE
{
    public class Jb_function_typeBE
    {
        public int Create_by { get; set; }
        public int Father { get; set; }
        public int Function_type_id { get; set; }
        public string Function_type_name { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
    }
}
