/*
 * Holds five ints: Body_id, Body_mod_id, Bodytobodymod_id, Isdefault and Isuse.
 */
using System;

namespace CheckUpBE
{
    public class Fw_bodytobodymodBE
    {
        public int Body_id { get; set; }
        public int Body_mod_id { get; set; }
        public int Bodytobodymod_id { get; set; }
        public int Isdefault { get; set; }
        public int Isuse { get; set; }
    }
}
