/*
 * Holds seven settable fields with no logic; Father and Place are ints defaulting to 0, and Memo
 * stays null until set.
 */
using System;

namespace CheckUpBE
{
    public class Jb_ctrl_modelBE
    {
        public int Ctrl_mdl_id { get; set; }
        public string Ctrl_name { get; set; }
        public int Father { get; set; }
        public string Memo { get; set; }
        public int Modify_by { get; set; }
        public string Name_on_ctrl { get; set; }
        public int Place { get; set; }
    }
}
