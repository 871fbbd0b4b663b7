/*
 * Holds Diagnose_result and Direction_medicine text with the Countercheck settings and display
 * fields, as auto-properties.
 */
using System;

namespace CheckUpBE
{
    public class Zj_m_diagnoseBE
    {
        public string Countercheck_content { get; set; }
        /// <summary>
        /// Countercheck_days and Countercheck_content are kept even when Is_countercheck is 0;
        /// nothing here clears them or checks them against it.
        /// </summary>
        public int Countercheck_days { get; set; }
        public int Create_by { get; set; }
        public string Diagnose_result { get; set; }
        public string Direction_medicine { get; set; }
        public int Is_countercheck { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public int M_diagnose_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
