/*
 * Holds three ints, each reading 0 until assigned.
 */
using System;

namespace CheckUpBE
{
    public class Fw_bodytotimeruleBE
    {
        public int Body_id { get; set; }
        public int Srvcretotimerule_id { get; set; }
        public int Timerule_name_id { get; set; }
    }
}
