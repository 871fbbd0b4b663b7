/*
 * Holds one activity record with its scheduled and actual times, owner, regarding object and state
 * codes, as auto-properties with no logic.
 */
using System;

namespace CheckUpBE
{
    public class W_activity_pointer_lstBE
    {
        public int Activity_id { get; set; }
        public int Activity_type_code { get; set; }
        /// <summary>
        /// Actual_duration_minutes is stored on its own and is never computed here from
        /// Actual_start and Actual_end, so the values can disagree.
        /// </summary>
        public int Actual_duration_minutes { get; set; }
        /// <summary>
        /// The DateTime properties are non-nullable, so an unset time reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime Actual_end { get; set; }
        public DateTime Actual_start { get; set; }
        public int Created_by { get; set; }
        public DateTime Created_on { get; set; }
        public int Deletion_state_code { get; set; }
        public string Description { get; set; }
        public int Is_billed { get; set; }
        public int Modified_by { get; set; }
        public DateTime Modified_on { get; set; }
        public int Owning_worker_id { get; set; }
        public int Priority_code { get; set; }
        public string Regarding_object_id_name { get; set; }
        public int Regarding_object_type_code { get; set; }
        public int Regarding_objectid { get; set; }
        public DateTime Scheduled_end { get; set; }
        public DateTime Scheduled_start { get; set; }
        public int Service_id { get; set; }
        /// <summary>
        /// State_code and Status_code are separate ints; nothing ties one to the other.
        /// </summary>
        public int State_code { get; set; }
        public int Status_code { get; set; }
        public string Subject { get; set; }
    }
}
