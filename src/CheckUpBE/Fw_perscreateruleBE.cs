/*
 * Data holder for one rule. Rulesql, Cusidfieldname and Grpidfieldname are stored as plain text,
 * and nothing in this class checks or runs them. Isuse and Place default to 0.
 */
using System;

namespace CheckUpBE
{
    public class Fw_perscreateruleBE
    {
        public int Create_by_id { get; set; }
        public string Cusidfieldname { get; set; }
        public string Grpidfieldname { get; set; }
        public int Isuse { get; set; }
        public int Modify_by_id { get; set; }
        public int Percrerule_id { get; set; }
        public int Percreruletype_id { get; set; }
        public int Place { get; set; }
        public string Rulename { get; set; }
        public string Rulesql { get; set; }
    }
}
