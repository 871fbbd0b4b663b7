/*
 * Holds seven settable fields with no logic; like Kh_areaBE it spells the member Palce, not Place.
 */
using System;

namespace CheckUpBE
{
    public class Kh_cityBE
    {
        public string City_code { get; set; }
        public int City_id { get; set; }
        public string City_name { get; set; }
        public int Is_defalt_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Palce { get; set; }
    }
}
