/*
 * Links one Meal_id to one Com_id through Meal_com_id, with place, memo, audit ids and use state.
 */
using System;

namespace CheckUpBE
{
    public class Tc_meal_comBE
    {
        public int Com_id { get; set; }
        public int Create_by { get; set; }
        public int Meal_com_id { get; set; }
        public int Meal_id { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Place { get; set; }
        public int Use_state_id { get; set; }
    }
}
