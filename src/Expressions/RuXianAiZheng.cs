/*
 * Builds a personal risk estimate from answers set through write-only properties, with results
 * read through getter properties after CalcuResult runs. Each answer maps to a fixed relative-risk
 * number, GetY turns it into a score of 20·ln(RR), and the scores are summed. The sum, divided by
 * the fixed 18.43, becomes a coefficient through a power-of-0.2 curve, which is multiplied by the
 * supplied rate and year count. A second coefficient uses only six of the ten scores to give
 * A_LiXiangZhi. The factor work only happens when sex is "女", and all state lives in fields, so
 * the private steps depend on CalcuResult's order.
 */
using System;

namespace Expressions
{
    public class RuXianAiZheng
    {
        public RuXianAiZheng()
        {
            
        }
        #region 结果属性
        /// <summary>
        /// Each string answer field is trimmed in GetYinSuWeiXianZhiShu when sex is "女", so every
        /// one must be set before CalcuResult, or the null throws. result_Sex must be set in every
        /// case.
        /// </summary>
        private string result_Sex;
        private int result_Age;
        private decimal result_ShenGao;
        private decimal result_TiZhong;
        /// <summary>
        /// Filled inside GetYinSuWeiXianZhiShu from the stored weight and height, not by a setter.
        /// </summary>
        private decimal result_TZZS;
        private string result_LiangXingRuXianJiBing;
        private string result_JingShenYaYi;
        private string result_ShiFouBuRu;
        private string result_ZhongLiuJiaZuShi;
        private string result_YueJingZhouQi;
        private string result_ChuChaoAge;
        private string result_ChanCi;
        private string result_ChuChanAge;
        private string result_ChuHunAge;
        /// <summary>
        /// These two are only multipliers for A_FaBingWeiXian and A_LiXiangZhi. Left unset they
        /// stay 0, and so do both results.
        /// </summary>
        private decimal result_RenQunFaBingLv;
        private int result_FaBingWeiXianNianShu;

        /// <summary>
        /// 设置 性别
        /// </summary>
        public string Result_Sex
        {
            set { result_Sex = value; }
        }

        /// <summary>
        /// 设置 年龄
        /// </summary>
        public int Result_Age
        {
            set { result_Age = value; }
        }

        /// <summary>
        /// 设置 结果身高属性
        /// </summary>
        public decimal Result_ShenGao
        {
            get { return result_ShenGao; }
            set { result_ShenGao = value; }
        }

        /// <summary>
        /// 设置 结果体重属性
        /// </summary>
        public decimal Result_TiZhong
        {
            get { return result_TiZhong; }
            set { result_TiZhong = value; }
        }

        /// <summary>
        /// 设置 是否哺乳属性
        /// </summary>
        public string Result_ShiFouBuRu
        {
            set { result_ShiFouBuRu = value; }
        }

        /// <summary>
        /// 设置 月经周期属性
        /// </summary>
        public string Result_YueJingZhouQi
        {
            set { result_YueJingZhouQi = value; }
        }

        /// <summary>
        /// 设置 良性乳腺疾病属性 
        /// </summary>
        public string Result_LiangXingRuXianJiBing
        {
            set { result_LiangXingRuXianJiBing = value; }
        }


