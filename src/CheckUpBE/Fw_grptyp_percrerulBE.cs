/*
 * Holds three ints: Grouptype_id, Gtype_pcrule_id and Percrerule_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_grptyp_percrerulBE
    {
        public int Grouptype_id { get; set; }
        public int Gtype_pcrule_id { get; set; }
        public int Percrerule_id { get; set; }
    }
}
