/*
 * Holds one queue definition with its owner, primary worker, parent and state codes, as
 * auto-properties with no logic.
 */
using System;

namespace CheckUpBE
{
    public class W_queue_lstBE
    {
        public int Created_by { get; set; }
        public DateTime Created_on { get; set; }
        public int Deletion_state_code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Emailaddress is free text with no format check.
        /// </summary>
        public string Emailaddress { get; set; }
        public int Modified_by { get; set; }
        public DateTime Modified_on { get; set; }
        public string Name { get; set; }
        public int Owner_worker_id { get; set; }
        /// <summary>
        /// Parent_id is a plain int, so nothing here stops a queue from naming itself or forming a
        /// loop.
        /// </summary>
        public int Parent_id { get; set; }
        public int Primary_worker_id { get; set; }
        public int Priority_code { get; set; }
        public int Queue_id { get; set; }
        public int Queue_type_code { get; set; }
        public int State_code { get; set; }
        public int Status_code { get; set; }
    }
}
