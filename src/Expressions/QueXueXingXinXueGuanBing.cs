/*
 * Turns one person's inputs, passed in through mostly write-only setters, into risk values looked
 * up in fixed tables that branch on whether sex is "男". SetSameSexWeiXianXing must run before
 * GetSameSexWeiXianXing, because the getter only returns the field that method stores.
 * GetGoodWeiXianXing bands age alone. GetPeopleWeiXianXing adds integer points from age, bmi, sbp,
 * xiYan, tc and tangNiaoBing, then hands the total to GetWeiXianXing, which maps it to a value and
 * also leaves it in zfs for the Zfs property. GetBMI is a standalone helper and does not touch the
 * bmi field, so callers must pass its result to Bmi themselves.
 */
using System;

namespace Expressions
{
    public class QueXueXingXinXueGuanBing
    {
        /// <summary>
        /// Sex starts as empty text so the Trim calls in the calculations don't meet null. An empty
        /// sex, like any other value that is not "男", falls into the second branch of every table.
        /// sg, tz, zfs and sameSexWeiXianXing keep the decimal default of 0.
        /// </summary>
        public QueXueXingXinXueGuanBing()
        {
            sex = "";
            age =0; 
            sbp = 0.0m;
            bmi = 0.0m;
            tc = 0.0m;
            xiYan = 0;
            tangNiaoBing = 0;
        }
        /// <summary>
        /// Written only by SetSameSexWeiXianXing, so it reads 0 until that method has run.
        /// </summary>
        private decimal sameSexWeiXianXing;
        private string sex;
        private int age;
        private decimal sbp;
        private decimal sg;
        private decimal tz;
        /// <summary>
        /// Holds the last point total from GetWeiXianXing as a decimal; it can also be overwritten
        /// through Zfs.
        /// </summary>
        private decimal zfs;
        private decimal bmi;
        private decimal tc;
        /// <summary>
        /// The XiYan and TangNiaoBing setters keep these at 0 or 1. The scoring only tests for 0,
        /// so any other value counts as set.
        /// </summary>
        private int xiYan;
        private int tangNiaoBing;

        /// <summary>
        /// 计算 同性的 缺血性心血管病的 危险性
        /// </summary>
        public void SetSameSexWeiXianXing()
        {
            // Trim lets a padded "男" still match, and a null sex would throw here. Bands are
            // inclusive five-year steps, with under 35 and 60 and above as the open ends. For
            // example, age 52 in this branch gives 2.6 and age 60 gives 3.9.
            if (sex.Trim() == "男")
            {
                if (age < 35)
                {
                    sameSexWeiXianXing = 0.5m;
                }
                else if (age >= 35 && age <= 39)
                {
                    sameSexWeiXianXing = 1.0m;
                }
                else if (age >= 40 && age <= 44)
                {
                    sameSexWeiXianXing = 1.4m;
                }
                else if (age >= 45 && age <= 49)
                {
                    sameSexWeiXianXing = 1.9m;
                }
                else if (age >= 50 && age <= 54)
                {
                    sameSexWeiXianXing = 2.6m;
                }
                else if (age >= 55 && age <= 59)
                {
                    sameSexWeiXianXing = 3.6m;
                }
                else
                {
                    sameSexWeiXianXing = 3.9m;
                }


            }
            else
            {
                // Uses the same bands for every other sex value; age 52 gives 0.9 here, and any
                // age from 60 up gives 2.1.
                if (age < 35)
                {
                    sameSexWeiXianXing = 0.2m;
                }
                else if (age >= 35 && age <= 39)
                {
                    sameSexWeiXianXing = 0.3m;
                }
                else if (age >= 40 && age <= 44)
                {
                    sameSexWeiXianXing = 0.4m;
                }
                else if (age >= 45 && age <= 49)
                {
                    sameSexWeiXianXing = 0.6m;
                }
                else if (age >= 50 && age <= 54)
                {
                    sameSexWeiXianXing = 0.9m;
                }
                else if (age >= 55 && age <= 59)
                {
                    sameSexWeiXianXing = 1.4m;
                }
                else
                {
                    sameSexWeiXianXing = 2.1m;
                }

            }
        }

