/*
 * Holds the one string the hospital system returns, null until set.
 */
namespace CheckUpBE.GL
{
    /// <summary>
    /// 医院系统（HIS）给回的客户信息
    /// </summary>
    public class STHisBE_outPut
    {
        public string HisOrderCode { get; set; }
    }
}
