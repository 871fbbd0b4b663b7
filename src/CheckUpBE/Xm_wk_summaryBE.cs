/*
 * Holds a summary entry for an Item_id and a Worker_id, with its flag, text, Pym and display
 * fields, as auto-properties.
 */
using System;

namespace CheckUpBE
{
    public class Xm_wk_summaryBE
    {
        public int Can_del { get; set; }
        public int Check_result_flag_id { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// Here Creat_by is an int and Create_by is a string, the reverse of Xm_summaryBE, so code
        /// copying between them must convert each one.
        /// </summary>
        public int Creat_by { get; set; }
        public string Create_by { get; set; }
        public string Describe { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public int Item_id { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public string Pym { get; set; }
        public string Result { get; set; }
        public int Use_state_id { get; set; }
        public int Wk_summary_id { get; set; }
        /// <summary>
        /// Worker_id is an int, unlike the string in Xm_summaryBE.
        /// </summary>
        public int Worker_id { get; set; }
    }
}
