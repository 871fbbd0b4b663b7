namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：一次体检的总检数据（保存、按体检号取、改状态）
    /// </summary>
    public class Check_Main_SaveBE
    {
        /// <summary>体检号（EnterID）</summary>
        public int fid { get; set; }
        /// <summary>客户号</summary>
        public int customer_fid { get; set; }
        /// <summary>总检状态</summary>
        public int check_state { get; set; }
        /// <summary>总检医生</summary>
        public string check_doctor { get; set; }
        /// <summary>总检结论</summary>
        public string main_check_result { get; set; }
        /// <summary>是否复查</summary>
        public bool is_recheck { get; set; }
    }
}
