using CheckUpBE.GL;

namespace CheckUpBF
{
    /// <summary>
    /// 与医院系统（HIS）共用的查询
    /// </summary>
    public class CommonBF
    {
        /// <summary>
        /// 客户在医院系统里的单据。这里没有接入医院系统，客户在其中没有单据，给回空的单据号。
        /// </summary>
        public STHisBE_outPut GetCidHisOrderInfo(STHisBE_Input input)
        {
            return new STHisBE_outPut { HisOrderCode = "" };
        }
    }
}
