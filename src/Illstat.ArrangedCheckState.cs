/*
 * Builds Oracle SQL text for health-check rosters and statistics, runs it through the shared query
 * helper, and returns DataTables for report grids. The six roster methods put a fixed SELECT
 * first, then optional date and group fragments, then caller-supplied text, and pass each result
 * through addAllGroupName. Their ZYB and Pici variants differ only in the source view and an extra
 * batch join. The three Heng methods pivot per-person results into wide tables that start with one
 * or two caption rows. The two health-state methods count people per condition, per sex and per
 * age band from kh_age_group_m, binding the condition texts as named parameters.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    public partial class Illstat
    {
        /// <summary>
        /// 按预约时间查询体检者及其重要阳性结果
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="inStr"></param>
        /// <param name="zyyxStr"></param>
        /// <returns></returns>
        public DataTable GetCheckStateArrange_time(string startDate, string endDate, string groupIDString, string inStr,string zyyxStr)
        {
            // Filters are collected in sqlSearch in a fixed order, date range first and then
            // group. Each fragment opens with and, so it can follow the where 1=1 that ends the
            // base SELECT.
            string sqlSearch = string.Empty;
            // The date range is applied only when startDate is non-empty, and endDate is then
            // taken as given, so callers must fill both. Dates are expected as yyyy-MM-dd text:
            // startDate gets 00:00:00 and endDate gets 23:59:59, so the range covers both whole
            // days inclusively against arrange_time.
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                string dayStr = " and (arrange_time >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and arrange_time <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlSearch = sqlSearch + dayStr;
            }
            // groupIDString goes inside in (...) unchanged, so it must be a comma-separated id
            // list. A person is kept when any of their V_FENDAVIO_BATCH_REG_BASE rows has one of
            // those group ids. reg_id is qualified with the view name because the join below
            // brings a second reg_id column.
            if (groupIDString != "")
            {
                sqlSearch = sqlSearch + "and V_FENDAVIO_REG_CLIENT_check_state.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            string plusTabel = "";
            // An empty zyyxStr keeps every row of v_tj_person_zyyx. Otherwise only rows whose
            // jb_zyyxzb_type_id is in the list are kept. The fragment is held apart from sqlSearch
            // and is appended after it.
            if (zyyxStr != "")
            {
                plusTabel = " and s.jb_zyyxzb_type_id in(" + zyyxStr + ")";
            }
            // Because of the inner join, a person appears once per matching v_tj_person_zyyx row,
            // and people with no such row are dropped. The aliases after each column become the
            // column names that callers see in the returned table.
            string tsql = "select V_FENDAVIO_REG_CLIENT_check_state.reg_id," +
                            "ccode as 客户编号," +
                            "IDENTITY_CARD as 身份证号, " +
                            "reg_date as 登记日期," +
                            "fatherlst, " +
                            "barcode as 预约单号," +
                            "name as 姓名, " +
                            "sex_name as 性别, " +
                            "marriage_type_name as 婚否," +
                            "reg_age as 登记时年龄," +
                            "phone1 as 手机," +
                            "phone2 as 电话," +
                            "group_id,dwID," +
                            "meal_name as 套餐," +
                            "price as 套餐原价," +
                            "book_meal_price as 套餐价格," +
                            "book_discont_price as 应收金额," +
                            "check_state_name as 当前状态," +
                            "arrange_time as 预约日期," +
                            "guide_back_state_name as 指引单状态," +
                            "check_state as 是否签到," +
                            "s.ks_name 检查科室,"+
                            "s.item_name 项目名称, "+
                            "s.error_result 异常结果,"+
                            "s.check_result 异常描述,"+
                            "s.type_name 重要阳性类型,"+
                            "ywy 业务员 " +
                            " from V_FENDAVIO_REG_CLIENT_check_state " +
                            " inner join v_tj_person_zyyx s on V_FENDAVIO_REG_CLIENT_check_state.reg_id = s.reg_id" +
                            " where 1=1";

            // The parts are joined in this order: base SELECT, date and group filters, type
            // filter, then inStr verbatim. inStr must therefore be empty or begin with its own
            // and/or connector.
            tsql = tsql + sqlSearch + plusTabel + inStr;

            DataTable dt = query.GetTable(tsql);
            // The table from query.GetTable is not returned directly; it goes through
            // addAllGroupName, and that call's return value is the result.
            return addAllGroupName(dt);
        }

        /// <summary>
        /// 按批次查询体检者及其重要阳性结果
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="inStr"></param>
        /// <param name="strPiciList"></param>
        /// <param name="zyyxStr"></param>
        /// <returns></returns>
        public DataTable GetCheckStateArrange_time_Pici(string startDate, string endDate, string groupIDString, string inStr, string strPiciList, string zyyxStr)
        {
            // Uses the same date, group and type filters as the five-argument
            // GetCheckStateArrange_time, but keeps only registrations linked through
            // tt_gr_batchl_reg to a batch id in strPiciList.
            string sqlSearch = string.Empty;
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                string dayStr = " and (arrange_time >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and arrange_time <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlSearch = sqlSearch + dayStr;
            }
            if (groupIDString != "")
            {
                sqlSearch = sqlSearch + "and V_FENDAVIO_REG_CLIENT_check_state.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            string plusTabel = "";
            if (zyyxStr != "")
            {
                plusTabel = " and s.jb_zyyxzb_type_id in(" + zyyxStr + ")";
            }
            // This query has two inner joins: tt_gr_batchl_reg limits rows to strPiciList, and
            // v_tj_person_zyyx adds the result rows. strPiciList is inserted without an emptiness
            // check, so it must hold at least one id. A person linked to two listed batches
            // appears once per batch and once per result row.
            string tsql =  "select V_FENDAVIO_REG_CLIENT_check_state.reg_id," +
                            "ccode as 客户编号," +
                            "IDENTITY_CARD as 身份证号, " +
                            "reg_date as 登记日期," +
                            "fatherlst, " +
                            "barcode as 预约单号," +
                            "name as 姓名, " +
                            "sex_name as 性别, " +
                            "marriage_type_name as 婚否," +
                            "reg_age as 登记时年龄," +
                            "phone1 as 手机," +
                            "phone2 as 电话," +
                            "group_id,dwID," +
                            "meal_name as 套餐," +
                            "price as 套餐原价," +
                            "book_meal_price as 套餐价格," +
                            "book_discont_price as 应收金额," +
                            "check_state_name as 当前状态," +
                            "arrange_time as 预约日期," +
                            "guide_back_state_name as 指引单状态," +
                            "check_state as 是否签到," +
                            "s.ks_name 检查科室,"+
                            "s.item_name 项目名称, "+
                            "s.error_result 异常结果,"+
                            "s.check_result 异常描述,"+
                            "s.type_name 重要阳性类型,"+
                            "ywy 业务员 " +
                            @" from V_FENDAVIO_REG_CLIENT_check_state 
                           inner join tt_gr_batchl_reg  on  V_FENDAVIO_REG_CLIENT_check_state.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                          inner join v_tj_person_zyyx s on V_FENDAVIO_REG_CLIENT_check_state.reg_id = s.reg_id
                           where 1=1 
                           and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") ";

            // The batch condition is already inside the base text, so sqlSearch, plusTabel and
            // inStr follow it in that order.
            tsql = tsql + sqlSearch + plusTabel + inStr;

            DataTable dt = query.GetTable(tsql);
            return addAllGroupName(dt);
        }

        /// <summary>
        /// 按建档预约时间查询
        /// </summary>
        /// <param name="startDate">体检开始日期</param>
        /// <param name="endDate">体检结束日期</param>
        /// <param name="groupIDString">单位ID列表</param>
        /// <param name="inStr">in条件</param>
        /// <returns>完成体检统计</returns>
        public DataTable GetCheckStateArrange_time(string startDate, string endDate, string groupIDString, string inStr)
        {
            // This is the plain roster with no result join: one row per row of
            // V_FENDAVIO_REG_CLIENT_check_state that passes the filters. The date test uses
            // arrange_time with the same whole-day bounds as the methods above.
            string sqlSearch = string.Empty;
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                string dayStr = " and (arrange_time >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and arrange_time <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlSearch = sqlSearch + dayStr;
            }
            if (groupIDString != "")
            {
                // Only one source is queried here, so reg_id needs no view prefix.
                sqlSearch = sqlSearch + "and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            // Compared with the result-join queries, this list drops the s.* columns and adds
            // doctor_name, doctor_phone, baoxiao_type, check_time, print_state_name,
            // report_print_time and regin_groupName.
            string tsql = "select V_FENDAVIO_REG_CLIENT_check_state.reg_id," +
                            "ccode as 客户编号," +
                            "IDENTITY_CARD as 身份证号, " +
                            "reg_date as 登记日期," +
                            "fatherlst, " +
                            "barcode as 预约单号," +
                            "name as 姓名, " +
                            "sex_name as 性别, " +
                            "marriage_type_name as 婚否," +
                            "reg_age as 登记时年龄," +
                            "phone1 as 手机," +
                            "phone2 as 电话," +
                            "doctor_name as 保健医生姓名," +
                            "doctor_phone as 保健医生电话," +
                            "baoxiao_type as 报销类型," +
                            "group_id,dwID," +
                            "meal_name as 套餐," +
                            "price as 套餐原价," +
                            "book_meal_price as 套餐价格," +
                            "book_discont_price as 应收金额," +
                            "check_state_name as 当前状态," +
                            "arrange_time as 预约日期," +
                            "guide_back_state_name as 指引单状态," +
                            "check_state as 是否签到," +
                            "check_time 体检时间," +
                            "print_state_name 报告打印状态," +
                            "report_print_time 报告打印时间," +
                            "ywy 业务员," +
                            "regin_groupName as 子团体 " +
                            " from V_FENDAVIO_REG_CLIENT_check_state where 1=1";
            // This method has no type filter, so inStr follows the group filter directly and must
            // bring its own connector.
            tsql = tsql + sqlSearch + inStr;


            DataTable dt = query.GetTable(tsql);
            return addAllGroupName(dt);
        }


        public DataTable GetCheckStateArrange_time_ZYB(string startDate, string endDate, string groupIDString, string inStr)
        {
            // This is the ZYB form of the plain roster. It uses the same filters and columns,
            // reads from V_REG_CLIENT_CHECK_STATE_ZYB, and adds industrytypeName,
            // harmfulfactorsName and result at the end of the select list.
            string sqlSearch = string.Empty;
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                string dayStr = " and (arrange_time >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and arrange_time <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlSearch = sqlSearch + dayStr;
            }
            if (groupIDString != "")
            {
                sqlSearch = sqlSearch + "and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            string tsql = "select V_REG_CLIENT_CHECK_STATE_ZYB.reg_id," +
                            "ccode as 客户编号," +
                            "IDENTITY_CARD as 身份证号, " +
                            "reg_date as 登记日期," +
                            "fatherlst, " +
                            "barcode as 预约单号," +
                            "name as 姓名, " +
                            "sex_name as 性别, " +
                            "marriage_type_name as 婚否," +
                            "reg_age as 登记时年龄," +
                            "phone1 as 手机," +
                            "phone2 as 电话," +
                            "doctor_name as 保健医生姓名," +
                            "doctor_phone as 保健医生电话," +
                            "baoxiao_type as 报销类型," +
                            "group_id,dwID," +
                            "meal_name as 套餐," +
                            "price as 套餐原价," +
                            "book_meal_price as 套餐价格," +
                            "book_discont_price as 应收金额," +
                            "check_state_name as 当前状态," +
                            "arrange_time as 预约日期," +
                            "guide_back_state_name as 指引单状态," +
                            "check_state as 是否签到," +
                            "check_time 体检时间," +
                            "print_state_name 报告打印状态," +
                            "report_print_time 报告打印时间," +
                            "ywy 业务员," +
                            "regin_groupName as 子团体," +
                            "industrytypeName as 职业病类别," +
                            "harmfulfactorsName as 有害因素,"+
                            "result as 结论 " +
                            " from V_REG_CLIENT_CHECK_STATE_ZYB where 1=1";
            tsql = tsql + sqlSearch + inStr;


            DataTable dt = query.GetTable(tsql);
            return addAllGroupName(dt);
        }


        /// <summary>
        /// 增加按批次统计
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="inStr"></param>
        /// <param name="strPiciList"></param>
        /// <returns></returns>
        public DataTable GetCheckStateArrange_time_Pici(string startDate, string endDate, string groupIDString, string inStr,string strPiciList)
        {
            // This is the batch form of the plain roster. The inner join on tt_gr_batchl_reg keeps
            // only registrations in strPiciList, so a reg_id linked to several listed batches
            // yields several rows.
            string sqlSearch = string.Empty;
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                string dayStr = " and (arrange_time >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and arrange_time <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlSearch = sqlSearch + dayStr;
            }
            if (groupIDString != "")
            {
                // reg_id is qualified because tt_gr_batchl_reg also has a Reg_Id column, and an
                // unqualified name would be ambiguous.
                sqlSearch = sqlSearch + "and V_FENDAVIO_REG_CLIENT_check_state.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            // The verbatim string after the select list holds only whitespace, the FROM clause
            // with its join, and the batch test. strPiciList must be non-empty, because an empty
            // in() does not parse in Oracle.
            string tsql = "select V_FENDAVIO_REG_CLIENT_check_state.reg_id," +
                            "ccode as 客户编号," +
                            "IDENTITY_CARD as 身份证号, " +
                            "reg_date as 登记日期," +
                            "fatherlst, " +
                            "barcode as 预约单号," +
                            "name as 姓名, " +
                            "sex_name as 性别, " +
                            "marriage_type_name as 婚否," +
                            "reg_age as 登记时年龄," +
                            "phone1 as 手机," +
                            "phone2 as 电话," +
                            "doctor_name as 保健医生姓名," +
                            "doctor_phone as 保健医生电话," +
                            "baoxiao_type as 报销类型," +
                            "group_id,dwID," +
                            "meal_name as 套餐," +
                            "price as 套餐原价," +
                            "book_meal_price as 套餐价格," +
                            "book_discont_price as 应收金额," +
                            "check_state_name as 当前状态," +
                            "arrange_time as 预约日期," +
                            "guide_back_state_name as 指引单状态," +
                            "check_state as 是否签到," +
                              "check_time 体检时间," +
                            "print_state_name 报告打印状态," +
                            "report_print_time 报告打印时间," +
                            "ywy 业务员," +
                            "regin_groupName as 子团体 " +
                            @" 

                      
                            
                            from V_FENDAVIO_REG_CLIENT_check_state 
                           inner join tt_gr_batchl_reg  on  V_FENDAVIO_REG_CLIENT_check_state.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                           where 1=1 
                           and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") ";

            tsql = tsql + sqlSearch + inStr;


            DataTable dt = query.GetTable(tsql);
            return addAllGroupName(dt);
        }


        public DataTable GetCheckStateArrange_time_Pici_ZYB(string startDate, string endDate, string groupIDString, string inStr, string strPiciList)
        {
            // This combines the batch join with the ZYB view. Apart from the view name and the
            // three extra ZYB columns, it matches the five-argument
            // GetCheckStateArrange_time_Pici.
            string sqlSearch = string.Empty;
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                string dayStr = " and (arrange_time >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and arrange_time <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlSearch = sqlSearch + dayStr;
            }
            if (groupIDString != "")
            {
                sqlSearch = sqlSearch + "and V_REG_CLIENT_CHECK_STATE_ZYB.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            // The \r\n breaks only split the SQL text. The leading comma of the second piece
            // continues the select list after regin_groupName.
            string tsql = "select V_REG_CLIENT_CHECK_STATE_ZYB.reg_id," +
                            "ccode as 客户编号," +
                            "IDENTITY_CARD as 身份证号, " +
                            "reg_date as 登记日期," +
                            "fatherlst, " +
                            "barcode as 预约单号," +
                            "name as 姓名, " +
                            "sex_name as 性别, " +
                            "marriage_type_name as 婚否," +
                            "reg_age as 登记时年龄," +
                            "phone1 as 手机," +
                            "phone2 as 电话," +
                            "doctor_name as 保健医生姓名," +
                            "doctor_phone as 保健医生电话," +
                            "baoxiao_type as 报销类型," +
                            "group_id,dwID," +
                            "meal_name as 套餐," +
                            "price as 套餐原价," +
                            "book_meal_price as 套餐价格," +
                            "book_discont_price as 应收金额," +
                            "check_state_name as 当前状态," +
                            "arrange_time as 预约日期," +
                            "guide_back_state_name as 指引单状态," +
                            "check_state as 是否签到," +
                              "check_time 体检时间," +
                            "print_state_name 报告打印状态," +
                            "report_print_time 报告打印时间," +
                            "ywy 业务员," +
                            "regin_groupName as 子团体 \r\n" +
                            ",industrytypeName as 职业病类别,harmfulfactorsName as 有害因素,result as 结论 \r\n" +
                            @"                          
                           from V_REG_CLIENT_CHECK_STATE_ZYB 
                           inner join tt_gr_batchl_reg  on  V_REG_CLIENT_CHECK_STATE_ZYB.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                           where 1=1 
                           and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") ";

            tsql = tsql + sqlSearch + inStr;

            DataTable dt = query.GetTable(tsql);
            return addAllGroupName(dt);
        }

        /// <summary>
        /// 获取横向的体检者项目信息，用于看规模报表
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public DataTable GetHengCheckItemByRegId(int regID)
        {
            // Builds a three-row pivot for one registration. It has four fixed columns, then one
            // column per checked item, named by that item's item_id. The rows hold ksname
            // captions, then field and item names, then the person's values.
            DataTable firstDT = new DataTable();
            firstDT.Columns.Add("barcode", typeof(string));
            firstDT.Columns.Add("name", typeof(string));
            firstDT.Columns.Add("sexName", typeof(string));
            firstDT.Columns.Add("regAge", typeof(string));

            // dtBase must return a row for regID. Rows[0] is read below without a count check, so
            // an unknown reg_id throws IndexOutOfRangeException.
            DataTable dtBase = query.GetTable("select barcode,name,sex_name,reg_age from v_fendavio_reg_client_base where reg_id = " + regID);
            

            // Only items with is_checked = 1 are used, and they are sorted by ksplace. That sort
            // fixes the left-to-right order of the item columns.
            DataTable dtNum = query.GetTable("select item_id,item_name,check_rusult,ksname from v_tj_check_items where  reg_id = " + regID + " and is_checked = 1 order by ksplace");

            // Columns.Add rejects a repeated name, so each item_id may occur only once for this
            // reg_id. A repeat stops the build with a DuplicateNameException.
            for (int i = 0; i < dtNum.Rows.Count; i++)
            {
                firstDT.Columns.Add(dtNum.Rows[i]["item_id"].ToString(), typeof(string));
            }

            // All three rows are created after every item column exists, so each row has a slot
            // for each item.
            DataRow dr1 = firstDT.NewRow();
            DataRow dr = firstDT.NewRow();

            // Row one gives the four fixed columns one shared caption. The loop below puts each
            // item's ksname into the same row, so the first row acts as a grouped header.
            dr1["barcode"] = "基本信息";
            dr1["name"] = "基本信息";
            dr1["sexName"] = "基本信息";
            dr1["regAge"] = "基本信息";
            
            // Row two holds display labels for the fixed fields, and item_name for each item
            // column.
            dr["barcode"] = "体检号";
            dr["name"] = "姓名";
            dr["sexName"] = "性别";
            dr["regAge"] = "登记时年龄";

            
            DataRow dr3 = firstDT.NewRow();
            dr3["barcode"] = dtBase.Rows[0]["barcode"].ToString();
            dr3["name"] = dtBase.Rows[0]["name"].ToString();
            dr3["sexName"] = dtBase.Rows[0]["sex_name"].ToString();
            dr3["regAge"] = dtBase.Rows[0]["reg_age"].ToString();



            // One pass fills all three rows for each item column. For example, an item with
            // item_id 101 gets its ksname, item_name and check_rusult in rows one, two and three
            // of column "101".
            for (int j = 0; j < dtNum.Rows.Count; j++)
            {
                string itemId = dtNum.Rows[j]["item_id"].ToString();
                dr1[itemId] = dtNum.Rows[j]["ksname"].ToString();
                dr[itemId] = dtNum.Rows[j]["item_name"].ToString();
                dr3[itemId] = dtNum.Rows[j]["check_rusult"].ToString();
            }
            // Rows are added in caption, label, data order, so the person's values are always in
            // the third row.
            firstDT.Rows.Add(dr1);
            firstDT.Rows.Add(dr);
            firstDT.Rows.Add(dr3);

            return firstDT;
        }


        /// <summary>
        /// 获取这个单位下面的横向的体检者项目信息，用于看规模报表
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="isIncludeChildGroup"></param>
        /// <returns></returns>
        public DataTable GetHengCheckItemGroup(int groupID, string startDate, string endDate, bool isIncludeChildGroup)
        {
            // This is the group-wide pivot: one column per checked item found for the selected
            // people, two caption rows, then one data row per person.
            string sql2 = "";
            // With isIncludeChildGroup, the CONNECT BY walk starts at groupID and follows father
            // links downward, so groupID and every group beneath it count. Otherwise only groupID
            // itself counts. In both cases people are reached through tt_gr_batch and
            // tt_gr_batchl_reg.
            if (isIncludeChildGroup)
                sql2 = " and reg_id in (select distinct reg_id from tt_gr_batchl_reg  where gr_batch_id in (select gr_batch_id from tt_gr_batch where group_id in (select group_id  from tt_groups  connect by prior group_id = father start with group_id = " + groupID + ")))";
            else
                sql2 = " and reg_id in (select distinct reg_id from tt_gr_batchl_reg  where gr_batch_id in (select gr_batch_id from tt_gr_batch where group_id in (select group_id  from tt_groups  where group_id =  " + groupID + ")))";

            string sql3 = ""; 

            // The date filter here is on reg_date, not arrange_time, and it applies only when
            // startDate is non-empty.
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                sql3 = " and (reg_date >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
            }

            DataTable firstDT = new DataTable();
            firstDT.Columns.Add("barcode", typeof(string));
            firstDT.Columns.Add("name", typeof(string));
            firstDT.Columns.Add("sexName", typeof(string));
            firstDT.Columns.Add("regAge", typeof(string));
            firstDT.Columns.Add("identity_card", typeof(string));

            // sql2 and sql3 are shared by the people query and the item query, so the columns come
            // only from items recorded for the same people and period.
            DataTable dtBase = query.GetTable("select reg_id, barcode,name,sex_name,reg_age,identity_card from v_fendavio_reg_client_base_hx where 1=1" + sql2 + sql3); 
            // DISTINCT covers item_id, item_name, ksplace and ksname together. An item_id
            // therefore appears once only if the other three values agree across its rows; a
            // second row with the same item_id would make Columns.Add throw below.
            DataTable dtNum = query.GetTable("select distinct(item_id),item_name,ksplace,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + sql2 + sql3 + "and is_checked = 1 order by ksplace");

            DataRow dr1 = firstDT.NewRow();
            DataRow dr = firstDT.NewRow();

            dr1["barcode"] = "基本信息";
            dr1["name"] = "基本信息";
            dr1["sexName"] = "基本信息";
            dr1["regAge"] = "基本信息";
            dr1["identity_card"] = "基本信息";

            dr["barcode"] = "体检号";
            dr["name"] = "姓名";
            dr["sexName"] = "性别";
            dr["regAge"] = "登记时年龄";
            dr["identity_card"] = "身份证";
            // Each item column is created, and both caption rows filled, in one step, in ksplace
            // order.
            for (int i = 0; i < dtNum.Rows.Count; i++)
            {
                string dyid = dtNum.Rows[i]["item_id"].ToString();
                firstDT.Columns.Add(dyid, typeof(string));
                dr1[dyid] = dtNum.Rows[i]["ksname"].ToString();
                dr[dyid] = dtNum.Rows[i]["item_name"].ToString();
            }
            firstDT.Rows.Add(dr1);
            firstDT.Rows.Add(dr);

            // Results are read once and then looked up in memory. This query uses the group filter
            // sql2 but not the date filter sql3, so it can load results for people outside the
            // period; only reg_ids taken from dtBase are ever looked up.
            DataTable dtResult = query.GetTable("  select reg_id,item_id,check_rusult from tj_check_item where 1=1 and is_checked = 1 " + sql2);


            // The loop runs one DataTable.Select per person and item. For example, 300 people and
            // 40 items scan dtResult 12,000 times.
            for (int i = 0; i < dtBase.Rows.Count; i++)
            {
                DataRow dr3 = firstDT.NewRow();
                int regID = System.Convert.ToInt32(dtBase.Rows[i]["reg_id"]);
                dr3["barcode"] = dtBase.Rows[i]["barcode"].ToString();
                dr3["name"] = dtBase.Rows[i]["name"].ToString();
                dr3["sexName"] = dtBase.Rows[i]["sex_name"].ToString();
                dr3["regAge"] = dtBase.Rows[i]["reg_age"].ToString();
                dr3["identity_card"] = dtBase.Rows[i]["identity_card"].ToString();
                //获取每一条项目的值
                for (int j = 0; j < dtNum.Rows.Count; j++)
                {
                    //某个体检者的某个具体项目的结果
                    string tmpItemID = dtNum.Rows[j]["item_id"].ToString();
                    // tmpItemID is passed through Convert.ToInt32, so a non-numeric item_id throws
                    // here. When several results match, the first returned by Select is used; when
                    // none match, the cell stays DBNull.
                    string filerString = "reg_id=" + regID + "and item_id=" + System.Convert.ToInt32(tmpItemID);
                    DataRow[] arrLISTDR = dtResult.Select(filerString);

                    if (arrLISTDR.Length != 0)
                    {
                        dr3[tmpItemID] = arrLISTDR[0]["check_rusult"].ToString();
                    }
                }
                // Every person in dtBase gets a row, even when none of their item values matched.
                firstDT.Rows.Add(dr3);
            }
            return firstDT;
        }

        //获取这个单位下面的横向的体检者项目信息，用于看规模报表
        public DataTable GetHengMcResultGroup(int groupID, string startDate, string endDate, bool isIncludeChildGroup)
        {
            // Selects the group the same way as GetHengCheckItemGroup. The values come from
            // v_fendavio_zj_mc_detail, one column per ksnameid, under a single caption row.
            string sql2 = "";
            if (isIncludeChildGroup)
                sql2 = " and reg_id in (select distinct reg_id from tt_gr_batchl_reg  where gr_batch_id in (select gr_batch_id from tt_gr_batch where group_id in (select group_id  from tt_groups  connect by prior group_id = father start with group_id = " + groupID + ")))";
            else
                sql2 = " and reg_id in (select distinct reg_id from tt_gr_batchl_reg  where gr_batch_id in (select gr_batch_id from tt_gr_batch where group_id in (select group_id  from tt_groups  where group_id =  " + groupID + ")))";

            string sql3 = "";
            if (startDate != "")
            {
                // The period is not applied as a date range. Instead, whatever
                // NewStatBF().GetComPerson returns for the two dates is placed inside reg_id in
                // (...), so it must be valid text for that clause.
                sql3 = "and reg_id in (" + new NewStatBF().GetComPerson(startDate, endDate) + ")";
            }

            DataTable firstDT = new DataTable();
            firstDT.Columns.Add("barcode", typeof(string));
            firstDT.Columns.Add("name", typeof(string));
            firstDT.Columns.Add("sexName", typeof(string));
            firstDT.Columns.Add("regAge", typeof(string));
            firstDT.Columns.Add("identity_card", typeof(string));

            DataTable dtBase = query.GetTable("select reg_id, barcode,name,sex_name,reg_age,identity_card from v_fendavio_reg_client_base where 1=1" + sql2 + sql3);
            // Produces one column per distinct ksnameid and ksname pair. A ksnameid listed with
            // two different ksname values would be added twice, and Columns.Add would throw.
            DataTable dtNum = query.GetTable("select distinct ksnameid,ksname from v_fendavio_zj_mc_detail where 1=1" + sql2 + sql3);
            DataRow dr = firstDT.NewRow();

            dr["barcode"] = "体检号";
            dr["name"] = "姓名";
            dr["sexName"] = "性别";
            dr["regAge"] = "登记时年龄";
            dr["identity_card"] = "身份证";
            
            string tmpStr = "";
            for (int i = 0; i < dtNum.Rows.Count; i++)
            {
                // Column names are the ksnameid text. The cell loop converts ksnameid to int and
                // back to a string, and that must give the same text or the cell write misses the
                // column.
                tmpStr = dtNum.Rows[i]["ksnameid"].ToString();
                firstDT.Columns.Add(tmpStr, typeof(string));
                dr[tmpStr] = dtNum.Rows[i]["ksname"].ToString();
            }
            firstDT.Rows.Add(dr);//加头

            for (int i = 0; i < dtBase.Rows.Count; i++)
            {
                DataRow dr3 = firstDT.NewRow();
                int regID = System.Convert.ToInt32(dtBase.Rows[i]["reg_id"]);
                dr3["barcode"] = dtBase.Rows[i]["barcode"].ToString();
                dr3["name"] = dtBase.Rows[i]["name"].ToString();
                dr3["sexName"] = dtBase.Rows[i]["sex_name"].ToString();
                dr3["regAge"] = dtBase.Rows[i]["reg_age"].ToString();
                dr3["identity_card"] = dtBase.Rows[i]["identity_card"].ToString();
                //获取每一条的值
                for (int j = 0; j < dtNum.Rows.Count; j++)
                {
                    int tmpKSNameID = System.Convert.ToInt32(dtNum.Rows[j]["ksnameid"]);
                    // Each cell runs its own database query, so 200 people and 10 ksnameid values
                    // mean 2,000 round trips. The table that comes back is turned into text by
                    // tools.GetTabelToString and stored as is.
                    string checkResultSql = "select check_result from v_fendavio_zj_mc_detail where ksnameid = " + tmpKSNameID + "and reg_id = " + regID;

                    string tmpResult = tools.GetTabelToString(query.GetTable(checkResultSql));

                    dr3[tmpKSNameID.ToString()] = tmpResult;
                }
                firstDT.Rows.Add(dr3);
            }
            return firstDT;
        }


        /// <summary>
        /// 健康状况统计
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="ksAndIllTable"></param>
        /// <param name="type"></param>
        /// <param name="timeStr"></param>
        /// <returns></returns>
        public DataTable GetHealthState(string startDate, string endDate, string groupIDString, DataTable ksAndIllTable, string type, ref string timeStr)
        {
            // Counts people per department and condition pair, broken down by sex and age band,
            // and lists their names. A closing row then gives the number of distinct people
            // matching any pair. Elapsed time is measured from here and written to timeStr at the
            // end.
            DateTime beforDT = System.DateTime.Now;//获取基本的时间
            #region 只生成一次查询参数按年龄分类
            string sqlSearch = string.Empty;
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                // The date test here is on reg_date with whole-day bounds, and it is skipped when
                // startDate is empty.
                string dayStr = " and (reg_date >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlSearch = sqlSearch + dayStr;
            }
            if (groupIDString != "")
            {
                // Unlike the roster methods, group_id is tested directly on V_FENDAVIO_JKZKHZ
                // rather than through a reg_id subquery.
                sqlSearch = sqlSearch + "and group_id in (" + groupIDString + ")";
            }

            // The table starts with four fixed columns; the age-band columns are added during the
            // first pass of the main loop.
            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("科室名称", typeof(string));
            resultTable.Columns.Add("疾病名称", typeof(string));
            resultTable.Columns.Add("检出数", typeof(string));
            resultTable.Columns.Add("人员名单", typeof(string));

            //生成初次统计要用的年龄段数据
            DataTable ageGroupDT;
            //年龄段
            string fatherSql = "select down,up from kh_age_group_m";
            // Each kh_age_group_m row is a closed range from down to up. Both ends are inclusive
            // below, so an age on a boundary shared by two rows is counted in both bands.
            ageGroupDT = query.GetTable(fatherSql);
            //人员数
            string sql = "select count(distinct reg_id) from V_FENDAVIO_JKZKHZ where 1=1 " + sqlSearch;
            // sql counts distinct reg_id, so a person with several matching result rows counts
            // once per condition. It is the base for every per-condition and per-band count. The
            // name list comes from a separate select distinct name, so two people with the same
            // name appear in it once.
            string tmpSqlString = "";
            //人员名单
            string mdSql = "select distinct name from V_FENDAVIO_JKZKHZ where 1=1 " + sqlSearch;
            string tmpMdSqlString = "";
            //在体检系统中就查找实际存在的疾病人，而不是在经过系统代码
            int sumNum = query.GetInt("select count(distinct reg_id) from V_FENDAVIO_REGDATE_GROUPID where 1=1" + sqlSearch);
            // sumHapenSql collects one parenthesized ksnameid and check_result test per input row,
            // joined by or. This counts the people matching any of the pairs in a single query.
            string sumHapenSql=sql+" and (";

            //生成初次统计要用的年龄段数据结束
            QueryParameterCollection paraRealPerson = new QueryParameterCollection();//总人数--一定要包含之前的所有语句里面的参数
            #endregion
            // ksAndIllTable is read by position. Column 0 must convert to an int ksnameid, column
            // 1 is the department text shown, and column 2 is the condition text matched against
            // check_result.
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                if (i != 0)
                {
                    sumHapenSql += "or";
                }

                #region 生成参数
                DataRow dr = resultTable.NewRow();
               int itemid= System.Convert.ToInt32(ksAndIllTable.Rows[i][0]);
                dr["科室名称"] = ksAndIllTable.Rows[i][1].ToString();
                string illString = ksAndIllTable.Rows[i][2].ToString();
               dr["疾病名称"] = illString;

               QueryParameterCollection para = new QueryParameterCollection();
               QueryParameterCollection paraEqual = new QueryParameterCollection();
               QueryParameterCollection paraLike = new QueryParameterCollection();

                // Parameter names are unique per row (paraname0, paraname1, ...), so every one of
                // them can be bound together in the final or query. paraRealPerson receives each
                // row's value for that purpose.
                string paraName = "paraname" + i;
                paraEqual.Add(paraName, illString, DbType.String);
                // Both the exact value and the %...% wildcard value are prepared, and type decides
                // which one is used. Any type other than = selects LIKE, so condition text X
                // becomes %X%.
                paraLike.Add(paraName, "%" + illString + "%", DbType.String);
                //*******************统计总疾病人数部分******************//
                paraRealPerson.Add(paraName, type == "=" ? illString : "%" + illString + "%", DbType.String);
                tmpSqlString = "";
                #endregion

                if (type == "=")
                {
                    tmpSqlString = sql + " and ksnameid = " + itemid + " and check_result = : " + paraName;
                    tmpMdSqlString = mdSql + " and ksnameid = " + itemid + " and check_result = : " + paraName;

                    sumHapenSql = sumHapenSql + "( ksnameid = " + itemid + " and check_result = : " + paraName + ")";
                    para = paraEqual;
                }
                else
                {
                    tmpSqlString = sql + " and ksnameid = " + itemid + " and check_result like : " + paraName;
                    tmpMdSqlString = mdSql + " and ksnameid = " + itemid + " and check_result like : " + paraName;

                    sumHapenSql = sumHapenSql + "(  ksnameid = " + itemid + " and check_result  like : " + paraName + ")";

                    para = paraLike;
                }
                //科室单项疾病检出
                int newSign = query.GetInt(tmpSqlString,para);
                //科室人员名单
                string checkCaseMd = tools.GetTabelToString(query.GetTable(tmpMdSqlString, para));

                // Each condition runs one count query and one name-list query, plus two counts per
                // age band. With three bands, that is eight queries per condition.
                dr["检出数"] = newSign;
                //开始判断各科室分年龄段的统计
                for (int j = 0; j < ageGroupDT.Rows.Count; j++)
                {
                    int tmpDown = System.Convert.ToInt32(ageGroupDT.Rows[j]["down"]);
                    int tmpUp = System.Convert.ToInt32(ageGroupDT.Rows[j]["up"]);
                    string tmpStrWom = "女" + tmpDown.ToString() + "至" + tmpUp.ToString();
                    string tmpStrMan = "男" + tmpDown.ToString() + "至" + tmpUp.ToString();

                    // Band columns are added only while i is 0. With an empty ksAndIllTable the
                    // result has just the four fixed columns; otherwise every row fills each band
                    // column.
                    if (i == 0)
                    {
                        resultTable.Columns.Add(tmpStrWom, typeof(string));
                        resultTable.Columns.Add(tmpStrMan, typeof(string));
                    }
                    //补充检出参数，疾病检出数所属年龄段
                    string tmpSplit = " and (reg_age <= " + tmpUp + " and reg_age>= " + tmpDown + ")";
                    // The band and sex tests are appended to the condition's count query, so each
                    // cell counts a subset of that row's total, limited by reg_age and sex_name.
                    string checkCase = tmpSqlString + tmpSplit;
                    dr[tmpStrWom] = query.GetInt(checkCase + " and sex_name = '女'",para);
                    dr[tmpStrMan] = query.GetInt(checkCase + " and sex_name = '男'",para);

                }
                dr["人员名单"] = checkCaseMd;
                resultTable.Rows.Add(dr);
            }
            // The closing parenthesis is added even when there are no rows, but the statement runs
            // only when there is at least one row. With no rows, " and ()" would be left empty.
            sumHapenSql = sumHapenSql + ")";
            //查找分年龄阶段所有得病人数
            if (ksAndIllTable.Rows.Count > 0)
            {
                // The count is written into the 科室名称 column after a fixed caption, and the other
                // columns of this summary row stay empty. Because the count uses distinct reg_id,
                // a person matching two pairs counts once here but appears in both rows.
                string sumCheckCase = query.GetScalar(sumHapenSql,paraRealPerson);
                DataRow dr = resultTable.NewRow();
                dr["科室名称"] = "实际得病人数：" + sumCheckCase;
                resultTable.Rows.Add(dr);
            }

            DateTime beforDTtwo = System.DateTime.Now;//获取基本的时间
            TimeSpan ts = beforDTtwo - beforDT;
            // timeStr is overwritten with the TimeSpan text of the elapsed interval followed by a
            // fixed suffix.
            timeStr = ts.ToString() + "毫秒\n";
            return resultTable;
        }

        /// <summary>
        /// 健康状况统计
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="illTable"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable GetHealthState2(string startDate, string endDate, string groupIDString, DataTable illTable, string type)
        {
            // Follows the same steps as GetHealthState, with these differences: conditions are
            // matched against diagnose_result in v_fendavio_zj_mc_diagonse, and illTable supplies
            // only the condition text, in column 0. There is no department column and no timing.
            string sqlSearch = string.Empty;
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                string dayStr = " and (reg_date >= to_date('" + sDate + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + eDate + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlSearch = sqlSearch + dayStr;
            }
            if (groupIDString != "")
            {
                sqlSearch = sqlSearch + "and group_id in (" + groupIDString + ")";
            }

            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("疾病名称", typeof(string));
            resultTable.Columns.Add("检出数", typeof(string));
            resultTable.Columns.Add("人员名单", typeof(string));

            //生成初次统计要用的年龄段数据
            DataTable ageGroupDT;
            //年龄段
            string fatherSql = "select down,up from kh_age_group_m";
            ageGroupDT = query.GetTable(fatherSql);
            //人员数
            string sql = "select count(distinct reg_id )from v_fendavio_zj_mc_diagonse where 1=1" + sqlSearch;
            string tmpSql2 = "select distinct name from v_fendavio_zj_mc_diagonse where 1=1" + sqlSearch;
            string tmpSql3 = "";
            // Conditions are joined with or into one test on diagnose_result, without
            // per-condition parentheses because each is a single comparison. The final ) is added
            // only when illTable has rows.
            string sumHapenSql = sql + " and (";
            int sumNum = query.GetInt("select count(distinct reg_id) from v_fendavio_regdate_groupid where 1=1" + sqlSearch);//在体检系统中就查找实际存在的疾病人，而不是在经过系统代码
            string checkSql = "";
            QueryParameterCollection paraRealPerson = new QueryParameterCollection();

            //生成初次统计要用的年龄段数据结束

            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                if (i != 0)
                {
                    sumHapenSql = sumHapenSql + " or ";
                }

                DataRow dr = resultTable.NewRow();
                string illString = illTable.Rows[i][0].ToString();

                dr["疾病名称"] = illString;
                checkSql = "";
                // The row index keeps parameter names distinct across rows. para holds only this
                // row's value, while paraRealPerson collects all of them for the or query.
                string paraName = "paraname" + i;
                QueryParameterCollection para = new QueryParameterCollection();
                // A type of = gives an exact match on diagnose_result; any other value wraps the
                // text in % for LIKE.
                if (type == "=")
                {
                    para.Add(paraName, illString, DbType.String);
                    paraRealPerson.Add(paraName, illString, DbType.String);
                    checkSql = sql + "and  diagnose_result = :" + paraName;
                    tmpSql3 = tmpSql2 + "and  diagnose_result = :" + paraName;

                    sumHapenSql = sumHapenSql + "diagnose_result = :" + paraName;
                }
                else
                {
                    para.Add(paraName, "%" + illString + "%", DbType.String);
                    paraRealPerson.Add(paraName, "%" + illString + "%", DbType.String);
                    checkSql = sql + "and diagnose_result like :" + paraName;
                    tmpSql3 = tmpSql2 + "and diagnose_result like :" + paraName;

                    sumHapenSql = sumHapenSql + "diagnose_result like :" + paraName;
                }
                //科室人员名单
                int newSign = query.GetInt(checkSql, para);
                // newSign counts distinct reg_id, while the name list uses select distinct name,
                // so two people with the same name appear in the list once.
                string checkCaseMd = tools.GetTabelToString(query.GetTable(tmpSql3, para));

                dr["检出数"] = newSign;
                //开始判断各科室分年龄段的统计
                for (int j = 0; j < ageGroupDT.Rows.Count; j++)
                {
                    int tmpDown = System.Convert.ToInt32(ageGroupDT.Rows[j]["down"]);
                    int tmpUp = System.Convert.ToInt32(ageGroupDT.Rows[j]["up"]);
                    string tmpStrWom = "女" + tmpDown.ToString() + "至" + tmpUp.ToString();
                    string tmpStrMan = "男" + tmpDown.ToString() + "至" + tmpUp.ToString();

                    // As in GetHealthState, band columns exist only after the first condition, so
                    // an empty illTable gives just the three fixed columns.
                    if (i == 0)
                    {
                        resultTable.Columns.Add(tmpStrWom, typeof(string));
                        resultTable.Columns.Add(tmpStrMan, typeof(string));
                    }
                    //补充检出参数，疾病检出数所属年龄段
                    string tmpSplit = " and (reg_age <= " + tmpUp + " and reg_age>= " + tmpDown + ")";
                    // Each band count adds the inclusive reg_age range and a sex_name test to this
                    // condition's count query, and reuses para for the binding.
                    string checkCase = checkSql + tmpSplit;
                    dr[tmpStrWom] = query.GetInt(checkCase + "and sex_name = '女'", para);
                    dr[tmpStrMan] = query.GetInt(checkCase + "and sex_name = '男'", para);

                }
                dr["人员名单"] = checkCaseMd;
                resultTable.Rows.Add(dr);
            }
            //查找分年龄阶段所有得病人数
            if (illTable.Rows.Count > 0)
            {
                sumHapenSql = sumHapenSql + ")";//最后的)
                // The summary row counts distinct reg_id matching any condition, so a person with
                // two listed diagnoses counts once here but once in each of their rows.
                string sumCheckCase = query.GetScalar(sumHapenSql, paraRealPerson);
                DataRow dr = resultTable.NewRow();
                dr["疾病名称"] = "实际得病人数：" + sumCheckCase;
                resultTable.Rows.Add(dr);
            }
            return resultTable;
        }

     
    }
}
