/*
 * Declares the shared UpDate contract for BF classes and the numeric codes for exam registration
 * stages.
 */
namespace CheckUpBF
{
    /// <summary>
    /// 所有BF的类接口
    /// </summary>
    public interface InterfaceBF<T>
    {
        void UpDate(T t, ref string errString, int workID);
    }

    /// <summary>
    /// 体检阶段枚举
    /// </summary>
    public enum Enum_Regist_State
    {
        预约 = 22,
        登记 = 23,
        收费 = 34,
        /// <summary>
        /// Written 01 but stored as 1; likewise 03 is 3 and 04 is 4.
        /// </summary>
        签到 = 01,
        检中 = 03,
        检完 = 04,
        指引单回收 = 21,
        主检完 = 48,
        报告打印 = 55,
        报告入库 = -1,
        报告领取 = -2,
        报告上传 = -3
    }
}
