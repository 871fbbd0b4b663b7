/*
 * Manages the guide-sheet state of an examination registration in Oracle. It reads and writes
 * guide_b_state_id on tj_regist, lists items and combinations not yet checked, marks them given
 * up, and undoes that. Many methods first turn a barcode into reg_id through getRegIDByBarCode,
 * then run concatenated SQL. Reads go through the shared QueryBF field or a fresh QueryBF, and
 * updates go through the OracleDataAccess field, opened and closed around each statement. Item
 * changes in tj_check_item are followed by Upd_Tj_Pesion_meal_state_Back, which derives each
 * combination's is_checked in tj_person_meal from its items, so item updates must come before that
 * recomputation.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using Common;

namespace CheckUpBF
{
    public class GuideBackBF
    {
        /// <summary>
        /// Used for every UPDATE run directly in this class; each call site opens it just before
        /// ExecuteNonQuery and closes it right after, so no connection is held between methods.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// Shared reader for scalar and table lookups; several methods create their own QueryBF
        /// instead of using this one.
        /// </summary>
        QueryBF query;
        /// <summary>
        /// Only GetNotCheckKs uses this field, to fetch the table that is then turned into a
        /// string.
        /// </summary>
        Tj_ClientCheckBF clientCheckBF;
        Tools tools;

        /// <summary>
        /// Builds all four helpers eagerly, so each GuideBackBF instance holds its own data-access
        /// object and query helper.
        /// </summary>
        public GuideBackBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            clientCheckBF = new Tj_ClientCheckBF();
            tools = new Tools();
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; a null input returns null, and string concatenation then puts nothing
        /// between the quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 是否空白出表
        /// </summary>
        /// <param name="barCode">预约号</param>
        /// <returns>true/false</returns>
        public bool isBlankOuted(string barCode)
        {
            // Compares against 3, the value that Disuse and BlankOut write; whatever GetInt
            // returns for a missing barcode is compared the same way.
            int outState = query.GetInt("select guide_b_state_id from tj_regist where barcode = '" + EscapeSql(barCode) + "'");
            if (outState == 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same check as isBlankOuted but keyed by reg_id, which is an int and is concatenated
        /// without quotes.
        /// </summary>
        public bool isBlankOuted2(int regID)
        {
            int outState = query.GetInt("select guide_b_state_id from tj_regist where reg_id = " + regID);
            if (outState == 3)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 是否回收
        /// </summary>
        /// <param name="barCode">预约号</param>
        /// <returns></returns>
        public bool isBacked(string barCode)
        {
            // Compares against 2, the value written by Back and CancelBlankOut.
            int outState = query.GetInt("select guide_b_state_id from tj_regist where barcode = '" + EscapeSql(barCode) + "'");
            if (outState == 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same check as isBacked, keyed by reg_id instead of barcode.
        /// </summary>
        public bool isBacked2(int regID)
        {
            int outState = query.GetInt("select guide_b_state_id from tj_regist where reg_id = " + regID);
            if (outState == 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 回收
        /// </summary>
        /// <param name="barCode">预约号</param>
        /// <returns></returns>
        public bool Back(string barCode, int workID)
        {
            // Delegates to the shared state writer, so it succeeds only when exactly one tj_regist
            // row has that barcode.
            return Chanage_Guide_b_state_id(barCode, workID, "2");
        }

        /// <summary>
        /// Overload that also stores how the report will be collected; unlike the two-argument Back
        /// it queues a sync task on success.
        /// </summary>
        public bool Back(string barCode, int workID, int report_collection_method)
        {
            // Sets state 2, the collection method and modify_by in one statement; both int values
            // are concatenated directly.
            string sql = "update tj_regist set guide_b_state_id ="+2+" ,report_collection_method=" + 
                report_collection_method+",modify_by = " + workID + " where barcode = '" + EscapeSql(barCode) + "'";

            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            // The sync task is queued only when exactly one row changed; with zero or several
            // matches the update result stands but false is returned and nothing is queued.
            if (i == 1)
            {
                // reg_id is read again after the update because this overload does not look it up
                // beforehand; it is passed on as a string.
                string reg_Id =  new QueryBF().GetScalar("select t.reg_id from tj_regist t where t.barcode='" + EscapeSql(barCode) + "'");
                new WX_SYNCHRONOUS_DATA_BF().AddTJRegistTask("101", "回收指引单已回收", reg_Id);
                return true;
            }
            else
            {
                return false;
            }
           
        }
        /// <summary>
        /// 作废
        /// </summary>
        /// <param name="barCode"></param>
        /// <param name="workID"></param>
        /// <returns></returns>
        public bool Disuse(string barCode, int workID)
        {
            return Chanage_Guide_b_state_id(barCode, workID, "3");
        }


        /// <summary>
        /// Common writer for Back and Disuse. stateid is concatenated unquoted, so it must be a
        /// numeric text such as "2" or "3". It returns true only for exactly one affected row, e.g.
        /// duplicate barcodes give 2 rows and false even though both rows were changed.
        /// </summary>
        private bool Chanage_Guide_b_state_id(string barCode, int workID, string stateid)
        {
 
            string sql = "update tj_regist set guide_b_state_id ="+stateid+" ,modify_by = " + workID + " where barcode = '" + EscapeSql(barCode) + "'";
            
            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 取消回收
        /// </summary>
        /// <param name="barCode"></param>
        /// <param name="workID"></param>
        /// <returns></returns>
        public bool CancelBack(string barCode, int workID)
        {
            // Undoes a collection for one barcode. It resets the registration state, restores
            // auto-abandoned items to unchecked, recomputes the affected combinations, then
            // reverts remaining combinations still at 3. Any exception makes it return false, and
            // it returns true whatever the row counts were.
            try {
            // reg_id is needed because every later statement is keyed by reg_id rather than
            // barcode.
            int reg_id = getRegIDByBarCode(barCode);
            // State 1 is the value GuideWeiHistory filters on.
            string sql = "update tj_regist set guide_b_state_id = 1 " +" ,modify_by = " + workID + " where barcode = '" + EscapeSql(barCode) + "'";
            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();

            // This list must be read before the item updates below. It selects combinations having
            // items with IS_GIVEUP = 1, and those flags are cleared next. Read afterwards, it
            // would come back empty and no combination state would be recomputed.
            System.Data.DataTable dt = new QueryBF().GetTable(@"select distinct com_id from v_tj_check_items_back " +
                " INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id " +
                " where get_kstypename_by_item_id(V_TJ_CHECK_ITEMS_back.item_id) <> get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室')) "
                  + " and  reg_id = " + reg_id + "  and nvl(IS_GIVEUP,0) =1 " +
                  " and nvl(mark_checked,0)<>1 " +
                  "  and xm_item_node_type.note_meaning_type_id=1 and  window_type_id <> 2");

            
            //将未检和弃检项目状态回收
            sql = @" update tj_check_item " +
                  " set check_rusult = '', is_checked =0, is_giveup = 0 ,CHECK_RESULT_FLAG_ID=1" +
                  " where check_rusult = '自动放弃' "+
                  "   and reg_id = " + reg_id;
            // First reset targets items whose result text is '自动放弃', the value the GiveUp methods
            // write when a result is filled in.
            oda.Open();
            i = oda.ExecuteNonQuery(sql);
            oda.Close();


             // Second reset covers items given up with an empty result (check_rusult null,
             // is_checked 1, is_giveup 1), the form written when IsFillCheckResult is false.
             // Oracle stores '' as NULL, so this matches those rows.
             sql = @" update tj_check_item " +
                      " set check_rusult = '', is_checked =0, is_giveup = 0 ,CHECK_RESULT_FLAG_ID=1" +
                      " where check_rusult is null and is_checked=1 and is_giveup=1" +
                      " and reg_id = " + reg_id;
            oda.Open();
            i = oda.ExecuteNonQuery(sql);
            oda.Close();

            int com_Id = 0;
            // Recomputes each combination's tj_person_meal state from its now-reset items. A
            // combination whose items all became unchecked drops to 0.
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                com_Id = Convert.ToInt32(dr["com_id"].ToString());
                Upd_Tj_Pesion_meal_state_Back(reg_id, com_Id);
            }

            //将弃检组合的CHECKED由3改回0
            sql = string.Format("update TJ_PERSON_MEAL set is_checked = 0 where reg_id = {0} and is_checked = 3", reg_id);
            oda.Open();
            i = oda.ExecuteNonQuery(sql);
            oda.Close();

            // Queued only on the non-exception path, after all database changes above have run.
            new WX_SYNCHRONOUS_DATA_BF().AddTJRegistTask("102", "回收指引单取消回收", reg_id.ToString());

            return true;
            } catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 取消签到
        /// </summary>
        /// <param name="barCode"></param>
        /// <param name="workID"></param>
        /// <returns></returns>
        public bool CancelQD(string barCode, int workID)
        {
            // Only resets AUDITING_STATE_ID to 1 for the barcode. The reg_id lookup and row count
            // are not used in the result, and any exception yields false.
            try
            {
                int reg_id = getRegIDByBarCode(barCode);
                string sql = "update tj_regist set AUDITING_STATE_ID = 1 " + " ,modify_by = " + workID + " where barcode = '" + EscapeSql(barCode) + "'";
                oda.Open();
                int i = oda.ExecuteNonQuery(sql);
                oda.Close();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }


        }


        /// <summary>
        /// Writes state 3 like Disuse, returning true only when exactly one row changed; the reg_id
        /// looked up first is not used in the update.
        /// </summary>
        public bool BlankOut(string barCode, int workID)
        {
            int reg_id = getRegIDByBarCode(barCode);
            string sql = "update tj_regist set guide_b_state_id = 3 " + " ,modify_by = " + workID + " where barcode = '" + EscapeSql(barCode) + "'";
            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Moves state 3 back to 2 without checking the current value, so it also sets 2 on a
        /// registration in any other state.
        /// </summary>
        public bool CancelBlankOut(string barCode, int workID)
        {
            int reg_id = getRegIDByBarCode(barCode);
            string sql = "update tj_regist set guide_b_state_id = 2 " + " ,modify_by = " + workID + " where barcode = '" + EscapeSql(barCode) + "'";
            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 回收前弹出
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public string GetNotCheckKs(string barCode)
        {

            // Converts the barcode to reg_id, lets Tj_ClientCheckBF build the table and Tools
            // render it as a string for display before collection.
            int regId = getRegIDByBarCode(barCode);
            DataTable dt = clientCheckBF.GetKHWJKs(regId);
            return tools.GetTabelToString(dt);
        }

        /// <summary>
        /// 指引单回收历史
        /// </summary>
        /// <param name="inSql"></param>
        /// <returns></returns>
        public DataTable GuideHistory(string inSql)
        {
            // Only check states 21, 50 and 51 are listed. Columns are aliased to Chinese captions
            // for direct display.
            string sql = "select barCode as 预约单号,check_in_no as 体检序号,time as 时间,create_by_name 操作员,check_state_name as 状态 from v_tj_reg_time where check_state_id in(21,50,51) ";
            // inSql is appended after the WHERE condition, so callers pass further conditions that
            // begin with a connective such as "and", or an ORDER BY.
            sql += inSql;
            return query.GetTable(sql);
        }

        /// <summary>
        /// 指引单未回收历史
        /// </summary>
        /// <param name="inSql"></param>
        /// <returns></returns>
        public DataTable GuideWeiHistory(string inSql)
        {
            // The trailing "and 1=1" lets the caller's fragment start with "and". Only
            // registrations still in guide state 1 whose reg_time has check_state_id 3 appear, and
            // distinct collapses repeated time rows.
            string sql = "select distinct barCode as 体检号,'' as 时间,modify_by 操作员,tj_regist.auditing_state_id as 状态 from tj_regist inner join tj_reg_time t " +
                              " on t.reg_id = tj_regist.reg_id " +
                              "  where tj_regist.guide_b_state_id =1 and t.check_state_id=3  and 1=1";
            sql += inSql;
            return query.GetTable(sql);
        }
        //根据预约号获得reg_id
        public int getRegIDByBarCode(string barCode)
        {
            // Central barcode-to-reg_id lookup that most write paths call before building
            // reg_id-keyed statements.
            return query.GetInt("select reg_id from tj_regist where barcode = '" + EscapeSql(barCode) + "'");
        }
        //根据reg_id获得cid
        public int getCIdByRegId(string Reg_Id)
        {
            // Takes reg_id as text and compares it as a quoted literal, leaving the conversion to
            // Oracle.
            return query.GetInt("select cid from tj_regist where reg_id = '" + EscapeSql(Reg_Id) + "'");
        }
        //获取体检机构类型
        public DataTable GetContentType(int cid)
        {
            // Returns every contact row for the client id; the int is concatenated directly.
            string sql = @"  select contact_type_id,content from kh_client_contact where cid=  "+cid+"";
            return query.GetTable(sql);
        }
        /// <summary>
        /// 获取某患者未检科室
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetNotCheckItemByBarCode(string barcode)
        {
            // Lists items still pending. It excludes the '实验室' department type, marked or checked
            // items, window type 2, combinations in TJ_NOTSHOWTIPCOMLIST and items in
            // tj_notCheckItemSameChecked, and keeps only node meaning type 1. The check_item_id
            // column is what GiveUpCheckItem reads from the chosen rows.
            string sql = @" select ksname 科室名称,item_name 项目名称,ksnameid 科室编号,com_id 组合编号,is_giveup 是否放弃,check_item_id "+
                            " from v_tj_check_items_back " +
                            " INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id " +
                            " where get_kstypename_by_item_id(V_TJ_CHECK_ITEMS_back.item_id) <> get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室'))"
                             + " and  barcode = '" + EscapeSql(barcode) + "' and  " + 
                             " nvl(mark_checked,0)<>1 and nvl(is_checked,0)<>1" +
                             " and xm_item_node_type.note_meaning_type_id=1 and  window_type_id <> 2" +
                             " and com_id  not in (select com_id from TJ_NOTSHOWTIPCOMLIST ) " +
                             "  and v_tj_check_items_back.item_id  not in (select item_id from tj_notCheckItemSameChecked)  "+
                             " order by com_id  ";
            return query.GetTable(sql);

        }
        /// <summary>
        /// 获取某患者未检组合
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetNotCheckComByBarCode(string barcode)
        {
            // Applies the same pending-item filters as GetNotCheckItemByBarCode but reduces them
            // to distinct combinations. It then joins tj_person_meal details and orders by type
            // and window placement. Its person_meal_id, reg_id and 组合编号 columns are the ones
            // GiveUpCheckCom and GiveUpLaboratoryCheckCom read.
            string sql = string.Format(@"select p.person_meal_id,p.com_id 组合编号, p.com_name 组合名称, p.is_checked 组合状态编号, p.is_checked_china 组合状态,p.reg_id
                                         from(
                                                select   distinct  v_tj_check_items_back.com_id, v_tj_check_items_back.reg_id
                                                from v_tj_check_items_back
                                                INNER JOIN  xm_item_node_type  on ksnameid = xm_item_node_type.item_id
                                                where get_kstypename_by_item_id(V_TJ_CHECK_ITEMS_back.item_id) <> get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室'))
                                                and  barcode = '{0}'
                                                 and      nvl(mark_checked, 0) <> 1
                                                 and nvl(v_tj_check_items_back.is_checked, 0) <> 1
                                                 and xm_item_node_type.note_meaning_type_id = 1
                                                 and  v_tj_check_items_back.window_type_id <> 2
                                                 and v_tj_check_items_back.com_id  not in (select com_id from TJ_NOTSHOWTIPCOMLIST )
                                                 and v_tj_check_items_back.item_id  not in (select item_id from tj_notCheckItemSameChecked)
                                                 ) ci

                                        inner join v_tj_person_meal  p on p.reg_id = ci.reg_id and p.com_id = ci.com_id
                                        inner join xm_item i on get_ksid_bycomid(ci.com_id)= i.item_id
                                         order by  p.type_place, i.window_place", EscapeSql(barcode));
            return query.GetTable(sql);
        }
        /// <summary>
        /// 获取实验室未检组合
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetLaboratoryNotCheckComByBarCode(string barcode)
        {
            // Reads combinations from the lab view V_TJ_PERSON_MEAL_BACK, excluding only
            // TJ_NOTSHOWTIPCOMLIST; unlike the other lists it applies no checked-state filter. It
            // returns the same column aliases so its rows can feed GiveUpLaboratoryCheckCom.
            string sql = @"select t.person_meal_id,t.com_id 组合编号,t.com_name 组合名称,t.is_checked 组合状态编号,t.is_checked_china 组合状态,reg_id from V_TJ_PERSON_MEAL_BACK t "
            +" where t.barcode='"+EscapeSql(barcode) + "'  and t.com_id  not in (select com_id from TJ_NOTSHOWTIPCOMLIST )   order by t.com_type_place,t.ksplace" ;

            return query.GetTable(sql);

        }
        /// <summary>
        /// 将该项目的所有科室及组合进行回退
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public bool GiveUp(string barCode)
        {
            // Marks every pending non-lab item of the registration as given up with result '自动放弃'.
            // Unlike the overloads, it does not exclude marked items. It returns true when at
            // least one row changed, so a second call on the same barcode returns false.
            int regID = getRegIDByBarCode(barCode);
            string sqlStr = @" update tj_check_item " +
                                " set check_rusult = '自动放弃', is_checked = 1, is_giveup = 1 where "+
                                " get_kstypename_by_item_id(tj_check_item.item_id) <> "+
                                " get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室')) and " +
                                " reg_id = " + regID +
                                " and  (is_checked=0 or is_checked is null) and "+
                                " exists(select note_meaning_type_id from xm_item_node_type where item_id = tj_check_item.item_id "+
                                " and note_meaning_type_id=1 ) "
                                + " and Get_WindowTypeID_ByItemID(tj_check_item.item_id) <> 2";
            oda.Open();
            int i = oda.ExecuteNonQuery(sqlStr);
            oda.Close();
            if (i > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 将该项目的所有科室及组合进行回退
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public bool GiveUp(string barCode, bool IsAutoLost)
        {
            // With IsAutoLost true it marks pending items given up with '自动放弃'; with false it
            // clears result and flags on items matching the same filters. Both branches skip
            // marked items and the lab type, and true means at least one row changed.
            int regID = getRegIDByBarCode(barCode);
            string sqlStr = "";
            if (IsAutoLost)
            {
                sqlStr = @" update tj_check_item " +
               " set check_rusult = '自动放弃', is_checked = 1, is_giveup = 1 where " +
               " get_kstypename_by_item_id(tj_check_item.item_id) <> " +
               " get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室')) and " +
               " reg_id = " + regID +
               " and    nvl(mark_checked, 0) <> 1 and nvl(is_checked,0)<> 1 and " +
               " exists(select note_meaning_type_id from xm_item_node_type  where item_id = tj_check_item.item_id " +
               " and   note_meaning_type_id=1 ) and Get_WindowTypeID_ByItemID(tj_check_item.item_id) <> 2";


            }
            else
            {
                // The nvl(is_checked,0)<>1 filter still applies here, so items already given up
                // (is_checked 1) are left as they are.
                sqlStr = @" update tj_check_item " +
    " set check_rusult = '', is_checked = 0, is_giveup =0 where " +
    " get_kstypename_by_item_id(tj_check_item.item_id) <> " +
    " get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室')) and " +
    " reg_id = " + regID +
    " and    nvl(mark_checked, 0) <> 1 and nvl(is_checked,0)<> 1 and " +
    " exists(select note_meaning_type_id from xm_item_node_type  where item_id = tj_check_item.item_id " +
    " and   note_meaning_type_id=1 ) and Get_WindowTypeID_ByItemID(tj_check_item.item_id) <> 2";

            }
            oda.Open();
            int i = oda.ExecuteNonQuery(sqlStr);
            oda.Close();
            if (i > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// 将该项目的所有科室及组合进行回退
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public bool GiveUp(string barCode, bool IsAutoLost, bool IsFillCheckResult)
        {
            // Adds IsFillCheckResult to the two-argument form: filling writes '自动放弃' with
            // CHECK_RESULT_FLAG_ID 3, otherwise an empty result with the flags set. CancelBack has
            // a separate reset for each of these two forms.
            int regID = getRegIDByBarCode(barCode);
            string sqlStr = "";

            if (IsAutoLost)
            {
                if (IsFillCheckResult)
                {
                    sqlStr = @" update tj_check_item " +
             " set check_rusult = '自动放弃', CHECK_RESULT_FLAG_ID=3, is_checked = 1, is_giveup = 1 where " +
             " get_kstypename_by_item_id(tj_check_item.item_id) <> " +
             " get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室')) and " +
             " reg_id = " + regID +
             " and   nvl(mark_checked, 0) <> 1 and nvl(is_checked,0)<> 1 and " +
             " exists(select note_meaning_type_id from xm_item_node_type  where item_id = tj_check_item.item_id " +
             " and   note_meaning_type_id=1 )  and Get_WindowTypeID_ByItemID(tj_check_item.item_id) <> 2";
                }
                else
                {
                    sqlStr = @" update tj_check_item " +
                                     " set  check_rusult = '',is_checked = 1, is_giveup = 1 where " +
                                     " get_kstypename_by_item_id(tj_check_item.item_id) <> " +
                                     " get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室')) and " +
                                     " reg_id = " + regID +
                                     " and   nvl(mark_checked, 0) <> 1 and nvl(is_checked,0)<> 1 and " +
                                     " exists(select note_meaning_type_id from xm_item_node_type  where item_id = tj_check_item.item_id " +
                                     " and   note_meaning_type_id=1 )  and Get_WindowTypeID_ByItemID(tj_check_item.item_id) <> 2";
                }
            }
            else
            {
                // Uses a count subquery instead of exists for the node-type test; both match items
                // having at least one type-1 node.
                sqlStr = @" update tj_check_item " +
      " set check_rusult = '', is_checked = 0, is_giveup =0 where " +
      " get_kstypename_by_item_id(tj_check_item.item_id) <> " +
      " get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室')) and " +
      " reg_id = " + regID +
      " and   nvl(mark_checked, 0) <> 1 and nvl(is_checked,0)<> 1 and " +
      " (select count(note_meaning_type_id) from xm_item_node_type where item_id = tj_check_item.item_id " +
      " and note_meaning_type_id=1 )>0  and Get_WindowTypeID_ByItemID(tj_check_item.item_id) <> 2";
            }

            oda.Open();
            int i = oda.ExecuteNonQuery(sqlStr);
            oda.Close();
            if (i > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Gives up exactly the rows passed in, one UPDATE per check_item_id with the connection
        /// opened and closed each time. Combination states are not recomputed here, so callers
        /// follow with GiveUpCheckCom if tj_person_meal must match.
        /// </summary>
        public void GiveUpCheckItem( DataRow[] drs, bool IsFillCheckResult)
        {
            string sqlStr = "";
            string check_item_id = "";
            foreach (DataRow dr in drs)
            {
               // check_item_id is read as text and concatenated unquoted; the rows come from
               // GetNotCheckItemByBarCode, which supplies that column.
               check_item_id= dr["check_item_id"].ToString();

               if (IsFillCheckResult)
               {
                   sqlStr = @" update tj_check_item " +
                                   " set check_rusult = '自动放弃', CHECK_RESULT_FLAG_ID=3, is_checked = 1, is_giveup = 1 where "+
                                   " check_item_id=" + check_item_id;
               }
               else
               {
                   sqlStr = @" update tj_check_item " +
                                   " set check_rusult = '', CHECK_RESULT_FLAG_ID=3, is_checked = 1, is_giveup =1 where " +
                                   " check_item_id=" + check_item_id;
               }

               oda.Open();
               int i = oda.ExecuteNonQuery(sqlStr);
               oda.Close();
            }
        }

        public void GiveUpCheckCom( DataRow[] drs)
        {
            // A null array is ignored; an empty array simply runs no iterations.
            if (drs == null)
            { return; }
            string person_meal_id = "";
            int reg_id = 0;
            int com_id = 0;

            foreach (DataRow dr in drs)
            {
                // Expects rows shaped like GetNotCheckComByBarCode output; person_meal_id is read
                // but the recomputation is keyed by reg_id and 组合编号 only.
                person_meal_id = dr["person_meal_id"].ToString();
                reg_id =Convert.ToInt32(dr["reg_id"].ToString());
                com_id = Convert.ToInt32(dr["组合编号"].ToString());

                // Derives the combination state from its current items, so item give-ups must be
                // written before this runs.
                Upd_Tj_Pesion_meal_state_Back(reg_id, com_id);
            }

        }

        public void GiveUpLaboratoryCheckCom(DataRow[] drs, bool IsFillCheckResult)
        {
            // A null array is ignored. Each row sets its combination directly to 3, then gives up
            // that combination's pending items without recomputing the state.
            if (drs == null)
            { return; }
            string sqlStr = "";
            string person_meal_id = "";
            int reg_id = 0;
            int com_id = 0;

            foreach (DataRow dr in drs)
            {
                person_meal_id = dr["person_meal_id"].ToString();
                reg_id = Convert.ToInt32(dr["reg_id"].ToString());
                com_id = Convert.ToInt32(dr["组合编号"].ToString());

                // Sets the combination to 3 by person_meal_id before its items change, so the
                // state does not depend on how many items the later update touches.
                sqlStr = "update tj_person_meal t set t.is_checked=3 where t.person_meal_id=" + person_meal_id;
                new QueryBF().execSql(sqlStr);
                if (IsFillCheckResult)
                {
                    // Items are matched by reg_id and by place equal to the combination id, with
                    // the same marked, checked, node-type and window filters as the other give-up
                    // statements.
                    sqlStr = @" update tj_check_item " +
                                  " set  check_rusult = '自动放弃',is_checked = 1, is_giveup = 1 where " +
                                  " reg_id = " + reg_id + " and place=" + com_id +
                                  " and   nvl(mark_checked, 0) <> 1 and nvl(is_checked,0)<> 1 and " +
                                  " exists(select note_meaning_type_id from xm_item_node_type  where item_id = tj_check_item.item_id " +
                                  " and   note_meaning_type_id=1 )  and Get_WindowTypeID_ByItemID(tj_check_item.item_id) <> 2";

                }
                else
                {
                    sqlStr = @" update tj_check_item " +
                                  " set  check_rusult = '',is_checked = 1, is_giveup = 1 where " +
                                  " reg_id = " + reg_id + " and place=" + com_id +
                                  " and   nvl(mark_checked, 0) <> 1 and nvl(is_checked,0)<> 1 and " +
                                  " exists(select note_meaning_type_id from xm_item_node_type  where item_id = tj_check_item.item_id " +
                                  " and   note_meaning_type_id=1 )  and Get_WindowTypeID_ByItemID(tj_check_item.item_id) <> 2";

                }

                new QueryBF().execSql(sqlStr);

            }

        }


        public void Upd_Tj_Pesion_meal_state_Back(int reg_id, int comid)
        {
            // Reads the item flags of one combination under the usual non-lab, type-1,
            // non-window-2, unmarked filters. These are the rows the branches below classify.
            System.Data.DataTable dt = new QueryBF().GetTable(string.Concat("select IS_CHECKED, ", "  nvl(IS_GIVEUP,0) as IS_GIVEUP from v_tj_check_items_back  INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id where get_kstypename_by_item_id(V_TJ_CHECK_ITEMS_back.item_id) <> get_kstypename_by_item_id(Get_ItemID_By_ItemName('实验室')) and  reg_id = ", reg_id, "  and com_id =", comid, " and nvl(mark_checked,0)<>1 and xm_item_node_type.note_meaning_type_id=1 and  window_type_id <> 2"));
            // With no checked item, including the case where no row matches, the combination
            // becomes 0. Rows with a null IS_CHECKED match neither IS_CHECKED test.
            if (dt.Select(" IS_CHECKED=1").Length == 0)
            {
                new QueryBF().execSql("update tj_person_meal set tj_person_meal.is_checked=0,tj_person_meal.modify_time=sysdate " + "  where reg_id=" + reg_id + "    and " + " tj_person_meal.com_id=" + comid);
            }
            else if (dt.Select(" IS_CHECKED=0").Length != 0)
            {
                new QueryBF().execSql("update tj_person_meal set tj_person_meal.is_checked=2,tj_person_meal.modify_time=sysdate " + "  where reg_id=" + reg_id + "    and " + " tj_person_meal.com_id=" + comid);
            }
            else if (dt.Select(" IS_GIVEUP=1").Length == dt.Rows.Count)
            {
                new QueryBF().execSql("update tj_person_meal set tj_person_meal.is_checked=3,tj_person_meal.modify_time=sysdate " + "  where reg_id=" + reg_id + "    and " + " tj_person_meal.com_id=" + comid);
            }
            else
            {
                new QueryBF().execSql("update tj_person_meal set tj_person_meal.is_checked=1,tj_person_meal.modify_time=sysdate " + "  where reg_id=" + reg_id + "    and " + " tj_person_meal.com_id=" + comid);
            }
        }

        /// <summary>
        /// 更改组合状态 未检->弃检
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public bool GiveUp_CheckState(int regid)
        {
            // Moves only combinations at 0 to 3, leaving 1 and 2 untouched; CancelBack later
            // returns remaining 3s to 0.
            string sqlStr = string.Format("update TJ_PERSON_MEAL set is_checked = 3 where reg_id = {0} and is_checked = 0",regid);
            oda.Open();
            int i = oda.ExecuteNonQuery(sqlStr);
            oda.Close();
            if (i > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 回退自动放弃项目为未检项目
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public bool BackGiveUp(string barCode)
        {
            // Clears every given-up item of the registration whatever its result text, without
            // touching combination states. It returns true when at least one row changed.
            int reg_id = getRegIDByBarCode(barCode);

            //将未检和弃检项目状态回收
            string sql = @" update tj_check_item " +
                  " set check_rusult = '', is_checked = 0, is_giveup = 0 where is_giveup = 1 " +
                  "  and reg_id = " + reg_id;
            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (i > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据体检积分 判断应该对该条指引单回收状态的修改(列队中排队的是否需要回收 已检有问题的是否需要回收)
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="guide_b_state_id"></param>
        /// <returns>true:改对  false：错改了</returns>
        public bool isBackStateByTjState(string barcode, int guide_b_state_id)
        {
            // True when a tj_regist row has both this barcode and this state; an empty or
            // unmatched barcode gives false.
            string sql = " select barcode from tj_regist t where t.barcode = '" + EscapeSql(barcode) + "' and t.guide_b_state_id = " + guide_b_state_id;
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// 改对指引单返回true 错改指引单返回false
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="guide_state_id"></param>
        /// <returns></returns>
        public bool Check_guide_b_state(string barCode, int guide_state_id)
        {
            // Same test as isBackStateByTjState done with count(*), so duplicate barcodes still
            // give true.
            int count = query.GetInt("select count(*) from tj_regist where barcode = '" + EscapeSql(barCode) + "'" + " and guide_b_state_id=" + guide_state_id);
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        //根据预约号获得cid
        public int getCIdByBarCode(string barCode)
        { 
            // Barcode counterpart of getCIdByRegId, reading the client id straight from tj_regist.
            return query.GetInt("select cid from tj_regist where barcode = '" + EscapeSql(barCode) + "'");
        }
    }
}
