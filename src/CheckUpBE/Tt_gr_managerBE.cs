/*
 * Plain data holder that links a Group_id to a Cid through auto-properties only; unset ints stay 0
 * and Memo stays null.
 */
using System;

namespace CheckUpBE
{
    public class Tt_gr_managerBE
    {
        public int Cid { get; set; }
        public int Gr_manager_id { get; set; }
        public int Group_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
