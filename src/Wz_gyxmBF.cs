/*
 * Creates an entry for a given id by delegating to Wz_hy_regBF.InsS with mostly fixed arguments.
 */
using Websharp.Data;
using Common;
using CheckUpBE;

namespace CheckUpBF
{
    public class Wz_gyxmBF
    {
        private OracleDataAccess oda;
        public Wz_gyxmBF()
        {
            oda = new OracleDataAccess();
        }
        private string jglx = "";
     
        /// <summary>
        /// 完善会员体窗数据
        /// </summary>
        /// <param name="wz_hy_id"></param>
        /// <param name="wkid"></param>
        /// <returns></returns>
        public int Ins_wz_hy_reg(int wz_hy_id, int wkid)
        {
            // The worker id is passed twice; 1243, the two empty strings and 2 are fixed here
            // rather than taken from the caller.
            return new Wz_hy_regBF().InsS(wz_hy_id, 1243, wkid, "", "", wkid, 2);
        }
    }
}
