/*
 * Carries only Reg_id, Item_id and creator id, with no id of its own.
 */
using System;

namespace CheckUpBE
{
    public class Tj_ks_summary_hstBE
    {
        public int Create_by { get; set; }
        public int Item_id { get; set; }
        public int Reg_id { get; set; }
    }
}
