/*
 * Adds check_date to every member inherited from Check_Main_SaveBE. An instance can therefore be
 * passed wherever the base type is expected.
 */
using System;

namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：一份体检数据，即保存的总检数据和保存时间
    /// </summary>
    public class CheckMainInputParameterBE : Check_Main_SaveBE
    {
        public DateTime check_date { get; set; }
    }
}
