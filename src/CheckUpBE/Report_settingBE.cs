/*
 * Holds one Title and Value string pair keyed by Report_setting_id under a Report_setting_type_id.
 */
using System;

namespace CheckUpBE
{
    public class Report_settingBE
    {
        public int Place { get; set; }
        public int Report_setting_id { get; set; }
        public int Report_setting_type_id { get; set; }
        public string Title { get; set; }
        public string Value { get; set; }
    }
}
