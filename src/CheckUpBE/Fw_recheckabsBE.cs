/*
 * Holds three ints: Abs_id, Auto_id and Recheckks_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_recheckabsBE
    {
        public int Abs_id { get; set; }
        public int Auto_id { get; set; }
        public int Recheckks_id { get; set; }
    }
}
