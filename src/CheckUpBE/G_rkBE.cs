using System;

namespace CheckUpBE
{
    /// <summary>
    /// Holds fourteen settable properties and no logic, in the same shape as G_ckBE. It shares Bz,
    /// Jbr, Je, Key, Place and the Create/Modify fields, and has Rkdh and Shrq where G_ckBE has
    /// Ysdh and Ckrq.
    /// </summary>
    public class G_rkBE
    {
        public string Bz { get; set; }
        public int Create_id { get; set; }
        public DateTime Create_time { get; set; }
        public int G_rk_id { get; set; }
        public int Is_default_show { get; set; }
        public int Is_show { get; set; }
        public string Jbr { get; set; }
        public decimal Je { get; set; }
        public string Key { get; set; }
        public int Modify_id { get; set; }
        public DateTime Modify_time { get; set; }
        public int Place { get; set; }
        public string Rkdh { get; set; }
        /// <summary>
        /// Shrq is non-nullable, so a missing date reads as DateTime.MinValue.
        /// </summary>
        public DateTime Shrq { get; set; }
    }
}
