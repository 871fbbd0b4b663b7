/*
 * Turns a set of categorical and numeric inputs into a risk estimate and a second estimate based
 * on a single factor. The numeric setters sort raw values into the text labels that the private
 * switch tables expect. Each matched label becomes a relative-risk constant, and GetY rescales it
 * to 20·ln(RR). CalcuResult then sums these scores and divides the sum by a fixed
 * population-weighted score. It maps that ratio to an adjustment coefficient and multiplies the
 * coefficient by the supplied incidence rate and year count.
 */
using System;

namespace Expressions
{
    /// <summary>
    /// Inputs go in through setters and results come out through the A_ getters. Results stay in
    /// fields until the next CalcuResult call. Before the first call, every A_ getter returns zero,
    /// except A_RenQunFaBingLv, which returns whatever incidence was set.
    /// </summary>
    public class GaoXueYaBing
    {
        #region 字段变量

        string result_Sex;
        int result_Age;
        /// <summary>
        /// Every string input field must be set before CalcuResult. The private scoring methods
        /// call Trim on each one, and an unset field is null.
        /// </summary>
        string result_GXYJiaZuShi;
        decimal result_ShenGao;
        decimal result_TiZhong;
        decimal result_YaoWei;
        /// <summary>
        /// This is stored exactly as given. It only scores when the trimmed text equals one of the
        /// six labels in GetYinSuWeiXianZhiShu. Any other text, including an empty string, scores
        /// zero.
        /// </summary>
        string result_TZZS_YaoWei;
        string result_YinJiu;
        string result_TiLiHuoDong;
        string result_NaYan;
        string result_XueTang;
        string result_ZongDanGuChun;
        string result_GanYouSanZhi;

        //表1	低、高血压风险预测的宽人群
        decimal result_RenQunFaBingLv;              //本人所在人群发病率，通过年龄区间从【人群发病率SHEET】内【全人群】的数据中获取
        /// <summary>
        /// This whole number of years multiplies both final results. A value of 0 makes both
        /// A_FaBingWeiXian and A_LiXiangZhi zero.
        /// </summary>
        int result_FaBingWeiXianNianShu;            //发病危险年数

        //个人发病危险评估方法的数学模型
        decimal a_Y_GXYJiaZuShi;                    //GXY家族史与正常组分得出归一化的危险性指数
        decimal a_Y_TZZS_YaoWei;                    //yao围_TZZS与正常组分得出归一化的危险性指数
        decimal a_Y_YinJiu;                         //饮酒与正常组分得出归一化的危险性指数
        decimal a_Y_TiLiHuoDong;                    //体力活动与正常组分得出归一化的危险性指数
        decimal a_Y_NaYan;                          //钠盐与正常组分得出归一化的危险性指数
        decimal a_Y_XueTang;                        //血糖与正常组分得出归一化的危险性指数
        decimal a_Y_ZongDanGuChun;                  //总胆固醇与正常组分得出归一化的危险性指数
        decimal a_Y_GanYouSanZhi;                   //甘油三脂与正常组分得出归一化的危险性指数
        decimal a_YY_GeRenWeiXianZhiShu;             //个人危险性指数，将上面八个Y相加得出
        decimal a_YY_LiXingWeiXianZhiShu;            //立项危险值，取Y_GXYJiaZuShi

        /// <summary>
        /// This is recomputed on every CalcuResult from constants only. It depends on nothing but
        /// the sex input, and since every term is fixed and g alone is about 8.11, it never reaches
        /// zero as a divisor.
        /// </summary>
        decimal a_V_RenQunWeiXianZhiShu;             //人群危险性指数
        decimal a_X_GeRenWeiXianZhiShuBiLv;          //个人危险性指数与人群危险性指数之比
        decimal a_X_LiXiangWeiXianZhiShuBiLv;          //立项危险性指数与人群危险性指数之比

        /// <summary>
        /// This is 0.2 when the ratio is zero or negative. It rises to 1 at ratio 1 and grows
        /// toward 5^1.1 (about 5.87) as the ratio grows without bound.
        /// </summary>
        decimal a_Z_GeRenWeiXianXiShu;               //个人危险性调整系数
        decimal a_Z_LiXiangWeiXianXiShu;             //立项危险性调整系数

