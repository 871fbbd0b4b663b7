/*
 * Holds Hand_id, Hand_state, Hand_type_id and Is_has_x as ints with a Memo string. None of the
 * values are range-checked.
 */
using System;

namespace CheckUpBE
{
    public class Ex_handBE
    {
        public int Create_by { get; set; }
        public int Hand_id { get; set; }
        public int Hand_state { get; set; }
        public int Hand_type_id { get; set; }
        public int Is_has_x { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public int Reg_id { get; set; }
    }
}
