/*
 * Finds the Monday that starts the week holding a given date, treating weeks as running from
 * Monday to Sunday.
 */
using System;
using System.Windows.Forms;

namespace CheckUpBF
{
    public class BLLDateTime
    {
        public BLLDateTime()
        { }
        /// <summary>
        /// 根据日期返回对应周的星期1的日期
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetMonday(DateTime date)
        {
            DateTime Monday = date;
            // The day name is matched as lowercase text and mapped to a number of days to step
            // back. Sunday steps back six days, so a Sunday maps to the preceding Monday rather
            // than the next day. The time of day is carried over unchanged.
            switch (date.DayOfWeek.ToString().ToLower())
            {
                case "sunday":
                    Monday = date.AddDays(-6);
                    break;
                case "monday":
                    Monday = date;
                    break;
                case "tuesday":
                    Monday = date.AddDays(-1);
                    break;
                case "wednesday":
                    Monday = date.AddDays(-2);
                    break;
                case "thursday":
                    Monday = date.AddDays(-3);
                    break;
                case "friday":
                    Monday = date.AddDays(-4);
                    break;
                case "saturday":
                    Monday = date.AddDays(-5);
                    break;
                default:
                    break;
            }
            return Monday;            
        }
    }
}
