/*
 * Holds three ints: Autoid, Dyid and Ill_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_cusilltoillsBE
    {
        public int Autoid { get; set; }
        public int Dyid { get; set; }
        public int Ill_id { get; set; }
    }
}
