/*
 * Names one setting type; Report_settingBE carries the same Report_setting_type_id.
 */
using System;

namespace CheckUpBE
{
    public class Report_setting_typeBE
    {
        public int Place { get; set; }
        public int Report_setting_type_id { get; set; }
        public string Setting_type_name { get; set; }
    }
}
