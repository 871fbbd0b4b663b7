/*
 * Exposes rows of the wz_sys_para table as string properties, each tied to a fixed para_code. A
 * getter reads para_value for its code and a setter writes it, so every access is a fresh database
 * round trip with no caching. GetParaByCode and SetParaByCode build the SQL text themselves,
 * doubling single quotes, and hand it to a new QueryBF on each call. Five getters (codes 3 to 7)
 * trim the stored text and substitute a fixed default when it is blank.
 */
using System;
using CheckUpBE;

namespace CheckUpBF
{
    public class Wz_System_paraBF
    {
        private string wzSSGJZ;
        private string wzSSJj;
        private string wzbtmc;
        private string wzXWBKZS;
        private string wzXWBKZX;
        private string wzXWBKZhongS;
        private string wzXWBKZhongX;
        private string wzXWBKY;
        private string wzSyFlash;
        private string wzLogo;
        private int fwdqsjtqtxcs;
        private string kfdh;

        #region 业务参数
        public string YGLDKS
        {
            get
            {
                // Codes are text matched exactly against para_code, so "201" and "0201" would be
                // different rows.
                return GetParaByCode("201");
            }
            set
            {
                SetParaByCode("201", value);
            }
        }

        public string XSTJDB
        {
            get
            {
                return GetParaByCode("202");
            }
            set
            {
                SetParaByCode("202", value);
            }
        }
        #endregion

        #region 网站参数
        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string WzSSGJZ
        {
            get
            {
                return GetParaByCode("1");
            }
            set
            {
                // SetParaByCode issues only an UPDATE, so a code with no existing row is not
                // created; the row must be there beforehand.
                SetParaByCode("1", value);
            }
        }

        /// <summary>
        /// 搜索简洁
        /// </summary>
        public string WzSSJj
        {
            get
            {
                return GetParaByCode("2");
            }
            set
            {
                SetParaByCode("2", value);
            }
        }
        /// <summary>
        /// 网站标题
        /// </summary>
        public string WZBTMC
        {
            get
            {
                return GetParaByCode("21");
            }
            set
            {
                SetParaByCode("21", value);
            }
        }

        /// <summary>
        ///体检人员可继续写评估
        /// </summary>
        public string hyCanAddPG
        {
            get
            {
                return GetParaByCode("22");
            }
            set
            {
                SetParaByCode("22", value);
            }
        }

        /// <summary>
        /// 寻找病看中医中的掌数
        /// </summary>
        public string WzXWBKZS
        {
            get
            {
                // Trim runs before the blank check, so a value of only spaces also falls back to
                // "90". A non-blank value is returned trimmed.
                string text = GetParaByCode("3").Trim();
                return text == "" ? "90" : text;
            }
            set
            {
                SetParaByCode("3", value);
            }
        }

        /// <summary>
        /// 寻找病看中医中的掌息
        /// </summary>
        public string WzXWBKZX
        {
            get
            {
                string text = GetParaByCode("4").Trim();
                // Same blank-to-default rule as WzXWBKZS, here with "31".
                return text == "" ? "31" : text;
            }
            set
            {
                SetParaByCode("4", value);
            }
        }

        /// <summary>
        /// 寻找病看中医中的众说
        /// </summary>
        public string WzXWBKZhongS
        {
            get
            {
                string text = GetParaByCode("5").Trim();
                // Blank or whitespace-only text for code 5 yields "91".
                return text == "" ? "91" : text;
            }
            set
            {
                SetParaByCode("5", value);
            }
        }

        /// <summary>
        /// 寻找病看中医中的众息
        /// </summary>
        public string WzXWBKZhongX
        {
            get
            {
                string text = GetParaByCode("6").Trim();
                // Blank or whitespace-only text for code 6 yields "33".
                return text == "" ? "33" : text;
            }
            set
            {
                SetParaByCode("6", value);
            }
        }

        /// <summary>
        /// 寻找病看中医中的药
        /// </summary>
        public string WzXWBKY
        {
            get
            {
                string text = GetParaByCode("7").Trim();
                // Blank or whitespace-only text for code 7 yields "92".
                return text == "" ? "92" : text;
            }
            set
            {
                SetParaByCode("7", value);
            }
        }

