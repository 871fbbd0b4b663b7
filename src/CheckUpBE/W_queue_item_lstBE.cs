/*
 * Holds one queue entry tied to a Queue_id. It points at an object by Object_id and
 * Object_type_code and keeps times and state codes as auto-properties.
 */
using System;

namespace CheckUpBE
{
    public class W_queue_item_lstBE
    {
        public int Created_by { get; set; }
        public DateTime Created_on { get; set; }
        public int Deletion_state_code { get; set; }
        /// <summary>
        /// Entered_on, Created_on and Modified_on are independent non-nullable DateTimes, so unset
        /// values read as DateTime.MinValue.
        /// </summary>
        public DateTime Entered_on { get; set; }
        public int Modified_by { get; set; }
        public DateTime Modified_on { get; set; }
        public int Object_id { get; set; }
        public int Object_type_code { get; set; }
        public int Priority_code { get; set; }
        public int Queue_id { get; set; }
        public int Queue_item_id { get; set; }
        public string Sender { get; set; }
        public int State_code { get; set; }
        public int Status_code { get; set; }
        public string Title { get; set; }
        public string To_recipients { get; set; }
    }
}
