/*
 * Computes a set of scores from inputs supplied through write-only Result_ properties. Some
 * numeric inputs are turned into fixed text labels as they are set. CalcuResult then maps each
 * input to a ratio, scores it with GetY, and sums the scores into an individual index. That index
 * is divided by a population index that depends only on result_Sex, and the quotient becomes a
 * coefficient through a piecewise power of 0.2. The coefficient times result_RenQunFaBingLv and
 * result_FaBingWeiXianNianShu gives A_FaBingWeiXian, and the same chain run on the a_Y_TNBJiaZuShi
 * score alone gives A_LiXiangZhi.
 */
using System;

namespace Expressions {
    public class TangNiaoBing {
        #region
        #region result_
        /// <summary>
        /// The string inputs are matched against fixed labels in GetYinSuWeiXianZhiShu, so any
        /// value that matches no label scores as the baseline ratio of 1.
        /// </summary>
        private string result_Sex;
        private int result_Age;
        private string result_TNBJiaZuShi;
        private decimal result_ShenGao;
        private decimal result_TiZhong;
        /// <summary>
        /// Never set from outside; GetYinSuWeiXianZhiShu fills it from GetBMI(result_TiZhong,
        /// result_ShenGao) on each run.
        /// </summary>
        private decimal result_TZZS;
        private decimal result_YaoWei;
        private string result_TiLiHuoDong;
        private string result_RouLeiShiWu;
        private string result_XinXianShuCai;
        private string result_YinJiu;
        private string result_XiYan;
        private string result_XueTang;
        private string result_GXYJiWangBingShi;
        private string result_ZongDanGuChun;
        private string result_GanYouSanZhi;
        private decimal result_RenQunFaBingLv;
        private int result_FaBingWeiXianNianShu;
        #endregion
        #region a_Y
        /// <summary>
        /// After GetYinSuWeiXianZhiShu each holds 20·ln(ratio) for one input. Every ratio used is
        /// at least 1, so no score is negative and a baseline input scores 0.
        /// </summary>
        private decimal a_Y_TNBJiaZuShi;
        private decimal a_Y_TZZS;
        private decimal a_Y_YaoWei;
        private decimal a_Y_TiLiHuoDong;
        private decimal a_Y_RouLeiShiWu;
        private decimal a_Y_XinXianShuCai;
        private decimal a_Y_YinJiu;
        private decimal a_Y_XiYan;
        private decimal a_Y_XueTang;
        private decimal a_Y_GXYJiWangBingShi;
        private decimal a_Y_ZongDanGuChun;
        private decimal a_Y_GanYouSanZhi;
        #endregion
        private decimal a_YY_GeRenWeiXianZhiShu;//个人危险指数和
        /// <summary>
        /// Holds only a_Y_TNBJiaZuShi, the single score the ideal path keeps.
        /// </summary>
        private decimal a_YY_LiXingWeiXianZhiShu;
        private decimal a_V_RenQunWeiXianZhiShu;//人群危险指数
        private decimal a_X_GeRenWeiXianZhiShuBiLv;//个人危险指数比率
        private decimal a_X_LiXiangWeiXianZhiShuBiLv;
        private decimal a_Z_GeRenWeiXianXiShu;//个人危险系数
        private decimal a_Z_LiXiangWeiXianXiShu;//理想危险系数
        private decimal a_FaBingWeiXian;//发病危险
        private decimal a_LiXiangZhi;//理想值
        private decimal a_RenQunFaBingLv;//人群发病率
        public TangNiaoBing() { }
        #endregion
        #region
        public string Result_Sex {
            set { result_Sex = value; }
        }
        public int Result_Age {
            set { result_Age = value; }
        }
        public string Result_TNBJiaZuShi {
            set { result_TNBJiaZuShi = value; }
        }
        public decimal Result_ShenGao {
            get { return result_ShenGao; }
            set { result_ShenGao = value; }
        }
        public decimal Result_TiZhong {
            get { return result_TiZhong; }
            set { result_TiZhong = value; }
        }
        public decimal Result_YaoWei1 {
            get { return result_YaoWei; }
            set { result_YaoWei = value; }
        }
        /// <summary>
        /// A value that parses as a decimal above 4 becomes the label "过量饮酒", the only value the
        /// scoring switch treats as non-baseline. Text, or a number of 4 or less, is stored as
        /// given, and a parse failure is swallowed. For example, "5" scores 1.5 and "3" scores 1.0.
        /// </summary>
        public string Result_YinJiu {
            set {
                result_YinJiu = value;
                try {
                    if (Convert.ToDecimal(value) > 4) {
                        result_YinJiu = "过量饮酒";
                    }
                } catch {
                }
            }
        }
        public string Result_TiLiHuoDong {
            set { result_TiLiHuoDong = value; }
        }
        /// <summary>
        /// Same pattern with a strict threshold of 200: "250" becomes "&gt;200g/d" and scores ratio
        /// 1.3, while "200" stays as given and scores 1.
        /// </summary>
        public string Result_RouLeiShiWu {
            set {
                result_RouLeiShiWu = value;
                try {
                    if (Convert.ToDecimal(result_RouLeiShiWu) > 200) {
                        result_RouLeiShiWu = ">200g/d";
                    }
                } catch {
                }
            }
        }
        public string Result_XinXianShuCai {
            set { result_XinXianShuCai = value; }
        }

