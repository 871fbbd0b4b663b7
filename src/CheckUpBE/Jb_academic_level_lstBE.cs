/*
 * Holds Academic_level_id, its name, Order_id and an int Use_flag, with no logic.
 */
using System;

namespace CheckUpBE
{
    public class Jb_academic_level_lstBE
    {
        public int Academic_level_id { get; set; }
        public string Academic_level_name { get; set; }
        public int Order_id { get; set; }
        public int Use_flag { get; set; }
    }
}
