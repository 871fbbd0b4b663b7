/*
 * Data holder with Start_date, End_date, a Total count and ten DateTime members Not_include1
 * through Not_include10. They are declared in text order, so 10 sits between 1 and 2, but the
 * order does not matter because each is a separate property.
 */
using System;

namespace CheckUpBE
{
    public class Ex_paijianBE
    {
        public int Create_by_id { get; set; }
        public DateTime End_date { get; set; }
        public string Group_name { get; set; }
        public string Memo { get; set; }
        public int Modify_by_id { get; set; }
        /// <summary>
        /// Each Not_include member defaults to DateTime.MinValue, so an unused slot cannot be told
        /// apart from one that was set to that value.
        /// </summary>
        public DateTime Not_include1 { get; set; }
        public DateTime Not_include10 { get; set; }
        public DateTime Not_include2 { get; set; }
        public DateTime Not_include3 { get; set; }
        public DateTime Not_include4 { get; set; }
        public DateTime Not_include5 { get; set; }
        public DateTime Not_include6 { get; set; }
        public DateTime Not_include7 { get; set; }
        public DateTime Not_include8 { get; set; }
        public DateTime Not_include9 { get; set; }
        public int Pj_id { get; set; }
        public DateTime Start_date { get; set; }
        public int Total { get; set; }
    }
}
