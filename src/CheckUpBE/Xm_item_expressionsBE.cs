/*
 * Holds one Expressions string for an Item_id, with display and bookkeeping fields.
 */
using System;

namespace CheckUpBE
{
    public class Xm_item_expressionsBE
    {
        public int Can_del { get; set; }
        public int Create_by { get; set; }
        /// <summary>
        /// Expressions is stored as plain text; nothing here parses or evaluates it.
        /// </summary>
        public string Expressions { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public int Item_expressions_id { get; set; }
        public int Item_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
