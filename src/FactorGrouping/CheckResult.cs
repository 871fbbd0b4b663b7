/*
 * Classifies health-check measurements against reference bounds the caller passes in, returning
 * fixed label strings and also recording findings in instance fields that the summary methods read
 * later. Each per-item Get method compares one value with its bounds. Most of them return
 * CONST_CKZCW when the bounds are out of order, and return the wc label when the value equals the
 * -9999 sentinel. Some of them, along with the Has methods, set flags and counters: dszhzCount for
 * metabolic factors, xzycCount and four item flags for lipids, xynd and noce for viscosity, and
 * the weight and waist flags. The summary methods isDXZHZ, isDXZHZ_Gwrq, isDXZHZ_Dwrq,
 * Get_FSDXZHZ_WXD, Get_Xzyc_Result and GetXueYeNianDu are therefore only meaningful after the item
 * methods have run on the same instance, and no method ever clears this state.
 */
namespace FactorGrouping
{
    /// <summary>
    /// String results are these public constants, or wc (equal to CONST_XYND_WC), or the empty
    /// string that a few summary methods can return. Several constants share the text "正常", "降低" or
    /// "升高", so a returned string alone does not tell which measurement produced it.
    /// </summary>
    public class CheckResult
    {

        /// <summary>
        /// 参考值设置错误
        /// </summary>
        public const string CONST_CKZCW = "参考值设置错误";
        /// <summary>
        /// 结果值设置错误
        /// </summary>
        public const string CONST_JGZCW = "结果值设置错误";

        /// <summary>
        /// 低血压水平
        /// </summary>
        public const string CONST_XY_DXYSP = "低血压水平";
        /// <summary>
        /// 3级高血压
        /// </summary>
        public const string CONST_XY_SJGXYSP = "Ⅲ级高血压水平";
        /// <summary>
        /// 2级高血压
        /// </summary>
        public const string CONST_XY_RJGXYSP = "Ⅱ级高血压水平";
        /// <summary>
        /// 1级高血压
        /// </summary>
        public const string CONST_XY_YJGXYSP = "Ⅰ级高血压水平";
        /// <summary>
        /// 正常高值
        /// </summary>
        public const string CONST_XY_ZCGZ = "正常高值水平";
        /// <summary>
        /// 正常血压
        /// </summary>
        public const string CONST_XY_ZCXY = "正常血压水平";
        /// <summary>
        /// 理想血压
        /// </summary>
        public const string CONST_XY_LXXY = "理想血压水平";

        /// <summary>
        /// 心动过缓
        /// </summary>
        public const string CONST_XL_GH = "心动过缓";
        /// <summary>
        /// 心动过速
        /// </summary>
        public const string CONST_XL_GK = "心动过速";
        /// <summary>
        /// 心率正常
        /// </summary>
        public const string CONST_XL_ZC = "正常";

        /// <summary>
        /// 较轻
        /// </summary>
        public const string CONST_TZ_JQ = "较轻";
        /// <summary>
        /// 肥胖
        /// </summary>
        public const string CONST_TZ_FP = "肥胖";
        /// <summary>
        /// 体重正常
        /// </summary>
        public const string CONST_TZ_ZC = "正常";
        /// <summary>
        /// 超重
        /// </summary>
        public const string CONST_TZ_CZ = "超重";

        /// <summary>
        /// 男性
        /// </summary>
        public const string CONST_XB_NAN = "男";
        /// <summary>
        /// 女性
        /// </summary>
        public const string CONST_XB_NV = "女";

        /// <summary>
        /// 腰围正常
        /// </summary>
        public const string CONST_YW_ZC = "正常";
        /// <summary>
        /// 腹部肥大
        /// </summary>
        public const string CONST_YW_FBFD = "腹部肥大";

        /// <summary>
        /// 腰臀比过小
        /// </summary>
        public const string CONST_YTB_GX = "过小";
        /// <summary>
        /// 腰臀比过大
        /// </summary>
        public const string CONST_YTB_GD = "过大";
        /// <summary>
        /// 腰臀比正常
        /// </summary>
        public const string CONST_YTB_ZC = "正常";

        /// <summary>
        /// 降低
        /// </summary>
        public const string CONST_XZ_JD = "降低";
        /// <summary>
        /// 升高
        /// </summary>
        public const string CONST_XZ_SG = "升高";
        /// <summary>
        /// 临界
        /// </summary>
        public const string CONST_XZ_LJ = "临界";
        /// <summary>
        /// 正常
        /// </summary>
        public const string CONST_XZ_ZC = "正常";

        /// <summary>
        /// TC血症
        /// </summary>
        public const string CONST_XZZH_TC = "TC血症";
        /// <summary>
        /// TG血症
        /// </summary>
        public const string CONST_XZZH_TG = "TG血症";
        /// <summary>
        /// LDL血症
        /// </summary>
        public const string CONST_XZZH_LDL = "LDL血症";
        /// <summary>
        /// HDL血症
        /// </summary>
        public const string CONST_XZZH_HDL = "HDL血症";
        /// <summary>
        /// 血脂异常
        /// </summary>
        public const string CONST_XZZH_XZYC = "血脂异常";
        /// <summary>
        /// 血脂正常
        /// </summary>
        public const string CONST_XZZH_XZZC = "血脂正常";

        /// <summary>
        /// 糖耐量低减
        /// </summary>
        public const string CONST_XT_XTSH = "糖耐量低减";
        /// <summary>
        /// 正常血糖
        /// </summary>
        public const string CONST_XT_ZCXT = "正常血糖";
        /// <summary>
        /// 高血糖
        /// </summary>
        public const string CONST_XT_GXT = "高血糖";
        /// <summary>
        /// 低血糖
        /// </summary>
        public const string CONST_XT_DXT = "低血糖";

        /// <summary>
        /// 胰岛素正常
        /// </summary>
        public const string CONST_YDSDK_ZC = "正常";
        /// <summary>
        /// 胰岛素抵抗
        /// </summary>
        public const string CONST_YDSDK_DK = "抵抗";

        /// <summary>
        /// 危险度正常
        /// </summary>
        public const string CONST_DXZHZ_WXDZC = "危险度正常";
        /// <summary>
        /// 危险度增加
        /// </summary>
        public const string CONST_DXZHZ_WXDZJ = "危险度增加";
        /// <summary>
        /// 危险度高
        /// </summary>
        public const string CONST_DXZHZ_WXDG = "危险度高";
        /// <summary>
        /// 危险度极高
        /// </summary>
        public const string CONST_DXZHZ_WXDJG = "危险度极高";


        /// <summary>
        /// 骨量正常
        /// </summary>
        public const string CONST_GZSS_ZCGL = "正常骨量";
        /// <summary>
        /// 骨量减少
        /// </summary>
        public const string CONST_GZSS_GLJS = "骨量减少";
        /// <summary>
        /// 轻度骨质疏松症
        /// </summary>
        public const string CONST_GZSS_QDGZSSZ = "轻度骨质疏松症";
        /// <summary>
        /// 中度骨质疏松症
        /// </summary>
        public const string CONST_GZSS_ZDGZSSZ = "中度骨质疏松症";
        /// <summary>
        /// 重度骨质疏松症
        /// </summary>
        public const string CONST_GZSS_ZHDGZSS = "重度骨质疏松症";

        /// <summary>
        /// 血液粘度降低
        /// </summary>
        public const string CONST_XYND_JD = "降低";
        /// <summary>
        /// 血液粘度升高
        /// </summary>
        public const string CONST_XYND_SG = "升高";
        /// <summary>
        /// 血液粘度正常
        /// </summary>
        public const string CONST_XYND_ZC = "正常";
        /// <summary>
        /// 未测
        /// </summary>
        public const string CONST_XYND_WC = "未测";

        /// <summary>
        /// 纤维蛋白原水平降低
        /// </summary>
        public const string CONST_QWDBY_JD = "降低";
        /// <summary>
        /// 纤维蛋白原水平升高
        /// </summary>
        public const string CONST_QWDBY_SG = "升高";
        /// <summary>
        /// 纤维蛋白原水平正常
        /// </summary>
        public const string CONST_QWDBY_ZC = "正常";

