/*
 * Holds four ints: Body_id, Bodytostyle_id, Isdefault and Sercreate_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_bodytostyleBE
    {
        public int Body_id { get; set; }
        public int Bodytostyle_id { get; set; }
        public int Isdefault { get; set; }
        public int Sercreate_id { get; set; }
    }
}