        /// <summary>
        ///  返回 同性的 缺血性心血管病 的 危险性
        /// </summary>
        /// <returns></returns>
        public decimal GetSameSexWeiXianXing()
        {
            return sameSexWeiXianXing;
        }

        /// <summary>
        ///  计算 同性的 缺血性心血管病的 优势人群的 危险性
        /// </summary>
        /// <returns></returns>
        public decimal GetGoodWeiXianXing()
        {
            // Every age falls into some band below, so the starting 0 is never returned.
            decimal s = 0.0m;
            if (sex.Trim() == "男")
            {
                // This test stands on its own, outside the else-if chain that follows. For an age
                // under 35 none of the chain's bands match, so s keeps 0.2.
                if (age < 35)
                {
                    s = 0.2m;
                }

                if (age >= 35 && age <= 39)
                {
                    s = 0.3m;
                }
                else if (age >= 40 && age <= 44)
                {
                    s = 0.4m;
                }
                else if (age >= 45 && age <= 49)
                {
                    s = 0.5m;
                }
                else if (age >= 50 && age <= 54)
                {
                    s = 0.7m;
                }
                else if (age >= 55 && age <= 59)
                {
                    s = 1.0m;
                }
                else if (age > 59)
                {
                    s = 1.2m;
                }

            }
            else
            {
                // Under 35, 35–39 and 40–44 all give 0.1. The age <= 39 test needs no lower bound
                // because ages under 35 were already taken by the first test.
                if (age < 35)
                {
                    s = 0.1m;
                }
                else if (age <= 39)
                {
                    s = 0.1m;
                }
                else if (age >= 40 && age <= 44)
                {
                    s = 0.1m;
                }
                else if (age >= 45 && age <= 49)
                {
                    s = 0.2m;
                }
                else if (age >= 50 && age <= 54)
                {
                    s = 0.3m;
                }
                else if (age >= 55 && age < 60)
                {
                    s = 0.5m;
                }
                else
                {
                    s = 0.7m;
                }

            }
            return s;
        }

