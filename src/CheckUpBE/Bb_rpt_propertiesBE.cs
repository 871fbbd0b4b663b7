/*
 * Data holder carrying Report_id and Report_prop_type_id beside its own Properties_id. Nothing
 * here checks that those ids exist, and each reads 0 until set.
 */
using System;

namespace CheckUpBE
{
    public class Bb_rpt_propertiesBE
    {
        public int Create_by { get; set; }
        public DateTime Create_time { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public DateTime Modify_time { get; set; }
        public int Place { get; set; }
        public int Properties_id { get; set; }
        public int Report_id { get; set; }
        public int Report_prop_type_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
