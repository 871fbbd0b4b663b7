/*
 * Holds Holiday_id, Cid and Group_id as ints with Is_dispose and a Tipbody string.
 */
using System;

namespace CheckUpBE
{
    public class Fw_publicholidaypersBE
    {
        public int Auto_id { get; set; }
        public int Cid { get; set; }
        public int Group_id { get; set; }
        public int Holiday_id { get; set; }
        public int Is_dispose { get; set; }
        public string Tipbody { get; set; }
    }
}
