/*
 * Holds eight settable fields with a Worker_id; Academic_level_id, Discipline_id and Specialty_id
 * share name and int type with the Jb_ list records.
 */
using System;

namespace CheckUpBE
{
    public class Jb_worker_identBE
    {
        public int Academic_level_id { get; set; }
        public DateTime Birthday { get; set; }
        public int Discipline_id { get; set; }
        public string Email { get; set; }
        public string Remark { get; set; }
        public int Sex_id { get; set; }
        public int Specialty_id { get; set; }
        public int Worker_id { get; set; }
    }
}
