/*
 * Createstarttime and Createendtime are strings, not DateTime, so nothing here checks that they
 * are valid times or in order.
 */
using System;

namespace CheckUpBE
{
    public class Fw_customillsforieBE
    {
        public int Autoid { get; set; }
        public string Createendtime { get; set; }
        public string Createstarttime { get; set; }
        public string Customillms { get; set; }
        public string Customillname { get; set; }
    }
}
