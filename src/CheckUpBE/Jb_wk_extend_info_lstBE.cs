/*
 * Holds five settable fields, including both Worker_id and Wor_worker_id as two separate ints.
 */
using System;

namespace CheckUpBE
{
    public class Jb_wk_extend_info_lstBE
    {
        public string Info_content { get; set; }
        public int Info_type_id { get; set; }
        public int Wor_worker_id { get; set; }
        public int Worker_extend_info_id { get; set; }
        public int Worker_id { get; set; }
    }
}
