/*
 * Holds Gr_batch_id and Body_id with Is_finished and Finish_time. Nothing keeps Finish_time
 * consistent with Is_finished.
 */
using System;

namespace CheckUpBE
{
    public class Fw_batch_srvbodyBE
    {
        public int Batch_srvbody_id { get; set; }
        public int Body_id { get; set; }
        public DateTime Finish_time { get; set; }
        public int Gr_batch_id { get; set; }
        public int Is_finished { get; set; }
    }
}
