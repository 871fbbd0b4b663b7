/*
 * Holds Item_id, Father, Node_type_id and Is_select as ints, plus Item_name.
 */
using System;

namespace CheckUpBE
{
    public class Fw_recheckitemsetBE
    {
        public int Father { get; set; }
        public int Is_select { get; set; }
        public int Item_id { get; set; }
        public string Item_name { get; set; }
        public int Node_type_id { get; set; }
    }
}
