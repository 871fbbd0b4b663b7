/*
 * Holds one customer record of eighteen settable properties with no logic. Create_by_id and
 * Modify_by_id are strings, unlike the int Create_by on Jj_consumer_typeBE. Birthday is
 * non-nullable, so an unknown birthday reads as DateTime.MinValue.
 */
using System;

namespace CheckUpBE
{
    public class Jk_customersBE
    {
        public string Address { get; set; }
        public DateTime Birthday { get; set; }
        public string Create_by_id { get; set; }
        public string Cus_code { get; set; }
        public int Cus_id { get; set; }
        public string Cus_name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Id_card is a string, so leading zeros and letters are kept as entered.
        /// </summary>
        public string Id_card { get; set; }
        public int Jk_cus_type_id { get; set; }
        public string Memo { get; set; }
        public string Mobile { get; set; }
        public string Modify_by_id { get; set; }
        public int Per_sortcls_id { get; set; }
        public string Phone { get; set; }
        public string Pym { get; set; }
        public string Qq { get; set; }
        public int Sex_id { get; set; }
        public int Use_flag { get; set; }
    }
}
