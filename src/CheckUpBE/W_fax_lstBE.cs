/*
 * Holds fax details keyed by Activity_id; Direction_code is an int, and Fax_number is a string
 * with no format check.
 */
using System;

namespace CheckUpBE
{
    public class W_fax_lstBE
    {
        public int Activity_id { get; set; }
        public string Category { get; set; }
        public string Cover_page_name { get; set; }
        public int Direction_code { get; set; }
        public string Fax_number { get; set; }
        public string Subcategory { get; set; }
        public string Subscription { get; set; }
    }
}
