/*
 * Holds one row keyed by Report_m_abnormitys_id with name, Pym, type id and State text;
 * Sicken_rate is decimal, so fractional rates stay exact.
 */
using System;

namespace CheckUpBE
{
    public class Report_m_abnormitysBE
    {
        public string Abnormitys_name { get; set; }
        public int Abnormitys_type_id { get; set; }
        public string Memo { get; set; }
        public int Place { get; set; }
        public string Pym { get; set; }
        public int Report_m_abnormitys_id { get; set; }
        public decimal Sicken_rate { get; set; }
        public string State { get; set; }
    }
}
