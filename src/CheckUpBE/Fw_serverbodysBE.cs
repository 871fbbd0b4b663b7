/*
 * Data holder for one service body. It carries Father, Bodytype_id and Srvboy_crerule_id as ints
 * beside Body_name and Bodyrule_code. Isuse and Ismodifydel are plain ints.
 */
using System;

namespace CheckUpBE
{
    public class Fw_serverbodysBE
    {
        public int Body_id { get; set; }
        public string Body_name { get; set; }
        public string Bodyrule_code { get; set; }
        public int Bodytype_id { get; set; }
        public int Create_by_id { get; set; }
        public int Father { get; set; }
        public int Ismodifydel { get; set; }
        public int Isuse { get; set; }
        public int Srvboy_crerule_id { get; set; }
    }
}
