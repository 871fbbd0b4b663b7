/*
 * Data holder for one time rule. Nothing here keeps Startdate before Enddate or Belatedays
 * non-negative, and both dates read DateTime.MinValue until assigned.
 */
using System;

namespace CheckUpBE
{
    public class Fw_timerule_nameBE
    {
        public int Belatedays { get; set; }
        public DateTime Enddate { get; set; }
        public int Isbelate { get; set; }
        public DateTime Startdate { get; set; }
        public string Timerule_name { get; set; }
        public int Timerule_name_id { get; set; }
        public int Timetype_id { get; set; }
    }
}
