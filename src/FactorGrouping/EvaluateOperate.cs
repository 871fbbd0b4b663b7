/*
 * Holds a flat set of integer FID values, one per factor, each kept in a private field and exposed
 * through a plain get/set property with no checks. Construction runs Initialize, which assigns
 * fixed numbers to fourteen of the fields; every other field starts at the int default of 0 until
 * a caller sets it. No method in the class reads the values back or combines them, so it only
 * carries these numbers for other code to read and override. Each instance has its own copy of
 * every value, and the class keeps no static or shared state.
 */
using log4net;

namespace FactorGrouping
{
    /// <summary>
    /// ----摘要说明:
    ///--评估组件 评估操作请原主版本后托
    /// /// </summary>
    public class EvaluateOperate
    {/// <summary>
       /// 收缩压
       /// </summary>
        private int sbpFid;
        /// <summary>
        /// Like every property below, this passes straight through to its private field. The getter
        /// returns whatever was last stored, and the setter accepts any int, including zero and
        /// negatives, with no range check. Initialize does not assign sbpFid, so a new instance
        /// reports 0 here.
        /// </summary>
        public int SbpFid
        {
            // Returns the stored int as is. Reading never falls back to a preset or looks anything
            // up.
            get { return sbpFid; }
            // Overwrites the field unconditionally. After repeated sets, only the last value
            // remains.
            set { sbpFid = value; }
        }
        /// <summary>
        /// 舒张压
        /// </summary>
        private int dbpFid;
        /// <summary>
        /// Independent of SbpFid: changing one never affects the other, and both read 0 until a
        /// caller assigns them.
        /// </summary>
        public int DbpFid
        {
            get { return dbpFid; }
            set { dbpFid = value; }
        }
        /// <summary>
        /// 血压 FID
        /// </summary>
        private int xueyaFid;
        /// <summary>
        /// Stored on its own, not derived from SbpFid or DbpFid. A caller that wants the three kept
        /// consistent must set each one.
        /// </summary>
        public int XueyaFid
        {
            get { return xueyaFid; }
            set { xueyaFid = value; }
        }
        /// <summary>
        /// 心率 FID
        /// </summary>
        private int xinlvFid;
        /// <summary>
        /// Defaults to 0. Initialize leaves it alone, so a caller that needs a nonzero FID here
        /// must set it after construction.
        /// </summary>
        public int XinlvFid
        {
            get { return xinlvFid; }
            set { xinlvFid = value; }
        }

        /// <summary>
        /// 身高
        /// </summary>
        private int sgFid;
        /// <summary>
        /// Initialize sets this to 124, so new EvaluateOperate().SgFid returns 124 until the setter
        /// replaces it.
        /// </summary>
        public int SgFid
        {
            get { return sgFid; }
            set { sgFid = value; }
        }
        /// <summary>
        /// 体重
        /// </summary>
        private int tzFid;
        /// <summary>
        /// Starts at 104 after construction. Assigning TzFid = 5 and then reading it gives 5, and
        /// the 104 does not come back, because only the constructor runs Initialize.
        /// </summary>
        public int TzFid
        {
            get { return tzFid; }
            set { tzFid = value; }
        }

        /// <summary>
        /// 体重身份证 FID
        /// </summary>
        private int tzZsfzFid;
        /// <summary>
        /// Preset to 25 by Initialize. It shares no storage with TzFid, so the two numbers can be
        /// changed independently.
        /// </summary>
        public int TzZsfzFid
        {
            get { return tzZsfzFid; }
            set { tzZsfzFid = value; }
        }
        /// <summary>
        /// 体重自测FP组 FID
        /// </summary>
        private int tzCZFPGroupFid;
        /// <summary>
        /// Not assigned in Initialize, so it reads 0 while its neighbours TzFid and TzZsfzFid start
        /// at 104 and 25.
        /// </summary>
        public int TzCZFPGroupFid
        {
            get { return tzCZFPGroupFid; }
            set { tzCZFPGroupFid = value; }
        }
        /// <summary>
        /// 腰围
        /// </summary>
        private int ywFid;
        /// <summary>
        /// Preset to 61. Together with TwFid (137) and YtbFid (27), it is one of three adjacent
        /// values that Initialize assigns in a row.
        /// </summary>
        public int YwFid
        {
            get { return ywFid; }
            set { ywFid = value; }
        }

