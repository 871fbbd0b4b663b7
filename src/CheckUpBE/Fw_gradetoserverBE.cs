/*
 * Holds five ints linking Client_class_id and Body_id, with Isdefault and Isuse.
 */
using System;

namespace CheckUpBE
{
    public class Fw_gradetoserverBE
    {
        public int Body_id { get; set; }
        public int Client_class_id { get; set; }
        public int Gradesvr_id { get; set; }
        public int Isdefault { get; set; }
        public int Isuse { get; set; }
    }
}
