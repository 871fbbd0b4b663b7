/*
 * Static checks for user-entered form values. The message-style validators return display text,
 * and an empty string means the value passed; the predicate-style checks return true or false.
 * ValidateIDCard and ValidateYXJ rely on ISNumber, and the date checks rely on the single-argument
 * IsDateTime. The two ref-parameter methods rewrite the caller's string only when they return
 * true.
 */
using System;
using System.Text.RegularExpressions;

namespace CheckUpBF
{
    public class BLLValidate
    {
        /// <summary>
        /// 过滤字符串函数
        /// </summary>
        /// <param name="str">传入参数</param>
        /// <returns>过滤后的字符串</returns>
        public static bool CheckInputStr(ref string str)
        {
            // The keyword scan works on tokens of the original text, while the substitutions go to
            // a separate copy that reaches the caller only on success.
            string strInput = str;

            // The separator is the first character of the literal, which is a single space, so
            // tokens are whole space-delimited words. Matching against badword2 is exact and
            // case-sensitive, so "a or b" fails, but "OR" and "order" do not.
            string[] badword1 = strInput.Split("   ".ToCharArray()[0]);
            string[] badword2 = new string[]  
         {"and","or", "set","exec","execute", "declare","select", "insert","delete","drop","update","truncate","asc(","mid(","count(","char(","xp_cmdshell","net   localgroup","backup   database","master","sqloledb","db_name","openrowset","opendatasource","triger","jobs","sp_addlogin","sp_addsrvrolemember"};
            // Each listed ASCII symbol is swapped for a full-width lookalike, except "&&", which
            // is removed outright. For example, "x='1'" becomes "x＝‘1‘".
            strInput = strInput.Replace("'", "‘").Replace(";", "；").Replace(",", "，").Replace("--", "－－").Replace("+", "＋").Replace("&&", "").Replace("||", "｜｜").Replace("=", "＝").Replace("!", "！").Replace("<", "〈").Replace(">", "〉");

            for (int i = 0; i < badword1.Length; i++)
            {
                for (int j = 0; j < badword2.Length; j++)
                {
                    if (badword1[i] == badword2[j])
                        return false;
                }
            }
            str = strInput;
            return true;
        }
        #region IDCard 身份证相关
        /// <summary>
        /// 验证身份证合法性
        /// </summary>
        /// <param name="idcard"></param>
        /// <returns></returns>
        public static bool ValidateIDCard(ref string idcard)
        {
            // Ai holds the weight for each body digit, and Wi holds the check character for each
            // remainder from 0 to 10. Only the first 17 weights are used, because the body is
            // always 17 characters long.
            string[] Wi = new string[11] { "1", "0", "X", "9", "8", "7", "6", "5", "4", "3", "2" };
            int[] Ai = new int[18] { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2, 1 };
            string cardTemp = "";
            int S = 0;
            string birth = "";
            if (idcard.Length == 15)
            {
                // A 15-character number gets "19" inserted after its six-character prefix. This
                // gives the same 17-character body as an 18-character number without its final
                // check character.
                cardTemp = idcard.Substring(0, 6) + "19" + idcard.Substring(6);
            }
            else if (idcard.Length == 18)
            {
                cardTemp = idcard.Substring(0, 17);
            }
            else
            {
                return false;
            }
            if (!ISNumber(cardTemp))
            {
                return false;
            }
            else
            {
                // Body characters 6 to 9, 10 to 11 and 12 to 13 form a yyyy-MM-dd string, which
                // must parse as a real date.
                birth = cardTemp.Substring(6, 4) + "-" + cardTemp.Substring(10, 2) + "-" + cardTemp.Substring(12, 2);
                if (IsDateTime(birth))
                {
                    // Rejects birth dates later than now, and birth years more than 150 below the
                    // current year. A gap of exactly 150 years still passes.
                    if (DateTime.Parse(birth) > DateTime.Now || DateTime.Parse(birth).Year - DateTime.Now.Year < -150)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                for (int i = 0; i < cardTemp.Length; i++)
                {
                    S += int.Parse(cardTemp.Substring(i, 1)) * Ai[i];
                }
                // The weighted digit sum, reduced mod 11, indexes Wi. For example, a sum of 189
                // gives 189 % 11 = 2 and the check character "X".
                S %= 11;
                // For 18-character input, the last character must equal Wi[S] exactly, so a
                // lowercase "x" does not match "X".
                if (idcard.Length == 18 && Wi[S] != idcard.Substring(17, 1))
                {
                    return false;
                }
                else
                {
                    // Success writes back the normalized 18-character form. This upgrades
                    // 15-character input and keeps 18-character input as given.
                    idcard = cardTemp + Wi[S];
                    return true;
                }
            }
        }
        #endregion

        #region 邮箱、名字、密码，登录帐号有关
        /// <summary>
        /// 验证邮箱地址
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static string ValidateEmail(string email)
        {
            String msg = "";//定义变量msg，用来存储错误信息
            // An empty address gets only the prompt message here, but the character checks below
            // still run for every input, including this one.
            if (email == "")//email为空
            {
                msg = "请输入Email";
            }
            else
            {
                int nLength = email.Length;//定义变量nLength,用来存储email的长度。
                int nFirstAd = email.IndexOf((Char)'@');//在email中从左边开始查找'@'，返回查找到的第一个@的索引位置。

                int nLastDot = email.IndexOf((Char)'.');//在email中从左边开始查找'.'，返回查找到的第一个点(.)的索引位置。

                int nLastAd = email.LastIndexOf((Char)'@');//在email中从右边开始查找'@'，返回查找到的第一个@的索引位置。

                int nLastDot2 = email.LastIndexOf((Char)'.');//在email中从右边开始查找'.'，返回查找到的第一个点(.)的索引位置。


                //缺少'@'或'.'，则判定为Email地址非法。
                if ((nFirstAd == -1) || (nLastDot == -1))
                {
                    msg = "Email地址不合法。应当包含'@'和'.'；例如('.com')。请检查后再递交。";
                }

                else if ((nFirstAd == nLength - 1) || (nLastDot == nLength - 1) || (nFirstAd == (nLastDot - 1)) || (nFirstAd == (nLastDot + 1)))
                {
                    msg = "Email地址不合法，'@'或'.'的位置不正确。";
                }

                else if (nFirstAd != nLastAd)
                {
                    msg = "Email地址不合法，'@'或'.'的个数不正确。";
                }
            }
            //判断特殊字符
            if (email.IndexOfAny(@"\".ToCharArray()) > -1)
            {
                msg = msg + @"\n\nEmail地址不合法，含有非法字符(\)。";
            }

            if (email.IndexOfAny("/".ToCharArray()) > -1)
            {
                msg = msg + @"\n\nEmail地址不合法，含有非法字符(/)。";
            }

            if (email.IndexOfAny("'".ToCharArray()) > -1)
            {
                msg = msg + @"\n\nEmail地址不合法，含有非法字符(')。";
            }

            if (email.IndexOfAny("!".ToCharArray()) > -1)
            {
                msg = msg + @"\n\nEmail地址不合法，含有非法字符(!)。";
            }

            if (email.IndexOfAny(",".ToCharArray()) > -1 || email.IndexOfAny(";".ToCharArray()) > -1)
            {
                msg = msg + @"\n\n只输入一个Email地址，不要含有分号和逗号。";
            }
            return msg;
        }
        /// <summary>
        /// 是否含有汉字
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsChinese(string s)
        {
            // bufa lists ASCII letters and digits, an ASCII space and a full-width space, and
            // ASCII punctuation.
            string bufa = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

            bufa += "0123456789";
            bufa += " 　";
            bufa += "`~!@#$%^&()-_=+]\\\\|:;\\\\'<,>?/";

            if (s == "")
            {
                return false;
            }
            else
            {
                // Returns false as soon as any character is found in bufa, so "张三" gives true and
                // "张3" gives false. Characters absent from bufa pass.
                for (int i = 0; i < s.Length; i++)
                {
                    if (bufa.IndexOf(s[i]) > -1)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// 判断名字
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string ValidateName(string name)
        {
            String msg = "";
            if (name == "")
            {
                msg = "请输入姓名";
            }
            return msg;
        }
        /// <summary>
        /// 判断密码
        /// </summary>
        /// <param name="password"></param>
        /// <param name="password2"></param>
        /// <returns></returns>
        public static string ValidatePassWord(string password, string password2)
        {
            string strResult = "";
            if (password == "")
            {
                strResult = "请输入密码";
            }
            else
            {
                int pwdLength = password.Length;
                // The bounds are inclusive, from 6 to 18 characters. The confirmation is compared
                // only once the length passes, so "abc" against "abd" reports the length problem,
                // not the mismatch.
                if (pwdLength < 6 || pwdLength > 18)
                {
                    strResult = "密码必须在6-18位之间";
                }
                else
                {
                    if (password != password2)
                    {
                        strResult = "两次输入的密码不相同";
                    }
                }
            }
            return strResult;
        }
        /// <summary>
        /// 校验登录账号
        /// </summary>
        /// <param name="loginname"></param>
        /// <returns></returns>
        public static string ValidateLoginNme(string loginname)
        {
            string bufa = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            string strResult = "";
            if (loginname == "")
            {
                strResult = "请输入登录账号";
            }
            else
            {
                int nameLength = loginname.Length;
                // Only emptiness and an inclusive length of 3 to 18 characters are checked; the
                // characters themselves are not.
                if (nameLength < 3 || nameLength > 18)
                {
                    strResult = "登录账号必须在3--18位之间";
                }
            }
            return strResult;
        }

        /// <summary>
        /// 校验优先级
        /// </summary>
        /// <param name="yxj"></param>
        /// <returns></returns>
        public static string ValidateYXJ(string yxj)
        {
            string strResult = "";
            if (yxj == "")
            {
                strResult = "优先级不能为空";
            }
            else
            {
                // ISNumber accepts digits only, so a signed value such as "-1" gets the
                // numeric-type message rather than the positive-integer one.
                if (!(ISNumber(yxj)))
                {
                    strResult = "优先级必须是数字类型";
                }
                else
                {
                    if (int.Parse(yxj) < 0)
                    {
                        strResult = "优先级必须是正整数";
                    }
                }
            }
            return strResult;
        }
        #endregion

        #region 出生日期，是否为数字等泛性验证
        public static bool ISNumber(String p_strInput)
        {
            if (p_strInput == null)
            {
                return false;
            }

            // Requires one or more digits and nothing else: no sign, no decimal point and no
            // surrounding spaces. The empty string fails.
            return Regex.IsMatch(p_strInput, @"^\d+$", RegexOptions.Singleline);
        }
        public static bool IsDouble(String p_strInput)
        {
            if (p_strInput == null)
            {
                return false;
            }

            try
            {
                // double.Parse with the current culture accepts signs, exponents and surrounding
                // whitespace, so "1e3" and " -2.5 " both count as numbers.
                double dtemp = double.Parse(p_strInput);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool IsDateTime(string p_strInput)
        {
            bool blResult = false;
            if (p_strInput == "")
            {
                blResult = false;
            }
            else
            {
                try
                {
                    DateTime dtmp = DateTime.Parse(p_strInput);

                    blResult = true;
                }
                catch
                {
                    blResult = false;
                }
            }
            return blResult;
        }
        public static string ValidateBirthDay(string p_ts, string p_strInput)
        {
            string strResult = IsDateTime(p_ts, p_strInput);
            if (strResult == "")
            {
                // This is reached only when the overload returned no message, so the parse cannot
                // fail. A date without a time parses as midnight, so today's date passes.
                if (DateTime.Parse(p_strInput) > DateTime.Now)
                {
                    strResult = p_ts + "不能大于当前日期";
                }
            }
            return strResult;
        }
        public static string IsDateTime(string p_ts, string p_strInput)
        {
            string strResult = "";
            if (p_strInput == "")
            {
                strResult = "请输入" + p_ts;
            }
            else
            {
                if (!(IsDateTime(p_strInput)))
                {
                    strResult = p_ts + "不是有效的日期格式";
                }
            }
            return strResult;
        }
        #endregion
    }
}