        /// <summary>
        /// 体围
        /// </summary>
        private int twFid;
        public int TwFid
        {
            get { return twFid; }
            set { twFid = value; }
        }
        /// <summary>
        /// 腰臀比
        /// </summary>
        private int ytbFid;
        /// <summary>
        /// Holds its own preset FID of 27, not a ratio computed from YwFid and TwFid; no code here
        /// divides or combines those two.
        /// </summary>
        public int YtbFid
        {
            get { return ytbFid; }
            set { ytbFid = value; }
        }

        /// <summary>
        /// 特称轮
        /// </summary>
        private int tcFid;
        /// <summary>
        /// Reads 0 by default. An unset int field also holds 0, so a reader cannot tell an explicit
        /// assignment of 0 from a value that was never set.
        /// </summary>
        public int TcFid
        {
            get { return tcFid; }
            set { tcFid = value; }
        }
        /// <summary>
        /// 低脱密度脂蛋白
        /// </summary>
        private int ldlcFid;
        /// <summary>
        /// LdlcFid and HdlcFid are separate fields with separate setters. Nothing stops both from
        /// being given the same number, and the class enforces no uniqueness across any of its
        /// FIDs.
        /// </summary>
        public int LdlcFid
        {
            get { return ldlcFid; }
            set { ldlcFid = value; }
        }
        /// <summary>
        /// 高脱密度脂蛋白
        /// </summary>
        private int hdlcFid;
        public int HdlcFid
        {
            get { return hdlcFid; }
            set { hdlcFid = value; }
        }

        /// <summary>
        /// 甘油三脂
        /// </summary>
        private int tgFid;
        public int TgFid
        {
            get { return tgFid; }
            set { tgFid = value; }
        }
        /// <summary>
        /// 空腹血糖
        /// </summary>
        private int fpgFid;
        public int FpgFid
        {
            get { return fpgFid; }
            set { fpgFid = value; }
        }

        /// <summary>
        /// 空腹胰岛素
        /// </summary>
        private int finsFid;
        public int FinsFid
        {
            get { return finsFid; }
            set { finsFid = value; }
        }
        /// <summary>
        /// 糖化血红蛋白
        /// </summary>
        private int tnlFid;
        public int TnlFid
        {
            get { return tnlFid; }
            set { tnlFid = value; }
        }
        /// <summary>
        /// 颈动脉斑块--高切阻--粥内硬化
        /// </summary>
        private int queXueNianDuGaoQieFid;
        /// <summary>
        /// The three QueXueNianDu properties and the three QueXueHuanYuanNianDu properties below
        /// are six distinct fields. Initialize leaves all six at 0, so each must be set on its own.
        /// </summary>
        public int QueXueNianDuGaoQieFid
        {
            get { return queXueNianDuGaoQieFid; }
            set { queXueNianDuGaoQieFid = value; }
        }
        /// <summary>
        /// 颈动脉斑块--中切阻--粥内或伴有钙化或溃疡
        /// </summary>
        private int queXueNianDuZhongQieFid;
        public int QueXueNianDuZhongQieFid
        {
            get { return queXueNianDuZhongQieFid; }
            set { queXueNianDuZhongQieFid = value; }
        }
        /// <summary>
        /// 颈动脉斑块--低切阻--粥样硬化
        /// </summary>
        private int queXueNianDuDiQieFid;
        public int QueXueNianDuDiQieFid
        {
            get { return queXueNianDuDiQieFid; }
            set { queXueNianDuDiQieFid = value; }
        }
        /// <summary>
        /// 颈动脉斑块--恢复--高切阻--粥内硬化
        /// </summary>
        private int queXueHuanYuanNianDuGaoQieFid;
        public int QueXueHuanYuanNianDuGaoQieFid
        {
            get { return queXueHuanYuanNianDuGaoQieFid; }
            set { queXueHuanYuanNianDuGaoQieFid = value; }
        }
        /// <summary>
        /// 颈动脉斑块--恢复--中切阻--粥内或伴有钙化或溃疡
        /// </summary>
        private int queXueHuanYuanNianDuZhongQieFid;
        public int QueXueHuanYuanNianDuZhongQieFid
        {
            get { return queXueHuanYuanNianDuZhongQieFid; }
            set { queXueHuanYuanNianDuZhongQieFid = value; }
        }
        /// <summary>
        /// 颈动脉斑块--恢复--低切阻--粥样硬化
        /// </summary>
        private int queXueHuanYuanNianDuDiQieFid;
        public int QueXueHuanYuanNianDuDiQieFid
        {
            get { return queXueHuanYuanNianDuDiQieFid; }
            set { queXueHuanYuanNianDuDiQieFid = value; }
        }
        /// <summary>
        /// 颈动脉斑块--向交粥样硬化
        /// </summary>
        private int xueJiangNianDuFid;
        public int XueJiangNianDuFid
        {
            get { return xueJiangNianDuFid; }
            set { xueJiangNianDuFid = value; }
        }
        /// <summary>
        /// 颈动脉斑块--颅内血管钙化Agatston积分--颈内动脉虹吸部 
        /// </summary>
        private int hongXiBaoYaJiFid;
        public int HongXiBaoYaJiFid
        {
            get { return hongXiBaoYaJiFid; }
            set { hongXiBaoYaJiFid = value; }
        }
        /// <summary>
        /// 血液粘度
        /// </summary>
        private int xueYeNianDuFid;
        public int XueYeNianDuFid
        {
            get { return xueYeNianDuFid; }
            set { xueYeNianDuFid = value; }
        }

