/*
 * Holds three independent strings, Abnormal, BaseInfo and MainZS, each null until assigned.
 */
using System;

namespace CheckUpBE
{
    public class QRCodeBE
    {
        public string Abnormal { get; set; }
        public string BaseInfo { get; set; }
        public string MainZS { get; set; }
    }
}
