/*
 * Holds one detail line of a report join as settable properties with no logic: item code, name,
 * unit, price, quantity, money, a Main_Id number and source texts.
 */
using System;

namespace CheckUpBE
{
    public class reportjoin_detailBE
    {
        public string CwType { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public double ItemPrice { get; set; }
        public int Main_Id { get; set; }
        public double Money { get; set; }
        public int Num { get; set; }
        public string Unit { get; set; }
        public string WhereFrom { get; set; }
    }
}
