/*
 * Holds Item_id, Father and Item_name, and nothing else.
 */
using System;

namespace CheckUpBE
{
    public class Fw_healthserveritemBE
    {
        public int Father { get; set; }
        public int Item_id { get; set; }
        public string Item_name { get; set; }
    }
}
