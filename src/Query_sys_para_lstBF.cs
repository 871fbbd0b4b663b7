using System;
using System.Data;
using CheckUpBE;
namespace CheckUpBF
{
    /// <summary>
    /// One method pair per stored setting in jb_sys_para_lst. Getters read by code through WorksBF,
    /// setters rewrite the whole row and log the user. Flags are stored as "1"/"0", text is stored
    /// as given. Some codes are reached through more than one method, for example "41" and "20003".
    /// </summary>
    public class Query_sys_para_lstBF
    {
        /// <summary>
        /// Used only by the direct single-value reads, GetllrString and
        /// GetInterFaceNewCcodePathString.
        /// </summary>
        private QueryBF query;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Query_sys_para_lstBF()
        {
            query = new QueryBF();
        }

        /// <summary>
        /// 建立私项明细
        /// </summary>
        /// <returns></returns>
        public bool YuY_IsBuildPrivateMealDetail()
        {
            return GetBool("27");
        }
        /// <summary>
        /// 退费时是否安照缴费白分比退费
        /// </summary>
        /// <returns></returns>
        public bool DengJ_IsPayCanRegInfo()
        {
            return GetBool("28");
        }
        /// <summary>
        /// 是否设置检查功能
        /// </summary>
        /// <returns></returns>
        public bool PaiJ_IsHasAllocationFunction()
        {
            return GetBool("29");
        }
        /// <summary>
        /// 排兼收费时，是否安备检时间进行排兼操作
        /// </summary>
        /// <returns></returns>
        public bool PaiJ_IsBooking_CheckTime()
        {
            return GetBool("30");
        }
        /// <summary>
        /// 是否具有检查日期功能，默认不具有
        /// </summary>
        /// <returns></returns>
        public bool PaiJ_IsHasBookingIdiographicTime()
        {
            return GetBool("31");
        }
        /// <summary>
        /// 是否启动排兼
        /// </summary>
        /// <returns></returns>
        public bool PaiJ_IsInBookingToCheck()
        {
            return GetBool("33");
        }
        /// <summary>
        /// 制印单默认打印方式
        /// </summary>
        /// <returns></returns>
        public string ZhiYD_GetDefultManner()
        {
            return GetString("34");
        }
        /// <summary>
        /// 是否启动排兼台打之间的操作
        /// </summary>
        /// <returns></returns>
        public bool PaiJ_IsTaoDa()
        {
            return GetBool("35");
        }
        /// <summary>
        /// 是否开启基本项目收费功能
        /// </summary>
        /// <returns></returns>
        public bool ShouF_IsShouFei()
        {
            return GetBool("36");
        }
        /// <summary>
        /// 是否采用按个人折扣
        /// </summary>
        /// <returns></returns>
        public bool ZheK_IsZheKouAnGeRen()
        {
            return GetBool("38");
        }
        /// <summary>
        /// 项目折扣和个人折扣不能同时出现
        /// </summary>
        /// <returns></returns>
        public bool ZheK_IsItemZheKAndPopleZheK()
        {
            return GetBool("39");
        }
        /// <summary>
        /// 套餐折扣与个人折扣不能同时出现
        /// </summary>
        /// <returns></returns>
        public bool ZheK_IsMealZheKAndPopleZheK()
        {
            return GetBool("40");
        }
        
        public string Get_MealMinDiscount()
        {
            // Code "6565" is plain text. Any format for the minimum discount is left to the
            // caller, since nothing here parses it.
            return GetString("6565");
        }
        /// <summary>
        /// 套餐折扣与档案折扣不能共用
        /// </summary>
        /// <returns></returns>
        public bool ChouX_IsMealZheKAndPopleZheK()
        {
            // Code "41" is shared with Get_IsHasTubeBar.
            return GetBool("41");
        }
        /// <summary>
        /// 检查模式附加抽血模式
        /// </summary>
        /// <returns></returns>
        public bool ChouX_CheckupModeAddChouXMode()
        {
            return GetBool("133");
        }
        /// <summary>
        /// 检查模式附加抽血模式
        /// </summary>
        /// <returns></returns>
        public void SET_ChouX_CheckupModeAddChouXMod(bool value, int userid)
        {
            SETBool("133", value, userid);
        }
        /// <summary>
        /// 是否开启审核功能
        /// </summary>
        /// <returns></returns>
        public bool ShenH_IsHaiShenHe()
        {
            return GetBool("42");
        }
        /// <summary>
        /// 是否必须进行检查审核
        /// </summary>
        /// <returns></returns>
        public bool ShenH_IsMustShenHe()
        {
            return GetBool("43");
        }
        /// <summary>
        /// 是否必须进行检查
        /// </summary>
        /// <returns></returns>
        public bool ShenH_IsMustPaiJian()
        {
            return GetBool("239");
        }

        /// <summary>
        /// 审核时是否必须正确检查队列
        /// </summary>
        /// <returns></returns>
        public bool ShenH_IsShenHeInPaiDui()
        {
            return GetBool("44");
        }
        /// <summary>
        /// 审核时是否必须附加
        /// </summary>
        /// <returns></returns>
        public bool ShenH_IsMustAddCom()
        {
            return GetBool("4000");
        }

        /// <summary>
        /// 检查登记时是否启动排队机制
        /// </summary>
        /// <returns></returns>
        public bool PaiD_IsStartupPaiDui()
        {
            return GetBool("20003");
        }
        /// <summary>
        /// 体检登记时是否启制特殊提示
        /// </summary>
        /// <returns></returns>
        public bool IsEnableSpacailTip() 
        {
            return GetBool("8000");
        }
        /// <summary>
        /// 检查登记时是否必须启动排队机制
        /// </summary>
        /// <returns></returns>
        public bool PaiD_IsMustStartupPaiDui()
        {
            return GetBool("46");
        }

        /// <summary>
        /// 集检项目中团体附加项目是否可以进行打折
        /// </summary>
        /// <returns></returns>
        public bool JiaJXM_TuanTiPopleADDXMIsDaZhe()
        {
            return GetBool("47");
        }
        /// <summary>
        /// 集检项目中个体(散客)增项可以打折
        /// </summary>
        /// <returns></returns>
        public bool JiaJXM_TuanTiADDXMIsDaZhe()
        {
            return GetBool("49");
        }
        /// <summary>
        /// 集检项目中个体(散客)附加项目是否可以进行打折
        /// </summary>
        /// <returns></returns>
        public bool JiaJXM_PopleADDXMIsDaZhe()
        {
            return GetBool("52");
        }

        /// <summary>
        /// 集检项目中个体(散客)附加项目是否可以进行打折
        /// </summary>
        /// <returns></returns>
        public bool JiaJXM_PopleDelXMIsDaZhe()
        {
            return GetBool("53");
        }


        /// <summary>
        /// 是否允许调整项目价格低于组合价格
        /// tt_refer_rule_price.isAllowUp  true允许 false 不允许
        /// </summary>
        /// <returns></returns>
        public void SET_SFYXTJWJX(bool value, int userid)
        {
            SETBool("140",value,userid);
        }

        /// <summary>
        /// 是否允许调整项目价格低于组合价格
        /// tt_refer_rule_price.isAllowUp  true允许 false 不允许
        /// </summary>
        /// <returns></returns>
        public bool Get_SFYXTJWJX()
        {
            return GetBool("140");            
        }
        /// <summary>
        /// 界面风格'18':缺省的界面风格；'19'：登录窗口的界面风格；'20':蓝色界面风格；'21':白色界面风格；'22':类似超市收费界面风格
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_JMFG_MORenDeJieMianFengGe(string value, int userid)
        {
            // Text code "141". The summary lists the style codes it may hold, but nothing here
            // checks the value against that list.
            SetString("141", value, userid);
        }
        /// <summary>
        /// 界面风格'18':缺省的界面风格；'19'：登录窗口的界面风格；'20':蓝色界面风格；'21':白色界面风格；'22':类似超市收费界面风格
        /// </summary>
        /// <returns></returns>
        public string Get_JMFG_MORenDeJieMianFengGe()
        {
            return GetString("141");
        }

        /// <summary>
        /// 登录与主界面标题文字通过说明：在显示信息的前面或后面加说明
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_JMFG_DengLuYuZhuJieMianBiaoTiWenZi(string value, int userid)
        {
            SetString("232", value, userid);
        }
        /// <summary>
        /// 登录与主界面标题文字通过说明：在显示信息的前面或后面加说明
        /// </summary>
        /// <returns></returns>
        public string Get_JMFG_DengLuYuZhuJieMianBiaoTiWenZi()
        {
            return GetString("232");
        }

        /// <summary>
        /// 登记和卡关联时是否以卡为主
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_K_DengJiHeKaJinMaGuanLianShiShiFouYiKaWeiZhu(bool value, int userid)
        {
            SETBool("142", value, userid);
        }
        /// <summary>
        /// 登记和卡关联时是否以卡为主
        /// </summary>
        /// <returns></returns>
        public bool Get_K_DengJiHeKaJinMaGuanLianShiShiFouYiKaWeiZhu()
        {
            return GetBool("142");
        }

        /// <summary>
        /// 档案号不填时是否启动自动生成 如何自动生成在给出上限值的情况下不启动 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_BuTianXieShiShiFouZiDongShengCheng(bool value, int userid)
        {
            SETBool("10001", value, userid);
        }
        /// <summary>
        /// 档案号不填时是否启动自动生成 如何自动生成在给出上限值的情况下不启动 
        /// </summary>
        /// <returns></returns>
        public bool Get_DAH_BuTianXieShiShiFouZiDongShengCheng()
        {
            return GetBool("10001");
        }

        /// <summary>
        /// 一UI是否要求添加字符前缀，如果存入前缀，以此为依据进行档案号号段统计 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_ShiFouYaoZiFuQianZui(bool value, int userid)
        {
            SETBool("10002", value, userid);
        }
        /// <summary>
        /// 一UI是否要求添加字符前缀，如果存入前缀，以此为依据进行档案号号段统计 
        /// </summary>
        /// <returns></returns>
        public bool Get_DAH_ShiFouYaoZiFuQianZui()
        {
            return GetBool("10002");
        }
        /// <summary>
        /// 一UI是否要求添加日期前缀，如果存入日期前缀，以此为依据进行档案号号段统计，
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_ShiFouYaoRiQiQianZui(bool value, int userid)
        {
            SETBool("10003", value, userid);
        }
        /// <summary>
        /// 一UI是否要求添加日期前缀，如果存入日期前缀，以此为依据进行档案号号段统计，
        /// </summary>
        /// <returns></returns>
        public bool Get_DAH_ShiFouYaoRiQiQianZui()
        {
            return GetBool("10003");
        }

        /// <summary>
        /// 但你档案号系统是否在第四位存入年份【可一UI切换，存入【】】）
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TMHSFY4WNF(bool value, int userid)
        {
            SETBool("10009", value, userid);
        }

