/*
 * Holds the header values of a report join as settable properties with no logic: creator id and
 * name, the join date, three money amounts and two statistics dates.
 */
using System;

namespace CheckUpBE
{
    public class reportjoin_mainBE
    {
        public int Create_By { get; set; }
        public string Create_Name { get; set; }
        public DateTime JoinDate { get; set; }
        public double JoinMoney { get; set; }
        public double OtherMoney { get; set; }
        public DateTime StatisticsDate1 { get; set; }
        public DateTime StatisticsDate2 { get; set; }
        public double StatisticsMoney { get; set; }
    }
}
