/*
 * Parses text into an int or a double, returning 0 instead of throwing when parsing fails.
 */
using System.Windows.Forms;

namespace CheckUpBF
{
    public class BLLCommon
    {
        public BLLCommon()
        { }

        /// <summary>
        /// 把字符串解析成整数
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int ChangeNumber(string s)
        {
            if (s == "") return 0;
            // Null, non-numeric or out-of-range text such as "12a" or "2147483648" lands in the
            // catch and yields 0, which cannot be told apart from a parsed "0".
            try
            {
                return int.Parse(s);
            }
            catch
            {
                return 0;
            }        
        }
        /// <summary>
        /// 把字符串解析成浮点数
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static double ChangeDouble(string s)
        {
            if (s == "") return 0;
            try
            {
                // Parsing uses the current culture, so the decimal separator follows the system
                // settings.
                return double.Parse(s);
            }
            catch
            {
                return 0;
            }
        }
    }
}
