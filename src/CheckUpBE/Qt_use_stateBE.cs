/*
 * Describes one use-state entry by id, name, key and memo; Can_del, Is_show and Is_defalt_show are
 * int flags, so the code reading them decides which numbers mean yes.
 */
using System;

namespace CheckUpBE
{
    public class Qt_use_stateBE
    {
        public int Can_del { get; set; }
        public string Create_by { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public string Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
        public string Use_state_name { get; set; }
    }
}