        /// <summary>
        /// 但你档案号系统是否在第四位存入年份【可一UI切换，存入【】】）
        /// </summary>
        /// <returns></returns>
        public bool Get_TMHSFY4WNF()
        {
            return GetBool("10009");
        }

        /// <summary>
        /// 不要求日期前缀的档案号的最大号
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_BuYaoRiQiQianZuiDeZuiDaDangAnHao(string value, int userid)
        {
            // Text under "10007". Nothing checks that it is numeric or compares it with "10008".
            SetString("10007", value, userid);
        }
        /// <summary>
        /// 不要求日期前缀的档案号的最大号  
        /// </summary>
        /// <returns></returns>
        public string Get_DAH_BuYaoRiQiQianZuiDeZuiDaDangAnHao()
        {
            return GetString("10007");
        }

        /// <summary>
        /// 最大档案号
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_ZuiDaDangAnHao(string value, int userid)
        {
            // Text under "10008". It is stored as given and nothing checks it as a number.
            SetString("10008", value, userid);
        }
        /// <summary>
        ///  最大档案号 
        /// </summary>
        /// <returns></returns>
        public string Get_DAH_ZuiDaDangAnHao()
        {
            return GetString("10008");
        }

        /// <summary>
        /// 最大条码号
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_ZhuDaTiaoMaHao(string value, int userid)
        {
            // Stored under "10011" with SetString, but read back through GetllrString, so spaces
            // saved here are kept on read.
            SetString("10011", value, userid);
        }
        /// <summary>
        /// 最大条码号
        /// </summary>
        /// <returns></returns>
        public string Get_DAH_ZhuDaTiaoMaHao()
        {
            // The largest barcode number is read with GetllrString, not GetString. The stored text
            // therefore comes back untrimmed, and a missing row is not turned into "".
            return GetllrString("10011");
        }

        /// <summary>
        /// 是否可以拥有个人模板
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_MBGXCS_ShiFouKeYiYongYouGeRenMoBan(bool value, int userid)
        {
            SETBool("148", value, userid);
        }
        /// <summary>
        /// 是否可以拥有个人模板
        /// </summary>
        /// <returns></returns>
        public bool Get_MBGXCS_hiFouKeYiYongYouGeRenMoBan()
        {
            return GetBool("148");
        }

        /// <summary>
        /// 医生是否可以修改公共模板
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_MBGXCS_YiShengShiFouKeYiXiouGaiGongGongMoBan(bool value, int userid)
        {
            SETBool("149", value, userid);
        }
        /// <summary>
        /// 医生是否可以修改公共模板
        /// </summary>
        /// <returns></returns>
        public bool Get_MBGXCS_YiShengShiFouKeYiXiouGaiGongGongMoBan()
        {
            return GetBool("149");
        }

        /// <summary>
        /// 数据接口是否采取HL7标准
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_SJJKCS_ShiFouCaiQuHL7BiaoZhun(bool value, int userid)
        {
            SETBool("150", value, userid);
        }
        /// <summary>
        /// 数据接口是否采取HL7标准
        /// </summary>
        /// <returns></returns>
        public bool Get_SJJKCS_ShiFouCaiQuHL7BiaoZhun()
        {
            return GetBool("150");
        }

        /// <summary>
        /// 获取体检报告最大天数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_QTCS_HuoQuTiJianBaoGaoZuiDaTianShu(string value, int userid)
        {
            // Stored as text. Any day count must be parsed by the caller, and an absent row reads
            // as "".
            SetString("151", value, userid);
        }
        /// <summary>
        /// 获取体检报告最大天数
        /// </summary>
        /// <returns></returns>
        public string Get_QTCS_HuoQuTiJianBaoGaoZuiDaTianShu()
        {
            return GetString("151");
        }

        /// <summary>
        /// 体检中心设定的医院编号
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_QTCS_TiJianZhongXinSheDingDeYiYuanBianHao(string value, int userid)
        {
            SetString("152", value, userid);
        }
        /// <summary>
        /// 体检中心设定的医院编号
        /// </summary>
        /// <returns></returns>
        public string Get_QTCS_TiJianZhongXinSheDingDeYiYuanBianHao()
        {
            return GetString("152");
        }

        /// <summary>
        /// 退费时按照缴费百分比
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_SF_TuiFeiShiAnZhaoJiaoFeiBaiFenBi(string value, int userid)
        {
            // A percentage kept as free text under "153". It is separate from flag code "28",
            // which has a similar description.
            SetString("153", value, userid);
        }
        /// <summary>
        /// 退费时按照缴费百分比
        /// </summary>
        /// <returns></returns>
        public string Get_SF_TuiFeiShiAnZhaoJiaoFeiBaiFenBi()
        {
            return GetString("153");
        }

        /// <summary>
        /// 体检录入时是否自动刷新当日工作进度
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJLR_ShiFouZiDongShaXinDangRiGongZuoJinDu(bool value, int userid)
        {
            SETBool("154", value, userid);
        }

        /// <summary>
        /// 团体是否列出子团客户
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_tt_Groups_IslisZiTuanClinets(bool value, int userid)
        {
            SETBool("20005", value, userid);
        }

        /// <summary>
        /// 体检录入时是否自动刷新当日工作进度
        /// </summary>
        /// <returns></returns>
        public bool Get_TJLR_ShiFouZiDongShaXinDangRiGongZuoJinDu()
        {
            return GetBool("154");
        }

        /// <summary>
        /// 团体是否列出子团客户
        /// </summary>
        /// <returns></returns>
        public bool Get_tt_Groups_IslisZiTuanClinets()
        {
            return GetBool("20005");
        }

        /// <summary>
        /// 刷新当日工作进度的时间
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJLR_ShuaXinDangRiGongZuoJinDuDeShiJian(string value, int userid)
        {
            // Time text under "155". Its format is whatever the caller saved.
            SetString("155", value, userid);
        }
        /// <summary>
        /// 刷新当日工作进度的时间
        /// </summary>
        /// <returns></returns>
        public string Get_TJLR_ShuaXinDangRiGongZuoJinDuDeShiJian()
        {
            return GetString("155");
        }

        /// <summary>
        /// 保存体检时是否弹出所有异常描述的窗口
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJLR_ShiFouZaiBaoCunTiJianShi_TanChuSuoYouYiChangMiaoShuDeChuangkou(bool value, int userid)
        {
            SETBool("156", value, userid);
        }
        /// <summary>
        /// 保存体检时是否弹出所有异常描述的窗口
        /// </summary>
        /// <returns></returns>
        public bool Get_TJLR_ShiFouZaiBaoCunTiJianShi_TanChuSuoYouYiChangMiaoShuDeChuangkou()
        {
            return GetBool("156");
        }

        /// <summary>
        /// 体检录入弹出文字
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJLR_TanChuWenZi(string value, int userid)
        {
            SetString("181", value, userid);
        }
        /// <summary>
        /// 体检录入弹出文字
        /// </summary>
        /// <returns></returns>
        public string GET_TJLR_TanChuWenZi()
        {
            return GetString("181");
        }

        /// <summary>
        /// 是否自动备份日志
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJRZ_ShiFouZiDongBeiFenRiZhi(bool value, int userid)
        {
            SETBool("157", value, userid);
        }
        /// <summary>
        /// 是否自动备份日志
        /// </summary>
        /// <returns></returns>
        public bool Get_TJRZ_ShiFouZiDongBeiFenRiZhi()
        {
            return GetBool("157");
        }

        /// <summary>
        /// 体检报表中是否显示组合名称
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng(bool value, int userid)
        {
            SETBool("158", value, userid);
        }
        /// <summary>
        /// 体检报表中是否显示组合名称
        /// </summary>
        /// <returns></returns>
        public bool Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng()
        {
            return GetBool("158");
        }

        /// <summary>
        /// '字符前缀取值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_ZiFuQianZuiNeiRong(string value, int userid)
        {
            SetString("10004", value, userid);
        }
        /// <summary>
        /// 字符前缀取值
        /// </summary>
        /// <returns></returns>
        public string Get_DAH_ZiFuQianZuiNeiRong()
        {
            return GetString("10004");
        }

        /// <summary>
        /// 字符前缀位数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_ZiFuQianZuiWeiShu(string value, int userid)
        {
            SetString("10005", value, userid);
        }
        /// <summary>
        /// 字符前缀位数
        /// </summary>
        /// <returns></returns>
        public string Get_DAH_ZiFuQianZuiWeiShu()
        {
            return GetString("10005");
        }

        /// <summary>
        /// 字符前缀与编号之间的连接符
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_DAH_XiaoYanWei(string value, int userid)
        {
            SetString("10006", value, userid);
        }
        /// <summary>
        /// 字符前缀与编号之间的连接符
        /// </summary>
        /// <returns></returns>
        public string Get_DAH_XiaoYanWei()
        {
            return GetString("10006");
        }

        /// <summary>
        /// 是否启用会员卡，启用后批量登记个人是按一个UI中选取的厚点卡显示 -回访时查询会员是
        /// 按一户的会员卡进行查询 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_HYK_ISUSE(string value, int userid)
        {
            // Stored as free text but read back by Get_HYK_ISUSE as a flag. Only a stored value of
            // "1" (after trimming) counts as enabled.
            SetString("10014", value, userid);
        }
        /// <summary>
        /// 是否启用会员卡，启用后批量登记个人是按一个UI中选取的厚点卡显示 -回访时查询会员是
        /// 按一户的会员卡进行查询 
        /// </summary>
        /// <returns></returns>
        public bool Get_HYK_ISUSE()
        {
            // True only when the text saved by SET_HYK_ISUSE is exactly "1" after trimming.
            return GetBool("10014");
        }

        /// <summary>
        /// 体检登记时是否必须收费
        /// </summary>
        /// <returns></returns>
        public bool TiJLR_IsPayCanCheck()
        {
            return GetBool("54");
        }
        /// <summary>
        /// 体检登记时是否收费附加可检
        /// </summary>
        /// <returns></returns>
        public bool TiJLR_IsPayAddItemsCanCheck()
        {
            return GetBool("55");
        }
        /// <summary>
        /// 体检登记时主检是否可修改检查医生
        /// </summary>
        /// <returns></returns>
        public bool TiJLR_IsZhuJianCanModfiyCheckMessager()
        {
            return GetBool("56");
        }
        /// <summary>
        /// 体检登记时是否显示未作保存提示
        /// </summary>
        /// <returns></returns>
        public bool TiJLR_IsShowNoSaveMessageBox()
        {
            return GetBool("57");
        }
        /// <summary>
        /// 体检登记时是否显示检查队列提示小窗口
        /// </summary>
        /// <returns></returns>
        public bool TiJLR_IsShowPaiDuiMessageFrom()
        {
            return GetBool("58");
        }

        /// <summary>
        /// 是否接收：登记、划价、体检录入
        /// </summary>
        /// <returns></returns>
        public bool Get_TiJCheckisConnected()
        {
            return GetBool("20004");
        }

