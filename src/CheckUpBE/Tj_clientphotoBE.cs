/*
 * Holds one image record for a Reg_id: file name, image type and save-type strings, Ftpuserid and
 * Ftppassword strings, three memos and a creation stamp.
 */
using System;

namespace CheckUpBE
{
    public class Tj_clientphotoBE
    {
        public int Create_by { get; set; }
        /// <summary>
        /// Non-nullable, so an unset stamp reads as DateTime.MinValue.
        /// </summary>
        public DateTime Createtime { get; set; }
        public string File_name { get; set; }
        public string Ftppassword { get; set; }
        public string Ftpuserid { get; set; }
        public string Imagesavetype { get; set; }
        public string Imagetype { get; set; }
        public string Memo { get; set; }
        public string Memo_jg { get; set; }
        public string Memo_sj { get; set; }
        public int Modify_by { get; set; }
        public string Pacs_hit { get; set; }
        public int Reg_id { get; set; }
        public int Use_state_id { get; set; }
    }
}
