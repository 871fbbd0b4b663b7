/*
 * Ties one Reg_id and Item_id pair to a Ks_summary_id, with audit ids and a non-nullable
 * Create_time.
 */
using System;

namespace CheckUpBE
{
    public class Tj_ks_summaryBE
    {
        public int Create_by { get; set; }
        public DateTime Create_time { get; set; }
        public int Item_id { get; set; }
        public int Ks_summary_id { get; set; }
        public int Modify_by { get; set; }
        public int Reg_id { get; set; }
    }
}