        decimal a_FaBingWeiXian;                    //发病危险性
        decimal a_LiXiangZhi;                       //立项值

        decimal a_RenQunFaBingLv;                   //人群发病率1

        #endregion

        #region 公有字段
        public string Result_GXYJiaZuShi
        {
            set { result_GXYJiaZuShi = value; }
        }

        public string Result_Sex
        {
            get { return result_Sex; }
            set { result_Sex = value; }
        }
        public int Result_Age
        {
            set { result_Age = value; }
        }
        public decimal Result_ShenGao
        {
            get { return result_ShenGao; }
            set { result_ShenGao = value; }
        }
        public decimal Result_TiZhong
        {
            get { return result_TiZhong; }
            set { result_TiZhong = value; }
        }
        public decimal Result_YaoWei1
        {
            get { return result_YaoWei; }
            set { result_YaoWei = value; }
        }

        public string Result_TZZS_YaoWei
        {
            set
            {
                result_TZZS_YaoWei = value;
            }
        }


        public string Result_YinJiu
        {
            set
            {
                result_YinJiu = value;
                // A numeric string is replaced by its band label; for example, "12" becomes
                // "11-19", and "10.5" becomes "5-10" because that band runs up to 11. Text that
                // does not parse throws inside the try and is kept as-is. A caller can therefore
                // pass a band label directly. A null string converts to 0 and becomes "<5".
                try
                {
                    if (Convert.ToDecimal(value) < 5)
                        result_YinJiu = "<5";
                    else if (Convert.ToDecimal(value) >= 5 && Convert.ToDecimal(value) < 11)
                        result_YinJiu = "5-10";
                    else if (Convert.ToDecimal(value) >= 11 && Convert.ToDecimal(value) < 20)
                        result_YinJiu = "11-19";
                    else if (Convert.ToDecimal(value) >= 20 && Convert.ToDecimal(value) < 40)
                        result_YinJiu = "20-39";
                    else if (Convert.ToDecimal(value) >= 40)
                        result_YinJiu = ">=40";
                }
                catch
                { }
            }
        }

        public string Result_TiLiHuoDong
        {
            set { result_TiLiHuoDong = value; }
        }


        public string Result_NaYan
        {
            set
            {
                result_NaYan = value;
                try
                {
                    // Only values strictly above 6 get the high label, so "6" becomes the normal
                    // label. Non-numeric text is kept unchanged because the exception is
                    // swallowed.
                    if (Convert.ToDecimal(value) > 6)
                        result_NaYan = ">6g/d";
                    else
                        result_NaYan = "正常";
                }
                catch
                { }
            }
        }

        public string Result_XueTang
        {
            set
            {
                result_XueTang = value;
                // There is no try block here. Text that does not parse as a decimal throws a
                // FormatException out of the setter, so labels cannot be passed in directly. For
                // example, 6.05 gives "5.5-6.0", and exactly 9.0 gives ">=9.0" despite the
                // "7.0-9.0" label.
                if (Convert.ToDecimal(value) < 5.5M)
                    result_XueTang = "<5.5mmol/L";
                else if (Convert.ToDecimal(value) >= 5.5M && Convert.ToDecimal(value) < 6.1M)
                    result_XueTang = "5.5-6.0";
                else if (Convert.ToDecimal(value) >= 6.1M && Convert.ToDecimal(value) < 7.0M)
                    result_XueTang = "6.1-6.9";
                else if (Convert.ToDecimal(value) >= 7.0M && Convert.ToDecimal(value) < 9.0M)
                    result_XueTang = "7.0-9.0";
                else if (Convert.ToDecimal(value) >= 9.0M)
                    result_XueTang = ">=9.0";
            }
        }

        public string Result_ZongDanGuChun
        {
            set
            {
                result_ZongDanGuChun = value;
                // The threshold is strict, so 5.2 itself gets the normal label. Non-numeric input
                // throws from the setter.
                if (Convert.ToDecimal(value) > 5.2M)
                    result_ZongDanGuChun = ">5.2mmol/L";
                else
                    result_ZongDanGuChun = "正常";
            }
        }

