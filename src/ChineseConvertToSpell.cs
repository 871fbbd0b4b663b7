/*
 * Produces short letter codes for Chinese text. The public method sends the trimmed text as a
 * bound parameter to dbo.f_GetPy in a one-row query on dual. The private helper maps a single
 * character locally from its two-byte code in the system default encoding.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 转拼音简码
    /// </summary>
    public class ChineseConvertToSpell
    {
        #region ChineseConvertToSpell 构造函数
        public ChineseConvertToSpell()
        {
        }
        #endregion

        /// <summary>
        /// 转拼音简码
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public string GetChineseSpell(string strText)
        {
            string strSQL = "select dbo.f_GetPy(:strText) as col from dual";
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();

            OracleDataAccess dbAccess = new OracleDataAccess();
            QueryParameterCollection pList = new QueryParameterCollection();

            pList.Add("strText", strText.Trim(), DbType.String);

            dbAccess.ExecuteDataset(CommandType.Text, strSQL, pList, ds, "aa");
            dt = ds.Tables[0];

            string strResult = "";

            // No rows gives an empty string; otherwise the first column of the first row is
            // returned as text.
            if (dt != null )
            {
                if (dt.Rows.Count > 0)
                {
                    strResult = dt.Rows[0][0].ToString();
                }
            }
            return strResult;
        }

        /// <summary>
        /// 转拼音简码
        /// </summary>
        /// <param name="cnChar"></param>
        /// <returns></returns>
        private string getSpell(string cnChar)
        {
            byte[] arrCN = Encoding.Default.GetBytes(cnChar);
            if (arrCN.Length > 1)
            {
                int area = (short)arrCN[0];
                int pos = (short)arrCN[1];
                // The first two encoded bytes form one 16-bit code, high byte first. For example,
                // bytes 0xB0 and 0xA1 give 176 * 256 + 161 = 45217.
                int code = (area << 8) + pos;
                int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                for (int i = 0; i < 26; i++)
                {
                    int max = 55290;
                    if (i != 25) max = areacode[i + 1];
                    // The code is matched against the half-open ranges [areacode[i],
                    // areacode[i+1]), with 55290 closing the last one. A hit returns the letter
                    // 'a' plus i, so 45300 gives 'b'. Equal neighbouring entries make a range
                    // empty, and codes outside all ranges give "*".
                    if (areacode[i] <= code && code < max)
                    {
                        byte[] bbase = new byte[1];
                        bbase[0] = (byte)(97 + i);
                        return Encoding.Default.GetString(bbase);
                    }
                }
                return "*";
            }
            else return cnChar;
        }

    }
}
