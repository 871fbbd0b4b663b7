/*
 * Sends Name, Identity_card and HisOrderCode to the hospital system as strings, each null until
 * set; HisOrderCode is also the reply type's only field.
 */
namespace CheckUpBE.GL
{
    /// <summary>
    /// 送给医院系统（HIS）的客户信息
    /// </summary>
    public class STHisBE_Input
    {
        public string HisOrderCode { get; set; }
        public string Name { get; set; }
        public string Identity_card { get; set; }
    }
}
