/*
 * Pairs a Function_id with a Worker_id; both default to 0.
 */
using System;

namespace CheckUpBE
{
    public class Jb_function_logBE
    {
        public int Function_id { get; set; }
        public int Worker_id { get; set; }
    }
}
