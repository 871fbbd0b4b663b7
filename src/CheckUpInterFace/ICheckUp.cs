/*
 * Declares what an interface to the hospital system offers: four settable properties for the
 * client, client info, worker name and registration, a setup call and five send methods.
 */
using CheckUpBE;

namespace CheckUpInterFace
{
    /// <summary>
    /// 体检接口：把客户和登记信息送给医院系统（HIS）的一种实现
    /// </summary>
    public interface ICheckUp
    {
        /// <summary>
        /// OutputPersonBaseInfo2, OutputPersonAddRegCom and OutputPersonDelRegCom take no
        /// arguments, so the data they send has to be set in these properties first; UpdateClient
        /// and SendClinetManager take ids.
        /// </summary>
        Kh_clientBE Kh_client { get; set; }
        Kh_client_infoBE Kh_client_info { get; set; }
        string Worker_name { get; set; }
        Tj_registBE Tj_regist { get; set; }

        /// <summary>读取接口的基础设置</summary>
        void InitBaseInfo();

        /// <summary>把客户基本信息送出，返回出错信息，成功为空</summary>
        string OutputPersonBaseInfo2();

        /// <summary>更新客户信息，返回出错信息，成功为空</summary>
        string UpdateClient(int cid);

        /// <summary>通知一次登记，返回出错信息，成功为空</summary>
        string SendClinetManager(string cid, string regId);

        /// <summary>送出登记加的组合（Tj_regist.AddComIds），返回出错信息，成功为空</summary>
        string OutputPersonAddRegCom();

        /// <summary>送出登记减的组合（Tj_regist.DelComIds），返回出错信息，成功为空</summary>
        string OutputPersonDelRegCom();
    }
}
