/*
 * Holds one item type named by Qst_item_type_name, together with display and bookkeeping fields.
 */
using System;

namespace CheckUpBE
{
    public class Wj_qst_item_typeBE
    {
        public int Can_del { get; set; }
        public int Create_by { get; set; }
        /// <summary>
        /// Father is a plain int; nothing here checks it against an existing Qst_item_type_id or
        /// forbids loops.
        /// </summary>
        public int Father { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Qst_item_type_id { get; set; }
        public string Qst_item_type_name { get; set; }
        public int Use_state_id { get; set; }
    }
}