        public string Result_GanYouSanZhi
        {
            set
            {
                result_GanYouSanZhi = value;
                // Again the test is strictly greater, so 1.7 counts as normal. Unparseable text
                // throws to the caller.
                if (Convert.ToDecimal(value) > 1.7M)
                    result_GanYouSanZhi = ">1.7mmol/L";
                else
                    result_GanYouSanZhi = "正常";
            }
        }

        public decimal Result_RenQunFaBingLv
        {
            set
            {
                // Both fields are set so that the value used in the calculations can also be read
                // back through A_RenQunFaBingLv.
                this.result_RenQunFaBingLv = value;
                a_RenQunFaBingLv = value;
            }
        }

        public int Result_FaBingWeiXianNianShu
        {
            set { result_FaBingWeiXianNianShu = value; }
        }
        public decimal A_YY_GeRenWeiXianZhiShu
        {
            get { return a_YY_GeRenWeiXianZhiShu; }
        }
        public decimal A_V_RenQunWeiXianZhiShu
        {
            get { return a_V_RenQunWeiXianZhiShu; }
        }
        public decimal A_X_GeRenWeiXianZhiShuBiLv
        {
            get { return a_X_GeRenWeiXianZhiShuBiLv; }
        }
        public decimal A_Z_GeRenWeiXianXiShu
        {
            get { return a_Z_GeRenWeiXianXiShu; }
        }
        public decimal A_FaBingWeiXian
        {
            get { return a_FaBingWeiXian; }
        }
        public decimal A_LiXiangZhi
        {
            get { return a_LiXiangZhi; }
        }
        public decimal A_RenQunFaBingLv
        {
            get { return a_RenQunFaBingLv; }
        }
        #endregion

        #region 构造函数--实例化变量初始值，或传递变量实例化类
        public GaoXueYaBing()
        {
        }
        #endregion

        #region 私有方法

