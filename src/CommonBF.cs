using CheckUpBE.GL;

namespace CheckUpBF
{
    /// <summary>
    /// 与医院系统（HIS）共用的查询
    /// </summary>
    public class CommonBF
    {
        /// <summary>
        /// 客户（按身份证号）在医院系统里最近一次登记的单据号，没有时为空。
        /// </summary>
        public STHisBE_outPut GetCidHisOrderInfo(STHisBE_Input input)
        {
            // Only Identity_card of the input is read.
            return new STHisBE_outPut { HisOrderCode = CheckUpInterFace.HisCheckUpInterFace.OrderCodeOf(input.Identity_card) };
        }
    }
}
