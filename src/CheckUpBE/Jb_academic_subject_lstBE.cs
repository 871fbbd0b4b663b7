/*
 * Holds six settable fields; Parent_id is an int, so it reads 0 when unset.
 */
using System;

namespace CheckUpBE
{
    public class Jb_academic_subject_lstBE
    {
        public int Discipline_id { get; set; }
        public string Discipline_name { get; set; }
        public string Keywords { get; set; }
        public int Order_id { get; set; }
        public int Parent_id { get; set; }
        public int Use_flag { get; set; }
    }
}