        /// <summary>
        /// 获取报表默认模式
        /// </summary>
        /// <returns></returns>
        public string BaoB_GetCheckReportDefultMode()
        {
            return GetString("59");
        }
        /// <summary>
        /// 获取健康管理报表默认模式
        /// </summary>
        /// <returns></returns>
        public string BaoB_GetJKGLReportDefultMode()
        {
            return GetString("60");
        }
        /// <summary>
        /// 是否在报告上显示医生姓名
        /// </summary>
        /// <returns></returns>
        public bool BaoB_IsReportShowDoctorName()
        {
            return GetBool("61");
        }
        /// <summary>
        /// 是否在报告上显示检查时间
        /// </summary>
        /// <returns></returns>
        public bool BaoB_IsReportShowCheckTime()
        {
            return GetBool("62");
        }
        /// <summary>
        /// 是否开启卡管理服务
        /// </summary>
        /// <returns></returns>
        public bool KHGLCS_IsOpenKaGL()
        {
            return GetBool("63");
        }
        /// <summary>
        /// 是否体检登记记录中显示确认卡号
        /// </summary>
        /// <returns></returns>
        public bool KHGLCS_IsReginfoHasKa()
        {
            return GetBool("64");
        }
        /// <summary>
        /// 是否开启分类管理
        /// </summary>
        /// <returns></returns>
        public bool KHGLCS_IsOpenLavelZD()
        {
            return GetBool("65");
        }
        /// <summary>
        /// 体检登记记录自动配对分类字段
        /// </summary>
        /// <returns></returns>
        public bool KHGLCS_IsReginfoPDLavel()
        {
            return GetBool("66");
        }

        

        /// <summary>
        /// 是否更新
        /// </summary>
        /// <returns></returns>
        public bool XTQDCS_IsAutoUpdate()
        {
            // Reads code "67". No setter in this class writes that code.
            return GetBool("67");
        }


        // '****************************************检验报告模块的系统设置*************************************************
        /// <summary>
        /// 获得检验报告设置的默认字体
        /// </summary>
        /// <returns></returns>
        public string JMXSCS_Font_GetDefultFont()
        {
            return GetString("68");
        }
        /// <summary>
        /// 获得检验报告设置的默认字体的大小
        /// </summary>
        /// <returns></returns>
        public string JMXSCS_Font_GetDefultFontSize()
        {
            return GetString("69");
        }
        /// <summary>
        /// Jxmxcs_Printer_lstListBoX_ge条码
        /// </summary>
        /// <returns></returns>
        public string JMXSCS_Printer_GetGeJianBarCodePrinter()
        {
            return GetString("70");
        }
        /// <summary>
        /// '集项目中团条码
        /// </summary>
        /// <returns></returns>
        public string JMXSCS_Printer_GetTuanJianBarCodePrinter()
        {
            return GetString("71");
        }
        /// <summary>
        /// 获取个体制印单的打印机
        /// </summary>
        /// <returns></returns>
        public string JMXSCS_Printer_GetSinglePopleZhiYinDanPrinter()
        {
            return GetString("72");
        }
        /// <summary>
        /// 获取团队制印单的打印机
        /// </summary>
        /// <returns></returns>
        public string JMXSCS_Printer_GetGroupZhiYinDanPrinter()
        {
            return GetString("73");
        }
        /// <summary>
        /// 获取报告打印机
        /// </summary>
        /// <returns></returns>
        public string JMXSCS_Printer_GetCheckReportPrinter()
        {
            return GetString("74");
        }
        /// <summary>
        /// 获取标签打印机
        /// </summary>
        /// <returns></returns>
        public string JMXSCS_Printer_GetBiaoQianBarCodePrinter()
        {
            return GetString("75");
        }
        
        /// <summary>
        /// 检验报告设置--是否是否显示提示信息(true-显示上次记录,false-不显示默认值后期为启动此参数)
        /// </summary>
        /// <returns></returns>
        public bool Get_JMXSCS_QT_IsVisi()
        {
            return GetBool("131");
        }
        /// <summary>
        /// 检验报告设置--是否是否显示提示信息(true-显示上次记录,false-不显示默认值后期为启动此参数)
        /// </summary>
        /// <returns></returns>
        public void SET_JMXSCS_QT_IsVisi(bool value, int userid)
        {
            SETBool("131", value, userid);
        }

        // '****************************************系统界面设置*************************************************
        /// <summary>
        /// 系统退出是否提示退出
        /// </summary>
        /// <returns></returns>
        public bool XTTCCS_IsShowExitMessBox()
        {
            return GetBool("76");
        }
        /// <summary>
        /// 当备检修改备注信息时是否自动保存
        /// </summary>
        /// <returns></returns>
        public bool XTTCCS_IsAutoSaveChanageConent()
        {
            return GetBool("77");
        }

        /// <summary>
        /// GetBool
        /// </summary>
        /// <param name="para_code"></param>
        /// <returns></returns>
        public bool GetBool(string para_code)
        {
            // Unlike the setters, a missing row is not an error here; it simply reads as false.
            bool okString = false;
            // Each call builds a new WorksBF and queries again. Nothing is cached, so a value
            // saved by another user is seen on the next read.
            DataTable dt = new WorksBF().GetPara_LisDataByPara_Code(para_code);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is used if a code has several. The value is trimmed before
                // comparing, so " 1 " also reads as true.
                string value = dt.Rows[0]["para_values"].ToString().Trim();
                // Only the exact text "1" is true. "0", "是", "true", an empty value or any other
                // text all read as false.
                if (value == "1") { okString = true; }
            }
            return okString;
        }

        /// <summary>
        /// GetString
        /// </summary>
        /// <param name="para_code"></param>
        /// <returns></returns>
        public string GetString(string para_code)
        {
            // A missing row reads as an empty string. Callers cannot tell an absent setting from
            // one stored as blank text.
            string okString = "";
            DataTable dt = new WorksBF().GetPara_LisDataByPara_Code(para_code);
            if (dt.Rows.Count > 0)
            {
                // Leading and trailing spaces are removed, so stored text made only of spaces
                // reads back as "".
                okString = dt.Rows[0]["para_values"].ToString().Trim();
            }
            return okString;
        }

        /// <summary>
        /// GetllrString
        /// </summary>
        /// <param name="para_code"></param>
        /// <returns></returns>
        public string GetllrString(string para_code) {
            // Unlike GetString, this reads the table directly through QueryBF with no trimming.
            // The code is wrapped in quotes with any single quote doubled, and a null code becomes
            // an empty one.
            string sql = "select para_values from jb_sys_para_lst where para_code = '" + (para_code ?? "").Replace("'", "''") + "'";
            // Whatever GetScalar returns for a missing row is passed on unchanged; no empty-string
            // default is applied here.
            return query.GetScalar(sql);
        }

        /// <summary>
        /// Looser than GetBool: "是" counts as true as well as "1". Because the text is not trimmed,
        /// "1 " is false here.
        /// </summary>
        public bool GetllrBool(string para_code) {
            bool okString = false;
            string value = GetllrString(para_code);
            if (value == "是" || value == "1") { okString = true; }
            return okString;
        }

        /// <summary>
        /// 获取检查提示中是否显示未检科室
        /// </summary>
        /// <returns></returns>
        public bool Get_ZhuJian_TiShiWeiJianKs()
        {

            return GetBool("233");
        }

        /// <summary>
        /// 设置检查提示中是否显示未检科室
        /// </summary>
        public void Set_ZhuJian_TiShiWeiJianKs(bool value, int userid)
        {
            SETBool("233", value, userid);
        }

        /// <summary>
        /// 是否要求录入时核对管子条码（基因项目）
        /// </summary>
        /// <returns></returns>
        public bool Get_IsHasTubeBar()
        {
            // This reads code "41", the same flag as ChouX_IsMealZheKAndPopleZheK. Setting either
            // one changes what both report.
            return GetBool("41");
        }
        /// <summary>
        /// 是否要求录入时核对管子条码（基因项目）
        /// </summary>
        /// <returns></returns>
        public void Set_IsHasTubeBar(bool value, int userid)
        {
            // Writes code "41", which SET_ChouX_IsMealZheKAndPopleZheK also writes. The last save
            // wins for both meanings.
            SETBool("41", value, userid);
        }

        /// <summary>
        /// 缴费窗口是否可写
        /// </summary>
        /// <returns></returns>
        public bool Get_IsPayFormCanWrite()
        {
            return GetBool("10013");
        }
        /// <summary>
        /// 缴费窗口是否可写
        /// </summary>
        /// <returns></returns>
        public void Set_IsPayFormCanWrite(bool value, int userid)
        {
            SETBool("10013", value, userid);
        }

        /// <summary>
        /// 获取外部接口路径
        /// </summary>
        /// <returns></returns>
        public string GetInterFaceNewCcodePathString()
        {
            // The code "newccode" is fixed in the query text. The value is read untrimmed, the
            // same way as GetllrString.
            string sql = "select para_values from jb_sys_para_lst where para_code = 'newccode'";
            return query.GetScalar(sql);
        }
        /// <summary>
        /// 设置外部接口路径
        /// </summary>
        /// <returns></returns>
        public void SET_InterFace_NewCcode_PathString(string value, int userid)
        {
            SetString("newccode", value, userid);
        }
        /// <summary>
        /// 预登记时是否必须登记人预约
        /// </summary>
        /// <returns></returns>
        public void SET_YuY_IsMustYuYue(bool value, int userid)
        {
            SETBool("100", value, userid);
        }

        /// <summary>
        /// 预登记时是否必须登记人预约
        /// </summary>
        /// <returns></returns>
        public bool Get_YuY_IsMustYuYue()
        {
            return GetBool("100");
        }

        public string Get_Interface_CheckUp_Info()
        {
            // The code is a name, not a number. A missing row yields "".
            return GetString("interface_kh_tj_info");
        }

        public string Get_Interface_Card_Info()
        {
            return GetString("interface_card_info");
        }


        /// <summary>
        /// 建立私项明细
        /// </summary>
        /// <returns></returns>
        public void SET_YuY_IsBuildPrivateMealDetail(bool value, int userid)
        {
            // Writes code "27", the flag read by YuY_IsBuildPrivateMealDetail.
            SETBool("27", value, userid);
        }
        /// <summary>
        /// 预登记时预约金是否必须交清
        /// </summary>
        /// <returns></returns>
        public void SET_YuY_IsYuYueMustPay(bool value, int userid)
        {
            SETBool("101", value, userid);
        }

        /// <summary>
        /// 预登记时预约金是否必须交清
        /// </summary>
        /// <returns></returns>
        public bool Get_YuY_IsYuYueMustPay()
        {
            return GetBool("101");
        }

