/*
 * Holds one account row with code, decimal Money, type and use-state ids; Modify_time is
 * non-nullable, so an unset time reads as DateTime.MinValue.
 */
using System;

namespace CheckUpBE
{
    public class Sf_accountBE
    {
        public string Account_code { get; set; }
        public int Account_id { get; set; }
        public int Account_type_id { get; set; }
        public int Create_by { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public DateTime Modify_time { get; set; }
        public decimal Money { get; set; }
        public int Place { get; set; }
        public string Pwd { get; set; }
        public int Use_state_id { get; set; }
    }
}
