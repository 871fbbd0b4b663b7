/*
 * Holds email details keyed by Activity_id, the same id name used in W_activity_pointer_lstBE, as
 * auto-properties.
 */
using System;

namespace CheckUpBE
{
    public class W_email_lstBE
    {
        public int Activity_id { get; set; }
        public string Category { get; set; }
        public int Compressed { get; set; }
        /// <summary>
        /// Delivery_attempts is a plain int that nothing here increments or bounds.
        /// </summary>
        public int Delivery_attempts { get; set; }
        /// <summary>
        /// The receipt-requested members are int flags, not bools.
        /// </summary>
        public int Delivery_receipt_requested { get; set; }
        public int Direction_code { get; set; }
        public string Mime_type { get; set; }
        public string Notifications { get; set; }
        public int Read_receipt_requested { get; set; }
        public string Sender { get; set; }
        public string Subcategory { get; set; }
        public string Submitted_by { get; set; }
        public string To_recipients { get; set; }
        public int Tracking_token { get; set; }
    }
}