        /// <summary>
        /// 已经建立预约的订单必须退预约金才可以删除订单或者更换客户
        /// </summary>
        /// <returns></returns>
        public void SET_YuY_IsCancelYuYueDelCanDelClientManager(bool value, int userid)
        {
            SETBool("102", value, userid);
        }
        /// <summary>
        /// 已经建立预约的订单必须退预约金才可以删除订单或者更换客户
        /// </summary>
        /// <returns></returns>
        public bool Get_YuY_IsCancelYuYueDelCanDelClientManager()
        {
            return GetBool("102");
        }
        /// <summary>
        /// 体检登记时是否必须收费
        /// </summary>
        /// <returns></returns>
        public void SET_DengJ_IsPayCanRegInfo(bool value, int userid)
        {
            // Writes code "28", the flag read by DengJ_IsPayCanRegInfo.
            SETBool("28", value, userid);
        }
        /// <summary>
        /// 登记时当费用交清之后才可登记剩余费用部分人的信息
        /// </summary>
        /// <returns></returns>
        public bool Get_DengJ_IsPaySomeCanRegInfo()
        {
            return GetBool("132");
        }

        /// <summary>
        /// 登记时当费用交清之后才可登记剩余费用部分人的信息
        /// </summary>
        /// <returns></returns>
        public void SET_DengJ_IsPaySomeCanRegInfo(bool value, int userid)
        {
            SETBool("132", value, userid);
        }
        /// <summary>
        /// 登记页面要显示【阳性预警、关怀、客户投诉】标识
        /// </summary>
        /// <returns></returns>
        public bool Get_DengJ_IsShowFourStyle()
        {
            return GetBool("400");
        }
        /// <summary>
        /// 登记页面要显示【阳性预警、关怀、客户投诉】标识
        /// </summary>
        /// <returns></returns>
        public void SET_DengJ_IsShowFourStyle(bool value, int userid)
        {
            SETBool("400", value, userid);
        }

        /// <summary>
        /// 二衍生项目“修改业务员”的修改时段是否限定在登记后8小时内（“操作权限”当中同时限定）
        /// </summary>
        /// <returns></returns>
        public bool Get_ModifyYwyAfterReg()
        {
            return GetBool("401");
        }
        /// <summary>
        /// 二衍生项目“修改业务员”的修改时段是否限定在登记后8小时内（“操作权限”当中同时限定）
        /// </summary>
        /// <returns></returns>
        public void Set_ModifyYwyAfterReg(bool value, int userid)
        {
            SETBool("401", value, userid);
        }

        /// <summary>
        /// 在“修改业务员”界面当中，新选择业务员是展示全部，还是只能在所属区域的业务员当中进行选择
        /// </summary>
        /// <returns></returns>
        public bool Get_ShowAllorOnlyYwy()
        {
            return GetBool("402");
        }
        /// <summary>
        /// 在“修改业务员”界面当中，新选择业务员是展示全部，还是只能在所属区域的业务员当中进行选择
        /// </summary>
        /// <returns></returns>
        public void Set_ShowAllorOnlyYwy(bool value, int userid)
        {
            SETBool("402", value, userid);
        }

        /// <summary>
        /// 体检登记身份证是否为必填 IsMustIdCard
        /// </summary>
        /// <returns></returns>
        public bool Get_IsMustIdCard()
        {
            // Named codes such as "IsMustIdCard" work the same as numeric ones; a row with that
            // exact code must exist before the setter can save.
            return GetBool("IsMustIdCard");
        }
        /// <summary>
        /// 体检登记身份证是否为必填 IsMustIdCard
        /// </summary>
        /// <returns></returns>
        public void Set_IsMustIdCard(bool value, int userid)
        {
            SETBool("IsMustIdCard", value, userid);
        }


        /// <summary>
        /// 团体的每天可以预约人数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        
        public void SET_QTCS_CheckArrangeNumber(string value, int userid)
        {
            // Daily limit kept as text under "50002". The caller must parse it, and a missing row
            // reads as "".
            SetString("50002", value, userid);
        }
        /// <summary>
        /// 团体的每天可以预约人数
        /// </summary>
        /// <returns></returns>
        public string Get_QTCS_CheckArrangeNumber()
        {
            return GetString("50002");
        }

        /// <summary>
        /// 预登记时是否可以套打个人信息
        /// </summary>
        /// <returns></returns>
        public void SET_PaiJ_IsHasPaiJian(bool value, int userid)
        {
            // Writes code "29", the flag read by PaiJ_IsHasAllocationFunction.
            SETBool("29", value, userid);
        }

        /// <summary>
        /// 预登记时如果交清部分费用是否可以进行登记操作
        /// </summary>
        /// <returns></returns>
        public void SET_PaiJ_IsHasPaySomeToPaiJian(bool value, int userid)
        {
            SETBool("103", value, userid);
        }

        /// <summary>
        /// 预登记时如果交清部分费用是否可以进行登记操作
        /// </summary>
        /// <returns></returns>
        public bool Get_PaiJ_IsHasPaySomeToPaiJian()
        {
            return GetBool("103");
        }

        /// <summary>
        /// 预登记时如果交清全部部分费用是否可以进行登记操作
        /// </summary>
        /// <returns></returns>
        public void SET_PaiJ_IsHasPayAllToPaiJian(bool value, int userid)
        {
            SETBool("104", value, userid);
        }

        /// <summary>
        /// 预登记时如果交清全部部分费用是否可以进行登记操作
        /// </summary>
        /// <returns></returns>
        public bool Get_PaiJ_IsHasPayAllToPaiJian()
        {
            return GetBool("104");
        }

        /// <summary>
        /// 预登记时是否安检时间进行排兼操作
        /// </summary>
        /// <returns></returns>
        public void SET_PaiJ_IsBooking_CheckTime(bool value, int userid)
        {
            SETBool("30", value, userid);
        }
        /// <summary>
        /// 预登记时是否具有日期功能
        /// </summary>
        /// <returns></returns>
        public void SET_PaiJ_IsHasBookingIdiographicTime(bool value, int userid)
        {
            SETBool("31", value, userid);

        }
        /// <summary>
        /// 是否启动排兼
        /// </summary>
        /// <returns></returns>
        public void SET_PaiJ_IsInBookingToCheck(bool value, int userid)
        {
            SETBool("33", value, userid);
        }
        /// <summary>
        /// 获取那种制印单默认打印方式
        /// </summary>
        /// <returns></returns>
        public void SET_ZhiYD_GetDefultManner(string value, int userid)
        {
            SetString("34", value, userid);
        }
        /// <summary>
        /// 是否启动排兼台打之间的操作
        /// </summary>
        /// <returns></returns>
        public void SET_PaiJ_IsTaoDa(bool value, int userid)
        {
            SETBool("35", value, userid);
        }
        /// <summary>
        /// 是否开启基本项目收费功能
        /// </summary>
        /// <returns></returns>
        public void SET_ShouF_IsShouFei(bool value, int userid)
        {
            SETBool("36", value, userid);
        }

        /// <summary>
        /// 预约被取消时是否退款
        /// </summary>
        /// <returns></returns>
        public void SET_ShouF_IsCancelYuYueRefundment(bool value, int userid)
        {
            SETBool("105", value, userid);
        }

        /// <summary>
        /// 预约被退掉时是否退款
        /// </summary>
        /// <returns></returns>
        public bool Get_ShouF_IsCancelYuYueRefundment()
        {
            return GetBool("105");
        }

        /// <summary>
        /// 收费是否按团体划价方式进行收费（直接按费用收费）
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void Set_ShouF_IsTjByPaywithGroup(bool value, int userid)
        {
            SETBool("403", value, userid);
        }

        /// <summary>
        /// 验证收费是否按团体划价方式进行收费
        /// </summary>
        /// <returns></returns>
        public bool Get_ShouF_IsTjByPaywithGroup()
        {
            return GetBool("403");
        }

        /// <summary>
        /// 登记被取消时是否退款
        /// </summary>
        /// <returns></returns>
        public void SET_ShouF_IsCancelRegRefundment(bool value, int userid)
        {
            SETBool("106", value, userid);
        }

        /// <summary>
        /// 登记被取消时是否退款
        /// </summary>
        /// <returns></returns>
        public bool Get_ShouF_IsCancelRegRefundment()
        {
            return GetBool("106");
        }

        /// <summary>
        /// 登记被取消时是否按照折扣退款
        /// </summary>
        /// <returns></returns>
        public void SET_ShouF_IsCancelRegRefundmentByDiscount(bool value, int userid)
        {
            SETBool("107", value, userid);
        }

        /// <summary>
        /// 登记被取消时是否按照折扣退款
        /// </summary>
        /// <returns></returns>
        public bool Get_ShouF_IsCancelRegRefundmentByDiscount()
        {
            return GetBool("107");
        }
        /// <summary>
        /// 是否采用按个人折扣
        /// </summary>
        /// <returns></returns>
        public void SET_ZheK_IsZheKouAnGeRen(bool value, int userid)
        {
            SETBool("38", value, userid);
        }
        /// <summary>
        /// 项目折扣和个人折扣不能同时出现
        /// </summary>
        /// <returns></returns>
        public void SET_ZheK_IsItemZheKAndPopleZheK(bool value, int userid)
        {
            SETBool("39", value, userid);
        }
        /// <summary>
        /// 套餐折扣与个人折扣不能同时出现
        /// </summary>
        public void SET_ZheK_IsMealZheKAndPopleZheK(bool value, int userid)
        {
            SETBool("40", value, userid);
        }
        /// <summary>
        /// 设置项目折扣页面项目价格可以打折的最低套餐折扣
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void Set_MealMinDiscount(string value, int userid)
        {
            // Stored unvalidated as text under "6565".
            SetString("6565", value, userid);
        }
        /// <summary>
        /// 套餐折扣与档案折扣不能共用
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_ChouX_IsMealZheKAndPopleZheK(bool value, int userid)
        {
            SETBool("41", value, userid);
        }
        /// <summary>
        /// 是否开启审核功能
        /// </summary>
        /// <returns></returns>
        public void SET_ShenH_IsHaiShenHe(bool value, int userid)
        {
            SETBool("42", value, userid);
        }
        /// <summary>
        /// 审核时是否必须附加--结果判断是否阳性从附加项目中进行选择
        /// </summary>
        /// <returns></returns>
        public void SET_ShenH_IsMustAddCom(bool value, int userid)
        {
            SETBool("4000", value, userid);
        }
        /// <summary>
        /// 是否必须进行检查审核--使用审核功能时候，审核时是否必须进行检查审核
        /// </summary>
        /// <returns></returns>
        public void SET_ShenH_IsMustShenHe(bool value, int userid)
        {
            SETBool("43", value, userid);
        }
        /// <summary>
        /// 是否必须进行检查
        /// </summary>
        /// <returns></returns>
        public void SET_ShenH_IsMustPaiJian(bool value, int userid)
        {
            SETBool("239", value, userid);
        }
        /// <summary>
        /// 审核时是否必须正确检查队列--在使用审核功能进行审核操作的时候
        /// </summary>
        /// <returns></returns>
        public void SET_ShenH_IsShenHeInPaiDui(bool value, int userid)
        {
            SETBool("44", value, userid);
        }
        /// <summary>
        /// 检查登记时是否启动排队机制(估计那种科室)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_PaiD_IsStartupPaiDui(bool value, int userid)
        {
            // Code "20003" is also written by SET_TiJUserPaiDui and read by PaiD_IsStartupPaiDui.
            SETBool("20003", value, userid);
        }

