/*
 * Holds appointment extras with no activity id of its own; Is_all_day_event is an int flag.
 */
using System;

namespace CheckUpBE
{
    public class W_appointment_lstBE
    {
        public string Category { get; set; }
        public int Is_all_day_event { get; set; }
        public string Location { get; set; }
        public string Subcategory { get; set; }
        public string Subscription { get; set; }
    }
}
