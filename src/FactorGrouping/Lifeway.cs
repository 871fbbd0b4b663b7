/*
 * Turns lifestyle questionnaire answers into the Chinese category labels shown in the code,
 * covering drinking, psychological behaviour, exercise, energy needs, food groups and smoking. A
 * numeric answer of -9999 (weice) marks a missing value, and the text "未测" (wc) marks a result
 * that could not be scored. The diet methods share two counters on the instance: noce counts
 * missing answers and yshs counts food groups judged "合适". GetYinShiZhiShu reads those counters,
 * so it must run after the food-group calls, and the counts add up over every call on the same
 * instance. Exercise results flow from the Has* flag setters through GetYunDongFangShi,
 * GetYunDongCeshu and GetYunDongShiJian into GetYunDongPingJia and then GetYunDongZhiShu.
 */
using System;

namespace FactorGrouping
{
    /// <summary>
    /// 生活方式分析类
    /// </summary>
    public class Lifeway
    {
        /// <summary>
        /// 未测
        /// </summary>
        private int weice = -9999;
        /// <summary>
        /// 未测
        /// </summary>
        private string wc = "未测";
        /// <summary>
        /// 计数器
        /// 用于统计饮食习惯因子未填写的题目数量
        /// </summary>
        private int noce = 0;
        /// <summary>
        /// 饮食健康随机生活方式
        /// 用于统计饮食习惯因子合适的题目数量
        /// </summary>
        private int yshs = 0;
       
        /// <summary>
        /// Each Jzs_ field starts as the empty string and is changed only through its property; no
        /// method in this class assigns any of them.
        /// </summary>
        private string jzs_Gxy = "";

        /// <summary>
        /// 医师建议如果需要注意高血压控制食盐，则为是，若没有计算出建议，则保存空值
        /// </summary>
        public string Jzs_Gxy
        {
            get { return jzs_Gxy; }
            set { jzs_Gxy = value; }
        }

        private string jzs_Tnb = "";

        /// <summary>
        /// 医师建议如果有糖尿病管理风险，则为是，若没有计算出建议，则保存空值
        /// </summary>
        public string Jzs_Tnb
        {
            get { return jzs_Tnb; }
            set { jzs_Tnb = value; }
        }

        private string jzs_Gxb = "";

        /// <summary>
        /// 医师建议如果有高脂血风险，则为是，若没有计算出建议，则保存空值
        /// </summary>
        public string Jzs_Gxb
        {
            get { return jzs_Gxb; }
            set { jzs_Gxb = value; }
        }

        private string jzs_Ncz = "";

        /// <summary>
        /// 医师建议如果项目中饮酒结果为未测，则为是，若没有计算出建议，则保存空值
        /// </summary>
        public string Jzs_Ncz
        {
            get { return jzs_Ncz; }
            set { jzs_Ncz = value; }
        }

        private string jzs_Zfg = "";

        /// <summary>
        /// 医师建议如果有吸烟风险，则为是，若没有计算出建议，则保存空值
        /// </summary>
        public string Jzs_Zfg
        {
            get { return jzs_Zfg; }
            set { jzs_Zfg = value; }
        }

        private string jzs_Dxzhz = "";

        /// <summary>
        /// 医师建议如果低糖有风险则为是，若无风险保存否，若没有计算出建议，则保存为空值
        /// </summary>
        public string Jzs_Dxzhz
        {
            get { return jzs_Dxzhz; }
            set { jzs_Dxzhz = value; }
        }

        private string jzs_Rxzl = "";

        /// <summary>
        /// 医师建议如果如料有风险则为是，若不是则保存否
        /// </summary>
        public string Jzs_Rxzl
        {
            get { return jzs_Rxzl; }
            set { jzs_Rxzl = value; }
        }

        private string jzs_Zgzl = "";

        /// <summary>
        /// 医师建议如果脂肪有风险则为是
        /// </summary>
        public string Jzs_Zgzl
        {
            get { return jzs_Zgzl; }
            set { jzs_Zgzl = value; }
        }

        private string jzs_Fa = "";

        /// <summary>
        /// 医师建议如果膳食纤维有风险则为是
        /// </summary>
        public string Jzs_Fa
        {
            get { return jzs_Fa; }
            set { jzs_Fa = value; }
        }
        private string jzs_Wa = "";
        /// <summary>
        /// 医师建议如果维生素A有风险，则为是，若没有计算出建议，则保存空值
        /// </summary>
        public string Jzs_Wa
        {
            get { return jzs_Wa; }
            set { jzs_Wa = value; }
        }