        /// <summary>
        /// 半胱氨酸水平降低
        /// </summary>
        public const string CONST_BGAS_JD = "降低";
        /// <summary>
        /// 半胱氨酸水平升高
        /// </summary>
        public const string CONST_BGAS_SG = "升高";
        /// <summary>
        /// 半胱氨酸水平正常
        /// </summary>
        public const string CONST_BGAS_ZC = "正常";

        /// <summary>
        /// 尿酸水平降低
        /// </summary>
        public const string CONST_NS_JD = "降低";
        /// <summary>
        /// 尿酸水平升高
        /// </summary>
        public const string CONST_NS_SG = "升高";
        /// <summary>
        /// 尿酸水平正常
        /// </summary>
        public const string CONST_NS_ZC = "正常";

        /// <summary>
        /// 体重指数水平 下界
        /// </summary>
        public const decimal CONST_CZFP_TZZS_DOWN = 24;
        /// <summary>
        /// 体重指数水平 上界
        /// </summary>
        public const decimal CONST_CZFP_TZZS_UP = 28;

        /// <summary>
        /// 腰围男性参考值 下
        /// </summary>
        public const decimal CONST_CZFP_YW_NAN_DOWN = 85;
        /// <summary>
        /// 腰围女性参考值 下
        /// </summary>
        public const decimal CONST_CZFP_YW_NV_DOWN = 80;

        /// <summary>
        /// 正常人群
        /// </summary>
        public const string CONST_CZFP_ZCRQ = "正常人群";
        /// <summary>
        /// 单纯向心性肥胖
        /// </summary>
        public const string CONST_CZFP_DCXXXFP = "单纯向心性肥胖";
        /// <summary>
        /// 单纯超重
        /// </summary>
        public const string CONST_CZFP_DCCZ = "单纯超重";
        /// <summary>
        /// 超重和向心性肥胖
        /// </summary>
        public const string CONST_CZFP_CZHXXXFP = "超重和向心性肥胖";
        /// <summary>
        /// 单纯全身性肥胖
        /// </summary>
        public const string CONST_CZFP_DCQSXFP = "单纯全身性肥胖";
        /// <summary>
        /// 全身性伴向心性肥胖
        /// </summary>
        public const string CONST_CZFP_CSXBXXXFP = "全身性伴向心性肥胖";

        //对应五个危险度因素 体重
        private bool tzzc = false; //体重正常
        /// <summary>
        /// Set by GetBMIGroup when BMI is above zcUp and at most czUp; only Get_FSDXZHZ_WXD reads
        /// it.
        /// </summary>
        private bool tzcz = false; //体重超重
        /// <summary>
        /// Set by GetBMIGroup when BMI is above czUp; Get_FSDXZHZ_WXD reads it to choose the two
        /// highest risk levels.
        /// </summary>
        private bool tzfp = false; //体重肥胖

        //对应五个危险度因素 腰围
        private bool ywzc = false; //腰围正常
        /// <summary>
        /// Set by GetYaoWei when the waist is at or above the reference value. It can be true
        /// together with ywzc if GetYaoWei runs more than once.
        /// </summary>
        private bool ywgd = false; //腰围高大

        /// <summary>
        /// Set by HasGuanXinBing, HasDXZHZ and HasNaoCuZhong, and by isDXZHZ when one or two
        /// metabolic factors were counted; isDXZHZ_Gwrq and isDXZHZ_Dwrq read it.
        /// </summary>
        private bool isGWRQ = false;//是否是高危人群
        private bool isDXZHZJZS = false;
        /// <summary>
        /// Set only by isDXZHZ when dszhzCount reaches 3, so it stays false until isDXZHZ has been
        /// called.
        /// </summary>
        private bool isDXZHZResult = false;//是否为多项综合征

        private bool isGuanXinBing = false;//是否患有冠心病
        private bool isNaoCuZhong = false;//是否患有脑卒中

        /// <summary>
        /// Counts calls of the eight viscosity and haematocrit methods that received the sentinel
        /// value. The increment is not guarded, so a repeated call counts again; GetXueYeNianDu
        /// compares this count with exactly 8.
        /// </summary>
        private int noce = 0;
        /// <summary>
        /// Counts calls of those eight methods whose value was above the upper bound; a single hit
        /// makes GetXueYeNianDu report 升高.
        /// </summary>
        private int xynd = 0;

        /// <summary>
        /// 判断是否血压异常
        /// </summary>
        private bool isXYYC = false;

        /// <summary>
        /// 判断是否体重异常
        /// </summary>
        private bool isTZYC = false;

        /// <summary>
        /// 判断是否血糖异常
        /// </summary>
        private bool isXTYC = false;

        /// <summary>
        /// 判断是否血脂异常
        /// </summary>
        private bool isXZYC = false;
        /// <summary>
        /// Number of distinct lipid items (TC, LDL, HDL, TG) found borderline or abnormal. Each
        /// item adds one only the first time its own flag turns true, so the value stays between 0
        /// and 4 and equals the number of item flags that are set.
        /// </summary>
        private int xzycCount = 0;
        /// <summary>
        /// Shared guard that lets raised TG and low HDL together add at most one to dszhzCount,
        /// whichever method notices it first.
        /// </summary>
        private bool isTGHDL = false;

        /// <summary>
        /// TC item flag, set by GetTC for borderline or high values.
        /// </summary>
        private bool zdgc = false;
        /// <summary>
        /// TG item flag, set by GetTG for borderline or high values.
        /// </summary>
        private bool gysz = false;
        /// <summary>
        /// HDL item flag, set by GetHDLC for borderline or low values.
        /// </summary>
        private bool gmdzdb = false;
        /// <summary>
        /// LDL item flag, set by GetLDLC for borderline or high values.
        /// </summary>
        private bool dmdzdb = false;

        /// <summary>
        /// Metabolic factor count read by isDXZHZ. Blood pressure, glucose and the TG/HDL pair each
        /// add at most one because of their flags. GetBMIGroup adds one on every overweight or
        /// obese call without checking isTZYC.
        /// </summary>
        private int dszhzCount = 0;

        /// <summary>
        /// Sentinel input value: any measurement exactly equal to it is reported as wc instead of
        /// being classified.
        /// </summary>
        private decimal weice;
        /// <summary>
        /// Label returned for sentinel inputs.
        /// </summary>
        private string wc;

        /// <summary>
        /// 构造
        /// </summary>
        public CheckResult()
        {
            // Only exact equality with -9999 is treated as unmeasured. GetXueYa, GetBMI,
            // GetBMIGroup, GetCZFPGroup and Get_GZSS do not check it, so they classify the
            // sentinel like any other number.
            weice = -9999;
            wc = CONST_XYND_WC;
        }