        /// <summary>
        /// 设置 产次属性
        /// </summary>
        public string Result_ChanCi
        {
            set
            {
                // The raw text is stored first. Text that Convert.ToDecimal cannot parse stays as
                // given, because the empty catch swallows the exception. So passing a label such
                // as "<2" directly also works. Parsed numbers become ">=2" or "<2": "3" gives
                // ">=2" and "1" gives "<2". Any other kept text matches no switch case later and
                // gets the RR 1 default.
                result_ChanCi = value;
                try
                {
                    if (Convert.ToDecimal(value) >= 2)
                    {
                        result_ChanCi = ">=2";
                    }
                    else if (Convert.ToDecimal(value) < 2)
                    {
                        result_ChanCi = "<2";
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 设置 初潮年龄属性 
        /// </summary>
        public string Result_ChuChaoAge
        {
            set
            {
                // Cut at 14 the same way, so 13 becomes "<14" and 14 becomes ">=14". These labels
                // must match the switch cases in GetYinSuWeiXianZhiShu exactly.
                result_ChuChaoAge = value;
                try
                {
                    if (Convert.ToDecimal(value) >= 14)
                    {
                        result_ChuChaoAge = ">=14";
                    }
                    else if (Convert.ToDecimal(value) < 14)
                    {
                        result_ChuChaoAge = "<14";
                    }

                }
                catch
                { }
            }

        }

        /// <summary>
        /// 设置 初产年龄属性 
        /// </summary>
        public string Result_ChuChanAge
        {
            set
            {
                // Here the boundary value belongs to the lower band: 29 gives "<=29" and 30 gives
                // ">29".
                result_ChuChanAge = value;
                try
                {
                    if (Convert.ToDecimal(value) <= 29)
                    {
                        result_ChuChanAge = "<=29";
                    }
                    else if (Convert.ToDecimal(value) > 29)
                    {
                        result_ChuChanAge = ">29";
                    }

                }
                catch
                { }
            }
        }

        /// <summary>
        /// 设置 初婚年龄属性
        /// </summary>
        public string Result_ChuHunAge
        {
            set
            {
                // Cut at 28, with 28 itself in "<=28" and 28.5 in ">28".
                result_ChuHunAge = value;
                try
                {
                    if (Convert.ToDecimal(value) <= 28)
                    {
                        result_ChuHunAge = "<=28";
                    }
                    else if (Convert.ToDecimal(value) > 28)
                    {
                        result_ChuHunAge = ">28";
                    }

                }
                catch
                { }
            }
        }

        /// <summary>
        /// 设置 精神压抑属性
        /// </summary>
        public string Result_JingShenYaYi
        {
            set { result_JingShenYaYi = value; }
        }

        /// <summary>
        /// 设置 肿瘤家族史属性
        /// </summary>
        public string Result_ZhongLiuJiaZuShi
        {
            set { result_ZhongLiuJiaZuShi = value; }
        }

        /// <summary>
        /// 设置 人群 罹患率属性
        /// </summary>
        public decimal Result_RenQunFaBingLv
        {
            set
            {
                // Also copied into a_RenQunFaBingLv, so A_RenQunFaBingLv returns the same value
                // without waiting for CalcuResult.
                result_RenQunFaBingLv = value;
                a_RenQunFaBingLv = value;
            }
        }

        /// <summary>
        /// 设置 发病 危险年数属性
        /// </summary>
        public int Result_FaBingWeiXianNianShu
        {
            set { result_FaBingWeiXianNianShu = value; }
        }
        #endregion

        #region 个人危险值相关计算
        private decimal a_Y_LiangXingRuXianJiBing;//良性乳腺疾病因子
        private decimal a_Y_TiZhongZhiShu;//体重指数因子
        private decimal a_Y_JingShenYaYi;//精神压抑因子
        private decimal a_Y_ShiFouBuRu;//是否哺乳因子
        private decimal a_Y_ZhongLiuJiaZuShi;//肿瘤家族史因子
        private decimal a_Y_YueJingZhouQi;//月经周期因子
        private decimal a_Y_ChuChaoAge;//初潮年龄因子
        private decimal a_Y_ChanCi;// 产次因子
        private decimal a_Y_ChuChanAge;//初产年龄因子
        private decimal a_Y_ChuHunAge;//初婚年龄因子
        private decimal a_YY_GeRenWeiXianZhiShu;//个人危险指数YY


        private decimal a_YY_LiXingWeiXianZhiShu; //理性危险指数

        /// <summary>
        /// Stays 0 until Get_V_RenQueWeiXianZhiShu runs. Both coefficient steps divide by it, and
        /// decimal division by 0 throws DivideByZeroException, so they must come after it.
        /// </summary>
        private decimal a_V_RenQunWeiXianZhiShu;//人群危险指数 V = 18.43
      
        private decimal a_X_GeRenWeiXianZhiShuBiLv;//X=YY/V  个人危险指数 比率


        private decimal a_X_LiXiangWeiXianZhiShuBiLv;//理性危险指数比率


        private decimal a_Z_GeRenWeiXianXiShu; //ZG  个人危险系数

        private decimal a_Z_LiXiangWeiXianXiShu; //ZL  理性危险系数

        private decimal a_FaBingWeiXian;//发病危险性

        private decimal a_LiXiangZhi;//理性 值

        private decimal a_RenQunFaBingLv;//人群 罹患率 YA
        /// <summary>
        /// 获取 个人危险指数属性
        /// </summary>
        public decimal A_YY_GeRenWeiXianZhiShu
        {
            get { return a_YY_GeRenWeiXianZhiShu; }
           
        }


        /// <summary>
        /// 获取 人群危险指数属性
        /// </summary>
        public decimal A_V_RenQunWeiXianZhiShu
        {
            get { return a_V_RenQunWeiXianZhiShu; }
        }


        /// <summary>
        /// 获取 个人危险指数比率属性
        /// </summary>
        public decimal A_X_GeRenWeiXianZhiShuBiLv
        {
            get { return a_X_GeRenWeiXianZhiShuBiLv; }
        }


        /// <summary>
        /// 获取 个人危险指数系数属性
        /// </summary>
        public decimal A_Z_GeRenWeiXianXiShu
        {
            get { return a_Z_GeRenWeiXianXiShu; }
        }


        /// <summary>
        /// 获取 发病危险性属性
        /// </summary>
        public decimal A_FaBingWeiXian
        {
            get { return a_FaBingWeiXian; }
        }


        /// <summary>
        /// 获取理性值属性
        /// </summary>
        public decimal A_LiXiangZhi
        {
            get { return a_LiXiangZhi; }
        }


        /// <summary>
        /// 获取人群罹患率属性
        /// </summary>
        public decimal A_RenQunFaBingLv
        {
            get { return a_RenQunFaBingLv; }
        }

        /// <summary>
        /// 计算 各因素 危险指数【四、个人危险指数各因子的计算】
        /// </summary>
        private void GetYinSuWeiXianZhiShu()
        {
            // Trims the sex text, like Get_V_RenQueWeiXianZhiShu, so a padded "女" is still
            // recognised.
            if (result_Sex.Trim().Equals("女"))//性别：女
            {
                // Each answer picks an RR, and any text not listed falls back to 1. GetY then
                // turns the RR into 20·ln(RR): RR 1 gives 0 and 3.39 gives about 24.4.
                switch (result_LiangXingRuXianJiBing.Trim()) //有无良性乳腺疾病
                {
                    case "无":
                        a_Y_LiangXingRuXianJiBing = 1.000m;
                        break;
                    case "有":
                        a_Y_LiangXingRuXianJiBing = 3.39m;
                        break;
                    default:
                        a_Y_LiangXingRuXianJiBing = 1.0m;
                        break;
                }
                a_Y_LiangXingRuXianJiBing = GetY(a_Y_LiangXingRuXianJiBing);
                            
                // 2.36 becomes a score of about 17.2.
                switch (result_JingShenYaYi.Trim())
                {
                    case "无":
                        a_Y_JingShenYaYi = 1.000m;
                        break;
                    case "有":
                        a_Y_JingShenYaYi = 2.36m;
                        break;
                    default:
                        a_Y_JingShenYaYi = 1.0m;
                        break;
                }
                a_Y_JingShenYaYi = GetY(a_Y_JingShenYaYi);

                // Here "是" is the baseline and "否" the raised case; 1.95 becomes about 13.4.
                switch (result_ShiFouBuRu.Trim())
                {
                    case "是":
                        a_Y_ShiFouBuRu = 1.000m;
                        break;
                    case "否":
                        a_Y_ShiFouBuRu = 1.95m;
                        break;
                    default:
                        a_Y_ShiFouBuRu = 1;
                        break;
                }
                a_Y_ShiFouBuRu = GetY(a_Y_ShiFouBuRu);

                // Matched on the full phrase after Trim; 1.84 becomes about 12.2.
                switch (result_ZhongLiuJiaZuShi.Trim())
                {
                    case "无肿瘤家族史":
                        a_Y_ZhongLiuJiaZuShi = 1.000m;
                        break;
                    case "有肿瘤家族史":
                        a_Y_ZhongLiuJiaZuShi = 1.84m;
                        break;
                    default:
                        a_Y_ZhongLiuJiaZuShi = 1;
                        break;
                }
                a_Y_ZhongLiuJiaZuShi = GetY(a_Y_ZhongLiuJiaZuShi);

                // 1.65 becomes about 10.0.
                switch (result_YueJingZhouQi.Trim())
                {
                    case "月经周期规律":
                        a_Y_YueJingZhouQi = 1.000M;
                        break;
                    case "月经周期不规律":
                        a_Y_YueJingZhouQi = 1.65m;
                        break;
                    default:
                        a_Y_YueJingZhouQi = 1;
                        break;
                }
                a_Y_YueJingZhouQi = GetY(a_Y_YueJingZhouQi);

                // Matches the labels produced by the Result_ChuChaoAge setter; 1.31 becomes about
                // 5.4.
                switch (result_ChuChaoAge.Trim())
                {
                    case ">=14":
                        a_Y_ChuChaoAge = 1.000m;
                        break;
                    case "<14":
                        a_Y_ChuChaoAge = 1.31m;
                        break;
                    default:
                        a_Y_ChuChaoAge = 1;
                        break;
                }
                a_Y_ChuChaoAge = GetY(a_Y_ChuChaoAge);

                // 1.21 becomes about 3.8, 1.18 below about 3.3, and 1.15 after that about 2.8.
                switch (result_ChanCi.Trim())
                {
                    case ">=2":
                        a_Y_ChanCi = 1.000m;
                        break;
                    case "<2":
                        a_Y_ChanCi = 1.21m;
                        break;
                    default:
                        a_Y_ChanCi = 1;
                        break;
                }
                a_Y_ChanCi = GetY(a_Y_ChanCi);

                switch (result_ChuChanAge.Trim())
                {
                    case "<=29":
                        a_Y_ChuChanAge = 1.000m;
                        break;
                    case ">29":
                        a_Y_ChuChanAge = 1.18m;
                        break;
                    default:
                        a_Y_ChuChanAge = 1.0m;
                        break;
                }
                a_Y_ChuChanAge = GetY(a_Y_ChuChanAge);

                switch (result_ChuHunAge.Trim())
                {
                    case "<=28":
                        a_Y_ChuHunAge = 1.000m;
                        break;
                    case ">28":
                        a_Y_ChuHunAge = 1.15m;
                        break;
                    default:
                        a_Y_ChuHunAge = 1.0m;
                        break;
                }
                a_Y_ChuHunAge = GetY(a_Y_ChuHunAge);


                // If the weight or height is 0 or negative, GetBMI returns 0, which falls into the
                // <= 24 band.
                result_TZZS = GetBMI(result_TiZhong,result_ShenGao);
                
                // 21  体重指数 <=24: 1 ； >24 ：1.11
                if (result_TZZS <= 24)
                {
                    a_Y_TiZhongZhiShu = 1.000m;
                }
                else if (result_TZZS > 24)
                {
                    // Exactly 24 still counts as the lower band. The raised RR of 1.11 becomes a
                    // score of about 2.1.
                    a_Y_TiZhongZhiShu = 1.11m;
                }
                a_Y_TiZhongZhiShu = GetY(a_Y_TiZhongZhiShu);
            }
        }

        /// <summary>
        /// 计算个人 危险指数 【四、个人危险指数各因子的计算】
        /// </summary>
        private void GetYinSuWeiXianZhiShuSum()
        {
            // If sex is not "女", the total is not recomputed and keeps what it held: 0 on a new
            // instance, or the values from an earlier call.
            if (result_Sex.Trim().Equals("女"))//性别：女
            {
                // Every RR is at least 1, so each score is 0 or more. The sum ranges from 0 to
                // about 94.6 when all ten raised answers are chosen.
                a_YY_GeRenWeiXianZhiShu = a_Y_LiangXingRuXianJiBing + a_Y_TiZhongZhiShu + a_Y_JingShenYaYi + a_Y_ShiFouBuRu + a_Y_ZhongLiuJiaZuShi + a_Y_YueJingZhouQi + a_Y_ChuChaoAge + a_Y_ChanCi + a_Y_ChuChanAge + a_Y_ChuHunAge;
            }
        }

        /// <summary>
        /// 计算 人群 危险指数属性
        /// </summary>
        private void Get_V_RenQueWeiXianZhiShu()
        {
            // The population index is set for either sex: a man scores none of the factors, so his
            // X is 0 and his Z the lowest, 0.2, rather than a division by zero.
            a_V_RenQunWeiXianZhiShu=18.43m;
        }

        /// <summary>
        /// 计算 个人危险性系数【四、个人危险指数各因子的计算 第9步骤】 
        /// </summary>
        private void Get_Z_GeRenWeiXianXiShu()
        {
            // X compares the personal sum with 18.43; for example, a sum of 36.86 gives X = 2.
            a_X_GeRenWeiXianZhiShuBiLv = a_YY_GeRenWeiXianZhiShu / a_V_RenQunWeiXianZhiShu;
            // X is never negative here, so this branch is only taken when the sum is 0, and it
            // gives the fixed 0.2.
            if (a_X_GeRenWeiXianZhiShuBiLv <= 0)
            {
                a_Z_GeRenWeiXianXiShu = 0.2m;
            }
            else if (a_X_GeRenWeiXianZhiShuBiLv > 0 && a_X_GeRenWeiXianZhiShuBiLv <= 1)
            {
                // For 0 < X <= 1, Z = 0.2^(0.9·(1 − X)). X = 0.5 gives 0.2^0.45 ≈ 0.48, X = 1
                // gives exactly 1, and as X nears 0 the curve approaches 0.2^0.9 ≈ 0.23.
                double dd = Convert.ToDouble(0.9m * (1 - a_X_GeRenWeiXianZhiShuBiLv));
                a_Z_GeRenWeiXianXiShu =Convert.ToDecimal(Math.Pow(0.2,dd));
            }
            else if (a_X_GeRenWeiXianZhiShuBiLv > 1)
            {
                // For X > 1, Z = 1 / 0.2^(1.1·(1 − 1/X)). X = 2 gives 1 / 0.2^0.55 ≈ 2.42, and a
                // growing X pushes Z towards 1 / 0.2^1.1 ≈ 5.87.
                double dd = Convert.ToDouble(1.1m * (1 - 1 / a_X_GeRenWeiXianZhiShuBiLv));
                a_Z_GeRenWeiXianXiShu = 1 / Convert.ToDecimal(Math.Pow(0.2, dd));
            }
        }

        /// <summary>
        /// 计算 发病 危险性【第 11 步骤】
        /// </summary>
        private void Get_FaBingWeiXianXing()
        {
            // Multiplies the rate set through Result_RenQunFaBingLv by Z and the year count; for
            // example, rate 0.001, Z 2.42 and 10 years give 0.0242.
            a_FaBingWeiXian = result_RenQunFaBingLv * a_Z_GeRenWeiXianXiShu * result_FaBingWeiXianNianShu;
        }

        /// <summary>
        ///  计算 理性 危险系数【五、理性危险性的计算 第 12 步骤】
        /// </summary>
        private void Get_Z_LiXiangWeiXianXiShu()
        {
            // Only six scores are summed here; the four for LiangXingRuXianJiBing, TiZhongZhiShu,
            // JingShenYaYi and YueJingZhouQi are left out. Since the curve never decreases as X
            // grows, this coefficient is at most the personal one for the same answers.
            a_YY_LiXingWeiXianZhiShu = a_Y_ShiFouBuRu + a_Y_ZhongLiuJiaZuShi + a_Y_ChuChaoAge + a_Y_ChanCi + a_Y_ChuChanAge + a_Y_ChuHunAge;

            // Applies the same curve and branches as Get_Z_GeRenWeiXianXiShu to this smaller sum.
            a_X_LiXiangWeiXianZhiShuBiLv = a_YY_LiXingWeiXianZhiShu / a_V_RenQunWeiXianZhiShu;
            if (a_X_LiXiangWeiXianZhiShuBiLv <= 0)
            {
                a_Z_LiXiangWeiXianXiShu = 0.2m;
            }
            else if (a_X_LiXiangWeiXianZhiShuBiLv > 0 && a_X_LiXiangWeiXianZhiShuBiLv <= 1)
            {
                double dd = Convert.ToDouble(0.9m * (1 - a_X_LiXiangWeiXianZhiShuBiLv));
                a_Z_LiXiangWeiXianXiShu = Convert.ToDecimal(Math.Pow(0.2, dd));
            }
            else if (a_X_LiXiangWeiXianZhiShuBiLv > 1)
            {
                double dd = Convert.ToDouble(1.1m * (1 - 1 / a_X_LiXiangWeiXianZhiShuBiLv));
                a_Z_LiXiangWeiXianXiShu = 1 / Convert.ToDecimal(Math.Pow(0.2, dd));
            }
        }

        /// <summary>
        /// 计算 理性 危险性
        /// 第 14步 计算
        /// V=ZL * YA * n  【 n -----发病危险年数】
        /// </summary>
        private void Get_LiXiangWeiXianXing()
        {
            // Same form as the personal risk, but using the six-factor coefficient.
            a_LiXiangZhi = a_Z_LiXiangWeiXianXiShu * result_RenQunFaBingLv * result_FaBingWeiXianNianShu;
        }
        #endregion

        #region Y 函数 RR 转化为 Y 值【计算相对危险度】
        /// <summary>
        /// Y 相对危险度
        /// 按照 程式计算 RR 结果值
        ///  用于 计算 个人的各项 危险指数
        /// </summary>
        /// <param name="RR"></param>
        /// <returns></returns>
        private decimal GetY(decimal RR)
        {
            double Y = 0.0;
            // Math.Log with base Math.E is the natural logarithm, so Y = 20·ln(RR); RR 1.84 gives
            // about 12.2. Only the fixed RR constants above reach this method, all at least 1, so
            // Y is never negative.
            double y0 = Math.Log(Convert.ToDouble(RR), Math.E);
            Y = 20 * y0;

            return Convert.ToDecimal(Y);
        }

        #endregion

        /// <summary>
        /// 计算所有关于理性与个人相关的 结果集
        /// </summary>
        public void CalcuResult()
        {
            
            // The order matters. The factor scores feed the sum, V must be set before either
            // division, Z must exist before the personal risk, and the six-factor coefficient must
            // exist before A_LiXiangZhi. Running this again recomputes everything from the fields
            // as they currently stand.
            GetYinSuWeiXianZhiShu() ;  //个人 危险指数因子集 个体  【四、个人危险指数各因子的计算】
            GetYinSuWeiXianZhiShuSum();// 求个人的 所有影响因子危险指数之和【四、个人危险指数各因子的计算】


            Get_V_RenQueWeiXianZhiShu(); //  计算人群 危险指数 V=18.43

            Get_Z_GeRenWeiXianXiShu();//  个人 危险性系数 【五、理性危险性的计算 第 9步骤】

            Get_FaBingWeiXianXing();//  计算 发病 危险性【第 11 步骤】

            Get_Z_LiXiangWeiXianXiShu();// 计算 理性 危险系数【五、理性危险性的计算 第 12 步骤】

            Get_LiXiangWeiXianXing();//计算理性危险性【五、理性危险性的计算 第 14 步骤】
        }

        /// <summary>
        /// 计算 BMI
        /// </summary>
        public decimal GetBMI(decimal tiZhong, decimal shenGao)
        {
            // Same formula as QueXueXingXinXueGuanBing.GetBMI: weight divided by height squared,
            // or 0 when either input is 0 or negative.
            decimal bmi = 0.00m;
            if (shenGao > 0 && tiZhong > 0)
            {
                bmi = tiZhong / (shenGao * shenGao);
            }
            else
            {
                bmi = 0.0m;
            }
            return bmi;
        }
    }
}