        private void GetYinSuWeiXianZhiShu()
        {
            //GXY家族史
            switch (result_GXYJiaZuShi.Trim())
            {
                case "无高血压家族史":
                    a_Y_GXYJiaZuShi = 1.000M;
                    break;
                case "父母或兄弟姐妹1人有":
                    a_Y_GXYJiaZuShi = 1.96M;
                    break;
                default:
                    a_Y_GXYJiaZuShi = 1M;
                    break;
            }
            // For example, the second label's RR 1.96 becomes 20·ln(1.96) ≈ 13.46.
            a_Y_GXYJiaZuShi = GetY(a_Y_GXYJiaZuShi);

            //腰围_体脂指数：此处绝对值与体重腰围图表对应与判断标准描述不同
            //分性别
            if (result_Sex.Trim().Equals("男"))
            {
                // Only a sex value that equals the first table's literal after trimming selects
                // these constants. Every other value, including empty text, uses the second table.
                switch (result_TZZS_YaoWei.Trim())
                {
                    case "正常人群":
                        a_Y_TZZS_YaoWei = 1.000M;
                        break;
                    case "单纯向心性肥胖":
                        a_Y_TZZS_YaoWei = 2.46M;
                        break;
                    case "单纯超重":
                        a_Y_TZZS_YaoWei = 2.00M;
                        break;
                    case "超重和向心性肥胖":
                        a_Y_TZZS_YaoWei = 3.57M;
                        break;
                    case "单纯全身性肥胖":
                        a_Y_TZZS_YaoWei = 2.90M;
                        break;
                    case "全身性伴向心性肥胖":
                        a_Y_TZZS_YaoWei = 6.42M;
                        break;
                    default:
                        a_Y_TZZS_YaoWei = 1M;
                        break;
                }
            }
            else
            {
                switch (result_TZZS_YaoWei.Trim())
                {
                    case "正常人群":
                        a_Y_TZZS_YaoWei = 1.000M;
                        break;
                    case "单纯向心性肥胖":
                        a_Y_TZZS_YaoWei = 3.04M;
                        break;
                    case "单纯超重":
                        a_Y_TZZS_YaoWei = 1.83M;
                        break;
                    case "超重和向心性肥胖":
                        a_Y_TZZS_YaoWei = 4.43M;
                        break;
                    case "单纯全身性肥胖":
                        a_Y_TZZS_YaoWei = 2.55M;
                        break;
                    case "全身性伴向心性肥胖":
                        a_Y_TZZS_YaoWei = 7.78M;
                        break;
                    default:
                        a_Y_TZZS_YaoWei = 1M;
                        break;
                }
            }
            a_Y_TZZS_YaoWei = GetY(a_Y_TZZS_YaoWei);


            //饮酒g/d
            switch (result_YinJiu.Trim())
            {
                // These labels must match exactly the strings produced by Result_YinJiu. The 0.98
                // band yields a negative score of about −0.40, which lowers the total.
                case "<5":
                    a_Y_YinJiu = 1.000M;
                    break;
                case "5-10":
                    a_Y_YinJiu = 0.98M;
                    break;
                case "11-19":
                    a_Y_YinJiu = 1.13M;
                    break;
                case "20-39":
                    a_Y_YinJiu = 1.37M;
                    break;
                case ">=40":
                    a_Y_YinJiu = 1.72M;
                    break;
                default:
                    a_Y_YinJiu = 1M;
                    break;
            }
            a_Y_YinJiu = GetY(a_Y_YinJiu);

            //身体活动status
            switch (result_TiLiHuoDong.Trim())
            {
                case "充足":
                    a_Y_TiLiHuoDong = 1.000M;
                    break;
                case "静坐生活方式":
                    a_Y_TiLiHuoDong = 2.31M;
                    break;
                case "体力活动不足":
                    a_Y_TiLiHuoDong = 1.80M;
                    break;
                default:
                    a_Y_TiLiHuoDong = 1M;
                    break;
            }
            a_Y_TiLiHuoDong = GetY(a_Y_TiLiHuoDong);


            //钠盐
            switch (result_NaYan.Trim())
            {
                // These labels match the two outputs of Result_NaYan. Raw unparsed text reaches
                // default and scores 0.
                case "正常":
                    a_Y_NaYan = 1.000M;
                    break;
                case ">6g/d":
                    a_Y_NaYan = 1.50M;
                    break;
                default:
                    a_Y_NaYan = 1M;
                    break;
            }
            a_Y_NaYan = GetY(a_Y_NaYan);


            //空腹血糖
            switch (result_XueTang.Trim())
            {
                // These labels match the outputs of Result_XueTang. The "7.0-9.0" entry covers
                // inputs from 7.0 up to but excluding 9.0.
                case "<5.5mmol/L":
                    a_Y_XueTang = 1.000M;
                    break;
                case "5.5-6.0":
                    a_Y_XueTang = 1.17M;
                    break;
                case "6.1-6.9":
                    a_Y_XueTang = 1.55M;
                    break;
                case "7.0-9.0":
                    a_Y_XueTang = 1.97M;
                    break;
                case ">=9.0":
                    a_Y_XueTang = 2.8M;
                    break;
                default:
                    a_Y_XueTang = 1M;
                    break;
            }
            a_Y_XueTang = GetY(a_Y_XueTang);

            //总胆固醇
            switch (result_ZongDanGuChun.Trim())
            {
                case "正常":
                    a_Y_ZongDanGuChun = 1.000M;
                    break;
                case ">5.2mmol/L":
                    a_Y_ZongDanGuChun = 2.82M;
                    break;
                default:
                    a_Y_ZongDanGuChun = 1M;
                    break;
            }
            a_Y_ZongDanGuChun = GetY(a_Y_ZongDanGuChun);

            //甘油三脂
            switch (result_GanYouSanZhi.Trim())
            {
                case "正常":
                    a_Y_GanYouSanZhi = 1.000M;
                    break;
                case ">1.7mmol/L":
                    a_Y_GanYouSanZhi = 2.27M;
                    break;
                default:
                    a_Y_GanYouSanZhi = 1M;
                    break;
            }
            a_Y_GanYouSanZhi = GetY(a_Y_GanYouSanZhi);
        }


