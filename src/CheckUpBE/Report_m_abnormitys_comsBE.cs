/*
 * Links one Report_m_abnormitys_id to one Com_id through its own row id.
 */
using System;

namespace CheckUpBE
{
    public class Report_m_abnormitys_comsBE
    {
        public int Com_id { get; set; }
        public int M_abnormitys_coms_id { get; set; }
        public int Report_m_abnormitys_id { get; set; }
    }
}