        /// <summary>
        /// 获得血压分类结果
        /// </summary>
        /// <param name="SBP">收缩压</param>
        /// <param name="DBP">舒张压</param>
        /// <returns>血压等级</returns>
        public string GetXueYa(decimal SBP, decimal DBP)
        {
            // result1 and iresult1 hold the systolic label and rank, and result2 and iresult2 the
            // diastolic ones. The ranks 0 to 5 let the method report whichever of the two readings
            // is worse.
            string result1 = "";
            string result2 = "";
            int iresult1 = 0;
            int iresult2 = 0;
            // Low blood pressure needs both readings under their limits, and this early return
            // skips the factor counting below. With 85/65, DBP is not below 60, so both ladders
            // give rank 0 and the method returns 理想血压水平.
            if (SBP < 90 && DBP < 60)
            {
                return CONST_XY_DXYSP;
            }
            else
            {
                // The factor is counted when SBP is at least 120 or DBP is at least 90, and only
                // once per instance, shared with HasGaoXueYa. For example, 125/70 counts but
                // 118/88 does not, because the diastolic limit here is 90, not 80.
                if (SBP >= 120 || DBP >= 90)
                {
                    if (!isXYYC)
                    {
                        isXYYC = true;
                        dszhzCount++;
                    }
                }
                // Systolic ladder, checked from the top: at least 180 gives rank 5, 160 gives 4,
                // 140 gives 3, 130 gives 2, 120 gives 1, and anything below 120 gives rank 0.
                if (SBP >= 180)
                {
                    result1 = CONST_XY_SJGXYSP;
                    iresult1 = 5;
                }
                else if (SBP >= 160)
                {
                    result1 = CONST_XY_RJGXYSP;
                    iresult1 = 4;
                }
                else if (SBP >= 140)
                {
                    result1 = CONST_XY_YJGXYSP;
                    iresult1 = 3;
                }
                else if (SBP >= 130)
                {
                    result1 = CONST_XY_ZCGZ;
                    iresult1 = 2;
                }
                else if (SBP >= 120)
                {
                    result1 = CONST_XY_ZCXY;
                    iresult1 = 1;
                }
                else
                {
                    result1 = CONST_XY_LXXY;
                    iresult1 = 0;
                }

                // Diastolic ladder with limits 110, 100, 90, 85 and 80, giving the same ranks 5
                // down to 0 with the same labels as the systolic ladder.
                if (DBP >= 110)
                {
                    result2 = CONST_XY_SJGXYSP;
                    iresult2 = 5;
                }
                else if (DBP >= 100)
                {
                    result2 = CONST_XY_RJGXYSP;
                    iresult2 = 4;
                }
                else if (DBP >= 90)
                {
                    result2 = CONST_XY_YJGXYSP;
                    iresult2 = 3;
                }
                else if (DBP >= 85)
                {
                    result2 = CONST_XY_ZCGZ;
                    iresult2 = 2;
                }
                else if (DBP >= 80)
                {
                    result2 = CONST_XY_ZCXY;
                    iresult2 = 1;
                }
                else
                {
                    result2 = CONST_XY_LXXY;
                    iresult2 = 0;
                }

                // A tie returns the diastolic label, which equals the systolic one because equal
                // ranks map to the same constant. For 165/92, rank 4 beats rank 3 and Ⅱ级高血压水平 is
                // returned; for 150/95, both are rank 3 and Ⅰ级 is returned.
                if (iresult1 > iresult2)
                {
                    return result1;
                }
                else
                {
                    return result2;
                }
            }
        }

        /// <summary>
        /// 获得心率分类结果
        /// </summary>
        /// <param name="xinLv">当前心率</param>
        /// <param name="smallXinLv">参考值下界</param>
        /// <param name="bigXinLv">参考值上界</param>
        /// <returns>心动过速或心动过缓或正常</returns>
        public string GetXinLv(decimal xinLv, decimal smallXinLv, decimal bigXinLv)
        {
            string result = "";
            // A sentinel heart rate skips the bounds check entirely and returns wc.
            if (xinLv != weice)
            {
                //参考值下界不能大于参考值上界
                if (smallXinLv > bigXinLv)
                {
                    result = CONST_CKZCW;
                }
                else
                {
                    // Both bounds count as normal. With bounds 60 and 100, a rate of 60 or 100 is
                    // 正常, 59 is 心动过缓 and 101 is 心动过速. No state is touched.
                    if (xinLv < smallXinLv)
                    {
                        result = CONST_XL_GH;
                    }
                    else if (xinLv > bigXinLv)
                    {
                        result = CONST_XL_GK;
                    }
                    else
                    {
                        result = CONST_XL_ZC;
                    }
                }
            }
            else
            {
                result = wc;
            }
            return result;
        }