        /// <summary>
        /// 唯一单白原
        /// </summary>
        private int qianWeiDanBaiYuangFid;
        public int QianWeiDanBaiYuangFid
        {
            get { return qianWeiDanBaiYuangFid; }
            set { qianWeiDanBaiYuangFid = value; }
        }

        /// <summary>
        /// 尿酸
        /// </summary>
        private int anSuanFid;
        /// <summary>
        /// AnSuanFid and NiaoSuanFid are unrelated storage slots despite their similar names;
        /// assigning one does not touch the other.
        /// </summary>
        public int AnSuanFid
        {
            get { return anSuanFid; }
            set { anSuanFid = value; }
        }
        /// <summary>
        /// 尿白
        /// </summary>
        private int niaoSuanFid;
        public int NiaoSuanFid
        {
            get { return niaoSuanFid; }
            set { niaoSuanFid = value; }
        }

        /// <summary>
        /// 广罩酸酸
        /// </summary>
        private int gZSSFid;
        public int GZSSFid
        {
            get { return gZSSFid; }
            set { gZSSFid = value; }
        }

        /// <summary>
        /// 现征样本
        /// </summary>
        private int xzycFid;
        public int XzycFid
        {
            get { return xzycFid; }
            set { xzycFid = value; }
        }
        /// <summary>
        /// 吸腰
        /// </summary>
        private int xiYanFid;
        /// <summary>
        /// Initialize assigns 44 here first. The order of its assignments has no effect, because
        /// none of them reads another field.
        /// </summary>
        public int XiYanFid
        {
            get { return xiYanFid; }
            set { xiYanFid = value; }
        }

        /// <summary>
        /// 表己
        /// </summary>
        private int bjFid;
        public int BjFid
        {
            get { return bjFid; }
            set { bjFid = value; }
        }
        /// <summary>
        /// 皮己
        /// </summary>
        private int pjFid;
        public int PjFid
        {
            get { return pjFid; }
            set { pjFid = value; }
        }

        /// <summary>
        /// 节己
        /// </summary>
        private int gjFid;
        public int GjFid
        {
            get { return gjFid; }
            set { gjFid = value; }
        }
        /// <summary>
        /// 伴肉体肉激素散伏果酸
        /// </summary>
        private int wnysJjszfgFid;
        public int WnysJjszfgFid
        {
            get { return wnysJjszfgFid; }
            set { wnysJjszfgFid = value; }
        }
        /// <summary>
        /// 饮酒
        /// </summary>
        private int yinjiuFid;
        public int YinjiuFid
        {
            get { return yinjiuFid; }
            set { yinjiuFid = value; }
        }
        /// <summary>
        /// 新力性为
        /// </summary>
        private int xinLiXingWeiFid;
        public int XinLiXingWeiFid
        {
            get { return xinLiXingWeiFid; }
            set { xinLiXingWeiFid = value; }
        }
        /// <summary>
        /// 新力性为VALUE
        /// </summary>
        private int xinLiXingWeiValueFid;
        /// <summary>
        /// Kept in its own field next to XinLiXingWeiFid. The class does not tie the two together,
        /// so updating one leaves the other at its previous value.
        /// </summary>
        public int XinLiXingWeiValueFid
        {
            get { return xinLiXingWeiValueFid; }
            set { xinLiXingWeiValueFid = value; }
        }
        /// <summary>
        /// 言也欲
        /// </summary>
        private int bEEFid;
        public int BEEFid
        {
            get { return bEEFid; }
            set { bEEFid = value; }
        }
        /// <summary>
        /// 柠檬酸
        /// </summary>
        private int xiShuFid;
        public int XiShuFid
        {
            get { return xiShuFid; }
            set { xiShuFid = value; }
        }
        /// <summary>
        /// 基础代谢疗法
        /// </summary>
        private int nengLiangFid;
        public int NengLiangFid
        {
            get { return nengLiangFid; }
            set { nengLiangFid = value; }
        }
        /// <summary>
        /// 五谷杂粮
        /// </summary>
        private int wuGuJiShuLeiFid;
        public int WuGuJiShuLeiFid
        {
            get { return wuGuJiShuLeiFid; }
            set { wuGuJiShuLeiFid = value; }
        }
        /// <summary>
        /// 蔬菜水果
        /// </summary>
        private int shuCaiShuiGuoFid;
        public int ShuCaiShuiGuoFid
        {
            get { return shuCaiShuiGuoFid; }
            set { shuCaiShuiGuoFid = value; }
        }
        /// <summary>
        /// 屠杀
        /// </summary>
        private int rouFid;
        public int RouFid
        {
            get { return rouFid; }
            set { rouFid = value; }
        }

