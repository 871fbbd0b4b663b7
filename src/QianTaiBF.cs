/*
 * Backs the front-desk client screens of a health-check system, working against an Oracle
 * database. It looks up clients, bookings and registrations in database views, opens and updates
 * client records through stored procedures, and runs a few checks and small writes. Many lookups
 * start from one of the SQL prefix fields, add state, print, group, batch and search-column
 * conditions, and then add an order-by. Plain SQL text goes through the QueryBF helper. Bound
 * parameters, output parameters and stored procedures go through the shared OracleDataAccess
 * field, which most methods open just before executing and close right afterwards. A stored
 * procedure's p_flag output of "0" means success, and any other code is an error.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;
using CheckUpInterFace;
using CheckUpBF;

using LogHelper;

using System.Data.OracleClient;


using CheckUpBE.GL;
using Newtonsoft.Json;



namespace CheckUpBF
{
    /// <summary>
    /// Each SQL prefix field selects from a different view with Chinese column aliases and ends in
    /// "where 1=1 ", so every caller can append conditions that begin with " and". Most prefixes
    /// start with the constant column '序号' and build 记录类型 with decode: check_state_id 22 or 40
    /// gives 预约, a null state gives 开户, and anything else gives 登记. No method assigns to these
    /// fields. Methods copy a prefix into a local string and extend that copy, so the prefixes stay
    /// as initialised for the life of the instance.
    /// </summary>
    public class QianTaiBF
    {
        /// <summary>
        /// One connection wrapper shared by every method that needs bind parameters, output
        /// parameters or a stored procedure. Most methods call Open just before executing and Close
        /// straight after reading the results. No open connection is held between such calls.
        /// </summary>
        private OracleDataAccess oda = null;
        /// <summary>
        /// Turns a nonzero p_flag code from a stored procedure into message text in the caller's
        /// errString, using the worker id. The OpenAcount overloads, UpDate and UpDate190925 use
        /// it. InsertToNotMainCheckExport and InsertOrUpdateMobile instead return the raw code.
        /// </summary>
        private ErrorBF errBF;
        /// <summary>
        /// Runs plain SQL text that has no bind parameters: GetTable returns row sets, GetScalar
        /// returns a single value and execSql runs updates. Methods that use it never touch oda, so
        /// they need no Open or Close of their own.
        /// </summary>
        private QueryBF query;
        /// <summary>
        /// Source of client codes. OpenAcount asks it for a code when the caller has none, or when
        /// the interface overload is used, and GetAutoCode returns its GetCCode result directly.
        /// </summary>
        private GivenCodeBF givenCodeBF;

        /// <summary>
        /// 基本查询句子
        /// </summary>
        private string sqlBase = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态,isprint 指引单打印状态,guide_back_state_name 指引单状态,check_state_name 体检状态,print_state_name 报告打印状态,report_print_time 报告打印时间,first_check_date 体检时间,reg_createName 登记人,arrangeName 排检人, state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱,group_name 总团体, group_name_all 团体,identity_card 身份证,passport 护照,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次,meal_id 套餐ID,card_code 卡号,reg_memo 体检备注,decode(account_check,0,'未审核',1,'已审核') 审核状态,account_chk_time 审核日期,account_by 审核账号, decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额 from V_FENDAVIO_CLIENT_REG_QIANTAI_yl  where 1=1 ";
		
		/// <summary>
        /// 排检查询句子
        /// </summary>
        private string sqlBase_Arrange = @" select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,birthday 生日,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,guide_back_state_name 指引单状态,check_state_name 体检状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,group_name 总团体, group_name_all 团体,identity_card 身份证,class_name 客户等级, clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,CLIENT_CLASS_ID,MARRIAGE_TYPE_ID,NATION_TYPE_ID,COUNTRY_TYPE_ID,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batch_Id as 批次编码,batchID as 批次,meal_id 套餐ID,card_code 卡号,reg_memo 体检备注,decode(account_check,0,'未审核',1,'已审核') 审核状态,account_chk_time 审核日期,account_by 审核账号, decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额,  passport 护照,get_email_by_cid(cid) as 邮箱,address 地址,memo 备注,Worker_Name 操作员,PHOTO from V_LW_CLIENT_BookByArrange  where 1=1  ";
		
		/// <summary>
        /// 团队体检按批次查询句子
        /// </summary>
        private string sqlBase_batch = @" select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym, name 姓名 ,cid, sex_name 性别, reg_age as 年龄,birthday 生日, ccode as 客户编号,   barcode as 预约单号, outpatientno as 门诊号, meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态,isprint 指引单打印状态, guide_back_state_name 指引单状态,check_state_name 体检状态,first_check_date as 体检时间, state_time 排检开始日期,end_time 排检终止日期, marriage_type_id,marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,group_name 总团体, group_name_all 团体,identity_card 身份证, client_class_id,class_name 客户等级, clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID, sex_id 性别编码,  reg_id ,nation_type_id,nation_type_name 民族, COUNTRY_TYPE_ID, Country_Type_Name 国家, trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batch_Id as 批次编码, batchID as 批次,meal_id 套餐ID, card_code 卡号,reg_memo 体检备注, decode(account_check, 0, '未审核', 1, '已审核') 审核状态,account_chk_time 审核日期, account_by 审核账号, decode(nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额,passport 护照, get_email_by_cid(cid) as 邮箱,address 地址, memo 备注,Worker_Name 操作员,PHOTO from V_CLIENT_REG_WorkStation where 1=1 ";
			
        /// <summary>
        /// 基本查询客户句子
        /// </summary>
        private string sqlBase2 = @"select '序号', null as 记录类型, name 姓名 , sex_name 性别 ,age as 年龄,ccode as 客户编号,  null as 预约单号,  null as 套餐,'' as 套餐价格, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, get_group_all_name_by_id(group_id) as 团体,identity_card 身份证,passport 护照, class_name 客户等级, address 地址,null as 业务员号,null as 业务员,null as ccode,group_id,null as check_state_id,'' as 体检状态, cid as  客户ID,sex_id 性别编码, null as  reg_id ,nation_type_name 民族,null as  行业类型, null as trade_type_id ,null as 操作时间,'' as 批次,'0' as 套餐ID from v_fendavio_client  where 1=1 ";

        /// <summary>
        /// 基本查询句子(含审核)
        /// </summary>
        private string sqlBase3 = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,guide_back_state_name 指引单状态,check_state_name 体检状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name 总团体,group_name_all 团体,identity_card 身份证,passport 护照,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次,meal_id 套餐ID,card_code 卡号,reg_memo 体检备注,decode(account_check,0,'未审核',1,'已审核') 审核状态,account_chk_time 审核日期,account_by 审核账号 , decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额 from V_FENDAVIO_CLIENT_REG_QIANTAI_SH_yl  where 1=1 ";

        /// <summary>
        /// 基本查询句子(非通道含审核)
        /// </summary>
        private string sqlBase4 = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态,isprint 指引单打印状态,guide_back_state_name 指引单状态,check_state_name 体检状态,print_state_name 报告打印状态,report_print_time 报告打印时间,first_check_date 体检时间,reg_createName 登记人,arrangeName 排检人,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name 总团体,group_name_all 团体,identity_card 身份证,passport 护照,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次,meal_id 套餐ID,card_code 卡号,reg_memo 体检备注,decode(account_check,0,'未审核',1,'已审核') 审核状态,account_chk_time 审核日期,account_by 审核账号 , decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额 from V_FENDAVIO_REG_QIANTAI_SHQT_YL  where 1=1 ";

        /// <summary>
        /// 基本查询句子,一卡通
        /// </summary>
        private string sqlBaseYL = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,guide_back_state_name 指引的状态,check_state_name 体检状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,passport 护照,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,CARD_CODE 会员卡号,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次,meal_id 套餐ID,reg_memo 体检备注, decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额  from V_KA_CLIENT_REG_QIANTAI_YL   where 1=1 ";
		
		/// <summary>
        /// 基本查询句子,团队按批次查询,一卡通
        /// </summary>
        private string sqlBaseYL_batch = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 ,cid, sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,guide_back_state_name 指引单状态,check_state_name 体检状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,passport 护照,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,CARD_CODE 会员卡号,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batch_Id as 批次编码,batchID as 批次,meal_id 套餐ID,reg_memo 体检备注, decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额  from V_KA_CLIENT_REG_QIANTAI_YL   where 1=1 ";
		
        /// <summary>
        /// 基本查询客户句子
        /// </summary>
        private string sqlBase2YL = @"select '序号', null as 记录类型, name 姓名 , sex_name 性别 ,age as 年龄,ccode as 客户编号,CARD_CODE 会员卡号,  null as 预约单号,  null as 套餐,'' as 套餐价格, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, get_group_all_name_by_id(group_id) as 团体,identity_card 身份证,passport 护照, class_name 客户等级, address 地址,null as 业务员号,null as 业务员,null as ccode,group_id,null as check_state_id,'' as 体检状态, cid as  客户ID,sex_id 性别编码, null as  reg_id ,nation_type_name 民族,null as  行业类型, null as trade_type_id ,null as 操作时间,'' as 批次,'0' as 套餐ID from V_KA_CLIENT_YL  where 1=1 ";

        /// <summary>
        /// 基本查询句子,一卡通,含审核
        /// </summary>
        private string sqlBase3YL = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,check_state_name 体检状态,decode(auditing_state_id,1,'未审核',2,'审核') as 审核状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,passport 护照,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次,meal_id 套餐ID, decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额  from V_KA_CLIENT_REG_QIANTAI_SH_YL  where 1=1 ";

        /// <summary>
        /// 基本查询句子,一卡通,非通道含审核
        /// </summary>
        private string sqlBase4YL = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,check_state_name 体检状态,decode(auditing_state_id,1,'未审核',2,'审核') as 审核状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,passport 护照,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次,meal_id 套餐ID, decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额  from V_KA_REG_QIANTAI_SHQT_YL  where 1=1 ";

        /// <summary>
        /// 基本查询句子,一卡通,非通道含审核,团队体检按批次查询
        /// </summary>
        private string sqlBase4YL_batch = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym, name 姓名 ,cid, sex_name 性别, reg_age as 年龄,birthday 生日, ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态,isprint 指引单打印状态, guide_back_state_name 指引单状态,check_state_name 体检状态,first_check_date as 体检时间, state_time 排检开始日期,end_time 排检终止日期, marriage_type_id,marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,group_name 总团体, group_name_all 团体,identity_card 身份证, client_class_id,class_name 客户等级, clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID, sex_id 性别编码,  reg_id ,nation_type_id,nation_type_name 民族, COUNTRY_TYPE_ID, Country_Type_Name 国家, trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batch_Id as 批次编码, batchID as 批次,meal_id 套餐ID, card_code 卡号,reg_memo 体检备注, decode(account_check, 0, '未审核', 1, '已审核') 审核状态,account_chk_time 审核日期, account_by 审核账号, decode(nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额,passport 护照, get_email_by_cid(cid) as 邮箱,address 地址, memo 备注,Worker_Name 操作员,PHOTO from V_KA_SHQT_WorkStation where 1=1  ";

        /// <summary>
        /// 基本查询句子,单位登记
        /// </summary>
        private string sqlBaseReg = @"select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,guide_back_state_name 指引单状态,check_state_name 体检状态,memo 备注,marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,class_name 客户等级, address 地址,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次,meal_id 套餐ID,card_code 卡号,reg_memo 体检备注, decode (nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额  from V_TJ_REG_STATE_BYTIME_EY  where 1=1 ";
		
		        /// <summary>
        /// 基本查询句子,单位登记，团队体检按批次
        /// </summary>
        private string sqlBaseReg_batch = @" select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym, name 姓名 ,cid, sex_name 性别, reg_age as 年龄,birthday 生日, ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态, isprint 指引单打印状态, guide_back_state_name 指引单状态,check_state_name 体检状态,first_check_date as 体检时间, state_time 排检开始日期,end_time 排检终止日期, marriage_type_id,marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,group_name 总团体, group_name_all 团体,identity_card 身份证, client_class_id,class_name 客户等级, clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID, sex_id 性别编码,  reg_id ,nation_type_id,nation_type_name 民族, COUNTRY_TYPE_ID, Country_Type_Name 国家, trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batch_Id as 批次编码, batchID as 批次,meal_id 套餐ID, card_code 卡号,reg_memo 体检备注, decode(account_check, 0, '未审核', 1, '已审核') 审核状态,account_chk_time 审核日期, account_by 审核账号, decode(nvl(pay_type,1),0,'微信支付',1,'现场支付') as 支付方式 ,sales_code as 销售码 ,pay_receipt as 支付回执,coupon as 优惠券码,coupon_money as 优惠金额,passport 护照, get_email_by_cid(cid) as 邮箱,address 地址, memo 备注,Worker_Name 操作员,PHOTO from V_CLIENT_TodayReg_WORKSTATION where 1=1 ";

        /// <summary>
        /// 基本查询句子,对账单
        /// </summary>
        private string sqlBaseAccountSH = @"select 类型,客户编号,姓名,性别,年龄,身份证号,客户备注,登记备注,总团体,团体,批次,批次备注,业务员姓名,业务员编号,登记id,预约编号,套餐名称,体检状态,签到状态,签到时间,发生时间,指引单状态,收费编号,收费类型,套餐会员价格,项目会员价格,收费价格,是否审核,审核时间,审核人 from V_ACCOUNT_ALL_SHOULD_PAY t   where 1=1 ";

        /// <summary>
        /// 基本查询客户信息句子
        /// </summary>
        private string sqlClientInfo = @"select cid,ccode 客户编号,name 姓名 ,PYM,birthday 生日,age 年龄, mobile 手机,
                                get_guhua_by_cid(cid) as 固话,
                                sex_id, sex_name 性别 ,
                                identity_card 身份证,
                                group_id,get_group_all_name_by_id(group_id) 团体,
                                marriage_type_id,marriage_type_name 婚姻,
                                client_class_id,class_name as 等级,
                                nation_type_id,nation_type_name 民族,
                                country_type_id,country_type_name 国家,
                                passport 护照,
                                get_email_by_cid(cid) as 邮箱,
                                address 地址,
                                memo 备注
                                from V_ClientInfo_LW  where 1=1  ";

        /// <summary>
        /// Creates the four helpers that every method relies on. No field is reassigned afterwards,
        /// so each instance keeps one connection wrapper for its whole lifetime.
        /// </summary>
        public QianTaiBF()
        {
            oda = new OracleDataAccess();

            errBF = new ErrorBF();
            query = new QueryBF();
            givenCodeBF = new GivenCodeBF();
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value">要写入SQL的值</param>
        /// <returns>转义后的值</returns>
        private static string EscapeSql(string value)
        {
            // Each single quote becomes two, so a value like a'b is written as 'a''b' and stays
            // one literal inside the surrounding quotes. Null is returned as null, and
            // concatenation then puts nothing between the quotes. Only quotes are changed: % and _
            // pass through untouched, so in the LIKE filters that use this helper they still act
            // as wildcards.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 判断身份证号是否已经存在
        /// </summary>
        /// <param name="sfz">要判断的身份证号</param>
        /// <returns>true:已经存在 false：不存在</returns>
        public bool IsShenFenZhengExist(string sfz)
        {
            // Exact match on the escaped identity card. Only whether any row comes back matters.
            string sql = "select identity_card from v_fendavio_client where identity_card = '" + EscapeSql(sfz) + "'";
            DataTable dtQuery = query.GetTable(sql);
            // Any number of rows above zero gives true, so duplicate cards in the view still
            // report "exists".
            if (dtQuery.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a card code onto one registration row. Returns true only when execSql returns a
        /// positive number, so a reg_id with no row gives false instead of an error.
        /// </summary>
        public bool SetRegCarcodeInfo(int reg_id,string cardcode)
        {
            // reg_id is an int and goes into the text as digits. Only cardcode needs EscapeSql,
            // because it sits inside quotes.
            string sql = "update tj_regist set  CARD_CODE = '"+EscapeSql(cardcode)+"' where reg_id = " +reg_id ;
           int iQuery =  query.execSql(sql);

           if (iQuery > 0)
           {
               return true;
           }
           else return false;

        }

        /// <summary>
        /// 判断身份证号是否已经存在
        /// </summary>
        /// <param name="sfz">要判断的身份证号</param>
        /// <returns>查询到的客户编号 ：已经存在 空字符串 ：不存在</returns>
        public string GetCCodeFromShenFenZheng(string sfz)
        {
            string strbackCode = "";
            // Returns GetScalar's result unchanged. The statement has no order by, so when several
            // clients share one identity card, the code returned depends on the order in which the
            // view yields rows.
            string sql = "select CCODE from v_fendavio_client where identity_card = '" + EscapeSql(sfz) + "'";
            strbackCode = query.GetScalar(sql);
            return strbackCode;
        }

        public DataTable GetKhInfoFromCCode(string ccode)
        {
            // select * returns every view column under its raw name, so callers read fields by the
            // view's own column names, not by the Chinese aliases used elsewhere in this class.
            string sql = "select * from v_fendavio_client where ccode = '" + EscapeSql(ccode) + "'";
            DataTable dtkh = query.GetTable(sql);
            return dtkh;
        }

        /// <summary>
        /// 通过身份证号获取CID
        /// </summary>
        /// <param name="sfz">身份证号</param>
        /// <returns>CID</returns>
        public int GetCidBySFZ(string sfz)
        {
            int cid = 0;

            // The card is trimmed before matching, so spaces typed around it at the desk do not
            // prevent a hit. A null sfz throws at Trim before any query runs.
            string sql = "select cid from v_fendavio_client where identity_card = '" + EscapeSql(sfz.Trim()) + "'";

            DataTable dtCid = query.GetTable(sql);

            // No match leaves cid at 0, so callers treat 0 as "not found". With several matches,
            // the first row returned wins.
            if (dtCid.Rows.Count > 0)
            {
                // The cell is converted through its string form. A null cid in the row would
                // become an empty string and make Convert.ToInt32 throw FormatException.
                cid = Convert.ToInt32(dtCid.Rows[0][0].ToString());
            }

            return cid;
        }

        /// <summary>
        /// 根据客户姓名的有左匹配模糊查询KH_Client表
        /// </summary>
        /// <param name="name">客户姓名</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByName(string name)
        {
            // The bound value is wrapped as %name%, so this matches the text anywhere in the name,
            // not only at its start. For input li the pattern is %li%, which finds names
            // containing li in any position.
            string strSql = @" select cid 客户ID,  name 客户姓名 ,  ccode 客户编号,  sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址 from v_fendavio_client where name like : name ";
            QueryParameterCollection dic = new QueryParameterCollection();
            // C# concatenation turns a null name into %%, which matches every non-null name in the
            // view.
            dic.Add("name", "%" + name + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();//这句话必须添加否则会报OracleConnection 需要一个打开的连接错误
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();//这句话不能少 否则运行一次以后程序就会卡死
            // The statement produces one result set, so the first table holds all matched rows. No
            // match gives an empty table, not null.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户身份证模糊查询KH_Client表
        /// </summary>
        /// <param name="identityCard">身份证号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByIdentityCard(string identityCard)
        {
            // Contains match on the identity card, so a fragment such as the last four digits
            // returns every card that includes them, possibly several clients.
            string strSql = @"  select cid 客户ID, ccode 客户编号, name 客户姓名 ,    sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址 from v_fendavio_client where identity_card like : identityCard ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("identityCard", "%" + identityCard + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户id查询KH_Client表
        /// </summary>
        /// <param name="cid">客户ID</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByCid(int cid)
        {
            // Reads v_fendavio_client_yl and returns columns under their raw view names, unlike
            // GetClentByCid2, which reads v_fendavio_client with Chinese aliases. cid is an int
            // appended as digits.
            string strSql = @"select  cid , ccode  , name  ,         sex_id ,            birthday  , pym  , place  , client_use_state_id  , modify_by , create_by , identity_card , passport,class_name , sex_name , nation_type_name , marriage_type_name , address , client_class_id , marriage_type_id , nation_type_id , country_type_id , memo , sex_id , client_use_state_name , group_id , group_name , country_type_name from v_fendavio_client_yl where cid = " + cid;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 根据预约或登记号查询体检登记信息
        /// </summary>
        /// <param name="reg_id">reg_id登记号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClientRegByReg_id(int reg_id)
        {
            // Joins the registration to its trade type with an inner join, so a registration whose
            // trade_type_id has no row in tj_trade_type comes back as an empty table. The clerk
            // code and name each come from a correlated subquery limited by rownum = 1, so each
            // column holds a single value even when several clerks are linked to the registration.
            string strSql = @"select t.reg_id,t.book_discont_price as 套餐价格,(select clerk_code from tj_reg_clerk m where m.reg_id = t.reg_id and rownum = 1) as 业务员号,(select clerk_name from tj_reg_clerk m where m.reg_id = t.reg_id and rownum = 1) as 业务员,t.trade_type_id,n.trade_type_name as 行业类型 from tj_regist t ,tj_trade_type n where  t.trade_type_id =n.trade_type_id and t.reg_id = " + reg_id;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 根据客户id查询KH_Client表
        /// </summary>
        /// <param name="cid">客户ID</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByCid2(int cid)
        {
            // Same cid lookup as GetClentByCid but on v_fendavio_client, with Chinese aliases and
            // fewer columns, which suits display grids.
            string strSql = @"  select cid 客户ID,  name 客户姓名 ,    sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址 from v_fendavio_client where cid = " + cid;
            QueryParameterCollection dic = new QueryParameterCollection();
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 根据单位编号查询条形码
        /// </summary>
        /// <param name="ccode">单位编号</param>
        /// <returns>客户记录信息</returns>
        public DataTable GetBarCodeDataByCcode(string ccode)
        {

            // Excludes rows in states 22 and 40, which the SQL prefixes label as bookings, and
            // sorts by check_times descending, so row 0 holds the barcode of the client's latest
            // registration. A ccode with only bookings gives an empty table.
            string strSql = @"  SELECT   tj_regist.barcode
                    FROM  kh_client,tj_regist,tj_check_state  WHERE (  tj_regist.cid = kh_client.cid )  and(tj_check_state.check_state_id = tj_regist.check_state_id)and (tj_regist.check_state_id  !=22 and  tj_regist.check_state_id !=40)   and ccode=:ccode order by check_times desc ";
                   
            QueryParameterCollection dic = new QueryParameterCollection();
            // ccode is bound exactly as given, with no wildcards, so this is an exact match.
            dic.Add("ccode", ccode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户编号查询KH_Client表
        /// </summary>
        /// <param name="ccode">客户编号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByCcode(string ccode)
        {
            // Contains match, so a fragment such as 12 returns every client whose code includes
            // 12. Even a full code can return several rows when it also appears inside longer
            // codes.
            string strSql = @"  select cid 客户ID, ccode as 客户编号,  name 客户姓名 ,    sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址 from v_fendavio_client where ccode like :ccode";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("ccode", "%" + ccode + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户拼音码模糊查询KH_Client表
        /// </summary>
        /// <param name="pym">拼音码</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByPym(string pym)
        {
            // Contains match on the pinyin code. Unlike the other client lookups, this one also
            // returns age and group name.
            string strSql = @" select cid 客户ID,  name 客户姓名 ,ccode 客户编号, age 年龄, sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址,group_name 团体 from v_fendavio_client where pym like :pym";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("pym", "%" + pym + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 查询对当前业务员开放的所有cid 赋加条件
        /// </summary>
        /// <param name="workId">操作员ID</param>
        /// <returns>客户数据集</returns>
        public DataTable GetUserListByYwy(int workId)
        {
            // Maps the worker id to its worker_name and uses that name as a clerk_code in
            // tj_reg_clerk. The result has one cid per registration the clerk is linked to, so a
            // client with several such registrations appears several times.
            string strSql = string.Format(" select cid from tj_regist where reg_id in (select reg_id from tj_reg_clerk u where u.clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0})) ", workId);
            return oda.ExecuteDataset(strSql).Tables[0];
        }
        /// <summary>
        /// 根据客户预约号查询
        /// </summary>
        /// <param name="barCode">预约号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByBarCode(string barCode)
        {
            // Exact barcode match on v_fendavio_reg_client. This is the only barcode lookup that
            // returns CHECK_IN_NO.
            string strSql = @" select cid 客户ID,  name 客户姓名 , ccode 客户编号,barcode 预约编号,CHECK_IN_NO 体检序号,   sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址 from v_fendavio_reg_client where barcode = :barCode ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("barCode", barCode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户预约号查询赋加(套餐时间)
        /// </summary>
        /// <param name="barCode">预约号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByBarCode(string barCode, int i)
        {
            // Same exact barcode match, but on V_FENDAVIO_REG_CLIENT_PJ_YL. It adds the
            // arrangement window (pj_start_time and pj_end_time), passport, reg_id and the two
            // group names.
            string strSql = @" select cid 客户ID,  name 客户姓名 , ccode 客户编号,  barcode 预约单号,  sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址,pj_start_time,pj_end_time,passport 护照,reg_id,group_name 团体,group_topname 总团体 from V_FENDAVIO_REG_CLIENT_PJ_YL  where barcode = :barCode ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("barCode", barCode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户姓名查询
        /// </summary>
        /// <param name="kh_name">预约姓名</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentPJByBarName(string kh_name)
        {
            // One bind value is compared with both name and pym, so an operator can type either a
            // full name or the pinyin code into the same box. Both comparisons are exact, not
            // LIKE.
            string strSql = @" select cid 客户ID,  name 客户姓名 , ccode 客户编号, barcode 预约单号,  sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址,pj_start_time,pj_end_time,passport 护照,reg_id,group_name 团体,group_topname 总团体 from V_FENDAVIO_REG_CLIENT_PJ_YL where name = :name or pym = :name ";
            QueryParameterCollection dic = new QueryParameterCollection();
            // The value is upper-cased before binding, so lowercase pinyin input is compared in
            // upper case. Chinese characters are unchanged by ToUpper, so a typed name still
            // compares as entered. A null kh_name throws here.
            dic.Add("name", kh_name.ToUpper(), DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户身份证查询
        /// </summary>
        /// <param name="kh_sfz">身份证</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentPJByBarSfz(string kh_sfz)
        {
            // Exact identity-card match on the arrangement view. The bind is named name even
            // though it carries the card number.
            string strSql = @" select cid 客户ID,  name 客户姓名 , ccode 客户编号, barcode 预约单号,  sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址,pj_start_time,pj_end_time,passport 护照,reg_id,group_name 团体,group_topname 总团体 from V_FENDAVIO_REG_CLIENT_PJ_YL where identity_card = :name";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", kh_sfz, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户证件查询
        /// </summary>
        /// <param name="kh_Hz">证件</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentPJByBarHz(string kh_Hz)
        {
            // Exact match on the passport column of the arrangement view, returning the same
            // columns as the name and card variants.
            string strSql = @" select cid 客户ID,  name 客户姓名 , ccode 客户编号, barcode 预约单号,  sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址,pj_start_time,pj_end_time,passport 护照,reg_id,group_name 团体,group_topname 总团体 from V_FENDAVIO_REG_CLIENT_PJ_YL where passport = :name";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", kh_Hz, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据登记号查询KH_Client表
        /// </summary>
        /// <param name="reg_id">登记号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByRegid(int reg_id)
        {
            // reg_id is bound as Int32. This reads v_fendavio_reg_client_pj, not the _YL view used
            // by the barcode and name lookups, and returns neither ccode nor barcode.
            string strSql = @" select cid 客户ID,  name 客户姓名 ,    sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址,pj_start_time,pj_end_time from v_fendavio_reg_client_pj where reg_id = :reg_id ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据会员卡号模糊查询KH_Client表
        /// </summary>
        /// <param name="cardCode">查询的字符串</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByCardCode(string cardCode)
        {
            // Contains match on card_code in v_fendavio_card_client, so a partial card number can
            // return several clients.
            string strSql = @"  select cid 客户ID,  name 客户姓名 ,    sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址 from v_fendavio_card_client where card_code like : cardCode ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("cardCode", "%" + cardCode + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据电话查询KH_Client表
        /// </summary>
        /// <param name="tel">查询的电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByTel(string tel)
        {
            // Contains match on phone in V_FENDAVIO_CLIENT_CONTACT. The matched number comes back
            // as 电话号码, so the grid shows which number was hit.
            string strSql = @" select cid 客户ID,  name 客户姓名 ,ccode 客户编号, phone as 电话号码,   sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址  from V_FENDAVIO_CLIENT_CONTACT where phone  like :tel ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("tel", "%" + tel + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据移动电话查询KH_Client表
        /// </summary>
        /// <param name="mobile">查询的移动电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByMobil(string mobile)
        {
            // Searches only contact rows with contact_type_id 1 and returns the matched content as
            // 手机号码. A fragment of the number is enough to match.
            string strSql = @"  select cid 客户ID,  name 客户姓名 , ccode 客户编号,content as 手机号码,   sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址  from v_fendavio_contact_client where  contact_type_id = 1 and content like : mobile ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("mobile", "%" + mobile + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户id查询附加信息
        /// </summary>
        /// <param name="cid">客户ID</param>
        /// <returns>客户附加信息数据集</returns>
        public DataTable GetExtByCid(int cid)
        {
            // Returns every extra-info row of the client whatever its use_state_id, so callers
            // that want active entries must filter on use_state_id or use_state_name themselves.
            string strSql = @"select  client_ext_info_id , cid , create_time , modify_time , ext_info_content , info_type_name , create_by_name , modify_by_name , place , memo , use_state_id , use_state_name ,info_type_id from v_fendavio_client_ext_info where cid = " + cid;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 根据客户id查询体检登记信息
        /// </summary>
        /// <param name="cid">客户ID</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegByCid(int cid)
        {
            // Every registration of the client, with no order by, so row order is whatever the
            // view yields.
            string strSql = @"select meal_name,clerk_name, create_time ,reg_id , cid , barcode , check_times , discount , print_times , reg_age , place , memo ,  modify_time , card_code ,   check_state_name , print_state_name , guide_back_state_name , auditing_state_name , trade_type_name , create_by_name , modify_by_name from v_fendavio_tj_reg where cid =" + cid;
            return query.GetTable(strSql);
        }
		
		/// <summary>
        /// 根据客户id查询体检登记信息 按创建时间倒序
        /// </summary>
        /// <param name="cid">客户ID</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegIdByCid(int cid)
        {
            // Newest registration first, so row 0 is the latest booking or registration of the
            // client.
            string strSql = @"select  reg_id 登记号 ,barcode as 体检号,create_time as 预约或登记时间, check_times as 预约或登记次数 from tj_regist where cid =" + cid+" order by create_time desc";
            return query.GetTable(strSql);
        }
		    /// <summary>
        /// 根据BarCode查询体检登记信息
        /// </summary>
        /// <param name="barCode">预约号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegIdByBarCode(string barCode)
        {
            // Exact barcode lookup that returns only reg_id. Several rows come back if a barcode
            // is shared.
            string strSql = @" select reg_id from tj_regist where barcode = :barCode ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("barCode", barCode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 已检项目
        /// </summary>
        /// <param name="regId">登记号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetHasCheckItemByRegID(int regId)
        {
// Joins each check item to xm_item_node_type on ksnameid = item_id and keeps node type 1. Among
// checked items it always keeps item type 1, and keeps item type 2 only when paid. For example, an
// item with item_type_id 2 and is_pay 0 appears neither here nor in GetNotCheckItemByRegID.
string strSql = @"select ksname,item_name from v_tj_check_items 
inner join xm_item_node_type on ksnameid=xm_item_node_type.item_id
where reg_id =" + regId +
                    @" and xm_item_node_type.note_meaning_type_id=1 and is_checked = 1
and (item_type_id=1 or(item_type_id=2 and is_pay=1))";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 未检项目
        /// </summary>
        /// <param name="regId">登记号</param>
        /// <returns>客户数据集</returns>
        public DataTable GetNotCheckItemByRegID(int regId)
        {
// Same filter as GetHasCheckItemByRegID but with is_checked = 0, so the two methods split the
// qualifying items of one registration between them.
string strSql = @"select ksname,item_name from v_tj_check_items 
inner join xm_item_node_type on ksnameid=xm_item_node_type.item_id
where reg_id =" + regId +
                    @" and xm_item_node_type.note_meaning_type_id=1 and is_checked = 0
and (item_type_id=1 or(item_type_id=2 and is_pay=1))";

            return query.GetTable(strSql);
        }

        /// <summary>
        /// sql is appended after item_kind_id = 4 with no separator, so it must start with a space
        /// and "and", for example " and group_id=5". Rows are ordered by time, then reg_id. decode
        /// shows 未检 for is_checked 0 and 已检 for any other value, including null.
        /// </summary>
        public DataTable GetNotCheckItemByRegID(string sql)        
        {
            string strSql = @"SELECT ccode as 档案号,barcode as 体检号,name as 姓名,group_name as 所属团体,item_name as 项目名称,time as 抽血时间,decode(is_checked,0,'未检','已检') as 是否检验,group_id,cid,reg_id,item_type_id,item_id,is_giveup,is_pay,item_kind_id from v_jzy_tj_wjxm where item_kind_id =4 "+sql+" order by time,reg_id";

            return query.GetTable(strSql);
        }

        public DataTable GetNotCheckComByRegID(string sql)
        {
            // The caller's fragment follows 1=1 and, as in the overload above, must begin with "
            // and". Rows come out in time order, then reg_id.
            string strSql = @"SELECT  ccode as 档案号,barcode as 体检号,Reg_Bar_Gr_Id as 条码号,name as 姓名,group_name as 所属团体,com_names as 项目名称,time as 抽血时间,lis_com_names 检验已接收,group_id,cid,reg_id from V_JZY_TJ_WJCOM  where 1=1 " + sql + " order by time,reg_id";

            return query.GetTable(strSql);
        }
        /// <summary>
        /// 根据客户id查询团体信息
        /// </summary>
        /// <param name="cid">客户ID</param>
        /// <returns>客户数据集</returns>
        public DataTable GetGroupByCid(int cid)
        {
            // Group id and group name of one client, read from the client view.
            string strSql = @"select group_id,group_name from v_fendavio_client where cid = " + cid;
            return query.GetTable(strSql);
        }

        public DataTable GetCheckQuestionByRegId(int regId)
        {
            // Questionnaire answers recorded for one registration, unordered.
            string strSql = @"select create_time ,  check_question_info_id , question_result , memo ,  modify_time , reg_id , result_name , result_value , item_name , use_state_name , create_by_name , modify_by_name from v_wj_check_question_info where reg_id =" + regId;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 开户操作
        /// </summary>
        /// <param name="khBean">客户表bean</param>
        /// <param name="infoBean">客户信息表bean</param>
        /// <returns>成功返回新客户ID 出错返回0或-1</returns>
        public int OpenAcount(Kh_clientBE khBean, Kh_client_infoBE infoBean, ref string cCode, ref string errString, int workID, string mobile)
        {
            //给予cCode
            if (cCode == "")
            {
                // Only an empty incoming cCode starts code generation. The setting is read as text
                // and only the exact value 1 turns it on; any other value, or a missing row,
                // leaves cCode empty, and the procedure receives it as is.
                string sqlStr = "select para_values from jb_sys_para_lst where para_code = '10001'";//是否启用客户编号唯一性生成
                //启用有效

                string para_values = query.GetScalar(sqlStr);
                if (para_values == "1")
                {
                  
                    // Cleared first, so that a non-empty errString after GetCCodeByOnly can only
                    // have come from that call.
                    errString = "";

                    // The generator receives the birthday as yyyy-MM-dd. The procedure below
                    // receives ToShortDateString, whose format follows the current thread culture.
                    cCode = givenCodeBF.GetCCodeByOnly(khBean.Name, khBean.Sex_id, khBean.Birthday.ToString("yyyy-MM-dd"), infoBean.Identity_card, mobile, infoBean.Address, infoBean.Passport, ref errString);

                    if (!errString.Equals(""))
                    {
                        // -1 marks a code-generation failure, so callers can tell it apart from a
                        // procedure failure, which returns 0.
                        return -1;
                    }
                }
            }
            //出参
            string flagError = "0";
            // These start values become the initial values of the output parameters and are
            // replaced by what the procedure returns.
            string flagNewId = "0";
            //入参
            string strBirthday = khBean.Birthday.ToShortDateString();
            //插入参数准备
            QueryParameterCollection dic = new QueryParameterCollection();
            // 编号
            dic.Add("p_ccode", cCode, DbType.String);
            // 姓名
            dic.Add("p_name", khBean.Name, DbType.String);
            // 出生日期
            dic.Add("p_birthday", strBirthday, DbType.String);
            // 状态
            dic.Add("p_client_use_state_id", khBean.Client_use_state_id, DbType.Int32);
            // 性别
            dic.Add("p_sex_id", khBean.Sex_id, DbType.Int32);
            // 操作员
            dic.Add("p_create_by", khBean.Create_by, DbType.Int32);
            // 大众属性
            dic.Add("p_client_class_id", khBean.Client_class_id, DbType.Int32);
            // 婚姻
            dic.Add("p_marriage_type_id", infoBean.Marriage_type_id, DbType.Int32);
            // 民族
            dic.Add("p_nation_type_id", infoBean.Nation_type_id, DbType.Int32);
            // 国籍
            dic.Add("p_country_type_id", infoBean.Country_type_id, DbType.Int32);
            // 团体
            dic.Add("p_group_id", infoBean.Group_id, DbType.Int32);
            // 地址
            dic.Add("p_address", infoBean.Address, DbType.String);
            // 身份证
            dic.Add("p_identity_card", infoBean.Identity_card, DbType.String);
            // 备注
            dic.Add("p_memo", infoBean.Memo, DbType.String);
            // 护照
            dic.Add("p_passport", infoBean.Passport, DbType.String);
            // mobile        
            dic.Add("p_mobile", mobile.Trim(), DbType.String);

            // outpatientno        
            dic.Add("p_outpatientno", khBean.Outpatientno, DbType.String);

            // hisid        
            dic.Add("p_hisid", khBean.HisID, DbType.String);


            // 操作标志
            dic.Add("p_flag", flagError, DbType.String);
            // 新生成的客户id
            dic.Add("p_newCid", flagNewId, DbType.String);
            // Both flags are added as ordinary string parameters and then switched to output.
            // String outputs need a Size so the provider can reserve a buffer; 100 characters
            // holds the error code and the new cid text.
            dic["p_flag"].Direction = ParameterDirection.Output;
            dic["p_newCid"].Direction = ParameterDirection.Output;
            dic["p_flag"].Size = 100;
            dic["p_newCid"].Size = 100;
            oda.Open();
            // The stored procedure performs the insert. Success is read from p_flag, not from the
            // returned row count.
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_client_and_info_yl3", dic);

            // If the procedure leaves p_flag null, the DBNull value's ToString gives an empty
            // string. That is not "0", so the error branch runs.
            flagError = dic["p_flag"].Value.ToString();
            flagNewId = dic["p_newCid"].Value.ToString();
            oda.Close();
            if (flagError != "0")
            {
                // errString is filled from the code and worker id, and 0 is returned, which
                // callers must not treat as a cid.
                errBF.GetErrStrByCode(flagError.ToString(), ref errString, workID);
                return 0;
            }
            else
            {
                // The new cid arrives as text in p_newCid. Non-numeric text throws FormatException
                // here, after the connection has already been closed.
                return Convert.ToInt32(flagNewId);
            }
        }

        /// <summary>
        /// Same insert as the overload above, with two differences: the code generator receives the
        /// beans through the interface object, and it also runs when the caller has already
        /// supplied a code.
        /// </summary>
        public int OpenAcount(Kh_clientBE khBean, Kh_client_infoBE infoBean, ref string cCode, ref string errString, int workID, string mobile, ICheckUp interface_check_up_info)
        {
            if (cCode == "")
            {
                string sqlStr = "select para_values from jb_sys_para_lst where para_code = '10001'";//是否启用客户编号唯一性生成                
                //启用有效
                string para_values = query.GetScalar(sqlStr);
                if (para_values == "1")
                {
                    errString = "";
                    // Assigning the beans changes the caller's interface object: after this call,
                    // its Kh_client and Kh_client_info refer to these beans.
                    interface_check_up_info.Kh_client = khBean;
                    interface_check_up_info.Kh_client_info = infoBean;
                    cCode = givenCodeBF.GetCCodeByOnly(ref errString, interface_check_up_info);
                    if (!errString.Equals(""))
                    {
                        return -1;
                    }
                }
            }
            else
            {
                //编号以新的为准

                errString = "";
                // With a code supplied, the generator still runs and its result wins unless blank.
                // For example, passing A1 when the generator returns B2 inserts B2, while a blank
                // generator result keeps A1.
                interface_check_up_info.Kh_client = khBean;
                interface_check_up_info.Kh_client_info = infoBean;
                string ccode_new = givenCodeBF.GetCCodeByOnly(ref errString, interface_check_up_info);
                // A generator error stops the insert with -1, even though the caller already had a
                // code.
                if (!errString.Equals(""))
                {
                    return -1;
                }

                if (!ccode_new.Trim().Equals(""))
                {
                    cCode = ccode_new;
                }
            }
            //出参
            string flagError = "0";
            string flagNewId = "0";
            //入参
            string strBirthday = khBean.Birthday.ToShortDateString();
            //插入参数准备
            QueryParameterCollection dic = new QueryParameterCollection();
            // 编号
            dic.Add("p_ccode", cCode, DbType.String);
            // 姓名
            dic.Add("p_name", khBean.Name, DbType.String);
            // 出生日期
            dic.Add("p_birthday", strBirthday, DbType.String);
            // 状态
            dic.Add("p_client_use_state_id", khBean.Client_use_state_id, DbType.Int32);
            // 性别
            dic.Add("p_sex_id", khBean.Sex_id, DbType.Int32);
            // 操作员
            dic.Add("p_create_by", khBean.Create_by, DbType.Int32);
            // 大众属性
            dic.Add("p_client_class_id", khBean.Client_class_id, DbType.Int32);
            // 婚姻
            dic.Add("p_marriage_type_id", infoBean.Marriage_type_id, DbType.Int32);
            // 民族
            dic.Add("p_nation_type_id", infoBean.Nation_type_id, DbType.Int32);
            // 国籍
            dic.Add("p_country_type_id", infoBean.Country_type_id, DbType.Int32);
            // 团体
            dic.Add("p_group_id", infoBean.Group_id, DbType.Int32);
            // 地址
            dic.Add("p_address", infoBean.Address, DbType.String);
            // 身份证
            dic.Add("p_identity_card", infoBean.Identity_card, DbType.String);
            // 备注
            dic.Add("p_memo", infoBean.Memo, DbType.String);
            // 护照
            dic.Add("p_passport", infoBean.Passport, DbType.String);
            // mobile        
            dic.Add("p_mobile", mobile.Trim(), DbType.String);

            // outpatientno        
            dic.Add("p_outpatientno", khBean.Outpatientno, DbType.String);

            // hisid        
            dic.Add("p_hisid", khBean.HisID, DbType.String);


            // 操作标志
            dic.Add("p_flag", flagError, DbType.String);
            // 新生成的客户id
            dic.Add("p_newCid", flagNewId, DbType.String);
            // Output parameters are set up as in the first overload. The rest of the flow is the
            // same: read both outputs, close the connection, then translate the error or parse the
            // cid.
            dic["p_flag"].Direction = ParameterDirection.Output;
            dic["p_newCid"].Direction = ParameterDirection.Output;
            dic["p_flag"].Size = 100;
            dic["p_newCid"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_client_and_info_yl3", dic);

            flagError = dic["p_flag"].Value.ToString();
            flagNewId = dic["p_newCid"].Value.ToString();
            oda.Close();
            if (flagError != "0")
            {
                errBF.GetErrStrByCode(flagError.ToString(), ref errString, workID);
                return 0;
            }
            else
            {
                return Convert.ToInt32(flagNewId.Trim());
            }
        }

        /// <summary>
        /// 查询客户证件类型表
        /// </summary>
        /// <returns></returns>
        public DataTable GetKhClientCertificateType()
        {
            // Certificate types as id and name pairs, used to fill selection lists.
            string strSql = @"select client_certificate_type_id, client_certificate_type_name from kh_client_certificate_type";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 查询客户信息类型表
        /// </summary>
        /// <returns></returns>
        public DataTable GetKhClientInfoType()
        {
            string strSql = @"select info_type_id, info_type_name from kh_client_info_type";
            return query.GetTable(strSql);
        }

       


        /// <summary>
        /// 根据客户ID 查询此客户办理过的千元会员卡信息
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public DataTable GetKaClentCardHistory(int cid)
        {
            // All membership-card account rows of one client. The creator and modifier columns
            // hold worker ids, not names.
            string strSql = @"select ccode as 客户编号,name as 姓名,card_code as 会员卡号,use_state_id as 使用状态,create_by as 创建人ID,modify_by as 修改人ID,memo as 备注,create_time as 创建时间,modify_time as 修改时间 from v_ka_client_account_yl t where cid = "+cid;
            
            return query.GetTable(strSql);
        }


        public DataTable GetClientHistory(int cid)
        {
            // History is keyed by ccode, so the cid is first turned into its code. Every record
            // saved under that code is then returned, oldest first.
            string ccode = query.GetScalar("select ccode from kh_client where cid = " + cid);
            string strSql = "select create_time, ccode , name , birthday , pym , c_hst_id , is_pigeonhole , country_type_name , marriage_type_name , nation_type_name , group_name , client_use_state_name , address , identity_card , memo , client_class_type_id , client_class_type_name , class_name , place,worker_name from v_kh_client_and_info_history where ccode ='" + EscapeSql(ccode) + "'  order by create_time  ";
            return query.GetTable(strSql);
        }

        public DataTable GetSfCheckPayHistory(int cid)
        {
            // Payment records of one client across all of their registrations.
            string strSql = @"select create_time , check_pay_id , reg_id , create_by , modify_by , use_state_id , should_pay , is_pay_all , has_pay , place , memo ,  modify_time , pay_type_id , cid , use_state_name , create_by_name , modify_by_name from v_sf_check_pay where cid = " + cid;
            return query.GetTable(strSql);
        }

        public DataTable GetClientUseState()
        {
            string strSql = @"select client_use_state_id,client_use_state_name from kh_client_use_state";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 修改操作
        /// </summary>
        /// <param name="khBean">客户表bean</param>
        /// <param name="infoBean">客户信息表bean</param>
        public void UpDate(Kh_clientBE khBean, Kh_client_infoBE infoBean, ref string errString, int workID)
        {
            //入参
            string strBirthday = khBean.Birthday.ToShortDateString();
            //插入参数准备
            string flagError = "0";
            // This update sends place and modify_by but no passport, mobile, outpatient number or
            // HIS id. Passport changes go through UpDate190925.
            QueryParameterCollection dic = new QueryParameterCollection();
            // 编号
            dic.Add("p_cid", khBean.Cid, DbType.Int32);
            // 姓名
            dic.Add("p_name", khBean.Name, DbType.String);
            // 出生日期
            dic.Add("p_birthday", strBirthday, DbType.String);
            // 地点
            dic.Add("p_place", khBean.Place, DbType.Int32);
            // 状态
            dic.Add("p_client_use_state_id", khBean.Client_use_state_id, DbType.Int32);
            // 性别
            dic.Add("p_sex_id", khBean.Sex_id, DbType.Int32);
            // 操作员
            dic.Add("p_modify_by", khBean.Modify_by, DbType.Int32);
            // 大众属性
            dic.Add("p_client_class_id", khBean.Client_class_id, DbType.Int32);
            // 婚姻
            dic.Add("p_marriage_type_id", infoBean.Marriage_type_id, DbType.Int32);
            // 民族
            dic.Add("p_nation_type_id", infoBean.Nation_type_id, DbType.Int32);
            // 国籍
            dic.Add("p_country_type_id", infoBean.Country_type_id, DbType.Int32);
            // 团体
            dic.Add("p_group_id", infoBean.Group_id, DbType.Int32);
            // 地址
            dic.Add("p_address", infoBean.Address, DbType.String);
            // 身份证
            dic.Add("p_identity_card", infoBean.Identity_card, DbType.String);
            // 备注
            dic.Add("p_memo", infoBean.Memo, DbType.String);
            // 操作标志
            dic.Add("p_flag", flagError, DbType.String);
            // Only p_flag is an output. No new id is returned, because the row is identified by
            // p_cid.
            dic["p_flag"].Direction = ParameterDirection.Output;
            dic["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_client_and_info", dic);

            flagError = dic["p_flag"].Value.ToString();
            oda.Close();
            // The method returns nothing and never clears errString on success. Callers must empty
            // errString before the call and treat a non-empty value afterwards as failure.
            if (flagError != "0")
            {
                errBF.GetErrStrByCode(flagError.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// 修改操作10925
        /// </summary>
        /// <param name="khBean">客户表bean</param>
        /// <param name="infoBean">客户信息表bean</param>
        public void UpDate190925(Kh_clientBE khBean, Kh_client_infoBE infoBean, ref string errString, int workID)
        {
            //入参
            string strBirthday = khBean.Birthday.ToShortDateString();
            //插入参数准备
            string flagError = "0";
            // Same parameters as UpDate plus p_passport, sent to upd_kh_client_and_info190925.
            QueryParameterCollection dic = new QueryParameterCollection();
            // 编号
            dic.Add("p_cid", khBean.Cid, DbType.Int32);
            // 姓名
            dic.Add("p_name", khBean.Name, DbType.String);
            // 出生日期
            dic.Add("p_birthday", strBirthday, DbType.String);
            // 地点
            dic.Add("p_place", khBean.Place, DbType.Int32);
            // 状态
            dic.Add("p_client_use_state_id", khBean.Client_use_state_id, DbType.Int32);
            // 性别
            dic.Add("p_sex_id", khBean.Sex_id, DbType.Int32);
            // 操作员
            dic.Add("p_modify_by", khBean.Modify_by, DbType.Int32);
            // 大众属性
            dic.Add("p_client_class_id", khBean.Client_class_id, DbType.Int32);
            // 婚姻
            dic.Add("p_marriage_type_id", infoBean.Marriage_type_id, DbType.Int32);
            // 民族
            dic.Add("p_nation_type_id", infoBean.Nation_type_id, DbType.Int32);
            // 国籍
            dic.Add("p_country_type_id", infoBean.Country_type_id, DbType.Int32);
            // 团体
            dic.Add("p_group_id", infoBean.Group_id, DbType.Int32);
            // 地址
            dic.Add("p_address", infoBean.Address, DbType.String);
            // 身份证
            dic.Add("p_identity_card", infoBean.Identity_card, DbType.String);
            // 备注
            dic.Add("p_memo", infoBean.Memo, DbType.String);
            //pasport
            dic.Add("p_passport", infoBean.Passport, DbType.String);
            // 操作标志
            dic.Add("p_flag", flagError, DbType.String);
            dic["p_flag"].Direction = ParameterDirection.Output;
            dic["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_client_and_info190925", dic);

            flagError = dic["p_flag"].Value.ToString();
            oda.Close();
            if (flagError != "0")
            {
                // On failure, writes cid, name and identity card to the error log before the code
                // is turned into errString, so the failed update can be traced.
                string logString = string.Format("修改客户信息出错,客户id：{0} 客户姓名：{1} 身份证号：{2} ", khBean.Cid, khBean.Name, infoBean.Identity_card);
                LogerHelper.ErrorLog(logString);
                errBF.GetErrStrByCode(flagError.ToString(), ref errString, workID);
            }
        }


        //根据客户ID 查询预约列表
        public DataTable GetBookingListByCid(int cid)
        {
            // Lists only check_state_id 22. Rows in state 40, which the SQL prefixes also label as
            // bookings, are left out. cid is an int appended as digits.
            string strSql = @" select  reg_id 登记号 , cid 客户ID , barcode 体检号 ,meal_name 套餐名称, card_code 卡号, create_time 预约时间 ,reg_age 预约时年龄 ,trade_type_id 行业编码 ,trade_type_name 行业, clerk_code 业务员编码,clerk_name 业务员名称 ,check_state_name 体检状态 , check_times 体检次数  from v_fendavio_tj_reg where check_state_id = 22 and cid =";
            strSql = strSql + cid;
            return query.GetTable(strSql);
        }

        //根据客户预约号查询预约信息
        public DataTable GetBookingListByBarCode(string barCode)
        {
            // Same booking columns as GetBookingListByCid, matched by exact barcode through a bind
            // parameter.
            string strSql = @" select  reg_id 登记号 , cid 客户ID , barcode 体检号 ,meal_name 套餐名称, card_code 卡号, create_time 预约时间 ,reg_age 预约时年龄 ,trade_type_id 行业编码 ,trade_type_name 行业, clerk_code 业务员编码,clerk_name 业务员名称 ,check_state_name 体检状态 , check_times 体检次数  from v_fendavio_tj_reg where check_state_id = 22 and barcode = :barCode ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("barCode", barCode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }







        //根据客户ID 查询登记列表
        public DataTable GetRegisterListByCid(int cid)
        {
            // Lists the client's rows in state 22, 23 or 2 with their state id, so callers can
            // tell bookings from other rows.
            string strSql = @" select  reg_id 登记号 , cid 客户ID , barcode 体检号 ,meal_name 套餐名称, card_code 卡号, create_time 预约时间 ,reg_age 登记时年龄 ,trade_type_name 行业, check_state_id 体检ID,check_state_name 体检状态 , check_times 体检次数  from v_fendavio_tj_reg  where (check_state_id = 22 or check_state_id =23 or check_state_id=2 ) and  cid =";
            strSql = strSql + cid;
            return query.GetTable(strSql);
        }

        //根据客户预约号查询登记信息
        public DataTable GetRegisterListByBarCode(string barCode)
        {
            // Same state filter as GetRegisterListByCid, matched by exact barcode.
            string strSql = @" select  reg_id 登记号 , cid 客户ID , barcode 体检号 ,meal_name 套餐名称, card_code 卡号, create_time 预约时间 ,reg_age 登记时年龄 ,trade_type_name 行业, check_state_id 体检ID,check_state_name 体检状态 , check_times 体检次数  from v_fendavio_tj_reg  where (check_state_id = 22 or check_state_id =23 or check_state_id=2 ) and  barcode = :barCode ";
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("barCode", barCode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (dic.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        //根据客户ID 查询体检状态流水 
        public DataTable getClientState(int cid)
        {
            // State changes of all the client's registrations, oldest first, so the last row is
            // the most recent change.
            string strSql = @"select barcode,time,check_state_name,  create_by_name   from v_tj_reg_time where cid =";
            strSql = strSql + cid + " order by time";
            return query.GetTable(strSql);
        }

        //根据客户ID 查询客户等级处理历史记录
        public DataTable GetClientClassHistory(int cid)
        {
            // As in GetClientHistory, the cid is first turned into a ccode. Only the class columns
            // are returned, with no order by.
            string ccode = query.GetScalar("select ccode from kh_client where cid = " + cid);
            string strSql = "select create_time, client_class_type_name,class_name from v_kh_client_and_info_history where ccode ='" + EscapeSql(ccode) + "'";
            return query.GetTable(strSql);
        }

        //根据客户ID 查询客户预约历史记录
        public DataTable getClientBookHistory(int cid)
        {
            string strSql = @"select barcode,time,check_state_name,  create_by_name  from v_tj_reg_time where cid =";
            // Only changes into states 22 or 40, oldest first, which gives the client's booking
            // trail.
            strSql = strSql + cid + " and check_state_id in(22,40) order by time ";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 根据客户ID 查询此客户办理过的常规结果
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public DataTable GetChangGuiItemDate(int cid)
        {
            // Keeps items whose item_id belongs to node type 2 and that have a check time, and
            // formats the date as yyyy-mm-dd. Ordering by check_times, then item_place, keeps each
            // visit's results together in item order.
            string strSql = @"select barcode as 体检号, ksname as 科室, item_name as 项目名称,check_rusult  as 检查结果,to_char(reg_check_time,'yyyy-mm-dd') as 体检日期,check_times as 预约登记次数  from V_fendavio_TJ_CHECK_ITEMS where cid= " + cid + " and item_id in  (select item_id from xm_item_node_type where note_meaning_type_id = 2) and reg_check_time is not null order by check_times,item_place";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 判断客户编号是否已经存在
        /// </summary>
        /// <param name="ccode">要判断的客户编号</param>
        /// <returns>true:已经存在 false：不存在</returns>
        public bool IsCCodeExist(string ccode)
        {
            // Checks the kh_client table directly rather than a view. Any existing row gives true.
            string sql = "select ccode from kh_client where ccode = '" + EscapeSql(ccode) + "'";
            DataTable dtQuery = query.GetTable(sql);
            if (dtQuery.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 根据团体ID模糊查询KH_Client表
        /// </summary>
        /// <param name="groupID">团体ID</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClentByGroupID(int groupID)
        {
            // getItSlefAndChilder returns text that is appended straight after "in", so it must
            // already be a parenthesised list such as (5,7,9).
            GroupPayQueryBF GPQBF = new GroupPayQueryBF();
            string str = GPQBF.getItSlefAndChilder(groupID);
            string strSql = @" select cid 客户ID,  name 客户姓名 ,    sex_id 性别编码,     sex_name 性别名称 , birthday 出生日期 , identity_card 身份证号, class_name 客户等级,nation_type_name 民族 ,marriage_type_name 婚姻, address 地址 from v_fendavio_client where  group_id in " + str;
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 根据客户姓名的有左匹配模糊查询V_TJ_REGIST表
        /// </summary>
        /// <param name="cloName">查询列名</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloName(string cloName, string value, int groupID,int typeID ,int isPrint)
        {
            // Builds the statement in a fixed order: prefix, state filter, print filter, group
            // list, search column, order by. For example, typeID 1, isPrint 0, groupID 0, cloName
            // name and value li produce text ending in "and IsPrint='未打印'  and name like : name
            // order by book_or_reg_time desc", with :name bound to %li%.
            string strSql = sqlBase;
            switch (typeID)
            {
                // typeID 4 replaces the whole prefix with sqlBase2, the client list without
                // registration data, and later switches the order to create_time. Any typeID
                // outside 1 to 4 adds no state filter.
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23  or check_state_id=40) ";
                    break;
            }
            // isPrint 0 keeps unprinted guide sheets and 1 keeps printed ones. 2, or any other
            // value, applies no print filter.
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            // groupID 0 means no group filter. Any other id is expanded by getItSlefAndChilder
            // into a list.
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }

            // cloName is inserted into the text as a column name, not bound, so callers must pass
            // a column of the chosen prefix's view. Only the search value travels as a bind
            // parameter.
            strSql = strSql + " and " + cloName + " like : name ";
            if(typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                strSql = strSql + " order by book_or_reg_time desc";
            }
           
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Same as the overload above, except that isHasSH selects sqlBase3. typeID 4 still
        /// replaces either prefix with sqlBase2.
        /// </summary>
        public DataTable GetRegInfoBycloName(string cloName, string value, int groupID, int typeID, int isPrint, bool isHasSH)
        {
            string strSql = sqlBase;
            if (isHasSH)
            {
                strSql = sqlBase3;
            }
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23  or check_state_id=40) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }

            strSql = strSql + " and " + cloName + " like : name ";
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据姓名 、 电话 、 卡模糊查询Client表
        /// </summary>
        /// <param name="findValue">姓名、电话 、 卡</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClientInfoByName_Phone_Card(string findValue, int type)
        {
            // Types 1 to 3 do contains matches on PYM, name and mobile; types 4 to 6 do exact
            // matches on identity card, ccode and HISID. Any other type keeps the bare prefix and
            // returns every row of V_ClientInfo_LW. With type 2 and value a'b, the condition
            // becomes name like '%a''b%'.
            string strSql = sqlClientInfo;
            switch (type)
            {
                case 1:
                    strSql = string.Format("{0} and PYM like '%{1}%'", sqlClientInfo, EscapeSql(findValue));
                    break;
                case 2:
                    strSql = string.Format("{0} and name like '%{1}%'", sqlClientInfo, EscapeSql(findValue));
                    break;
                case 3:
                    strSql = string.Format("{0} and mobile like '%{1}%'", sqlClientInfo, EscapeSql(findValue));
                    break;
                case 4:
                    strSql = string.Format("{0} and identity_card='{1}'", sqlClientInfo, EscapeSql(findValue));
                    break;
                case 5:
                    strSql = string.Format("{0} and ccode='{1}'", sqlClientInfo, EscapeSql(findValue));
                    break;
                case 6:
                    strSql = string.Format("{0} and HISID='{1}'", sqlClientInfo, EscapeSql(findValue));
                    break;
            }

            // Opens only when the connection is closed, so an already open connection is reused
            // rather than opened a second time.
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataSet ds = oda.ExecuteDataset(CommandType.Text, strSql);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据姓名 、电话模糊查询Client表
        /// </summary>
        /// <param name="strName">姓名</param>
        /// <param name="strMobile">电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetClientInfoByName_Phone_Card(string strName, string strMobile)
        {
            // Name and mobile must both match exactly. This matches the duplicate check done by
            // IsExitsSameNameAndMobile.
            string strSql = string.Format("{0} and name='{1}' and mobile='{2}' ", sqlClientInfo, EscapeSql(strName), EscapeSql(strMobile));

            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataSet ds = oda.ExecuteDataset(CommandType.Text, strSql);
            oda.Close();
            return ds.Tables[0];
        }

        
        /// <summary>
        /// 根据姓名 、 身份证模糊查询V_TJ_REGIST表 含审核
        /// </summary>
        /// <param name="cloName">查询列名</param>
        /// <param name="value">查询值</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloNameQTSH(string cloName, string value, int groupID, int typeID, int isPrint, bool isHasSH)
        {
            // Applies the same state, print and group filters as GetRegInfoBycloName. It then
            // handles identity_card and passport specially, and matches any other column by LIKE.
            string strSql = sqlBase;
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23  or check_state_id=40) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            // A search on identity_card also checks the passport column with the same bound
            // pattern, so a number typed into the card box finds either document.
            if (cloName.Equals("identity_card"))
            {
                strSql = strSql + " and (" + cloName + " like : name or passport like :name)";
            }
            else if (!cloName.Equals("passport"))
            {
                strSql = strSql + " and " + cloName + " like : name ";
            }

            // A passport search first looks up kh_client_certificate and turns the matching cids
            // into a list for "cid in(...)". The value is escaped and embedded, so % and _ typed
            // by the user still act as wildcards.
            if (cloName.Equals("passport"))
            {
                string strSql1 = "select cid from kh_client_certificate t where t.certificate_code like '%" + EscapeSql(value) + "%'";
                DataTable dtQuery = query.GetTable(strSql1);
                string strCids = "";
                for (int i = 0; i < dtQuery.Rows.Count; i++)
                {
                    // Each cid is followed by a comma, so two hits give text like 12,34, which
                    // then goes through cutTail before use.
                    strCids = strCids + dtQuery.Rows[i]["cid"].ToString().Trim() + ",";
                }
                if (!strCids.Equals(""))
                {
                 
                    strCids = new Common.Tools().cutTail(strCids);
                    strSql = strSql + " and cid in(" + strCids + ")";
                }
                else
                {
                    // With no certificate hit, "cid = 0" is added. The statement stays valid and
                    // returns rows only for a record whose cid is 0.
                    strSql = strSql + " and cid = 0";
                }
            }
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }
            QueryParameterCollection dic = new QueryParameterCollection();
            DataSet ds = new DataSet();
            // The passport statement contains no :name placeholder, so it runs without parameters.
            // Every other column is bound as %value%.
            if (!cloName.Equals("passport"))
            {
                dic.Add("name", "%" + value + "%", DbType.String);
                oda.Open();
                ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
                oda.Close();
            }
            else
            {
                oda.Open();
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
                oda.Close();
            }

            return ds.Tables[0];
        }


        public DataTable GetBookOrRegDataByCondtion(string strCondtion)
        {
            // strCondtion is appended straight after "where 1=1" and before the order by, so it
            // must begin with " and". Rows come newest creation first, with reg_id breaking ties.
            string strSql = sqlBase_batch + strCondtion + "  order by create_time desc ,reg_id desc  ";
            oda.Open();
            DataSet ds = oda.ExecuteDataset(CommandType.Text, strSql);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据姓名 、 身份证模糊查询V_TJ_REGIST表 含审核
        /// </summary>
        /// <param name="cloName">查询列名</param>
        /// <param name="value">查询值</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloNameQTSH(string cloName, string value, int groupID, int typeID, int isPrint, bool isHasSH,int batch_Id)
        {
            // Always uses the batch view and has no typeID 4 prefix swap. typeID 3 adds no filter
            // here, and 4 only changes the order to create_time.
            string strSql = sqlBase_batch ;
            switch (typeID)
            {
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            // batch_Id 0 means all batches. Any other value is appended as digits.
            if (batch_Id != 0) 
            {
                strSql = strSql + " and  batch_Id="+batch_Id;
            }
            if (cloName.Equals("identity_card"))
            {
                strSql = strSql + " and (" + cloName + " like : name or passport like :name)";
            }
            else
                if (cloName.Equals("passport"))
                {

                }
               else  if (cloName.Equals("outpatientno"))
                {
                    // outpatientno is an exact match with the escaped value embedded in the text,
                    // because this branch adds no bind placeholder.
                    strSql = strSql + " and " + cloName + " ='"+EscapeSql(value) +"' ";
                }
                else
                {
                    strSql = strSql + " and " + cloName + " like : name ";
                }

            if (cloName.Equals("passport"))
            {
                string strSql1 = "select cid from kh_client_certificate t where t.certificate_code like '%" + EscapeSql(value) + "%'";
                DataTable dtQuery = query.GetTable(strSql1);
                string strCids = "";
                for (int i = 0; i < dtQuery.Rows.Count; i++)
                {
                    strCids = strCids + dtQuery.Rows[i]["cid"].ToString().Trim() + ",";
                }
                if (!strCids.Equals(""))
                {

                    strCids = new Common.Tools().cutTail(strCids);
                    strSql = strSql + " and cid in(" + strCids + ")";
                }
                else
                {
                    strSql = strSql + " and cid = 0";
                }
            }
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }
            QueryParameterCollection dic = new QueryParameterCollection();
            DataSet ds = new DataSet();
            // Searches on outpatientno or passport produce statements without :name and run
            // without parameters. Every other column binds %value%.
            if (cloName.Equals("outpatientno"))
            {
                oda.Open();
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
                oda.Close();
            }
            else
                if (!cloName.Equals("passport"))
                {
                    dic.Add("name", "%" + value + "%", DbType.String);
                    oda.Open();
                    ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
                    oda.Close();
                }
                else
                {
                    oda.Open();
                    ds = oda.ExecuteDataset(CommandType.Text, strSql);
                    oda.Close();
                }

            return ds.Tables[0];
        }


         /// <summary>
    /// 根据姓名 、 身份证模糊查询V_TJ_REGIST表 含审核
    /// </summary>
    /// <param name="cloName">查询列名</param>
    /// <param name="value">查询值</param>
    /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloNameQTSH_Ywy(string cloName, string value, int groupID, int typeID, int isPrint, bool isHasSH, int batch_Id, int workId)
        {
            // Keeps only registrations whose clerk_code equals the worker_name of workId, so an
            // operator sees only registrations filed under their own name as clerk. The rest of
            // the method matches the batch overload of GetRegInfoBycloNameQTSH.
            string strSql = sqlBase_batch;
            strSql += string.Format("  and clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0}) ", workId);
            switch (typeID)
            {
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            if (batch_Id != 0)
            {
                strSql = strSql + " and  batch_Id=" + batch_Id;
            }
            if (cloName.Equals("identity_card"))
            {
                strSql = strSql + " and (" + cloName + " like : name or passport like :name)";
            }
            else
                if (cloName.Equals("passport"))
                {

                }
                else if (cloName.Equals("outpatientno"))
                {
                    strSql = strSql + " and " + cloName + " ='" + EscapeSql(value) + "' ";
                }
                else
                {
                    strSql = strSql + " and " + cloName + " like : name ";
                }

            if (cloName.Equals("passport"))
            {
                string strSql1 = "select cid from kh_client_certificate t where t.certificate_code like '%" + EscapeSql(value) + "%'";
                DataTable dtQuery = query.GetTable(strSql1);
                string strCids = "";
                for (int i = 0; i < dtQuery.Rows.Count; i++)
                {
                    strCids = strCids + dtQuery.Rows[i]["cid"].ToString().Trim() + ",";
                }
                if (!strCids.Equals(""))
                {

                    strCids = new Common.Tools().cutTail(strCids);
                    strSql = strSql + " and cid in(" + strCids + ")";
                }
                else
                {
                    strSql = strSql + " and cid = 0";
                }
            }
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }
            QueryParameterCollection dic = new QueryParameterCollection();
            DataSet ds = new DataSet();
            if (cloName.Equals("outpatientno"))
            {
                oda.Open();
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
                oda.Close();
            }
            else
                if (!cloName.Equals("passport"))
                {
                    dic.Add("name", "%" + value + "%", DbType.String);
                    oda.Open();
                    ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
                    oda.Close();
                }
                else
                {
                    oda.Open();
                    ds = oda.ExecuteDataset(CommandType.Text, strSql);
                    oda.Close();
                }

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据姓名 、 身份证模糊查询V_TJ_REGIST表 一卡通
        /// </summary>
        /// <param name="cloName">查询列名</param>
        /// <param name="value">查询值</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloNameQTSH_YL(string cloName, string value, int groupID, int typeID, int isPrint, bool isHasSH)
        {
            // One-card variant: uses sqlBaseYL, or sqlBase4YL when isHasSH, and sqlBase2YL for
            // typeID 4. Every column, passport included, is matched by LIKE on the bound value.
            string strSql = sqlBaseYL;
            if (isHasSH)
            {
                strSql = sqlBase4YL;
            }
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2YL;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23  or check_state_id=40) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            strSql = strSql + " and " + cloName + " like : name ";

            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();

            return ds.Tables[0];
        }
		
		 /// <summary>
        /// 根据姓名 、 身份证模糊查询V_TJ_REGIST表 一卡通通道体检批次
        /// </summary>
        /// <param name="cloName">查询列名</param>
        /// <param name="value">查询值</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloNameQTSH_YL(string cloName, string value, int groupID, int typeID, int isPrint, bool isHasSH,int batch_Id)
        {
            // Always uses sqlBase4YL_batch, whatever isHasSH holds. batch_Id 0 means all batches,
            // and there is no passport or outpatient special case.
            string strSql = sqlBase4YL_batch;
            switch (typeID)
            {
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            if (batch_Id != 0)
            {
                strSql = strSql + " and  batch_Id=" + batch_Id;
            }
            strSql = strSql + " and " + cloName + " like : name ";

            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据姓名 、 身份证模糊查询V_TJ_REGIST表 一卡通
        /// </summary>
        /// <param name="cloName">查询列名</param>
        /// <param name="value">查询值</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloNameQTSH_YL_Ywy(string cloName, string value, int groupID, int typeID, int isPrint, bool isHasSH, int batch_Id,int WorkId)
        {
            // Adds the same clerk restriction as GetRegInfoBycloNameQTSH_Ywy before the state,
            // print, group and batch filters.
            string strSql = sqlBase4YL_batch + string.Format("  and clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0}) ", WorkId);
            switch (typeID)
            {
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            if (batch_Id != 0)
            {
                strSql = strSql + " and  batch_Id=" + batch_Id;
            }
            strSql = strSql + " and " + cloName + " like : name ";

            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {

                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

                /// <summary>
        /// 根据姓名 、 身份证模糊查询V_TJ_REGIST表
        /// </summary>
        /// <param name="cloName">查询列名</param>
        /// <param name="value">查询值</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloName_pelnotix(string cloName, string value, string groupIDstring, int typeID, int isPrint)
        {
            // The group filter arrives as ready-made text: an empty string means none, and
            // anything else must be a parenthesised list. Callers pass "" rather than null for no
            // filter, because null passes the != "" test.
            string strSql = sqlBase;
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23  or check_state_id=40) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupIDstring != "")
            {
                strSql = strSql + "and group_id in" + groupIDstring;
            }

            strSql = strSql + " and " + cloName + " like : name ";
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                strSql = strSql + " order by book_or_reg_time desc";
            }

            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }


        /// <summary>
        /// 根据姓名 、 身份证模糊查询V_TJ_REGIST表
        /// </summary>
        /// <param name="cloName">查询列名</param>
        /// <param name="value">查询值</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoBycloName_pelnotix(string cloName, string value, string groupIDstring, int typeID, int isPrint, bool isHasSH)
        {
            // isHasSH selects sqlBase4 here, whereas the matching GetRegInfoBycloName overload
            // selects sqlBase3.
            string strSql = sqlBase;
            if (isHasSH)
            {
                strSql = sqlBase4;
            }
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22 or check_state_id=40)";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id  !=22 and  check_state_id !=40)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23  or check_state_id=40) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupIDstring != "")                                                                    
            {
                strSql = strSql + "and group_id in" + groupIDstring;
            }

            strSql = strSql + " and " + cloName + " like : name ";
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }

            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }


        /// <summary>
        /// 根据Phone查询V_TJ_REGIST表
        /// </summary>
        /// <param name="value">电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoByPhone(string value, int groupID,int phoneTypeID ,int typeID, int isPrint)
        {
            // The state filters for phone search differ from those of the column search: case 1
            // keeps only 22, case 2 excludes only 22, and case 3 keeps 22 or 23. So rows in state
            // 40 count as registrations here.
            string strSql = sqlBase;
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22) ";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id !=22)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            // Matches clients who have any contact of type phoneTypeID whose content contains the
            // value. The type id is an int appended as digits, and the value is bound as %value%.
            strSql = strSql + "and cid in (select cid  from kh_client_contact where contact_type_id = " + phoneTypeID + " and content like : name )";
            if(typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                strSql = strSql + " order by book_or_reg_time desc";
            }

            
            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Same phone search, with sqlBase3 when isHasSH.
        /// </summary>
        public DataTable GetRegInfoByPhone(string value, int groupID, int phoneTypeID, int typeID, int isPrint, bool isHasSH)
        {


            string strSql = sqlBase;
            if (isHasSH)
            {
                strSql = sqlBase3;
            }
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22) ";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id !=22)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            strSql = strSql + "and cid in (select cid  from kh_client_contact where contact_type_id = " + phoneTypeID + " and content like : name )";

            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }


            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据Phone查询V_TJ_REGIST表 含审核
        /// </summary>
        /// <param name="value">电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoByPhoneQTSH(string value, int groupID, int phoneTypeID, int typeID, int isPrint, bool isHasSH)
        {
            // Builds the same statement as the first GetRegInfoByPhone overload, on sqlBase.
            string strSql = sqlBase;
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22) ";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id !=22)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            strSql = strSql + "and cid in (select cid  from kh_client_contact where contact_type_id = " + phoneTypeID + " and content like : name )";
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                strSql = strSql + " order by book_or_reg_time desc";
            }

            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }


          /// <summary>
        /// 根据Phone查询V_TJ_REGIST表 含审核
        /// </summary>
        /// <param name="value">电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoByPhoneQTSH(string value, int groupID, int phoneTypeID, int typeID, int isPrint, bool isHasSH,int batch_Id)
        {
            // Phone search on the batch view. typeID 4 has no case here, so it adds no state
            // filter and only switches the order to create_time.
            string strSql = sqlBase_batch;
            switch (typeID)
            {
                case 1:
                    strSql = strSql + " and (check_state_id = 22) ";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id !=22)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            // batch_Id 0 means all batches.
            if (batch_Id != 0)
            {
                strSql = strSql + " and  batch_Id=" + batch_Id;
            }
            strSql = strSql + "and cid in (select cid  from kh_client_contact where contact_type_id = " + phoneTypeID + " and content like : name )";
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                strSql = strSql + " order by book_or_reg_time desc";
            }

            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

          /// <summary>
        /// 根据Phone查询V_TJ_REGIST表 含审核
        /// </summary>
        /// <param name="value">电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoByPhoneQTSH_Ywy(string value, int groupID, int phoneTypeID, int typeID, int isPrint, bool isHasSH, int batch_Id,int workId)
        {
            // Adds the clerk restriction used by the _Ywy methods before the phone filters.
            string strSql = sqlBase_batch + string.Format("   and clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0})",workId);
            switch (typeID)
            {
                case 1:
                    strSql = strSql + " and (check_state_id = 22) ";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id !=22)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupID != 0)
            {
                GroupPayQueryBF GPQBF = new GroupPayQueryBF();
                string str = GPQBF.getItSlefAndChilder(groupID);
                strSql = strSql + "and group_id in" + str;
            }
            if (batch_Id != 0)
            {
                strSql = strSql + " and  batch_Id=" + batch_Id;
            }
            strSql = strSql + "and cid in (select cid  from kh_client_contact where contact_type_id = " + phoneTypeID + " and content like : name )";
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                strSql = strSql + " order by book_or_reg_time desc";
            }

            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据Phone查询V_TJ_REGIST表
        /// </summary>
        /// <param name="value">电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoByPhone_pelnotix(string value, string groupIDstring, int phoneTypeID, int typeID, int isPrint)
        {
            // The group list comes in as text, as in GetRegInfoBycloName_pelnotix: "" means no
            // group filter.
            string strSql = sqlBase;
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22) ";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id !=22)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupIDstring != "")
            {
                strSql = strSql + "and group_id in" + groupIDstring;
            }
            strSql = strSql + "and cid in (select cid  from kh_client_contact where contact_type_id = " + phoneTypeID + " and content like : name )";
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                strSql = strSql + " order by book_or_reg_time desc";
            }


            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据Phone查询V_TJ_REGIST表
        /// </summary>
        /// <param name="value">电话</param>
        /// <returns>客户数据集</returns>
        public DataTable GetRegInfoByPhone_pelnotix(string value, string groupIDstring, int phoneTypeID, int typeID, int isPrint, bool isHasSH)
        {
            // sqlBase4 when isHasSH, as in the other _pelnotix overload.
            string strSql = sqlBase;
            if (isHasSH)
            {
                strSql = sqlBase4;
            }
            switch (typeID)
            {
                case 4:
                    strSql = sqlBase2;
                    break;
                case 1:
                    strSql = strSql + " and (check_state_id = 22) ";
                    break;
                case 2:
                    strSql = strSql + " and (check_state_id !=22)";
                    break;
                case 3:
                    strSql = strSql + " and (check_state_id=22 or check_state_id=23) ";
                    break;
            }
            switch (isPrint)
            {
                case 0:
                    {
                        strSql = strSql + " and IsPrint='未打印' ";
                        break;
                    }
                case 1:
                    {
                        strSql = strSql + " and IsPrint='已打印' ";
                        break;
                    }
                case 2:
                    {
                        strSql = strSql + " ";
                        break;
                    }
                default:
                    break;
            }
            if (groupIDstring != "")
            {
                strSql = strSql + "and group_id in" + groupIDstring;
            }
            strSql = strSql + "and cid in (select cid  from kh_client_contact where contact_type_id = " + phoneTypeID + " and content like : name )";
            if (typeID == 4)
            {
                strSql = strSql + " order by create_time";
            }
            else
            {
                if (isHasSH)
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
                else
                {
                    strSql = strSql + " order by book_or_reg_time desc";
                }
            }


            QueryParameterCollection dic = new QueryParameterCollection();
            dic.Add("name", "%" + value + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, dic);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取今天预约的基本信息
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayBook()
        {
            // Compares the day text from to_char, so any time today counts. sysdate is the
            // database server's clock, not the workstation's. Newest first.
            string strSql = sqlBase + " and (check_state_id = 22 or check_state_id = 40) and to_char(book_or_reg_time,'yyyy-mm-dd') = to_char(sysdate,'yyyy-mm-dd') order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }
		
		        /// <summary>
        /// 获取今天排检的基本信息
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayArrange()
        {
            // Today's arrangements by the day of state_time, newest first, with reg_id breaking
            // ties.
            string strSql = sqlBase_Arrange + " and (check_state_id = 22 or check_state_id = 40) and to_char(state_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by state_time desc,reg_id desc ";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 获取今天排检的基本信息
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayArrange(string strCondtion)
        {
            // strCondtion goes straight after "where 1=1" and ahead of the state filter, so it
            // must start with " and".
            string strSql = sqlBase_Arrange + strCondtion + " and (check_state_id = 22 or check_state_id = 40) and to_char(state_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by state_time desc,reg_id desc ";
            return query.GetTable(strSql);
        }
		        /// <summary>
        /// 获取今天预约的基本信息登记和批量打印公用，加上排序登记
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayBook_MulitPrint()
        {
            // Same rows as GetTodayBook but oldest first, so batch printing follows booking order.
            string strSql = sqlBase + " and (check_state_id = 22 or check_state_id = 40) and to_char(book_or_reg_time,'yyyy-mm-dd') = to_char(sysdate,'yyyy-mm-dd') order by book_or_reg_time ";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// The condition goes before the state filter, with the same " and" rule.
        /// </summary>
        public DataTable GetTodayBook_MulitPrint(string strCondtion)
        {
            string strSql = sqlBase + strCondtion + " and (check_state_id = 22 or check_state_id = 40) and to_char(book_or_reg_time,'yyyy-mm-dd') = to_char(sysdate,'yyyy-mm-dd') order by book_or_reg_time ";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 获取今天预约的基本信息
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayBookSH()
        {
            // Bookings made today, read from the sqlBase4 view, newest first.
            string strSql = sqlBase4 + " and (check_state_id = 22 or check_state_id = 40) and to_char(book_or_reg_time,'yyyy-mm-dd') = to_char(sysdate,'yyyy-mm-dd') order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }
		
		        /// <summary>
        /// 获取今天预约的基本信息没有待审核项目，登记和批量打印公用,加上排序字段
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayBookSH_MuliPrint()
        {
            // Same rows as GetTodayBookSH, oldest first, for printing.
            string strSql = sqlBase4 + " and (check_state_id = 22 or check_state_id = 40) and to_char(book_or_reg_time,'yyyy-mm-dd') = to_char(sysdate,'yyyy-mm-dd') order by book_or_reg_time ";
            return query.GetTable(strSql);
        }
        public DataTable GetTodayBookSH_MuliPrint(string strCondtion)
        {
            // The caller's condition is placed before the state filter and must start with " and".
            string strSql = sqlBase4 + strCondtion+ " and (check_state_id = 22 or check_state_id = 40) and to_char(book_or_reg_time,'yyyy-mm-dd') = to_char(sysdate,'yyyy-mm-dd') order by book_or_reg_time ";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取今天预约的基本信息
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayBookQTSH()
        {
            // Builds the same statement as GetTodayBookSH.
            string strSql = sqlBase4 + " and (check_state_id = 22 or check_state_id = 40) and to_char(book_or_reg_time,'yyyy-mm-dd') = to_char(sysdate,'yyyy-mm-dd') order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 获取今天登记的基本信息
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayReg()
        {
            // Only state-23 rows created today, highest reg_id first.
            string strSql = sqlBase + " and check_state_id = 23 and   to_char(create_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id desc";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 获取今天登记的基本信息,登记和批量打印公用,加上排序字段
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayReg_MulitPrint()
        {
            // Same rows as GetTodayReg in ascending reg_id order, for printing.
            string strSql = sqlBase + " and check_state_id = 23 and   to_char(create_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id ";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// The condition is inserted before the state filter and must start with " and".
        /// </summary>
        public DataTable GetTodayReg_MulitPrint(string strCondtion)
        {
            string strSql = sqlBase + strCondtion+" and check_state_id = 23 and   to_char(create_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id ";
            return query.GetTable(strSql);
        }

        public DataTable GetTodayReg_ClientAccess()
        {
            // Same state and date filter as GetTodayReg, applied to the sqlBaseReg view.
            string strSql = sqlBaseReg + " and check_state_id = 23 and   to_char(create_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id desc";
            return query.GetTable(strSql);
        }

        public DataTable GetTodayReg_WorkStation()
        {
            // Filters on reg_date, not create_time, and applies no state filter, so every
            // registration dated today is listed.
            string strSql = sqlBaseReg_batch + " and   to_char(reg_date,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id desc";
            return query.GetTable(strSql);
        }

        public DataTable GetTodayReg_WorkStation(string strCondtion)
        {
            // The condition is inserted before the date filter and must start with " and".
            string strSql = sqlBaseReg_batch + strCondtion+" and   to_char(reg_date,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id desc";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 获取今天登记的基本信息(含审核)
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayReg_SH()
        {
            // Today's state-23 registrations from the sqlBase4 view, newest first.
            string strSql = sqlBase4 + " and check_state_id = 23 and   to_char(create_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取今天登记的基本信息（含审核）
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayReg_QTSH()
        {
            // Builds the same statement as GetTodayReg_SH.
            string strSql = sqlBase4 + " and check_state_id = 23 and   to_char(create_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取今天登记的基本信息（含审核）,登记和批量打印公用,加上排序字段
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayReg_QTSH_MulitPrint()
        {
            // Same rows as GetTodayReg_QTSH in ascending reg_id order, for printing.
            string strSql = sqlBase4 + " and check_state_id = 23 and   to_char(create_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id ";
            return query.GetTable(strSql);
        }
		
		        /// <summary>
        /// 获取今天登记的基本信息（含审核）,登记和批量打印公用,加上排序字段
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayReg_QTSH_MulitPrint(string strCondtion)
        {
            // The condition is inserted before the state filter and must start with " and".
            string strSql = sqlBase4 + strCondtion + " and check_state_id = 23 and   to_char(create_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id ";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 获取今天登记的基本信息（含审核）
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetToday_QTSH()
        {
            // Rows whose account was audited today, by account_chk_time. A row that was never
            // audited has a null time and drops out.
            string strSql = sqlBase4 + "  and   to_char(account_chk_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取今天登记的基本信息（含审核）,登记和批量打印公用,加上排序字段
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetToday_QTSH_MulitPrint()
        {
            // Same audit-day rows in ascending reg_id order.
            string strSql = sqlBase4 + "  and   to_char(account_chk_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id ";
            return query.GetTable(strSql);
        }

        public DataTable GetToday_QTSH_MulitPrint(string strCondtion)
        {
            // The condition is inserted before the audit-day filter and must start with " and".
            string strSql = sqlBase4 + strCondtion+"  and   to_char(account_chk_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by reg_id ";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取今天排检的基本信息
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayPJ()
        {
            // An inline statement rather than a prefix field: rows whose state_time falls today,
            // newest first. A null state_time never equals today's text, so such rows are
            // excluded.
            string strSql = " select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,check_state_name 体检状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次  from V_FENDAVIO_CLIENT_REG_QIANTAI_Today where  to_char(sysdate,'yyyy-mm-dd')=to_char(state_time,'yyyy-mm-dd')  order by state_time desc";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 获取今天排检的基本信息 ,登记和批量打印公用,加上排序字段
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayPJ_MulitPrint()
        {
            // Adds SignState and sorts oldest first, for printing.
            string strSql = " select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态,isprint 指引单打印状态,check_state_name 体检状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次  from V_FENDAVIO_CLIENT_REG_QIANTAI_Today where  to_char(sysdate,'yyyy-mm-dd')=to_char(state_time,'yyyy-mm-dd')  order by state_time ";
            return query.GetTable(strSql);
        }
        public DataTable GetTodayPJ_MulitPrint(string strCondtion)
        {
            // Here the condition comes after the date filter, so it must start with " and" and
            // cannot carry its own where.
            string strSql = " select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态,isprint 指引单打印状态,check_state_name 体检状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次  from V_FENDAVIO_CLIENT_REG_QIANTAI_Today  where to_char(sysdate,'yyyy-mm-dd')=to_char(state_time,'yyyy-mm-dd') " + strCondtion + " order by state_time ";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取今天排检的基本信息 --含审核
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayPJ_SH()
        {
            // Reads the audit view and shows auditing_state_id 1 as 未审核 and 2 as 审核.
            string strSql = " select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,isprint 指引单打印状态,check_state_name 体检状态,decode(auditing_state_id,1,'未审核',2,'审核') as 审核状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次  from V_FENDAVIO_CLIENT_REG_QIANTAI_SH_yl where  to_char(sysdate,'yyyy-mm-dd')=to_char(state_time,'yyyy-mm-dd')  order by state_time desc";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 获取今天排检的基本信息 --含审核,登记和批量打印公用,加上排序字段
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayPJ_SH_MulitPrint()
        {
            // Adds SignState to the audit-view statement and sorts oldest first.
            string strSql = " select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态,isprint 指引单打印状态,check_state_name 体检状态,decode(auditing_state_id,1,'未审核',2,'审核') as 审核状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次  from V_FENDAVIO_CLIENT_REG_QIANTAI_SH_yl where  to_char(sysdate,'yyyy-mm-dd')=to_char(state_time,'yyyy-mm-dd')  order by state_time ";
            return query.GetTable(strSql);
        }
        public DataTable GetTodayPJ_SH_MulitPrint(string strCondtion)
        {
            // The condition comes after the date filter and must start with " and".
            string strSql = " select '序号', decode(check_state_id,22,'预约',40,'预约',null,'开户','登记') as 记录类型,reg_id 登记顺序, pym,name 姓名 , sex_name 性别 ,reg_age as 年龄,ccode as 客户编号,   barcode as 预约单号,  meal_name as 套餐, book_discont_price as 套餐价格,SignState 签到状态,isprint 指引单打印状态,check_state_name 体检状态,decode(auditing_state_id,1,'未审核',2,'审核') as 审核状态,state_time 排检开始日期,end_time 排检终止日期, marriage_type_name 婚姻,get_guhua_by_cid(cid) as 固话,get_mobile_by_cid(cid) as 手机,get_email_by_cid(cid) as 邮箱, group_name_all 团体,identity_card 身份证,class_name 客户等级, address 地址,clerk_code as 业务员号,clerk_name as 业务员,isjf as 缴费状态,ccode,group_id,check_state_id, cid 客户ID,sex_id 性别编码,  reg_id ,nation_type_name 民族,trade_type_name as 行业类型, trade_type_id ,book_or_reg_time as 操作时间,batchID as 批次  from V_FENDAVIO_CLIENT_REG_QIANTAI_SH_yl  where  to_char(sysdate,'yyyy-mm-dd')=to_char(state_time,'yyyy-mm-dd') " + strCondtion + " order by state_time ";
            return query.GetTable(strSql);
        }
                /// <summary>
        /// 获取在排检服务期间内的客户
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetTodayPJFW()
        {
            // Today must fall between the day of state_time and the day of end_time, both ends
            // inclusive. Zero-padded year-month-day text sorts in date order, so these string
            // comparisons act as date comparisons. A null state_time or end_time drops the row.
            // The order by names the sqlBase view explicitly, so it works only with that prefix.
            string strSql = sqlBase + "  and  to_char(sysdate,'yyyy-mm-dd')>=to_char(state_time,'yyyy-mm-dd') and  to_char(sysdate,'yyyy-mm-dd')<= to_char(end_time,'yyyy-mm-dd') order by v_fendavio_client_reg_qiantai_yl.state_time desc";
            return query.GetTable(strSql);
        }

        public DataTable GetTodayPJFWSH()
        {
            // Builds the same statement as GetTodayPJFW.
            string strSql = sqlBase + "  and  to_char(sysdate,'yyyy-mm-dd')>=to_char(state_time,'yyyy-mm-dd') and  to_char(sysdate,'yyyy-mm-dd')<= to_char(end_time,'yyyy-mm-dd') order by v_fendavio_client_reg_qiantai_yl.state_time desc";
            return query.GetTable(strSql);
        }

        public DataTable GetTodayPJFW(int group_id)
        {
            // Exact group_id match, without child groups, added before the date window.
            string strSql = sqlBase + "  and group_id=" + group_id + " and to_char(sysdate,'yyyy-mm-dd')>=to_char(state_time,'yyyy-mm-dd') and  to_char(sysdate,'yyyy-mm-dd')<= to_char(end_time,'yyyy-mm-dd') order by v_fendavio_client_reg_qiantai_yl.state_time desc";
            return query.GetTable(strSql);
        }

        public DataTable GetTodayPJFWSH(int group_id)
        {
            // Uses sqlBase4, so the order by names that prefix's view instead.
            string strSql = sqlBase4 + "  and group_id=" + group_id + " and to_char(sysdate,'yyyy-mm-dd')>=to_char(state_time,'yyyy-mm-dd') and  to_char(sysdate,'yyyy-mm-dd')<= to_char(end_time,'yyyy-mm-dd') order by V_FENDAVIO_REG_QIANTAI_SHQT_YL.state_time desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获得所有预约的客户
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllBook()
        {
            // Every booking ever made, newest first, with no date limit.
            string strSql = sqlBase + " and (check_state_id = 22 or check_state_id =40) order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获得所有预约的客户--含审核
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllBookSH()
        {
            // Every booking from the sqlBase3 view, newest first.
            string strSql = sqlBase3 + " and (check_state_id = 22 or check_state_id =40) order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获得所有预约的客户--含审核
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllBookQTSH()
        {
            // Every booking from the sqlBase4 view, newest first.
            string strSql = sqlBase4 + " and (check_state_id = 22 or check_state_id =40) order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 获得所有登记的客户 
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllReg()
        {
            // Every row not in state 22 or 40, newest first.
            string strSql = sqlBase + " and (check_state_id  !=22 and  check_state_id !=40)  order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获得所有登记的客户 --含审核
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllReg_SH()
        {
            // Same filter on the sqlBase3 view.
            string strSql = sqlBase3 + " and (check_state_id  !=22 and  check_state_id !=40)  order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获得所有登记的客户 --含审核
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllReg_QTSH()
        {
            // Same filter on the sqlBase4 view.
            string strSql = sqlBase4 + " and (check_state_id  !=22 and  check_state_id !=40)  order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }



        /// <summary>
        /// 获得所有登记的客户 
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllReg(int group_id)
        {
            // Registrations of exactly this group id, with no child groups.
            string strSql = sqlBase + " and (check_state_id  !=22 and  check_state_id !=40) and group_id =" + group_id + " order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获得所有登记的客户 
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllRegbyFatherGroupId(int group_id)
        {
            // Covers the group and its direct children, the tt_groups rows whose father is this
            // id, but not groups further down.
            string strSqlGroup = "select group_id from tt_groups m where m.father = " + group_id;
            string strSql = sqlBase + " and (check_state_id  !=22 and  check_state_id !=40) and (group_id = " + group_id + " or group_id in(" + strSqlGroup + ")) order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }



        /// <summary>
        /// 获得所有登记的客户 --含审核
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllRegSH(int group_id)
        {
            // Same exact-group filter on the sqlBase3 view.
            string strSql = sqlBase3 + " and (check_state_id  !=22 and  check_state_id !=40) and group_id =" + group_id + " order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获得所有登记的客户 --含审核
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllRegQTSH(int group_id)
        {
            // Same exact-group filter on the sqlBase4 view.
            string strSql = sqlBase4 + " and (check_state_id  !=22 and  check_state_id !=40) and group_id =" + group_id + " order by book_or_reg_time desc";
            return query.GetTable(strSql);
        }


        public DataTable GetAllClient()
        {
            // The whole sqlBase2 client view, with no filter or order.
            return query.GetTable(sqlBase2);
        }

        public DataTable GetAllClientSH()
        {
            // The whole sqlBase3 view, with no filter or order.
            return query.GetTable(sqlBase3);
        }

        public DataTable GetAllClientQTSH()
        {
            // The whole sqlBase4 view, with no filter or order.
            return query.GetTable(sqlBase4);
        }

/// <summary>
/// 获取色等于登记人的信息 
/// </summary>
/// <returns>客户数据集</returns>
        public DataTable GetAllInofByMulPrint(string condsql)
        {
            // condsql sits directly before "order by" with no space, so it must end with one. For
            // example, " and group_id=5 " gives "... group_id=5 order by reg_id".
            string strSql = sqlBase + condsql +"order by reg_id";
            return query.GetTable(strSql);
        }
        public DataTable GetTest()
        {
            // All workers with id, login name and real name.
            string strSql = " select worker_id,worker_name,real_name from jb_worker_lst  ";
            return query.GetTable(strSql);
        }



        /// <summary>
        /// 获取未审核的信息 添加含审核界面 数据获取
        /// </summary>
        /// <returns>客户数据集</returns>
        public DataTable GetAllInfoByWeiSh(string condsql)
        {
            // Statement rows of type 团体 not yet audited. condsql follows and must start with "
            // and". Rows are sorted by type, top group, then registration id.
            string strSql = sqlBaseAccountSH + "  and 类型 = '团体' and 是否审核 =  '未审核' " + condsql +" order by 类型,总团体,登记id ";
            return query.GetTable(strSql);
        }

        public DataTable GetAllInofByMulPrintYSH(string condsql)
        {
            // Same trailing-space rule as GetAllInofByMulPrint, on the sqlBase4 view.
            string strSql = sqlBase4 + condsql + "order by reg_id";
            return query.GetTable(strSql);
        }

      /// <summary>
        /// 获取已审核的信息 添加含审核界面 数据获取
      /// </summary>
      /// <returns>客户数据集</returns>
        public DataTable GetAllInfoByYiSh(string condsql)
        {
            // Audited 团体 rows, with the same condsql rule and sort order as GetAllInfoByWeiSh.
            string strSql = sqlBaseAccountSH + "  and 类型 = '团体'  and 是否审核 =  '已审核' " + condsql + " order by 类型,总团体,登记id ";
            return query.GetTable(strSql);
        }

        public DataTable GetToday_YiSh()
        {
            // 团体 rows audited today, by the day of 审核时间.
            string strSql = sqlBaseAccountSH + " and 类型 = '团体'  and 是否审核 =  '已审核'   and   to_char(审核时间,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd')  order by 类型,总团体,登记id ";
            return query.GetTable(strSql);
        }

        public DataTable GetToday_WeiSh()
        {
            // Unaudited 团体 rows whose 发生时间 falls today.
            string strSql = sqlBaseAccountSH + " and 类型 = '团体'  and 是否审核 =  '未审核'   and   to_char(发生时间,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd')  order by 类型,总团体,登记id ";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取自动生成的客户编码
        /// </summary>
        /// <returns>成功返回编码；失败返回空</returns>
        public string GetAutoCode()
        {
            // Returns whatever GetCCode produces, with no check against existing codes here.
            string ccode = givenCodeBF.GetCCode();
            return ccode;
        }



        public DataTable GetV_REG_MEAL_COMByRegId(int reg_id)
        {
            // Meal items of one registration in com_place order. A memo of + is shown as 加项.
            string strSql = "select com_name 项目名称,decode(memo,'+','加项','','') 备注,is_checked_china 检查状态 from V_TJ_PERSON_MEAL t where reg_id = " + reg_id + " order by com_place";

            DataTable dtSql = query.GetTable(strSql);
            return dtSql;

        }


        /// <summary>
        /// 判断是否还能继续后续的各种操作
        /// </summary>
        /// <param name="strBackState">指引单状态</param>
        /// <param name="strCheckState">体检状态</param>
        /// <returns>允许操作地返回空字符串，不允许操作地返回提示信息</returns>
        public string IsAddandRemoveItem(string strBarCode,string strCheckState, string strBackState)
        {
            // The checks run in a fixed order, and the first failure's message is returned; an
            // empty string means items may be added or removed. For example, a record in state 主检完
            // whose sheet is neither returned nor confirmed gets "主检完的记录不能执行加减项目操作！". The
            // arguments come as barcode, check state, back state.
            string strResult = string.Empty;
            if (strBackState=="已回收")
            {
                strResult="指引单已回收,不能执行加减项操作！";
            }

            else if (new Tj_finish_confirmBF().IsConfrimed(strBarCode))
            {
                strResult="体检号已经体检确认,不能再加减项，请取消确认后再操作！";
            }
            else if (strCheckState == "主检完" || strCheckState == "初审" || strCheckState == "预约并确定" || strCheckState == "预约")
            {
                strResult = string.Format("{0}的记录不能执行加减项目操作！", strCheckState);
            }
            else
            {
                // The group-settlement query runs only when every earlier check has passed.
                bool isEndPay = new AccountBF().IsEndPayByBarCode(strBarCode);
                if (isEndPay)
                {
                    strResult = "此体检号所在的团体已经结账，不能执行加减项操作，请确定！";
                }
            }
            return strResult;
        }

        /// <summary>
        /// 是否已经打印过指引单
        /// </summary>
        /// <param name="reg_Id">登记号</param>
        /// <param name="check_state_id">体检状态</param>
        /// <returns>已打印地返回true,未打印返回false</returns>
        public bool IsPrinted(int reg_Id,int check_state_id)
        {
            // count always yields exactly one row, so Rows[0] exists. Any count other than 0,
            // including duplicates, returns true.
            string sql = string.Format(" select count(reg_id) from tj_reg_time t where t.reg_id={0} and t.check_state_id={1} ", reg_Id, check_state_id);
            DataTable dtCount = query.GetTable(sql);

            return dtCount.Rows[0][0].ToString().Trim() == "0" ? false : true;
        }

        public bool IsPrinted(string barcode, int check_state_id)
        {
            // The barcode is resolved to a reg_id with "=". Oracle raises an error when the
            // barcode matches several tj_regist rows; when it matches none, the count is 0.
            string sql = string.Format(" select count(reg_id) from tj_reg_time t where t.reg_id=(select reg_id from tj_regist where barcode='{0}') and t.check_state_id={1} ",EscapeSql(barcode) , check_state_id);
            DataTable dtCount = query.GetTable(sql);

            return dtCount.Rows[0][0].ToString().Trim() == "0" ? false : true;
        }




        /// <summary>
        /// 判断人员信息是否已存在
        /// </summary>
        /// <param name="cid">人员cid，修改时带入，登记时传入0</param>
        /// <param name="strUserName">姓名</param>
        /// <param name="strMobile">移动电话</param>
        /// <returns>已存在人员地返回true,为存在返回false</returns>
        public bool IsExitsSameNameAndMobile(int cid,string strUserName,string strMobile)
        {
            // cid <> the given id leaves out the record being edited. Passing 0 for a new
            // registration checks against all clients.
            string sql = string.Format(" select count(cid)  from V_ClientInfo_LW  where name='{0}' and mobile='{1}' and cid<>{2} ", EscapeSql(strUserName), EscapeSql(strMobile), cid);

            DataTable dtCount = query.GetTable(sql);

            return dtCount.Rows[0][0].ToString().Trim() == "0" ? false : true;

        }

        /// <summary>
        /// 判断人员信息是否已存在
        /// </summary>
        /// <param name="strUserName">姓名</param>
        /// <param name="strMobile">移动电话</param>
        /// <returns>已存在人员地返回true,为存在返回false</returns>
        public bool IsExitsSameNameAndMobile( string strUserName, string strMobile)
        {
            // No cid is excluded, so when editing an existing client, that client matches itself.
            string sql = " select count(cid)  from V_ClientInfo_LW  where name='" + EscapeSql(strUserName) + "' and mobile='" + EscapeSql(strMobile) + "' ";
            DataTable dtCount = query.GetTable(sql);

            return  dtCount.Rows[0][0].ToString().Trim()=="0" ? false : true;

        }

        public string GetCcodeByIdCard(string strIdCard)
        {
            string strCcode = string.Empty;
            // Returns an empty string when not found. The first row wins when several share the
            // card.
            string strSql = " select ccode  from V_ClientInfo_LW t where t.identity_card='" + EscapeSql(strIdCard) + "' ";
            DataTable dtExits = query.GetTable(strSql);
            if (dtExits.Rows.Count > 0)
            {
                strCcode = dtExits.Rows[0][0].ToString().Trim();
            }
            return strCcode;
        }

        /// <summary>
        /// 获取当前预约或者登记
        /// </summary>
        /// <param name="strBarCode">预约号或者登记号</param>
        /// <returns>体检者信息</returns>
        public DataRow GetRecordRealTimeData(string strBarCode)
        {
            // Searches only registrations whose reg_date is today. Returns null when none matches,
            // so callers must check before reading columns.
            string strSql = sqlBaseReg_batch + " and   to_char(reg_date,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd')  and barcode='" + EscapeSql(strBarCode.Trim()) + "'";

            DataRow dr = null;
            DataTable dtData = query.GetTable(strSql);
            if (dtData.Rows.Count>0)
            {
                dr = dtData.Rows[0];
            }
            return dr;
        }

        /// <summary>
        /// 获取最近15天已体检但未提取的体检者
        /// </summary>
        /// <returns>体检者信息</returns>
        public DataTable Get_NotCheckedMainList()
        {
            // The window runs from the start of the day 15 days ago to the end of today, 16
            // calendar days inclusive, measured by the application machine's clock rather than
            // sysdate.
            DateTime nowTime = DateTime.Now;
            nowTime = nowTime.AddDays(-15);

            string timeBegin = nowTime.ToString("yyyy-MM-dd");
            nowTime = DateTime.Now;
            string timeEnd = nowTime.ToString("yyyy-MM-dd");

            // Leaves out registrations already exported with memo 提取标志. Those exported under any
            // other memo still appear.
            string strSql = " select t.NAME,t.sex_name,t.reg_age,t.barcode,get_mobile_by_cid(t.cid) as mobile from  V_CLIENT_REG_WorkStation t " +

                            " where t.first_check_date >= to_date('" + timeBegin + " 00:00:00', 'yyyy-MM-dd hh24:mi:ss') and t.first_check_date <= to_date('" + timeEnd + " 23:59:59', 'yyyy-MM-dd hh24:mi:ss')" +
                            " and t.reg_id not in " +
                            " (select a.reg_id from zj_notMainCheckedExport a where a.export_memo = '提取标志' ) ";

            return oda.ExecuteDataset(strSql).Tables[0];
        }

        /// <summary>
        /// 插入数据到已提取未体检记录中
        /// </summary>
        /// <param name="strRegList">上传批次,reg_id用セ隔开</param>
        /// <param name="strExport_by">操作人员id</param>
        /// <param name="strExport_Memo">备注信息</param>
        /// <param name="p_count">批次合计</param>
        /// <returns>成功返回空字符串;出错返回信息</returns>
        public string InsertToNotMainCheckExport(string strRegList, int strExport_by,string strExport_Memo,int p_count)
        {
            //出参
            string strResult = string.Empty;
            // Returns an empty string on success, the raw p_flag code when the procedure reports
            // an error, or the exception message. The code is not translated through errBF.
            string strFlagError = "0";

            QueryParameterCollection dic = new QueryParameterCollection();

            // 登记号串
            dic.Add("p_reg_id_string", strRegList, DbType.String);
            // 操作员
            dic.Add("p_export_by", strExport_by, DbType.Int32);
            // 备注
            dic.Add("p_export_memo", strExport_Memo, DbType.String);
            // 合计
            dic.Add("p_count", p_count, DbType.Int32);
            // 操作标志
            dic.Add("p_flag", strFlagError, DbType.String);

            dic["p_flag"].Direction = ParameterDirection.Output;
            dic["p_flag"].Size = 100;

            // finally closes the connection on both the success path and the exception path.
            try
            {
                oda.Open();

                int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_notMainCheckedExport", dic);

                strFlagError = dic["p_flag"].Value.ToString();
                if (strFlagError != "0")
                {
                    strResult = strFlagError;
                }
            }
            catch (Exception ex)
            {
                strResult = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return strResult;
        }

        /// <summary>
        /// 输出客户基本信息到his
        /// </summary>
        /// <param name="khBean"></param>
        /// <param name="infoBean"></param>
        /// <returns></returns>
        public string OutPutToHospital(Kh_clientBE khBean, Kh_client_infoBE infoBean, string cCode, ref string errString, int workID, string mobile,int cid)
        {
            //调用接口,输出客户信息到HIS
            InterFaceConfig obj_interface_check_up_config = new InterFaceConfig();
            // The HIS interface implementation is chosen by a system parameter and must have
            // InitBaseInfo called before it is used.
            string interface_check_up_type = new Query_sys_para_lstBF().Get_Interface_CheckUp_Info();
            ICheckUp interface_check_up_info = obj_interface_check_up_config.CheckUpConfig(interface_check_up_type);
            interface_check_up_info.InitBaseInfo();
            // These assignments change the caller's khBean, which keeps the worker, mobile, code
            // and cid after the call.
            khBean.Modify_by = workID;
            khBean.Mobile_code = mobile;
            khBean.Ccode = cCode;
            khBean.Cid = cid;
            interface_check_up_info.Kh_client = khBean; interface_check_up_info.Kh_client_info = infoBean;
            string ret_Client_Info_Output = interface_check_up_info.OutputPersonBaseInfo2();
            // An interface error reaches the caller only through errString. The return value is
            // always an empty string.
            if (ret_Client_Info_Output != "")
            {
                errString = ret_Client_Info_Output;
            }
            return "";
        }

        /// <summary>
        /// 更新his客户信息
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="errString"></param>
        /// <returns></returns>
        public string UpDateToHospital(int cid,ref string errString)
        {
            //调用接口,修改HIS客户信息
            InterFaceConfig obj_interface_check_up_config = new InterFaceConfig();
            // Same setup as OutPutToHospital. Only the cid is passed, and any error text goes to
            // errString.
            string interface_check_up_type = new Query_sys_para_lstBF().Get_Interface_CheckUp_Info();
            ICheckUp interface_check_up_info = obj_interface_check_up_config.CheckUpConfig(interface_check_up_type);
            interface_check_up_info.InitBaseInfo();
            string ret_Client_Info_Output = interface_check_up_info.UpdateClient(cid);
            if (ret_Client_Info_Output != "")
            {
                errString = ret_Client_Info_Output;
            }
            return "";
        }

        /// <summary>
        /// 获取手机号码
        /// </summary>
        /// <param name="cid">客户id</param>
        public string GetMobileByCId(int cid)
        { 
            // Asks the database function for one client's mobile. Selecting from dual always
            // yields one row, so the indexing is in range.
            string strSql = string.Format(" select get_mobile_by_cid({0}) from dual ",cid);
            
            return oda.ExecuteDataset(strSql).Tables[0].Rows[0][0].ToString().Trim();

        }

        /// <summary>
        /// 添加或修改手机号码
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="strMobile"></param>
        /// <param name="workId"></param>
        /// <returns></returns>
        public string InsertOrUpdateMobile(int cid, string strMobile, int workId)
        {
            //出参
            string strResult = string.Empty;
            // Same return convention as InsertToNotMainCheckExport: empty on success, otherwise
            // the flag code or the exception text.
            string strFlagError = "0";

            QueryParameterCollection dic = new QueryParameterCollection();

            dic.Add("p_cid", cid, DbType.Int32);
            // 手机
            dic.Add("p_mobile", strMobile, DbType.String);
            // 操作员
            dic.Add("p_create_by", workId, DbType.Int32);
        
            // 操作标志
            dic.Add("p_flag", strFlagError, DbType.String);

            dic["p_flag"].Direction = ParameterDirection.Output;
            dic["p_flag"].Size = 100;

            try
            {
                oda.Open();

                int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "InsertOrUpdateMobile", dic);

                strFlagError = dic["p_flag"].Value.ToString();
                if (strFlagError != "0")
                {
                    strResult = strFlagError;
                }
            }
            catch (Exception ex)
            {
                strResult = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return strResult;
        }

        /// <summary>
        /// 修改年龄
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <param name="reg_Age"></param>
        /// <param name="workId"></param>
        /// <returns></returns>
        public string updateRegAge(int reg_Id,int reg_Age,int reg_AgeOld, int workId)
        {
            string strResult = string.Empty;
            try
            {
                // Reuses an open connection and opens one otherwise. finally closes it either way.
                if (oda.IsClosed)
                {
                    oda.Open();
                }

                // Both values are ints embedded as digits. The old age is used only for the log
                // text.
                string strSql = string.Format(" update tj_regist t set t.reg_age={0} where t.reg_id={1} ", reg_Age, reg_Id);
                oda.ExecuteNonQuery(strSql);

                //log
                CheckUpBE.Jb_logBE log_bean = new Jb_logBE();
                log_bean.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                log_bean.Operate_type_id = 1;
                log_bean.Wks_id = 3;
                log_bean.Worker_id = workId;
                log_bean.Worker_ip = Common.Tools.getIPAddress();
                log_bean.Worker_name = string.Empty;
                // The before-text records operator id, current time, reg_id and the old and new
                // ages. The after-text is left empty.
                log_bean.Content_before_operate = string.Format("操作员:{0}于 {1} 修改登记号:{2} 人员的年龄，由{3}修改为{4}", workId,DateTime.Now.ToString(),reg_Id,reg_AgeOld,reg_Age);
                log_bean.Content_after_operate = "";
                // LogBF writes into strResult by reference, so a logging error reaches the caller
                // as the result even though the age has already been updated.
                new LogBF().Insert(log_bean, ref strResult);

                
            }
            catch (Exception ex)
            {
                strResult = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return strResult;
        }

        /// <summary>
        /// 客户ID修改后进行删除操作
        /// </summary>
        /// <param name="inputBE"></param>
        /// <param name="workId"></param>
        /// <returns></returns>
        public string his_deleteChange(STHisBE_Input inputBE, int workId,string strUI)
        {
            string result = string.Empty;

            //获取某客户ID下的某登记号登记的相关HIS项目
            STHisBE_outPut needToRemove = new STHisBE_outPut();
            // strUI must be the exact name of a UI_typeEnum member. Any other text makes
            // Enum.Parse throw ArgumentException before anything else runs.
            UI_typeEnum UIType = (UI_typeEnum)Enum.Parse(typeof(UI_typeEnum), strUI);
            switch (UIType)
            {
                case UI_typeEnum.newClient:
                    break;
                case UI_typeEnum.modifyClient:
                    // Only modifyClient fetches the client's HIS order data; newClient leaves
                    // needToRemove as a fresh empty object.
                    needToRemove = new CommonBF().GetCidHisOrderInfo(inputBE);
                    break;
                default:
                    break;
            }
           

            string ret_string = string.Empty;

            if (UIType == UI_typeEnum.modifyClient)
        {
            //日志保存
            Jb_logBE log_bllBE = new Jb_logBE();
            log_bllBE.Log_type_id = Convert.ToInt32(LogTypeS.Client);
            log_bllBE.Operate_type_id = 1;
            log_bllBE.Wks_id = 3;
            log_bllBE.Worker_id = workId;
            log_bllBE.Worker_ip = Common.Tools.getIPAddress();
            log_bllBE.Worker_name = new Query_jb_worker_lstBF().GetWorker_nameById(workId);
            // The log text pairs the incoming HisOrderCode with the one fetched for the client,
            // and adds the name and identity card.
            log_bllBE.Content_before_operate = string.Format("ID修改['{0}'-->'{1}'] 人员姓名:[{2}] 身份证号:[{3}] 卡号:【{4}】 收费相关数据处理结果:[{5}] 体检相关数据处理结果:[{6}]   报告相关数据处理结果:[{7}]   日期:[{8}]  ", inputBE.HisOrderCode, needToRemove.HisOrderCode, inputBE.Name, inputBE.Identity_card, needToRemove.HisOrderCode, ret_string, "", "", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
            log_bllBE.Content_after_operate = "";
            new LogBF().Insert(log_bllBE, ref result);
        }

            return ret_string;

        }


    }
}
