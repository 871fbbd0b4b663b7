/*
 * Holds nine settable fields with no logic. Depa_id and Group_id share name and type with
 * Jb_department_lstBE and Jb_wk_group_lstBE, and Photo_es is a string, not a byte array.
 */
using System;

namespace CheckUpBE
{
    public class Jb_worker_lstBE
    {
        public int Depa_id { get; set; }
        public int Group_id { get; set; }
        public string Password { get; set; }
        public string Photo_es { get; set; }
        public string Real_name { get; set; }
        public int Use_flag { get; set; }
        public string Use_key { get; set; }
        public int Worker_id { get; set; }
        public string Worker_name { get; set; }
    }
}
