/*
 * Data holder for one rule definition. It stores Condtion, Condfieldname, Condresult, Rstfieldname
 * and Rstfieldfunction as plain strings, with no parsing or checking. Isuse, Ismodifydel and Place
 * are ints that default to 0.
 */
using System;

namespace CheckUpBE
{
    public class Fw_bodycreateruleBE
    {
        public string Condfieldname { get; set; }
        public string Condresult { get; set; }
        public string Condtion { get; set; }
        public int Ismodifydel { get; set; }
        public int Isuse { get; set; }
        public int Place { get; set; }
        public string Rstfieldfunction { get; set; }
        public string Rstfieldname { get; set; }
        public string Rulecode { get; set; }
        public string Rulename { get; set; }
        public int Srvboy_crerule_id { get; set; }
        public string Tnameorvname { get; set; }
    }
}
