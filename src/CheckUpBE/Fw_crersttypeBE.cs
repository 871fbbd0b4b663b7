/*
 * Data holder with three int members, Autodelrcdnums, Creresttype_id and Isusereflect. The rest
 * are strings, including four numbered sets of four: Condfid*, Extendfid1-4, Parameter1-4 and
 * Selectfid1-4. Dllname, Functionname and Typetoviewname are plain text here, and nothing in this
 * class reads or acts on them.
 */
using System;

namespace CheckUpBE
{
    public class Fw_crersttypeBE
    {
        public int Autodelrcdnums { get; set; }
        public string Condfidbarcode { get; set; }
        public string Condfidcid { get; set; }
        public string Condfidempcode { get; set; }
        public string Condfidgrpcode { get; set; }
        public int Creresttype_id { get; set; }
        public string Creresttype_name { get; set; }
        public string Crerstfidname { get; set; }
        public string Decondfield { get; set; }
        public string Defaultsplit { get; set; }
        public string Dllname { get; set; }
        public string Extendfid1 { get; set; }
        public string Extendfid2 { get; set; }
        public string Extendfid3 { get; set; }
        public string Extendfid4 { get; set; }
        public string Functionname { get; set; }
        /// <summary>
        /// An int rather than a bool, so any value can be stored.
        /// </summary>
        public int Isusereflect { get; set; }
        public string Parameter1 { get; set; }
        public string Parameter2 { get; set; }
        public string Parameter3 { get; set; }
        public string Parameter4 { get; set; }
        public string Selectfid1 { get; set; }
        public string Selectfid2 { get; set; }
        public string Selectfid3 { get; set; }
        public string Selectfid4 { get; set; }
        public string Typetoviewname { get; set; }
    }
}
