/*
 * Holds one decimal detail amount tied to an Advance_Pay_Id; Pay_Direction is free text, not an
 * enum.
 */
using System;

namespace CheckUpBE
{
    public class Sf_Advance_Pay_DetailBE
    {
        public decimal Advance_Detail_Price { get; set; }
        public int Advance_Pay_Id { get; set; }
        public int Create_By { get; set; }
        public string Memo { get; set; }
        public string Pay_Direction { get; set; }
    }
}
