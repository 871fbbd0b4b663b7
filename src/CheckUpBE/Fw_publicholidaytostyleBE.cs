/*
 * Holds three ints: Auto_id, Holiday_id and Sercreate_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_publicholidaytostyleBE
    {
        public int Auto_id { get; set; }
        public int Holiday_id { get; set; }
        public int Sercreate_id { get; set; }
    }
}
