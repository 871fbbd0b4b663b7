/*
 * Holds Bodytype_id, Bodynode_type_id and Father as ints, plus Bodytype_name.
 */
using System;

namespace CheckUpBE
{
    public class Fw_bodytypeBE
    {
        public int Bodynode_type_id { get; set; }
        public int Bodytype_id { get; set; }
        public string Bodytype_name { get; set; }
        public int Father { get; set; }
    }
}
