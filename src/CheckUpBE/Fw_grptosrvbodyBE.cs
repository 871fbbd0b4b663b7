/*
 * Holds five ints linking Group_id and Body_id, with Isdefault and Isuse.
 */
using System;

namespace CheckUpBE
{
    public class Fw_grptosrvbodyBE
    {
        public int Body_id { get; set; }
        public int Group_id { get; set; }
        public int Grpsrvbody_id { get; set; }
        public int Isdefault { get; set; }
        public int Isuse { get; set; }
    }
}
