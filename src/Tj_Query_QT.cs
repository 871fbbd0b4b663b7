/*
 * Runs reporting and lookup queries for check-up registrations and check-ins, plus one cancel
 * action, mostly through the single OracleDataAccess held by the instance. Most methods follow the
 * same path: build Oracle SQL text, put bind values named after its :name placeholders into a
 * QueryParameterCollection, open oda, run ExecuteDataset, close oda, and return the first table or
 * a value read from its first row. Date-range queries take day strings and widen them in SQL to
 * whole days. Some methods splice caller-supplied condition text into the SQL, and some go through
 * QueryBF.GetTable instead of oda.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

using CheckUpBE;
using CommonAccess;
using System.Data.SqlTypes;
namespace CheckUpBF
{
    /// <summary>
    /// Each public method builds its own SQL and parameters and can be called in any order. The
    /// only state kept between calls is oda, and each method sets its open or closed state itself,
    /// except the few noted below that run without opening it.
    /// </summary>
    public class Tj_Query_QT
    {
        /// <summary>
        /// Data-access object shared by the queries below. Most methods open it before each
        /// ExecuteDataset and close it right after. The count methods open it only when IsClosed
        /// reports it closed.
        /// </summary>
        private OracleDataAccess oda; 


        /// <summary>
        /// Creates the data-access object once per instance, so every query on this instance uses
        /// the same object.
        /// </summary>
        public Tj_Query_QT()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 查询指定时间段内，指定状态的体检主记录
        /// </summary>
        public DataTable GetAllRegStateByTime(int check_state_id, string startDate, string endDate)
        {
            string sql = "";
            // State 2 and every other state select the same columns from the same view. The state
            // value itself is bound as :check_state_id on either path.
            if (check_state_id == 2)
            {
                // The window widens day strings to whole days: ' 00:00:00' is appended to
                // startDate and ' 23:59:59' to endDate before to_date. Passing the same yyyy-MM-dd
                // day for both bounds therefore returns every row timed on that day, from midnight
                // to the last second. Strings in any other shape make to_date fail on the server.
                sql = "select group_top_name 总团体,Group_NAME_all as 团体名称,trade_type_name as 行业类型,CCODE as 客户编号,check_in_no as 检查序号,BARCODE as 预约单号,identity_card as 身份证号,passport as 护照号,mobile as 手机,phone as 电话,state_time as 排检开始时间,end_time as 排检结束时间, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄, marriage_type_name as 婚姻, address as 地址,meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态,guide_back_state_name 指引单状态, CHECK_STATE_NAME as 当前状态, TIME as 时间 , CARD_CODE as 卡号,book_discont_price 应收金额,book_meal_price 套餐金额,clerk_name as 业务员,Worker_Name as 操作员,reg_id from V_TJ_REG_STATE_BYTIME_yl where CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
            }
            else
            {
                sql= "select group_top_name 总团体,Group_NAME_all as 团体名称,trade_type_name as 行业类型,CCODE as 客户编号,check_in_no as 检查序号,BARCODE as 预约单号,identity_card as 身份证号,passport as 护照号,mobile as 手机,phone as 电话,state_time as 排检开始时间,end_time as 排检结束时间, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄, marriage_type_name as 婚姻, address as 地址,meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态,guide_back_state_name 指引单状态, CHECK_STATE_NAME as 当前状态, TIME as 时间 , CARD_CODE as 卡号,book_discont_price 应收金额,book_meal_price 套餐金额,clerk_name as 业务员,Worker_Name as 操作员,reg_id from V_TJ_REG_STATE_BYTIME_yl where CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
            }
            
            // The names added here must match the :check_state_id, :startDate and :endDate
            // placeholders in the SQL, and the DbType given decides how each value is bound.
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("check_state_id", check_state_id, DbType.Int32);
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            // The empty DataSet is replaced by the ExecuteDataset result. Because three parameters
            // were just added, Count is above zero and the parameterised overload is the one that
            // runs.
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            // Only the first table of the result is returned, with the Chinese aliases as column
            // names.
            return ds.Tables[0];

        }
        /// <summary>
        /// 查询签到清单
        /// </summary>
        public DataTable GetCheckListByDate(string startDate, string endDate)
        {
            // Uses the same whole-day window as the state listing, but reads
            // V_TJ_REG_STATE_BYTIME_yl_2 and applies no state filter. It adds Memo as 体检备注 and has
            // no current-state column. The 1=1 head lets each condition start with 'and'.
            string sql = "select group_top_name 总团体,Group_NAME_all as 团体名称,trade_type_name as 行业类型,CCODE as 客户编号,check_in_no as 检查序号,BARCODE as 预约单号,identity_card as 身份证号,passport as 护照号,mobile as 手机,phone as 电话, Memo as 体检备注, state_time as 排检开始时间,end_time as 排检结束时间, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄, marriage_type_name as 婚姻, address as 地址,meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态,guide_back_state_name 指引单状态, TIME as 时间 , CARD_CODE as 卡号,book_discont_price 应收金额,book_meal_price 套餐金额,clerk_name as 业务员,Worker_Name as 操作员,reg_id from V_TJ_REG_STATE_BYTIME_yl_2 where 1=1 and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);
            // Runs without an explicit oda.Open or Close, so it works with whatever state the
            // data-access object is already in.
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询血报表中指定时间段内，指定状态的体检主记录
        /// </summary>
        public DataTable GetAllRegStateByTime_FrmLeyBlood(int check_state_id, string startDate, string endDate)
        {
            string sql = "";
            if (check_state_id == 2)
            {
                // Selects a narrower column set from v_tj_reg_state_bytime, without contact,
                // identity or staff columns. Results are ordered by TIME, so rows within the
                // window come oldest first.
                sql = "select NAME as 姓名,Group_NAME_all as 团体名称,CCODE as 客户编号,BARCODE as 预约单号,  SEX_NAME as 性别, REG_AGE as 年龄, marriage_type_name as 婚姻, meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态, CHECK_STATE_NAME as 当前状态, TIME as 时间 , CARD_CODE as 卡号,book_discont_price   应收金额,book_meal_price 套餐金额 from v_tj_reg_state_bytime where CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss') order by TIME";
            }
            else
            {
                sql="select NAME as 姓名,Group_NAME_all as 团体名称,CCODE as 客户编号, BARCODE as 预约单号,  SEX_NAME as 性别, REG_AGE as 年龄,marriage_type_name as 婚姻, meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态, CHECK_STATE_NAME as 当前状态, TIME as 时间 , CARD_CODE as 卡号,book_discont_price 应收金额,book_meal_price 套餐金额  from v_tj_reg_state_bytime where CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss') order by TIME";
            }

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("check_state_id", check_state_id, DbType.Int32);
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];

        }

        /// <summary>
        /// 查询指定时间段内，指定状态的体检主记录
        /// </summary>
        public DataTable GetAllCancelQD(int check_state_id, string startDate, string endDate)
        {
            string sql = "";
            if (check_state_id == 2)
            {
                // Selects the sign-in listing for one state and a whole-day window from
                // v_tj_reg_state_bytime, without the current-state column. There is no order by,
                // so row order is left to the database.
                sql = "select Group_NAME_all as 团体名称,CCODE as 客户编号,BARCODE as 预约单号, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄, marriage_type_name as 婚姻, meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态,  TIME as 时间 , CARD_CODE as 卡号,book_discont_price   应收金额,book_meal_price 套餐金额 from v_tj_reg_state_bytime where CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
            }
            else
            {
                sql="select Group_NAME_all as 团体名称,CCODE as 客户编号, BARCODE as 预约单号, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄,marriage_type_name as 婚姻, meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态,  TIME as 时间 , CARD_CODE as 卡号,book_discont_price 应收金额,book_meal_price 套餐金额  from v_tj_reg_state_bytime where CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
            }

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("check_state_id", check_state_id, DbType.Int32);
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];

        }

        /// <summary>
        /// Adds an exact barcode match to the query of the three-argument overload. An unknown
        /// barcode, or one with no row in that state and window, gives no rows.
        /// </summary>
        public DataTable GetAllCancelQD(int check_state_id, string startDate, string endDate, string barcode)
        {
            string sql = "";
            if (check_state_id == 2)
            {
                sql = "select Group_NAME_all as 团体名称,CCODE as 客户编号,BARCODE as 预约单号, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄, marriage_type_name as 婚姻, meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态,  TIME as 时间 , CARD_CODE as 卡号,book_discont_price   应收金额,book_meal_price 套餐金额 from v_tj_reg_state_bytime where barcode = :barcode and  CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
            }
            else
            {
                sql = "select Group_NAME_all as 团体名称,CCODE as 客户编号, BARCODE as 预约单号, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄,marriage_type_name as 婚姻, meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态,  TIME as 时间 , CARD_CODE as 卡号,book_discont_price 应收金额,book_meal_price 套餐金额  from v_tj_reg_state_bytime where barcode = :barcode and CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
            }

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("barcode", barcode, DbType.String);
            param.Add("check_state_id", check_state_id, DbType.Int32);
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];

        }
        /// <summary>
        /// 查询指定时间段内，签到的清单
        /// </summary>
        public DataTable GetAllQDLIST(string startDate, string endDate)
        {
            string sql = "";
            // Selects every column of v_tj_check_in, so the returned columns follow the view's
            // definition. The window is applied to 签到日期 and is widened to whole days as in the
            // other date queries.
            sql = "select * from v_tj_check_in where 签到日期 >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and 签到日期 <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";


            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];

        }

        /// <summary>
        /// Fetches check-in rows that match a condition built by the caller, then fills 体检次数 with
        /// the number of rows in this result that share each row's 客户编号.
        /// </summary>
        public DataTable GetMulitTjCountList(string sqlCondtion)
        {
            // sqlCondtion is inserted verbatim after 'where 1=1', so it must be empty or start
            // with ' and '. 体检次数 starts as the constant 0 in every row and is overwritten below.
            // Ordering by 客户编号 keeps each client's rows together.
            string sql = string.Format(" select 客户编号,姓名,pym,年龄,sex_id,性别,等级,身份证号,团体,Reg_Id,预约编号,0 as 体检次数, 签到日期 from v_tj_check_in2 where 1=1 {0}  order by 客户编号 ", sqlCondtion);

            // Opens only when the object is closed, so a connection left open by an earlier call
            // is reused. It is closed after the query on both paths.
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            DataTable dt = ds.Tables[0];
            // Groups the result rows by 客户编号 and counts them; for example, a client with three
            // rows in the result forms a group of 3, and each of those three rows gets 3. The
            // query is deferred, so it is evaluated again each time the inner foreach starts.
            // Writing 体检次数 does not change any key, so every evaluation yields the same groups.
            var counts =
                from t in dt.AsEnumerable()
                group t by t.Field<string>("客户编号") into g
                select new UserCheckCount<string, Int32>(g.Key, g.Count()); 
            for (int i = 0; i < dt.Rows.Count;i++ )
            {
                foreach (var c in counts)
                {
                    // The row value is trimmed but the group key is not, so a match needs 客户编号
                    // stored without surrounding spaces. A row with no match keeps 0. Group keys
                    // are distinct, so breaking at the first match loses nothing.
                    if (dt.Rows[i]["客户编号"].ToString().Trim() == c.userCode)
                    {
                        dt.Rows[i]["体检次数"] = c.CheckCount;
                        break;
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 能量表体检统计批次过滤，两层代码结构类似上面那个
        /// </summary>
        /// <param name="sqlCondtion"></param>
        /// <param name="strPiciList"></param>
        public DataTable GetMulitTjCountList_Pici(string sqlCondtion, string strPiciList)
        {
            // Follows GetMulitTjCountList, but inner-joins tt_gr_batchl_reg on Reg_Id and keeps
            // only batches listed in strPiciList. strPiciList goes inside in( ), so it must be a
            // non-empty comma-separated list; an empty list gives 'in()', which Oracle rejects.
            // sqlCondtion follows verbatim and must be empty or begin with ' and '. A Reg_Id
            // joined to several listed batches yields one row per batch.
            string sql = " select 客户编号,姓名,pym,年龄,sex_id,性别,等级,身份证号,团体,v_tj_check_in2.Reg_Id,预约编号,0 as 体检次数, 签到日期 from v_tj_check_in2 \r\n                            inner join tt_gr_batchl_reg on  v_tj_check_in2.Reg_Id = tt_gr_batchl_reg.Reg_Id\r\n                            where 1 = 1\r\n                            and tt_gr_batchl_reg.gr_batch_id in("+ strPiciList + ") " + sqlCondtion + " order by 客户编号 ";
            
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            DataTable dt = ds.Tables[0];
            // Counts rows per 客户编号 exactly as in GetMulitTjCountList. Rows multiplied by the batch
            // join are therefore counted too, so a check-in in two listed batches adds 2.
            var counts =
                from t in dt.AsEnumerable()
                group t by t.Field<string>("客户编号") into g
                select new UserCheckCount<string, Int32>(g.Key, g.Count());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                foreach (var c in counts)
                {
                    if (dt.Rows[i]["客户编号"].ToString().Trim() == c.userCode)
                    {
                        dt.Rows[i]["体检次数"] = c.CheckCount;
                        break;
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// 查询指定预约单号的指定时间段内，签到的清单
        /// </summary>
        public DataTable GetAllQDLISTByBarcode(string startDate, string endDate,string barcode)
        {
            string sql = "";
            // Uses the same whole-day check-in window as GetAllQDLIST, narrowed to the single 预约编号
            // bound from barcode.
            sql = "select * from v_tj_check_in where 预约编号 =: barcode and 签到日期 >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and 签到日期 <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
          
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("barcode", barcode, System.Data.DbType.String);
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];

        }


        public DataTable GetMulitCheckList(string strCondtion)
        {
            // strCondtion is appended verbatim after 'where 1=1', so it must be empty or begin
            // with ' and '. Ordering by reg_id and then 签到日期 lists each registration's history in
            // date order. Runs without opening or closing oda.
            string sql = " select * from  v_tj_check_in_histroy where 1=1 " + strCondtion + "   order by reg_id,签到日期";
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }


        /// <summary>
        ///  取消签到,删除tj_check表的记录
        /// </summary>
        public string CancelSign(string strBacode, int workId)
        {
            // Reports every outcome as a user-facing message instead of throwing: already
            // cancelled, cancelled, or failed together with the error text from the delete.
            string msg = string.Empty;
            // A barcode with no tj_check_in row is reported as already cancelled. When several
            // rows exist, only the first one returned is used.
            string sql = " select tj_check_in_id from tj_check_in t where barcode=:barcode ";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("barcode", strBacode, DbType.String);
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql, param).Tables[0];
            if(dt.Rows.Count ==0)
            {
                msg = "此预约单号已经取消过签到，无需再次取消！";
            }
            else
            {
                // Only the id is set on the entity before it is handed to Tj_check_inBF.Delete
                // along with the worker id. The delete reports failure through strErrMsg rather
                // than a return value.
                int tj_check_in_id = Convert.ToInt32(dt.Rows[0][0]);
                Tj_check_inBE be = new Tj_check_inBE();
                Tj_check_inBF bf = new Tj_check_inBF();

                be.Tj_check_in_id = tj_check_in_id;
                string strErrMsg = string.Empty;

                bf.Delete(be, ref strErrMsg, workId);
                // GuideBackBF.CancelQD runs only when the delete left strErrMsg empty. After a
                // failed delete that step is skipped and the delete's reason is returned in the
                // message.
                if(strErrMsg.Equals(""))
                {
                    new GuideBackBF().CancelQD(strBacode, workId);
                    msg = "取消成功";
                }else
                {
                    msg = "取消签到失败，原因：" + strErrMsg;
                }
          }
            
            return msg;
        }

        /// <summary>
        /// 根据登记号REG_ID，状态ID判定是否存在
        /// </summary>
        public Boolean Is_RegistByRegIDAndStateID(int reg_id ,int check_state_id)
        {
            string sql = "";
            // Only the row count is used: the result is true when the view has at least one row
            // for this reg_id in this state, and false otherwise.
            sql = "select Group_NAME_all as 团体名称,  BARCODE as 体检号, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄, AUDITING_STATE_NAME as 审核状态, CHECK_STATE_NAME as 当前状态, TIME as 时间 , CARD_CODE as 卡号,CCODE as 档案号 from v_tj_reg_state_bytime where CHECK_STATE_ID = :check_state_id and REG_ID= :reg_id";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("check_state_id", check_state_id, DbType.Int32);
            param.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// 根据预约单号BARCODE，状态ID判定是否存在
        /// </summary>
        public Boolean Is_RegistByBarcodeAndStateID(string barcode, int check_state_id)
        {

            string sql = "";
            // Runs the same existence test as Is_RegistByRegIDAndStateID, but keyed by BARCODE
            // instead of REG_ID.
            sql = "select Group_NAME as 团体名称,  BARCODE as 体检号, NAME as 姓名, SEX_NAME as 性别, REG_AGE as 年龄, AUDITING_STATE_NAME as 审核状态, CHECK_STATE_NAME as 当前状态, TIME as 时间 , CARD_CODE as 卡号,CCODE as 档案号 from v_tj_reg_state_bytime where CHECK_STATE_ID = :check_state_id and BARCODE= :barcode";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("check_state_id", check_state_id, DbType.Int32);
            param.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 查询tj_check_state表的所有数据
        /// </summary>
        public DataTable GetAllTjState()
        {
            // Returns only states flagged with both is_show=1 and is_defalt_show=1, ordered by
            // place. The id and name are aliased as 状态编号 and 状态名称.
            string sql = "select check_state_id as 状态编号,check_state_name as 状态名称 from tj_check_state t where is_show=1 and is_defalt_show =1 order by place";

            // Nothing is added to this collection, so the branch below always takes the
            // parameterless ExecuteDataset.
            QueryParameterCollection param = new QueryParameterCollection();

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 查询某种状态的数据
        /// </summary>
        public DataTable GetTJInfoByCheckState(int check_state_id, string startDate, string endDate)
        {
            // Reads v_tjregist_tj_reg_time for one state and a whole-day window. It returns client
            // and registration identifiers together with the operator's REAL_NAME.
            string sql = " select Group_NAME as 团体名称, CID 客户ID , CCODE 客户编码 , NAME 客户名称 ,SEX_NAME 性别 ,BARCODE 条码号, CARD_CODE 卡号,REG_ID 登记号 , REG_AGE 登记时年龄 , CHECK_STATE_ID 体检ID ,  CHECK_STATE_NAME 体检状态, TIME 时间  , REAL_NAME 操作人员 from v_tjregist_tj_reg_time where CHECK_STATE_ID = :check_state_id and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("check_state_id", check_state_id, DbType.Int32);
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 查询某种状态的数据
        /// </summary>
        public DataTable GetTJInfoByCheckState(int check_state_id, string barcode, string startDate, string endDate)
        {
            // Unlike the overload above, no time suffix is appended: each bound goes to to_date
            // exactly as passed, with the full date-time format, and between includes both ends.
            // Callers are therefore expected to pass complete date-time strings. Here TIME is
            // aliased 用餐时间, and the group name is not selected.
            string sql = "select  CID 客户ID , CCODE 客户编码 , NAME 客户名称 ,SEX_NAME 性别 ,BARCODE 条码号, CARD_CODE 卡号,REG_ID 登记号 , REG_AGE 登记时年龄 , CHECK_STATE_ID 体检ID ,  CHECK_STATE_NAME 体检状态, TIME 用餐时间  , REAL_NAME 操作人员 from v_tjregist_tj_reg_time where BARCODE = :barcode and CHECK_STATE_ID = :check_state_id and TIME between to_date(:startDate,'yyyy-MM-dd hh24:mi:ss') and to_date(:endDate,'yyyy-MM-dd hh24:mi:ss')";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("barcode", barcode, DbType.String);
            param.Add("check_state_id", check_state_id, DbType.Int32);
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];
        }


        /// <summary>
        /// 查询客户分类
        /// </summary>
        public DataTable GetAllClientClass()
        {
            // Returns an unfiltered list of client classes with their class types from
            // V_KH_CLASS_AND_CLASSTYPE. The parameter collection stays empty, so the parameterless
            // branch runs.
            string sql = "select client_class_id,class_name,client_class_type_id,client_class_type_name,client_class_type_id from V_KH_CLASS_AND_CLASSTYPE";

            QueryParameterCollection param = new QueryParameterCollection();


            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];

        }

        /// <summary>
        /// 根据体检安排日期，查询主单信息
        /// </summary>
        public DataTable GetAllRegArrangeByTime(string startDate, string endDate)
        {
            // Keeps a registration only when its whole arranged period lies inside the window.
            // STATE_TIME must fall on or after midnight of the start day, and END_TIME on or
            // before 23:59:59 of the end day. A period that starts inside the window but ends
            // after it is left out.
            string sql = "select  group_name as 所属团体, BARCODE as 体检号 , NAME as 姓名 , SEX_NAME as 性别 , REG_AGE as 年龄,AUDITING_STATE_NAME as 审核状态 , CHECK_STATE_NAME as 当前状态, CARD_CODE as 卡号 , STATE_TIME as 安排体检开始时间, END_TIME 安排体检结束时间,CCODE as 档案号,reg_id  from v_tj_reg_state_by_arrangetime where STATE_TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and END_TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];
        }
        /// <summary>
        /// 获取当前日期 　格式为:2011-11-03
        /// </summary>
        public string GetCurrentDate()
        {
            // Reads the date from the database server's sysdate, not the local clock. The text
            // comes from the single row of dual in yyyy-mm-dd form.
            string sql = "select to_char(sysdate,'yyyy-mm-dd') as currentDate from dual";
            QueryParameterCollection param = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0].Rows[0]["currentDate"].ToString();
        }
        /// <summary>
        /// 获取精确到分钟的当前日期
        /// </summary>
        public string GetCurrentDateDetail()
        {
            // Reads the same server clock, formatted to the second as yyyy-MM-dd hh24:mi:ss. In
            // Oracle format models MM is the month and mi the minute.
            string sql = "select to_char(sysdate,'yyyy-MM-dd hh24:mi:ss') as currentDate from dual";
            QueryParameterCollection param = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0].Rows[0]["currentDate"].ToString();
        }
        /// <summary>
        /// 判断是否付费
        /// </summary>
        public bool isPayAll(int reg_id)
        {
            // Returns true only when IS_PAY_ALL reads as the text "1"; any other value, including
            // null, gives false. If the view has no row for reg_id, Rows[0] throws instead of
            // returning false.
            string sql = "select  REG_ID , IS_PAY_ALL from v_tj_is_pay_all where REG_ID = :reg_id";

            
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            if (ds.Tables[0].Rows[0]["IS_PAY_ALL"].ToString().Equals("1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断某个科室下面是否有记录备注
        /// </summary>
        public bool isShowItemNoteMeaning(int itemid, int noteMeaningTypeID)
        {
            bool flag = false;
            string sql = "";
            // Counts the rows that link the item to the note-meaning type, with both ints
            // concatenated into the SQL text. The method returns true when the count is above
            // zero. It runs without opening or closing oda.
            sql = "select count(*) from V_TJ_Item_And_Note_Meaning where item_id=" + itemid + " and note_meaning_type_id =" + noteMeaningTypeID;
           DataSet ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
           if (StaticTool.ToInt(ds.Tables[0].Rows[0][0]) > 0)
           {
               flag = true;
           }
            return flag;
        }
        /// <summary>
        /// 根据科室名称得到科室编号
        /// </summary>
        public int GetItemIDByItemName(string itemName)
        {
            // Resolves the name through the database function Get_ItemID_By_ItemName, evaluated
            // once against dual, with itemName bound as a string.
            string sql = "select Get_ItemID_By_ItemName(:itemName) from dual";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("itemName", itemName, DbType.String);
            DataSet ds = new DataSet();
            try
            {
                oda.Open();                
                if (param.Count > 0)
                {
                    ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
                }
                else
                {
                    ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
                }
                oda.Close();

                // A blank result raises MyException. The catch below wraps that and any other
                // failure, such as a database error or a non-numeric value in Convert.ToInt32,
                // into a new MyException with the same message. Callers see one exception type and
                // no inner details.
                if (ds.Tables[0].Rows[0][0].ToString().Trim() == "")
                {
                    throw new MyException("获得科室编号失败！");
                }
                return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
            }
            catch (Exception)
            {
                throw new MyException("获得科室编号失败！");
            }

        }
        /// <summary>
        /// 查询出当前正在操作的个人团体编号
        /// </summary>
        public int Get_TT_GeRenID()
        {
            try
            {
                // Reads the id from the database function gettt_gr_gerenid. A blank, failing or
                // non-numeric result ends as a MyException with the same message.
                string sql = "select gettt_gr_gerenid() from dual";
                QueryParameterCollection param = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                if (param.Count > 0)
                {
                    ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
                }
                else
                {
                    ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
                }
                oda.Close();

                if (ds.Tables[0].Rows[0][0].ToString().Trim() == "")
                {
                    throw new MyException("获得个人团体编号失败！");
                }
                return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
            }
            catch (Exception)
            {
                throw new MyException("获得个人团体编号失败！");
            }
        }
        /// <summary>
        /// 查询出当前正在操作的个人团体名称
        /// </summary>
        public string GetTT_GR_GeRenName()
        {
            try
            {
                // Follows the same pattern but returns the name text. Only a blank value or an
                // exception raises MyException, and the value is returned untrimmed.
                string sql = "select GetTT_GR_GeRenName() from dual";
                QueryParameterCollection param = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                if (param.Count > 0)
                {
                    ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
                }
                else
                {
                    ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
                }
                oda.Close();

                if (ds.Tables[0].Rows[0][0].ToString().Trim() == "")
                {
                    throw new MyException("获得个人团体名称失败！");
                }
                return ds.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception)
            {
                throw new MyException("获得个人团体名称失败！");
            }
        }


        public DataTable GetGroupItemCount(int group_id,int gr_batch_id)
        {
            // distinct collapses repeated rows of the view into one row per combination of charge
            // item, pay type, group and batch for the given group and batch.
            string sql = "select distinct com_name,PAY_TYPE_NAME,GROUP_ID , GROUP_NAME , PAY_TYPE_ID , GR_BATCH_ID , GRBATCH from v_tj_gr_reg_item_count where group_id =:group_id and gr_batch_id= :gr_batch_id";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("group_id", group_id, DbType.Int32);
            param.Add("gr_batch_id", gr_batch_id, DbType.Int32); 

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        public DataTable GetGroupItemDetailCount(int group_id, int gr_batch_id)
        {
            // Returns the charge lines of each person in the group, with name, client code,
            // barcode, pay type, item, price and payment time, for the batch number bound from
            // gr_batch_id.
            string sql = " select name as 姓名,ccode as 档案号,barcode as 体检号,pay_type_name as 缴费类型,com_name as 收费项目名称,pay_price as 收费项目价格,pay_time as 收费日期 from v_tj_gr_reg_item_count where group_id =:group_id and grbatch= :gr_batch_id";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("group_id", group_id, DbType.Int32);
            param.Add("gr_batch_id", gr_batch_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 按批次统计收费项目独自处理[日] 20160308
        /// </summary>
        public DataTable GetGroupItemDetailCount(int group_id, int gr_batch_id, string strBarCode)
        {
            // Returns the same detail lines narrowed to a single barcode; an unknown barcode gives
            // an empty table.
            string sql = " select name as 姓名,ccode as 档案号,barcode as 体检号,pay_type_name as 缴费类型,com_name as 收费项目名称,pay_price as 收费项目价格,pay_time as 收费日期 from v_tj_gr_reg_item_count where group_id =:group_id and grbatch= :gr_batch_id and barcode=:barcode ";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("group_id", group_id, DbType.Int32);
            param.Add("gr_batch_id", gr_batch_id, DbType.Int32);
            param.Add("barcode", strBarCode, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        public DataTable GetGroupItemCount(int reg_id)
        {
            // Returns the same distinct summary keyed by one registration instead of by group and
            // batch.
            string sql = "select distinct com_name,PAY_TYPE_NAME,GROUP_ID , GROUP_NAME , PAY_TYPE_ID , GR_BATCH_ID , GRBATCH from v_tj_gr_reg_item_count where REG_ID = :reg_id";
            
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        public DataTable GetGroupPersonCount(int group_id, int gr_batch_id)
        {
            // Lists the reg_id values of one batch through QueryBF.GetTable, with gr_batch_id
            // concatenated into the SQL text as a number.
            string sql = "select  reg_id from tt_gr_batchl_reg where  GR_BATCH_ID =" + gr_batch_id;
            
            return new QueryBF().GetTable(sql);
        }

        /// <summary>
        /// 通过ID查询档案号
        /// </summary>
        public string GetCCodeByRegID(int reg_id)
        {
            // Joins kh_client to tj_regist on cid to find the client code of the registration. If
            // no registration matches, Rows[0] throws.
            string sql = "select ccode from kh_client a,tj_regist b where a.cid=b.cid and b.REG_ID = :reg_id";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("reg_id", reg_id, DbType.Int32);
            
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0].Rows[0][0].ToString();
        }
        /// <summary>
        /// 通过证件号查询档案号(证件号唯一)
        /// </summary>
        public DataTable GetCCodeBySfzh(string card_id)
        {
            // Returns cid and ccode for each client whose kh_client_info identity_card equals
            // card_id. The table can be empty, and it holds several rows if identity cards repeat.
            string sql = "select a.cid ,ccode  from kh_client a, kh_client_info b where a.cid = b.cid and  b.identity_card = :card_id ";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("card_id", card_id, DbType.String);
            
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 通过reg_id查询预约编号
        /// </summary>
        public DataTable GetBarcodeByRegID(int reg_id)
        {
            // The second column is an unaliased to_char of modify_time in yyyy-mm-dd form, so
            // callers read it by position. An unknown reg_id gives an empty table.
            string sql = "select barcode,to_char(modify_time,'yyyy-mm-dd') from tj_regist where REG_ID = :reg_id";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("reg_id", reg_id, DbType.Int32);
            
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }


        /// <summary>
        /// 查询随检房报表中指定时间段内，指定状态的体检主记录
        /// </summary>
        public DataTable GetAllRegStateByTime_FrmLeyPee(string ids, string startDate, string endDate)
        {
            string sql = "";
            // ids is spliced verbatim after 'where 1=1', so it must be empty or begin with ' and
            // '. Only the two dates are bound, and rows are ordered by TIME.
            sql = "select NAME as 姓名,Group_NAME_all as 团体名称,CCODE as 客户编号, BARCODE as 预约单号,  SEX_NAME as 性别, REG_AGE as 年龄,marriage_type_name as 婚姻, meal_name as 套餐名称,AUDITING_STATE_NAME as 签到状态, CHECK_STATE_NAME as 当前状态, TIME as 时间 , CARD_CODE as 卡号,book_discont_price 应收金额,book_meal_price 套餐金额  from v_tj_reg_state_bytime where 1=1 " + ids + " and TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss') order by TIME";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("startDate", startDate, DbType.String);
            param.Add("endDate", endDate, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            // Always calls the parameterised overload, because both dates are always added above.
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 查询Tj_M_Arrange数据信息
        /// </summary>
        public DataTable GetTj_M_Arrange()
        {
            // Returns every row of v_tj_m_arrange ordered by m_arrange_id, fetched through
            // QueryBF.GetTable rather than oda.
            string sql = "select * from v_tj_m_arrange t order by m_arrange_id";
            return new QueryBF().GetTable(sql);
        }

        /// <summary>
        /// 查询Tj_M_Arrange一条数据信息
        /// </summary>
        public DataTable GetTj_M_ArrangeByID(int id)
        {
            // id is an int and is concatenated directly into the SQL text.
            string sql = "select * from v_tj_m_arrange t where t.m_arrange_id = " + id;
            return new QueryBF().GetTable(sql);
        }

        /// <summary>
        /// 根据详细项名称查询病种名称
        /// </summary>
        /// <param name="ksxj">科室详细项名称</param>
        public string GetIllNameByKsxj(string ksxj)
        {
            string returnValue = "";
            // Returns the first ills_name found for the detail name, or an empty string when there
            // is none. The query has no order by, so with several matches the name returned
            // depends on the database's row order.
            string sql = "select ills_name from v_jzy_ills_detail_mod where  detial_name =:ksxj";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("ksxj", ksxj, DbType.String);
            
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();
            if(ds.Tables[0].Rows.Count>0)
            {
                returnValue = ds.Tables[0].Rows[0][0].ToString();
            }
            return returnValue;
        }
        /// <summary>
        /// 根据Meal_id查询套餐信息
        /// </summary>
        /// <param name="meal_id">Meal_id</param>
        public DataTable GetMealInfo(int meal_id)
        {
            // meal_id is concatenated into the SQL, and every tc_meal column is returned as
            // stored.
            string sql = "select * from tc_meal where meal_id = " + meal_id;
            DataTable dt = new CheckUpBF.QueryBF().GetTable(sql); 
            return dt;
        }

    }
}
