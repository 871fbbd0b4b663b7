/*
 * Holds Bodynode_type_id, Place and Typename, and nothing else.
 */
using System;

namespace CheckUpBE
{
    public class Fw_bodytype_nodetypeBE
    {
        public int Bodynode_type_id { get; set; }
        public int Place { get; set; }
        public string Typename { get; set; }
    }
}
