/*
 * Holds Exlevl_id and Exlevl_name, and nothing else.
 */
using System;

namespace CheckUpBE
{
    public class Fw_expertlevelBE
    {
        public int Exlevl_id { get; set; }
        public string Exlevl_name { get; set; }
    }
}
