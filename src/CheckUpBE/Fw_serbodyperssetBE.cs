/*
 * Compid is a string, while Father and Srvbodypers_id are ints.
 */
using System;

namespace CheckUpBE
{
    public class Fw_serbodyperssetBE
    {
        public string Compid { get; set; }
        public int Father { get; set; }
        public int Srvbodypers_id { get; set; }
        public string Srvbodypers_name { get; set; }
    }
}
