/*
 * Holds twelve settable fields with no logic. Hopital_picture, spelled so, and Logo are byte
 * arrays held whole in memory and null until set, and Area_id shares name and int type with
 * Kh_areaBE.
 */
using System;

namespace CheckUpBE
{
    public class Kh_hospitalBE
    {
        public string Address { get; set; }
        public int Area_id { get; set; }
        public string Fax { get; set; }
        public string Healphone { get; set; }
        public byte[] Hopital_picture { get; set; }
        public string Hospital_code { get; set; }
        public int Hospital_id { get; set; }
        public string Hospital_name { get; set; }
        public byte[] Logo { get; set; }
        public string Memo { get; set; }
        public string Tjphone { get; set; }
        public string Zjphone { get; set; }
    }
}
