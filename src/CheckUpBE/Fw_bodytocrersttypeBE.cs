/*
 * Holds six ints, including Body_id and Creresttype_id. Nothing here prevents duplicate pairs.
 */
using System;

namespace CheckUpBE
{
    public class Fw_bodytocrersttypeBE
    {
        public int Body_id { get; set; }
        public int Bodytocrersttype_id { get; set; }
        public int Creresttype_id { get; set; }
        public int Isdefault { get; set; }
        public int Isuse { get; set; }
        public int Place { get; set; }
    }
}
