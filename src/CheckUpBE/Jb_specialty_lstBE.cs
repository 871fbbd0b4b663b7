/*
 * Holds five settable fields; Specialty_id shares name and int type with Jb_worker_identBE.
 */
using System;

namespace CheckUpBE
{
    public class Jb_specialty_lstBE
    {
        public int Order_id { get; set; }
        public int Parent_id { get; set; }
        public int Specialty_id { get; set; }
        public string Specialty_name { get; set; }
        public int Use_flag { get; set; }
    }
}
