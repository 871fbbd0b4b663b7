/*
 * Pairs a Depa_id with a Prep_depa_id as plain ints, with no check against cycles or self-pairs.
 */
using System;

namespace CheckUpBE
{
    public class W_depa_prerequisiteBE
    {
        public int Created_by { get; set; }
        public int Depa_id { get; set; }
        public int Depa_prerequisite_id { get; set; }
        public int Prep_depa_id { get; set; }
    }
}
