/*
 * Holds thirteen settable fields with no logic. Start_time and End_time are strings, so their
 * format is unchecked, and Score_coefficient is decimal. Is_has_time and Is_has_year are ints
 * rather than bools.
 */
using System;

namespace CheckUpBE
{
    public class Ka_client_class_discBE
    {
        public int Client_class_disc_id { get; set; }
        public int Client_class_id { get; set; }
        public int Client_discount_type_id { get; set; }
        public int Create_by { get; set; }
        public string End_time { get; set; }
        public int Is_has_time { get; set; }
        public int Is_has_year { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public decimal Score_coefficient { get; set; }
        public string Start_time { get; set; }
        public int Use_state_id { get; set; }
    }
}