        private string jzs_Ga = "";

        /// <summary>
        /// 医师建议如果钙有风险，则为是，若没有计算出建议，则保存空值
        /// </summary>
        public string Jzs_Ga
        {
            get { return jzs_Ga; }
            set { jzs_Ga = value; }
        }

        private string xiYan = "";

        /// <summary>
        /// 健康教育方案
        /// 吸烟
        /// </summary>
        public string XiYan
        {
            get { return xiYan; }
            set { xiYan = value; }
        }

        /// <summary>
        /// Starts empty; GetYinJiu copies its wnysJjszfg argument here only when the drinking index
        /// is above 40, and otherwise leaves the earlier value unchanged.
        /// </summary>
        private string isJJXZFG = "";

        /// <summary>
        /// 是否进行饮食模式推荐  过多的饮酒对身体健康有害，严格限制饮酒方案。“是”饮食模式推荐  “否”其他方案
        /// </summary>
        public string IsJJXZFG
        {
            get { return isJJXZFG; }
            set { isJJXZFG = value; }
        } 
        
        /// <summary>
        /// 是否有冠心病
        /// </summary>
        private bool isGuanXinBing = false;

        /// <summary>
        /// 是否脑卒中
        /// </summary>
        private bool isNaoCuZhong = false;

        /// <summary>
        /// 是否有心衰竭
        /// </summary>
        private bool isXinShuai = false;

        /// <summary>
        /// 是否高血压
        /// </summary>
        private bool isGaoXueYa = false;

        /// <summary>
        /// 饮酒指数分析
        /// </summary>
        /// <param name="bj">白酒摄入量（两/天）</param>
        /// <param name="pj">啤酒摄入量（毫升/天）</param>
        /// <param name="gj">葡萄酒摄入量（毫升/天）</param>
        /// <param name="wnysJjszfg">膳食是否进行建议性方案（不饮）</param>
        /// <param name="jjl">保存饮酒指数的变量 用来向外界传递饮酒指数</param>
        /// <returns>饮酒指数评价结果</returns>
        public string GetYinJiu(decimal bj, decimal pj, decimal gj, string wnysJjszfg, ref string jjl)
        {
            // The index weights 1 liang of spirits, 100 ml of wine and 360 ml of beer each as 25
            // points.
            decimal yjzs = 0;
            //饮酒指数评价或
            string isOne = "";
            // Scoring is skipped only when all three amounts are -9999 and wnysJjszfg is "未测". If
            // every amount is missing but wnysJjszfg holds anything else, the index comes out as 0
            // and the result is "不饮".
            if (!(bj == weice && pj == weice && gj == weice) || wnysJjszfg != wc)
            {
                // A missing single amount counts as zero, so one known drink is still enough to
                // score.
                if (bj == weice)
                {
                    bj = 0;
                }
                if (pj == weice)
                {
                    pj = 0;
                }
                if (gj == weice)
                {
                    gj = 0;
                }
                // Example: bj = 1, gj = 200, pj = 720 gives 25 + 50 + 50 = 125. Decimal division
                // keeps fractions, so pj = 180 adds exactly 12.5.
                yjzs = bj * 25 + gj / 100 * 25 + pj / 360 * 25; 
                jjl = yjzs.ToString();
                // The 40 threshold here sits apart from the 25/50 bands below, so an index of 45
                // is labelled "中饮" and still sets IsJJXZFG.
                if (yjzs > 40)
                {
                    IsJJXZFG =wnysJjszfg; 
                }
                // The bands are 0 "不饮", under 25 "低饮", 25 up to under 50 "中饮", and 50 or more
                // "高饮". Example: bj = 0.5 and pj = 360 give 12.5 + 25 = 37.5, which is "中饮".
                if (yjzs == 0)
                {
                    isOne = "不饮";
                }
                else if (yjzs < 25)
                {
                    isOne = "低饮";
                }
                else if (yjzs >= 25 && yjzs < 50)
                {
                    isOne = "中饮";
                }
                else if (yjzs >= 50)
                {
                    isOne = "高饮";
                }
            }
            else
            {
                // The out value jjl is set to "未测" as well, so callers see the same marker in both
                // the return value and jjl.
                jjl = wc;
                return wc;
            }
            return isOne;
        }

