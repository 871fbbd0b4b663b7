/*
 * Holds eleven settable fields with no logic; Para_value is one string that callers must parse for
 * any typed value, and Create_by_id and Modify_by_id are strings as on Jk_customersBE.
 */
using System;

namespace CheckUpBE
{
    public class Jk_sys_paraBE
    {
        public string Create_by_id { get; set; }
        public int Father { get; set; }
        public string Memo { get; set; }
        public string Modify_by_id { get; set; }
        public string Para_code { get; set; }
        public int Para_id { get; set; }
        public string Para_name { get; set; }
        public int Para_type_id { get; set; }
        public string Para_value { get; set; }
        public int Place { get; set; }
        public int Use_flag { get; set; }
    }
}
