/*
 * Holds fourteen settable properties and no behaviour. Cklx is an int here, as on G_ckBE, so both
 * hold a plain number with no enum restricting it.
 */
using System;

namespace CheckUpBE
{
    public class G_storeBE
    {
        public string Bz { get; set; }
        public string Ckdz { get; set; }
        public int Cklx { get; set; }
        public string Ckmc { get; set; }
        public int Create_id { get; set; }
        public DateTime Create_time { get; set; }
        public string Fzr { get; set; }
        public int G_store_id { get; set; }
        /// <summary>
        /// Is_default_show and Is_show are ints, so values other than 0 and 1 are accepted.
        /// </summary>
        public int Is_default_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public int Modify_id { get; set; }
        public DateTime Modify_time { get; set; }
        public int Place { get; set; }
    }
}
