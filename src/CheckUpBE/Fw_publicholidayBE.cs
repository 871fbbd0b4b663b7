/*
 * Data holder for one holiday. Holiday_id is its only int; the other twelve members, including
 * Holiday_date, Holiday_SendTime, Holiday_Age1 and Holiday_Age2, are strings, so no date or number
 * check happens here. Member names differ in case, for example Holiday_Body_Grp and
 * Holiday_body_Per, and C# requires them to be written exactly.
 */
using System;

namespace CheckUpBE
{
    public class Fw_publicholidayBE
    {
        public string Holiday_Age1 { get; set; }
        public string Holiday_Age2 { get; set; }
        public string Holiday_Body_Grp { get; set; }
        public string Holiday_SendTime { get; set; }
        public string Holiday_UISet_Grp { get; set; }
        public string Holiday_UISet_Level { get; set; }
        public string Holiday_UISet_Sex { get; set; }
        public string Holiday_body_Per { get; set; }
        public string Holiday_condtion_Grp { get; set; }
        public string Holiday_condtion_Per { get; set; }
        public string Holiday_date { get; set; }
        public int Holiday_id { get; set; }
        public string Holiday_name { get; set; }
    }
}