        /// <summary>
        /// 获得BMI结果
        /// </summary>
        /// <param name="tiZhong">体重</param>
        /// <param name="shenGao">身高</param>
        /// <returns>BMI值</returns>
        public decimal GetBMI(decimal tiZhong, decimal shenGao)
        {
            decimal result = 0.00M;
            // A height of zero or less returns 0 instead of dividing, because decimal division by
            // zero throws. There is no unit conversion: 70 and 1.75 give about 22.86, while a
            // height passed as 175 gives about 0.0023.
            if (shenGao > 0)
            {
                result = tiZhong / (shenGao * shenGao);
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// 获得BMI等级结果
        /// </summary>
        /// <param name="tiZhong">体重</param>
        /// <param name="shenGao">身高</param>
        /// <param name="zcDown">正常体重最小值</param>
        /// <param name="zcUp">正常体重最大值</param>
        /// <param name="czUp">超重最大值</param>
        /// <returns>较轻 肥胖 正常 超重</returns>
        public string GetBMIGroup(decimal tiZhong, decimal shenGao, decimal zcDown, decimal zcUp, decimal czUp)
        {
            decimal bmi = 0.00M;
            string result = "";
            // BMI is computed before the bounds are validated. Invalid bounds return CONST_CKZCW
            // without setting any weight flag or count.
            bmi = GetBMI(tiZhong, shenGao);
            // The bounds must satisfy zcDown ≤ zcUp ≤ czUp; equal bounds are accepted.
            if (zcDown > zcUp || zcDown > czUp || zcUp > czUp)
            {
                result = CONST_CKZCW;
            }
            else
            {
                // Underweight sets the same tzzc flag as normal weight, so Get_FSDXZHZ_WXD treats
                // it as normal, and it is not counted as a metabolic factor. A zero BMI from a
                // missing height lands here whenever zcDown is positive.
                if (bmi < zcDown)
                {
                    result = CONST_TZ_JQ;
                    tzzc = true;
                }
                else if (bmi > czUp)
                {
                    // Above czUp is obese. isTZYC is set but not consulted, so every call that
                    // reaches this branch adds one to dszhzCount.
                    isTZYC = true;
                    dszhzCount++;
                    result = CONST_TZ_FP;
                    tzfp = true;
                }
                else if (bmi >= zcDown && bmi <= zcUp)
                {
                    // Normal includes both ends, [zcDown, zcUp].
                    result = CONST_TZ_ZC;
                    tzzc = true;
                }
                else
                {
                    // Reached only when BMI is above zcUp and at most czUp. With bounds 18.5, 23.9
                    // and 27.9, a BMI of 25 or 27.9 is 超重 and 28 is 肥胖; like the obese branch,
                    // this adds to dszhzCount on every call.
                    isTZYC = true;
                    dszhzCount++;
                    result = CONST_TZ_CZ;
                    tzcz = true;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取超重肥胖分组
        /// 分组情况为  正常人群、单纯向心性肥胖、单纯超重、超重和向心性肥胖、单纯全身性肥胖、全身性肥胖伴向心性肥胖
        /// </summary>
        /// <param name="sex">性别</param>
        /// <param name="tzzs">体重指数</param>
        /// <param name="yaoWei">腰围</param>
        /// <returns>超重肥胖分组</returns>
        public string GetCZFPGroup(string sex, decimal tzzs, decimal yaoWei)
        {
            // Unlike GetBMIGroup, this grid uses the fixed constants 24 and 28 for BMI and 85 or
            // 80 for waist. It sets no state. sex is matched exactly with Equals (no trimming,
            // unlike GetYaoWei), and a null sex throws.
            string result;
            if (sex.Equals(CONST_XB_NAN))
            {
                // Male grid of three BMI bands (<24, 24 to <28, ≥28) by two waist bands (<85,
                // ≥85). The six conditions cover every pair of decimals. A man with BMI 25 and
                // waist 90 gets 超重和向心性肥胖.
                if (tzzs < CONST_CZFP_TZZS_DOWN && yaoWei < CONST_CZFP_YW_NAN_DOWN)
                {
                    result = CONST_CZFP_ZCRQ;
                }
                else if (tzzs < CONST_CZFP_TZZS_DOWN && yaoWei >= CONST_CZFP_YW_NAN_DOWN)
                {
                    result = CONST_CZFP_DCXXXFP;
                }
                else if (tzzs >= CONST_CZFP_TZZS_DOWN && tzzs < CONST_CZFP_TZZS_UP && yaoWei < CONST_CZFP_YW_NAN_DOWN)
                {
                    result = CONST_CZFP_DCCZ;
                }
                else if (tzzs >= CONST_CZFP_TZZS_DOWN && tzzs < CONST_CZFP_TZZS_UP && yaoWei >= CONST_CZFP_YW_NAN_DOWN)
                {
                    result = CONST_CZFP_CZHXXXFP;
                }
                else if (tzzs >= CONST_CZFP_TZZS_UP && yaoWei < CONST_CZFP_YW_NAN_DOWN)
                {
                    result = CONST_CZFP_DCQSXFP;
                }
                else if (tzzs >= CONST_CZFP_TZZS_UP && yaoWei >= CONST_CZFP_YW_NAN_DOWN)
                {
                    result = CONST_CZFP_CSXBXXXFP;
                }
                else
                {
                    result = CONST_JGZCW;
                }
            }
            else
            {
                // Any sex string other than exactly "男", including "女", empty or padded text, uses
                // the waist limit 80. A woman with BMI 22 and waist 82 gets 单纯向心性肥胖.
                if (tzzs < CONST_CZFP_TZZS_DOWN && yaoWei < CONST_CZFP_YW_NV_DOWN)
                {
                    result = CONST_CZFP_ZCRQ;
                }
                else if (tzzs < CONST_CZFP_TZZS_DOWN && yaoWei >= CONST_CZFP_YW_NV_DOWN)
                {
                    result = CONST_CZFP_DCXXXFP;
                }
                else if (tzzs >= CONST_CZFP_TZZS_DOWN && tzzs < CONST_CZFP_TZZS_UP && yaoWei < CONST_CZFP_YW_NV_DOWN)
                {
                    result = CONST_CZFP_DCCZ;
                }
                else if (tzzs >= CONST_CZFP_TZZS_DOWN && tzzs < CONST_CZFP_TZZS_UP && yaoWei >= CONST_CZFP_YW_NV_DOWN)
                {
                    result = CONST_CZFP_CZHXXXFP;
                }
                else if (tzzs >= CONST_CZFP_TZZS_UP && yaoWei < CONST_CZFP_YW_NV_DOWN)
                {
                    result = CONST_CZFP_DCQSXFP;
                }
                else if (tzzs >= CONST_CZFP_TZZS_UP && yaoWei >= CONST_CZFP_YW_NV_DOWN)
                {
                    result = CONST_CZFP_CSXBXXXFP;
                }
                else
                {
                    result = CONST_JGZCW;
                }
            }
            return result;
        }

        /// <summary>
        /// 根据性别获得腰围结果
        /// </summary>
        /// <param name="sex">性别</param>
        /// <param name="wc1">腰围</param>
        /// <param name="ycz">腰围参考值</param>
        /// <returns>是正常还是腹部肥大</returns>
        public string GetYaoWei(string sex, decimal wc1, decimal ycz)
        {
            string result = "";
            // A sentinel waist returns wc and sets neither waist flag, which leaves
            // Get_FSDXZHZ_WXD without a waist input.
            if (wc1 != weice)
            {
                // Both branches set ywzc or ywgd for Get_FSDXZHZ_WXD.
                if (sex.Trim() == CONST_XB_NAN)
                {
                    // The threshold comes from the ycz argument, not from the CONST_CZFP_YW
                    // constants, so the caller supplies the sex-specific value and both branches
                    // compare the same way. A waist equal to ycz counts as 腹部肥大: with ycz 85, a
                    // waist of 85 sets ywgd.
                    if (wc1 < ycz)
                    {
                        result = CONST_YW_ZC;
                        ywzc = true;
                    }
                    else
                    {
                        result = CONST_YW_FBFD;
                        ywgd = true;
                    }
                }
                else
                {
                    // Same comparison as the male branch. sex is trimmed before the test above,
                    // and a null sex throws there.
                    if (wc1 < ycz)
                    {
                        result = CONST_YW_ZC;
                        ywzc = true;
                    }
                    else
                    {
                        result = CONST_YW_FBFD;
                        ywgd = true;
                    }
                }
            }
            else
            {
                result = wc;
            }
            return result;

        }

        /// <summary>
        /// 获得腰臀比结果
        /// </summary>
        /// <param name="yao">腰围</param>
        /// <param name="tun">臀围</param>
        /// <param name="smallWHR">下界</param>
        /// <param name="bigWHR">上界</param>
        /// <returns>过小或过大或正常</returns>
        public string GetYaoTuiBi(decimal yao, decimal tun, decimal smallWHR, decimal bigWHR)
        {
            string result = "";
            decimal result2 = 0;
            // If either measurement is the sentinel, wc is returned before anything else is
            // checked.
            if (yao == weice || tun == weice)
            {
                result = wc;
                return result;
            }
            // A hip value of zero or less returns CONST_JGZCW before the bounds are looked at,
            // which avoids dividing by zero.
            if (tun > 0)
            {
                if (smallWHR > bigWHR)
                {
                    result = CONST_CKZCW;
                }
                else
                {
                    // The ratio is waist divided by hip, and both bounds count as normal. For
                    // example, 80/95 ≈ 0.842, which with bounds 0.7 and 0.9 is 正常. No state is
                    // set.
                    result2 = yao / tun;
                    if (result2 < smallWHR)
                    {
                        result = CONST_YTB_GX;
                    }
                    else if (result2 > bigWHR)
                    {
                        result = CONST_YTB_GD;
                    }
                    else
                    {
                        result = CONST_YTB_ZC;
                    }
                }
            }
            else
            {
                result = CONST_JGZCW;
            }
            return result;
        }

        /// <summary>
        /// 获得TC结果
        /// </summary>
        /// <param name="tc">总胆固醇</param>
        /// <param name="zcDown">正常值下界</param>
        /// <param name="zcUp">正常值上界</param>
        /// <param name="ljDown">临界值下界</param>
        /// <param name="ljUp">临界值上界</param>
        /// <returns>高 低 临界 正常</returns>
        public string GetTC(decimal tc, decimal zcDown, decimal zcUp, decimal ljDown, decimal ljUp)
        {
            string result = "";
            // A sentinel TC returns wc before the bounds are validated.
            if (tc == weice)
            {
                result = wc;
                return result;
            }
            // The bounds must satisfy zcDown ≤ zcUp ≤ ljDown ≤ ljUp, and the gap from zcUp to
            // ljDown may be at most 0.1. With zcUp 5.17, a ljDown of 5.2 (gap 0.03) passes but 5.3
            // (gap 0.13) returns CONST_CKZCW.
            if (zcDown > zcUp || zcDown > ljDown || zcDown > ljUp || zcUp > ljDown || zcUp > ljUp || ljDown > ljUp
                || ljDown - zcUp > 0.1M)
            {
                result = CONST_CKZCW;
                return result;
            }
            // The borderline range is [ljDown, ljUp). With bounds 2.8, 5.17, 5.2 and 5.7, a TC of
            // 5.2 is 临界 and counts as a lipid item.
            if (tc >= ljDown && tc < ljUp)
            {
                result = CONST_XZ_LJ;
                // Each lipid item adds to xzycCount once, guarded by its own item flag.
                if (!zdgc)
                {
                    //确定TC紊乱
                    isXZYC = true;
                    xzycCount++;
                }
                // The item flag marks this item as counted. Get_Xzyc_Result
                // reads these flags to name a single abnormal item.
                zdgc = true;
            }
            else if (tc >= zcDown && tc < ljDown)
            {
                // The normal range runs up to ljDown, not zcUp, so a value inside the small gap,
                // such as 5.18 with the bounds above, is 正常.
                result = CONST_XZ_ZC;
            }
            else if (tc >= ljUp)
            {
                // At or above ljUp is 升高; 5.7 lands here. It is counted through the same zdgc
                // guard as borderline, so TC adds at most one.
                result = CONST_XZ_SG;

                if (!zdgc)
                {
                    //确定TC紊乱
                    isXZYC = true;
                    xzycCount++;
                }
                zdgc = true;
            }
            else
            {
                // Below zcDown gives 降低 and is not counted as a lipid abnormality.
                result = CONST_XZ_JD;
            }
            return result;
        }

        /// <summary>
        /// 获得LDLC结果
        /// </summary>
        /// <param name="ldlc">低密度脂蛋白胆固醇</param>
        /// <param name="smallLinJie">正常值下界</param>
        /// <param name="bigLinJie">正常值上界</param>
        /// <param name="ljDown">临界值下界</param>
        /// <param name="ljUp">临界值上界</param>
        /// <returns>高 低 正常 临界</returns>
        public string GetLDLC(decimal ldlc, decimal smallLinJie, decimal bigLinJie, decimal ljDown, decimal ljUp)
        {
            string result = "";
            // A sentinel LDL returns wc without validating the bounds.
            if (ldlc != weice)
            {
                // Same ordering and 0.1 gap rule as GetTC: smallLinJie ≤ bigLinJie ≤ ljDown ≤
                // ljUp, and ljDown − bigLinJie ≤ 0.1.
                if (smallLinJie > bigLinJie || smallLinJie > ljDown || smallLinJie > ljUp || bigLinJie > ljDown || bigLinJie > ljUp || ljDown > ljUp
                    || ljDown - bigLinJie > 0.1M)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                // Borderline is [ljDown, ljUp). It counts toward xzycCount once through dmdzdb,
                // but LDL never adds to dszhzCount.
                if (ldlc >= ljDown && ldlc < ljUp)
                {
                    result = CONST_XZ_LJ;
                    if (!dmdzdb)
                    {
                        isXZYC = true;
                        xzycCount++;
                    }

                    dmdzdb = true;
                }
                else if (ldlc >= smallLinJie && ldlc < ljDown)
                {
                    // Normal runs from smallLinJie up to ljDown, so values between bigLinJie and
                    // ljDown are also normal.
                    result = CONST_XZ_ZC;
                }
                else if (ldlc >= ljUp)
                {
                    // High LDL shares the dmdzdb guard with borderline, so two calls or both cases
                    // add only one.
                    result = CONST_XZ_SG;
                    if (!dmdzdb)
                    {
                        isXZYC = true;
                        xzycCount++;
                    }

                    dmdzdb = true;
                }
                else
                {
                    // Below smallLinJie gives 降低 and is not counted.
                    result = CONST_XZ_JD;
                }
            }
            else
            {
                result = wc;
            }
            return result;
        }

        /// <summary>
        /// 获得HDLC结果
        /// </summary>
        /// <param name="hdlc">高密度脂蛋白胆固醇</param>
        /// <param name="smallLinJie">正常值下界</param>
        /// <param name="bigLinJie">正常值上界</param>
        /// <param name="ljDown">临界值下界</param>
        /// <param name="ljUp">临界值上界</param>
        /// <returns>高 低 正常 临界</returns>
        public string GetHDLC(decimal hdlc, decimal smallLinJie, decimal bigLinJie, decimal ljDown, decimal ljUp)
        {
            string result = "";
            // A sentinel HDL returns wc without validating the bounds.
            if (hdlc != weice)
            {
                // HDL ranges run the other way: the borderline bounds sit below the normal ones,
                // so the check requires ljDown and ljUp each ≤ smallLinJie ≤ bigLinJie, with
                // smallLinJie − ljUp ≤ 0.1. Bounds 0.9, 1.0, 1.04 and 2.0 pass.
                if (ljDown > smallLinJie || ljDown > bigLinJie || ljUp > smallLinJie || ljUp > bigLinJie || smallLinJie > bigLinJie
                    || smallLinJie - ljUp > 0.1M)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                // Borderline is [ljDown, smallLinJie] and is tested first, so a value equal to
                // smallLinJie, or anywhere between ljUp and smallLinJie, is 临界. With the bounds
                // above, 1.02 and 1.04 are both borderline and count toward xzycCount but not
                // toward dszhzCount.
                if (hdlc >= ljDown && hdlc <= smallLinJie)
                {
                    result = CONST_XZ_LJ;
                    if (!gmdzdb)
                    {
                        isXZYC = true;
                        xzycCount++;
                    }

                    gmdzdb = true;
                }
                else if (hdlc >= smallLinJie && hdlc <= bigLinJie)
                {
                    // Reached only for values above smallLinJie up to bigLinJie, because equality
                    // with smallLinJie was taken by the borderline branch.
                    result = CONST_XZ_ZC;
                }
                else if (hdlc < smallLinJie)
                {
                    // Reached only when HDL is below ljDown, for example 0.8 with the bounds
                    // above. This counts toward xzycCount and toward the TG/HDL metabolic factor.
                    result = CONST_XZ_JD;
                    if (!gmdzdb)
                    {
                        isXZYC = true;
                        xzycCount++;
                    }
                    // Low HDL adds a metabolic factor, shared with raised TG.
                    if (!isTGHDL)
                    {
                        isTGHDL = true;
                        dszhzCount++;
                    }
                    gmdzdb = true;
                }
                else
                {
                    // Above bigLinJie, for example 2.5, is also reported as 正常 and sets no flags.
                    result = CONST_XZ_ZC;
                }
            }
            else
            {
                result = wc;
            }
            return result;
        }

        /// <summary>
        /// 获得TG结果
        /// </summary>
        /// <param name="tg">甘油三脂</param>
        /// <param name="smallLinJie">正常值下界</param>
        /// <param name="bigLinJie">正常值上界</param>
        /// <param name="ljDown">临界值下界</param>
        /// <param name="ljUp">临界值上界</param>
        /// <returns>高 低 正常 临界</returns>
        public string GetTG(decimal tg, decimal smallLinJie, decimal bigLinJie, decimal ljDown, decimal ljUp)
        {
            string result = "";
            // A sentinel TG returns wc before the bounds are validated.
            if (tg == weice)
            {
                result = wc;
                return result;
            }
            // Same ordering and 0.1 gap rule as GetTC and GetLDLC.
            if (smallLinJie > bigLinJie || smallLinJie > ljDown || smallLinJie > ljUp || bigLinJie > ljDown || bigLinJie > ljUp || ljDown > ljUp
                || ljDown - bigLinJie > 0.1M)
            {
                result = CONST_CKZCW;
                return result;
            }
            // Borderline [ljDown, ljUp) counts as a lipid item and also as the shared TG/HDL
            // metabolic factor. With bounds 0.56, 1.7, 1.7 and 2.26, a TG of 2.0 raises xzycCount
            // and dszhzCount by one each, unless their guards are already set.
            if (tg >= ljDown && tg < ljUp)
            {
                result = CONST_XZ_LJ;
                if (!gysz)
                {
                    isXZYC = true;
                    xzycCount++;
                }
                // Borderline or high TG adds a metabolic factor, shared with low HDL.
                if (!isTGHDL)
                {
                    isTGHDL = true;
                    dszhzCount++;
                }
                gysz = true;
            }
            else if (tg >= smallLinJie && tg < ljDown)
            {
                // Normal runs from smallLinJie up to ljDown.
                result = CONST_XZ_ZC;
            }
            else if (tg >= ljUp)
            {
                // At or above ljUp gives the same two counts as borderline, each still limited to
                // one by gysz and isTGHDL.
                result = CONST_XZ_SG;
                if (!gysz)
                {
                    isXZYC = true;
                    xzycCount++;
                }
                if (!isTGHDL)
                {
                    isTGHDL = true;
                    dszhzCount++;
                }
                gysz = true;
            }
            else
            {
                // Below smallLinJie gives 降低 and is not counted.
                result = CONST_XZ_JD;
            }
            return result;
        }

        /// <summary>
        /// 获得XueTang结果
        /// </summary>
        /// <param name="xueTang">血糖</param>
        /// <param name="smallLinJie">正常值下界</param>
        /// <param name="bigLinJie">正常值上界</param>
        /// <param name="ljDown">临界值下界</param>
        /// <param name="ljUp">临界值上界</param>
        /// <returns>高 低 正常 临界</returns>
        public string GetXueTang(decimal xueTang, decimal smallLinJie, decimal bigLinJie, decimal ljDown, decimal ljUp)
        {
            string result = "";
            // A sentinel glucose value returns wc without validating the bounds.
            if (xueTang != weice)
            {
                // Same ordering and 0.1 gap rule as the lipid methods: smallLinJie ≤ bigLinJie ≤
                // ljDown ≤ ljUp.
                if (smallLinJie > bigLinJie || smallLinJie > ljDown || smallLinJie > ljUp || bigLinJie > ljDown || bigLinJie > ljUp || ljDown > ljUp
                    || ljDown - bigLinJie > 0.1M)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                // Here the borderline range includes both ends, [ljDown, ljUp], and its label is
                // 糖耐量低减. With bounds 3.9, 6.1, 6.1 and 7.0, both 6.1 and 7.0 are borderline. The
                // glucose factor is shared with GetTangNaiLiang and HasTangNiaoBing and adds at
                // most one.
                if (xueTang >= ljDown && xueTang <= ljUp)
                {
                    result = CONST_XT_XTSH;
                    if (!isXTYC)
                    {
                        isXTYC = true;
                        dszhzCount++;
                    }
                }
                else if (xueTang >= smallLinJie && xueTang < ljDown)
                {
                    // Normal is [smallLinJie, ljDown); with the bounds above, 5.0 is 正常血糖.
                    result = CONST_XT_ZCXT;
                }
                else if (xueTang > ljUp)
                {
                    // Only values strictly above ljUp, such as 7.1, are 高血糖. This branch uses the
                    // same isXTYC guard as the borderline case.
                    result = CONST_XT_GXT;
                    if (!isXTYC)
                    {
                        isXTYC = true;
                        dszhzCount++;
                    }
                }
                else
                {
                    // Below smallLinJie, such as 3.5, gives 低血糖, which is not counted as a
                    // metabolic factor.
                    result = CONST_XT_DXT;
                }
            }
            else
            {
                result = wc;
            }
            return result;
        }

        /// <summary>
        /// 获得胰岛素抵抗结果
        /// </summary>
        /// <param name="yiDaoSu">胰岛素</param>
        /// <param name="smallYiDaoSu">胰岛素参考值下界</param>
        /// <param name="bigYiDaoSu">胰岛素参考值上界</param>
        /// <returns>正常 抵抗</returns>
        public string GetYiDaoSuDiKang(decimal yiDaoSu, decimal smallYiDaoSu, decimal bigYiDaoSu)
        {
            string result = "";
            // A sentinel insulin value returns wc.
            if (yiDaoSu != weice)
            {
                // The lower bound is only used in this order check; the classification below
                // compares against the upper bound alone.
                if (smallYiDaoSu > bigYiDaoSu)
                {
                    result = CONST_CKZCW;
                }
                else
                {
                    // Any value below the upper bound, including one under the lower bound, is 正常;
                    // a value at or above it is 抵抗. No state is set.
                    if (yiDaoSu < bigYiDaoSu)
                    {
                        result = CONST_YDSDK_ZC;
                    }
                    else if (yiDaoSu >= bigYiDaoSu)
                    {
                        result = CONST_YDSDK_DK;
                    }
                }
            }
            else
            {
                result = wc;
            }
            return result;
        }

        /// <summary>
        /// 获取糖耐量结果
        /// </summary>
        /// <param name="tangNaiLiang">糖耐量</param>
        /// <param name="smallTangNaiLiang">参考值下</param>
        /// <param name="bigTangNaiLiang">参考值上</param>
        /// <param name="ljDown">临界值下</param>
        /// <param name="ljUp">临界值上</param>
        /// <returns>糖耐量低减 正常血糖 高血糖 低血糖</returns>
        public string GetTangNaiLiang(decimal tangNaiLiang,
            decimal smallTangNaiLiang, decimal bigTangNaiLiang,
            decimal ljDown, decimal ljUp)
        {
            string result = "";
            // A sentinel value returns wc without validating the bounds.
            if (tangNaiLiang != weice)
            {
                // Same ordering and 0.1 gap rule as GetXueTang.
                if (smallTangNaiLiang > bigTangNaiLiang || smallTangNaiLiang > ljDown || smallTangNaiLiang > ljUp || bigTangNaiLiang > ljDown || bigTangNaiLiang > ljUp || ljDown > ljUp
                    || ljDown - bigTangNaiLiang > 0.1M)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                // Uses the same ranges and labels as GetXueTang and shares its isXTYC guard, so a
                // finding in both methods still adds only one metabolic factor.
                if (tangNaiLiang >= ljDown && tangNaiLiang <= ljUp)
                {
                    result = CONST_XT_XTSH;
                    if (!isXTYC)
                    {
                        isXTYC = true;
                        dszhzCount++;
                    }
                }
                else if (tangNaiLiang >= smallTangNaiLiang && tangNaiLiang < ljDown)
                {
                    // Normal is [smallTangNaiLiang, ljDown).
                    result = CONST_XT_ZCXT;
                }
                else if (tangNaiLiang > ljUp)
                {
                    // Strictly above ljUp is 高血糖, counted under the shared glucose guard.
                    result = CONST_XT_GXT;
                    if (!isXTYC)
                    {
                        isXTYC = true;
                        dszhzCount++;
                    }
                }
                else
                {
                    // Below the normal lower bound gives 低血糖 and is not counted.
                    result = CONST_XT_DXT;
                }
            }
            else
            {
                result = wc;
            }
            return result;
        }

        /// <summary>
        /// 获得全血粘度(高切)结果
        /// </summary>
        /// <param name="nianDuValue">粘度值</param>
        /// <param name="smallValue">参考值下界</param>
        /// <param name="bigValue">参考值上界</param>
        /// <returns>升高 降低 正常</returns>
        public string GetQueXueNianDuGaoQie(decimal nianDuValue, decimal smallValue, decimal bigValue)
        {
            string result = "";
            // This method and the seven like it below (two more whole-blood viscosity methods,
            // three reduced-viscosity methods, plasma viscosity and haematocrit) feed the noce and
            // xynd counters for GetXueYeNianDu.
            if (nianDuValue != weice)
            {
                // Invalid bounds return before either counter is touched, so such a call counts
                // neither as unmeasured nor as raised.
                if (smallValue > bigValue)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (nianDuValue < smallValue)
                {
                    result = CONST_XYND_JD;
                }
                else if (nianDuValue > bigValue)
                {
                    result = CONST_XYND_SG;
                    // Only a value above the upper bound increments xynd. Values below the lower
                    // bound give 降低 but do not affect the combined result.
                    xynd++;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            else
            {
                result = wc;
                // Each sentinel call adds one to noce, with no guard against repeated calls.
                noce++;
            }
            return result;
        }

        /// <summary>
        /// 获得全血粘度(中切)结果
        /// </summary>
        /// <param name="nianDuValue">粘度值</param>
        /// <param name="smallValue">参考值下界</param>
        /// <param name="bigValue">参考值上界</param>
        /// <returns>升高 降低 正常</returns>
        public string GetQueXueNianDuZhongQie(decimal nianDuValue, decimal smallValue, decimal bigValue)
        {
            string result = "";
            // Same pattern as the high-shear method: a raised value adds to xynd, and a sentinel
            // value adds to noce.
            if (nianDuValue != weice)
            {
                if (smallValue > bigValue)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (nianDuValue < smallValue)
                {
                    result = CONST_XYND_JD;
                }
                else if (nianDuValue > bigValue)
                {
                    result = CONST_XYND_SG;
                    // One raised reading among the eight methods is enough to make GetXueYeNianDu
                    // return 升高.
                    xynd++;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            else
            {
                result = wc;
                noce++;
            }
            return result;
        }

        /// <summary>
        /// 获得全血粘度(低切)结果
        /// </summary>
        /// <param name="nianDuValue">粘度值</param>
        /// <param name="smallValue">参考值下界</param>
        /// <param name="bigValue">参考值上界</param>
        /// <returns>升高 降低 正常</returns>
        public string GetQueXueNianDuDiQie(decimal nianDuValue, decimal smallValue, decimal bigValue)
        {
            string result = "";
            // Same rules as the other viscosity methods; bounds are inclusive on both ends for 正常.
            if (nianDuValue != weice)
            {
                if (smallValue > bigValue)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (nianDuValue < smallValue)
                {
                    result = CONST_XYND_JD;
                }
                else if (nianDuValue > bigValue)
                {
                    result = CONST_XYND_SG;
                    xynd++;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            else
            {
                result = wc;
                noce++;
            }
            return result;
        }

        /// <summary>
        /// 获得全血还原粘度(高切)结果
        /// </summary>
        /// <param name="nianDuValue">粘度值</param>
        /// <param name="smallValue">参考值下界</param>
        /// <param name="bigValue">参考值上界</param>
        /// <returns>升高 降低 正常</returns>
        public string GetQueXueHuanYuanNianDuGaoQie(decimal nianDuValue, decimal smallValue, decimal bigValue)
        {
            string result = "";
            // Reduced-viscosity variant with the same counting as the whole-blood methods.
            if (nianDuValue != weice)
            {
                if (smallValue > bigValue)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (nianDuValue < smallValue)
                {
                    result = CONST_XYND_JD;
                }
                else if (nianDuValue > bigValue)
                {
                    result = CONST_XYND_SG;
                    xynd++;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            else
            {
                result = wc;
                noce++;
            }
            return result;
        }

        /// <summary>
        /// 获得全血还原粘度(中切)结果
        /// </summary>
        /// <param name="nianDuValue">粘度值</param>
        /// <param name="smallValue">参考值下界</param>
        /// <param name="bigValue">参考值上界</param>
        /// <returns>升高 降低 正常</returns>
        public string GetQueXueHuanYuanNianDuZhongQie(decimal nianDuValue, decimal smallValue, decimal bigValue)
        {
            string result = "";
            // Same pattern; a sentinel value adds to noce here as well.
            if (nianDuValue != weice)
            {
                if (smallValue > bigValue)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (nianDuValue < smallValue)
                {
                    result = CONST_XYND_JD;
                }
                else if (nianDuValue > bigValue)
                {
                    result = CONST_XYND_SG;
                    xynd++;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            else
            {
                result = wc;
                noce++;
            }
            return result;
        }

        /// <summary>
        /// 获得全血还原粘度(低切)结果
        /// </summary>
        /// <param name="nianDuValue">粘度值</param>
        /// <param name="smallValue">参考值下界</param>
        /// <param name="bigValue">参考值上界</param>
        /// <returns>升高 降低 正常</returns>
        public string GetQueXueHuanYuanNianDuDiQie(decimal nianDuValue, decimal smallValue, decimal bigValue)
        {
            string result = "";
            // Same pattern; a raised value adds to xynd.
            if (nianDuValue != weice)
            {
                if (smallValue > bigValue)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (nianDuValue < smallValue)
                {
                    result = CONST_XYND_JD;
                }
                else if (nianDuValue > bigValue)
                {
                    result = CONST_XYND_SG;
                    xynd++;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            else
            {
                result = wc;
                noce++;
            }
            return result;
        }

        /// <summary>
        /// 获得血浆粘度结果
        /// </summary>
        /// <param name="nianDuValue">粘度值</param>
        /// <param name="smallValue">参考值下界</param>
        /// <param name="bigValue">参考值上界</param>
        /// <returns>升高 降低 正常</returns>
        public string GetXueJiangNianDu(decimal nianDuValue, decimal smallValue, decimal bigValue)
        {
            string result = "";
            // Plasma viscosity uses the same counters as the whole-blood readings, so it takes
            // part in the combined result equally.
            if (nianDuValue != weice)
            {
                if (smallValue > bigValue)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (nianDuValue < smallValue)
                {
                    result = CONST_XYND_JD;
                }
                else if (nianDuValue > bigValue)
                {
                    result = CONST_XYND_SG;
                    xynd++;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            else
            {
                result = wc;
                noce++;
            }
            return result;
        }

        /// <summary>
        /// 获得红细胞压积结果
        /// </summary>
        /// <param name="nianDuValue">压积值</param>
        /// <param name="smallValue">参考值下界</param>
        /// <param name="bigValue">参考值上界</param>
        /// <returns>升高 降低 正常</returns>
        public string GetHongXiBaoYaJi(decimal nianDuValue, decimal smallValue, decimal bigValue)
        {
            string result = "";
            // Haematocrit is counted with the viscosity readings, and the eight-call total used by
            // GetXueYeNianDu includes it.
            if (nianDuValue != weice)
            {
                if (smallValue > bigValue)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (nianDuValue < smallValue)
                {
                    result = CONST_XYND_JD;
                }
                else if (nianDuValue > bigValue)
                {
                    result = CONST_XYND_SG;
                    xynd++;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            else
            {
                result = wc;
                noce++;
            }
            return result;
        }

        /// <summary>
        /// 获得血液粘度综合结果
        /// </summary>
        /// <returns>升高 正常 未测</returns>
        public string GetXueYeNianDu()
        {
            string result = "";
            // 未测 is returned only when noce is exactly 8, meaning every one of the eight methods
            // received the sentinel once. This is checked before xynd.
            if (noce == 8)
            {
                result = CONST_XYND_WC;
            }
            else
            {
                // Otherwise, any raised reading gives 升高, and everything else gives 正常. For
                // example, seven sentinel calls and one normal reading give noce 7 and 正常.
                if (xynd >= 1)
                {
                    result = CONST_XYND_SG;
                }
                else
                {
                    result = CONST_XYND_ZC;
                }
            }
            return result;
        }

        /// <summary>
        /// 获得纤维蛋白原水平结果
        /// </summary>
        /// <param name="qianWeiDanBaiYuang">纤维蛋白原指标结果</param>
        /// <param name="smallQianWeiDanBaiYuang">下界</param>
        /// <param name="bigQianWeiDanBaiYuang">上界</param>
        /// <returns>升高或降低或正常</returns>
        public string getQianWeiDanBaiYuang(decimal qianWeiDanBaiYuang, decimal smallQianWeiDanBaiYuang, decimal bigQianWeiDanBaiYuang)
        {
            string result = "";
            // A sentinel value returns wc. This method sets no state and does not take part in any
            // summary.
            if (qianWeiDanBaiYuang != weice)
            {
                // Both bounds count as normal; invalid bounds return CONST_CKZCW.
                if (smallQianWeiDanBaiYuang > bigQianWeiDanBaiYuang)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                if (qianWeiDanBaiYuang < smallQianWeiDanBaiYuang)
                {
                    result = CONST_QWDBY_JD;
                }
                else if (qianWeiDanBaiYuang > bigQianWeiDanBaiYuang)
                {
                    result = CONST_QWDBY_SG;
                }
                else
                {
                    result = CONST_QWDBY_ZC;
                }
            }
            else
            {
                result = wc;
            }
            return result;
        }

        /// <summary>
        /// 获得半胱氨酸结果
        /// </summary>
        /// <param name="anSuan">半胱氨酸结果</param>
        /// <param name="samllAnSuan">下界</param>
        /// <param name="bigAnSuan">上界</param>
        /// <returns>升高或降低或正常</returns>
        public string GetAnSuan(decimal anSuan, decimal samllAnSuan, decimal bigAnSuan)
        {
            string result = "";
            // A sentinel value returns wc; no state is set.
            if (anSuan != weice)
            {
                if (samllAnSuan > bigAnSuan)
                {
                    result = CONST_CKZCW;
                    return result;
                }
                // The upper bound is tested first, but since the bounds were already checked to be
                // ordered, the result is the same as testing the lower bound first.
                if (anSuan > bigAnSuan)
                {
                    result = CONST_BGAS_SG;
                }
                else if (anSuan < samllAnSuan)
                {
                    result = CONST_BGAS_JD;
                }
                else
                {
                    result = CONST_BGAS_ZC;
                }
            }
            else
            {
                result = wc;
            }
            return result;
        }

        /// <summary>
        /// 获得尿酸结果
        /// </summary>
        /// <param name="niaoSuan">尿酸结果</param>
        /// <param name="smallNiaoSuan">下界</param>
        /// <param name="bigNiaoSuan">上界</param>
        /// <returns>升高或降低或正常</returns>
        public string GetNiaoSuan(decimal niaoSuan, decimal smallNiaoSuan, decimal bigNiaoSuan)
        {
            // A sentinel value returns wc; no state is set.
            if (niaoSuan != weice)
            {
                // The bounds are checked inside the same if chain as the classification, so
                // invalid bounds return CONST_CKZCW before the value is compared.
                if (smallNiaoSuan > bigNiaoSuan)
                {
                    return CONST_CKZCW;
                }
                else if (niaoSuan < smallNiaoSuan)
                {
                    return CONST_NS_JD;
                }
                else if (niaoSuan > bigNiaoSuan)
                {
                    return CONST_NS_SG;
                }
                else
                {
                    return CONST_NS_ZC;
                }
            }
            else
            {
                return wc;
            }
        }

        /// <summary>
        /// 是否有冠心病
        /// </summary>
        /// <param name="isGuanXinBing">是否有冠心病</param>
        public void HasGuanXinBing(string isGuanXinBing)
        {
            // Only the exact string "是" counts; null throws. The parameter shares the field's
            // name, so this. is needed to set the field. A history of this disease marks the
            // person as high risk through isGWRQ.
            if (isGuanXinBing.Equals("是"))
            {
                this.isGuanXinBing = true;
                isGWRQ = true;
            }
        }

        /// <summary>
        /// 是否有多项综合征
        /// </summary>
        /// <param name="isDXZHZ">是否有多项综合征</param>
        public void HasDXZHZ(string isDXZHZ)
        {
            // Only the exact string "是" counts. This sets isGWRQ; it does not change dszhzCount or
            // isDXZHZResult.
            if (isDXZHZ.Equals("是"))
            {
                isDXZHZJZS = true;
                isGWRQ = true;
            }
        }

        /// <summary>
        /// 是否患有脑卒中
        /// </summary>
        /// <param name="isNaoCuZhong">是否患有脑卒中</param>
        public void HasNaoCuZhong(string isNaoCuZhong)
        {
            // Same rule as HasGuanXinBing: an exact "是" sets the field through this. and marks the
            // person as high risk.
            if (isNaoCuZhong.Equals("是"))
            {
                this.isNaoCuZhong = true;
                isGWRQ = true;
            }
        }

        /// <summary>
        /// 是否有高血压
        /// </summary>
        /// <param name="isGaoXueYa">是否有高血压</param>
        public void HasGaoXueYa(string isGaoXueYa)
        {
            // An exact "是" counts the blood-pressure factor, sharing the isXYYC guard with
            // GetXueYa, so a diagnosis plus a high reading still adds one.
            if (isGaoXueYa.Equals("是"))
            {
                if (!isXYYC)
                {
                    isXYYC = true;
                    dszhzCount++;
                }
            }
        }

        /// <summary>
        /// 是否有糖尿病
        /// </summary>
        /// <param name="isTangNiaoBing">是否有糖尿病</param>
        public void HasTangNiaoBing(string isTangNiaoBing)
        {
            // An exact "是" counts the glucose factor, sharing the isXTYC guard with GetXueTang and
            // GetTangNaiLiang.
            if (isTangNiaoBing.Equals("是"))
            {
                if (!isXTYC)
                {
                    isXTYC = true;
                    dszhzCount++;
                }
            }
        }

        /// <summary>
        /// 是否为多项综合征
        /// </summary>
        /// <returns>是多项综合征返回true</returns>
        public bool isDXZHZ()
        {
            // Three or more metabolic factors make a syndrome. For example, a pressure of 130/80,
            // an overweight BMI and a high TG give dszhzCount 3, so this sets isDXZHZResult and
            // returns true.
            if (dszhzCount >= 3)
            {
                isDXZHZResult = true;
                return true;
            }
            else
            {
                // With one or two factors, this call sets isGWRQ as a side effect. It therefore
                // has to run before isDXZHZ_Gwrq and isDXZHZ_Dwrq for them to see both this and
                // isDXZHZResult.
                if (dszhzCount >= 1)
                {
                    isGWRQ = true;
                }
                return false;
            }
        }

        /// <summary>
        /// 是否高危人群
        /// </summary>
        /// <param name="age">年龄</param>
        /// <returns>高危返回true</returns>
        public bool isDXZHZ_Gwrq(int age)
        {
            // An age above 50 is always high risk, whatever the flags say; an age of exactly 50
            // falls through to the flag test.
            if (age > 50)
            {
                return true;
            }
            else
            {
                // Below that age, high risk needs isGWRQ and no syndrome result. With two factors
                // and age 45, isDXZHZ sets isGWRQ, so this returns true.
                if (!isDXZHZResult && isGWRQ)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否低度人群
        /// </summary>
        /// <returns>低度返回true</returns>
        public bool isDXZHZ_Dwrq()
        {
            // Low risk means neither a syndrome result nor a high-risk mark. Age is not
            // considered, so a person over 50 with no flags gets true here and also true from
            // isDXZHZ_Gwrq.
            if (!isDXZHZResult && !isGWRQ)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得危险度正常 或 危险度增加 或 危险度高 或 危险度极高
        /// </summary>
        /// <returns>危险度结果</returns>
        public string Get_FSDXZHZ_WXD()
        {
            // The checks run in order of rising risk and later matches overwrite earlier ones, so
            // the highest matching level wins. If both waist flags or several weight flags are set
            // by repeated calls, the worst pair decides. If no weight or no waist flag is set, the
            // result is the empty string.
            string result = "";
            if (tzzc && ywzc)
            {
                result = CONST_DXZHZ_WXDZC;
            }
            // Normal or light weight with a large waist, or overweight with a normal waist, gives
            // 危险度增加.
            if ((tzzc && ywgd) || (tzcz && ywzc))
            {
                result = CONST_DXZHZ_WXDZJ;
            }
            // Overweight with a large waist, or obese with a normal waist, gives 危险度高.
            if ((tzcz && ywgd) || (tzfp && ywzc))
            {
                result = CONST_DXZHZ_WXDG;
            }
            // Obese with a large waist gives 危险度极高.
            if (tzfp && ywgd)
            {
                result = CONST_DXZHZ_WXDJG;
            }
            return result;
        }

        /// <summary>
        /// 获得多项综合征危险度附加结果
        /// </summary>
        /// <returns>空字符串</returns>
        public string Get_DXZHZ_WXDFJ()
        {
            string result = "";

            return result;
        }

        /// <summary>
        /// 骨质疏松分类结果
        /// </summary>
        /// <param name="glfzbzc">股骨颈得分标准差结果</param>
        /// <param name="zcup">骨量正常上界</param>
        /// <param name="gljsup">骨量减少上界</param>
        /// <param name="qdup">轻度骨质疏松症上界</param>
        /// <param name="zdup">中度骨质疏松症上界</param>
        /// <returns>分类结果</returns>
        public string Get_GZSS(decimal glfzbzc, decimal zcup, decimal gljsup, decimal qdup, decimal zdup)
        {
            string result = "";
            // No sentinel check and no bounds validation are done; the ranges are tested in
            // ascending order, so zcup ≤ gljsup ≤ qdup ≤ zdup is assumed. With bounds 1, 2.5, 3.5
            // and 4.5, a value of 2.7 gives 轻度骨质疏松症.
            if (glfzbzc < zcup)
            {
                result = CONST_GZSS_ZCGL;
            }
            else if (glfzbzc >= zcup && glfzbzc < gljsup)
            {
                result = CONST_GZSS_GLJS;
            }
            else if (glfzbzc >= gljsup && glfzbzc < qdup)
            {
                result = CONST_GZSS_QDGZSSZ;
            }
            else if (glfzbzc >= qdup && glfzbzc < zdup)
            {
                result = CONST_GZSS_ZDGZSSZ;
            }
            else
            {
                // Any value at or above zdup is 重度骨质疏松症, and so is any value the earlier ranges
                // miss if the bounds are out of order.
                result = CONST_GZSS_ZHDGZSS;
            }
            return result;
        }

        /// <summary>
        ///  根据TC、TG、HDL、LDL异常项数确定血脂综合结果
        /// </summary>
        /// <returns>血脂综合结果</returns>
        public string Get_Xzyc_Result()
        {
            string result = "";
            // Two or more abnormal lipid items give the general 血脂异常.
            if (xzycCount >= 2)
            {
                result = CONST_XZZH_XZYC;
            }
            else if (xzycCount == 1)
            {
                // With exactly one item counted, exactly one item flag is set, because each flag
                // raises xzycCount only when it first turns true. So just one of these four tests
                // matches and names that item.
                if (zdgc)
                {
                    result = CONST_XZZH_TC;
                }

                if (gysz)
                {
                    result = CONST_XZZH_TG;
                }

                if (gmdzdb)
                {
                    result = CONST_XZZH_HDL;
                }

                if (dmdzdb)
                {
                    result = CONST_XZZH_LDL;
                }
            }
            else
            {
                // Zero items gives 血脂正常. This also happens when no lipid method ran, or when every
                // lipid value was the sentinel or had invalid bounds.
                result = CONST_XZZH_XZZC;
            }
            return result;
        }
    }
}