        public string Result_XiYan {
            set { result_XiYan = value; }
        }
        /// <summary>
        /// The threshold is inclusive: "5.6" becomes "空腹血糖调节受损" and scores ratio 3.2, while "5.5"
        /// stays as given and scores 1.
        /// </summary>
        public string Result_XueTang {
            set {
                result_XueTang = value;
                try {
                    if (Convert.ToDecimal(value) >= (decimal)5.6) {
                        result_XueTang = "空腹血糖调节受损";
                    }
                } catch {
                }
            }
        }
        public string Result_GXYJiWangBingShi {
            set { result_GXYJiWangBingShi = value; }
        }
        /// <summary>
        /// No try/catch here, so non-numeric text throws FormatException from Convert.ToDecimal.
        /// Every numeric value ends as one of two labels; the comparison is strict, so "5.2"
        /// becomes "正常".
        /// </summary>
        public string Result_ZongDanGuChun {
            set {
                result_ZongDanGuChun = value;
                if (Convert.ToDecimal(value) > Convert.ToDecimal(5.2)) {
                    result_ZongDanGuChun = ">5.2mmol/L";
                } else {
                    result_ZongDanGuChun = "正常";
                }
            }
        }
        /// <summary>
        /// Also throws on non-numeric text. For example, "1.8" becomes "&gt;1.7mmol/L" and scores
        /// ratio 1.7, while "1.7" becomes "正常".
        /// </summary>
        public string Result_GanYouSanZhi {
            set {
                result_GanYouSanZhi = value;
                if (Convert.ToDecimal(value) > Convert.ToDecimal(1.7)) {
                    result_GanYouSanZhi = ">1.7mmol/L";
                } else {
                    result_GanYouSanZhi = "正常";
                }
            }
        }
        /// <summary>
        /// Writes both fields because Get_FaBingWeiXianXing reads a_RenQunFaBingLv while
        /// Get_LiXiangWeiXianXing reads result_RenQunFaBingLv; A_RenQunFaBingLv echoes the value
        /// back.
        /// </summary>
        public decimal Result_RenQunFaBingLv {
            set {
                result_RenQunFaBingLv = value;
                a_RenQunFaBingLv = value;
            }
        }
        public int Result_FaBingWeiXianNianShu {
            set { result_FaBingWeiXianNianShu = value; }
        }
        /// <summary>
        /// These getters return 0 until CalcuResult runs, because their fields are only assigned
        /// inside it.
        /// </summary>
        public decimal A_YY_GeRenWeiXianZhiShu { get { return a_YY_GeRenWeiXianZhiShu; } }
        public decimal A_V_RenQunWeiXianZhiShu { get { return a_V_RenQunWeiXianZhiShu; } }
        public decimal A_X_GeRenWeiXianZhiShuBiLv { get { return a_X_GeRenWeiXianZhiShuBiLv; } }
        public decimal A_Z_GeRenWeiXianXiShu { get { return a_Z_GeRenWeiXianXiShu; } }
        public decimal A_FaBingWeiXian { get { return a_FaBingWeiXian; } }
        public decimal A_LiXiangZhi { get { return a_LiXiangZhi; } }
        public decimal A_RenQunFaBingLv { get { return a_RenQunFaBingLv; } }
        #endregion
        /// <summary>
        /// Maps every input to a ratio and replaces it with GetY of that ratio. It calls Trim on
        /// every string input except the alcohol and meat values when they were replaced by labels,
        /// so each string property must be set to a non-null value first or a
        /// NullReferenceException follows.
        /// </summary>
        private void GetYinSuWeiXianZhiShu() {
            switch (result_TNBJiaZuShi.Trim()) {
                case "父母或兄弟姐妹1人有":
                    a_Y_TNBJiaZuShi = (decimal)1.4; break;
                case "父母双方都有糖尿病史":
                    a_Y_TNBJiaZuShi = (decimal)3.8; break;
                default:
                    a_Y_TNBJiaZuShi = (decimal)1.0; break;
            }
            a_Y_TNBJiaZuShi = GetY(a_Y_TNBJiaZuShi);

                        // Example: GetBMI(70, 1.75) is about 22.86, below 24, so the ratio is 1.0
                        // and the score is 0. With 80 instead of 70 it is about 26.12, giving
                        // ratio 1.6 and 20·ln 1.6 ≈ 9.40.
                        result_TZZS=GetBMI(result_TiZhong,result_ShenGao);
            if ((result_TZZS >= 24) & (result_TZZS < 28)) {
                a_Y_TZZS = new decimal(1.6); ;
            } else if (result_TZZS >= 28) {
                a_Y_TZZS = (decimal)3.5;
            } else {
                a_Y_TZZS = (decimal)1.000;
            }
            a_Y_TZZS = GetY(a_Y_TZZS);


            // Any result_Sex other than "男" after trimming takes the 80 threshold instead of 85.
            if (result_Sex.Trim().Equals("男")) {
                if (result_YaoWei >= 85) {
                    a_Y_YaoWei = (decimal)2.1;
                } else {
                    a_Y_YaoWei = (decimal)1.00;
                }
            } else {
                if (result_YaoWei >= 80) {
                    a_Y_YaoWei = (decimal)2.1;
                } else {
                    a_Y_YaoWei = (decimal)1.00;
                }
            }
            a_Y_YaoWei = GetY(a_Y_YaoWei);
            // "充足" and any unlisted value both give the baseline ratio 1.
            switch (result_TiLiHuoDong.Trim()) {
                case "充足":
                    a_Y_TiLiHuoDong = (decimal)1.000; break;
                case "静坐生活方式":
                    a_Y_TiLiHuoDong = (decimal)2.6; break;
                case "体力活动不足":
                    a_Y_TiLiHuoDong = (decimal)1.4; break;
                default:
                    a_Y_TiLiHuoDong = (decimal)1; break;
            }
            a_Y_TiLiHuoDong = GetY(a_Y_TiLiHuoDong);
            switch (result_RouLeiShiWu.Trim()) {
                case ">200g/d":
                    a_Y_RouLeiShiWu = (decimal)1.3; break;
                default:
                    a_Y_RouLeiShiWu = (decimal)1; break;
            }
            a_Y_RouLeiShiWu = GetY(a_Y_RouLeiShiWu);
            switch (result_XinXianShuCai.Trim()) {
                case "蔬菜水果少":
                    a_Y_XinXianShuCai = (decimal)1.2; break;
                default:
                    a_Y_XinXianShuCai = (decimal)1; break;
            }
            a_Y_XinXianShuCai = GetY(a_Y_XinXianShuCai);
            switch (result_YinJiu.Trim()) {
                case "过量饮酒":
                    a_Y_YinJiu = (decimal)1.5; break;
                default:
                    a_Y_YinJiu = (decimal)1; break;
            }
            a_Y_YinJiu = GetY(a_Y_YinJiu);
            switch (result_XiYan.Trim()) {
                case "吸烟":
                    a_Y_XiYan = (decimal)1.2; break;
                default:
                    a_Y_XiYan = (decimal)1; break;
            }

            a_Y_XiYan = GetY(a_Y_XiYan);
            switch (result_XueTang.Trim()) {
                case "空腹血糖调节受损":
                    a_Y_XueTang = (decimal)3.2; break;
                default:
                    a_Y_XueTang = (decimal)1; break;
            }
            a_Y_XueTang = GetY(a_Y_XueTang);
            switch (result_GXYJiWangBingShi.Trim()) {
                case "有高血压病史":
                    a_Y_GXYJiWangBingShi = new decimal(1.6); break;
                default:
                    a_Y_GXYJiWangBingShi = (decimal)1.0; break;
            }
            a_Y_GXYJiWangBingShi = GetY(a_Y_GXYJiWangBingShi);
            switch (result_ZongDanGuChun.Trim()) {
                case "正常":
                    a_Y_ZongDanGuChun = (decimal)1.000; break;
                case ">5.2mmol/L":
                    a_Y_ZongDanGuChun = (decimal)1.4; break;
                default:
                    a_Y_ZongDanGuChun = (decimal)1.0; break;
            }
            a_Y_ZongDanGuChun = GetY(a_Y_ZongDanGuChun);
            switch (result_GanYouSanZhi.Trim()) {
                case "正常":
                    a_Y_GanYouSanZhi = (decimal)1.000; break;
                case ">1.7mmol/L":
                    a_Y_GanYouSanZhi = (decimal)1.7; break;
                default:
                    a_Y_GanYouSanZhi = (decimal)1.0; break;
            }
            a_Y_GanYouSanZhi = GetY(a_Y_GanYouSanZhi);
        }
        /// <summary>
        /// Adds all twelve scores; if every input is at baseline the sum is 0.
        /// </summary>
        private void GetYinSuWeiXianZhiShuSum() {
            a_YY_GeRenWeiXianZhiShu = a_Y_TNBJiaZuShi + a_Y_TZZS + a_Y_YaoWei +
                           a_Y_TiLiHuoDong + a_Y_RouLeiShiWu + a_Y_XinXianShuCai +
                           a_Y_YinJiu + a_Y_XiYan + a_Y_XueTang +
                           a_Y_GXYJiWangBingShi + a_Y_ZongDanGuChun + a_Y_GanYouSanZhi;
        }
        /// <summary>
        /// Depends only on constants and result_Sex. Each term pairs a fixed weight with GetY of
        /// the same non-baseline ratios used in GetYinSuWeiXianZhiShu. For example, TX uses 1.4 and
        /// 3.8: 0.082·6.73 + 0.010·26.70 ≈ 0.82. Every term is positive, so the later division by
        /// this index never divides by zero.
        /// </summary>
        private void Get_V_RenQueWeiXianZhiShu() {//计算人群危险指数
            //TX=0.082*Y1+0.010*Y2
            decimal TX = (decimal)0.082 * GetY((decimal)1.4) + (decimal)0.010 * GetY((decimal)3.8);
            decimal TY = 0.0m;
            //TZ=(37135*Y1+12637*Y2)/140022
            decimal TZ = (37135 * GetY((decimal)1.6) + 12637 * GetY((decimal)3.5)) / 140022;
            // The only term that changes with result_Sex; both branches score the same ratio 2.1
            // with different fractions.
            if (result_Sex.Trim().Equals("男")) {
                TY = 11636 * GetY((decimal)2.1) / 64807;
            } else {
                TY = 15269 * GetY((decimal)2.1) / 75215;
            }
            //TU=(2286*Y1+3618*Y2)/29520
            decimal TU = (2286 * GetY((decimal)2.6) + 3618 * GetY((decimal)1.4)) / 29520;
            decimal TI = (decimal)0.023 * GetY((decimal)1.3);
            decimal TO = (decimal)0.026 * GetY((decimal)1.2);
            decimal TP = (5120 * GetY((decimal)1.5)) / 143165;
            decimal TA = (37487 * GetY((decimal)1.2)) / 135691;
            decimal TS = (627 * GetY((decimal)3.2)) / 35021;
            decimal TD = (decimal)0.025 * GetY((decimal)1.6);
            decimal TF = (1757 * GetY((decimal)1.4)) / 47320;
            decimal TG = (6603 * GetY((decimal)1.7)) / 49580;
            a_V_RenQunWeiXianZhiShu = TX + TZ + TY + TU + TI + TO + TP + TA + TS + TD + TF + TG;
        }
        private void Get_Z_GeRenWeiXianXiShu() {
            // X is the individual sum over the population index. X = 0.5 gives 0.2^0.45 ≈ 0.485, X
            // = 1 gives 1, and X = 2 gives 1/0.2^0.55 ≈ 2.42. X ≤ 0 only happens when every score
            // is 0, which yields 0.2.
            a_X_GeRenWeiXianZhiShuBiLv = a_YY_GeRenWeiXianZhiShu / a_V_RenQunWeiXianZhiShu;//X=YY/V
            if (a_X_GeRenWeiXianZhiShuBiLv <= 0) {
                a_Z_GeRenWeiXianXiShu = new decimal(0.2);
            } else if (a_X_GeRenWeiXianZhiShuBiLv > 0 && a_X_GeRenWeiXianZhiShuBiLv <= 1) {
                double Z1 = Convert.ToDouble(new decimal(0.9) * ((decimal)1 - a_X_GeRenWeiXianZhiShuBiLv));//Z=0.2的0.9*(1-X)次方
                a_Z_GeRenWeiXianXiShu = Convert.ToDecimal(Math.Pow(0.2, Z1));
            } else if (a_X_GeRenWeiXianZhiShuBiLv > 1) {
                double Z2 = Convert.ToDouble(new decimal(1.1) * ((decimal)1 - 1 / a_X_GeRenWeiXianZhiShuBiLv));
                a_Z_GeRenWeiXianXiShu = (decimal)1 / Convert.ToDecimal(Math.Pow(0.2, Z2));
            }
        }
        private void Get_FaBingWeiXianXing() {
            // Example: a_RenQunFaBingLv 0.01, coefficient 2.42 and 10 years give 0.242.
            a_FaBingWeiXian = a_RenQunFaBingLv * a_Z_GeRenWeiXianXiShu * result_FaBingWeiXianNianShu;
        }
        private void Get_Z_LiXiangWeiXianXiShu() {
            // Every score except a_Y_TNBJiaZuShi is treated as baseline 0 here. The coefficient
            // then follows the same piecewise rule as Get_Z_GeRenWeiXianXiShu.
            a_YY_LiXingWeiXianZhiShu = a_Y_TNBJiaZuShi;
            a_X_LiXiangWeiXianZhiShuBiLv = a_YY_LiXingWeiXianZhiShu / a_V_RenQunWeiXianZhiShu;//X=YY/V
            if (a_X_LiXiangWeiXianZhiShuBiLv <= 0) {
                a_Z_LiXiangWeiXianXiShu = new decimal(0.2);
            } else if (a_X_LiXiangWeiXianZhiShuBiLv > 0 && a_X_LiXiangWeiXianZhiShuBiLv <= 1) {
                double Z1 = Convert.ToDouble(new decimal(0.9) * ((decimal)1 - a_X_LiXiangWeiXianZhiShuBiLv));//Z=0.2的0.9*(1-X)次方
                a_Z_LiXiangWeiXianXiShu = Convert.ToDecimal(Math.Pow(0.2, Z1));
            } else if (a_X_LiXiangWeiXianZhiShuBiLv > 1) {
                double Z2 = Convert.ToDouble(new decimal(1.1) * ((decimal)1 - 1 / a_X_LiXiangWeiXianZhiShuBiLv));
                a_Z_LiXiangWeiXianXiShu = (decimal)1 / Convert.ToDecimal(Math.Pow(0.2, Z2));
            }
        }
        private void Get_LiXiangWeiXianXing() {
            // result_RenQunFaBingLv equals a_RenQunFaBingLv because its setter writes both.
            a_LiXiangZhi = a_Z_LiXiangWeiXianXiShu * result_RenQunFaBingLv * result_FaBingWeiXianNianShu;
        }
        /// <summary>
        /// Returns 20·ln(RR), computed in double and converted back. RR must be positive, since ln
        /// 0 is −Infinity and Convert.ToDecimal would throw; every caller passes a ratio of at
        /// least 1. For example, 1.4 gives 6.73 and 1 gives 0.
        /// </summary>
        private decimal GetY(decimal RR) {
            double a = 0.0;
            double b = Math.Log(Convert.ToDouble(RR));
            a = 20 * b;
            return Convert.ToDecimal(a);
        }
        /// <summary>
        /// The order matters. The sum needs the a_Y scores, the coefficient needs that sum and the
        /// population index, and the result needs the coefficient. The ideal pair needs
        /// a_Y_TNBJiaZuShi and the population index. Each call recomputes every derived field from
        /// the current inputs.
        /// </summary>
        public void CalcuResult() {
            GetYinSuWeiXianZhiShu();
            GetYinSuWeiXianZhiShuSum();
            Get_V_RenQueWeiXianZhiShu();
            Get_Z_GeRenWeiXianXiShu();
            Get_FaBingWeiXianXing();

            Get_Z_LiXiangWeiXianXiShu();
            Get_LiXiangWeiXianXing();
        }
        /// <summary>
        /// Divides tiZhong by shenGao squared in whatever units are passed. It returns 0 when
        /// either value is not positive, which falls in the below-24 baseline branch of the caller.
        /// </summary>
        public decimal GetBMI(decimal tiZhong,decimal shenGao) {
            decimal result=0.00m;
            if(shenGao>0&&tiZhong>0) {
                result= tiZhong / (shenGao * shenGao);
            }
            else {
                result = 0;
            }

            return result;
        }
    }
}