        /// <summary>
        /// 体检登记时是否启制特殊提示
        /// </summary>
        /// <returns></returns>
        public void SET_IsEnableSpecailTip(bool value, int userid)
        {
            SETBool("8000", value, userid);
        }
        /// <summary>
        /// 是否必须启动排队机制（设置后，不能取消排队）
        /// </summary>
        /// <returns></returns>
        public void SET_PaiD_IsMustStartupPaiDui(bool value, int userid)
        {
            SETBool("46", value, userid);
        }
        /// <summary>
        /// 集检项目中团体附加项目是否可以进行打折
        /// </summary>
        /// <returns></returns>
        public void SET_JiaJXM_TuanTiPopleADDXMIsDaZhe(bool value, int userid)
        {
            SETBool("47", value, userid);
        }
        /// <summary>
        /// 集检项目中个体(散客)增项可以打折
        /// </summary>
        /// <returns></returns>
        public void SET_JiaJXM_TuanTiADDXMIsDaZhe(bool value, int userid)
        {
            SETBool("49", value, userid);
        }
        /// <summary>
        /// 集检项目中个体(散客)附加项目是否可以进行打折
        /// </summary>
        /// <returns></returns>
        public void SET_JiaJXM_PopleADDXMIsDaZhe(bool value, int userid)
        {
            SETBool("52", value, userid);
        }
        /// <summary>
        /// 集检项目中个体(散客)附加项目是否可以进行打折
        /// </summary>
        /// <returns></returns>
        public void SET_JiaJXM_PopleDelXMIsDaZhe(bool value, int userid)
        {
            SETBool("53", value, userid);
        }

        /// <summary>
        /// 是否打印个人划价单
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_JiaJXM_PrintBill(bool value, int userid)
        {
            SETBool("108", value, userid);
        }
        /// <summary>
        /// 是否打印个人划价单
        /// </summary>
        /// <returns></returns>
        public bool Get_JiaJXM_PrintBill() {
            return GetBool("108");
        }

        /// <summary>
        /// 体检登记时是否必须收费--是否，允许只体检一部分人，只收取一部分人的费用
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsPayCanCheck(bool value, int userid)
        {
            SETBool("54", value, userid);
        }

        /// <summary>
        /// 是否只能是所有费用都交完之后才可以检查
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsPayAllCanCheck(bool value, int userid)
        {
            SETBool("109", value, userid);
        }
        /// <summary>
        /// 是否只能是所有费用都交完之后才可以检查
        /// </summary>
        /// <returns></returns>
        public bool Get_TiJLR_IsPayAllCanCheck()
        {
            return GetBool("109");
        }

        /// <summary>
        /// 后期采集：是否可以交未收费的人进行录入检查结果
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsCanCollectInput(bool value, int userid)
        {
            SETBool("110", value, userid);
        }
        /// <summary>
        /// 后期采集：是否可以交未收费的人进行录入检查结果
        /// </summary>
        /// <returns></returns>
        public bool Get_TiJLR_IsCanCollectInput()
        {
            return GetBool("110");
        }

        /// <summary>
        /// 是否进行检查医生人工指派
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsCanEditManager(bool value, int userid)
        {
            SETBool("111", value, userid);
        }
        /// <summary>
        /// 是否进行检查医生人工指派
        /// </summary>
        /// <returns></returns>
        public bool Get_TiJLR_IsCanEditManager()
        {
            return GetBool("111");
        }

        /// <summary>
        /// 是否允许后期采集人工指派医生
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsCanEditDocManager(bool value, int userid)
        {
            SETBool("112", value, userid);
        }
        /// <summary>
        /// 是否允许后期采集人工指派医生
        /// </summary>
        /// <returns></returns>
        public bool Get_TiJLR_IsCanEditDocManager()
        {
            return GetBool("112");
        }

        /// <summary>
        /// 体检结果是否必须生成总检建议、初审意见
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsMustSetSummary(bool value, int userid)
        {
            SETBool("113", value, userid);
        }
        /// <summary>
        /// 体检结果是否必须生成总检建议、初审意见
        /// </summary>
        /// <returns></returns>
        public bool Get_TiJLR_IsMustSetSummary()
        {
            return GetBool("113");
        }
        /// <summary>
        /// 医生是否可以获取没有交费的标签
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsDocCanGetBlackZhiYinDan(bool value, int userid)
        {
            SETBool("114", value, userid);
        }
        /// <summary>
        /// 医生是否可以获取没有交费的标签
        /// </summary>
        /// <returns></returns>
        public bool Get_TiJLR_IsDocCanGetBlackZhiYinDan()
        {
            return GetBool("114");
        }
        /// <summary>
        /// 检查医生和主检医生是否可以修改缴费不能进行检验的项目
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsCheckMainDocCanEdit(bool value, int userid)
        {
            SETBool("115", value, userid);
        }
        /// <summary>
        /// 检查医生和主检医生是否可以修改缴费不能进行检验的项目
        /// </summary>
        /// <returns></returns>
        public bool Get_TiJLR_IsCheckMainDocCanEdit()
        {
            return GetBool("115");
        }


        /// <summary>
        /// 体检登记时是否收费附加可检
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TiJLR_IsPayAddItemsCanCheck(bool value, int userid)
        {
            SETBool("55", value, userid);
        }

        /// <summary>
        /// 体检录入时是否可以修改其他医生的体检结果
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJLR_ShiFouXiouGaiQiTaYiShengDeTiJianJieGuo(bool value, int userid)
        {
            SETBool("163", value, userid);
        }
        /// <summary>
        /// 体检录入时是否可以修改其他医生的体检结果
        /// </summary>
        /// <returns></returns>
        public bool Get_TJLR_ShiFouXiouGaiQiTaYiShengDeTiJianJieGuo()
        {
            return GetBool("163");
        }

        /// <summary>
        /// 是接收：登记，划价，体检录入
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TiJCheckisConnected(bool value, int userid)
        {
            SETBool("20004", value, userid);
        }
        /// <summary>
        /// 代表检查科室是否启动排队
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TiJUserPaiDui(bool value, int userid)
        {
            // Writes code "20003", the same flag as SET_PaiD_IsStartupPaiDui. The two setters are
            // interchangeable.
            SETBool("20003", value, userid);
        }

        /// <summary>
        /// 团检号-校验位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJH_XiaoYanWei(string value, int userid)
        {
            SetString("160", value, userid);
        }
        /// <summary>
        /// 团检号-校验位
        /// </summary>
        /// <returns></returns>
        public string Get_TJH_XiaoYanWei()
        {
            return GetString("160");
        }
        /// <summary>
        /// 团检号-最大体检号
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJH_ZuiDaTiJianHao(string value, int userid)
        {
            SetString("161", value, userid);
        }
        /// <summary>
        /// 预结算时判断是否只进行中交费的人人员信息数据
        /// </summary>
        /// <returns></returns>
        public bool Get_PJ_ShiFouZhiJinXingPaiJianJiaoGuoFeiDeRenYuanDeXinXi()
        {
            return GetBool("164");
        }
        /// <summary>
        /// 预结算时判断是否只进行中交费的人人员信息数据
        /// </summary>
        /// <returns></returns>
        public void SET_PJ_ShiFouZhiJinXingPaiJianJiaoGuoFeiDeRenYuanDeXinXi(bool value, int userid)
        {
            SETBool("164", value, userid);
        }
        /// <summary>
        /// 团检号-最大体检号
        /// </summary>
        /// <returns></returns>
        public string Get_TJH_ZuiDaTiJianHao()
        {
            return GetString("161");
        }
        /// <summary>
        /// 体检登记时主检是否可修改检查医生
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsZhuJianCanModfiyCheckMessager(bool value, int userid)
        {
            SETBool("56", value, userid);
        }
        /// <summary>
        /// 体检登记时是否显示未作保存提示
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsShowNoSaveMessageBox(bool value, int userid)
        {
            SETBool("57", value, userid);
        }
        /// <summary>
        /// 体检登记时是否显示检查队列提示小窗口
        /// </summary>
        /// <returns></returns>
        public void SET_TiJLR_IsShowPaiDuiMessageFrom(bool value, int userid)
        {
            SETBool("58", value, userid);
        }

        /// <summary>
        /// 主检界面是否可以修改他人主检内容--需要验证添修改权限。
        /// </summary>        
        public void SET_ZhuJian_IsCanEditOtherCheckMain(bool value, int userid)
        {
            SETBool("116", value, userid);
        }

        /// <summary>
        /// 主检界面是否可以修改他人主检内容--需要验证添修改权限。
        /// </summary>
        public bool Get_ZhuJian_IsCanEditOtherCheckMain()
        {
            return GetBool("116");
        }

        /// <summary>
        /// 主检界面审核未检项显示内容
        /// </summary>
        public void SET_ZhuJian_NotYcResultShowContext(string value, int userid)
        {
            SetString("180", value, userid);
        }

        /// <summary>
        /// 主检界面审核未检项显示内容
        /// </summary>
        public string GET_ZhuJian_NotYcResultShowContext() 
        {
            return GetString("180");
        }

        /// <summary>
        /// 体检导航栏：主检窗口定义的体检结果显示称谓
        /// </summary>
        /// <returns></returns>
        public string GET_ZhuJian_ShowVenerability()
        {
            return GetString("234");
        }
        /// <summary>
        /// 体检导航栏：主检窗口定义的体检结果显示称谓
        /// </summary>
        public void SET_ZhuJian_ZhuJian_ShowVenerability(string value, int userid)
        {
            SetString("234", value, userid);
        }

        /// <summary>
        /// 体检导航栏：定义的主检界面初审显示称谓。
        /// </summary>
        /// <returns></returns>
        public string GET_ZhuJian_ShowSalute()
        {
            return GetString("235");
        }

        /// <summary>
        /// 体检导航栏：定义的主检界面初审显示称谓。
        /// </summary>
        public void SET_ZhuJian_ZhuJian_ShowSalute(string value, int userid)
        {
            SetString("235", value, userid);
        }

        /// <summary>
        /// 体检导航栏：定义的主检界面健康教育显示称谓。
        /// </summary>
        /// <returns></returns>
        public string GET_ZhuJian_ShowNarrate()
        {
            return GetString("236");
        }

        /// <summary>
        /// 体检导航栏：定义的主检界面健康教育显示称谓。
        /// </summary>
        public void SET_ZhuJian_ZhuJian_ShowNarrate(string value, int userid)
        {
            SetString("236", value, userid);
        }

        /// <summary>
        /// 主检界面是否显示初审按钮。
        /// </summary>
        public void SET_ZhuJian_CanChuShen(bool value, int userid) 
        {
            SETBool("237", value, userid);
        }

