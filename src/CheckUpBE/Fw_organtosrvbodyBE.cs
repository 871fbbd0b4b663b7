/*
 * Holds five ints linking Worker_id and Body_id, with Isdefault and Isuse.
 */
using System;

namespace CheckUpBE
{
    public class Fw_organtosrvbodyBE
    {
        public int Body_id { get; set; }
        public int Isdefault { get; set; }
        public int Isuse { get; set; }
        public int Organtosrvbody_id { get; set; }
        public int Worker_id { get; set; }
    }
}
