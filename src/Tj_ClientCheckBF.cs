/*
 * Serves the check-up result-entry screens with Oracle reads and a few writes: registrations
 * looked up by barcode, the departments and items a station may check, item results with flag
 * columns, department summaries, template and conclusion lists, client history, QR-code text and
 * daily counts. Most methods follow one pattern: build the SQL text, bind values into a
 * QueryParameterCollection, open the shared oda, call ExecuteDataset, close it, and return the
 * first table. Several methods work in pairs, trying a station-specific list first when a system
 * parameter asks for it and falling back to the department-wide list when that comes back empty.
 * Some methods reshape results in memory: they add bool flag columns, rank a value against
 * reference ranges, merge one table per past visit, join rows into delimited strings for a QR
 * payload, or rewrite summary detail rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Websharp.Data;
using System.Windows.Forms;
using System.Linq;

namespace CheckUpBF
{
    /// <summary>
    /// 体检客户登记的业务层
    /// </summary>
    public class Tj_ClientCheckBF
    {
        /// <summary>
        /// The one data-access object that every method in the class goes through. Most methods
        /// call Open right before their query and Close right after, so all calls on one instance
        /// share this object and run against it one after another.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// 体检客户登记的业务层实例化
        /// </summary>
        public Tj_ClientCheckBF()
        {
            // Each instance builds its own data-access object here, and nothing else assigns the
            // field, so the connection settings come entirely from OracleDataAccess's
            // parameterless constructor.
            this.oda = new OracleDataAccess();
        }

        #region  主检审核

        /// <summary>
        /// 主检审核状态
        /// </summary>
        /// <param name="reg_id">体检登记ID</param>
        /// <returns></returns>
        public string GetReg_Auditing(int reg_id)
        {
            // Two columns are selected, but only the first one, AUDITING_STATE_ID, is returned
            // below; CARD_CODE is fetched and then dropped.
            string sqlstr = "select  AUDITING_STATE_ID , CARD_CODE from tj_regist where REG_ID = :reg_id";

            // reg_id is bound to :reg_id as an Int32 instead of being written into the text, so
            // the statement text stays the same for every id.
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            // The collection was just given one entry, so Count is 1 and the parameterized
            // overload runs here; the else arm is the form used across the class for queries that
            // have no bind variables.
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            // Reads the first cell of the first row. An unknown reg_id returns no rows, and
            // Rows[0] then throws IndexOutOfRangeException. A NULL state comes back as an empty
            // string because DBNull.ToString() is empty.
            return ds.Tables[0].Rows[0][0].ToString();
        }
        /// <summary>
        /// 体检主检审核状态获取
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public string GetZJState(int reg_id)
        {
            // MC_STATE_NAME is read from the main-check view. A registration with several rows
            // there yields only the first row's name.
            string sqlstr = "select  MC_STATE_NAME from zyl_v_zj_main_check where REG_ID = :reg_id";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            // No row means there is no main-check record for this registration, so the literal
            // "未主检" is returned instead of throwing, and callers always get a displayable state
            // name.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
            else
            {
                return "未主检";
            }
        }
        #endregion

        #region 绑定科室
        /// <summary>
        /// 科室个性化，根据登记号，工作站ＩＤ，获取科室查信息
        /// </summary>
        /// <param name="workid">工作站</param>
        /// <param name="regid">登记号</param>
        /// <returns></returns>
        public DataTable GetDocCanCheckKsTableByReg_idAndWorkid(int workid, int regid)
        {
            string sqlstr = "";
            // regid and workid are ints concatenated into the text. The query lists each
            // department once (distinct ksnameid) that belongs to the registration and is assigned
            // to the station through xm_worker_item, keeps only node meaning type 1, asks
            // GetKsCheckState_GZL for that department's state, and orders the rows by
            // kswindow_place.
            sqlstr = " select distinct (ksnameid) ,ksname,GetKsCheckState_GZL(" + regid + ",ksnameid) state,kswindow_place from v_kh_check_ksnames"
                          + " INNER JOIN xm_worker_item on ksnameid=xm_worker_item.item_id " +
                         " INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id" +
                             " where reg_id= " + regid + " and worker_id= " + workid + " and "
                            + "  xm_item_node_type.note_meaning_type_id=1  order by kswindow_place";

            // The collection is left empty because both values are already in the text; Count is
            // 0, so the else arm calls the overload without parameters.
            QueryParameterCollection coll = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            // Returns the first table of the set. With no matching department this is an empty
            // table that still carries the four selected columns.
            return ds.Tables[0];
        }
        /// <summary>
        /// 科室个性化，根据工作站ID获取科室
        /// </summary>
        /// <param name="workid">工作站ＩＤ</param>
        /// <returns></returns>
        public DataTable GetDocCanCheckKsTableWorkid(int workid)
        {
            string sqlstr = "";
            // Lists the items assigned to station :workid, joined to xm_item for the name and to
            // xm_item_node_type limited to meaning type 1. distinct on item_id removes the
            // duplicates the joins can produce.
            sqlstr = @"select distinct (xm_worker_item.item_id) ,item_name
from xm_worker_item,xm_item_node_type ,xm_item
where  xm_item.item_id=xm_worker_item.item_id and worker_id=:workid and xm_worker_item.item_id=xm_item_node_type.item_id and  xm_item_node_type.note_meaning_type_id=1 
 ";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("workid", workid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
        #endregion
      
        #region 根据工作站GZLIDAndksid
        /// <summary>
        /// 科室个性化，根据工作站GZLIDAndksid查具体信息
        /// </summary>
        /// <param name="wkid"></param>
        /// <param name="ksid"></param>
        /// <returns></returns>
        public DataTable GetDocCheckUserList(int wkid, int ksid,string sqlstr)
        {
            string sql = "";
            // The caller's sqlstr is pasted between the checked filter and the ORDER BY, so it
            // must be empty or a complete condition that starts with a conjunction such as " and
            // ...". A row qualifies when the item was modified by station wkid, belongs to
            // department ksid, and is checked or has mark_checked set, with NULL counting as 0.
            // The check-in number comes from a correlated subquery limited to rownum 1, and rows
            // are sorted by the 保存时间 alias computed by GetCheckDate.
            sql = @"select distinct  GetKsCheckState_GZL(v_fendavio_tj_check_items.reg_id,v_fendavio_tj_check_items.ksnameid) 检查状态, ccode 客户编号, v_client_base_info.NAME 姓名,sex_name 性别,(select check_in_no from tj_check_in where tj_check_in.reg_id = v_fendavio_tj_check_items.reg_id and rownum = 1) 体检号,barcode 预约单号 ,get_group_all_name_by_id(v_client_base_info.group_id ) 单位,getsummarysbyreg_idandksnameid( v_fendavio_tj_check_items.reg_id,v_fendavio_tj_check_items.ksnameid)  科室小结,GetCheckDate(v_fendavio_tj_check_items.reg_id,v_fendavio_tj_check_items.ksnameid ) 保存时间 from v_fendavio_tj_check_items,v_client_base_info  where  v_fendavio_tj_check_items.cid=v_client_base_info.cid " +
                                  " and  v_fendavio_tj_check_items.modify_by=" + wkid + " and v_fendavio_tj_check_items.ksnameid=" + ksid + " " +
                                  " and  (v_fendavio_tj_check_items.is_checked=1 or nvl(v_fendavio_tj_check_items.mark_checked,0)=1 ) " +
                                  "  " + sqlstr + " order by 保存时间";
           
            // Both ids are already in the text, so the collection stays empty and the overload
            // without parameters runs.
            QueryParameterCollection coll = new QueryParameterCollection();

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sql);

            oda.Close();
            return ds.Tables[0];
        }
        #endregion

        /// <summary>
        /// 根据条形码获取体检登记信息
        /// </summary>
        /// <param name="barcode">条形码</param>
        /// <returns></returns>
        public DataTable GetTj_registByBarCode(string barcode)
        {
            // Mixes the view's Chinese-named display columns with raw ids such as reg_id, cid,
            // check_state_id and group_id. TiJLR_IsPayCanCheck(string) reads reg_id back out of
            // this table.
            string sqlstr = "select  姓名 , 性别 , 年龄 , 会员等级 ," +
                            "单位, barcode , reg_id,cid,check_state_id,iscancheck,guide_b_state_id,group_id ,trade_type_id " +
                            "from v_tj_client_regist where barcode = :barcode";
            QueryParameterCollection coll = new QueryParameterCollection();
            // The barcode is bound as a string with no trimming or case change, so it must match
            // the stored barcode exactly.
            coll.Add("barcode", barcode, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Lists a client's registrations that are in check_state_id 4, oldest first by time, with
        /// Chinese display headers; cid is bound to :cid.
        /// </summary>
        public DataTable GetTJ_Regist_CheckLst(int cid)
        {
            string sqlstr = "select cid  体检编号,  barcode 条形码, check_times 检查次数, time 检查时间 , check_state_name 检查状态,  reg_age 当时年龄   from v_tj_regist_checklst where cid = :cid and  check_state_id=4 ORDER BY time";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据查看状态和工作ID获取每日检查列表
        /// </summary>
        /// <param name="workid"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetTj_DayCheckLst(int workid, int ksnameid)
        {
            // The same workid is bound twice, under :create_by and :modify_by, so a row matches
            // when this station either created it or last modified it. The parentheses make the
            // department filter apply in both cases.
            string sqlstr = "select   ccode 挡案号 ,  barcode 体检号 ,NAME 姓名,sex_name 性别,  reg_age 登记时年龄,identity_card 身份证号,marriage_type_name 婚否,group_name 团体名称,class_name 等级 from v_tj_daychecklst where (create_by = :create_by or modify_by = :modify_by) and ksnameid=:ksnameid ";

            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("create_by", workid, DbType.Int32);
            coll.Add("modify_by", workid, DbType.Int32);
            coll.Add("ksnameid", ksnameid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            return ds.Tables[0];
        }
        
        /// <summary>
        /// 根据科室ID获取预约数
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <returns></returns>
        private int GetBookingNumber(int ksnameid)
        {
            // Counts today's rows for the department. to_char turns both time and sysdate into day
            // strings, so the comparison ignores the time of day. Only rows with check_state_id 22
            // and summarynum 0 are counted.
            string sqlstr = "select count(*) from v_kh_check_ksnames where to_char(time,'yyyy-mm-dd')= to_char(sysdate,'yyyy-mm-dd') and  check_state_id=22 and ksnameid=:ksnameid and summarynum= 0";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            // count(*) always yields exactly one row, so Rows[0][0] always exists. Its value goes
            // through ToString before Convert.ToInt32.
            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 根据体检登记ID 获取检查项目
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable  GetKhCheckItem(int reg_id)
        {
            // Returns every item of the registration across all departments, ordered by
            // window_place, with Chinese headers for direct display.
            string sqlstr = "select ksname 科室名称, item_name 项目名称, check_rusult 检查结果,check_result_flag_name 是否异常, result_state 结果状态,is_checked 检查状态,comid 组合编号 from v_kh_check_items where reg_id = :reg_id order by window_place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据体检登记ID，科室ID 获取整个科室检查项目
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="ksnameid"></param>
        /// <param name="isShowAddItem">页面上选择了加项才显示</param>
        /// <returns></returns>
        public DataTable GetKhKsCheckItem(int reg_id, int ksnameid,bool isShowAddItem)
        {
            //获取是否加载加项组合中加的项目，有的话不显示
            //对是否收费的显示：如果全部不显示收费，如果加项中有未收费的则显示收费未收费项目
            string sqlstr ="" ;
            #region sql语句

            // Read once per call from the system parameters. Together with isShowAddItem it picks
            // one of four statements. isShowAddItem keeps only paid type-2 items (is_pay=1), while
            // without it every type-2 item is kept. isContainAdd adds a NOT IN filter that hides
            // the items listed for this registration in v_AddComNoCheckedItemList. Type-1 items
            // are kept in all four statements.
            bool isContainAdd=new Query_sys_para_lstBF().ShenH_IsMustAddCom();
            if(isShowAddItem)
            {
                if(isContainAdd)
                {
                    // right_key_type_id and window_type_id have no comma between them, so Oracle
                    // returns right_key_type_id under the alias window_type_id. worker_name and
                    // worker_id are selected a second time as old_worker_name and old_worker_id,
                    // which gives two copies of each.
                    sqlstr = @"select item_name ,errreslut,check_rusult ,check_result_flag_name ,result_state ,  is_checked ,is_giveup, modify_by, is_result_uncon , 
                            item_type_id , origin_id , item_id ,  note_type_id , item_kind_id ,  right_key_type_id  window_type_id, result_type_id ,  unit , 
                            precision_value , defaul_value , is_before_eat,check_item_id,DownAndUp,result_type_name,check_result_flag_id,is_pay,memo,result_type_name,
                            worker_name,depa_id,real_name,worker_id,worker_name as old_worker_name,worker_id as old_worker_id, aftercheck,report_after_check as is_report_after_check,
                            importanttip,ImportantTipValue,is_important_flag,comid
                            from V_KH_CHECK_ITEMS_yl where reg_id = :reg_id  and ksnameid=:ksnameid 
                            and (item_type_id=1 or(item_type_id=2 and is_pay=1))  
                            and item_id not in 
                            (
                                select item_id from v_AddComNoCheckedItemList where 登记ID=:reg_id
                            )
                            order by window_place";
                }
                else
                {
                    // Uses the same column list as the branch above but has no NOT IN filter, so
                    // items listed in v_AddComNoCheckedItemList stay in the result.
                    sqlstr = @"select item_name ,errreslut,check_rusult ,check_result_flag_name ,result_state ,  is_checked ,is_giveup, modify_by, is_result_uncon ,  item_type_id , origin_id , item_id ,  note_type_id , item_kind_id ,  right_key_type_id  window_type_id, result_type_id ,  unit , precision_value , defaul_value , is_before_eat,check_item_id,DownAndUp,result_type_name,check_result_flag_id,is_pay,memo,result_type_name,worker_name,depa_id,real_name,worker_id,worker_name as old_worker_name,worker_id as old_worker_id, aftercheck,report_after_check as is_report_after_check,importanttip,ImportantTipValue,is_important_flag,comid from V_KH_CHECK_ITEMS_yl where reg_id = :reg_id  and ksnameid=:ksnameid and (item_type_id=1 or(item_type_id=2 and is_pay=1))  order by window_place";
                }


            }
            else
            {
                if (isContainAdd)
                {
                    // Differs from the isShowAddItem variant only in the type-2 filter:
                    // item_type_id=2 is kept whatever is_pay holds, while the NOT IN filter still
                    // removes the listed items.
                    sqlstr = @"select item_name ,errreslut,check_rusult ,check_result_flag_name ,result_state ,  is_checked ,is_giveup, modify_by, is_result_uncon ,
                            item_type_id , origin_id , item_id ,  note_type_id , item_kind_id ,  right_key_type_id  window_type_id, result_type_id ,  unit , 
                            precision_value , defaul_value , is_before_eat,check_item_id,DownAndUp,result_type_name,check_result_flag_id,is_pay,memo,result_type_name,
                            worker_name,depa_id,real_name,worker_id,worker_name as old_worker_name,worker_id as old_worker_id,aftercheck,report_after_check as is_report_after_check,
                            importanttip,ImportantTipValue,is_important_flag,comid
                            from V_KH_CHECK_ITEMS_yl where reg_id = :reg_id  and ksnameid=:ksnameid 
                            and (item_type_id=1 or(item_type_id=2 ))  
                            and item_id not in 
                            (
                                select item_id from v_AddComNoCheckedItemList where 登记ID=:reg_id
                            )
                            order by window_place";

                }
                else
                {
                    // The widest variant: every type-1 and type-2 item of the department, with no
                    // payment filter and no exclusion list.
                    sqlstr = @"select item_name ,errreslut,check_rusult ,check_result_flag_name ,result_state ,  is_checked ,is_giveup, modify_by, is_result_uncon ,  item_type_id , origin_id , item_id ,  note_type_id , item_kind_id ,  right_key_type_id  window_type_id, result_type_id ,  unit , precision_value , defaul_value , is_before_eat,check_item_id,DownAndUp,result_type_name,check_result_flag_id,is_pay,memo,result_type_name,worker_name,depa_id,real_name,worker_id,worker_name as old_worker_name,worker_id as old_worker_id,aftercheck,report_after_check as is_report_after_check,importanttip,ImportantTipValue,is_important_flag,comid from V_KH_CHECK_ITEMS_yl where reg_id = :reg_id  and ksnameid=:ksnameid and (item_type_id=1 or(item_type_id=2 ))  order by window_place";

                }
            }

            

            #endregion
            // Both ids are bound for every variant, since all four statements filter on reg_id and
            // ksnameid.
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            coll.Add("ksnameid", ksnameid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();

            // The fetched table itself is extended and returned; no copy is made, so the added
            // columns sit next to the numeric flag columns they are derived from.
            DataTable dt = ds.Tables[0];
            //添加检查、放弃、延后检查、报告后检查的标记列

            DataColumn column = new DataColumn("CHECKED", typeof(bool));
            dt.Columns.Add(column);



            dt.Columns.Add(new DataColumn("GIVEUP", typeof(bool)));
            dt.Columns.Add(new DataColumn("IS_AFTERCHECK", typeof(bool)));

            dt.Columns.Add(new DataColumn("REPORT_AFTER_CHECK", typeof(bool)));
            // Each flag is compared as text against "1". A stored 1 becomes true, while 0, any
            // other number and NULL (DBNull turns into an empty string) all become false, so the
            // new columns never hold DBNull. Example: is_checked 1, is_giveup NULL and aftercheck
            // 0 give CHECKED true, GIVEUP false and IS_AFTERCHECK false.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["is_checked"].ToString() == "1")
                {
                    dt.Rows[i]["CHECKED"] = true;
                }
                else
                {
                    dt.Rows[i]["CHECKED"] = false;
                }

                if (dt.Rows[i]["is_giveup"].ToString() == "1")
                {
                    dt.Rows[i]["GIVEUP"] = true;
                }
                else
                {
                    dt.Rows[i]["GIVEUP"] = false;
                }
                if (dt.Rows[i]["aftercheck"].ToString() == "1")
                {
                    dt.Rows[i]["IS_AFTERCHECK"] = true;
                }
                else
                {
                    dt.Rows[i]["IS_AFTERCHECK"] = false;
                }
                // Reads the alias is_report_after_check set in the SELECT, not the view column
                // report_after_check. If that alias were renamed in any variant, this lookup would
                // throw ArgumentException.
                if (dt.Rows[i]["is_report_after_check"].ToString() == "1")
                {
                    dt.Rows[i]["REPORT_AFTER_CHECK"] = true;
                }
                else
                {
                    dt.Rows[i]["REPORT_AFTER_CHECK"] = false;
                }
            }
            return dt;
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="item_id"></param>
        /// <param name="checkResult"></param>
        /// <param name="strSex"></param>
        /// <param name="age"></param>
        /// <returns></returns>
        public DataTable GetImpantTipInfo(int item_id, decimal checkResult, string strSex, int age)
        {
            // The result always has these two string columns and holds at most one row. It stays
            // empty when no active range row fits the sex and age.
            DataTable dt = new DataTable();
            dt.Columns.Add("IMPORTANTTIP", typeof(string));
            dt.Columns.Add("IMPORTANTTIPVALUE", typeof(string));
            // item_id is formatted into the text while sex is bound, and only ranges with
            // use_state_id 1 are read. The sex filter is a LIKE with wildcards on both sides:
            // strSex "男" becomes "%男%", and an empty strSex becomes "%%", which matches every
            // non-null sex value.
            string strSql = string.Format(@"select ck_up,ck_down,lj_up,lj_down,fw_up,fw_down,type,age_down,age_up from v_item_range where use_state_id=1 and item_id={0} and sex like :sex", item_id);
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("sex", "%" + strSex + "%", DbType.String);
            // Opens only when the connection is closed, so a connection a caller has already
            // opened is used as it is.
            if (oda.IsClosed) oda.Open();
            DataTable dt1 = oda.ExecuteDataset(CommandType.Text, strSql, coll).Tables[0];
            int index = -1;
            // Picks the first row whose inclusive age range holds age. Example: with rows 0–17 and
            // 18–60, age 18 skips the first row (18 > 17) and stops at the second, index 1. A NULL
            // AGE_DOWN or AGE_UP makes Convert.ToInt32 throw. Because the query has no ORDER BY,
            // rows are tested in whatever order the database returns them.
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                int down = Convert.ToInt32(dt1.Rows[i]["AGE_DOWN"]);
                int up = Convert.ToInt32(dt1.Rows[i]["AGE_UP"]);
                if (!(age < down || age > up))
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                // All six bounds are converted before the type is checked, so a NULL bound throws
                // even for a non-zero type. Only type 0 fills the two columns; any other type
                // still adds a row, and both of its columns stay DBNull.
                int tipstyle = Convert.ToInt32(dt1.Rows[index]["TYPE"]);
                decimal ckup = Convert.ToDecimal(dt1.Rows[index]["ck_up"]);
                decimal ckdown = Convert.ToDecimal(dt1.Rows[index]["ck_down"]);
                decimal ljup = Convert.ToDecimal(dt1.Rows[index]["lj_up"]);
                decimal ljdown = Convert.ToDecimal(dt1.Rows[index]["lj_down"]);
                decimal fwup = Convert.ToDecimal(dt1.Rows[index]["fw_up"]);
                decimal fwdown = Convert.ToDecimal(dt1.Rows[index]["fw_down"]);
                DataRow dr = dt.NewRow();
                if (tipstyle == 0)
                {
                    // The bands are tried in a fixed order, ck then lj then fw, each with
                    // inclusive bounds, and the first hit wins. Example: with ck 4–6, lj 7–9 and
                    // fw 0–20, a result of 8 misses ck and hits lj, giving IMPORTANTTIP "1" and
                    // IMPORTANTTIPVALUE "7-9". A result of 5 gives "0" with "4-6".
                    if (checkResult >= ckdown && checkResult <= ckup)
                    {
                        dr["IMPORTANTTIP"] = "0";
                        dr["IMPORTANTTIPVALUE"] = string.Format("{0}-{1}", ckdown, ckup);
                    }
                    else if (checkResult >= ljdown && checkResult <= ljup)
                    {
                        dr["IMPORTANTTIP"] = "1";
                        dr["IMPORTANTTIPVALUE"] = string.Format("{0}-{1}", ljdown, ljup);
                    }
                    else if (checkResult >= fwdown && checkResult <= fwup)
                    {
                        dr["IMPORTANTTIP"] = "2";
                        dr["IMPORTANTTIPVALUE"] = string.Format("{0}-{1}", fwdown, fwup);
                    }
                    else
                    {
                        // A result outside every band also gets code "0", the same code as the ck
                        // band; only the empty IMPORTANTTIPVALUE tells the two cases apart.
                        dr["IMPORTANTTIP"] = "0";
                        dr["IMPORTANTTIPVALUE"] = string.Empty;
                    }
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// 根据体检登记ID，科室ID 获取整个科室检查项目,只用到CHECKED is_checked GIVEUP is_giveup aftercheck三个字段
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetKhKsCheckItem2(int reg_id, int ksnameid)
        {
            string sqlstr = "";
            // Fetches only the three flag columns, keeping every type-1 and type-2 item of the
            // department whatever its payment state, in window_place order.
            sqlstr = @"select is_giveup,is_checked,aftercheck from V_KH_CHECK_ITEMS_yl where reg_id = :reg_id  and ksnameid=:ksnameid and (item_type_id=1 or(item_type_id=2 ))  order by window_place";


            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            coll.Add("ksnameid", ksnameid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();

            // The table is extended in place with CHECKED and GIVEUP, using the same
            // text-equals-"1" rule as GetKhKsCheckItem.
            DataTable dt = ds.Tables[0];
            //添加检查、放弃的标记列

            DataColumn column = new DataColumn("CHECKED", typeof(bool));
            dt.Columns.Add(column);



            dt.Columns.Add(new DataColumn("GIVEUP", typeof(bool)));


            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["is_checked"].ToString() == "1")
                {
                    dt.Rows[i]["CHECKED"] = true;
                }
                else
                {
                    dt.Rows[i]["CHECKED"] = false;
                }

                if (dt.Rows[i]["is_giveup"].ToString() == "1")
                {
                    dt.Rows[i]["GIVEUP"] = true;
                }
                else
                {
                    dt.Rows[i]["GIVEUP"] = false;
                }
                // No AFTERCHECK column is added above. DataTable column lookup falls back to a
                // case-insensitive match, so these writes go into the fetched aftercheck column
                // itself.
                if (dt.Rows[i]["aftercheck"].ToString() == "1")
                {
                    dt.Rows[i]["AFTERCHECK"] = true;
                }
                else
                {
                    dt.Rows[i]["AFTERCHECK"] = false;
                }
            }
            return dt;
        }

        /// <summary>
        /// 根据体检登记ID 获取全部科室检查项目
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetKhKsCheckItem(int reg_id)
        {
            string sqlstr = "";
            // Covers every department of the registration at once, so ksname and ksnameid are
            // added to the column list and rows are ordered by department window, then by item
            // window. Type-2 items appear only when is_pay is 1.
            sqlstr = @"select ksname,ksnameid,item_name ,errreslut,check_rusult ,check_result_flag_name ,result_state ,  is_checked ,is_giveup, modify_by, is_result_uncon ,  item_type_id , origin_id , item_id ,  note_type_id , item_kind_id ,  right_key_type_id  window_type_id, result_type_id ,  unit , precision_value , defaul_value , is_before_eat,check_item_id,DownAndUp,result_type_name,check_result_flag_id,is_pay,memo,result_type_name,worker_name,depa_id,real_name,worker_id,worker_name as old_worker_name,worker_id as old_worker_id from v_kh_check_items where reg_id = :reg_id   and (item_type_id=1 or(item_type_id=2 and is_pay=1))  order by kswindow_place,window_place";



            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();

            DataTable dt = ds.Tables[0];
            //添加检查、放弃的标记列

            DataColumn column = new DataColumn("CHECKED", typeof(bool));
            dt.Columns.Add(column);



            dt.Columns.Add(new DataColumn("GIVEUP", typeof(bool)));


            // Only CHECKED and GIVEUP are derived here. The text "1" becomes true; anything else,
            // including NULL, becomes false.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["is_checked"].ToString() == "1")
                {
                    dt.Rows[i]["CHECKED"] = true;
                }
                else
                {
                    dt.Rows[i]["CHECKED"] = false;
                }

                if (dt.Rows[i]["is_giveup"].ToString() == "1")
                {
                    dt.Rows[i]["GIVEUP"] = true;
                }
                else
                {
                    dt.Rows[i]["GIVEUP"] = false;
                }
            }
            return dt;
        }
        /// <summary>
        /// 根据科室ID获取科室已审核数
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <returns></returns>
        private int GetShenHeNumber(int ksnameid)
        {
            // Fetches whole rows and counts them in memory with Rows.Count instead of using
            // count(*). The filter matches GetBookingNumber's, except that it looks for
            // check_state_id 1.
            string sqlstr = " select * from v_kh_check_ksnames where to_char(time,'yyyy-mm-dd')= to_char(sysdate,'yyyy-mm-dd') and  check_state_id=1 and ksnameid=:ksnameid and summarynum= 0";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0].Rows.Count;
        }

        /// <summary>
        /// 获取科室待检数，已审核数加上当天安排的待检单位数
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <param name="workerid">工作站ID</param>
        /// <returns></returns>
        public int GetWaitCheckNum(int ksnameid, int workerid)
        {
            // The result is the sum of two independent counts. Example: 3 of today's state-1 rows
            // for the department plus 5 rows returned by GetAllRegArrangeByTime give 8.
            int shenHeNumber = 0;
            int arrangeNumber = 0;
            shenHeNumber = GetShenHeNumber(ksnameid);
            // The current date comes from Tj_Query_QT and is passed as both bounds, which
            // GetAllRegArrangeByTime widens to the whole day with a yyyy-MM-dd mask.
            string currentDate = new Tj_Query_QT().GetCurrentDate();
            arrangeNumber = GetAllRegArrangeByTime(currentDate, currentDate, ksnameid).Rows.Count;
            return shenHeNumber + arrangeNumber;
        }

        /// <summary>
        /// 获取待检单位，根据时间和科室ID
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetAllRegArrangeByTime(string startDate, string endDate, int ksnameid)
        {
            // The date strings are bound and then extended inside the SQL: startDate gets '
            // 00:00:00' and endDate ' 23:59:59', so equal start and end dates cover one whole day,
            // and both must be in yyyy-MM-dd form or to_date fails. An arrangement counts only if
            // it starts on or after the start, ends by the end, and its registration has this
            // department with summarynum 0. ksnameid is concatenated into the correlated subquery.
            string sqlstr = "select  group_name as 所属团体 from v_tj_reg_state_by_arrangetime where STATE_TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and END_TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss') and (select count(*) from v_kh_check_ksnames where v_tj_reg_state_by_arrangetime.reg_id=v_kh_check_ksnames.reg_id and ksnameid=" + ksnameid + " and summarynum= 0)>0";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("startDate", startDate, DbType.String);
            coll.Add("endDate", endDate, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }



        /// <summary>
        /// 根据体检登记ID，科室ID 获取科室小结
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetKhKsSummarys(int reg_id, int ksnameid)
        {
            // Several columns are selected twice under two names (content and sum_content,
            // abnormity and is_abnormity, memos and memo, jb_zyyxzb_type_ids), so the
            // default-summary query below aliases its own columns to the same set of names.
            string sqlstr = "select sum_content as content ,sum_content,is_abnormity,is_abnormity as abnormity,modify_by,KSNAMEID,check_result_flag_id,ks_sumary_detail_id,'itemid' as itemid,memo,memo as memos,jb_zyyxzb_type_id,jb_zyyxzb_type_id as jb_zyyxzb_type_ids,  SELECT_DIAGNOSIS,familiar_check_result  from v_tj_ks_summary where reg_id = :reg_id and ksnameid = :ksnameid  order by place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            coll.Add("ksnameid", ksnameid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            //解决没有科室小结的时候问题
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            else
            {
                //默认小结
                DataSet dInfo = new DataSet();
                // With no stored summary, the department's state decides what is returned. coll is
                // reused here, and its :reg_id and :ksnameid already match the two bind variables
                // in this statement.
                sqlstr = @"select distinct (ksnameid) ,ksname,GetKsCheckState(:reg_id,ksnameid) state from v_kh_check_ksnames where reg_id=:reg_id and ksnameid=:ksnameid";
                // Clears the rows of the first result but keeps its table and columns. When the
                // state is not "未检", or the department is not found, that empty table is what the
                // method returns.
                ds.Clear();
                oda.Open();
                if (coll.Count > 0)
                {
                    dInfo = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
                }
                else
                    dInfo = oda.ExecuteDataset(CommandType.Text, sqlstr);
                oda.Close();
                if (dInfo.Tables[0].Rows.Count > 0)
                {
                    // Only a department in the "未检" state gets template text; any other state text
                    // falls through and returns the empty table.
                    if (dInfo.Tables[0].Rows[0]["state"].ToString() == "未检")
                    {

                        // Reads the department's default templates (IS_DEFALT_SHOW=1) and shapes
                        // them like a stored summary. content is empty, sum_content holds the
                        // template text, the flag name fills both abnormity columns, and
                        // select_diagnosis and familiar_check_result get constants.
                        sqlstr = "select  '' content ,content as sum_content,check_result_flag_name as abnormity , check_result_flag_name is_abnormity,ksnameid,check_result_flag_id ,'ks_sumary_detail_id'as ks_sumary_detail_id  ,'itemid' as itemid,memo,memo as memos,'modify_by' as modify_by,jb_zyyxzb_type_id,jb_zyyxzb_type_id as jb_zyyxzb_type_ids,0 as select_diagnosis,'' as familiar_check_result from v_xm_summary where ksnameid = :ksnameid  and IS_DEFALT_SHOW=1 ";
                        // The statement uses only :ksnameid, so the collection is emptied and
                        // refilled with that one value.
                        coll.Clear();
                        coll.Add("ksnameid", ksnameid, DbType.Int32);
                        ds.Clear();
                        oda.Open();
                        if (coll.Count > 0)
                        {
                            ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
                        }
                        else
                            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
                        oda.Close();
                    }
                }
                return ds.Tables[0];
            }
        }



        /// <summary>
        /// 判断科室是否做完，比如科室Null，根据reg_id，ksnameid判断科室状态
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public bool GetKhKsIsChecked(int reg_id, int ksnameid)
        {
            // Uses the GetKsCheckState function, not the _GZL variant used elsewhere in the class,
            // to produce the state text.
            string sqlstr = "select distinct (ksnameid) ,ksname,GetKsCheckState(:reg_id,ksnameid) state from v_kh_check_ksnames where reg_id=:reg_id and ksnameid=:ksnameid";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            // Rows[0] throws when the registration has no such department. Any state text other
            // than exactly "未检" returns true.
            if (ds.Tables[0].Rows[0]["state"].ToString() == "未检")
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// 获取科室小结，根据科室ID（未检状态，显示默认小结）
        /// </summary>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetKhKsDefaultSummary(int ksnameid)
        {
            // Has the same shape as the fallback inside GetKhKsSummarys, except that
            // jb_zyyxzb_type_id and its twin are the constant 0 here instead of the template's
            // value.
            string sqlstr = "select  '' content , content  sum_content, check_result_flag_name abnormity , check_result_flag_name is_abnormity,ksnameid,check_result_flag_id ,'ks_sumary_detail_id'as ks_sumary_detail_id  ,'itemid' as itemid,memo,memo memos,'modify_by' as modify_by,0 as jb_zyyxzb_type_id,0 as jb_zyyxzb_type_ids,0 as SELECT_DIAGNOSIS,'' as familiar_check_result  from v_xm_summary where ksnameid = :ksnameid  and IS_DEFALT_SHOW=1 ";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }

		/// <summary>
        /// 获取重要检查结果
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataSet GetCheckZYYX(int reg_id)
        {
            DataSet ds = new DataSet();
            // reg_id is concatenated into the text, and the query runs through QueryBF. PKID is
            // selected as a constant 0 only to create the column; the loop below overwrites it
            // with each row's index.
            DataTable d = new QueryBF().GetTable("SELECT 0 as PKID,T.KS_NAME ,T.ITEM_NAME  ,T.ERROR_RESULT ,T.CHECK_RESULT ,T.TYPE_NAME  ,T.ITEM_ID FROM  V_TJ_PERSON_ZYYX T where T.reg_id = " + reg_id + " order by ks_place,item_place, jb_zyyxzb_type_place");
            d.TableName = "MainDT";
            // The WHERE 1=2 filter returns no rows, which gives an empty DetailDT with the right
            // column names for the merges below.
            DataTable ItemDT = new QueryBF().GetTable("SELECT  T.KSNAME 科室名称, T.ITEM_NAME 项目名称, T.ERRRESLUT 异常内容, T.CHECK_RUSULT 检查结果, T.CHECK_RESULT_FLAG_NAME 是否异常, T.RESULT_STATE 结果状态,0 as 项目ID from v_kh_check_items T where  1=2");
            ItemDT.TableName = "DetailDT";
            for (int i = 0; i < d.Rows.Count; i++)
            {
            	// PKID becomes the row's position, so it is unique within MainDT and can serve as
            	// the parent key of the relation.
            	d.Rows[i]["PKID"] = i;
            	// Only rows that point to an item (ITEM_ID above 0) look up related items; a NULL
            	// ITEM_ID makes Convert.ToInt32 throw. The query joins XM_ITEM_RELEVANT_ITEM to
            	// fetch the checked results of items related to that ITEM_ID and writes the loop
            	// index i as 项目ID. Example: main row 2 with ITEM_ID 57 adds detail rows whose 项目ID
            	// is 2.
            	if(Convert.ToInt32(d.Rows[i]["ITEM_ID"]) > 0)
            	{
            		DataTable g = new QueryBF().GetTable(@"SELECT  T.KSNAME 科室名称, T.ITEM_NAME 项目名称, T.ERRRESLUT 异常内容, T.CHECK_RUSULT 检查结果, T.CHECK_RESULT_FLAG_NAME 是否异常, T.RESULT_STATE 结果状态,"+i+" as 项目ID from v_kh_check_items T inner join XM_ITEM_RELEVANT_ITEM r on r.relevant_item_id = t.item_id  where T.reg_id = "+reg_id +"  and r.item_id="+d.Rows[i]["ITEM_ID"] +
            						" and t.is_checked=1 order by T.kswindow_place, T.window_place");
            		// Merge appends the related rows to DetailDT. DetailDT has no primary key, so
            		// no existing row is matched or replaced.
            		ItemDT.Merge(g);
            	}
            }
            // Copy() produces tables that belong to no DataSet, which Tables.Add requires. The
            // copies keep the names MainDT and DetailDT, and the relation looks the tables up by
            // those names next.
            ds.Tables.Add(d.Copy());
			ds.Tables.Add(ItemDT.Copy());
            // Links each detail row's 项目ID to the MainDT row with the same PKID. Adding the
            // relation also creates a unique constraint on PKID and a foreign-key constraint on
            // 项目ID. Both hold because every 项目ID was written from an existing row index.
            var R= new DataRelation("相关项目检查结果",ds.Tables["MainDT"].Columns["PKID"],ds.Tables["DetailDT"].Columns["项目ID"]);
            ds.Relations.Add(R);

            return ds;
        }

        /// <summary>
        /// 获取体检登记条码
        /// </summary>
        /// <param name="lisBarcode">lis条码</param>
        /// <returns></returns>
        public string GetLisBarcode(string lisBarcode)
        {
            // Maps a LIS barcode (REG_BAR_GR_ID) to the registration barcode. Only the first row
            // is used, and a miss returns an empty string instead of throwing.
            string sqlstr = "select BARCODE  from v_cx_reg_bar_group_show where REG_BAR_GR_ID = :barcode";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("barcode", lisBarcode, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
            else
                return "";
        }
        /// <summary>
        /// 获取体检登记条码,根据LIS条码
        /// </summary>
        /// <param name="lisBarcode">Lis条码</param>
        /// <returns></returns>
        public string GetBarcodeByLisBarcode(string lisBarcode)
        {
            // Runs the same lookup as GetLisBarcode against the same view, and also returns an
            // empty string when nothing matches.
            string sqlstr = "select  barcode from v_cx_reg_bar_group_show where reg_bar_gr_id = :lisBarcode";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("lisBarcode", lisBarcode, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// 根据科室ID联拼音获取科室小结
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <param name="pym">拼音码</param>
        /// <returns></returns>
        public DataTable GetCheckSummaryByKsNameidAndPYM(int ksnameid, string pym, int workid)
        {
            // When the parameter is true, the station's own templates (v_xm_wk_summary) are tried
            // first, and the department-wide list is used when none match. When it is false, only
            // the department-wide list is read. Example: a station with no template matching the
            // typed code gets the general list.
            Query_sys_para_lstBF qsp = new Query_sys_para_lstBF();
            bool isParSel = qsp.Get_MBGXCS_hiFouKeYiYongYouGeRenMoBan(); //只显示工作站小结

            if (isParSel)
            {
                //检索工作站小结
                DataTable d = GetTJSummaryByKsNameidAndPYM(ksnameid, workid, pym);
                // The two sources return different columns. The station query has only content,
                // check_result_flag_name and check_result_flag_id, while the general one also
                // carries memo, the is_zyyxzb fields and type_name, so callers cannot count on
                // those extra columns being present.
                if (d.Rows.Count > 0)
                {
                    return d;
                }
                else
                {
                    return GetTJSummaryByKsNameidAndPYM(ksnameid, pym);
                }
            }
            else
            {
                return GetTJSummaryByKsNameidAndPYM(ksnameid, pym);
            }
        }
        /// <summary>
        /// 科室个性化主检建议，根据科室ID连拼音获取科室个性化主检建议
        /// </summary>
        /// <param name="ksnameid"></param>
        /// <param name="pym"></param>
        /// <param name="workid"></param>
        /// <returns></returns>
        public DataTable GetCheck_ZJ_M_AdviceByKsNameidAndPYM(int ksnameid, string pym, int workid)
        {
            // Goes straight to the department-wide advice list; the result depends only on
            // ksnameid and pym.
            return GetTJ_zj_m_adviceByKsNameidAndPYM(ksnameid, pym);
           
        }

        /// <summary>
        /// 根据科室ID连拼音获取科室小结
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <param name="pym">拼音码</param>
        /// <returns></returns>
        public DataTable GetTJSummaryByKsNameidAndPYM(int ksnameid, string pym)
        {
            // Department-wide templates filtered by pinyin code and sorted by content text.
            string sqlstr = "select   content , check_result_flag_name,check_result_flag_id , memo,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name from v_xm_summary where ksnameid = :ksnameid and pym like :pym order by content";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            // The code is upper-cased and wrapped in wildcards, so "xj" searches for "%XJ%" and
            // matches anywhere in pym. An empty code matches every row with a non-null pym, and a
            // null code throws on ToUpper.
            coll.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
/// <summary>
/// 根据科室ID连拼音获取科室个性化主检建议
/// </summary>
/// <param name="ksnameid"></param>
/// <param name="pym"></param>
/// <returns></returns>
        public DataTable GetTJ_zj_m_adviceByKsNameidAndPYM(int ksnameid, string pym)
        {
            // Main-check advice is stored against item_id, which is compared with the department
            // id. The constant columns (flag 2 named '异常', and zero or empty is_zyyxzb fields)
            // give these rows the same column names as the summary lists, plus m_advice_id.
            string sqlstr = "select  familiar_check_result as content , '异常' as check_result_flag_name,2 as check_result_flag_id , memo,0 as is_zyyxzb,'' as is_zyyxzb_name,0 as jb_zyyxzb_type_id,'' as type_name,m_advice_id from v_zj_m_advice where item_id = :ksnameid and pym like :pym order by content";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            coll.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }

/// <summary>
/// 根据科室ID联拼音，工作站id 获取科室小结
/// </summary>
/// <param name="ksnameid">科室ID</param>
/// <param name="worker_id">工作站ID</param>
/// <param name="pym">拼音码</param>
/// <returns></returns>
        public DataTable GetTJSummaryByKsNameidAndPYM(int ksnameid, int worker_id, string pym)
        {
            // Station templates for one worker_id and department. Only three columns are returned,
            // fewer than the department-wide query gives.
            string sqlstr = "select  content,check_result_flag_name,check_result_flag_id   from v_xm_wk_summary where worker_id = :worker_id and ksnameid = :ksnameid and  pym like :pym order by content";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            coll.Add("worker_id", worker_id, DbType.Int32);
            coll.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据ksnameid 获取科室个性化建议
        /// </summary>
        /// <param name="ksnameid"></param>
        /// <param name="workid"></param>
        /// <returns></returns>
        public DataTable GetCheckSummarydisc(int ksnameid, int workid)
        {
            // Same station-first rule as GetCheckSummaryByKsNameidAndPYM, without a code filter:
            // the station list is returned when the parameter is set and the station has rows, and
            // the department list otherwise.
            Query_sys_para_lstBF qsp = new Query_sys_para_lstBF();
            bool isParSel = qsp.Get_MBGXCS_hiFouKeYiYongYouGeRenMoBan(); //只显示工作站小结
            if (isParSel)
            {
                DataTable d = GetTJSummaryByKsnameid(ksnameid, workid);
                if (d.Rows.Count > 0)
                {
                    return d;
                }
                else
                {
                    return GetTJSummaryByKsnameid(ksnameid);
                }
            }
            else
            {
                return GetTJSummaryByKsnameid(ksnameid);
            }
        }

        /// <summary>
        /// Goes straight to the department-wide advice list; the result depends only on ksnameid.
        /// </summary>
        public DataTable GetCheck_Zj_M_Advicedisc(int ksnameid, int workid)
        {
            return GetTJZj_M_AdviceByKsnameid(ksnameid); ;
            
        }

        /// <summary>
        /// 根据科室ID获取科室小结
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <returns></returns>
        public DataTable GetTJSummaryByKsnameid(int ksnameid)
        {
            // Sorted by the configured place rather than by text, and includes the key column,
            // which the code-search variant does not select.
            string sqlstr = "select   content , check_result_flag_name,check_result_flag_id , memo,key,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name from v_xm_summary where ksnameid = :ksnameid order by place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据科室ID获取科室个性化主检建议
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <returns></returns>
        public DataTable GetTJZj_M_AdviceByKsnameid(int ksnameid)
        {
            // The unfiltered counterpart of GetTJ_zj_m_adviceByKsNameidAndPYM, with the same
            // constant columns, sorted by content.
            string sqlstr = "select  familiar_check_result as content , '异常' as check_result_flag_name,2 as check_result_flag_id , memo,0 as is_zyyxzb,'' as is_zyyxzb_name,0 as jb_zyyxzb_type_id,'' as type_name,m_advice_id from v_zj_m_advice where item_id = :ksnameid order by content";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
      
        /// <summary>
        /// 通过工作站ID和科室ID获取科室小结
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <param name="worker_id">工作站ID</param>
        /// <returns></returns>
        public DataTable GetTJSummaryByKsnameid(int ksnameid, int worker_id)
        {
            // The station list, with memo and key but without the is_zyyxzb fields and type_name
            // that the department list carries.
            string sqlstr = "select   content , check_result_flag_name,check_result_flag_id , memo,key from v_xm_wk_summary where ksnameid = :ksnameid and worker_id = :worker_id order by place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            coll.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据项目ID拼音 工作站id获取检查结论
        /// </summary>
        /// <param name="pym"></param>
        /// <param name="workid"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetCheckItemResultByKsnameidAndPym(string pym, int workid, int ksnameid)
        {
            // Applies the same station-first rule to conclusions searched by code. The overloads
            // of GetRdiscByKsNameidAndPYM differ only by parameter order: (int, string, int) is
            // the station query and (string, int) is the general one.
            Query_sys_para_lstBF qsp = new Query_sys_para_lstBF();
            bool isParSel = qsp.Get_MBGXCS_hiFouKeYiYongYouGeRenMoBan(); //只显示工作站小结

            if (isParSel)
            {
                DataTable d = GetRdiscByKsNameidAndPYM(workid, pym, ksnameid);
                if (d.Rows.Count > 0)
                {
                    return d;
                }
                else
                {
                    return GetRdiscByKsNameidAndPYM(pym, ksnameid);
                }
            }
            else
            {
                return GetRdiscByKsNameidAndPYM(pym, ksnameid);
            }
        }
        /// <summary>
        /// 拼音和科室id获取检查结论
        /// </summary>
        /// <param name="pym"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetRdiscByKsNameidAndPYM(string pym, int ksnameid)
        {
            // General conclusions for the department that match the code, sorted by result text.
            // This variant also returns create_summary, create_summary_name, select_diagnosis and
            // familiar_check_result, which the station variant lacks.
            string sqlstr = "select  result ,result_disc_id, describe , check_result_flag_name,item_name,check_result_flag_id,memo,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,create_summary,create_summary_name,select_diagnosis,familiar_check_result,IsExitsMainCheckAdvice  from v_xm_result_disc where ksnameid = :ksnameid and pym like :pym  order by result";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 拼音，工作站id ，科室id获取检查结论
        /// </summary>
        /// <param name="worker_id"></param>
        /// <param name="pym"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetRdiscByKsNameidAndPYM(int worker_id, string pym, int ksnameid)
        {
            // WORKER_RESULT_DISC_ID is renamed to result_disc_id, so either source exposes the
            // conclusion id under the same column name.
            string sqlstr = "select  result  ,WORKER_RESULT_DISC_ID as result_disc_id, describe , check_result_flag_name,item_name,check_result_flag_id,memo ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,IsExitsMainCheckAdvice   from v_xm_wk_result_disc where worker_id = :worker_id  and ksnameid = :ksnameid and pym like :pym order by result";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("worker_id", worker_id, DbType.Int32);
            coll.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据科室id获取检查结论
        /// </summary>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetRdiscByKsNameid(int ksnameid)
        {
            // Every general conclusion for the department, in configured order. Unlike the
            // code-search variant, it does not select IsExitsMainCheckAdvice.
            string sqlstr = "select  result ,result_disc_id, describe , check_result_flag_name,item_name,check_result_flag_id,memo,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,create_summary,create_summary_name,select_diagnosis,familiar_check_result  from v_xm_result_disc where ksnameid = :ksnameid order by place";

            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据项目ID获取检查结论
        /// </summary>
        /// <param name="item"></param>
        /// <param name="workid"></param>
        /// <returns></returns>
        public DataTable GetChecktemResultDisc(int item, int workid)
        {
            // The per-item version of the station-first rule: the station's conclusions for the
            // item when the parameter is set and any exist, and the general conclusions for the
            // item otherwise.
            Query_sys_para_lstBF qsp = new Query_sys_para_lstBF();
            bool isParSel = qsp.Get_MBGXCS_hiFouKeYiYongYouGeRenMoBan(); //只显示工作站小结

            if (isParSel)
            {
                DataTable d = GetRdiscByItemId(item, workid);
                if (d.Rows.Count > 0)
                {
                    return d;
                }
                else
                {
                    return GetRdiscByItemId(item);
                }
            }
            else
            {
                return GetRdiscByItemId(item);
            }
        }

        /// <summary>
        /// 通过项目ID获取检查结论
        /// </summary>
        /// <param name="item_id">项目ID</param>
        /// <returns></returns>
        public DataTable GetRdiscByItemId(int item_id)
        {
            // Filters by item_id instead of by department and keeps the configured order.
            string sqlstr = "select  result , result_disc_id, describe , check_result_flag_name,item_name,check_result_flag_id,memo,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,create_summary,create_summary_name,select_diagnosis,familiar_check_result,IsExitsMainCheckAdvice from v_xm_result_disc where item_id = :item_id order by place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("item_id", item_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据项目id 工作站id 获取检验结果
        /// </summary>
        /// <param name="itemid"></param>
        /// <param name="workid"></param>
        /// <param name="pym"></param>
        /// <returns></returns>
        public DataTable GetCheckItemResultByItemidAndPYM(int itemid, int workid, string pym)
        {
            // Combines both filters, item and typed code, under the same station-first rule.
            Query_sys_para_lstBF qsp = new Query_sys_para_lstBF();
            bool isParSel = qsp.Get_MBGXCS_hiFouKeYiYongYouGeRenMoBan(); //只显示工作站小结

            if (isParSel)
            {
                DataTable d = GetRdiscByItemidAndPYM(itemid, workid, pym);
                if (d.Rows.Count > 0)
                {
                    return d;
                }
                else
                {
                    return GetRdiscByItemidAndPYM(itemid, pym);
                }
            }
            else
            {
                return GetRdiscByItemidAndPYM(itemid, pym);
            }
        }
        /// <summary>
        /// 根据项目id 拼音 获取检验结果
        /// </summary>
        /// <param name="item_id"></param>
        /// <param name="pym"></param>
        /// <returns></returns>
        public DataTable GetRdiscByItemidAndPYM(int item_id, string pym)
        {
            // The code is upper-cased and matched with wildcards on both sides, and rows are
            // sorted by place rather than by result text.
            string sqlstr = "select  result ,result_disc_id, describe , check_result_flag_name,item_name,check_result_flag_id,memo,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,create_summary,create_summary_name,select_diagnosis,familiar_check_result,IsExitsMainCheckAdvice from v_xm_result_disc where item_id = :item_id and pym like :pym order by place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("item_id", item_id, DbType.Int32);
            coll.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据项目id 工作站ID获取检查结论
        /// </summary>
        /// <param name="item_id"></param>
        /// <param name="worker_id"></param>
        /// <returns></returns>
        public DataTable GetRdiscByItemId(int item_id, int worker_id)
        {
            // Station conclusions for one item, with the id renamed to result_disc_id.
            string sqlstr = "select  result ,WORKER_RESULT_DISC_ID as result_disc_id , describe , check_result_flag_name,item_name,check_result_flag_id,memo ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,IsExitsMainCheckAdvice   from v_xm_wk_result_disc where worker_id = :worker_id and item_id = :item_id order by place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("item_id", item_id, DbType.Int32);
            coll.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据科室id,工作站Id获取检验结果
        /// </summary>
        /// <param name="ksnameid"></param>
        /// <param name="worker_id"></param>
        /// <returns></returns>
        public DataTable GetRdiscByKsNameid(int ksnameid, int worker_id)
        {
            // Station conclusions for a whole department. This one selects neither memo nor
            // IsExitsMainCheckAdvice.
            string sqlstr = "select   result ,WORKER_RESULT_DISC_ID as result_disc_id, describe ,check_result_flag_name,item_name,check_result_flag_id ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up  from v_xm_wk_result_disc where worker_id = :worker_id and ksnameid = :ksnameid order by place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            coll.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据项目id 工作站Id 拼音获取检验结果
        /// </summary>
        /// <param name="item_id"></param>
        /// <param name="worker_id"></param>
        /// <param name="pym"></param>
        /// <returns></returns>
        public DataTable GetRdiscByItemidAndPYM(int item_id, int worker_id, string pym)
        {
            // Station conclusions for one item, filtered by code with the same upper-case wildcard
            // rule.
            string sqlstr = "select  result ,WORKER_RESULT_DISC_ID as result_disc_id , describe , check_result_flag_name,item_name,check_result_flag_id,memo ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,IsExitsMainCheckAdvice  from v_xm_wk_result_disc where worker_id = :worker_id and item_id = :item_id and pym like :pym order by place ";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("item_id", item_id, DbType.Int32);
            coll.Add("worker_id", worker_id, DbType.Int32);
            coll.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据客户编号和科室ID获取体检历史信息
        /// </summary>
        /// <param name="cid">客户编号</param>
        /// <param name="ksnameid">科室ID</param>
        /// <returns></returns>
        public DataTable GetKhCheckDataByCidAndKsnameId(int cid, int ksnameid)
        {
            // Reads the history view for every past visit of the client in one department. There
            // is no ORDER BY, so the row order is whatever the database returns.
            string sqlstr = "select  item_name as 项目名称, check_rusult as 检查结果,check_result_flag_name as 是否异常, result_state as 结果状态, modify_by as 检查人, barcode as 条码号,check_time 检查时间  from V_KH_CHECK_ITEMS_HISTORY where cid = :cid and ksnameid = :ksnameid";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据客户编号和科室ID获取体检历史信息
        /// </summary>
        /// <param name="cid">客户编号</param>
        /// <param name="ksnameid">科室ID</param>
        /// <returns></returns>
        public DataTable GetKhSummaryDataByCidAndKsnameId(int cid, int ksnameid)
        {
            // Department summary history for the client, also without a defined order.
            string sqlstr = "select  create_time 检查时间,is_abnormity as 是否异常,sum_content as 小结内容,  modify_by  as 检查人,barcode as 条码号  from V_TJ_KS_SUMMARY_hst where cid = :cid and ksnameid = :ksnameid  ";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据客户编号获取体检历史信息
        /// </summary>
        /// <param name="cid">客户编号</param>
        /// <returns></returns>
        public DataTable GetKhCheckDataByCid(int cid)
        {
            // Stays null when the client has no registration, so callers get null rather than an
            // empty table.
            DataTable dt = null;
            //查询出本人历次体检的检查条码号（预约码）
            string str = "select barcode from tj_regist where cid=:cid order by check_times";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, str, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, str);
            oda.Close();
            DataTable dtrq = ds.Tables[0];

            if (dtrq.Rows.Count > 0)
            {
                string sql = "";
                // Runs one query per visit barcode, in check_times order. The first visit's table
                // becomes the result and fixes its columns; rows from later visits are copied in
                // by column position, which works because every query uses the same column list.
                // Example: visits with 4, 0 and 6 checked items give 10 rows, grouped by visit.
                for (int i = 0; i < dtrq.Rows.Count; i++)
                {
                    sql = " select  ksname 科室,item_name 项目名称,check_time 检查时间,check_result_flag_name 是否异常,check_rusult 检查结果,errreslut 生成小结内容, result_state 结果状态,DownAndUp 参考范围,cid as 客户编号, modify_by 检查人 from v_kh_check_items where barcode=:barcode and is_checked=1 order by kswindow_place,window_place,检查时间 desc";
                    QueryParameterCollection coll1 = new QueryParameterCollection();
                    coll1.Add("barcode", dtrq.Rows[i]["barcode"].ToString(), DbType.String);
                    DataSet ds1 = new DataSet();
                    oda.Open();
                    if (coll1.Count > 0)
                    {
                        ds1 = oda.ExecuteDataset(CommandType.Text, sql, coll1);
                    }
                    else
                        ds1 = oda.ExecuteDataset(CommandType.Text, sql);
                    oda.Close();

                    // The first visit's table is used even when it has no rows, so the result
                    // always keeps its columns once any registration exists.
                    if (i == 0)
                    {
                        dt = ds1.Tables[0];
                    }
                    else
                    {

                        for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                        {
                            DataRow dr = dt.NewRow();
                            for (int k = 0; k < ds1.Tables[0].Columns.Count; k++)
                            {
                                dr[k] = ds1.Tables[0].Rows[j][k];
                            }
                            dt.Rows.Add(dr);
                        }

                    }
                }
            }

            return dt;
        }

         /// <summary>
        /// 根据客户编号获取体检历次年度的检查历史信息
        /// </summary>
        /// <param name="cid">客户编号</param>
        /// <param name="reg_id">体检登记ID</param>
        /// <param name="times">次数</param>
        /// <returns></returns>
        public DataTable GetKhCheckDataByCid(int cid,int  reg_id, int times)
        {
            DataTable dt = null;
            //查询出本人历次体检的检查条码号（预约码）
            string str = " select barcode from (select barcode,reg_id from tj_regist where cid=:cid and reg_id<=:reg_id order by reg_id desc) where rownum<=:times order by reg_id ";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);
            coll.Add("reg_id", reg_id, DbType.Int32);
            coll.Add("times", times, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, str, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, str);
            oda.Close();

            DataTable dtrq = ds.Tables[0];
           

            if (dtrq.Rows.Count > 0)
            {
                string sql = "";
                for (int i = 0; i < dtrq.Rows.Count; i++)
                {
                     sql = " select  ksname 科室,item_name 项目名称,check_time 检查时间,check_result_flag_name 是否异常,check_rusult 检查结果,errreslut 生成小结内容, result_state 结果状态,DownAndUp 参考范围,cid as 客户编号, modify_by 检查人 from v_kh_check_items where barcode=:barcode and is_checked=1 order by kswindow_place,window_place,检查时间 desc";
                    QueryParameterCollection coll1 = new QueryParameterCollection();
                    coll1.Add("barcode", dtrq.Rows[i]["barcode"].ToString(), DbType.String);
                    DataSet ds1 = new DataSet();
                    oda.Open();
                    if (coll1.Count > 0)
                    {
                        ds1 = oda.ExecuteDataset(CommandType.Text, sql, coll1);
                    }
                    else
                        ds1 = oda.ExecuteDataset(CommandType.Text, sql);
                    oda.Close();

                    // The same merge as in GetKhCheckDataByCid: the first barcode's table is the
                    // result, and later rows are appended by column position.
                    if (i == 0)
                    {
                        dt = ds1.Tables[0];
                    }
                    else
                    {

                        for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                        {
                            DataRow dr = dt.NewRow();
                            for (int k = 0; k < ds1.Tables[0].Columns.Count; k++)
                            {
                                dr[k] = ds1.Tables[0].Rows[j][k];
                            }
                            dt.Rows.Add(dr);
                        }

                    }

                }
            }

            return dt;
        }

        /// <summary>
        /// 根据客户编号获取体检历史信息实际上为 重要阳性结果
        /// </summary>
        /// <param name="cid">客户编号</param>
        /// <returns></returns>
        public DataTable GetKhCheckDataByItemId(int cid, int item_id, bool IsAll)
        {
            string sqlstr = "";
            // cid and item_id are concatenated into the text, and the query runs through QueryBF.
            // IsAll true returns every checked result of the item; false keeps only rows whose
            // flag name is '异常'. Both sort by window_place and then by newest check_time first.
            if (IsAll)
            {
                sqlstr = "select  ksname  科室,check_time 检查时间,item_id,item_name  项目名称, errreslut as 描述,check_rusult  检查结果,result_state  结果状态, check_result_flag_name  是否异常, modify_by  检查人, barcode 体检号  from v_kh_check_items where cid = " + cid + " and is_checked=1 and ITEM_ID = " + item_id + "  order by window_place,check_time desc";            
            }
            else
            {
                sqlstr = "select  ksname  科室,check_time 检查时间,item_id,item_name  项目名称, errreslut as 描述,check_rusult  检查结果,result_state  结果状态, check_result_flag_name  是否异常,  modify_by  检查人, barcode 体检号  from v_kh_check_items where cid = " + cid + " and is_checked=1 and check_result_flag_name='异常'  and ITEM_ID = " + item_id + "  order by window_place,check_time desc";
            }

            QueryBF qb = new QueryBF();
            return qb.GetTable(sqlstr);
        }
        /// <summary>
        /// 获取科室检查小结，根据客户编号
        /// </summary>
        /// <param name="cid">客户编号</param>
        /// <returns></returns>
        public DataTable GetKhSummaryDataByCid(int cid)
        {
            // Every department summary of the client across all visits, ordered by window_place.
            string sqlstr = "select  sum_content , is_abnormity, modify_by  , modify_time ,barcode  from v_tj_ks_summary where cid = :cid order by window_place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取汇报科室待检查科室
        /// </summary>
        /// <param name="reg_id">体检ID</param>
        /// <returns></returns>
        public DataTable GetKHWJKs(int reg_id)
        {
            //对是否收费的显示：如果全部不显示收费，如果加项中有未收费的则显示收费未收费项目
            Query_sys_para_lstBF qs = new Query_sys_para_lstBF();
            // This parameter decides whether unpaid type-2 items still make a department count as
            // waiting.
            bool isPar = qs.TiJLR_IsPayCanCheck();//是否根据收费状态显示项目

            string sqlstr = "";
            if (isPar)
            {
                // A department appears once (distinct ksname) if it still has an item whose
                // is_checked is 0 or NULL, counting type-1 items and paid type-2 items, outside
                // the combinations listed in tj_notShowTipComList.
                sqlstr = @"select distinct (ksname) from v_tj_check_items   INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id  
                        where reg_id=:reg_id 
                        and xm_item_node_type.note_meaning_type_id=1 
                        and nvl(xm_item_node_type.note_meaning_type_id,0)<>11 
                        and  (is_checked=0 or is_checked is null) 
                        and ( item_type_id=1 or(item_type_id=2 and is_pay=1) ) 
                        and v_tj_check_items.comid not in (select com_id from tj_notShowTipComList ) ";

            }
            else
            {
                // Same as the branch above, except that any type-2 item counts, paid or not.
                sqlstr = @"select distinct (ksname) from v_tj_check_items   INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id   
                        where reg_id=:reg_id and xm_item_node_type.note_meaning_type_id=1 
                        and nvl(xm_item_node_type.note_meaning_type_id,0)<>11 
                        and  (is_checked=0 or is_checked is null) 
                        and ( item_type_id=1 or item_type_id=2 ) 
                        and v_tj_check_items.comid not in (select com_id from tj_notShowTipComList ) ";

            }
            // Appended to both variants, so items listed in tj_notCheckItemSameChecked never keep
            // a department in the list.
            sqlstr = sqlstr + " and  v_tj_check_items.item_id  not in (select item_id from tj_notCheckItemSameChecked ) ";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            return ds.Tables[0];
        }
    

        /// <summary>
        /// 获取科室检查项目结果，根据体检登记ID 和科室ID 用与医生工作的科室检查视图
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetKHCheckResultByRegid_ksnameid(int reg_id, int ksnameid)
        {
            // reg_id is bound while ksnameid is concatenated. Only checked type-1 and type-2 items
            // are listed, in department and item window order.
            string sqlstr = "select  ksname 科室名称,item_name 项目名称,check_result_flag_name 是否异常,check_rusult 检查结果,errreslut 生成小结内容,result_state 结果状态,DownAndUp 参考范围, create_by 录入人, modify_by 检查人,check_time as 时间 from v_kh_check_items where reg_id = :reg_id "
                              + " and ksnameid=" + ksnameid + " and is_checked =1 and ( item_type_id=1 or item_type_id=2  ) order by kswindow_place ,window_place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取体检者的异常检查结果和主检建议（二维码内容）
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public string GetClientCheckInfo(int reg_id)
        {
            string clientObjec = string.Empty;

            // A QRCodeBE is filled with the abnormal results and the main-check advice, then
            // serialized with Newtonsoft.Json into the returned string.
            CheckUpBE.QRCodeBE checkResult = new CheckUpBE.QRCodeBE();
            //获取体检者的信息
            string sqlstr = string.Format(" select NAME,SEX_NAME,REG_AGE,BARCODE,IDENTITY_CARD,PHONE from V_KHClientInfo where Reg_Id={0} ", reg_id);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable baseInfo = oda.ExecuteDataset(CommandType.Text, sqlstr).Tables[0];
            //获取异常的检查项目
            DataTable checkAllerrItemDate = GetKHCheckAllerrItemDate(reg_id);
            string xValue = string.Empty;
            string yItem = string.Empty;
            string yResult = string.Empty;
            string yResultState = string.Empty;
            string yResultRange = string.Empty;
            // Each abnormal row becomes "item:result:state:(range)" followed by "@". Example: two
            // rows give "X:9:H:(1-5)@Y:2:L:(3-7)@", and the trailing "@" is removed next.
            for (int i = 0; i < checkAllerrItemDate.Rows.Count; i++)
            {
                yItem = checkAllerrItemDate.Rows[i]["项目名称"].ToString();
                yResult = checkAllerrItemDate.Rows[i]["检查结果"].ToString();
                yResultState = checkAllerrItemDate.Rows[i]["RESULT_STATE"].ToString();
                yResultRange = checkAllerrItemDate.Rows[i]["参考范围"].ToString();
                xValue += string.Format("{0}:{1}:{2}:({3})", yItem, yResult, yResultState, yResultRange);

                xValue += "@";
            }
            // Only a non-empty string has a trailing separator to remove; with no abnormal rows,
            // Abnormal stays empty.
            if (xValue != string.Empty)
            {
                xValue = xValue.Remove(xValue.Length - 1);
            }
            checkResult.Abnormal = xValue;
            //获取相关建议
            DataTable adviceByReg_id = new Zj_main_checkBF().GetAdviceByReg_id(reg_id);
            string adviceList = string.Empty;
            // Advice texts from the CHECK_RESULT column are joined the same way: each is followed
            // by "@", and the last "@" is trimmed.
            for (int i = 0; i < adviceByReg_id.Rows.Count; i++)
            {
                adviceList += adviceByReg_id.Rows[i]["CHECK_RESULT"].ToString();
                adviceList += "@";
            }
            if (adviceList != string.Empty)
            {
                adviceList = adviceList.Remove(adviceList.Length - 1);
            }
            checkResult.MainZS = adviceList;
            clientObjec = Newtonsoft.Json.JsonConvert.SerializeObject(checkResult);

            return clientObjec;
        }
        /// <summary>
        /// 获取数据行datarow 用于构造写入2条行码的内容(读取数据表方法)
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataRow GetClientCheckInfoDR(int reg_id)
        {
            // The table only supplies the three column definitions for NewRow. The row built at
            // the end is never added to dt.Rows, so the caller receives a detached row.
            DataTable dt =new DataTable ();
            dt.Columns.Add("姓名",typeof(string));
            dt.Columns.Add("预约单号",typeof(string));
            dt.Columns.Add("内容",typeof(string));
            
            string clientObjec = string.Empty;

            CheckUpBE.QRCodeBE checkResult = new CheckUpBE.QRCodeBE();
            //获取体检者的信息
            string sqlstr = string.Format(" select ccode,NAME,SEX_NAME,REG_AGE,BARCODE,IDENTITY_CARD,PHONE from V_KHClientInfo where Reg_Id={0} ", reg_id);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable baseInfo = oda.ExecuteDataset(CommandType.Text, sqlstr).Tables[0];

            // Rows[0] throws when V_KHClientInfo has no row for reg_id. Every field is trimmed,
            // and an empty value is replaced by "-", so each of the seven slots below always has
            // text.
            string ccode = baseInfo.Rows[0]["CCODE"].ToString().Trim();
            string name = baseInfo.Rows[0]["NAME"].ToString().Trim();
            string sex_name = baseInfo.Rows[0]["SEX_NAME"].ToString().Trim();
            string reg_age = baseInfo.Rows[0]["REG_AGE"].ToString().Trim();
            string id = baseInfo.Rows[0]["BARCODE"].ToString().Trim();
            string identity_card = baseInfo.Rows[0]["IDENTITY_CARD"].ToString().Trim();
            string phone = baseInfo.Rows[0]["PHONE"].ToString().Trim();
            ccode = ccode == string.Empty ? "-" : ccode;
            name = name == string.Empty ? "-" : name;
            sex_name = sex_name == string.Empty ? "-" : sex_name;
            reg_age = reg_age == string.Empty ? "-" : reg_age;
            id = id == string.Empty ? "-" : id;
            identity_card = identity_card == string.Empty ? "-" : identity_card;
            phone = phone == string.Empty ? "-" : phone;

            // The fields are joined with "@$" in the order ccode, name, sex, age, barcode, id
            // card, phone. Example: ccode "C1" with an empty name gives "C1@$-@$...".
            string strInfo = string.Format("{0}@${1}@${2}@${3}@${4}@${5}@${6}", ccode, name, sex_name, reg_age, id, identity_card, phone);

            checkResult.BaseInfo = strInfo;
            //获取异常的检查项目
            DataTable checkAllerrItemDate = GetKHCheckAllerrItemDate(reg_id);
            string xValue = string.Empty;
            string xKS = string.Empty;
            string yItem = string.Empty;
            string yResult = string.Empty;
            string yResultState = string.Empty;
            string yResultRange = string.Empty;
            string yResultUnit = string.Empty;
            // Each abnormal row yields six "@$"-separated fields: department, item, result, state,
            // range in parentheses, and unit, with "-" standing in for any empty field. Rows are
            // joined with "#&".
            for (int i = 0; i < checkAllerrItemDate.Rows.Count; i++)
            {
                xKS=checkAllerrItemDate.Rows[i]["科室名称"].ToString();
                yItem = checkAllerrItemDate.Rows[i]["项目名称"].ToString();
                yResult = checkAllerrItemDate.Rows[i]["检查结果"].ToString();
                yResultState = checkAllerrItemDate.Rows[i]["RESULT_STATE"].ToString();
                yResultRange = checkAllerrItemDate.Rows[i]["参考范围"].ToString();
                yResultUnit = checkAllerrItemDate.Rows[i]["单位"].ToString();
                xKS = xKS == string.Empty ? "-" : xKS;
                yItem = yItem == string.Empty ? "-" : yItem;
                yResult = yResult == string.Empty ? "-" : yResult;
                yResultState = yResultState == string.Empty ? "-" : yResultState;
                yResultRange = yResultRange == string.Empty ? "-" : yResultRange;
                yResultUnit = yResultUnit == string.Empty ? "-" : yResultUnit;
                xValue += string.Format("{0}@${1}@${2}@${3}@$({4})@${5}", xKS,yItem, yResult, yResultState, yResultRange, yResultUnit);

                xValue += "#&";
            }
            // Removes the last two characters, the trailing "#&". The list stays empty when there
            // is no abnormal item.
            if (xValue != string.Empty)
            {
                xValue = xValue.Remove(xValue.Length - 2);
            }
            checkResult.Abnormal = xValue;
            //获取相关建议
            DataTable adviceByReg_id = new Zj_main_checkBF().GetAdviceByReg_id(reg_id);
            string adviceList = string.Empty;
            // Advice entries are also joined with "#&", and the final two-character separator is
            // removed.
            for (int i = 0; i < adviceByReg_id.Rows.Count; i++)
            {
                adviceList += adviceByReg_id.Rows[i]["CHECK_RESULT"].ToString();
                adviceList += "#&";
            }
            if (adviceList != string.Empty)
            {
                adviceList = adviceList.Remove(adviceList.Length - 2);
            }
            checkResult.MainZS = adviceList;
            clientObjec = Newtonsoft.Json.JsonConvert.SerializeObject(checkResult);

            // name and id are the values after the "-" substitution, so the row shows "-" for a
            // missing name or barcode.
            DataRow dr = dt.NewRow();
            dr["姓名"] = name;
            dr["预约单号"] = id;
            dr["内容"] = clientObjec;
            
            return dr;
        }
        /// <summary>
        /// 获取科室检查项目结果，根据体检登记ID （主检医生显示异常检查结果用检查项目）
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetKHCheckAllerrItemDate(int reg_id)
        {
            Query_sys_para_lstBF qs = new Query_sys_para_lstBF();
            bool isParPry = qs.TiJLR_IsPayCanCheck();//是否根据收费状态显示项目
            // decode shows errreslut when it is not NULL and falls back to check_rusult, under the
            // header 检查结果. A row must be checked, have a flag id other than 1, and have is_giveup
            // other than 1. A NULL flag id or NULL is_giveup also drops the row, because a
            // comparison with NULL is never true in SQL.
            string sqlstr =
                "select  ksname 科室名称,item_name 项目名称,decode (errreslut,null,check_rusult,errreslut) 检查结果,result_state  ,DownAndUp 参考范围,Unit 单位  from v_kh_check_items where reg_id = :reg_id"
                             + " and is_checked =1 and check_result_flag_id<>1 and is_giveup<>1  and ( item_type_id=1 or item_type_id=2 ) "
                             + " order by kswindow_place ,window_place";


            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 获取科室检查项目结果，根据历史体检登记ID （主检医生显示历史体检结果用检查项目）
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="ksnameid"></param>
        /// <returns></returns>
        public DataTable GetKHCheckLiShiItemDate(int cid, int ksnameid)
        {
            // Stays null when the client has no registration.
            DataTable dt = null;
            //查询出本人历次体检的检查条码号（预约码）
            string str = "select barcode from tj_regist where cid=:cid order by check_times";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, str, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, str);
            oda.Close();
            DataTable dtrq = ds.Tables[0];

            if (dtrq.Rows.Count > 0)
            {
                string sql = "";
                for (int i = 0; i < dtrq.Rows.Count; i++)
                {
                    // ksnameid is concatenated and the barcode is bound; getdocname turns
                    // modify_by into the doctor's name. Within each visit, rows are sorted newest
                    // check_time first, then by window_place.
                    sql = "select check_time 检查时间 ,check_result_flag_name 是否异常,barcode 体检号,ksname  科室名称,item_name 项目名称," +
                          "check_rusult 检查结果,errreslut 生成小结内容, result_state 结果状态, getdocname(modify_by) 检查人 from " +
                          " v_kh_check_items_lstjjg where barcode =:barcode and ksnameid =" + ksnameid + "   order by check_time desc,window_place asc";
                    QueryParameterCollection coll1 = new QueryParameterCollection();
                    coll1.Add("barcode", dtrq.Rows[i]["barcode"].ToString(), DbType.String);
                    DataSet ds1 = new DataSet();
                    oda.Open();
                    if (coll1.Count > 0)
                    {
                        ds1 = oda.ExecuteDataset(CommandType.Text, sql, coll1);
                    }
                    else
                        ds1 = oda.ExecuteDataset(CommandType.Text, sql);
                    oda.Close();

                    // The first visit's table becomes the result, and later visits are appended
                    // row by row, matched by column position.
                    if (i == 0)
                    {
                        dt = ds1.Tables[0];
                    }
                    else
                    {

                        for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                        {
                            DataRow dr = dt.NewRow();
                            for (int k = 0; k < ds1.Tables[0].Columns.Count; k++)
                            {
                                dr[k] = ds1.Tables[0].Rows[j][k];
                            }
                            dt.Rows.Add(dr);
                        }

                    }
                }
            }

            return dt;
        }
        /// <summary>
        /// 根据客户编号获取体检照片数据
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public DataTable GetClientHistoryPhoto(int cid)
        {
            // cid is formatted into the text. Title joins the barcode, the creation day as
            // yyyy-MM-dd and the worker name, with two spaces between each, and rows come newest
            // first.
            string sqlstr = string.Format(" select BARCODE,WORKER_NAME,CREATETIME,PHOTO,FILE_NAME,PACS_HIT,FTPUSERID,FTPPASSWORD,BARCODE || '  ' || to_char(CREATETIME,'yyyy-MM-dd') || '  ' || WORKER_NAME as Title,imagesavetype,imagetype from v_clientphoto_history where cid={0} order by createtime desc ", cid);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据客户编号和科室id获取科室小结
        /// </summary>
        /// <param name="ksnameid">科室id</param>
        /// <param name="cid">客户编号</param>
        /// <returns></returns>
        public DataTable GetKhKsLiShiSummarys(int cid, int ksnameid)
        {
            // Past summaries of one department for the client, excluding rows whose flag id is 1,
            // in configured place order.
            string sqlstr = "select barcode 体检号,modify_time 检查时间,ksname 科室名称, sum_content 小结内容,memo 建议,is_abnormity 是否异常,real_name 检查医生 from v_tj_ks_summary where cid = :cid and ksnameid = :ksnameid and  check_result_flag_id<>1  order by place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);
            coll.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据客户编号的科室小结
        /// </summary>
        /// <param name="cid">客户编号</param>
        /// <returns></returns>
        public DataTable GetKhKSAllSummarys(int cid)
        {
            // Sorted by department window, then by newest modify_time within each department, then
            // by place.
            string sqlstr = "select barcode 预约单号,modify_time 检查时间,is_abnormity 是否异常,ksname 科室名称, sum_content 小结内容,memo 建议,real_name 检查医生 from v_tj_ks_summary where cid = :cid  order by window_place,modify_time desc, place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("cid", cid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取重要阳性结果
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetChangGuiItemDate(int reg_id)
        {
            // Keeps items whose node meaning type is 2 and that are type 1 or paid type 2, in item
            // window order.
            string sqlstr = @"select ksname as 科室, V_TJ_CHECK_ITEMS.item_name as 项目名称,V_TJ_CHECK_ITEMS.check_rusult  as 检查结果  from V_TJ_CHECK_ITEMS,xm_item_node_type 
            where reg_id=:reg_id and  xm_item_node_type.item_id=V_TJ_CHECK_ITEMS.item_id and xm_item_node_type.note_meaning_type_id=2  and ( item_type_id=1 or(item_type_id=2 and is_pay=1) ) order by V_TJ_CHECK_ITEMS.window_place";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 是否支持体检结果录入的收费项目检查
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public bool TiJLR_IsPayCanCheck(int regid)
        {
            // GetTj_Check_ItemIsPayByReg_Id returns one count(*) cell, and any count other than 0
            // of items with IS_PAY 1 gives true. Example: 3 paid items give "3", so the method
            // returns true.
            DataTable dt = GetTj_Check_ItemIsPayByReg_Id(regid, 1);
            if (dt.Rows[0][0].ToString() != "0")
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// 获取收费项目是否收费
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public bool Get_TiJLR_IsPayAllCanCheck(int regid)
        {
            // The same test with IS_PAY 0: true when at least one item has IS_PAY 0. Items with
            // NULL IS_PAY match neither this count nor the paid count.
            DataTable dt = GetTj_Check_ItemIsPayByReg_Id(regid, 0);
            if (dt.Rows[0][0].ToString() != "0")
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// 根据体检登记ID　收费状态获取数据
        /// </summary>
        /// <param name="reg_id">体检登记ID</param>
        /// <param name="is_pay">收费状态（1，收费 0 ,未收费）</param>
        /// <returns></returns>
        public DataTable GetTj_Check_ItemIsPayByReg_Id(int reg_id,int is_pay)
        {
            // count(*) always returns a single row, so callers can read Rows[0][0] without
            // checking for rows.
            string sqlstr = "select count(*)  from tj_check_item where REG_ID = :reg_id and IS_PAY = :is_pay";

            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            coll.Add("is_pay",is_pay,DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);

            oda.Close();
            return ds.Tables[0];

        }
        /// <summary>
        /// 通过条码判断是否收费才能检查
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool TiJLR_IsPayCanCheck(string barcode)
        {
            // Looks up the registration by barcode first. An unknown barcode, or one tied to
            // several registrations, returns false without counting items.
            DataTable dt = GetTj_registByBarCode(barcode);
            if (dt!=null && dt.Rows.Count == 1)
            {
                int regid = Convert.ToInt32(dt.Rows[0]["REG_ID"]);
                DataTable dt2 = GetTj_Check_ItemIsPayByReg_Id(regid, 1);
                if (dt2.Rows[0][0].ToString() != "0")
                {
                    return true;
                }
            }
            return false;
        }

        public DataTable NotCheckKsAndItem(string regIdString)
        {
            // regIdString is pasted inside IN(...), so it must be a comma-separated list of ids
            // such as "12,15". Lists every unchecked item of department node type 1 with the
            // client's name, ordered by registration and department window.
            string sqlstr = "select v_tj_check_items.barcode as 体检号,kh_client.name as 姓名, v_tj_check_items.ksname as 科室,item_name as 项目  from v_tj_check_items " +
                             ",  xm_item_node_type  ,kh_client where ksnameid=xm_item_node_type.item_id and kh_client.cid = v_tj_check_items.cid and reg_id in(" + regIdString + ") and is_checked = 0 and xm_item_node_type.note_meaning_type_id=1" +
                             " and (item_type_id=1 or item_type_id=2 )  order by reg_id, kswindow_place ";
            return new QueryBF().GetTable(sqlstr); 
        }
        /// <summary>
        /// 科室小结查询，显示科室列表，待检查科室放在前面
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetKHYJWJKs(int reg_id)
        {
            Query_sys_para_lstBF qs = new Query_sys_para_lstBF();
            bool isPar = qs.TiJLR_IsPayCanCheck();//是否根据收费状态显示项目
            // The registration's barcode is fetched through QueryBF for the group and client-class
            // checks below.
            string barcode = new QueryBF().GetScalar("select barcode,reg_id from tj_regist t where t.reg_id=" + reg_id);
            string sqlstr = "";
            if (isPar)//是否根据收费状态显示项目
            {
                bool isTwo = new AccountBF().IsGroupReg(barcode);//判断是否为两元店
                bool isFloatPayTJ = qs.Get_ShouF_IsTjByPaywithGroup();//两元店项目背景设置
                //免费体检的不管在那个体检窗口，都需要体检全部项目
                bool isFreeTJ = false;
                // A client class whose memo equals "免费" marks a free check-up. The barcode is
                // quoted into the text.
                if (new QueryBF().GetScalar("select k.memo from ka_client_class k,kh_client c,tj_regist t where k.client_class_id=c.client_class_id and c.cid=t.cid and barcode= '" + barcode + "'") == "免费")
                {
                    isFreeTJ = true;
                }

                // Only the last branch below filters on is_pay, and the free and group branches
                // use the same text as the branch taken when the parameter is off. So a parameter
                // that is off, a free client, or a group registration with the group setting off
                // all show every type-1 and type-2 department; in every other case type-2 items
                // count only when paid.
                if (isFreeTJ) 
                {
                    // Each department gets its state from GetKsCheckState_GZL, and rows are sorted
                    // by that state text descending, then by kswindow_place.
                    sqlstr = @"select distinct (ksname),GetKsCheckState_GZL(:reg_id,ksnameid) state ,kswindow_place,ksnameid from v_tj_check_items  
                            INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id where reg_id=:reg_id and xm_item_node_type.note_meaning_type_id=1 
                            and (item_type_id=1 or item_type_id=2 ) 
                            and v_tj_check_items.comid not in (select com_id from tj_notShowTipComList)
                            order by state desc,kswindow_place";
                }
                else if (isTwo && !isFloatPayTJ) //如果是两元店的不作限制，直接显示所有科室
                {
                    sqlstr = @"select distinct (ksname),GetKsCheckState_GZL(:reg_id,ksnameid) state ,kswindow_place,ksnameid from v_tj_check_items  
                            INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id where reg_id=:reg_id and xm_item_node_type.note_meaning_type_id=1 
                            and (item_type_id=1 or item_type_id=2 ) 
                            and v_tj_check_items.comid not in (select com_id from tj_notShowTipComList)
                            order by state desc,kswindow_place";
                }
                else
                {
                    sqlstr = @"select distinct (ksname),GetKsCheckState_GZL(:reg_id,ksnameid) state ,kswindow_place,ksnameid from v_tj_check_items  
                            INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id where reg_id=:reg_id and xm_item_node_type.note_meaning_type_id=1 
                            and (item_type_id=1 or(item_type_id=2 and is_pay=1))
                            and v_tj_check_items.comid not in (select com_id from tj_notShowTipComList)
                            order by state desc,kswindow_place";
                }
            }
            else
            {
                sqlstr = @"select distinct (ksname),GetKsCheckState_GZL(:reg_id,ksnameid) state ,kswindow_place,ksnameid from v_tj_check_items  
                        INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id where reg_id=:reg_id and xm_item_node_type.note_meaning_type_id=1 
                        and (item_type_id=1 or item_type_id=2 ) 
                        and v_tj_check_items.comid not in (select com_id from tj_notShowTipComList)
                        order by state desc,kswindow_place";
            }
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            // The rows are copied into a new table with display headers. Columns.Add(name) creates
            // string columns, so the state, id and place all arrive as text.
            DataTable KsTable = new DataTable();

            KsTable.Columns.Add("科室");
            KsTable.Columns.Add("体检状态");
            KsTable.Columns.Add("ksid");
            KsTable.Columns.Add("位置");
            for(int i=0;i<ds.Tables[0].Rows.Count;i++)
            {
                DataRow dr=KsTable.NewRow();
                dr["体检状态"]=ds.Tables[0].Rows[i]["state"].ToString();
                dr["科室"]=ds.Tables[0].Rows[i]["ksname"].ToString();
                dr["ksid"]=ds.Tables[0].Rows[i]["ksnameid"].ToString();
                dr["位置"]=ds.Tables[0].Rows[i]["kswindow_place"].ToString();
                KsTable.Rows.Add(dr);
            }
            

            return KsTable;
        }

        /// <summary>
        /// 获取检查项目结果，根据体检登记ID
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetKHCheckAllItemDate(int reg_id)
        {
            Query_sys_para_lstBF qs = new Query_sys_para_lstBF();
            bool isPar = qs.TiJLR_IsPayCanCheck();//是否根据收费状态显示项目

            string barcode = new QueryBF().GetScalar("select barcode,reg_id from tj_regist t where t.reg_id=" + reg_id);
            string sqlstr = "";

            // Makes the same decision as GetKHYJWJKs: only the final branch limits type-2 items to
            // paid ones, and the other three read every checked type-1 and type-2 item.
            if (isPar) //是否根据收费状态显示项目
            {
                bool isTwo = new AccountBF().IsGroupReg(barcode);//判断是否为两元店
                bool isFloatPayTJ = qs.Get_ShouF_IsTjByPaywithGroup();//两元店项目背景设置
                bool isFree = false;
                if (new QueryBF().GetScalar("select k.memo from ka_client_class k,kh_client c,tj_regist t where k.client_class_id=c.client_class_id and c.cid=t.cid and barcode= '"+barcode+"'") == "免费")
                {
                    isFree = true;
                }
                if (isFree)
                {
                    sqlstr = "select  ksname 科室名称,item_name 项目名称,check_result_flag_name 是否异常, check_rusult 检查结果,errreslut 生成小结内容,result_state 结果状态,DownAndUp 参考范围, create_by 录入人, modify_by 检查人,check_time as 时间 from v_kh_check_items where reg_id = :reg_id and is_checked =1 and ( item_type_id=1 or item_type_id=2  ) order by kswindow_place ,window_place";
                }
                else if (isTwo && !isFloatPayTJ) //如果是两元店的不作限制，直接显示所有科室
                {
                    sqlstr = "select  ksname 科室名称,item_name 项目名称,check_result_flag_name 是否异常,check_rusult 检查结果,errreslut 生成小结内容, result_state 结果状态,DownAndUp 参考范围, create_by 录入人,modify_by 检查人,check_time as 时间 from v_kh_check_items where reg_id = :reg_id and is_checked =1 and ( item_type_id=1 or item_type_id=2  ) order by kswindow_place ,window_place";

                }
                else
                {
                    sqlstr = "select  ksname 科室名称,item_name 项目名称,check_result_flag_name 是否异常,check_rusult 检查结果,errreslut 生成小结内容,result_state 结果状态,DownAndUp 参考范围, create_by 录入人, modify_by 检查人,check_time as 时间 from v_kh_check_items where reg_id = :reg_id and is_checked =1 and ( item_type_id=1 or(item_type_id=2 and is_pay=1) ) order by kswindow_place ,window_place";
                }                
            }
            else
            {
                sqlstr = "select  ksname 科室名称,item_name 项目名称,check_result_flag_name 是否异常, check_rusult 检查结果,errreslut 生成小结内容,result_state 结果状态,DownAndUp 参考范围, create_by 录入人,modify_by 检查人,check_time as 时间 from v_kh_check_items where reg_id = :reg_id and is_checked =1 and ( item_type_id=1 or item_type_id=2  ) order by kswindow_place ,window_place";

            }

            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();

            if (coll.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, coll);
            }
            else
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据开始时间结束时间科室id查询科室检查量
        /// </summary>
        /// <param name="ksid">科室id</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public DataTable GetKsCheckedDetail(int ksid, string startDate, string endDate)
        {
            
            //查询全部
            string yy_sql = string.Empty;
            string sql_sum = string.Empty;
            // ksid 0 means every department. Any other value adds the department filter to both
            // queries, as ksnameid in the first and as item_id in the summary table.
            if (ksid != 0)
            {
                yy_sql = " and ksnameid=" + ksid;
                sql_sum = " and item_id= " + ksid;
            }

            // Counts distinct registrations per department among those checked in between the two
            // yyyy-MM-dd strings, compared as text. YesCount starts at 0 and NoCount at AllCount,
            // so a department with no summaries keeps those values.
            string sqlstr = " select distinct ksnameid ,ksname, count(distinct(reg_id)) as AllCount,0 as YesCount,count(distinct(reg_id))  as NoCount from v_kh_check_ksnames " +
                            "  INNER JOIN xm_worker_item on ksnameid=xm_worker_item.item_id " +
                            "  INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id  "+
                            "  where reg_id in( select reg_id from tj_check_in where to_char(check_in_date,'yyyy-MM-dd') >=:startDate  " +
                            "  and to_char(check_in_date,'yyyy-MM-dd') <= :endDate    ) " +
                            " and xm_item_node_type.note_meaning_type_id=1 " + yy_sql + " group by ksnameid,ksname ";



            // Counts summary rows per department (item_id) created in the same date range. This
            // count is not distinct by registration.
            string sqlsum = "  select distinct item_id as ksnameid, count(reg_id) as YesCount from tj_ks_summary " +
                              " where to_char(create_time,'yyyy-MM-dd') >=:startDate and  to_char(create_time,'yyyy-MM-dd') <=:endDate" +
                              sql_sum +
                              " group by item_id ";

            // One collection serves both queries, since each uses exactly :startDate and :endDate.
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("startDate", startDate, DbType.String);
            coll.Add("endDate", endDate, DbType.String);


            DataTable dtCheck = oda.ExecuteDataset(CommandType.Text, sqlstr, coll).Tables[0];
            DataTable dtSum = oda.ExecuteDataset(CommandType.Text, sqlsum, coll).Tables[0];

            // Departments are matched by comparing ksnameid as text, and the inner loop stops at
            // the first match. Example: AllCount 20 and a summary count of 15 set YesCount to 15
            // and NoCount to 5.
            for (int k = 0; k < dtCheck.Rows.Count; k++)
            {
                for (int f = 0; f < dtSum.Rows.Count; f++)
                {
                    if (dtCheck.Rows[k]["ksnameid"].ToString() == dtSum.Rows[f]["ksnameid"].ToString())
                    {
                        dtCheck.Rows[k]["YesCount"] = dtSum.Rows[f]["YesCount"];
                        dtCheck.Rows[k]["NoCount"] = Convert.ToInt32(dtCheck.Rows[k]["AllCount"]) - Convert.ToInt32(dtSum.Rows[f]["YesCount"]);
                        break;
                    }
                }
            }

            return dtCheck;
        }
        /// <summary>
        /// 根据体检登记ID，科室ID 和重要阳性结果等插入到重要阳性结果表中
        /// </summary>
        /// <param name="p_reg_id"></param>
        /// <param name="p_item_id"></param>
        /// <param name="p_modify_by"></param>
        /// <param name="p_ks_id"></param>
        public void Ins_tj_person_zyyx(int p_reg_id, int p_item_id,string p_check_result,string p_error_result,int p_jb_zyyxzb_type_id,int p_modify_by, int p_ks_id, string p_ks_name, string p_item_name)
        {
            // p_flag is the procedure's status output. "0" means success, and any other text is
            // raised as an Exception whose message carries it.
            string strFlag = "0";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("p_reg_id", p_reg_id, DbType.Int32);
            coll.Add("p_item_id", p_item_id, DbType.Int32);
            coll.Add("p_ks_id",p_ks_id,DbType.Int32);
            coll.Add("p_check_result",p_check_result,DbType.String);
            coll.Add("p_error_result",p_error_result,DbType.String);
            coll.Add("p_jb_zyyxzb_type_id",p_jb_zyyxzb_type_id,DbType.Int32);
            coll.Add("p_modify_by", p_modify_by, DbType.Int32);
            coll.Add("p_ks_name", p_ks_name, DbType.String);
            coll.Add("p_item_name", p_item_name, DbType.String);
            coll.Add("p_flag", strFlag, DbType.String);

            // Marked as output with room for 100 characters before execution, so the procedure's
            // value can be read back from the same parameter.
            coll["p_flag"].Direction = ParameterDirection.Output;
            coll["p_flag"].Size = 100;

            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_person_zyyx", coll);
            // Read after the call returns and before Close, taking the procedure's value from the
            // output parameter.
            strFlag = (coll["p_flag"].Value).ToString();
            oda.Close();

            if (strFlag != "0")
            {
                throw new Exception("保存重要阳性结果报错：" + strFlag);
            }
        }
        #region 删除
        /// <summary>
        /// 根据体检登id和科室ID删除重要阳性结果
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="ksid"></param>
        public void Del_tj_person_zyyx(int reg_id, int ksid)
        {
            // reg_id and ksid are concatenated into the text. One statement, run through QueryBF,
            // removes every important-positive row for that registration and department.
            new QueryBF().execSql("delete TJ_PERSON_ZYYX t where t.reg_id=" + reg_id + " and t.ks_id=" + ksid);
        }
        #endregion
         /// <summary>
        /// 根据体检登记ID 获取组合信息/*得到没有检查完的组合*/
        /// </summary>
        /// <param name="reg_Id">体检登记ID</param>
        /// <returns></returns>
        public DataTable GetComListByRegId(int reg_Id)
        {
            #region 组合普通状态
            // UNION puts a pseudo-row with com_id 0 and the name '全部' next to the registration's
            // combinations, leaving out those listed in tj_notShowTipComList. reg_Id is
            // concatenated into the text.
            string sqlstr = " select 0 as com_id,'全部' as 组合名称,'' as 检查状态 from dual " +
                            "union " +
                            "select com_id,com_name as 组合名称,t.is_checked_china as 检查状态 from v_tj_person_meal t " +
                            "where t.reg_id ="+reg_Id +
                            " and t.com_id not in (select com_id from tj_notShowTipComList) " ;
            #endregion

            // Runs through the overload that takes only the text; this method does not open or
            // close oda.
            return oda.ExecuteDataset(sqlstr).Tables[0];
        }
        /// <summary>
        /// 根据体检登记ID 获取项目
        /// </summary>
        /// <param name="reg_Id">体检登记ID</param>
        /// <returns></returns>
        public DataTable GetItemListByRegId(int reg_Id)
        {
          // decode maps is_giveup 1 to '放弃' and 0 to empty, and is_checked 1 to '已检' and 0 to
          // '未检'; other values and NULL give NULL. 特殊项目 shows '是' when the item is listed in
          // tj_notCheckItemSameChecked.
          string sqlstr = " select comid, ksname as 科室,item_name as 项目名称,check_rusult as 检查结果, DownAndUp as 参考范围,errreslut as 小结内容," +
                          " check_result_flag_name as 是否正常," +
                          " decode(is_giveup,1,'放弃',0,'') as 放弃," +
                          " decode(is_checked,1,'已检',0,'未检') as 检查状态,first_check_date as 检查时间, " +
                          " decode((select count(*) from tj_notCheckItemSameChecked where item_id=V_KH_CHECK_ITEMS_WorkStation.item_id),0,'','是') as 特殊项目" +
                          " from V_KH_CHECK_ITEMS_WorkStation" +
                          " where reg_id = "+ reg_Id+" order by kswindow_place,window_place ";

            return oda.ExecuteDataset(sqlstr).Tables[0];
        }
        /// <summary>
        /// 科室是否检查完成
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <param name="ks_Id"></param>
        /// <returns></returns>
        public bool IsFinishedKs(int reg_Id, int ks_Id)
        {
            bool flag = false;
            // Counts the department's items with is_checked 0, and zero means finished. A
            // department with no items, or whose items all have NULL is_checked, also counts as
            // finished, because none of them match is_checked=0.
            string sqlstr = string.Format("  select count(*) from V_KH_CHECK_ITEMS_WorkStation t where t.is_checked=0 and t.ksnameid={0} and t.reg_id={1} ", ks_Id, reg_Id);
            DataTable dt = oda.ExecuteDataset(sqlstr).Tables[0];
            string _flag = dt.Rows[0][0].ToString().Trim();
            if (Convert.ToInt32(_flag) > 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }
       /// <summary>
        /// 二：获取错误的数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetErrorSummary()
        {
            //查找错误的数据
            string sqlstr = " select t.ks_sumary_detail_id,t.ks_summary_id,t.sum_content from tj_ks_sumary_detail t where t.is_abnormity<>1 " +
                            "and (t.sum_content like '%:-%' or t.sum_content like '%:(-)%') "+
                            " order by t.ks_summary_id";
            // Returns detail rows not flagged abnormal whose text contains ':-' or ':(-)', ordered
            // by summary id. This table, with its numeric ks_summary_id, is the shape RepairRecord
            // reads.
            DataTable dt = oda.ExecuteDataset(sqlstr).Tables[0];

            return dt;
        }
        /// <summary>
        /// 三：修复记录
        /// </summary>
        public string RepairRecord(DataTable tempSummaryDetail)
        {
            //取出ks_summary_id 再到tj_summary_detail查询
            var q = from g in tempSummaryDetail.AsEnumerable()
                    group g by g.Field<decimal>("ks_summary_id") into s
                    select new { ks_summary_id = s.Key, list = s };
            string returnStr = string.Empty;
            string sqlstr = string.Empty;
            // Rows are grouped by ks_summary_id, which is read with Field<decimal>, so that column
            // must hold decimal values or InvalidCastException is thrown.
            foreach (var item in q)
            {
                int ks_summary_id = Convert.ToInt32(item.ks_summary_id);
                // Finds the department (item_id) and registration that own the summary; a summary
                // id with no row here skips its whole group.
                sqlstr = string.Format(" select t.item_id,t.reg_id from tj_ks_summary t where  t.ks_summary_id ={0} ", ks_summary_id);
                DataTable dtSummary = oda.ExecuteDataset(sqlstr).Tables[0];
                if (dtSummary.Rows.Count > 0)
                {
                    int item_id = Convert.ToInt32(dtSummary.Rows[0]["item_id"]);
                    int reg_id = Convert.ToInt32(dtSummary.Rows[0]["reg_id"]);
                    // Loads every item of that registration and department whose flag id is not 1,
                    // to serve as candidates for rebuilding the text.
                    sqlstr = string.Format(@" select t.item_id,t.item_name,t.check_rusult, t.ksnameid,t.ksname from v_tj_check_items t 
                                where t.check_result_flag_id <> 1
                                and t.reg_id = {0}
                                and t.ksnameid = {1} ", reg_id, item_id);
                    DataTable dtAllerrItem = oda.ExecuteDataset(sqlstr).Tables[0];
                    // Select filters the input table again for this group, which yields the same
                    // rows the grouping collected.
                    DataRow[] arrDetail = tempSummaryDetail.Select(string.Format(" ks_summary_id={0} ",ks_summary_id));
                    for (int j = 0; j < arrDetail.Length; j++)
                    {
                        int ks_sumary_detail_id = Convert.ToInt32(arrDetail[j]["ks_sumary_detail_id"]);
                        // The text before the first ':' is taken as the item name. A text with no
                        // colon splits into one part and is skipped.
                        string[] sum_content = arrDetail[j]["sum_content"].ToString().Trim().Split(':');
                        if (sum_content.Length > 1)
                        {
                            string Name = sum_content[0].Trim();
                            for (int i = 0; i < dtAllerrItem.Rows.Count; i++)
                            {
                                string item_name = dtAllerrItem.Rows[i]["item_name"].ToString().Trim();
                                string check_rusult = dtAllerrItem.Rows[i]["check_rusult"].ToString().Trim();
                                // Only the first item with a matching name is used, because the
                                // break below ends the search.
                                if (Name == item_name)
                                {
                                    // SET reads the pre-update values, so memo receives the old
                                    // sum_content while sum_content becomes "name:result".
                                    // Example: "X:-" with item X whose result is 12 leaves memo
                                    // "X:-" and sum_content "X:12".
                                    sqlstr = " update tj_ks_sumary_detail t set t.memo= t.sum_content,t.sum_content = :sum_content where t.ks_sumary_detail_id =:ks_sumary_detail_id ";
                                    QueryParameterCollection coll = new QueryParameterCollection();
                                    coll.Add("sum_content", string.Format("{0}:{1}", item_name, check_rusult), DbType.String);
                                    coll.Add("ks_sumary_detail_id", ks_sumary_detail_id, DbType.Int32);
                                    try
                                    {
                                        if (oda.IsClosed)
                                        {
                                            oda.Open();
                                        }
                                        oda.ExecuteNonQuery(CommandType.Text, sqlstr, coll);
                                    }
                                    catch (Exception)
                                    {
                                        // A failed update does not stop the loop: its detail id
                                        // and a comma are added to the returned text, e.g.
                                        // "101,205,". An empty string means no update failed.
                                        returnStr += ks_sumary_detail_id.ToString();
                                        returnStr += ",";
                                    }
                                    finally
                                    {
                                        // The connection is closed after every update attempt,
                                        // whether it succeeded or not, and the IsClosed check
                                        // reopens it before the next one.
                                        oda.Close();
                                    }
                                    break;

                                }
                            }
                        }
                    }

                }

            }

            return returnStr;
        }
    }
}