        /// <summary>
        /// This must run after GetYinSuWeiXianZhiShu, or it adds the previous call's scores (or
        /// zeros).
        /// </summary>
        private void GetYinSuWeiXianZhiShuSum()
        {
            //个人危险性指数
            a_YY_GeRenWeiXianZhiShu = a_Y_GXYJiaZuShi + a_Y_TZZS_YaoWei + a_Y_YinJiu + a_Y_TiLiHuoDong + a_Y_NaYan + a_Y_XueTang + a_Y_ZongDanGuChun + a_Y_GanYouSanZhi;
        }

        private void Get_V_RenQueWeiXianZhiShu()
        {
            // Every term has the form count × GetY(RR) / total. GetY returns decimal, so the
            // arithmetic is decimal and no integer division truncates. For example, 27774 × 13.46
            // / 86456 ≈ 4.32.
            decimal a = 27774 * GetY(1.96M) / 86456;
            decimal b = 0.0M;
            // The baseline group (RR 1) adds 0 because GetY(1) is 0. The remaining groups give
            // roughly (−738 + 4460 + 11509 + 19928) / 51550 ≈ 0.68.
            decimal e = (3457 * GetY(1.000M) + 1827 * GetY(0.98M) + 1825 * GetY(1.13M) + 1828 * GetY(1.37M) + 1837 * GetY(1.72M)) / 51550;
            if (result_Sex.Trim().Equals("男"))
            {
                // This is the only term that depends on sex. It uses the same RR constants as the
                // male table in GetYinSuWeiXianZhiShu, weighted by group counts.
                b = (2838 * GetY(2.460M) + 5230 * GetY(2.000M) + 11087 * GetY(3.570M) + 161 * GetY(2.900M) + 4639 * GetY(6.420M)) / 65369;
            }
            else
            {
                b = (4124 * GetY(3.040M) + 7176 * GetY(1.830M) + 12757 * GetY(4.430M) + 301 * GetY(2.550M) + 7262 * GetY(7.780M)) / 75242;
            }

            decimal f = (2286 * GetY(2.310M) + 3618 * GetY(1.80M)) / 29520;
            // This term is the plain score of RR 1.5, about 8.11, with no count weighting.
            decimal g = GetY(1.500M);
            decimal i = 2877 * GetY(1.880M) / 49143;
            decimal m = 1757 * GetY(2.820M) / 47320;
            decimal n = 6603 * GetY(2.270M) / 49580;

            //人群危险性指数
            a_V_RenQunWeiXianZhiShu = a + b + e + f + g + i + m + n;
        }
        /// <summary>
        /// For example, a ratio of 0.5 gives an exponent of 0.45 and a coefficient of 0.2^0.45 ≈
        /// 0.48. A ratio of 2 gives an exponent of 0.55 and a coefficient of 1/0.2^0.55 ≈ 2.42. At
        /// a ratio of 1, both formulas give exactly 1.
        /// </summary>
        private void Get_Z_GeRenWeiXianXiShu()
        {
            //个人危险性指数与人群危险性指数之比
            a_X_GeRenWeiXianZhiShuBiLv = a_YY_GeRenWeiXianZhiShu / a_V_RenQunWeiXianZhiShu;

            //个人危险性调整系数
            if (a_X_GeRenWeiXianZhiShuBiLv <= 0.000M)
            {
                // A ratio at or below zero uses a flat 0.2. Just above zero, the formula gives
                // 0.2^0.9 ≈ 0.235.
                a_Z_GeRenWeiXianXiShu = 0.2M;
            }
            else if (a_X_GeRenWeiXianZhiShuBiLv > 0.000M && a_X_GeRenWeiXianZhiShuBiLv <= 1.000M)
            {
                // The result is computed in double because Math.Pow has no decimal overload, then
                // converted back to decimal.
                double power = Convert.ToDouble(0.9M * (1 - a_X_GeRenWeiXianZhiShuBiLv));
                a_Z_GeRenWeiXianXiShu = Convert.ToDecimal(Math.Pow(0.2, power));   //1~0.2 large～small
            }
            else if (a_X_GeRenWeiXianZhiShuBiLv > 1.000M)
            {
                double power = Convert.ToDouble(1.1M * (1 - 1 / a_X_GeRenWeiXianZhiShuBiLv));
                a_Z_GeRenWeiXianXiShu = 1 / Convert.ToDecimal(Math.Pow(0.2, power));   //1~5 small～large
            }
        }
        private void Get_FaBingWeiXianXing()
        {
            // For example, an incidence of 0.01, a coefficient of 2.42 and 10 years give 0.242.
            a_FaBingWeiXian = result_RenQunFaBingLv * a_Z_GeRenWeiXianXiShu * result_FaBingWeiXianNianShu;
        }