        /// <summary>
        /// 计算 同性的 缺血性心血管病的 普通人群的 危险性
        /// </summary>
        /// <returns></returns>
        public decimal GetPeopleWeiXianXing()
        {
            // Points accumulate in df. Both branches score the same categories but weight three of
            // them differently: sbp adds up to 8 for "男" and up to 4 otherwise, xiYan adds 2
            // versus 1, and tangNiaoBing adds 1 versus 2.
            int df = 0;
            if (sex.Trim() == "男")
            {
                // As in GetGoodWeiXianXing, this test is separate from the chain below. An age
                // under 35 keeps df at -1 because no later band matches.
                if (age < 35)
                {
                    df = -1;
                }

                if (age >= 35 && age <= 39)
                {
                    df = 0;
                }
                else if (age >= 40 && age <= 44)
                {
                    df = 1;
                }
                else if (age >= 45 && age <= 49)
                {
                    df = 2;
                }
                else if (age >= 50 && age <= 54)
                {
                    df = 3;
                }
                else if (age >= 55 && age <= 59)
                {
                    df = 4;
                }
                else if (age > 59)
                {
                    df = 5;
                }

                // An unbounded bmi of 0 or below also lands in the first band and adds nothing; 24
                // up to but not including 28 adds 1, and 28 or more adds 2.
                if (bmi < 24)
                {
                    df = df + 0;
                }
                else if (bmi >= 24 && bmi < 28)
                {
                    df += 1;
                }
                else if (bmi >= 28)
                {
                    df += 2;
                }

                // Below 120 subtracts 2, so the "男" total can reach -3 (age under 35, bmi under
                // 24, sbp under 120). With every maximum it reaches 19.
                if (sbp < 120)
                {
                    df += -2;
                }
                else if (sbp >= 120 && sbp < 130)
                {
                    df = df + 0;
                }
                else if (sbp >= 130 && sbp < 140)
                {
                    df = df + 1;
                }
                else if (sbp >= 140 && sbp < 160)
                {
                    df += 2;
                }
                else if (sbp >= 160 && sbp < 180)
                {
                    df += 5;
                }
                else if (sbp >= 180)
                {
                    df += 8;
                }

                if (xiYan == 0)
                {
                    df = df + 0;
                }
                else
                {
                    df += 2;
                }

                // A tc of exactly 5.20 already earns the point.
                if (tc < 5.20m)
                {
                    df = df + 0;
                }
                else
                {
                    df = df + 1;
                }

                if (tangNiaoBing == 0)
                {
                    df = df + 0;
                }
                else
                {
                    df = df + 1;
                }

            }
            else
            {
                // Worked example for this branch: age 47 gives 2, bmi 22 adds 0, sbp 115 subtracts
                // 2, no smoking and tc 4.8 add nothing, and tangNiaoBing adds 2. That makes df 2,
                // for which the table returns 0.5.
                if (age < 35)
                {
                    df = -1;
                }
                else if (age >= 35 && age <= 39)
                {
                    df = 0;
                }
                else if (age >= 40 && age <= 44)
                {
                    df = 1;
                }
                else if (age >= 45 && age <= 49)
                {
                    df = 2;
                }
                else if (age >= 50 && age <= 54)
                {
                    df = 3;
                }
                else if (age >= 55 && age <= 59)
                {
                    df =4 ;
                }
                else if (age > 59)
                {
                    df= 5;
                }
                if (bmi < 24)
                {
                    df = df + 0;
                }
                else if (bmi >= 24 && bmi < 28)
                {
                    df +=1;
                }
                else if (bmi >= 28)
                {
                    df += 2;
                }

                // Weights here stop at 4 for sbp of 180 and above, so this branch's total ranges
                // from -3 to 15.
                if (sbp < 120)
                {
                    df += -2;
                }
                else if (sbp >= 120 && sbp < 130)
                {
                    df = df + 0;
                }
                else if (sbp >= 130 && sbp < 140)
                {
                    df =df+ 1;
                }
                else if (sbp >= 140 && sbp < 160)
                {
                    df = df +2;
                }
                else if (sbp >= 160 && sbp < 180)
                {
                    df = df +3;
                }
                else if (sbp >= 180)
                {
                    df =df +4;
                }
                if (xiYan == 0)
                {
                    df = df + 0;
                }
                else
                {
                    df += 1;
                }

                if (tc < 5.20m)
                {
                    df= df+ 0;
                }
                else
                {
                    df += 1;
                }

                if (tangNiaoBing == 0)
                {
                    df = df + 0;
                }
                else
                {
                    df = df + 2;
                }

            }
            // Worked example for "男": age 52 gives 3, bmi 25 adds 1, sbp 145 adds 2, a smoker adds
            // 2, tc 5.5 adds 1 and tangNiaoBing 0 adds nothing. That makes df 9, and
            // GetWeiXianXing returns 7.3.
            return GetWeiXianXing(df);
        }