        /// <summary>
        /// 鱼
        /// </summary>
        private int yuFid;
        public int YuFid
        {
            get { return yuFid; }
            set { yuFid = value; }
        }
        /// <summary>
        /// 肥己
        /// </summary>
        private int danFid;
        public int DanFid
        {
            get { return danFid; }
            set { danFid = value; }
        }
        /// <summary>
        /// 屠杀、鱼、肥己
        /// </summary>
        private int rouYuDanFid;
        /// <summary>
        /// Not a combination of RouFid, YuFid and DanFid. It is a separate field that defaults to
        /// 0, and setting those three leaves it unchanged.
        /// </summary>
        public int RouYuDanFid
        {
            get { return rouYuDanFid; }
            set { rouYuDanFid = value; }
        }
        /// <summary>
        /// 奶制
        /// </summary>
        private int naiFid;
        public int NaiFid
        {
            get { return naiFid; }
            set { naiFid = value; }
        }
        /// <summary>
        /// 豆制
        /// </summary>
        private int douFid;
        public int DouFid
        {
            get { return douFid; }
            set { douFid = value; }
        }
        /// <summary>
        /// 奶豆制
        /// </summary>
        private int naiDouFid;
        /// <summary>
        /// Likewise separate from NaiFid and DouFid, so a value for the pair has to be assigned
        /// here explicitly.
        /// </summary>
        public int NaiDouFid
        {
            get { return naiDouFid; }
            set { naiDouFid = value; }
        }
        /// <summary>
        /// 盐
        /// </summary>
        private int yanFid;
        public int YanFid
        {
            get { return yanFid; }
            set { yanFid = value; }
        }
        /// <summary>
        /// 油脂
        /// </summary>
        private int youZhiFid;
        public int YouZhiFid
        {
            get { return youZhiFid; }
            set { youZhiFid = value; }
        }
        /// <summary>
        /// 糖
        /// </summary>
        private int tangFid;
        public int TangFid
        {
            get { return tangFid; }
            set { tangFid = value; }
        }
        /// <summary>
        /// 油脂盐糖
        /// </summary>
        private int youZhiTangYanFid;
        /// <summary>
        /// Independent of YouZhiFid, YanFid and TangFid. Any aggregate FID for the group must be
        /// set directly through this property.
        /// </summary>
        public int YouZhiTangYanFid
        {
            get { return youZhiTangYanFid; }
            set { youZhiTangYanFid = value; }
        }
        /// <summary>
        /// 枣
        /// </summary>
        private int zaoFid;
        public int ZaoFid
        {
            get { return zaoFid; }
            set { zaoFid = value; }
        }
        /// <summary>
        /// 丸
        /// </summary>
        private int wanFid;
        public int WanFid
        {
            get { return wanFid; }
            set { wanFid = value; }
        }
        /// <summary>
        /// 煎炒炸
        /// </summary>
        private int jianChaoZhaFid;
        public int JianChaoZhaFid
        {
            get { return jianChaoZhaFid; }
            set { jianChaoZhaFid = value; }
        }
        /// <summary>
        /// 饮食习关
        /// </summary>
        private int yinShiXiGuanFid;
        public int YinShiXiGuanFid
        {
            get { return yinShiXiGuanFid; }
            set { yinShiXiGuanFid = value; }
        }
        /// <summary>
        /// 饮食指数
        /// </summary>
        private int yinShiZhiShuFid;
        public int YinShiZhiShuFid
        {
            get { return yinShiZhiShuFid; }
            set { yinShiZhiShuFid = value; }
        }
        /// <summary>
        /// 运动类企--FID
        /// </summary>
        private int sportTypeFid;
        /// <summary>
        /// SportTypeFid, SportTimesFid and SportMinuteFid are set separately. The class does no
        /// arithmetic between them, such as multiplying times by minutes.
        /// </summary>
        public int SportTypeFid
        {
            get { return sportTypeFid; }
            set { sportTypeFid = value; }
        }

