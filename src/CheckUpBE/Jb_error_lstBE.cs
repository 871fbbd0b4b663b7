/*
 * Holds one error entry; Error_type_id and Error_detail_type_id share name and type with
 * Jb_error_type_lstBE and Jb_error_detail_typeBE.
 */
using System;

namespace CheckUpBE
{
    public class Jb_error_lstBE
    {
        public string Error_code { get; set; }
        public string Error_content { get; set; }
        public int Error_detail_type_id { get; set; }
        public int Error_id { get; set; }
        public int Error_type_id { get; set; }
        public int Parent_id { get; set; }
    }
}
