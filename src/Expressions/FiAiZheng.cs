/*
 * Estimates a person's risk from answers about smoking, body mass, diet, kitchen fumes, mood,
 * exercise, respiratory history and family tumour history. The caller sets the inputs through the
 * write-only properties, then calls CalcuResult, then reads the A_ getters. CalcuResult looks up a
 * relative-risk table value for each factor (separate tables for "男" and for everyone else), turns
 * each into 20·ln(RR) with GetY, sums them and divides by a fixed population index. The ratio
 * becomes a coefficient through powers of 0.2, and that coefficient times Result_RenQunFaBingLv
 * times Result_FaBingWeiXianNianShu gives the risk. A second, "ideal" chain runs the same mapping
 * over a smaller sum. The respiratory-history setters share one counter that the calculation
 * reads.
 */
using System;

namespace Expressions
{
    /// <summary>
    /// One instance holds one person's answers. ill_Count_HuXiXiTongJiWangShi only grows: setters
    /// add to it and nothing in the class lowers it. Reusing an instance for another person
    /// therefore carries earlier respiratory answers into the new result.
    /// </summary>
    public class FiAiZheng
    {
        #region private FieldMemmbers
        /// <summary>
        /// Compared after Trim against "男". Any other text selects the second set of tables. It
        /// must be set before CalcuResult, because a null makes Trim throw.
        /// </summary>
        private String result_Sex;      //性别
        private int result_Age;       //年龄
        private String result_XiYan;     //吸烟
        private decimal result_ShenGao;    //身高
        private decimal result_TiZhong;  //体重
        /// <summary>
        /// No setter fills this. GetYinSuWeiXianZhiShu writes it from GetBMI(result_TiZhong,
        /// result_ShenGao) before choosing a body-mass band.
        /// </summary>
        private decimal result_TZZS;     //体重指数
        private String result_XinXianShuCai_10;  //新鲜蔬菜
        private String result_ChuFangYouYan_10;  //厨房油烟
        private String result_SuanWeiShiPin;    //酸味食品
        private String result_JingShenYaYi;      //精神压抑
        private String result_TiYuDuanLian;      //体育锻炼
        private String result_HuXiXiTongJiWangShi_XC;    //呼吸系统既往史(潮感)
        private String result_HuXiXiTongJiWangShi_FY;    //呼吸系统既往史(肺炎)
        private String result_HuXiXiTongJiWangShi_FJH;   //呼吸系统既往史(肺结核)
        private String result_HuXiXiTongJiWangShi_MXZSXFQZ;  //呼吸系统既往史(慢性阻塞性肺气肿)
        private String result_HuXiXiTongJiWangShi_MXZQGY;    //呼吸系统既往史(慢性支气管炎)
        /// <summary>
        /// Written only during CalcuResult, as "有" or "无", from ill_Count_HuXiXiTongJiWangShi. The
        /// five detailed fields above are stored but never read in the calculation.
        /// </summary>
        private String result_HuXiXiTongJiWangShi;       //呼吸系统既往史
        private String result_ZhongLiuJiaZuShi;      //肿瘤家族史
        /// <summary>
        /// Used as a multiplier in both Get_FaBingWeiXianXing and Get_LiXiangWeiXianXing. If it is
        /// left at 0, both results come out 0.
        /// </summary>
        private decimal result_RenQunFaBingLv;   //人群发病率
        private int result_FaBingWeiXianNianShu;   //发病危险年数
        /// <summary>
        /// （Y）体重指数
        /// </summary>
        private decimal a_Y_TiZhongZhiShu;
        /// <summary>
        /// （Y）每日吸烟数
        /// </summary>
        private decimal a_Y_MeiRiXiYanShu;
        /// <summary>
        /// （Y）新鲜蔬菜食用
        /// </summary>
        private decimal a_Y_XinXianShuCai_10;
        /// <summary>
        /// （Y）厨房油烟
        /// </summary>
        private decimal a_Y_ChuFangYouYan_10;
        /// <summary>
        /// （Y）酸味食品
        /// </summary>
        private decimal a_Y_SuanWeiShiPin;
        /// <summary>
        /// （Y）精神压抑
        /// </summary>
        private decimal a_Y_JingShenYaYi;
        /// <summary>
        /// （Y）体育锻炼
        /// </summary>
        private decimal a_Y_TiYuDuanLian;
        /// <summary>
        /// （Y）呼吸系统既往史
        /// </summary>
        private decimal a_Y_HuXiXiTongJiWangShi;
        /// <summary>
        /// （Y）肿瘤家族史
        /// </summary>
        private decimal a_Y_ZhongLiuJiaZuShi;
        /// <summary>
        /// （YY）个人危险指数
        /// </summary>
        private decimal a_YY_GeRenWeiXianZhiShu;
        /// <summary>
        /// （YY）理想危险指数
        /// </summary>
        private decimal a_YY_LiXingWeiXianZhiShu;
        /// <summary>
        /// （V）人群危险指数
        /// </summary>
        private decimal a_V_RenQunWeiXianZhiShu;
        /// <summary>
        /// （X）个人危险指数比例
        /// </summary>
        private decimal a_X_GeRenWeiXianZhiShuBiLv;
        /// <summary>
        /// （X）理想危险指数比例
        /// </summary>
        private decimal a_X_LiXiangWeiXianZhiShuBiLv;
        /// <summary>
        /// （Z）个人危险系数
        /// </summary>
        private decimal a_Z_GeRenWeiXianXiShu;
        /// <summary>
        /// （Z）理想危险系数
        /// </summary>
        private decimal a_Z_LiXiangWeiXianXiShu;
        /// <summary>
        /// 发病危险性
        /// </summary>
        private decimal a_FaBingWeiXian;
        /// <summary>
        /// 理想
        /// </summary>
        private decimal a_LiXiangZhi;
        /// <summary>
        /// 当前目标人群的期望发病率
        /// </summary>
        private decimal a_RenQunFaBingLv;