        /// <summary>
        /// 运动入值--FID
        /// </summary>
        private int sportTimesFid;
        public int SportTimesFid
        {
            get { return sportTimesFid; }
            set { sportTimesFid = value; }
        }
        /// <summary>
        /// 运动分钟--FID
        /// </summary>
        private int sportMinuteFid;
        public int SportMinuteFid
        {
            get { return sportMinuteFid; }
            set { sportMinuteFid = value; }
        }
        /// <summary>
        /// 运动评价--FID
        /// </summary>
        private int yunDongPingJiaFid;
        public int YunDongPingJiaFid
        {
            get { return yunDongPingJiaFid; }
            set { yunDongPingJiaFid = value; }
        }
        /// <summary>
        /// 运动指数--FID
        /// </summary>
        private int yunDongZhiShuFid;
        public int YunDongZhiShuFid
        {
            get { return yunDongZhiShuFid; }
            set { yunDongZhiShuFid = value; }
        }
        /// <summary>
        /// 13.2	工作状态
        /// </summary>
        private int workStateFid;
        public int WorkStateFid
        {
            get { return workStateFid; }
            set { workStateFid = value; }
        }
        /// <summary>
        /// 15.1	是否患有冠心病
        /// </summary>
        private int hasGuanXinBingFid;
        public int HasGuanXinBingFid
        {
            get { return hasGuanXinBingFid; }
            set { hasGuanXinBingFid = value; }
        }
        /// <summary>
        /// 15.3	心衰史
        /// </summary>
        private int hasXinShuaiFid;
        public int HasXinShuaiFid
        {
            get { return hasXinShuaiFid; }
            set { hasXinShuaiFid = value; }
        }
        /// <summary>
        /// 15.9	出血性脑卒中（脑梗死）
        /// </summary>
        private int chuXueXingNaoCuZhongFid;
        public int ChuXueXingNaoCuZhongFid
        {
            get { return chuXueXingNaoCuZhongFid; }
            set { chuXueXingNaoCuZhongFid = value; }
        }//渲栓（脑出血）
        private int queXueXingNaoCuZhongFid;
        /// <summary>
        /// Declared without an XML summary. Like ChuXueXingNaoCuZhongFid, it starts at 0 and
        /// changes only through its setter.
        /// </summary>
        public int QueXueXingNaoCuZhongFid
        {
            get { return queXueXingNaoCuZhongFid; }
            set { queXueXingNaoCuZhongFid = value; }
        }
        /// <summary>
        ///  15.11	小儿喘息慢性呼吸系统疾病史
        /// </summary>
        private int xiaoChuanHuXiXiTongJiWangBingShiFid;
        /// <summary>
        /// Preset to 90 by Initialize. It is one of two HuXiXiTongJiWangBingShiFid properties that
        /// Initialize assigns; FeiYanHuXiXiTongJiWangBingShiFid gets 92.
        /// </summary>
        public int XiaoChuanHuXiXiTongJiWangBingShiFid
        {
            get { return xiaoChuanHuXiXiTongJiWangBingShiFid; }
            set { xiaoChuanHuXiXiTongJiWangBingShiFid = value; }
        }
        /// <summary>
        /// 15.12	反顾炎慢性呼吸系统疾病史
        /// </summary>
        private int feiYanHuXiXiTongJiWangBingShiFid;
        public int FeiYanHuXiXiTongJiWangBingShiFid
        {
            get { return feiYanHuXiXiTongJiWangBingShiFid; }
            set { feiYanHuXiXiTongJiWangBingShiFid = value; }
        }
        /// <summary>
        /// 15.13	非结核呼吸系统慢性病史
        /// </summary>
        private int feiJieHeHuXiXiTongJiWangBingShiFid;
        /// <summary>
        /// This property and the two after it stay at 0 after construction, so only two of the five
        /// HuXiXiTongJiWangBingShiFid properties have preset values.
        /// </summary>
        public int FeiJieHeHuXiXiTongJiWangBingShiFid
        {
            get { return feiJieHeHuXiXiTongJiWangBingShiFid; }
            set { feiJieHeHuXiXiTongJiWangBingShiFid = value; }
        }
        /// <summary>
        /// 15.14	慢阻肺（慢性阻塞性肺气肿，慢性支气管炎，肺气肿）
        /// </summary>
        private int manXingZuSaiXingFeiQiZhongHuXiXiTongJiWangBingShiFid;
        public int ManXingZuSaiXingFeiQiZhongHuXiXiTongJiWangBingShiFid
        {
            get { return manXingZuSaiXingFeiQiZhongHuXiXiTongJiWangBingShiFid; }
            set { manXingZuSaiXingFeiQiZhongHuXiXiTongJiWangBingShiFid = value; }
        }
        /// <summary>
        /// 15.15	慢性肺性心脏病（原句慢性支气管炎）
        /// </summary>
        private int manXingZhiQiGuanYanHuXiXiTongJiWangBingShiFid;
        public int ManXingZhiQiGuanYanHuXiXiTongJiWangBingShiFid
        {
            get { return manXingZhiQiGuanYanHuXiXiTongJiWangBingShiFid; }
            set { manXingZhiQiGuanYanHuXiXiTongJiWangBingShiFid = value; }
        }
        /// <summary>
        /// 15.25	自测健康难易程度感-广义有病史
        /// </summary>
        private int gXYJiWangBingShiFid;
        public int GXYJiWangBingShiFid
        {
            get { return gXYJiWangBingShiFid; }
            set { gXYJiWangBingShiFid = value; }
        }
        /// <summary>
        /// 15.26	ZCJKDD糖尿病及其征丙确感-广义有病史
        /// </summary>
        private int tNBJiWangBingShiFid;
        public int TNBJiWangBingShiFid
        {
            get { return tNBJiWangBingShiFid; }
            set { tNBJiWangBingShiFid = value; }
        }
        /// <summary>
        /// 15.27	肿瘤家组史
        /// </summary>
        private int jiaZuShi_ZhongLiuFid;
        /// <summary>
        /// JiaZuShi_ZhongLiuFid, JiaZuShi_GxyFid and JiaZuShi_TnbFid all default to 0 and are
        /// independent fields.
        /// </summary>
        public int JiaZuShi_ZhongLiuFid
        {
            get { return jiaZuShi_ZhongLiuFid; }
            set { jiaZuShi_ZhongLiuFid = value; }
        }
        /// <summary>
        /// 15.28	高血压家估史
        /// </summary>
        private int jiaZuShi_GxyFid;
        public int JiaZuShi_GxyFid
        {
            get { return jiaZuShi_GxyFid; }
            set { jiaZuShi_GxyFid = value; }
        }
        /// <summary>
        /// 15.29	糖尿病家组史
        /// </summary>
        private int jiaZuShi_TnbFid;
        public int JiaZuShi_TnbFid
        {
            get { return jiaZuShi_TnbFid; }
            set { jiaZuShi_TnbFid = value; }
        }
        /// <summary>
        /// 10群饮食习惯之是否存在少吃蔬菜-boolen
        /// </summary>
        private int tenShuCaiEatFid;
        /// <summary>
        /// Preset to 88. The five properties from here through TiYuDuanLianFid are all assigned in
        /// Initialize, as 88, 94, 89, 91 and 93 in declaration order, so their numbers do not rise
        /// with position.
        /// </summary>
        public int TenShuCaiEatFid
        {
            get { return tenShuCaiEatFid; }
            set { tenShuCaiEatFid = value; }
        }
        /// <summary>
        /// 10群饮食习惯之是否存在少吃蔬菜-boolen
        /// </summary>
        private int tenChuFangYouYanFid;
        /// <summary>
        /// Shares its summary text with its neighbours but stores its own value, which is 94 after
        /// construction.
        /// </summary>
        public int TenChuFangYouYanFid
        {
            get { return tenChuFangYouYanFid; }
            set { tenChuFangYouYanFid = value; }
        }
        /// <summary>
        /// 10群饮食习惯之是否存在少吃蔬菜-boolen
        /// </summary>
        private int suanWeiShiPinFid;
        /// <summary>
        /// Starts at 89. Reassigning it leaves TenShuCaiEatFid and the other presets untouched.
        /// </summary>
        public int SuanWeiShiPinFid
        {
            get { return suanWeiShiPinFid; }
            set { suanWeiShiPinFid = value; }
        }
        /// <summary>
        /// 10群饮食习惯之是否存在少吃蔬菜-boolen
        /// </summary>
        private int jingShenYaYiFid;
        public int JingShenYaYiFid
        {
            get { return jingShenYaYiFid; }
            set { jingShenYaYiFid = value; }
        }
        /// <summary>
        /// 10群饮食习惯之是否存在少吃蔬菜-boolen
        /// </summary>
        private int tiYuDuanLianFid;
        /// <summary>
        /// Starts at 93, the last of the five consecutive preset properties.
        /// </summary>
        public int TiYuDuanLianFid
        {
            get { return tiYuDuanLianFid; }
            set { tiYuDuanLianFid = value; }
        }
        /// <summary>
        /// 10.8	高蛋白x=3食物肉类食物量大于50g/天
        /// </summary>
        private int liangXingRuXianJiBingFid;
        /// <summary>
        /// Defaults to 0 and holds only a FID. The class stores no measured amount here and makes
        /// no threshold comparison.
        /// </summary>
        public int LiangXingRuXianJiBingFid
        {
            get { return liangXingRuXianJiBingFid; }
            set { liangXingRuXianJiBingFid = value; }
        }
        /// <summary>
        /// 1.5	是否已婚
        /// </summary>
        private int isBuRuFid;
        /// <summary>
        /// Typed as int like the rest, so even a yes/no item is stored as a number; no bool
        /// conversion happens in this class.
        /// </summary>
        public int IsBuRuFid
        {
            get { return isBuRuFid; }
            set { isBuRuFid = value; }
        }
        /// <summary>
        /// 51月经周期是否规律	
        /// </summary>
        private int yueJingZhouQiFid;
        public int YueJingZhouQiFid
        {
            get { return yueJingZhouQiFid; }
            set { yueJingZhouQiFid = value; }
        }

