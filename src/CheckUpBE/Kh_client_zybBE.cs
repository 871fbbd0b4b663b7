/*
 * Depends on Checkup.DAL for the DataField attribute, which six properties carry with Print = true
 * and a Chinese Description. Id, Regid, Workyears, Workertype, Workshop, Industrytype and
 * Harmfulfactors carry none. Working_age has the attribute but Workyears, also an int, does not.
 * No logic runs in this class.
 */
using Checkup.DAL;

namespace CheckUpBE
{
    /// <summary>
    /// 职业病登记(kh_client_zyb)
    /// </summary>
    public class Kh_client_zybBE
    {
        public int Id { get; set; }
        public int Regid { get; set; }
        [DataField(Print = true, Description = "体检类型")]
        public int Check_type { get; set; }
        [DataField(Print = true, Description = "工龄")]
        public int Working_age { get; set; }
        public int Workyears { get; set; }
        [DataField(Print = true, Description = "接害工龄")]
        public int Harmfulyears { get; set; }
        public string Workertype { get; set; }
        public string Workshop { get; set; }
        public string Industrytype { get; set; }
        public string Harmfulfactors { get; set; }
        [DataField(Print = true, Description = "职业禁忌证")]
        public string Taboo { get; set; }
        /// <summary>
        /// Despite its name, Remark is labelled 职业病史, occupational disease history, in its
        /// attribute.
        /// </summary>
        [DataField(Print = true, Description = "职业病史")]
        public string Remark { get; set; }
        [DataField(Print = true, Description = "疑似职业病")]
        public string Result { get; set; }
    }
}
