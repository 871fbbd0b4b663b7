/*
 * Holds Reg_id, creator id and two unparsed strings, Wjks and Wjxm.
 */
using System;

namespace CheckUpBE
{
    public class Tj_finish_confirmBE
    {
        public int Create_by { get; set; }
        public int Reg_id { get; set; }
        public string Wjks { get; set; }
        public string Wjxm { get; set; }
    }
}