        /// <summary>
        /// 主检界面是否显示初审按钮。
        /// </summary>
        public bool GET_ZhuJian_CanChuShen() 
        {
            return GetBool("237");
        }
        /// <summary>
        /// 已提交过的科室人员可否可以重复进入
        /// </summary>
        public bool GET_Tj_Saved_Department_can_inline_again()
        {
            return GetBool("2901");
        }
        /// <summary>
        /// 已提交过的科室人员可否可以重复进入
        /// </summary>
        public void SET_Tj_Saved_Department_can_inline_again(bool value, int userid)
        {
            SETBool("2901", value, userid);
        }
        /// <summary>
        /// 未有科室队列的体检记录进入科室保存后，不进入队列
        /// </summary>
        public bool GET_Tj_not_inline_Department_Save_No_Queuing()
        {
            return GetBool("2902");
        }
        /// <summary>
        /// 未有科室队列的体检记录进入科室保存后，不进入队列
        /// </summary>
        public void SET_Tj_not_inline_Department_Save_No_Queuing(bool value, int userid)
        {
            SETBool("2902", value, userid);
        }

        /// <summary>
        /// 是否体检无纸化流程
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_ZhuJian_NoPaper(bool value, int userid)
        {
            SETBool("240", value, userid);
        }

        /// <summary>
        /// 是否启用无纸化web版本进行录入
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_ZhuJian_NoPaper_Web(bool value, int userid)
        {
            SETBool("241", value, userid);
        }

        /// <summary>
        /// 是否体检无纸化流程
        /// </summary>
        /// <returns></returns>
        public bool GET_ZhuJian_NoPaper()
        {
            return GetBool("240");
        }

        /// <summary>
        /// 是否启用无纸化web版本进行录入
        /// </summary>
        /// <returns></returns>
        public bool GET_ZhuJian_NoPaper_Web()
        {
            return GetBool("241");
        }

        public bool GET_ZhuJian_Split()
        {
            // Named code "EnableSplit". Like every flag, a missing row reads as false.
            return GetBool("EnableSplit");
        }
        public bool Get_ZhuJian_MustSplit()
        {
            return GetBool("MustSplit");
        }

        public bool Get_ZhuJian_MulitItemJoin()
        {
            return GetBool("MulitItemJoin");
        }

        public bool Get_ZhuJian_UpdateAdvice()
        {
            return GetBool("UpdateAdvice");
        }

        public void SET_ZhuJian_Split(bool value, int userid)
        {
            SETBool("EnableSplit", value, userid);
        }

        public void SET_ZhuJian_MustSplit(bool value, int userid)
        {
            SETBool("MustSplit", value, userid);
        }

        public void SET_ZhuJian_MulitItemJoin(bool value, int userid)
        {
            SETBool("MulitItemJoin", value, userid);
        }

        public void SET_ZhuJian_UpdateAdvice(bool value, int userid)
        {
            SETBool("UpdateAdvice", value, userid);
        }


        /// <summary>
        /// 是否打印提示未检科室一项
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_BaoB_PrintTiShiWJKS(bool value, int userid)
        {
            SETBool("238", value, userid);
        }

        /// <summary>
        /// 是否打印提示未检科室一项
        /// </summary>
        /// <returns></returns>
        public bool GET_BaoB_PrintTiShiWJKS()
        {
            return GetBool("238");
        }

        

        /// <summary>
        /// 获取报表默认模式
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_BaoB_GetCheckReportDefultMode(string value, int userid)
        {
            SetString("59", value, userid);
        }
        /// <summary>
        /// 获取健康管理报表默认模式，回访：（报表打印模板设置）
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_BaoB_GetJKGLReportDefultMode(string value, int userid)
        {
            SetString("60", value, userid);
        }
        /// <summary>
        /// 是否在报告上显示医生姓名
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_BaoB_IsReportShowDoctorName(bool value, int userid)
        {
            SETBool("61", value, userid);
        }
        /// <summary>
        /// 是否在报告上显示检查时间
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_BaoB_IsReportShowCheckTime(bool value, int userid)
        {
            SETBool("62", value, userid);
        }
        /// <summary>
        /// 检查结果录入时医生是否可以打印该设备负责范围外的检测项报告--负责范围科室设备进行控制。
        /// </summary>
        /// <returns></returns>
        public void SET_BaoB_IsCehckOvewrCanPrintReport(bool value, int userid)
        {
            SETBool("117", value, userid);
        }
        /// <summary>
        /// 检查结果录入时医生是否可以打印该设备负责范围外的检测项报告--负责范围科室设备进行控制。
        /// </summary>
        /// <returns></returns>
        public bool Get_BaoB_IsCehckOvewrCanPrintReport()
        {
            return GetBool("117");
        }

        /// <summary>
        /// 检查结果录入时医生是否可以打印正在进行主检操作的科室的所有的设备的检查报告。
        /// </summary>
        /// <returns></returns>
        public void SET_BaoB_IsCehckMainOvewrCanPrintReport(bool value, int userid)
        {
            SETBool("118", value, userid);
        }
        /// <summary>
        /// 检查结果录入时医生是否可以打印正在进行主检操作的科室的所有的设备的检查报告。
        /// </summary>
        /// <returns></returns>
        public bool Get_BaoB_IsCehckMainOvewrCanPrintReport()
        {
            return GetBool("118");
        }

        /// <summary>
        /// 是否允许进行初审后，打印其他设备的体检报告。
        /// </summary>
        /// <returns></returns>
        public bool Get_BaoB_IsChuShenOvewrCanPrintReport()
        {
            return GetBool("301");
        }
        /// <summary>
        /// 是否允许进行初审后，打印其他设备的体检报告。
        /// </summary>
        public void SET_BaoB_IsChuShenOvewrCanPrintReport(bool value, int userid)
        {
            SETBool("301", value, userid);
        }

        /// <summary>
        /// 当进行初审操作的时候中审医生的名字是否予以隐藏。
        /// </summary>
        /// <returns></returns>
        public bool Get_BaoB_IsChuShenNotShowZhongShenName()
        {
            return GetBool("302");
        }
        /// <summary>
        /// 当进行初审操作的时候中审医生的名字是否予以隐藏。
        /// </summary>
        public void SET_BaoB_IsChuShenNotShowZhongShenName(bool value, int userid)
        {
            SETBool("302", value, userid);
        }

        /// <summary>
        /// 检查结果录入时医生是否可以打印所有科室所有设备的体检报告
        /// </summary>
        /// <returns></returns>
        public void SET_BaoB_IsPalAllCanPrintReport(bool value, int userid)
        {
            SETBool("119", value, userid);
        }
        /// <summary>
        /// 检查结果录入时医生是否可以打印所有科室所有设备的体检报告
        /// </summary>
        /// <returns></returns>
        public bool Get_BaoB_IsPalAllCanPrintReport()
        {
            return GetBool("119");
        }

        /// <summary>
        /// 设置报告的单位图片。
        /// </summary>
        /// <returns></returns>
        public void SET_ReportPicResource(string value, int userid)
        {
            // Text under "555". The stored value is whatever the caller passes; nothing here loads
            // or checks it.
            SetString("555", value, userid);
        }

        /// <summary>
        /// 获取报告的单位图片。
        /// </summary>
        /// <returns></returns>
        public string Get_ReportPicResource()
        {
            return GetString("555");
        }

        /// <summary>
        /// 检查明细--单位信息一栏汇总了：设置 单位信息-科室信息中的内容。
        /// </summary>
        public DataTable GetKsTypeList()
        {
            // Returns item_id and item_name for every xm_item row with note_type_id 6. The query
            // reads no setting and takes no parameters.
            string sqlstr = @" select t.item_id,t.item_name from xm_item t where t.note_type_id=6 ";
            return query.GetTable(sqlstr);
        }

        /// <summary>
        /// 设置：单位信息-科室信息 须不查看汇总。
        /// </summary>
        public void Set_NotShowKsSummaryKsType(string value, int userid)
        {
            // Text under "5555", which is a different code from "555" (the report picture).
            SetString("5555", value, userid);
        }

        /// <summary>
        /// 获取：单位信息-科室信息 须不查看汇总。
        /// </summary>
        public string Get_NotShowKsSummaryKsType() 
        {
            return GetString("5555");
        }

        /// <summary>
        /// 是否开启卡管理服务
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_KHGLCS_IsOpenKaGL(bool value, int userid)
        {
            SETBool("63", value, userid);
        }

        /// <summary>
        /// 是否体检登记记录中显示确认卡号
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_KHGLCS_IsReginfoHasKa(bool value, int userid)
        {
            SETBool("64", value, userid);
        }
        /// <summary>
        /// 是否开启分类管理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_KHGLCS_IsOpenLavelZD(bool value, int userid)
        {
            SETBool("65", value, userid);
        }
        /// <summary>
        /// 体检登记记录自动配对分类字段
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_KHGLCS_IsReginfoPDLavel(bool value, int userid)
        {
            SETBool("66", value, userid);
        }

        /// <summary>
        /// 是否进行客户管理（客户分组管理）
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_KHGLCS_IsOpenLavelManage(bool value, int userid)
        {
            SETBool("120", value, userid);
        }
        /// <summary>
        /// 是否进行客户管理（客户分组管理）
        /// </summary>
        /// <returns></returns>
        public bool Get_KHGLCS_IsOpenLavelManage()
        {
            return GetBool("120");
        }

        /// <summary>
        /// 团体个人卡号校验-规则
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_KHGLCS_IsKaCalidateBarCode(string value, int userid)
        {
            // Rule text under "121". Nothing in this class applies it to card numbers.
            SetString("121", value, userid);
        }
        /// <summary>
        /// 团体个人卡号校验-规则
        /// </summary>
        /// <returns></returns>
        public string Get_KHGLCS_IsKaCalidateBarCode()
        {
            return GetString("121");
        }

        /// <summary>
        /// 体检制印单文件头注-主 name{name#18}
        /// </summary>
        /// <returns></returns>
        public void SET_ZhiYDZhiYinDanWenJianTouZhu(string value, int userid)
        {
            SetString("170", value, userid);
        }

        /// <summary>
        /// 体检制印单文件头注-主 name{name#18}
        /// </summary>
        /// <returns></returns>
        public string Get_ZhiYDZhiYinDanWenJianTouZhu()
        {
            return GetString("170");
        }

        public void SET_ZhiYDZhiYinDanWenJianTouFu(string value, int userid)
        {
            SetString("171", value, userid);
        }
        public string Get_ZhiYDZhiYinDanWenJianTouFu()
        {
            return GetString("171");
        }

        public void SET_ZhiYDZhiYinDanWenJianWeiZhu(string value, int userid)
        {
            SetString("172", value, userid);
        }
        public string Get_ZhiYDZhiYinDanWenJianWeiZhu()
        {
            return GetString("172");
        }