        /// <summary>
        /// 心理行为指数
        /// </summary>
        /// <param name="oneSum">A答案个数</param>
        /// <param name="twoSum">B答案个数</param>
        /// <param name="threeSum">C答案个数</param>
        /// <param name="noce">计算出的心理行为因子未填写题目数量</param>
        /// <returns></returns>
        public string GetXinLiXingWeiZhiShu(int oneSum, int twoSum, int threeSum, int noce)
        {
            int xlxwzs = -1;
            string isOne = "";
            // This noce is the parameter, not the diet counter field. Any unanswered question
            // blocks the score altogether.
            if (noce > 0)
            {
                isOne = "问卷答题不全";
            }
            else
            {
                //心理行为因子指数
                xlxwzs = oneSum * 9 + twoSum * 6 + threeSum * 3;
                // Example: 2 A answers, 3 B and 5 C give 18 + 18 + 15 = 51, which falls in the
                // 41–60 band and is labelled "一般". Integer scores leave no gap between the bands.
                if (xlxwzs <= 40)
                {
                    isOne = "良好";
                }
                else if (xlxwzs >= 41 && xlxwzs <= 60)
                {
                    isOne = "一般";
                }
                else if (xlxwzs >= 61)
                {
                    isOne = "不好";
                }
            }
            return isOne;
        }

        /// <summary>
        /// Uses the same 9/6/3 weighting as GetXinLiXingWeiZhiShu but returns the raw score. It
        /// returns -9999 when any question is unanswered.
        /// </summary>
        public int GetXinLiXingWeiValue(int oneSum, int twoSum, int threeSum, int noce)
        {
            if (noce > 0)
            {
                return weice;
            }
            else
            {
                int isOne = oneSum * 9 + twoSum * 6 + threeSum * 3;
                return isOne;
            }
        }


