/*
 * Holds eight settable fields; the property is spelled Palce, not Place, and City_id shares name
 * and int type with Kh_cityBE.
 */
using System;

namespace CheckUpBE
{
    public class Kh_areaBE
    {
        public string Area_code { get; set; }
        public int Area_id { get; set; }
        public string Area_name { get; set; }
        public int City_id { get; set; }
        public int Is_defalt_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Palce { get; set; }
    }
}
