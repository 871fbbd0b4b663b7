/*
 * Holds letter details keyed by Activity_id, with Address as free text and Direction_code as an
 * int.
 */
using System;

namespace CheckUpBE
{
    public class W_letter_lstBE
    {
        public int Activity_id { get; set; }
        public string Address { get; set; }
        public string Category { get; set; }
        public int Direction_code { get; set; }
        public string Subcategory { get; set; }
        public string Subscription { get; set; }
    }
}
