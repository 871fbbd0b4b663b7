/*
 * Holds fourteen settable properties and no logic; all are ints except Depa_name. The spellings
 * Created_by, ItemKs_Id, Sex_Id and Spcial differ from similar names on other records, so any code
 * matching them by name must use them as written.
 */
using System;

namespace CheckUpBE
{
    public class Jb_department_lstBE
    {
        public int Created_by { get; set; }
        public int Depa_id { get; set; }
        public string Depa_name { get; set; }
        public int ItemKs_Id { get; set; }
        public int Level_num { get; set; }
        /// <summary>
        /// Max_proc_num, Max_wait_num and Simultaneity_num are plain ints with no range check, so
        /// zero or negative values are accepted.
        /// </summary>
        public int Max_proc_num { get; set; }
        public int Max_wait_num { get; set; }
        public int Order_id { get; set; }
        public int Parent_id { get; set; }
        public int Sex_Id { get; set; }
        public int Simultaneity_num { get; set; }
        public int Spcial { get; set; }
        public int Status { get; set; }
        public int Use_flag { get; set; }
    }
}
