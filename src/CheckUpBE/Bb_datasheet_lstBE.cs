/*
 * Plain data holder for one datasheet entry: public auto-properties, no logic and no validation.
 * Unset ints read 0, unset strings read null, and Modify_time reads DateTime.MinValue, so a reader
 * cannot tell an unset value from a real zero or minimum time.
 */
using System;

namespace CheckUpBE
{
    public class Bb_datasheet_lstBE
    {
        public int Create_by { get; set; }
        public int Datasheet_id { get; set; }
        public string Datasheet_name { get; set; }
        public int Datasheet_type_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public DateTime Modify_time { get; set; }
        public int Place { get; set; }
        public string Test_url { get; set; }
        public string Url { get; set; }
        public int Use_flag { get; set; }
        public int Use_state_id { get; set; }
    }
}
