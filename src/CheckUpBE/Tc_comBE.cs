/*
 * Holds one Com_id row: code, name, key and Pym text, three decimal prices plus Discount, and int
 * flags such as Is_Private and Is_BarCodePrint.
 */
using System;

namespace CheckUpBE
{
    public class Tc_comBE
    {
        public int Applysex { get; set; }
        public int Can_del { get; set; }
        public string Com_Code { get; set; }
        public int Com_id { get; set; }
        public string Com_name { get; set; }
        /// <summary>
        /// Com_price, Pay_price and m_price are stored separately; this class does not derive any
        /// of them from another or from Discount.
        /// </summary>
        public decimal Com_price { get; set; }
        public int Com_type_id { get; set; }
        public int Create_by { get; set; }
        public decimal Discount { get; set; }
        public int Is_BarCodePrint { get; set; }
        public int Is_Private { get; set; }
        public int Is_before_eat { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public decimal Pay_price { get; set; }
        public int Place { get; set; }
        public string Pro_name { get; set; }
        public string Pym { get; set; }
        public int Use_state_id { get; set; }
        /// <summary>
        /// is_web and m_price are lower-case but behave like the other properties, reading 0 until
        /// assigned.
        /// </summary>
        public int is_web { get; set; }
        public decimal m_price { get; set; }
    }
}
