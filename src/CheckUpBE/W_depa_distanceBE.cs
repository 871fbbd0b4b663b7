/*
 * Holds one Seconds value from Depa_id to Target_depa_id; nothing here requires a matching reverse
 * entry.
 */
using System;

namespace CheckUpBE
{
    public class W_depa_distanceBE
    {
        public int Created_by { get; set; }
        public int Depa_distance_id { get; set; }
        public int Depa_id { get; set; }
        public int Seconds { get; set; }
        public int Target_depa_id { get; set; }
    }
}
