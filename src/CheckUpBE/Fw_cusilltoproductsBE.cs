/*
 * Holds three ints: Autoid, Compore_id and Product_id.
 */
using System;

namespace CheckUpBE
{
    public class Fw_cusilltoproductsBE
    {
        public int Autoid { get; set; }
        public int Compore_id { get; set; }
        public int Product_id { get; set; }
    }
}
