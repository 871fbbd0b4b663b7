/*
 * Data holder for one result record. Cid, Barcode, Empcode and Groupcode are strings here, while
 * Creresttype_id, Printnums and the flags are ints. Resultbody and Rstbody are separate text
 * members stored as given.
 */
using System;

namespace CheckUpBE
{
    public class Fw_srvcrerst_htmlBE
    {
        public string Barcode { get; set; }
        public string Cid { get; set; }
        public int Creresttype_id { get; set; }
        public string Empcode { get; set; }
        public string Groupcode { get; set; }
        public int Isdispose { get; set; }
        public int Isuse { get; set; }
        public int Printnums { get; set; }
        public string Resultbody { get; set; }
        public string Rstbody { get; set; }
        public int Srvcrerest_id { get; set; }
    }
}
