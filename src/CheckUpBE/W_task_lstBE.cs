/*
 * Holds task details keyed by Activity_id; Percent_complete is an int with no 0 to 100 bound here.
 */
using System;

namespace CheckUpBE
{
    public class W_task_lstBE
    {
        public int Activity_id { get; set; }
        public string Category { get; set; }
        public int Percent_complete { get; set; }
        public string Subcategory { get; set; }
    }
}
