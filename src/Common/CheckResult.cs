/*
 * Grades blood pressure and body-mass index by threshold checks run in a fixed order. Low or
 * special cases are tested first, then the grades from the most severe down. The first match wins,
 * so the worse of the two pressures decides the grade.
 */
namespace Common
{
    /// <summary>
    /// 血压分级与体重指数分组（《中国高血压防治指南》、中国成人BMI标准）
    /// </summary>
    public class CheckResult
    {
        /// <summary>
        /// 血压分级：低血压、理想血压、正常血压、正常高值、Ⅰ级高血压、Ⅱ级高血压、Ⅲ级高血压；收缩压与舒张压分属不同级别时取高者
        /// </summary>
        public string GetXueYa(decimal SBP, decimal DBP)
        {
            if (SBP < 90 && DBP < 60) return "低血压";
            // Example: 150/95 is not low and reaches neither 180/110 nor 160/100, but it meets
            // 140, so it is Ⅰ级高血压.
            if (SBP >= 180 || DBP >= 110) return "Ⅲ级高血压";
            if (SBP >= 160 || DBP >= 100) return "Ⅱ级高血压";
            if (SBP >= 140 || DBP >= 90) return "Ⅰ级高血压";
            if (SBP >= 130 || DBP >= 85) return "正常高值";
            if (SBP >= 120 || DBP >= 80) return "正常血压";
            return "理想血压";
        }

        /// <summary>
        /// 血压分级（2005年修订版指南）：低血压、正常血压、正常高值、Ⅰ～Ⅲ级高血压、单纯收缩期高血压
        /// </summary>
        public string GetXueYa_200616(decimal SBP, decimal DBP)
        {
            if (SBP < 90 && DBP < 60) return "低血压";
            // This is tested before the grades, so 185/85 is 单纯收缩期高血压 while 185/95 falls through
            // to Ⅲ级高血压.
            if (SBP >= 140 && DBP < 90) return "单纯收缩期高血压";
            if (SBP >= 180 || DBP >= 110) return "Ⅲ级高血压";
            if (SBP >= 160 || DBP >= 100) return "Ⅱ级高血压";
            if (SBP >= 140 || DBP >= 90) return "Ⅰ级高血压";
            if (SBP >= 120 || DBP >= 80) return "正常高值";
            return "正常血压";
        }

        /// <summary>
        /// 体重指数：体重(kg)除以身高(m)的平方；身高不大于0时为0
        /// </summary>
        public decimal GetBMI(decimal tiZhong, decimal shenGao)
        {
            // Height is in metres: 70 kg at 1.75 gives 70 / 3.0625 ≈ 22.86.
            return shenGao > 0 ? tiZhong / (shenGao * shenGao) : 0;
        }

        /// <summary>
        /// 体重指数分组：较轻（&lt;18.5）、正常（18.5～23.9）、超重（24～27.9）、肥胖（≥28）
        /// </summary>
        public string GetBMIGroup(decimal tiZhong, decimal shenGao)
        {
            // A zero or negative height makes the index 0, which lands in 较轻.
            decimal bmi = GetBMI(tiZhong, shenGao);
            if (bmi < 18.5m) return "较轻";
            if (bmi < 24m) return "正常";
            if (bmi < 28m) return "超重";
            return "肥胖";
        }
    }
}
