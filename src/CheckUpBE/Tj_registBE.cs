/*
 * Holds one entry keyed by Reg_id: ids for check, auditing, print and guide-back states, two int
 * counts, a decimal Discount and doctor name and phone strings.
 */
using System;

namespace CheckUpBE
{
    public class Tj_registBE
    {
        /// <summary>
        /// AddComIds and DelComIds are single strings, not lists, so this class neither splits nor
        /// checks the ids they hold.
        /// </summary>
        public string AddComIds { get; set; }
        public int Arrange_id { get; set; }
        public int Auditing_state_id { get; set; }
        public string BaoXiao_Type { get; set; }
        public string Barcode { get; set; }
        public string Card_code { get; set; }
        public int Check_state_id { get; set; }
        /// <summary>
        /// Check_times and Print_times are plain ints that start at 0; nothing in this class
        /// changes them.
        /// </summary>
        public int Check_times { get; set; }
        public int Cid { get; set; }
        public int Create_by { get; set; }
        public string DelComIds { get; set; }
        public decimal Discount { get; set; }
        public string Doctor_Name { get; set; }
        public string Doctor_Phone { get; set; }
        public int Guide_b_state_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Print_state_id { get; set; }
        public int Print_times { get; set; }
        public int Reg_age { get; set; }
        public int Reg_id { get; set; }
        public int Trade_type_id { get; set; }
        public int Work_Type_Id { get; set; }
    }
}
