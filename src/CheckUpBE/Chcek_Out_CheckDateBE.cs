/*
 * Carries a single int, check_state, which reads 0 unless a caller sets it.
 */
namespace CheckUpBE
{
    /// <summary>
    /// 体检web接口：取体检数据的条件（总检状态）
    /// </summary>
    public class Chcek_Out_CheckDateBE
    {
        public int check_state { get; set; }
    }
}
