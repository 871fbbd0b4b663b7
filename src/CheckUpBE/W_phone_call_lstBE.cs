/*
 * Holds phone call details keyed by Activity_id; Phone_number is a string that nothing here
 * validates.
 */
using System;

namespace CheckUpBE
{
    public class W_phone_call_lstBE
    {
        public int Activity_id { get; set; }
        public string Category { get; set; }
        public int Direction_code { get; set; }
        public string Phone_number { get; set; }
        public string Subcategory { get; set; }
        public string Subscription { get; set; }
    }
}
