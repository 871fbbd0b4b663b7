/*
 * Holds a Level_num and a Seconds value for one Depa_id under a Com_id, as auto-properties with no
 * range checks.
 */
using System;

namespace CheckUpBE
{
    public class W_department_powerBE
    {
        public int Com_id { get; set; }
        public int Created_by { get; set; }
        public int Depa_id { get; set; }
        public int Depa_power_id { get; set; }
        public int Level_num { get; set; }
        public int Seconds { get; set; }
    }
}
