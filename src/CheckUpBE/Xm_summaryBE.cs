/*
 * Holds one summary entry for an Item_id with its flag, text fields and int switches. Its members
 * match Xm_result_discBE except for the age span, CREATE_SUMMARY and SELECT_DIAGNOSIS, and it has
 * Summary_id in place of Result_disc_id.
 */
using System;

namespace CheckUpBE
{
    public class Xm_summaryBE
    {
        public int Can_del { get; set; }
        public int Check_result_flag_id { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// As in Xm_result_discBE, Creat_by is a string and Create_by is an int, held apart.
        /// </summary>
        public string Creat_by { get; set; }
        public int Create_by { get; set; }
        public string Describe { get; set; }
        public int IS_ZYYXZB { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public int Item_id { get; set; }
        public int JB_ZYYXZB_TYPE_ID { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public string Result { get; set; }
        public int Summary_id { get; set; }
        public int Use_state_id { get; set; }
        public string Worker_id { get; set; }
    }
}
