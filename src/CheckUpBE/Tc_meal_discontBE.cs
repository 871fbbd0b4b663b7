/*
 * Holds a decimal Discount for one Meal_id between Dis_start_time and Dis_end_time; both are
 * non-nullable DateTime and their order is not checked here.
 */
using System;

namespace CheckUpBE
{
    public class Tc_meal_discontBE
    {
        public int Create_by { get; set; }
        public DateTime Dis_end_time { get; set; }
        public DateTime Dis_start_time { get; set; }
        public decimal Discount { get; set; }
        public int Meal_discont_id { get; set; }
        public int Meal_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