        /// <summary>
        /// 运动方式
        /// </summary>
        /// <param name="age">年龄</param>
        /// <param name="sportType">运动强度 极轻度运动，轻度运动，中度运动，重度运动</param>
        /// <returns>合适，过大，过小</returns>
        public string GetYunDongFangShi(int age, string sportType)
        {
            string yd = "";
            // A type of "无" returns "未测" before the disease flags are looked at. Any type not
            // matched by either switch returns the empty string.
            if (sportType == "无")
            {
                return wc;
            }
            //有冠心病、脑卒中、心衰病或高血压
            else if (isGuanXinBing || isNaoCuZhong || isXinShuai || isGaoXueYa)
            {
                // Takes this branch if any of the four flags was set earlier through
                // HasGuanXinBing, HasNaoCuZhong, HasXinShuai or HasGaoXueYa. Only "极轻度运动" at any
                // age, or "轻度运动" at 55 or under, counts as "合适" here.
                switch (sportType)
                {
                    case "极轻度运动":
                        yd = "合适";
                        break;
                    case "轻度运动":
                        if (age > 55)
                        {
                            yd = "过大";
                        }
                        else
                        {
                            yd = "合适";
                        }
                        break;
                    case "中度运动":
                        yd = "过大";
                        break;
                    case "重度运动":
                        yd = "过大";
                        break;
                    case "不运动":
                        yd = "不合适";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Without those conditions, the suitable intensity falls with age: "重度运动" under
                // 30, "中度运动" up to 55, "轻度运动" from 56 to 74, and "极轻度运动" from 75 up. Lighter
                // exercise than the age band calls for gives "过低" and heavier gives "过大". Example:
                // age 40 with "轻度运动" gives "过低".
                switch (sportType)
                {
                    //55岁以上推荐主要为有氧运动
                    case "极轻度运动":
                        if (age < 75)
                        {
                            yd = "过低";
                        }
                        else
                        {
                            yd = "合适";
                        }
                        break;
                    case "轻度运动":
                        if (age <= 55)
                        {
                            yd = "过低";
                        }
                        else
                        {
                            //55——75主要为有氧运动
                            if (age > 55 && age < 75)
                            {
                                yd = "合适";
                            }
                            else
                            {
                                yd = "过大";
                            }
                        }
                        break;
                    case "中度运动":
                        if (age <= 55)
                        {
                            yd = "合适";
                        }
                        else
                        {
                            yd = "过大";
                        }
                        break;
                    case "重度运动":
                        if (age < 30)
                        {
                            yd = "合适";
                        }
                        else
                        {
                            yd = "过大";
                        }
                        break;
                    case "不运动":
                        yd = "不合适";
                        break;
                    default:
                        break;
                }
            }
            return yd;
        }
        /// <summary>
        /// 运动时间
        /// 运动强度为无时，返回  未测
        /// 如果一周运动次数和和一班运动时长都为9999 则运动强度未测
        /// 如果一周运动次数等于0且一班运动时长为9999，则返回未测
        /// 如果一周运动次数等于0，且一班运动时长大于0则返回不运动
        /// 如果一周运动次数大于0，且一班运动时长等于0则返回不运动
        /// 如果一班运动时长大于120，则返回过多推荐30-60分钟
        /// </summary>
        /// <param name="sportTimes">运动次数</param>
        /// <param name="sportMinute">一班运动時時长</param>
        /// <param name="sportType">运动强度</param>
        /// <returns></returns>
        public string GetYunDongShiJian(int sportTimes, int sportMinute, string sportType)
        {
            // "一般" is returned only when the count is 5–7 and the type matches none of the four
            // intensity names.
            string isOne = "一般";
            if (sportType == "无")
            {
                return "未测";
            }
            else
            {
                // Minutes decide the missing case. Missing minutes return "未测" even when the count
                // is known.
                if (sportTimes == weice && sportMinute == weice)
                {
                    return "未测";
                }
                else
                {
                    if (sportMinute == weice)
                    {
                        return "未测";
                    }
                    // A missing count (-9999) with known minutes passes the checks above and lands
                    // here, so it returns "不运动" rather than "未测".
                    if (sportTimes <= 0)
                    {
                        sportTimes = 0;
                        return "不运动";
                    }
                    if (sportMinute <= 0)
                    {
                        sportMinute = 0;
                        return "不运动";
                    }
                    // This cap is checked before intensity. Any session over 120 minutes or more
                    // than 7 times a week returns "过多" whatever the type.
                    if (sportMinute > 120 || sportTimes > 7)
                    {
                        //运动过多了，推荐每周7次以下，运动时间120min（分钟）以下
                        isOne = "过多";
                        return isOne;
                    }
                    //一周运动次数较少，指标都不合适，直接给含“运动次数过少”报表
                    if (sportTimes <= 2)
                    {
                        // 1 or 2 times a week returns "过少" even when the minutes would be enough.
                        isOne = "过少";
                        return isOne;
                    }
                    // Each intensity has its own adequate window: 90–120 minutes for very light,
                    // 60–90 for light, 30–60 for moderate and 20–30 for heavy. Example: 5 times of
                    // "中度运动" at 45 minutes gives "充足", and at 70 minutes gives "过多".
                    if (sportTimes >= 5 && sportTimes <= 7)
                    {
                        //运动次数推荐为5 到7 大家一致推荐
                        if (sportType == "极轻度运动")
                        {
                            if (sportMinute >= 90 && sportMinute <= 120)
                            {
                                isOne = "充足";
                            }
                            else if (sportMinute > 120)
                            {
                                isOne = "过多";
                            }
                            else if (sportMinute < 90)
                            {
                                isOne = "过少";
                            }
                        }
                        else if (sportType == "轻度运动")
                        {
                            if (sportMinute >= 60 && sportMinute <= 90)
                            {
                                isOne = "充足";
                            }
                            else if (sportMinute > 90)
                            {
                                isOne = "过多";
                            }
                            else if (sportMinute < 60)
                            {
                                isOne = "过少";
                            }
                        }
                        else if (sportType == "中度运动")
                        {
                            if (sportMinute >= 30 && sportMinute <= 60)
                            {
                                isOne = "充足";
                            }
                            else if (sportMinute > 60)
                            {
                                isOne = "过多";
                            }
                            else if (sportMinute < 30)
                            {
                                isOne = "过少";
                            }
                        }
                        else if (sportType == "重度运动")
                        {
                            if (sportMinute >= 20 && sportMinute <= 30)
                            {
                                isOne = "充足";
                            }
                            else if (sportMinute > 30)
                            {
                                isOne = "过多";
                            }
                            else if (sportMinute < 20)
                            {
                                isOne = "过少";
                            }
                        }
                        //推荐运动时间和运动强度有关系
                    }
                    else
                    {
                        // The counts that reach this point are 3 or 4, and they give "过少" whatever
                        // the minutes.
                        if (sportTimes > 7)
                        {
                            return "过多";
                        }
                        else
                        {
                            isOne = "过少";
                        }
                    }
                    return isOne;
                }
            }
        }


        #region 能量推荐方案

        /// <summary>
        /// 基础能量代谢率
        /// </summary>
        /// <param name="sex">性别</param>
        /// <param name="tiZhong">体重</param>
        /// <param name="shenGao">身高</param>
        /// <param name="age">年龄</param>
        /// <returns>基础能量代谢率</returns>
        public decimal GetBEE(string sex, decimal tiZhong, decimal shenGao, decimal age)
        {
            // Any sex value other than "男" after trimming, including the empty string, uses the
            // female coefficients. A null sex makes Trim throw.
            decimal bee = 0.00m;
            //男性
            if (sex.Trim() == "男")
            {
                // Example: male, 70, 175, 40 gives 66.473 + 962.5 + 875.5775 − 270.2 = 1634.3505.
                bee = 66.473m + 13.75m * tiZhong + 5.0033m * shenGao - 6.755m * age;
            }
            else//女性
            {
                bee = 655.0955m + 9.463m * tiZhong + 1.8496m * shenGao - 4.6756m * age;
            }
            return bee;
        }
        /// <summary>
        /// 系数
        /// </summary>
        /// <param name="tiZhong">体重分类</param>
        /// <param name="workState">劳动强度</param>
        /// <returns>系数</returns>
        public decimal GetXiShu(string tiZhong, string workState)
        {
            // A work state of "无" returns -9999, which GetNengLiang recognises as missing.
            if (workState != "无")
            {
                decimal xiShu;
                // Rows: "肥胖" or "超重"; "正常"; any other weight class. Columns: "卧床", "脑力劳动",
                // "中体力劳动", and any other work state. Each row steps by 0.25 and each row sits 0.25
                // above the one before, so "正常" with "脑力劳动" gives 1.5.
                if (tiZhong == "肥胖" || tiZhong == "超重")
                {
                    if (workState == "卧床")
                    {
                        xiShu = 0.75m;
                    }
                    else if (workState == "脑力劳动")
                    {
                        xiShu = 1.25m;
                    }
                    else if (workState == "中体力劳动")
                    {
                        xiShu = 1.5m;
                    }
                    else
                    {
                        xiShu = 1.75m;
                    }
                    return xiShu;
                }
                else if (tiZhong == "正常")
                {
                    if (workState == "卧床")
                    {
                        xiShu = 1.0m;
                    }
                    else if (workState == "脑力劳动")
                    {
                        xiShu = 1.5m;
                    }
                    else if (workState == "中体力劳动")
                    {
                        xiShu = 1.75m;
                    }
                    else {

                        xiShu = 2.0m;
                    }
                    return xiShu;
                }
                else
                {
                    if (workState == "卧床")
                    {
                        xiShu = 1.25m;
                    }
                    else if (workState == "脑力劳动")
                    {
                        xiShu = 1.75m;
                    }
                    else if (workState == "中体力劳动")
                    {
                        xiShu = 2.0m;
                    }
                    else
                    {
                        xiShu = 2.25m;
                    }
                    return xiShu;
                }

            }
            else
            {
                return weice;
            }
        }
        /// <summary>
        /// 膳食维持量
        /// </summary>
        /// <param name="bee">基础能量代谢率</param>
        /// <param name="xiShu">不同劳动强度（系数）</param>
        /// <returns>低（<1828）、中（1829-2275）、高（2275-+∞）能量组</returns>
        public string GetNengLiang(decimal bee, decimal xiShu)
        {
            decimal shenShiWeiChiLiang = 0.0m;
            string isOne = "";
            // A missing factor adds one to noce. The "未测" it returns then also makes
            // GetWuGuJiShuLei and GetRouYuDan count as missing.
            if (xiShu == weice)
            {
                noce++;
                return wc;
            }
            // Example: 1634.3505 × 1.25 = 2042.94, which is "中能量组". The same BEE × 1.5 = 2451.53
            // is "高能量组".
            shenShiWeiChiLiang = bee * xiShu;
            if (shenShiWeiChiLiang <= 1828)
            {
                isOne = "低能量组";
            }
            else if (shenShiWeiChiLiang > 1828 && shenShiWeiChiLiang <= 2275)
            {
                isOne = "中能量组";
            }
            else
            {
                isOne = "高能量组";
            }
            return isOne;
        }

        /// <summary>
        /// 谷薯类
        /// </summary>
        /// <param name="number">摄入量</param>
        /// <param name="nengLiang">能量组</param>
        /// <returns>过多 合适 过少</returns>
        public string GetWuGuJiShuLei(decimal number, string nengLiang)
        {
            // Any missing input is counted once in noce. Every label other than "低能量组" or "中能量组"
            // is scored against the high-group range below.
            if (number == weice || nengLiang == wc)
            {
                noce++;
                return wc;
            }
            if (nengLiang == "低能量组")
            {
                // Adequate ranges are 150–300 for the low group, 301–400 for the middle and
                // 401–500 for the high group. Only "合适" adds to yshs. Example: 350 in the middle
                // group adds one and returns "合适".
                if (number >= 150 && number <= 300)
                {
                    yshs++;
                    return "合适";
                }
                else if (number > 300)
                {
                    return "过多";
                }
                else
                {
                    return "过少";
                }
            }
            else if (nengLiang == "中能量组")
            {
                if (number >= 301 && number <= 400)
                {
                    yshs++;
                    return "合适";
                }
                else if (number > 400)
                {
                    return "过多";
                }
                else
                {
                    return "过少";
                }
            }
            else
            {
                if (number >= 401 && number <= 500)
                {
                    yshs++;
                    return "合适";
                }
                else if (number > 500)
                {
                    return "过多";
                }
                else
                {
                    return "过少";
                }
            }
        }
        /// <summary>
        /// 蔬菜水果
        /// </summary>
        /// <param name="number">摄入量</param>
        /// <returns>过多 合适 过少</returns>
        public string GetShuCaiShuiGuo(decimal number)
        {
            // 500 to 1500 inclusive is adequate and adds to yshs. Below 500 is "过少".
            if (number == weice)
            {
                noce++;
                return wc;
            }
            if (number >= 500 && number <= 1500)
            {
                yshs++;
                return "合适";
            }
            else if (number > 1500)
            {
                return "过多";
            }
            else
            {
                return "过少";
            }
        }
        /// <summary>
        /// 蛋白质所占比
        /// </summary>
        /// <param name="rouNumber">肉摄入量（克／天）</param>
        /// <param name="yuNumber">鱼摄入量（克／天）</param>
        /// <param name="danNumber">蛋质摄入量（克／天）</param>
        /// <param name="nengLiang">能量组</param>
        /// <returns>过多 合适 过少</returns>
        public string GetRouYuDan(decimal rouNumber, decimal yuNumber, decimal danNumber, string nengLiang)
        {
            // The && terms bind before ||. So the call returns "未测" when all three amounts are
            // missing or when the energy group is "未测", and it counts noce only once.
            if (rouNumber == weice && yuNumber == weice && danNumber == weice || nengLiang == wc)
            {
                noce++;
                return wc;
            }
            // A partly missing set is still scored with the gaps set to zero, but each gap adds to
            // noce. Even one gap therefore makes GetYinShiZhiShu return "未测".
            if (rouNumber == weice)
            {
                noce++;
                rouNumber = 0m;
            }
            if (yuNumber == weice)
            {
                yuNumber = 0m;
                noce++;
            }
            if (danNumber == weice)
            {
                danNumber = 0m;
                noce++;
            }
            string retu;
            // Example: 100 + 50 + 50 = 200 is over 185 in the low group, so it is "过多". In the
            // middle group the same 200 falls within 146–210 and is "合适".
            decimal proteinNumber = rouNumber + yuNumber + danNumber;
            if (nengLiang == "低能量组")
            {
                if (proteinNumber > 185)
                {
                    retu = "过多";
                }
                else if (proteinNumber < 121)
                {
                    retu = "过少";
                }
                else
                {
                    yshs++;
                    retu = "合适";
                }
                return retu;
            }
            else if (nengLiang == "中能量组")
            {
                if (proteinNumber > 210)
                {
                    retu = "过多";
                }
                else if (proteinNumber < 146)
                {
                    retu = "过少";
                }
                else
                {
                    yshs++;
                    retu = "合适";
                }
                return retu;
            }
            else
            {
                // The high group uses the same 146–210 window as the middle group.
                if (proteinNumber > 210)
                {
                    retu = "过多";
                }
                else if (proteinNumber < 146)
                {
                    retu = "过少";
                }
                else
                {
                    yshs++;
                    retu = "合适";
                }
                return retu;
            }

        }
        /// <summary>
        /// 奶豆量
        /// </summary>
        /// <param name="nai">奶量</param>
        /// <param name="dou">豆量</param>
        /// <returns>过多 合适 过少</returns>
        public string GetNaiDou(decimal nai, decimal dou)
        {
            // Both missing counts once; one missing counts once and is treated as zero.
            if (nai == weice && dou == weice)
            {
                noce++;
                return wc;
            }
            string isOne;
            if (nai == weice)
            {
                nai = 0m;
                noce++;
            }
            if (dou == weice)
            {
                dou = 0m;
                noce++;
            }
            // "过多" is checked first, so milk over 350 wins even when beans are below 40. Example:
            // milk 250 with beans 50 is "合适" and adds to yshs.
            if (nai > 350 || dou > 60)
            {
                return "过多";
            }
            else if (nai < 200 || dou < 40)
            {
                return "过少";
            }
            yshs++;
            isOne = "合适";

            return isOne;
        }
        /// <summary>
        /// 盐使用量
        /// </summary>
        /// <param name="yan">盐</param>
        /// <returns>过少 正常 过多</returns>
        public string GetYan(decimal yan)
        {
            // Salt is judged alone here and never adds to yshs, but a missing value still adds to
            // noce.
            if (yan == weice)
            {
                noce++;
                return wc;
            }
            if (yan > 6)
            {
                return "过多";
            }
            else
            {
                return "正常";
            }
        }
        /// <summary>
        /// 油、糖、盐使用量
        /// </summary>
        /// <param name="youZhi">油脂</param>
        /// <param name="tang">糖</param>
        /// <param name="yan">盐</param>
        /// <returns>过多 合适 过少</returns>
        public string GetYouZhiTangYan(decimal youZhi, decimal tang, decimal yan)
        {
            // When all three amounts are missing this counts once in noce and returns "未测", like
            // the other food groups.
            if (youZhi == weice && tang == weice && yan == weice)
            {
                noce++;
                return wc;
            }
            if (youZhi == weice)
            {
                youZhi = 0m;
                noce++;
            }
            if (tang == weice)
            {
                tang = 0m;
                noce++;
            }
            if (yan == weice)
            {
                yan = 0m;
                noce++;
            }
            // Sugar has only an upper limit, while oil and salt also have lower limits of 20 and
            // 4. A missing salt value becomes 0 and gives "过少" unless something else is over its
            // limit. Example: 25, 3, 5 gives "合适".
            if (youZhi > 30 || tang > 5 || yan > 6)
            {
                return "过多";
            }
            else if (youZhi < 20 || yan < 4)
            {
                return "过少";
            }
            else
            {
                yshs++;
                return "合适";
            }
        }
        /// <summary>
        /// 饭间零食、油炸食品量
        /// </summary>
        /// <param name="zhao">零食</param>
        /// <param name="wan">晚餐</param>
        /// <param name="jianChaoZha">油炸食品</param>
        /// <returns>合适 不合适</returns>
        public string GetYinShiXiGuan(decimal zhao, decimal wan, decimal jianChaoZha)
        {
            // Any single missing value adds one to noce and returns "未测"; no partial scoring is
            // done here.
            if (jianChaoZha == weice || zhao == weice || wan == weice)
            {
                noce++;
                return wc;
            }
            // Unsuitable when the wan value is over 30, the zhao value is under 30, or the
            // fried-food value is over 30.
            if (wan > 30 || zhao < 30 || jianChaoZha > 30)
            {
                return "不合适";
            }
            yshs++;
            return "合适";
        }
        /// <summary>
        /// 饮食习惯指数
        /// </summary>
        /// <returns>不合理 一般 合理</returns>
        public string GetYinShiZhiShu()
        {
            // Six food-group methods can add to yshs: grains, vegetables and fruit, meat/fish/egg,
            // milk and beans, oil/sugar/salt, and eating habits. After one call each, 5–6 is "合理"
            // and 3–4 is "一般". 0–2, or a total above 6 from repeated calls, is "不合理".
            if (noce > 0)
            {
                return wc;
            }
            else
            {
                if (yshs >= 5 && yshs <= 6)
                {
                    return "合理";
                }
                else if (yshs >= 3 && yshs <= 4)
                {
                    return "一般";
                }
                else
                {
                    return "不合理";
                }
            }
        }
        /// <summary>
        /// 吸烟分组
        /// </summary>
        /// <param name="xiYanValue">吸烟情况</param>
        /// <returns>不吸 被动吸 吸烟</returns>
        public string GetXiYanGroup(string xiYanValue)
        {
            // Only the exact strings "不吸" and "被动吸" keep their own group. Every other value,
            // including the empty string, becomes "吸烟", and a null value throws.
            string xiYanType = "";
            if (xiYanValue.Equals("不吸"))
            {
                xiYanType = "不吸";
            }
            else if (xiYanValue.Equals("被动吸"))
            {
                xiYanType = "被动吸";
            }
            else
            {
                xiYanType = "吸烟";
            }
            return xiYanType;
        }
        #endregion

        /// <summary>
        /// 是否有冠心病
        /// </summary>
        /// <param name="isGuanXinBing">冠心病</param>
        public void HasGuanXinBing(string isGuanXinBing)
        {
            // Only the exact text "是" sets the flag. Nothing here clears a flag, so a later "否"
            // leaves an earlier true in place. These flags must be set before GetYunDongFangShi
            // runs.
            if (isGuanXinBing.Equals("是"))
            {
                this.isGuanXinBing = true;
            }
        }

        /// <summary>
        /// 是否有心衰竭
        /// </summary>
        /// <param name="isXinShuai">心衰竭</param>
        public void HasXinShuai(string isXinShuai)
        {
            if (isXinShuai.Equals("是"))
            {
                this.isXinShuai = true;
            }
        }

        /// <summary>
        /// 是否脑卒中
        /// </summary>
        /// <param name="isNaoCuZhong">脑卒中</param>
        public void HasNaoCuZhong(string isNaoCuZhong)
        {
            if (isNaoCuZhong.Equals("是"))
            {
                this.isNaoCuZhong = true;
            }
        }

        /// <summary>
        /// 是否高血压
        /// </summary>
        /// <param name="isGaoXueYa">高血压</param>
        public void HasGaoXueYa(string isGaoXueYa)
        {
            if (isGaoXueYa.Equals("是"))
            {
                this.isGaoXueYa = true;
            }
        }

        /// <summary>
        /// 运动次数
        /// </summary>
        /// <param name="sportTime"></param>
        public string GetYunDongCeshu(int sportTime)
        {
            string condition = "";
            // Times a week: 5–7 is "合理", 3–4 "一般", 1–2 "过少" and 0 or fewer "不运动". Anything above 7
            // becomes "未知分组".
            if (sportTime == weice)
            {
                return wc;
            }
            else
            {
                if (sportTime >= 5 && sportTime <= 7)
                {
                    condition = "合理";
                }
                else if (sportTime >= 3 && sportTime <= 4)
                {
                    condition = "一般";
                }
                else if (sportTime >= 1 && sportTime <= 2)
                {
                    condition = "过少";
                }
                else if (sportTime <= 0)
                {
                    condition = "不运动";
                }
                else
                {
                    condition = "未知分组";
                }
                return condition;
            }
        }
        /// <summary>
        /// 运动方式，运动次数，运动时间组合判断的结果
        /// </summary>
        /// <param name="ydfs"></param>
        /// <param name="ydcs"></param>
        /// <param name="ydsj"></param>
        public string GetYunDongPingJia(string ydfs, string ydcs, string ydsj)
        {
            // The expected inputs are the results of GetYunDongFangShi, GetYunDongCeshu and
            // GetYunDongShiJian. The checks run in a fixed order: missing first, then "不运动", then
            // the full adequate match, then intensity, then time.
            if (ydfs.Equals(wc) || ydcs.Equals(wc) || ydsj.Equals(wc))
            {
                return wc;
            }
            else if (ydcs.Equals("不运动"))
            {
                return "填写不合理";
            }
            else if (ydsj.Equals("不运动"))
            {
                return "填写不合理";
            }
            else if (ydfs.Equals("合适") && ydcs.Equals("合理") && ydsj.Equals("充足"))
            {
                return "合适运动";
            }
            else if (ydfs.Equals("过低"))
            {
                return "运动强度过低";
            }
            else if (ydfs.Equals("过大"))
            {
                return "运动强度过大";
            }
            else if (ydsj.Equals("过少") || ydcs.Equals("一般"))
            {
                return "运动时间不足";
            }
            else if (ydsj.Equals("过多"))
            {
                return "运动时间过多";
            }
            // Combinations that match no rule above, such as a "不合适" intensity with an adequate
            // count and time, end here.
            return "未知分组";
        }

        /// <summary>
        /// 获取运动方式评价
        /// </summary>
        /// <param name="ydpj">运动方式评价</param>
        public string GetYunDongZhiShu(string ydpj)
        {
            if (ydpj.Equals("未知分组"))
            {
                return "未知分组";
            }
            else if (ydpj.Equals("填写不合理"))
            {
                return "填写不合理";
            }
            else if (ydpj.Equals(wc))
            {
                return wc;
            }
            else if (ydpj.Equals("合适运动") || ydpj.Equals("运动强度过大") || ydpj.Equals("运动时间过多"))
            {
                return "充足";
            }
            else if (ydpj.Equals("不运动"))
            {
                return "静坐生活方式";
            }
            return "体力活动不足";
        }
    }
}