        /// <summary>
        /// 根据 打分 计算危险性
        /// </summary>
        /// <param name="df"></param>
        /// <returns></returns>
        private decimal GetWeiXianXing(int df)
        {
            // Maps a point total to a value by exact lookup between two open ends. The "男" table
            // treats -2 and below alike and caps at 17 and above. The other table gives -3 and -2
            // the same 0.1 and caps at 13 and above.
            decimal wxx = 0.0m;
            if (sex.Trim() == "男")
            {
                // df > -2 && df <= -1 only admits -1, since df is an integer.
                if (df <= -2)
                {
                    wxx = 0.2m;
                }
                else if (df > -2 && df <= -1)
                {
                    wxx = 0.3m;
                }
                else if (df == 0)
                {
                    wxx = 0.5m;
                }
                else if (df == 1)
                {
                    wxx = 0.6m;
                }
                else if (df == 2)
                {
                    wxx = 0.8m;
                }
                else if (df == 3)
                {
                    wxx = 1.1m;
                }
                else if (df == 4)
                {
                    wxx = 1.5m;
                }
                else if (df == 5)
                {
                    wxx = 2.1m;
                }
                else if (df == 6)
                {
                    wxx = 2.9m;
                }
                else if (df == 7)
                {
                    wxx = 3.9m;
                }
                else if (df == 8)
                {
                    wxx = 5.4m;
                }
                else if (df == 9)
                {
                    wxx = 7.3m;
                }
                else if (df == 10)
                {
                    wxx = 9.7m;
                }
                else if (df == 11)
                {
                    wxx = 12.8m;
                }
                else if (df == 12)
                {
                    wxx = 16.8m;
                }
                else if (df == 13)
                {
                    wxx = 21.7m;
                }
                else if (df == 14)
                {
                    wxx = 27.7m;
                }
                else if (df == 15)
                {
                    wxx = 35.3m;
                }
                else if (df == 16)
                {
                    wxx = 44.3m;
                }
                else if (df >= 17)
                {

                    wxx = 52.6m;
                }
            }
            else
            {
                if (df <= -3)
                {
                    wxx = 0.1m;
                }
                else if (df > -3 && df <= -2)
                {
                    wxx = 0.1m;
                }
                else if (df == -1)
                {
                    wxx = 0.2m;
                }
                else if (df == 0)
                {
                    wxx = 0.2m;
                }
                else if (df == 1)
                {
                    wxx = 0.3m;
                }
                else if (df == 2)
                {
                    wxx = 0.5m;
                }
                else if (df == 3)
                {
                    wxx = 0.8m;
                }
                else if (df == 4)
                {
                    wxx = 1.2m;
                }
                else if (df == 5)
                {
                    wxx = 1.8m;
                }
                else if (df == 6)
                {
                    wxx = 2.8m;
                }
                else if (df == 7)
                {
                    wxx = 4.4m;
                }
                else if (df == 8)
                {
                    wxx = 6.8m;
                }
                else if (df == 9)
                {
                    wxx = 10.3m;
                }
                else if (df == 10)
                {
                    wxx = 15.6m;
                }
                else if (df == 11)
                {
                    wxx = 23.0m;
                }
                else if (df == 12)
                {
                    wxx = 32.7m;
                }
                else if (df >= 13)
                {
                    wxx = 43.1m;
                }
            }
            // As a side effect the total is kept in zfs, so Zfs reads the score of the most recent
            // GetPeopleWeiXianXing call, or 0 before any such call.
            zfs = df;
            return wxx;
        }

        /// <summary>
        /// Write-only; sex is read only through the Trim comparisons in the calculation methods.
        /// </summary>
        public string Sex
        {
            set { sex = value; }
        }

        public int Age
        {
            set { age = value; }
        }

        public decimal Sbp
        {
            set { sbp = value; }
        }
        public decimal Sg
        {
            get { return sg; }
            set { sg = value; }
        }

        public decimal Tz
        {
            get { return tz; }
            set { tz = value; }
        }

        /// <summary>
        /// This is the value the scoring compares with 24 and 28; GetBMI does not set it.
        /// </summary>
        public decimal Bmi
        {
            get { return bmi; }
            set { bmi = value; }
        }

        public decimal TC
        {
            set { tc = value; }
        }

        public string XiYan
        {
            set 
            {
                // Only the exact text "是" sets 1; any other text, including a padded "是 ", sets 0.
                // A null value throws here, since Equals is called on it.
                if (value.Equals("是"))
                {
                    xiYan = 1;
                }
                else
                {
                    xiYan = 0;
                }
            }
        }

        public string TangNiaoBing
        {
            set 
            {
                // Same rule as XiYan: only the exact text "是" counts as 1.
                if (value.Equals("是"))
                {
                    tangNiaoBing = 1;
                }
                else
                {
                    tangNiaoBing = 0;
                }
            }
        }

        /// <summary>
        /// Can be overwritten from outside, but the next GetPeopleWeiXianXing call replaces it.
        /// </summary>
        public decimal Zfs
        {
            get { return zfs; }
            set { zfs = value; }
        }

        /// <summary>
        /// 计算 BMI
        /// </summary>
        public decimal GetBMI(decimal tiZhong,decimal shenGao)
        {
            // The local bmi hides the field, so the result is only returned. For example, 70 and
            // 1.75 give 70 / 3.0625 ≈ 22.86. The scale follows whatever units the caller passes.
            decimal bmi = 0.00m;
            // A zero or negative height or weight returns 0 instead of dividing, and a bmi of 0
            // then scores in the lowest band.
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
