/*
 * Holds five ints linking Percrerule_id and Body_id, with Isdefault and Isuse.
 */
using System;

namespace CheckUpBE
{
    public class Fw_pertosrvbodyBE
    {
        public int Body_id { get; set; }
        public int Isdefault { get; set; }
        public int Isuse { get; set; }
        public int Percrerule_id { get; set; }
        public int Pertosrvbody_id { get; set; }
    }
}