        #endregion
        #region Properties

        /// <summary>
        /// 性别
        /// </summary>
        public String Result_Sex
        {
            set { result_Sex = value; }
        }
        /// <summary>
        /// 年龄
        /// </summary>
        public int Result_Age
        {
            set { result_Age = value; }
        }

        /// <summary>
        /// 身高
        /// </summary>
        public decimal Result_ShenGao
        {
            // Readable back, unlike most inputs. GetBMI divides by its square, so the BMI band
            // thresholds only make sense for a unit that gives values around 20–25.
            get { return result_ShenGao; }
            set { result_ShenGao = value; }
        }

        /// <summary>
        ///  体重
        /// </summary>
        public decimal Result_TiZhong
        {
            get { return result_TiZhong; }
            set { result_TiZhong = value; }
        }

        /// <summary>
        ///  吸烟
        /// </summary>
        public String Result_XiYan
        {
            // Turns a numeric count into a band label that the smoking switch can match. For
            // example, "9.5" is above 9 and at most 19, so it becomes "10-19". "0" and negative
            // numbers become "0".
            set
            {
                result_XiYan = value;
                // Non-numeric text makes Convert.ToDecimal throw. The empty catch keeps the raw
                // text, which then matches no case and gets RR 1, that is Y 0.
                try
                {
                    if (Convert.ToDecimal(value) <= 0)
                    {
                        result_XiYan = "0";
                    }
                    else if (Convert.ToDecimal(value) > 0 && Convert.ToDecimal(value) <= 9)
                    {
                        result_XiYan = "1-9";
                    }
                    else if (Convert.ToDecimal(value) > 9 && Convert.ToDecimal(value) <= 19)
                    {
                        result_XiYan = "10-19";
                    }
                    else if (Convert.ToDecimal(value) > 19 && Convert.ToDecimal(value) <= 39)
                    {
                        result_XiYan = "20-39";
                    }
                    else if (Convert.ToDecimal(value) > 39)
                    {
                        result_XiYan = ">39";
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///  新鲜蔬菜
        /// </summary>
        public String Result_XinXianShuCai_10
        {
            // Same banding idea as smoking. For example, "20.5" is at least 16 and below 21, so it
            // becomes "16-20". A negative number matches no branch and keeps its raw text, which
            // falls to the default RR of 1.
            set
            {
                result_XinXianShuCai_10 = value;
                try
                {
                    if (Convert.ToDecimal(value) > 30)
                    {
                        result_XinXianShuCai_10 = ">30";
                    }
                    else if (Convert.ToDecimal(value) >= 21 && Convert.ToDecimal(value) <= 30)
                    {
                        result_XinXianShuCai_10 = "21-30";
                    }
                    else if (Convert.ToDecimal(value) >= 16 && Convert.ToDecimal(value) < 21)
                    {
                        result_XinXianShuCai_10 = "16-20";
                    }
                    else if (Convert.ToDecimal(value) >= 0 && Convert.ToDecimal(value) < 16)
                    {
                        result_XinXianShuCai_10 = "0-15";
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///  厨房油烟
        /// </summary>
        public String Result_ChuFangYouYan_10
        {
            // Read by the smoking/diet tables only in the non-"男" branch, and by
            // Get_Z_LiXiangWeiXianXiShu for everyone. Expected values are "无烟", "少许" and "较多".
            set { result_ChuFangYouYan_10 = value; }
        }

        /// <summary>
        ///  酸味食品
        /// </summary>
        public String Result_SuanWeiShiPin
        {
            // Read only in the "男" branch. In the other branch a_Y_SuanWeiShiPin is not assigned.
            set { result_SuanWeiShiPin = value; }
        }

        /// <summary>
        ///  精神压抑
        /// </summary>
        public String Result_JingShenYaYi
        {
            set { result_JingShenYaYi = value; }
        }
        /// <summary>
        /// 体育锻炼
        /// </summary>
        public String Result_TiYuDuanLian
        {
            set { result_TiYuDuanLian = value; }
        }
        /// <summary>
        /// 慢性支气管炎
        /// </summary>
        public String Result_HuXiXiTongJiWangShi_MXZQGY
        {
            // Each assignment whose trimmed value is "有" adds one to the shared counter. Setting
            // the same property twice to "有" counts twice. A null value makes Trim throw.
            set
            {
                result_HuXiXiTongJiWangShi_MXZQGY = value;
                // The exact trimmed text "有" counts. Any other text is stored but adds nothing.
                if (value.Trim().Equals("有"))
                {
                    ill_Count_HuXiXiTongJiWangShi++;
                }
            }
        }
        /// <summary>
        /// 慢性阻塞性肺气肿
        /// </summary>
        public String Result_HuXiXiTongJiWangShi_MXZSXFQZ
        {
            set
            {
                result_HuXiXiTongJiWangShi_MXZSXFQZ = value;
                if (value.Trim().Equals("有"))
                {
                    ill_Count_HuXiXiTongJiWangShi++;
                }
            }
        }
        /// <summary>
        /// 肺结核
        /// </summary>
        public String Result_HuXiXiTongJiWangShi_FJH
        {
            set
            {
                result_HuXiXiTongJiWangShi_FJH = value;
                if (value.Trim().Equals("有"))
                {
                    ill_Count_HuXiXiTongJiWangShi++;
                }
            }
        }
        /// <summary>
        /// 呼吸系统既往史_肺炎
        /// </summary>
        public String Result_HuXiXiTongJiWangShi_FY
        {
            set
            {
                result_HuXiXiTongJiWangShi_FY = value;
                if (value.Trim().Equals("有"))
                {
                    ill_Count_HuXiXiTongJiWangShi++;
                }
            }
        }
        /// <summary>
        /// 呼吸系统既往史_潮感
        /// </summary>
        public String Result_HuXiXiTongJiWangShi_XC
        {
            set
            {
                result_HuXiXiTongJiWangShi_XC = value;
                if (value.Trim().Equals("有"))
                {
                    ill_Count_HuXiXiTongJiWangShi++;
                }
            }
        }
        /// <summary>
        /// 肿瘤家族史
        /// </summary>
        public String Result_ZhongLiuJiaZuShi
        {
            set { result_ZhongLiuJiaZuShi = value; }
        }
        /// <summary>
        /// 人群发病率
        /// </summary>
        public decimal Result_RenQunFaBingLv
        {
            // Stored in two fields: result_RenQunFaBingLv feeds both risk products, and
            // a_RenQunFaBingLv is what A_RenQunFaBingLv returns unchanged.
            set
            {
                result_RenQunFaBingLv = value;
                a_RenQunFaBingLv = value;
            }
        }
        /// <summary>
        /// 发病危险年数
        /// </summary>
        public int Result_FaBingWeiXianNianShu
        {
            set { result_FaBingWeiXianNianShu = value; }
        }
        /// <summary>
        ///（YY）个人危险指数
        /// </summary>
        public decimal A_YY_GeRenWeiXianZhiShu
        {
            // Like the other A_ getters, this stays 0 until CalcuResult has run. It holds the sum
            // of the eight Y values for the person's sex.
            get { return a_YY_GeRenWeiXianZhiShu; }
        }
        /// <summary>
        /// （V）人群危险指数
        /// </summary>
        public decimal A_V_RenQunWeiXianZhiShu
        {
            get { return a_V_RenQunWeiXianZhiShu; }
        }
        /// <summary>
        /// （X）个人危险指数比例
        /// </summary>
        public decimal A_X_GeRenWeiXianZhiShuBiLv
        {
            get { return a_X_GeRenWeiXianZhiShuBiLv; }
        }
        /// <summary>
        /// （Z）个人危险系数
        /// </summary>
        public decimal A_Z_GeRenWeiXianXiShu
        {
            get { return a_Z_GeRenWeiXianXiShu; }
        }
        /// <summary>
        /// 发病危险性
        /// </summary>
        public decimal A_FaBingWeiXian
        {
            get { return a_FaBingWeiXian; }
        }
        /// <summary>
        /// 理想值
        /// </summary>
        public decimal A_LiXiangZhi
        {
            get { return a_LiXiangZhi; }
        }
        /// <summary>
        /// 当前目标人群的期望发病率
        /// </summary>
        public decimal A_RenQunFaBingLv
        {
            get { return a_RenQunFaBingLv; }
        }
        #endregion
        /// <summary>
        /// Number of "有" answers given to the five respiratory-history setters. Only whether it is
        /// above 0 matters: any positive count picks the "有" RR value.
        /// </summary>
        int ill_Count_HuXiXiTongJiWangShi = 0;
        public FiAiZheng()
        {

        }

        /// <summary>
        /// 计算影响因素指数值
        /// </summary>
        private void GetYinSuWeiXianZhiShu()
        {
            // Every factor below follows the same pattern: a label selects an RR value, and
            // unknown labels fall to the default RR 1. Then GetY replaces the RR with 20·ln(RR),
            // so RR 1 adds 0 to the sum.
            if (result_Sex.Trim().Equals("男"))
            {
                switch (result_XiYan.Trim())
                {
                    case "0":
                        a_Y_MeiRiXiYanShu = 1.000M;
                        break;
                    case "1-9":
                        a_Y_MeiRiXiYanShu = 1.869M;
                        break;
                    case "10-19":
                        a_Y_MeiRiXiYanShu = 3.246M;
                        break;
                    case "20-39":
                        a_Y_MeiRiXiYanShu = 7.204M;
                        break;
                    case ">39":
                        a_Y_MeiRiXiYanShu = 16.823M;
                        break;
                    default:
                        a_Y_MeiRiXiYanShu = 1;
                        break;
                }
                // For example, label "1-9" gives RR 1.869 and ln(1.869) ≈ 0.6254, so Y ≈ 12.51.
                a_Y_MeiRiXiYanShu= GetY(a_Y_MeiRiXiYanShu);


                // For example, 70 and 1.75 give 70 / 3.0625 ≈ 22.86. That lies in 22.49–24.21, so
                // RR is 1.064. A zero or missing height or weight gives BMI 0, which lands in the
                // lowest band, RR 1.442.
                result_TZZS = GetBMI(this.result_TiZhong, result_ShenGao);
                // The four bands cover every value: above 24.21, 22.49–24.21, 20.70 up to 22.49,
                // and below 20.70. Higher BMI gets the smaller RR here.
                if (result_TZZS > 24.21M)
                {
                    a_Y_TiZhongZhiShu = 1.000M;
                }
                else
                    if (result_TZZS >= 22.49M && result_TZZS <= 24.21M)
                    {
                        a_Y_TiZhongZhiShu = 1.064M;
                    }
                    else
                        if (result_TZZS >= 20.70M && result_TZZS < 22.49M)
                        {
                            a_Y_TiZhongZhiShu = 1.340M;
                        }
                        else
                            if (result_TZZS < 20.70M)
                            {
                                a_Y_TiZhongZhiShu = 1.442M;
                            }
                a_Y_TiZhongZhiShu = GetY(a_Y_TiZhongZhiShu);

                switch (result_XinXianShuCai_10.Trim())
                {
                    case ">30":
                        a_Y_XinXianShuCai_10 = 1.000M;
                        break;
                    case "21-30":
                        a_Y_XinXianShuCai_10 = 1.279M;
                        break;
                    case "16-20":
                        a_Y_XinXianShuCai_10 = 1.679M;
                        break;
                    case "0-15":
                        a_Y_XinXianShuCai_10 = 2.43M;
                        break;
                    default:
                        a_Y_XinXianShuCai_10 = 1;
                        break;
                }
                a_Y_XinXianShuCai_10 = GetY(a_Y_XinXianShuCai_10);

                // "有时" has RR 0.994, below 1. Its Y is negative (about −0.12), so it lowers the
                // sum slightly.
                switch (result_SuanWeiShiPin.Trim())
                {
                    case "经常":
                        a_Y_SuanWeiShiPin = 1.000M;
                        break;
                    case "有时":
                        a_Y_SuanWeiShiPin = 0.994M;
                        break;
                    case "很少":
                        a_Y_SuanWeiShiPin = 1.277M;
                        break;
                    case "不吃":
                        a_Y_SuanWeiShiPin = 1.458M;
                        break;
                    default:
                        a_Y_SuanWeiShiPin = 1;
                        break;
                }
                a_Y_SuanWeiShiPin = GetY(a_Y_SuanWeiShiPin);

                switch (result_JingShenYaYi.Trim())
                {
                    case "无":
                        a_Y_JingShenYaYi = 1.000M;
                        break;
                    case "有":
                        a_Y_JingShenYaYi = 2.55M;
                        break;
                    default:
                        a_Y_JingShenYaYi = 1;
                        break;
                }
                a_Y_JingShenYaYi = GetY(a_Y_JingShenYaYi);

                switch (result_TiYuDuanLian.Trim())
                {
                    case "经常":
                        a_Y_TiYuDuanLian = 1.000M;
                        break;
                    case "不经常":
                        a_Y_TiYuDuanLian = 1.667M;
                        break;
                    default:
                        a_Y_TiYuDuanLian = 1.00M;
                        break;
                }
                a_Y_TiYuDuanLian = GetY(a_Y_TiYuDuanLian);

                // Any "有" among the five respiratory setters gives RR 1.948 in this branch. Only
                // the combined answer is written back to result_HuXiXiTongJiWangShi.
                if (ill_Count_HuXiXiTongJiWangShi > 0)
                {
                    result_HuXiXiTongJiWangShi = "有";
                    a_Y_HuXiXiTongJiWangShi = 1.948M;
                }
                else
                {
                    result_HuXiXiTongJiWangShi = "无";
                    a_Y_HuXiXiTongJiWangShi = 1.0000M;
                }
                a_Y_HuXiXiTongJiWangShi = GetY(a_Y_HuXiXiTongJiWangShi);

                switch (result_ZhongLiuJiaZuShi.Trim())
                {
                    case "无":
                        a_Y_ZhongLiuJiaZuShi = 1;
                        break;
                    case "有":
                        a_Y_ZhongLiuJiaZuShi = 1.875M;
                        break;
                    default:
                        a_Y_ZhongLiuJiaZuShi = 1.00M;
                        break;
                }
                a_Y_ZhongLiuJiaZuShi = GetY(a_Y_ZhongLiuJiaZuShi);

            }
            else
            {
                // Same steps with other RR tables. Kitchen fumes replaces sour food, and
                // a_Y_SuanWeiShiPin is not assigned here.
                switch (result_XiYan.Trim())
                {
                    case "0":
                        a_Y_MeiRiXiYanShu = 1;
                        break;
                    case "1-9":
                        a_Y_MeiRiXiYanShu = 1.624M;
                        break;
                    case "10-19":
                        a_Y_MeiRiXiYanShu = 3.319M;
                        break;
                    case "20-39":
                        a_Y_MeiRiXiYanShu = 7.007M;
                        break;
                    case ">39":
                        a_Y_MeiRiXiYanShu = 13.213M;
                        break;
                    default:
                        a_Y_MeiRiXiYanShu = 1.000M;
                        break;
                }
                a_Y_MeiRiXiYanShu = GetY(a_Y_MeiRiXiYanShu);


                result_TZZS = GetBMI(this.result_TiZhong, result_ShenGao);

                // The thresholds are shifted from the "男" branch: above 25.39, 23.09–25.39, 21.02
                // up to 23.09, below 21.02. BMI 0 from a bad height or weight gets RR 2.229.
                if (result_TZZS > 25.39M)
                {
                    a_Y_TiZhongZhiShu = 1.000M;
                }
                else
                    if (result_TZZS >= 23.09M && result_TZZS <= 25.39M)
                    {
                        a_Y_TiZhongZhiShu = 1.151M;
                    }
                    else
                        if (result_TZZS >= 21.02M && result_TZZS < 23.09M)
                        {
                            a_Y_TiZhongZhiShu = 1.474M;
                        }
                        else
                            if (result_TZZS < 21.02M)
                            {
                                a_Y_TiZhongZhiShu = 2.229M;
                            }
                a_Y_TiZhongZhiShu = GetY(a_Y_TiZhongZhiShu);

                switch (result_XinXianShuCai_10.Trim())
                {
                    case ">30":
                        a_Y_XinXianShuCai_10 = 1.000M;
                        break;
                    case "21-30":
                        a_Y_XinXianShuCai_10 = 1.14M;
                        break;
                    case "16-20":
                        a_Y_XinXianShuCai_10 = 1.352M;
                        break;
                    case "0-15":
                        a_Y_XinXianShuCai_10 = 1.849M;
                        break;
                    default:
                        a_Y_XinXianShuCai_10 = 1;
                        break;
                }
                a_Y_XinXianShuCai_10 = GetY(a_Y_XinXianShuCai_10);

                switch (result_ChuFangYouYan_10.Trim())
                {
                    case "无烟":
                        a_Y_ChuFangYouYan_10 = 1.000M;
                        break;
                    case "少许":
                        a_Y_ChuFangYouYan_10 = 1.161M;
                        break;
                    case "较多":
                        a_Y_ChuFangYouYan_10 = 1.429M;
                        break;
                    default:
                        a_Y_ChuFangYouYan_10 = 1;
                        break;
                }
                a_Y_ChuFangYouYan_10 = GetY(a_Y_ChuFangYouYan_10);

                switch (result_JingShenYaYi.Trim())
                {
                    case "无":
                        a_Y_JingShenYaYi = 1.000M;
                        break;
                    case "有":
                        a_Y_JingShenYaYi = 2.651M;
                        break;
                    default:
                        a_Y_JingShenYaYi = 1;
                        break;
                }
                a_Y_JingShenYaYi = GetY(a_Y_JingShenYaYi);

                switch (result_TiYuDuanLian.Trim())
                {
                    case "经常":
                        a_Y_TiYuDuanLian = 1.000M;
                        break;
                    case "不经常":
                        a_Y_TiYuDuanLian = 1.831M;
                        break;
                    default:
                        a_Y_TiYuDuanLian = 1.00M;
                        break;
                }
                a_Y_TiYuDuanLian = GetY(a_Y_TiYuDuanLian);

                // In this branch a respiratory "有" gives RR 4.328.
                if (ill_Count_HuXiXiTongJiWangShi > 0)
                {
                    result_HuXiXiTongJiWangShi = "有";
                    a_Y_HuXiXiTongJiWangShi = 4.328M;
                }
                else
                {
                    result_HuXiXiTongJiWangShi = "无";
                    a_Y_HuXiXiTongJiWangShi = 1.0000M;
                }
                a_Y_HuXiXiTongJiWangShi = GetY(a_Y_HuXiXiTongJiWangShi);

                switch (result_ZhongLiuJiaZuShi.Trim())
                {
                    case "无":
                        a_Y_ZhongLiuJiaZuShi = 1.00M;
                        break;
                    case "有":
                        a_Y_ZhongLiuJiaZuShi = 2.917M;
                        break;
                    default:
                        a_Y_ZhongLiuJiaZuShi = 1.00M;
                        break;
                }
                a_Y_ZhongLiuJiaZuShi = GetY(a_Y_ZhongLiuJiaZuShi);
            }
        }

        /// <summary>
        /// 计算影响因素指数之和
        /// </summary>
        private void GetYinSuWeiXianZhiShuSum()
        {
            // Always eight terms. Sour food counts only for "男", kitchen fumes only for others.
            // Both branches need GetYinSuWeiXianZhiShu to have run first in the same call, or the
            // sum uses stale or zero Y values.
            if (result_Sex.Trim().Equals("男"))
            {
                a_YY_GeRenWeiXianZhiShu = a_Y_TiZhongZhiShu + a_Y_MeiRiXiYanShu + a_Y_XinXianShuCai_10 +
                    a_Y_SuanWeiShiPin + a_Y_JingShenYaYi + a_Y_TiYuDuanLian + a_Y_HuXiXiTongJiWangShi + a_Y_ZhongLiuJiaZuShi;
            }
            else
            {
                a_YY_GeRenWeiXianZhiShu = a_Y_TiZhongZhiShu + a_Y_MeiRiXiYanShu + a_Y_XinXianShuCai_10 +
                    a_Y_ChuFangYouYan_10 + a_Y_JingShenYaYi + a_Y_TiYuDuanLian + a_Y_HuXiXiTongJiWangShi + a_Y_ZhongLiuJiaZuShi;
            }
        }

        /// <summary>
        /// 人群危险指数
        /// </summary>
        private void Get_V_RenQueWeiXianZhiShu()
        {
            // Fixed divisors for the ratio step. They are never zero, so the divisions in both Z
            // methods cannot fail once this has run.
            if (result_Sex.Trim().Equals("男"))
            {
                a_V_RenQunWeiXianZhiShu = 51.15M;
            }
            else
            {
                a_V_RenQunWeiXianZhiShu = 38.4M;
            }
        }

        /// <summary>
        /// 计算个人危险系数
        /// </summary>
        private void Get_Z_GeRenWeiXianXiShu()
        {
            // For example, a "男" with only smoking "1-9" off baseline has 12.51 / 51.15 ≈ 0.2446.
            a_X_GeRenWeiXianZhiShuBiLv = a_YY_GeRenWeiXianZhiShu / a_V_RenQunWeiXianZhiShu;
            // A ratio at or below 0 happens when the Y values sum to 0 or less, for example all
            // baselines plus sour food "有时". It gives a flat 0.2.
            if (a_X_GeRenWeiXianZhiShuBiLv <= 0)
            {
                a_Z_GeRenWeiXianXiShu = 0.2M;
            }
            else if (a_X_GeRenWeiXianZhiShuBiLv > 0 && a_X_GeRenWeiXianZhiShuBiLv <= 1)
            {
                // For a ratio in (0, 1] the coefficient is 0.2^(0.9·(1−X)). For X 0.2446: 0.9 ×
                // 0.7554 ≈ 0.680, and 0.2^0.680 ≈ 0.335. At X = 1 the exponent is 0 and the
                // coefficient is 1.
                double Abs = Convert.ToDouble(0.9M * (1 - a_X_GeRenWeiXianZhiShuBiLv));
                a_Z_GeRenWeiXianXiShu = Convert.ToDecimal(Math.Pow(0.2, Abs));
            }
            else if (a_X_GeRenWeiXianZhiShuBiLv > 1)
            {
                // For a ratio above 1 the coefficient is 1 / 0.2^(1.1·(1−1/X)), which grows above
                // 1. For X = 2: 1.1 × 0.5 = 0.55, 0.2^0.55 ≈ 0.4126, so the coefficient is ≈
                // 2.424. Both branches meet at 1 when X = 1.
                double Abs = Convert.ToDouble(1.1M * (1 - 1 / a_X_GeRenWeiXianZhiShuBiLv));
                a_Z_GeRenWeiXianXiShu = 1 / Convert.ToDecimal(Math.Pow(0.2, Abs));
            }
        }

        /// <summary>
        /// 计算发病危险性
        /// </summary>
        private void Get_FaBingWeiXianXing()
        {
            // For example, rate 0.001, coefficient 0.335 and 10 years give 0.00335. An unset year
            // count of 0 makes the result 0.
            a_FaBingWeiXian = result_RenQunFaBingLv * a_Z_GeRenWeiXianXiShu * result_FaBingWeiXianNianShu;
        }

        /// <summary>
        /// 计算（Z）理想危险系数
        /// </summary>
        private void Get_Z_LiXiangWeiXianXiShu()
        {
            // Only two factors form the ideal sum. For "男" a_Y_ChuFangYouYan_10 is never assigned
            // in the table step, so it holds its default 0 on a fresh instance and the sum reduces
            // to the tumour-history Y.
            a_YY_LiXingWeiXianZhiShu = a_Y_ChuFangYouYan_10 + a_Y_ZhongLiuJiaZuShi;
            a_X_LiXiangWeiXianZhiShuBiLv = a_YY_LiXingWeiXianZhiShu / a_V_RenQunWeiXianZhiShu;
            // Same three-way mapping as Get_Z_GeRenWeiXianXiShu, applied to the ideal ratio. It
            // relies on a_V_RenQunWeiXianZhiShu already being set.
            if (a_X_LiXiangWeiXianZhiShuBiLv <= 0)
            {
                a_Z_LiXiangWeiXianXiShu = 0.20M;
            }
            else if (a_X_LiXiangWeiXianZhiShuBiLv > 0 && a_X_LiXiangWeiXianZhiShuBiLv <= 1)
            {
                double Abs = Convert.ToDouble(0.90M * (1 - a_X_LiXiangWeiXianZhiShuBiLv));
                a_Z_LiXiangWeiXianXiShu = Convert.ToDecimal(Math.Pow(0.2, Abs));
            }
            else if (a_X_LiXiangWeiXianZhiShuBiLv > 1)
            {
                double Abs = Convert.ToDouble(1.1M * (1 - 1 / a_X_LiXiangWeiXianZhiShuBiLv));
                a_Z_LiXiangWeiXianXiShu = 1 / Convert.ToDecimal(Math.Pow(0.2, Abs));
            }
        }

        /// <summary>
        /// 计算理想危险
        /// </summary>
        private void Get_LiXiangWeiXianXing()
        {
            // Same product as the personal risk, with the ideal coefficient in place of the
            // personal one. The two results can therefore be compared directly for the same rate
            // and years.
            a_LiXiangZhi = a_Z_LiXiangWeiXianXiShu * result_RenQunFaBingLv * result_FaBingWeiXianNianShu;
        }

        /// <summary>
        /// 公式
        /// Y = 20 * ln(RR)
        /// </summary>
        /// <param name="RR"></param>
        /// <returns></returns>
        private decimal GetY(decimal RR)
        {
            Double Y = 0;
            // Natural log, so RR 2.55 gives ln ≈ 0.936 and Y ≈ 18.72. Every table RR is positive,
            // so the log is always finite here.
            Double a = Math.Log(Convert.ToDouble(RR), Math.E);
            Y = 20 * a;
            return Convert.ToDecimal(Y);
        }



        /// <summary>
        /// The order matters. The table step fills the Y fields that the sum and the ideal chain
        /// read. The population index must be set before either ratio, because
        /// a_V_RenQunWeiXianZhiShu starts at 0 and dividing a decimal by 0 throws. Each Z
        /// coefficient must exist before its product.
        /// </summary>
        public void CalcuResult()
        {
            GetYinSuWeiXianZhiShu(); 
            GetYinSuWeiXianZhiShuSum();
            Get_V_RenQueWeiXianZhiShu();
            // Needs both a_YY_GeRenWeiXianZhiShu and a_V_RenQunWeiXianZhiShu from the two calls
            // above.
            Get_Z_GeRenWeiXianXiShu();
            Get_FaBingWeiXianXing();

            // The ideal chain runs after the personal one but shares only the Y fields,
            // a_V_RenQunWeiXianZhiShu and the input rate and years. It can run in either order
            // relative to Get_FaBingWeiXianXing.
            Get_Z_LiXiangWeiXianXiShu();
            Get_LiXiangWeiXianXing();
        }

        /// <summary>
        /// 计算BMI
        /// </summary>
        /// <param name="tiZhong">体重（KG）</param>
        /// <param name="shenGao">身高</param>
        /// <returns></returns>
        public decimal GetBMI(decimal tiZhong, decimal shenGao)
        {
            // Weight divided by height squared. No unit conversion is done, so a height entered as
            // 175 instead of 1.75 gives about 0.0023 for 70 kg.
            decimal returnValue = 0.00M;
            // A zero or negative height or weight returns 0 instead of dividing by zero. The
            // callers then treat that 0 as the lowest BMI band.
            if (shenGao > 0 && tiZhong > 0)
            {
                returnValue = tiZhong / (shenGao * shenGao);
            }
            else
            {
                returnValue = 0.00M;
            }
            return returnValue;
        }

    }
}
