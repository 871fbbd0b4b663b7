/*
 * Picks the ICheckUp implementation from an interface type setting. Null or empty text yields
 * NoCheckUpInterFace, whose methods do nothing and return an empty string. Any other text yields
 * HisCheckUpInterFace.
 */
using CheckUpBE;

namespace CheckUpInterFace
{
    /// <summary>
    /// 按系统参数给出体检接口的实现
    /// </summary>
    public class InterFaceConfig
    {
        /// <summary>
        /// 接口类型对应的实现：未设接口类型时不送出任何数据，设了时送往医院系统。
        /// </summary>
        public ICheckUp CheckUpConfig(string interfaceType)
        {
            // Any non-empty text, even a single space, counts as set and selects
            // HisCheckUpInterFace.
            if (string.IsNullOrEmpty(interfaceType)) return new NoCheckUpInterFace();
            return new HisCheckUpInterFace();
        }
    }

    /// <summary>
    /// 未接入医院系统时的体检接口：不送出数据，总是成功
    /// </summary>
    public class NoCheckUpInterFace : ICheckUp
    {
        public Kh_clientBE Kh_client { get; set; }
        public Kh_client_infoBE Kh_client_info { get; set; }
        public string Worker_name { get; set; }
        public Tj_registBE Tj_regist { get; set; }

        public void InitBaseInfo() { }
        public string OutputPersonBaseInfo2() { return ""; }
        public string UpdateClient(int cid) { return ""; }
        public string SendClinetManager(string cid, string regId) { return ""; }
        public string OutputPersonAddRegCom() { return ""; }
        public string OutputPersonDelRegCom() { return ""; }
    }
}
