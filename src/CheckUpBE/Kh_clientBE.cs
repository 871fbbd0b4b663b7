/*
 * Holds thirteen settable fields with no logic. Cid is an int that Kh_client_certificateBE,
 * Kh_client_contactBE, Kh_client_ext_infoBE and Kh_client_infoBE also carry. Birthday is
 * non-nullable, while HisID and Outpatientno are strings, null until set.
 */
using System;

namespace CheckUpBE
{
    public class Kh_clientBE
    {
        public DateTime Birthday { get; set; }
        public string Ccode { get; set; }
        public int Cid { get; set; }
        public int Client_class_id { get; set; }
        public int Client_use_state_id { get; set; }
        public int Create_by { get; set; }
        public string HisID { get; set; }
        public string Mobile_code { get; set; }
        public int Modify_by { get; set; }
        public string Name { get; set; }
        public string Outpatientno { get; set; }
        public int Place { get; set; }
        public int Sex_id { get; set; }
    }
}
