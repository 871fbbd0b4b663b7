/*
 * Declares the same three int members as Fw_perssettoserbodyBE, as a separate type.
 */
using System;

namespace CheckUpBE
{
    public class Fw_serbodytopersetBE
    {
        public int Auto_id { get; set; }
        public int Body_id { get; set; }
        public int Srvbodypers_id { get; set; }
    }
}
