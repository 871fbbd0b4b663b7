/*
 * Holds one group record as auto-properties with no logic; strings stay null until set.
 */
using System;

namespace CheckUpBE
{
    public class Tt_groupsBE
    {
        public int Client_class_id { get; set; }
        public int Create_by { get; set; }
        /// <summary>
        /// Father is a plain int; nothing here checks it against Group_id, so a record can name
        /// itself or an id that does not exist.
        /// </summary>
        public int Father { get; set; }
        public int Group_id { get; set; }
        public string Group_name { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public string Pym { get; set; }
        public int Trade_type_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
