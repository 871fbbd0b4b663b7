/*
 * Holds Auto_id, Body_id, Condtion_id and Standby_id as ints with a Memo string.
 */
using System;

namespace CheckUpBE
{
    public class Fw_condtionsetBE
    {
        public int Auto_id { get; set; }
        public int Body_id { get; set; }
        public int Condtion_id { get; set; }
        public string Memo { get; set; }
        public int Standby_id { get; set; }
    }
}