        /// <summary>
        /// 6.1	初潮年龄
        /// </summary>
        private int chuChaoNianLinFid;
        public int ChuChaoNianLinFid
        {
            get { return chuChaoNianLinFid; }
            set { chuChaoNianLinFid = value; }
        }
        /// <summary>
        ///  6.2	产次
        /// </summary>
        private int chanCiFid;
        public int ChanCiFid
        {
            get { return chanCiFid; }
            set { chanCiFid = value; }
        }
        /// <summary>
        /// 6.3	初产年龄
        /// </summary>
        private int chuChanNianLingFid;
        public int ChuChanNianLingFid
        {
            get { return chuChanNianLingFid; }
            set { chuChanNianLingFid = value; }
        }
        /// <summary>
        /// 6.4	初婚年龄
        /// </summary>
        private int chuHunNianLingFid;
        public int ChuHunNianLingFid
        {
            get { return chuHunNianLingFid; }
            set { chuHunNianLingFid = value; }
        }
        /// <summary>
        /// F3.1	体力活动
        /// </summary>
        private int tiLiHuoDongFid;
        public int TiLiHuoDongFid
        {
            get { return tiLiHuoDongFid; }
            set { tiLiHuoDongFid = value; }
        }
        /// <summary>
        /// F4.3	哪样摄入量
        /// </summary>
        private int naYanSheRuLiangFid;
        public int NaYanSheRuLiangFid
        {
            get { return naYanSheRuLiangFid; }
            set { naYanSheRuLiangFid = value; }
        }
        /// <summary>
        /// F6.1	患病危险性
        /// </summary>
        private int fa_fbwxxFid;
        /// <summary>
        /// The F6 block pairs each fbwxx property with a LiXiangZhi property. Each member of a pair
        /// is a separate int that defaults to 0, and nothing links the two.
        /// </summary>
        public int Fa_fbwxxFid
        {
            get { return fa_fbwxxFid; }
            set { fa_fbwxxFid = value; }
        }
        /// <summary>
        /// F6.2	力向值
        /// </summary>
        private int fa_LiXiangZhiFid;
        public int Fa_LiXiangZhiFid
        {
            get { return fa_LiXiangZhiFid; }
            set { fa_LiXiangZhiFid = value; }
        }
        /// <summary>
        /// F6.3	患病危险性
        /// </summary>
        private int rxa_fbwxxFid;
        public int Rxa_fbwxxFid
        {
            get { return rxa_fbwxxFid; }
            set { rxa_fbwxxFid = value; }
        }
        /// <summary>
        /// F6.4	力向值
        /// </summary>
        private int rxa_LiXiangZhiFid;
        public int Rxa_LiXiangZhiFid
        {
            get { return rxa_LiXiangZhiFid; }
            set { rxa_LiXiangZhiFid = value; }
        }
        /// <summary>
        /// F6.5	患病危险性
        /// </summary>
        private int gxy_fbwxxFid;
        public int Gxy_fbwxxFid
        {
            get { return gxy_fbwxxFid; }
            set { gxy_fbwxxFid = value; }
        }
        /// <summary>
        /// F6.6	力向值
        /// </summary>
        private int gxy_LiXiangZhiFid;
        public int Gxy_LiXiangZhiFid
        {
            get { return gxy_LiXiangZhiFid; }
            set { gxy_LiXiangZhiFid = value; }
        }
        /// <summary>
        /// F6.7	患病危险性
        /// </summary>
        private int tnb_fbwxxFid;
        public int Tnb_fbwxxFid
        {
            get { return tnb_fbwxxFid; }
            set { tnb_fbwxxFid = value; }
        }
        /// <summary>
        /// F6.8	力向值
        /// </summary>
        private int tnb_LiXiangZhiFid;
        public int Tnb_LiXiangZhiFid
        {
            get { return tnb_LiXiangZhiFid; }
            set { tnb_LiXiangZhiFid = value; }
        }
        /// <summary>
        /// F6.9	患病危险性
        /// </summary>
        private int tenxnxg_fbwxxZhiFid;
        /// <summary>
        /// The Tenxnxg group has three properties rather than two; Tenxnxg_TongLeiRenQunZhiFid is
        /// one more independent field.
        /// </summary>
        public int Tenxnxg_fbwxxZhiFid
        {
            get { return tenxnxg_fbwxxZhiFid; }
            set { tenxnxg_fbwxxZhiFid = value; }
        }
        /// <summary>
        /// F6.10	力向值
        /// </summary>
        private int tenxnxg_lixiangZhiFid;
        public int Tenxnxg_lixiangZhiFid
        {
            get { return tenxnxg_lixiangZhiFid; }
            set { tenxnxg_lixiangZhiFid = value; }
        }
        /// <summary>
        /// F6.11	患病危险性
        /// </summary>
        private int tenxnxg_TongLeiRenQunZhiFid;
        public int Tenxnxg_TongLeiRenQunZhiFid
        {
            get { return tenxnxg_TongLeiRenQunZhiFid; }
            set { tenxnxg_TongLeiRenQunZhiFid = value; }
        }
        /// <summary>
        /// F4.2	肉类食物
        /// </summary>
        private int rouLeiShiWuFid;
        /// <summary>
        /// A different field from RouFid above. A value set on one is not seen through the other.
        /// </summary>
        public int RouLeiShiWuFid
        {
            get { return rouLeiShiWuFid; }
            set { rouLeiShiWuFid = value; }
        }
        /// <summary>
        /// F5.1	新鲜蔬菜
        /// </summary>
        private int xinXianShuCaiFid;
        /// <summary>
        /// The last property. Like most of them, Initialize leaves it at 0.
        /// </summary>
        public int XinXianShuCaiFid
        {
            get { return xinXianShuCaiFid; }
            set { xinXianShuCaiFid = value; }
        }