        public void SET_ZhiYDZhiYinDanWenJianWeiFu(string value, int userid)
        {
            SetString("173", value, userid);
        }
        public string Get_ZhiYDZhiYinDanWenJianWeiFu()
        {
            return GetString("173");
        }
        

        /// <summary>
        /// 体检主界面-其他信息一Text1
        /// </summary>
        /// <returns></returns>
        public void SET_TJZX_QiTaXinXi1(string value, int userid) 
        {
            SetString("167", value, userid);
        }

        /// <summary>
        /// 体检主界面-其他信息一Text1
        /// </summary>
        /// <returns></returns>
        public string Get_TJZX_QiTaXinXi1() 
        {
            return GetString("167");
        }

        /// <summary>
        /// 体检主界面-其他信息一Text2
        /// </summary>
        /// <returns></returns>
        public void SET_TJZX_QiTaXinXi2(string value, int userid) 
        {
            SetString("168", value, userid);
        }

        /// <summary>
        /// 体检主界面-其他信息一Text2
        /// </summary>
        /// <returns></returns>
        public string Get_TJZX_QiTaXinXi2() 
        {
            return GetString("168");
        }

        /// <summary>
        /// 体检主界面-注意事项Text1
        /// </summary>
        /// <returns></returns>
        public void SET_TJZX_ZhuYiShiXiang(string value, int userid) 
        {
            SetString("169", value, userid);
        }

        /// <summary>
        /// 体检主界面-注意事项Text1
        /// </summary>
        /// <returns></returns>
        public string Get_TJZX_ZhuYiShiXiang() 
        {
            return GetString("169");
        }

        /// <summary>
        /// 是否显示在体检录入窗口上
        /// </summary>
        /// <returns></returns>
        public bool Get_WJXXLR_ShiFouXianShiZaiTiJianLuRuJieMianShang()
        {
            return GetBool("162");
        }
        /// <summary>
        /// 是否升级
        /// </summary>
        /// <returns></returns>
        public bool XTQDCS_ShiFouShengJi()
        {
            // Reads code "159", which SET_XTQDCS_IsAutoUpdate writes.
            return GetBool("159");
        }
        /// <summary>
        /// 是否显示在体检录入窗口上
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_WJXXLR_ShiFouXianShiZaiTiJianLuRuJieMianShang(bool value, int userid)
        {
            SETBool("162", value, userid);
        }

        /// <summary>
        /// 卡与分类是否关联
        /// </summary>
        /// <returns></returns>
        public void SET_KHGLCS_IsKaAndLavelAssociate(bool value, int userid)
        {
            SETBool("122", value, userid);
        }
        /// <summary>
        /// 卡与分类是否关联
        /// </summary>
        /// <returns></returns>
        public bool SET_KHGLCS_IsKaAndLavelAssociate()
        {
            // Despite the SET prefix this is the reader for code "122". It takes no arguments and
            // writes nothing.
            return GetBool("122");
        }
        /// <summary>
        /// 是否更新
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_XTQDCS_IsAutoUpdate(bool value, int userid)
        {
            SETBool("159", value, userid);
        }
        /// <summary>
        /// 缩小启动界面
        /// </summary>
        /// <returns></returns>
        public void SET_XTQDCS_IsUpdate(bool value, int userid)
        {
            // Writes code "123", the flag read by Get_XTQDCS_IsUpdate.
            SETBool("123", value, userid);
        }
        /// <summary>
        /// 缩小启动界面
        /// </summary>
        /// <returns></returns>
        public bool Get_XTQDCS_IsUpdate()
        {
            return GetBool("123");
        }

        /// <summary>
        /// 密码错误退出系统-跳出系统提示
        /// </summary>
        /// <returns></returns>
        public string Get_XTQDCS_IsErrorPwdExitSys()
        {
            return GetString("124");
        }

        /// <summary>
        /// 密码错误退出系统-跳出系统提示
        /// </summary>
        /// <returns></returns>
        public void SET_XTQDCS_IsErrorPwdExitSys(string value, int userid)
        {
            // Text under "124", although the name reads like a flag. Its getter returns the raw
            // string.
            SetString("124", value, userid);
        }

        /// <summary>
        /// 设置单位统计报告TextBox1
        /// </summary>
        /// <param name="value"></param>
        public void SET_YGTJWJTXXFu(string value, int userid)
        {
            SetString("174", value, userid);
        }

        /// <summary>
        /// 获取单位统计报告TextBox1
        /// </summary>
        /// <returns></returns>
        public string Get_YGTJWJTXXFu()
        {
            return GetString("174");
        }
        /// <summary>
        /// 设置单位统计报告TextBox2
        /// </summary>
        /// <param name="value"></param>
        public void SET_YGTJWJWXXF(string value, int userid)
        {
            SetString("175", value, userid);
        }
        /// <summary>
        /// 获取单位统计报告TextBox2
        /// </summary>
        public string Get_YGTJWJWXXF()
        {
            return GetString("175");
        }

        /// <summary>
        /// 设置主检报告TextBox1
        /// </summary>
        /// <param name="value"></param>
        public void SET_YGZJWJTXXF(string value, int userid)
        {
            SetString("176", value, userid);
        }

        /// <summary>
        /// 获取主检报告TextBox1
        /// </summary>
        /// <returns></returns>
        public string Get_YGZJWJTXXF()
        {
            return GetString("176");
        }
        /// <summary>
        /// 设置主检报告TextBox2
        /// </summary>
        /// <param name="value"></param>
        public void SET_YGZJWJWXXF(string value, int userid)
        {
            SetString("177", value, userid);
        }
        /// <summary>
        /// 获取主检报告TextBox2
        /// </summary>
        public string Get_YGZJWJWXXXF()
        {
            return GetString("177");
        }

        /// <summary>
        /// 主检提交 检验结果是否必须检查结果
        /// </summary>
        public void SET_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo(bool value, int userid)
        {
            SETBool("178", value, userid);
        }

        /// <summary>
        /// 主检提交界面是否在SELECT选择建议内容和录入后都要求选择或录入建议！
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_ZhuJian_ReportShowAdviceName(bool value, int userid)
        {
            SETBool("8100", value, userid);
        }

        /// <summary>
        /// 主检提交 检验结果是否必须检查结果
        /// </summary>
        public bool Get_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo()
        {
            return GetBool("178");
        }
        /// <summary>
        /// 主检提交界面是否在SELECT选择建议内容和录入后都要求选择或录入建议！
        /// </summary>
        /// <returns></returns>
        public bool Get_ZhuJian_ReportShowAdviceName()
        {
            return GetBool("8100");
        }
       
        /// <summary>
        /// 修改密码中密码长度的显示和控制
        /// </summary>
        /// <returns></returns>
        public void SET_XTQDCS_IsPwdLenght(string value, int userid)
        {
            // Text under "125". The length rule it describes is applied by callers, not here.
            SetString("125", value, userid);
        }
        /// <summary>
        /// 修改密码中密码长度的显示和控制
        /// </summary>
        /// <returns></returns>
        public string Get_XTQDCS_IsPwdLenght()
        {
            return GetString("125");
        }
        /// <summary>
        /// 获得检验报告设置的默认字体
        /// </summary>
        public void SET_JMXSCS_Font_GetDefultFont(string value, int userid)
        {
            SetString("68", value, userid);

        }

        /// <summary>
        /// 获得检验报告设置的默认字体的大小
        /// </summary>
        public void SET_JMXSCS_Font_GetDefultFontSize(string value, int userid)
        {
            SetString("69", value, userid);

        }

        /// <summary>
        /// Jxmxcs_Printer_lstListBoX_ge条码
        /// </summary>
        public void SET_JMXSCS_Printer_GetGeJianBarCodePrinter(string value, int userid)
        {
            SetString("70", value, userid);

        }

        /// <summary>
        /// 主检界面是否在主检中显示小结
        /// </summary>
        public void SET_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie(bool value,int userid) 
        {
            SETBool("166", value, userid);
        }

        /// <summary>
        /// 主检界面是否在主检中显示小结
        /// </summary>
        public bool Get_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie()
        {
            return GetBool("166");
        }

        /// <summary>
        /// 集项目中团条码
        /// </summary>
        public void SET_JMXSCS_Printer_GetTuanJianBarCodePrinter(string value, int userid)
        {
            SetString("71", value, userid);

        }



        /// <summary>
        /// 获取个体制印单的打印机
        /// </summary>
        public void SET_JMXSCS_Printer_GetSinglePopleZhiYinDanPrinter(string value, int userid)
        {
            SetString("72", value, userid);

        }

        /// <summary>
        /// 获取团队制印单的打印机
        /// </summary>
        public void SET_JMXSCS_Printer_GetGroupZhiYinDanPrinter(string value, int userid)
        {
            SetString("73", value, userid);

        }

        /// <summary>
        /// 获取报告打印机
        /// </summary>
        public void SET_JMXSCS_Printer_GetCheckReportPrinter(string value, int userid)
        {
            SetString("74", value, userid);

        }

        /// <summary>
        /// 获取标签打印机
        /// </summary>
        public void SET_JMXSCS_Printer_GetBiaoQianBarCodePrinter(string value, int userid)
        {
            SetString("75", value, userid);

        }

        /// <summary>
        /// 系统退出是否显示
        /// </summary>
        public void SET_XTTCCS_IsShowExitMessBox(bool value, int userid)
        {
            SETBool("76", value, userid);

        }

        /// <summary>
        /// 是否自动保存修改备注信息
        /// </summary>
        public void SET_XTTCCS_IsAutoSaveChanageConent(bool value, int userid)
        {
            SETBool("77", value, userid);

        }

        /// <summary>
        /// 是否明码显示--客户名称
        /// </summary>
        public void SET_QTCS_CheckNumber(string value, int userid)
        {
            SetString("50001", value, userid);
        }

        /// <summary>
        /// 其他设置-- 设置个人预约的上限
        /// </summary>
        public void SET_WebPersonalBookingCount(string value, int userid)
        {
            // Booking limit kept as text under "51001", not as a number.
            SetString("51001", value, userid);
        }

        /// <summary>
        /// 是否明码显示--客户名称
        /// </summary>
        public string Get_QTCS_CheckNumber()
        {
            return GetString("50001");
        }

        /// <summary>
        /// 其他设置--- 个人预约上限
        /// </summary>
        public string Get_WebPersonalBookingCount()
        {
            return GetString("51001");
        }

        /// <summary>
        /// 是否明码显示--阈值提示体检者人数
        /// </summary>
        /// <returns></returns>
        public void SET_QTCS_HintCheckNumber(string value, int userid)
        {
            SetString("126", value, userid);
        }
        /// <summary>
        /// 是否明码显示--阈值提示体检者人数
        /// </summary>
        /// <returns></returns>
        public string Get_QTCS_HintCheckNumber()
        {
            return GetString("126");
        }

        /// <summary>
        /// 体检记录出黑名单天数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_QTCS_BlackCheckDays(string value, int userid)
        {
            SetString("127", value, userid);
        }

