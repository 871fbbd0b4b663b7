/*
 * Holds three ints: Auto_id, Ill_id and Srvbodypers_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_serbodypersettoillsBE
    {
        public int Auto_id { get; set; }
        public int Ill_id { get; set; }
        public int Srvbodypers_id { get; set; }
    }
}
