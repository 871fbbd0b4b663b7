/*
 * Holds one entry with Person_code, Person_name, Sex text and an age span, plus display and
 * bookkeeping fields, as auto-properties.
 */
using System;

namespace CheckUpBE
{
    public class Xm_personBE
    {
        /// <summary>
        /// Age_down and Age_up are plain ints; nothing here checks that Age_down is not above
        /// Age_up.
        /// </summary>
        public int Age_down { get; set; }
        public int Age_up { get; set; }
        public int Can_del { get; set; }
        public int Create_by { get; set; }
        public int Is_defalt_show { get; set; }
        public int Is_show { get; set; }
        public string Key { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public string Person_code { get; set; }
        public int Person_id { get; set; }
        public string Person_name { get; set; }
        public int Place { get; set; }
        public string Sex { get; set; }
        public int Use_state_id { get; set; }
    }
}
