/*
 * Links a Report_m_abnormitys_id to an Abnormitys_detail_ksname_id, with its own id and Place.
 */
using System;

namespace CheckUpBE
{
    public class Report_m_abnormitys_detailBE
    {
        public int Abnormitys_detail_ksname_id { get; set; }
        public int M_abnormitys_detail_id { get; set; }
        public int Place { get; set; }
        public int Report_m_abnormitys_id { get; set; }
    }
}