        private void Get_Z_LiXiangWeiXianXiShu()
        {
            // Only the first factor's score is used here. Input with RR 1 gives 0, so the ratio is
            // 0 and the coefficient falls to the 0.2 branch.
            a_YY_LiXingWeiXianZhiShu = a_Y_GXYJiaZuShi;

            //立项危险性指数与人群危险性指数之比
            a_X_LiXiangWeiXianZhiShuBiLv = a_YY_LiXingWeiXianZhiShu / a_V_RenQunWeiXianZhiShu;

            //立项危险性调整系数
            if (a_X_LiXiangWeiXianZhiShuBiLv <= 0.000M)
            {
                a_Z_LiXiangWeiXianXiShu = 0.2M;
            }
            else if (a_X_LiXiangWeiXianZhiShuBiLv > 0.000M && a_X_LiXiangWeiXianZhiShuBiLv <= 1.000M)
            {
                double power = Convert.ToDouble(0.9M * (1 - a_X_LiXiangWeiXianZhiShuBiLv));
                a_Z_LiXiangWeiXianXiShu = Convert.ToDecimal(Math.Pow(0.2, power));   //1~0.2 large～small
            }
            else if (a_X_LiXiangWeiXianZhiShuBiLv > 1.000M)
            {
                double power = Convert.ToDouble(1.1M * (1 - 1 / a_X_LiXiangWeiXianZhiShuBiLv));
                a_Z_LiXiangWeiXianXiShu = 1 / Convert.ToDecimal(Math.Pow(0.2, power));   //1~5 small～large
            }
        }
        private void Get_LiXiangWeiXianXing()
        {
            // This is the same product as Get_FaBingWeiXianXing, but it uses the coefficient from
            // Get_Z_LiXiangWeiXianXiShu.
            a_LiXiangZhi = a_Z_LiXiangWeiXianXiShu * result_RenQunFaBingLv * result_FaBingWeiXianNianShu;
        }


        /// <summary>
        /// Returns 20 times the natural log of RR. Every RR passed in this class is a positive
        /// constant, so the log stays finite.
        /// </summary>
        private decimal GetY(decimal RR)
        {
            double doule_R = 0;
            double doule_ln = Math.Log(Convert.ToDouble(RR), Math.E);
            doule_R = 20 * doule_ln;
            return Convert.ToDecimal(doule_R);
        }

        #endregion

        #region 公有方法

        /// <summary>
        /// The order matters. The scores must exist before they are summed, and V must be computed
        /// before either ratio divides by it. Both final products also read the incidence and year
        /// values, which must be set beforehand.
        /// </summary>
        public void CalcuResult()
        {
            GetYinSuWeiXianZhiShu();
            GetYinSuWeiXianZhiShuSum();
            Get_V_RenQueWeiXianZhiShu();
            Get_Z_GeRenWeiXianXiShu();
            Get_FaBingWeiXianXing();

            Get_Z_LiXiangWeiXianXiShu();
            Get_LiXiangWeiXianXing();
        }

        /// <summary>
        /// Returns weight divided by height squared, or 0 when either argument is zero or negative.
        /// For example, 70 and 1.75 give about 22.86. It reads and stores no fields.
        /// </summary>
        public decimal GetBMI(decimal tiZhong, decimal shenGao)
        {
            decimal result = 0.00M;
            if (shenGao > 0.0M && tiZhong > 0.0M)
            {
                result = tiZhong / (shenGao * shenGao);
            }
            else
                result = 0.0M;
            return result;
        }

        #endregion

    }
}
