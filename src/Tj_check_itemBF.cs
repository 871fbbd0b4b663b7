/*
 * Writes and reads health-check item records in an Oracle database, mostly by calling stored
 * procedures through the one data-access object held in oda. Insert, UpDate, UpDateCheckMark and
 * Dpd_tj_regist_check_state share one pattern. Each binds its values plus an output p_flag, runs a
 * procedure, then reads the flag. When the flag is anything but "0", each calls
 * c_error_get_string_and_ins_log with that code and the worker ID to fill the caller's errString.
 * Upd_Tj_Pesion_meal_state instead reads a registration's item rows through QueryBF and derives a
 * summary state for tj_person_meal from them. The remaining methods run plain select statements
 * and return the first table of the result.
 */
using System;
using System.Linq;
using CheckUpBE;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 业务逻辑类Tj_check_itemBF 的摘要说明。
    /// </summary>
    public class Tj_check_itemBF
    {
        /// <summary>
        /// Created once per instance in the constructor and used by every method here that does not
        /// go through QueryBF; the stored-procedure calls open it right before each execution and
        /// close it right after.
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;

        /// <summary>
        /// Each instance builds its own data-access object, so separate instances never share one.
        /// </summary>
        public Tj_check_itemBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }
        #region  成员方法
        /// <summary>
        /// 插入数据
        /// <param name="bean">Tj_check_itemBE实体类</param >
        /// <param name="errString">执行错误日志</param >
        /// <param name="workID">用户ID</param >
        /// </summary>
        public void Insert(CheckUpBE.Tj_check_itemBE bean, ref string errString, int workID)
        {
            // Success code: the procedures report "0" through p_flag when they succeed, and this
            // value also seeds the output parameter before the call.
            string err = "0";

            #region 插入体检项目记录表，调用体检系统的存储过程
            // Each bean property is bound to the like-named procedure parameter with the DbType
            // shown, so Up and Down go as decimals and Check_time as a string.
            Websharp.Data.QueryParameterCollection parms = new Websharp.Data.QueryParameterCollection();
            parms.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            parms.Add("p_item_type_id", bean.Item_type_id, DbType.Int32);
            parms.Add("p_origin_id", bean.Origin_id, DbType.Int32);
            parms.Add("p_item_id", bean.Item_id, DbType.Int32);
            parms.Add("p_create_by", bean.Create_by, DbType.Int32);
            parms.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            // Insert sends Check_rusult as it stands, without the Trim that UpDate applies.
            parms.Add("p_check_rusult", bean.Check_rusult, DbType.String);
            parms.Add("p_result_state", bean.Result_state, DbType.String);
            parms.Add("p_is_checked", bean.Is_checked, DbType.Int32);
            parms.Add("p_check_time", bean.Check_time, DbType.String);
            parms.Add("p_up", bean.Up, DbType.Decimal);
            parms.Add("p_down", bean.Down, DbType.Decimal);
            parms.Add("p_memo", bean.Memo, DbType.String);
            parms.Add("p_is_giveup", bean.Is_giveup, DbType.Int32);
            parms.Add("p_flag", err, DbType.String);
            // p_flag is switched to output and given a size of 100 so the string code the
            // procedure writes back has a buffer to land in.
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;

            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_check_item", parms);
            // Read after execution, because only then does the parameter hold the procedure's
            // code; ToString gives the string compared with "0" below.
            err = parms["p_flag"].Value.ToString();

            oda.Close();
            #endregion

            // Any code other than "0" counts as a failure; when the insert reports "0", errString
            // keeps whatever value the caller passed in.
            if (err != "0")
            {
                #region 获取出错返回的错误信息 和 调用 插入日志存储过程
                Websharp.Data.QueryParameterCollection parms1 = new Websharp.Data.QueryParameterCollection();
                parms1.Add("p_error_code", err, DbType.String);
                // The caller's errString goes in as the starting value of the output parameter,
                // which the procedure replaces with its message within the 300 size set below.
                parms1.Add("p_error_String", errString, DbType.String);
                parms1.Add("p_worker_id", workID, DbType.Int32);
                parms1["p_error_String"].Direction = ParameterDirection.Output;
                parms1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parms1);
                oda.Close();
                // The message reaches the caller only through this ref parameter, since the method
                // has no return value.
                errString = parms1["p_error_String"].Value.ToString();
                #endregion
            }

        }
        /// <summary>
        /// 更新数据
        /// <param name="bean">Tj_check_itemBE实体类</param >
        /// <param name="errString">执行错误日志</param >
        /// <param name="workID">用户ID</param >
        /// </summary>
        public void UpDate(CheckUpBE.Tj_check_itemBE bean, ref string errString, int workID)
        {
            string err = "0";
            #region 更新体检项目记录表，调用体检系统的存储过程
            Websharp.Data.QueryParameterCollection parms = new Websharp.Data.QueryParameterCollection();
            // Unlike Insert, the row is identified by Check_item_id. The modifier, error result,
            // after-check, report-after-check, payment and important-tip fields are sent, while
            // Check_time, Up and Down are not.
            parms.Add("p_check_item_id", bean.Check_item_id, DbType.Int32);
            parms.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            parms.Add("p_item_type_id", bean.Item_type_id, DbType.Int32);
            parms.Add("p_origin_id", bean.Origin_id, DbType.Int32);
            parms.Add("p_item_id", bean.Item_id, DbType.Int32);
            parms.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parms.Add("p_create_by", bean.Create_by, DbType.Int32);
            parms.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            // Check_rusult and Errresult are trimmed before sending, so both must be non-null or
            // Trim throws a NullReferenceException before the procedure ever runs.
            parms.Add("p_check_rusult", bean.Check_rusult.Trim(), DbType.String);
            parms.Add("p_result_state", bean.Result_state, DbType.String);
            parms.Add("p_is_checked", bean.Is_checked, DbType.Int32);
            parms.Add("p_errresult", bean.Errresult.Trim(), DbType.String);
            parms.Add("p_memo", bean.Memo, DbType.String);
            parms.Add("p_is_giveup", bean.Is_giveup, DbType.Int32);
            parms.Add("p_is_aftercheck", bean.Aftercheck, DbType.Int32);
            parms.Add("p_report_after_check", bean.Report_afrter_check, DbType.Int32);
            parms.Add("p_is_pay", bean.Is_pay, DbType.Int32);
            parms.Add("p_importanttip", bean.ImportantTip, DbType.Int32);
            parms.Add("p_importanttipvalue", bean.ImportantTipValue, DbType.String);
            parms.Add("p_flag", err, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_check_item_yl_2", parms);
            err = parms["p_flag"].Value.ToString();

            oda.Close();
            #endregion


            // Oracle's user_tables view lists tables owned by the connected schema, so this count
            // tells whether a WZ_HY_REG table exists there.
            string sql = "select count(*)  from user_tables where table_name='WZ_HY_REG'";
            string oracount = new QueryBF().GetScalar(sql);
            // The wz_hy_reg step runs only when that table exists, so schemas without it skip
            // straight to error handling.
            if (Convert.ToInt32(oracount) > 0)
            {
                // Only items marked checked (Is_checked == 1) with a non-blank result qualify;
                // because of the Trim, a result made only of spaces counts as blank.
                if (bean.Is_checked == 1 && bean.Check_rusult.Trim() != "")
                {
                    new QueryBF().GetTable("select t.wz_hy_reg_id,a.barcode from wz_hy_reg  t,tj_regist a where a.barcode=t.barcode and t.jglx=72 and   a.reg_id=" + bean.Reg_id);
                }
            }
           
            #region 获取出错返回的错误信息 和 调用 插入日志存储过程
            // The error lookup comes after the wz_hy_reg step, so that step runs even when the
            // update reported a failure code.
            if (err != "0")
            {
                Websharp.Data.QueryParameterCollection parms1 = new Websharp.Data.QueryParameterCollection();
                parms1.Add("p_error_code", err, DbType.String);
                parms1.Add("p_error_String", errString, DbType.String);
                parms1.Add("p_worker_id", workID, DbType.Int32);
                parms1["p_error_String"].Direction = ParameterDirection.Output;
                parms1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parms1);
                oda.Close();
                errString = parms1["p_error_String"].Value.ToString();
            }
            #endregion
        }
        /// <summary>
        /// 乙肝 两对半
        /// <param name="bean">Tj_check_itemBE实体类</param >
        /// <param name="errString">执行错误日志</param >
        /// <param name="workID">用户ID</param >
        /// </summary>
        public void UpDateCheckMark(CheckUpBE.Tj_check_itemBE bean, ref string errString, int workID)
        {
            string err = "0";
            #region 更新体检项目记录表，调用体检系统的存储过程
            Websharp.Data.QueryParameterCollection parms = new Websharp.Data.QueryParameterCollection();
            parms.Add("p_check_item_id", bean.Check_item_id, DbType.Int32);
            parms.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            parms.Add("p_item_type_id", bean.Item_type_id, DbType.Int32);
            parms.Add("p_origin_id", bean.Origin_id, DbType.Int32);
            parms.Add("p_item_id", bean.Item_id, DbType.Int32);
            parms.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parms.Add("p_create_by", bean.Create_by, DbType.Int32);
            parms.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            // Same trimming as UpDate, so Check_rusult and Errresult must be non-null here too.
            parms.Add("p_check_rusult", bean.Check_rusult.Trim(), DbType.String);
            parms.Add("p_result_state", bean.Result_state, DbType.String);
            parms.Add("p_is_checked", bean.Is_checked, DbType.Int32);
            parms.Add("p_errresult", bean.Errresult.Trim(), DbType.String);
            parms.Add("p_memo", bean.Memo, DbType.String);
            parms.Add("p_is_giveup", bean.Is_giveup, DbType.Int32);
            parms.Add("p_is_aftercheck", bean.Aftercheck, DbType.Int32);
            parms.Add("p_report_after_check", bean.Report_afrter_check, DbType.Int32);
            // The one parameter UpDate does not send; the call also goes to upd_tj_check_item_yl_m
            // rather than upd_tj_check_item_yl_2.
            parms.Add("p_mark_checked", bean.mark_checked, DbType.Int32);
            parms.Add("p_is_pay", bean.Is_pay, DbType.Int32);
            parms.Add("p_importanttip", bean.ImportantTip, DbType.Int32);
            parms.Add("p_importanttipvalue", bean.ImportantTipValue, DbType.String);
            parms.Add("p_flag", err, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_check_item_yl_m", parms);
            err = parms["p_flag"].Value.ToString();

            oda.Close();
            #endregion

            #region 获取出错返回的错误信息 和 调用 插入日志存储过程
            // Unlike UpDate, no wz_hy_reg check runs between the update and this error handling.
            if (err != "0")
            {
                Websharp.Data.QueryParameterCollection parms1 = new Websharp.Data.QueryParameterCollection();
                parms1.Add("p_error_code", err, DbType.String);
                parms1.Add("p_error_String", errString, DbType.String);
                parms1.Add("p_worker_id", workID, DbType.Int32);
                parms1["p_error_String"].Direction = ParameterDirection.Output;
                parms1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parms1);
                oda.Close();
                errString = parms1["p_error_String"].Value.ToString();
            }
            #endregion

            
        }
        /// <summary>
        /// 得到体检项目表全部数据
        /// </summary>
        public DataTable GetAll()
        {
            // Selects every row of tj_check_item with no filter. The column list matches
            // GetDateByID's, so both methods return tables of the same shape. Fields such as
            // errresult and is_aftercheck, which UpDate writes, are not among the columns.
            string sql = "select  check_item_id , " +
                                "reg_id , " +
                                "item_type_id , " +
                                "origin_id , " +
                                "item_id , " +
                                "create_by , " +
                                "modify_by , " +
                                "use_state_id , " +
                                "check_result_flag_id , " +
                                "check_rusult , " +
                                "result_state , " +
                                "is_checked , " +
                                "check_time , " +
                                "up , " +
                                "down , " +
                                "place , " +
                                "memo , " +
                                "create_time , " +
                                "modify_time , " +
                                "is_giveup , " +
                                "is_pay " +
                        "from tj_check_item";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // Tables[0] holds the result of the single select statement.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据主键得到体检项目表数据
        /// <param name="check_item_id">主键ID</param >
        /// </summary>
        public DataTable GetDateByID(int check_item_id)
        {
            // The int parameter is concatenated into the where clause as its decimal digits, e.g.
            // 15 gives "where check_item_id = 15".
            string sql = "select  check_item_id , " +
                                "reg_id , " +
                                "item_type_id , " +
                                "origin_id , " +
                                "item_id , " +
                                "create_by , " +
                                "modify_by , " +
                                "use_state_id , " +
                                "check_result_flag_id , " +
                                "check_rusult , " +
                                "result_state , " +
                                "is_checked , " +
                                "check_time , " +
                                "up , " +
                                "down , " +
                                "place , " +
                                "memo , " +
                                "create_time , " +
                                "modify_time , " +
                                "is_giveup , " +
                                "is_pay " +
                        "from tj_check_item where check_item_id = " + check_item_id + "";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 修改体检登记表的套餐状态
        /// <param name="p_check_state_id">套餐状态</param >
        /// <param name="p_reg_id">体检登记id</param >
        /// <param name="errString">执行错误日志</param >
        /// <param name="workID">用户ID</param >
        /// </summary>
        public void Dpd_tj_regist_check_state(int p_check_state_id, int p_reg_id, ref string errString, int workID)
        {
            string err = "0";

            #region 更新体检登记表状态，调用体检系统的存储过程
            Websharp.Data.QueryParameterCollection parms = new Websharp.Data.QueryParameterCollection();
            // workID is used twice: as the creator passed to upd_tj_regist_check_state and, on
            // failure, as the worker ID stored with the error log.
            parms.Add("p_create_by", workID, DbType.Int32);
            parms.Add("p_check_state_id", p_check_state_id, DbType.Int32);
            parms.Add("p_reg_id", p_reg_id, DbType.Int32);
            parms.Add("p_flag", err, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_regist_check_state", parms);
            err = parms["p_flag"].Value.ToString();

            oda.Close();
            #endregion

            #region 获取出错返回的错误信息 和 调用 插入日志存储过程
            // Same failure path as the other procedure calls: a non-"0" flag fetches the message
            // into errString and logs it under workID.
            if (err != "0")
            {
                Websharp.Data.QueryParameterCollection parms1 = new Websharp.Data.QueryParameterCollection();
                parms1.Add("p_error_code", err, DbType.String);
                parms1.Add("p_error_String", errString, DbType.String);
                parms1.Add("p_worker_id", workID, DbType.Int32);
                parms1["p_error_String"].Direction = ParameterDirection.Output;
                parms1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parms1);
                oda.Close();
                errString = parms1["p_error_String"].Value.ToString();
            }
            #endregion

            
        }

        /// <summary>
        /// 修改体检登记表的小结状态
        /// <param name="reg_id">登记ID</param >
        /// <param name="comid">用户ID</param >
        /// </summary>
        public void Upd_Tj_Pesion_meal_state(int reg_id,int comid)
        {
          // Loads IS_CHECKED, PLACE and is_giveup for every item of this registration whose PLACE
          // equals comid. The DataTable.Select filters below then classify these rows in memory
          // without querying again.
          DataTable DT= new QueryBF().GetTable("select   IS_CHECKED,  PLACE,is_giveup  from TJ_CHECK_ITEM where reg_id = " + reg_id + " and PLACE=" + comid);
          DataRow[] Dr = DT.Select(" IS_CHECKED=1");
          // No row with IS_CHECKED = 1, including the case of no rows at all, sets
          // tj_person_meal.is_checked to 0.
          if (Dr.Length == 0)//已录入数量  等于0 未小结
          {
              // Every branch updates the same rows (this reg_id with com_id = comid) and stamps
              // modify_time with Oracle's sysdate; only the is_checked value written differs.
              new QueryBF().execSql("update tj_person_meal set tj_person_meal.is_checked=0,tj_person_meal.modify_time=sysdate   where reg_id=" + reg_id + "    and  tj_person_meal.com_id=" + comid + "");
          }
          else
          {
              // Reached when at least one row is checked. Any row still at IS_CHECKED = 0 means
              // partial entry and sets state 2. Example: rows with IS_CHECKED 1, 1, 0 give Dr a
              // length of 2 and Dr1 a length of 1, so the state becomes 2.
              DataRow[] Dr1 = DT.Select(" IS_CHECKED=0");

              if (Dr1.Length != 0)//操作中 部分录入      等于0 时已全部录入
              {
                  new QueryBF().execSql("update tj_person_meal set tj_person_meal.is_checked=2,tj_person_meal.modify_time=sysdate   where reg_id=" + reg_id + "    and  tj_person_meal.com_id=" + comid + "");
              }
              else// 已经全部录入了，但是判断是不是作废项目
              {
                  // With no row left at IS_CHECKED = 0, the state depends on is_giveup: no row
                  // with is_giveup = 0 gives 3, one or more gives 1. Example: two checked rows
                  // with is_giveup 1 and 0 leave Dr2 with one row, so the state becomes 1.
                  DataRow[] Dr2 = DT.Select(" is_giveup=0");
                  if (Dr2.Length == 0)//已经全部作废了
                  {
                      new QueryBF().execSql("update tj_person_meal set tj_person_meal.is_checked=3,tj_person_meal.modify_time=sysdate   where reg_id=" + reg_id + "    and  tj_person_meal.com_id=" + comid + "");
                  }
                  else//已全部录入了
                  {
                      new QueryBF().execSql("update tj_person_meal set tj_person_meal.is_checked=1,tj_person_meal.modify_time=sysdate   where reg_id=" + reg_id + "    and  tj_person_meal.com_id=" + comid + "");
                  }
              }
          }
        }

        /// <summary>
        /// 公式列表
        /// </summary>
        public DataTable GetItemExpressionsList()
        {
            // The inner join keeps only items that have a row in Xm_item_expressions. Every result
            // row gets a constant RowIndex column of -1 alongside the item's name, expression and
            // precision.
            string sql = @"  select xm.item_id,xm.item_name, t.expressions,xm.precision_value,-1 as RowIndex from Xm_item_expressions t inner join xm_item xm on t.item_id = xm.item_id ";
            return oda.ExecuteDataset(sql).Tables[0];
        }
        #endregion
    }
}
