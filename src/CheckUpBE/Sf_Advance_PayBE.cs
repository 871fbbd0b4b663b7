/*
 * Holds an Advance_Price decimal amount with Group_Id, creator id and memo.
 */
using System;

namespace CheckUpBE
{
    public class Sf_Advance_PayBE
    {
        public decimal Advance_Price { get; set; }
        public int Create_By { get; set; }
        public int Group_Id { get; set; }
        public string Memo { get; set; }
    }
}