        /// <summary>
        /// 首页Flash
        /// </summary>
        public string WzSyFlash
        {
            get
            {
                // Unlike the getters for codes 3 to 7, this returns the stored text untrimmed and
                // with no default.
                return GetParaByCode("8");
            }
            set
            {
                SetParaByCode("8", value);
            }
        }
        /// <summary>
        /// 公司Logo
        /// </summary>
        public string WzLogo
        {
            get
            {
                return GetParaByCode("9");
            }
            set
            {
                SetParaByCode("9", value);
            }
        }
        /// <summary>
        /// 访问地区时间提前天数
        /// </summary>
        public string Fwdqsjtqtxcs
        {
            get
            {
                // Returned as text, so any numeric use requires the caller to parse it.
                return GetParaByCode("10");
            }
            set
            {
                SetParaByCode("10", value);
            }
        }
        #endregion
        #region 短信参数
        public string Kfdh
        {
            get
            {

                // Code 11 starts the group of codes 11 to 15 that follows.
                return GetParaByCode("11");
            }
            set
            {
                SetParaByCode("11", value);
            }
        }

        public string zkjkyhm
        {
            get
            {
                return GetParaByCode("12");
            }
            set
            {
                SetParaByCode("12", value);
            }
        }
        public string zkjkpwd
        {
            get
            {
                return GetParaByCode("13");
            }
            set
            {
                SetParaByCode("13", value);
            }
        }
        public string dxjkyhm
        {
            get
            {
                return GetParaByCode("14");
            }
            set
            {

                SetParaByCode("14", value);
            }
        }
        public string dxjkpwd
        {
            get
            {

                return GetParaByCode("15");
            }
            set
            {
                SetParaByCode("15", value);
            }
        }

        /// <summary>
        /// 短信控制码
        /// </summary>
        public string dxkzm
        {
            get
            {
                // Codes need not be contiguous: this group uses 120 and 121, apart from codes 1 to
                // 23 above.
                return GetParaByCode("120");
            }
            set
            {
                SetParaByCode("120", value);
            }
        }

        /// <summary>
        /// 短信masid
        /// </summary>
        public string dxmas
        {
            get
            {
                return GetParaByCode("121");
            }
            set
            {
                SetParaByCode("121", value);
            }
        }
        #endregion
        #region 会员中心
        public string hyBirthday
        {
            get
            {
                return GetParaByCode("16");
            }
            set
            {
                SetParaByCode("16", value);
            }
        }
        public string hyZQLogo
        {
            get
            {
                return GetParaByCode("18");
            }
            set
            {
                SetParaByCode("18", value);
            }
        }
        public string pGJGTS
        {
            get
            {
                return GetParaByCode("19");
            }
            set
            {
                SetParaByCode("19", value);
            }
        }
        public string sFXZPGJGTS
        {
            get
            {
                return GetParaByCode("20");
            }
            set
            {
                SetParaByCode("20", value);
            }
        }
        #endregion
        #region 中医文化

        /// <summary>
        /// 评估审核
        /// </summary>
        public string pGSFSH
        {
            get
            {
                return GetParaByCode("23");
            }
            set
            {
                SetParaByCode("23", value);
            }
        }
        #endregion
        public string WTID
        {
            get
            {
                // Code 27, outside the ranges used by the regions above.
                return GetParaByCode("27");
            }
            set
            {
                SetParaByCode("27", value);
            }
        }

        public string YCTS
        {
            get
            {
                return GetParaByCode("109");
            }
            set
            {
                SetParaByCode("109", value);
            }
        }
        /// <summary>
        /// 提前天数
        /// </summary>
        public string TQTS
        {
            get
            {
                // Returned as text like every other property; a caller counting days must parse
                // it.
                return GetParaByCode("110");
            }
            set
            {
                SetParaByCode("110", value);
            }
        }

        public string TYLogo
        {
            get
            {
                return GetParaByCode("111");
            }
            set
            {
                SetParaByCode("111", value);
            }
        }
        /// <summary>
        /// There is no state to set up, because each property access creates its own QueryBF.
        /// </summary>
        public Wz_System_paraBF()
        {
        }

        public string GetParaByCode(string code)
        {
            // A null code becomes an empty string. Each single quote is doubled so the value stays
            // inside the SQL literal: a'b becomes 'a''b'. The scalar is then turned into text with
            // ToString.
            return new QueryBF().GetScalar("select para_value from wz_sys_para where para_code='" + (code ?? "").Replace("'", "''") + "'").ToString();
        }

        public void SetParaByCode(string code, string value)
        {
            // Value and code are escaped the same way; a null value is written as an empty string,
            // so a setter cannot store NULL. Every row carrying that para_code is updated.
            new QueryBF().execSql("update wz_sys_para set para_value='" + (value ?? "").Replace("'", "''") + "' where  para_code='" + (code ?? "").Replace("'", "''") + "'");
        }
    }
}
