/*
 * Holds access details as strings plus Rsttableid, Rsttablename and Isemployee. Isemployee is an
 * int, so any value can be stored.
 */
using System;

namespace CheckUpBE
{
    public class Fw_srvcrerstlogBE
    {
        public string Acscode { get; set; }
        public string Acsip { get; set; }
        public string Acsname { get; set; }
        public int Isemployee { get; set; }
        public int Rsttableid { get; set; }
        public string Rsttablename { get; set; }
        public int Srvcrerstlog_id { get; set; }
    }
}
