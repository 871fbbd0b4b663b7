/*
 * Declares again every field of Report_m_iilsBE instead of inheriting it, and adds
 * Report_m_iils_detial_id, so a change to one class does not reach the other.
 */
using System;

namespace CheckUpBE
{
    public class Report_m_iils_detialBE
    {
        public string Detial_name { get; set; }
        public int Excel_use { get; set; }
        public int Group_use { get; set; }
        public string Ills_Code { get; set; }
        public string Ills_Explain { get; set; }
        public string Ills_Number { get; set; }
        public string Ills_Reason { get; set; }
        public string Ills_name { get; set; }
        public int Ills_type_id { get; set; }
        public string Jbcom { get; set; }
        public string Jbjy { get; set; }
        public string Jbtype { get; set; }
        public string Memo { get; set; }
        public int Place { get; set; }
        public string Pym { get; set; }
        public int Query_use { get; set; }
        /// <summary>
        /// The row's own id; Report_m_iils_id below holds the Report_m_iilsBE id it refers to.
        /// </summary>
        public int Report_m_iils_detial_id { get; set; }
        public int Report_m_iils_id { get; set; }
        public int Row_Index_man { get; set; }
        public int Row_Index_woman { get; set; }
        /// <summary>
        /// Decimal keeps a rate such as 0.15 exact, where double would store a binary
        /// approximation.
        /// </summary>
        public decimal Sicken_rate { get; set; }
    }
}