        /// <summary>
        /// 体检记录出黑名单天数
        /// </summary>
        /// <returns></returns>
        public string Get_QTCS_BlackCheckDays()
        {
            return GetString("127");
        }

        /// <summary>
        /// 报告生成N天后才允许客户打印报告
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_QTCS_ReportDays(string value, int userid)
        {
            SetString("128", value, userid);
        }

        /// <summary>
        /// 报告生成N天后才允许客户打印报告
        /// </summary>
        /// <returns></returns>
        public string Get_QTCS_ReportDays()
        {
            return GetString("128");
        }

        /// <summary>
        /// 阈值提示当天体检报告打印人数N
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_QTCS_HintReport(string value, int userid)
        {
            SetString("129", value, userid);
        }

        /// <summary>
        /// 阈值提示当天体检报告打印人数N
        /// </summary>
        /// <returns></returns>
        public string Get_QTCS_HintReport()
        {
            return GetString("129");
        }

        /// <summary>
        /// 单位检查安排单位人数上限设置
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_QTCS_CheckManagerMAXPoples(string value, int userid)
        {
            SetString("130", value, userid);
        }

        /// <summary>
        /// 单位检查安排单位人数上限设置
        /// </summary>
        /// <returns></returns>
        public string Get_QTCS_CheckManagerMAXPoples()
        {
            return GetString("130");
        }

        /// <summary>
        /// 设置该报告单位信息文件头注
        /// </summary>
        /// <param name="value"></param>
        public void SET_YGTJWJTXX(string value, int userid)
        {
            SetString("134", value, userid);
        }
        /// <summary>
        /// 获取该报告单位信息文件头注
        /// </summary>
        public string Get_YGTJWJTXX()
        {
            return GetString("134");
        }

        /// <summary>
        /// 设置该报告单位信息文件尾注
        /// </summary>
        /// <param name="value"></param>
        public void SET_YGTJWJWXX(string value, int userid)
        {
            SetString("135", value, userid);
        }
        /// <summary>
        /// 获取该报告单位信息文件尾注
        /// </summary>
        public string Get_YGTJWJWXX()
        {
            return GetString("135");
        }

        /// <summary>
        /// 设置该主检报告文件头注
        /// </summary>
        /// <param name="value"></param>
        public void SET_YGZJWJTXX(string value, int userid)
        {
            SetString("136", value, userid);
        }
        /// <summary>
        /// 获取该主检报告文件头注
        /// </summary>
        public string Get_YGZJWJTXX()
        {
            return GetString("136");
        }

        /// <summary>
        /// 设置该主检报告文件尾注
        /// </summary>
        /// <param name="value"></param>
        public void SET_YGZJWJWXX(string value, int userid)
        {
            SetString("137", value, userid);
        }
        /// <summary>
        /// 获取该主检报告文件尾注
        /// </summary>
        public string Get_YGZJWJWXXX()
        {
            return GetString("137");
        }

        /// <summary>
        /// 设置总检建议中的用语
        /// </summary>
        /// <param name="value"></param>
        public void SET_TJZYSX(string value, int userid)
        {
            SetString("138", value, userid);
        }
        /// <summary>
        /// 获取总检建议中的用语
        /// </summary>
        public string Get_TJZYSX()
        {
            return GetString("138");
        }

        /// <summary>
        /// 报表打印模式的描述内容设置
        /// </summary>
        /// <param name="value"></param>
        public void SET_ZJJGQBZCS_BBJGTSNR(string value, int userid)
        {
            SetString("139", value, userid);
        }
        /// <summary>
        /// 报表打印模式的描述内容设置
        /// </summary>
        public string Get_ZJJGQBZCS_BBJGTSNR()
        {
            return GetString("139");
        }


        /// <summary>
        /// 设置是否听过 右击体检录入窗口 显示列表
        /// </summary>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        public void SET_TJLR_OnClickShowList(bool value, int userid)
        {
            SETBool("20006", value, userid);
        }
        /// <summary>
        /// 设置是否听过 右击体检录入窗口 显示列表
        /// </summary>
        /// <returns></returns>
        public bool GET_TJLR_OnClickShowList()
        {
            return GetBool("20006");
        }

        /// <summary>
        /// 体检录入体检项主界面是否只显示显示异常结果。
        /// </summary>
        public void SET_TJLR_OnlyShowAbnoList(bool value, int userid) 
        {
            SETBool("20007", value, userid);
        }

        /// <summary>
        /// 体检录入体检项主界面是否只显示显示异常结果。
        /// </summary>
        public bool GET_TJLR_OnlyShowAbnoList()
        {
            return GetBool("20007");
        }

        /// <summary>
        /// 设置：【签到当日为未检中】激活。
        /// </summary>
        public void SET_ShiFouQianDaoShiWeiJianZhong(bool value, int userid) 
        { 
            SETBool("22000", value, userid);
        }

        /// <summary>
        /// 设置：【是否自动追加标本转抬】激活。
        /// </summary>
        public void SET_ShiFouZiDongZhuiJiaBiaoBenZhuanTai(bool value, int userid)
        {
            SETBool("22001", value, userid);
        }

        /// <summary>
        /// 获取：【签到当日为未检中】是否激活。
        /// </summary>
        /// <returns></returns>
        public bool Get_ShiFouQianDaoShiWeiJianZhong() 
        {
            return GetBool("22000");
        }

        /// <summary>
        /// 获取：【是否自动追加标本转抬】是否激活。
        /// </summary>
        /// <returns></returns>
        public bool Get_ShiFouZiDongZhuiJiaBiaoBenZhuanTai()
        {
            return GetBool("22001");
        }

        /// <summary>
        /// 是否启用体检预审限额方式（收费端，退卡处理，体检登记，以及银医小卡解禁）
        /// </summary>
        /// <returns></returns>
        public bool Get_ShiFouUserGroupMaxMoney()
        {
            return GetBool("30000");
        }

        /// <summary>
        /// 更改套餐项目是否跟随口座一起取消
        /// </summary>
        /// <returns></returns>
        public bool Get_ComPriceChangeReCacelPrice()
        {
            return GetBool("6666");
        }

        /// <summary>
        /// 更改套餐项目是否跟随口座一起取消
        /// </summary>
        /// <returns></returns>
        public void Set_ComPriceChangeReCacelPrice(bool value, int userid)
        {
            SETBool("6666", value, userid);
        }
        
        /// <summary>
        /// GetAndSetPara
        /// </summary>
        /// <param name="para_code"></param>
        /// <param name="para_type"></param>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public string GetAndSetPara(string para_code, int para_type, string value, int userid)
        {
            // Looks the code up with the same query the getters use. If the row exists, its
            // para_values column is returned; otherwise the supplied value is returned as is.
            // Nothing is written, and para_type and userid are not used.
            System.Data.DataTable dtPara = new WorksBF().GetPara_LisDataByPara_Code(para_code);
            if (dtPara.Rows.Count > 0)
            {
                return dtPara.Rows[0]["para_values"].ToString();
            }
            return value;
        }

        /// <summary>
        /// SETBool
        /// </summary>
        /// <param name="para_code"></param>
        /// <param name="ok"></param>
        /// <param name="userid"></param>
        private void SETBool(string para_code, bool ok, int userid)
        {
         // Reads the existing row first so that every column except the value is written back
         // unchanged. The update therefore needs the whole row, not just the code and the new
         // value.
         System.Data.DataTable dt = new WorksBF().GetPara_LisDataByPara_Code(para_code);
            if (dt.Rows.Count > 0)
            {


                // The record is rebuilt field by field from the row just read. Order_id, Para_id,
                // Parameter_type_id, Parent_id and State go through Convert.ToInt32, so an empty
                // or non-numeric cell in any of them throws before anything is saved.
                Jb_sys_para_lstBE pBE = new Jb_sys_para_lstBE();
                pBE.Order_id = Convert.ToInt32(dt.Rows[0]["Order_id"].ToString());
                pBE.Para_code = dt.Rows[0]["Para_code"].ToString();
                pBE.Para_id = Convert.ToInt32(dt.Rows[0]["Para_id"].ToString());
                pBE.Para_name = dt.Rows[0]["Para_name"].ToString();
                // Flags are always stored as "1" or "0". GetBool treats only "1" as true, so a
                // flag written here reads back as the same bool.
                if (ok)
                {
                    pBE.Para_values = "1";
                }
                else
                {
                    pBE.Para_values = "0";
                }
                pBE.Parameter_type_id = Convert.ToInt32(dt.Rows[0]["Parameter_type_id"].ToString());
                pBE.Parent_id = Convert.ToInt32(dt.Rows[0]["Parent_id"].ToString());
                pBE.Remark = dt.Rows[0]["Remark"].ToString();
                pBE.State = Convert.ToInt32(dt.Rows[0]["State"].ToString());
                // The save goes through UpdSysParaLstMaiLog together with the user id, so each
                // change is recorded against the user who made it.
                new ParaBF().UpdSysParaLstMaiLog(pBE, userid);
            }
            else
            {
                // A setter can only change a code that already has a row. It never creates a
                // missing setting; it throws instead, and nothing is saved.
                throw new MyException("没有找到该系统参数！修改失败！");
            }
        }
        /// <summary>
        /// SetString
        /// </summary>
        /// <param name="para_code"></param>
        /// <param name="value"></param>
        /// <param name="userid"></param>
        private void SetString(string para_code, string value, int userid)
        {
            // Same read-then-rewrite as SETBool, but the caller's text is stored exactly as given,
            // with no trimming and no check of its format.
            System.Data.DataTable dt = new WorksBF().GetPara_LisDataByPara_Code(para_code);
            if (dt.Rows.Count > 0)
            {

                Jb_sys_para_lstBE pBE = new Jb_sys_para_lstBE();
                pBE.Order_id = Convert.ToInt32(dt.Rows[0]["Order_id"].ToString());
                pBE.Para_code = dt.Rows[0]["Para_code"].ToString();
                pBE.Para_id = Convert.ToInt32(dt.Rows[0]["Para_id"].ToString());
                pBE.Para_name = dt.Rows[0]["Para_name"].ToString();
                // Only the value changes here. Code, name, remark, parent and state are copied
                // from the stored row.
                pBE.Para_values = value;
                pBE.Parameter_type_id = Convert.ToInt32(dt.Rows[0]["Parameter_type_id"].ToString());
                pBE.Parent_id = Convert.ToInt32(dt.Rows[0]["Parent_id"].ToString());
                pBE.Remark = dt.Rows[0]["Remark"].ToString();
                pBE.State = Convert.ToInt32(dt.Rows[0]["State"].ToString());
                new ParaBF().UpdSysParaLstMaiLog(pBE, userid);
            }
            else
            {
                // An unknown code throws instead of adding a row, so text settings must already
                // exist in jb_sys_para_lst.
                throw new MyException("没有找到该系统参数！修改失败！");
            }
        }
    }
}
