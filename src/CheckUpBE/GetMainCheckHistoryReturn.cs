/*
 * Holds one history row from the web interface; check_date is non-nullable, so a missing date
 * reads as DateTime.MinValue.
 */
using System;

namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：客户的一条体检、复查或影像记录
    /// </summary>
    public class GetMainCheckHistoryReturn
    {
        public int fid { get; set; }
        public DateTime check_date { get; set; }
        public string main_check_result { get; set; }
        /// <summary>影像记录的图片</summary>
        public string FileGuid { get; set; }
    }
}