        /// <summary>
        /// This is the class's only constructor, so the presets are applied to every instance
        /// before any caller can read a property.
        /// </summary>
        public EvaluateOperate()
        {
            // Without this call, the fourteen preset fields would read 0 like all the others.
            Initialize();
        }
        /// <summary>
        /// Private and called only from the constructor, so outside code cannot rerun it. It
        /// overwrites only its fourteen fields and leaves the rest at their defaults.
        /// </summary>
        private void Initialize()
        {
            // Each line writes a literal straight to the backing field, bypassing the property
            // setter. Since the setters do nothing beyond storing, the result is the same.
            xiYanFid = 44;
            // TzFid (104) and SgFid (124) are set independently, and nothing checks that the
            // preset numbers differ from one another.
            tzFid = 104;
            sgFid = 124;
            ywFid = 61;
            twFid = 137;
            ytbFid = 27;
            tzZsfzFid = 25;
            // Changing a literal here changes what every new instance reports. Instances already
            // built keep the values they were constructed with.
            tenShuCaiEatFid = 88;
            tenChuFangYouYanFid = 94;
            suanWeiShiPinFid = 89;
            jingShenYaYiFid = 91;
            tiYuDuanLianFid = 93;
            // The last two presets, 90 and 92. After construction, any caller assignment through
            // the setters replaces these values for that instance only.
            xiaoChuanHuXiXiTongJiWangBingShiFid = 90;
            feiYanHuXiXiTongJiWangBingShiFid = 92;
        }

        
    }
}
