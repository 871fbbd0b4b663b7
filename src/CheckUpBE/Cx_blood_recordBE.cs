/*
 * Data holder for one blood record. Create_by, Reg_id and Check_state_id are strings here, while
 * Modify_by, Place and Use_state_id are ints, so code filling this object must convert each value
 * to the matching type.
 */
using System;

namespace CheckUpBE
{
    public class Cx_blood_recordBE
    {
        public string Accountcode { get; set; }
        public string Barcode { get; set; }
        public string Batch { get; set; }
        public int Blood_rec_id { get; set; }
        public string Cage { get; set; }
        public string Check_state_id { get; set; }
        public string Cname { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// Unlike Modify_by below, this member is a string, so numeric user ids must be converted
        /// before they are assigned.
        /// </summary>
        public string Create_by { get; set; }
        public string Csex { get; set; }
        public string Lisbarcode { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public string Name { get; set; }
        public int Place { get; set; }
        public int Reg_bar_gr_id { get; set; }
        public string Reg_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
