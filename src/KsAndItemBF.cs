/*
 * Reads department item definitions (xm_item, v_items), their reference ranges, linked items and
 * expressions, and runs two batch updates on main-check detail rows. Most reads build a SQL
 * string, open the shared OracleDataAccess, run ExecuteDataset, close it and return the first
 * table. The rest go through QueryBF.GetTable with ids concatenated into the text.
 * GetJbZyyxzbTypeIdByCheckResult builds on GetZYYXRanageUsetByItemID and tests a numeric result
 * against those ordered ranges. updatexueyatuzhujian finds registrations through QueryBF,
 * classifies two results with CheckResult.GetXueYa and inserts detail rows through its own
 * OracleDataAccess.
 */
using System;
using System.Data;
using Common;
using CommonAccess;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// 科室项目
    /// </summary>
    public class KsAndItemBF
    {
        /// <summary>
        /// One data-access object per instance; each method that uses it opens it before its query
        /// and closes it after, so it is not held open between calls.
        /// </summary>
        private OracleDataAccess oda = null;

        /// <summary>
        /// 实例化
        /// </summary>
        public KsAndItemBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 获得全部科室项目信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetV_ItemsAll()
        {
            // Reads every v_items row with the id columns and the joined *_name columns;
            // xm_note_type_place is not among them, unlike GetV_ItemsByItemID.
            string sql = @"select  item_id , note_type_id , item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat , result_type_name , note_type_name , use_state_name , window_type_name , item_kind_name from v_items";
			// The collection gets no entries here, so the Count check below takes the branch
			// without parameters.
			QueryParameterCollection parameters = new QueryParameterCollection();
           
	
			DataSet dataSet = new DataSet();
            oda.Open();
			if(parameters.Count > 0)
			{
				dataSet= oda.ExecuteDataset(CommandType.Text,sql,parameters);
			}
			else
			{
				dataSet= oda.ExecuteDataset(CommandType.Text,sql);
			}
            oda.Close();
            // Tables[0] is the single result set of the select.
            return dataSet.Tables[0];
        }

        /// <summary>
        /// 得到实体信息集合
        /// </summary>
        /// <returns>实体信息集合</returns>
        public DataTable GetV_Items()
        {
            // A narrower projection of v_items: ids, names, note type, father, unit, price,
            // discount, memo and use state name.
            string sql = @"select  item_id , item_name ,note_type_id,   note_type_name, father , unit , price , discount ,  memo , use_state_name from v_items";
            QueryParameterCollection parameters = new QueryParameterCollection();

            DataSet dataSet = new DataSet();
            oda.Open();
            if (parameters.Count > 0)
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();
            return dataSet.Tables[0];
        }

		/// <summary>
		/// 根据实体条件得到实体集合
		/// </summary>
		/// <param name="item_id">科室项目ID</param>
		/// <returns></returns>
		public DataTable GetV_ItemsByItemID(int item_id)
		{
            // Same columns as GetV_ItemsAll plus xm_note_type_place, limited to one item_id bound
            // as the Oracle :item_id parameter; an unknown id gives a table with no rows.
            string sql = @"select  item_id , note_type_id , item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat , result_type_name , note_type_name , use_state_name , window_type_name , item_kind_name , xm_note_type_place from v_items where item_id = :item_id";
	        QueryParameterCollection parameters = new QueryParameterCollection();
           parameters.Add("item_id", item_id, DbType.Int32);
			DataSet dataSet = new DataSet();
            oda.Open();
			if(parameters.Count > 0)
			{
				dataSet= oda.ExecuteDataset(CommandType.Text,sql,parameters);
			}
			else
			{
				dataSet= oda.ExecuteDataset(CommandType.Text,sql);
			}
            oda.Close();
            return dataSet.Tables[0];
		}

		/// <summary>
		/// 通过实体ID得到参考范围
		/// </summary>
		/// <param name="item_id">科室项目ID</param>
		/// <returns></returns>
		public DataTable GetRanageByItemID(int item_id)
		{
           // Reference ranges of one item from v_item_range: the ck, lj and fw upper and lower
           // pairs, the person group with sex and age bounds, and a type column; several rows can
           // come back for one item.
           string sql = @"select  item_name , range_id , person_id , item_id , create_by , modify_by , ck_up , ck_down , lj_up , lj_down , fw_up , fw_down , use_state_id , memo , place , create_time , modify_time , person_name , sex , age_down , age_up , xm_person_place,type from v_item_range where item_id = :item_id";
	       QueryParameterCollection parameters = new QueryParameterCollection();
           parameters.Add("item_id", item_id, DbType.Int32);
			DataSet dataSet = new DataSet();
            oda.Open();
			if(parameters.Count > 0)
			{
				dataSet= oda.ExecuteDataset(CommandType.Text,sql,parameters);
			}
			else
			{
				dataSet= oda.ExecuteDataset(CommandType.Text,sql);
			}
            oda.Close();
			return dataSet.Tables[0];
		}
        /// <summary>
        /// 联动项目
        /// </summary>
        /// <param name="item_id"></param>
        /// <returns></returns>
        public DataTable GetXGXMByItemIDAndRelevantItemId(int item_id, int RELEVANT_ITEM_ID)
        {
            QueryBF query = new QueryBF();
            // Both ids are ints concatenated into the SQL text; the rows are the
            // XM_ITEM_RELEVANT_ITEM links from item_id to RELEVANT_ITEM_ID, if any exist.
            DataTable dt = query.GetTable(@"select * from XM_ITEM_RELEVANT_ITEM t where t.item_id=" + item_id + " and t.RELEVANT_ITEM_ID=" + RELEVANT_ITEM_ID);

            return dt; ;
        }
        //自主手写界面 获取更新联动科室的项目选项
        public DataTable GetXGXMByItemID(int item_id)
        {
            QueryBF query = new QueryBF();
            // Joins each linked item (i) and the item that is its father (k), returning k's name
            // and id as KSNAME and KSNAMEID next to the linked item's name, sorted by k's and then
            // i's window_place.
            DataTable dt = query.GetTable(@"select t.ITEM_RELEVANT_ITEM_ID,k.item_name as KSNAME,i.ITEM_NAME,k.item_id as KSNAMEID,t.RELEVANT_ITEM_ID from XM_ITEM_RELEVANT_ITEM t inner join xm_item i on i.item_id=t.relevant_item_id inner join xm_item k on k.item_id=i.father where t.item_id=" + item_id + "order by k.window_place,i.window_place");

            return dt; ;
        }

        /// <summary>
        /// 通过实体ID得到参考范围
        /// </summary>
        /// <param name="item_id">科室项目ID</param>
        /// <returns></returns>
        public DataTable GetZYYXRanageByItemID(int item_id)
        {
            QueryBF query = new QueryBF();
            // Left joins keep ranges whose use state or JB_ZYYXZB type has no matching row;
            // USE_STATE_NAME and TYPE_NAME are then null. No filter on use state or type is
            // applied here.
            DataTable dt = query.GetTable(@"select   XM_ZYYX_RANGE_ID, ITEM_ID, t.CREATE_BY, t.MODIFY_BY, CK_UP, CK_DOWN, t.USE_STATE_ID, t.MEMO, t.PLACE, t.CREATE_TIME, t.MODIFY_TIME, TYPE ,q.USE_STATE_NAME,z.TYPE_NAME,t.JB_ZYYXZB_TYPE_ID from XM_ZYYX_RANGE t left join qt_use_state q on t.use_state_id = q.use_state_id left join jb_zyyxzb_type z on t.JB_ZYYXZB_TYPE_ID = z.jb_zyyxzb_type_id where item_id = " + item_id);

            return dt;
        }


        /// <summary>
        /// 获取主要阳性参考范围中设置为用的起点
        /// </summary>
        /// <param name="item_id"></param>
        /// <returns></returns>
        public DataTable GetZYYXRanageUsetByItemID(int item_id)
        {
            QueryBF query = new QueryBF();
            // Only ranges with use_state_id 1 and a JB_ZYYXZB_TYPE_ID above 0, in z.place order;
            // GetJbZyyxzbTypeIdByCheckResult depends on this order because it returns the first
            // range that matches.
            DataTable dt = query.GetTable(@"select   XM_ZYYX_RANGE_ID, ITEM_ID, t.CREATE_BY, t.MODIFY_BY, CK_UP, CK_DOWN, t.USE_STATE_ID, t.MEMO, t.PLACE, t.CREATE_TIME, t.MODIFY_TIME, TYPE ,q.USE_STATE_NAME,z.TYPE_NAME,t.JB_ZYYXZB_TYPE_ID from XM_ZYYX_RANGE t left join qt_use_state q on t.use_state_id = q.use_state_id left join jb_zyyxzb_type z on t.JB_ZYYXZB_TYPE_ID = z.jb_zyyxzb_type_id where t.use_state_id=1 and t.JB_ZYYXZB_TYPE_ID>0 and  item_id = " + item_id + " order by z.place ");

            return dt;
          
        }


        /// <summary>
        /// 解析体检结果，得到其所属于主要阳性疾病范围大类
        /// </summary>
        /// <returns></returns>
        public int GetJbZyyxzbTypeIdByCheckResult(int itemid, string checkResult)
        {
       
            // Non-numeric results return 0 without touching the database; a null checkResult
            // throws on Trim.
            if (new Tools().checkDecimal(checkResult.Trim()))
            {
                DataTable dt = new DataTable();
                int JB_ZYYXZB_TYPE_ID = 0;
                decimal ck_up, jk_down, result;
                Boolean bln = false;
                Tj_ClientCheckBF bf = new Tj_ClientCheckBF();
                result = StaticTool.ToDecimal(checkResult);
                // Ranges come back active, typed and ordered by the type's place.
                dt = new KsAndItemBF().GetZYYXRanageUsetByItemID(itemid);
                foreach (DataRow rarnge in dt.Rows)
                {
                    bln = false;
                    JB_ZYYXZB_TYPE_ID = StaticTool.ToInt(rarnge["JB_ZYYXZB_TYPE_ID"]);
                    ck_up = StaticTool.ToDecimal(rarnge["CK_UP"]);
                    // CK_DOWN goes into jk_down. TYPE picks the test: 0 is jk_down <= result <=
                    // ck_up, 1 is result < ck_up, 2 is result <= ck_up, 3 is result > jk_down, 4
                    // is result >= jk_down; any other TYPE never matches.
                    jk_down = StaticTool.ToDecimal(rarnge["CK_DOWN"]);
                    //根据逻辑判断是否在参考范围内
                    if (StaticTool.ToInt(rarnge["TYPE"]) == 0 && jk_down <= result && result <= ck_up)
                    {
                        bln = true;
                    }
                    else if (StaticTool.ToInt(rarnge["TYPE"]) == 1 && result < ck_up)
                    {
                        bln = true;
                    }
                    else if (StaticTool.ToInt(rarnge["TYPE"]) == 2 && result <= ck_up)
                    {
                        bln = true;
                    }
                    else if (StaticTool.ToInt(rarnge["TYPE"]) == 3 && result > jk_down)
                    {
                        bln = true;
                    }
                    else if (StaticTool.ToInt(rarnge["TYPE"]) == 4 && result >= jk_down)
                    {
                        bln = true;
                    }

                    //如果在范围内“第一次”满足条件，直接返回跳出
                    if (bln)
                    {
                        // Worked example: result 7.5 against a first row with TYPE 3 and CK_DOWN
                        // 6.1 matches (7.5 > 6.1) and returns that row's type id, even if later
                        // rows would also match.
                        return JB_ZYYXZB_TYPE_ID;
                    }
                }

                // No range matched, or the item has no active typed ranges, so the result is 0.
                return 0;
            }
            else
            {
                  return 0;
            }
        }



        /// <summary>
        /// 通过Father和Name得到科室项目关系实体
        /// </summary>
        /// <param name="item_name"></param>
        /// <param name="father"></param>
        /// <returns></returns>
        public DataTable GetXm_item_idByFatherAndItem_Name(string item_name, int father)
        {
            // Matches an item by exact name under the given father; if two items share name and
            // father, both rows are returned.
            string sql = @"select  item_id , note_type_id , item_kind_id , window_type_id , right_key_type_id , result_type_id , create_by , modify_by , use_state_id , item_name , father , unit , price , discount , pro_name , short_name , window_place , report_place , is_result_uncon , pym , precision_value , defaul_value , place , memo , create_time , modify_time , is_before_eat , result_type_name , note_type_name , use_state_name , window_type_name , item_kind_name , xm_note_type_place from v_items where item_name = :item_name and father = :father";
	        QueryParameterCollection parameters = new QueryParameterCollection();
           parameters.Add("item_name", item_name, DbType.String);
            parameters.Add("father", father, DbType.Int32);
			DataSet dataSet = new DataSet();

            oda.Open();

			if(parameters.Count > 0)
			{
                dataSet = oda.ExecuteDataset(CommandType.Text, sql, parameters);
			}
			else
			{
                dataSet = oda.ExecuteDataset(CommandType.Text, sql);
			}

            oda.Close();

            return dataSet.Tables[0];
		}

        /// <summary>
        /// 通过项目ID得到项目表达式
        /// </summary>
        /// <param name="item_id"></param>
        /// <returns></returns>
        public DataTable GetExpressionsbyItemId(int item_id)
        {
            // Expression rows of one item from xm_item_expressions, with the is_show,
            // is_defalt_show and can_del flags; no filter on use_state_id.
            string sql = @"select  item_expressions_id , item_id , create_by , modify_by , use_state_id , expressions , memo , place , is_show , is_defalt_show , create_time , modify_time , can_del from xm_item_expressions where item_id = :item_id";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("item_id", item_id, DbType.Int32);
            DataSet dataSet = new DataSet();

            oda.Open();

            if (parameters.Count > 0)
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return dataSet.Tables[0];
        }

        /// <summary>
        /// 获取科室科室类型科室；
        /// </summary>
        /// <returns></returns>
        public DataTable GetKsTypeAndKs()
        {
            // Reads xm_item directly, not v_items, so no *_name columns come back but POSITION
            // does; rows with NOTE_TYPE_ID 9 are left out.
            string sql = @"select  ITEM_ID , NOTE_TYPE_ID , ITEM_KIND_ID , WINDOW_TYPE_ID , RIGHT_KEY_TYPE_ID , RESULT_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , ITEM_NAME , FATHER , UNIT , PRICE , DISCOUNT , PRO_NAME , SHORT_NAME , WINDOW_PLACE , REPORT_PLACE , IS_RESULT_UNCON , PYM , PRECISION_VALUE , DEFAUL_VALUE , PLACE , MEMO , CREATE_TIME , MODIFY_TIME , IS_BEFORE_EAT , POSITION from xm_item where NOTE_TYPE_ID <>9";
            QueryParameterCollection parameters = new QueryParameterCollection();

            DataSet dataSet = new DataSet();

            oda.Open();

            if (parameters.Count > 0)
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return dataSet.Tables[0];
        }

        /// <summary>
        /// 获取科室科室类型科室；
        /// </summary>
        /// <returns></returns>
        public DataTable GetKsTypeAndKsByWorker_id(int wkid)
        {
            // Items whose ids appear in xm_worker_item for the worker; wkid is concatenated into
            // the text as an int.
            string sql = @"select  ITEM_ID , NOTE_TYPE_ID , ITEM_KIND_ID , WINDOW_TYPE_ID , RIGHT_KEY_TYPE_ID , RESULT_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , ITEM_NAME , FATHER , UNIT , PRICE , DISCOUNT , PRO_NAME , SHORT_NAME , WINDOW_PLACE , REPORT_PLACE , IS_RESULT_UNCON , PYM , PRECISION_VALUE , DEFAUL_VALUE , PLACE , MEMO , CREATE_TIME , MODIFY_TIME , IS_BEFORE_EAT , POSITION from xm_item where item_id in(select item_id from xm_worker_item where xm_worker_item.worker_id=" + wkid + ") ";
            QueryParameterCollection parameters = new QueryParameterCollection();

            DataSet dataSet = new DataSet();

            oda.Open();

            if (parameters.Count > 0)
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return dataSet.Tables[0];
        }

        /// <summary>
        /// 得到科室细节
        /// </summary>
        /// <returns></returns>
        public DataTable GetSencondKsInfo()
        {
            // Only item_ID and item_name of rows with Note_type_id 8, sorted by father and then by
            // window_place.
            string sql = " select item_ID,item_name from xm_item where  Note_type_id=8 order by father,window_place ";

            QueryParameterCollection parameters = new QueryParameterCollection();

            DataSet dataSet = new DataSet();

            oda.Open();

            if (parameters.Count > 0)
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                dataSet = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return dataSet.Tables[0];
        }

        /// <summary>
        /// 更新拼音
        /// </summary>
        public void updatexueya()
        {
            string sql = "";
            // Loads every zj_mc_detail row once, then updates them one by one.
            DataTable dt = new QueryBF().GetTable("select * from zj_mc_detail");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // memo is set to the database function getpym applied to the row's trimmed
                // check_result, which is bound as a parameter; mc_detail_id is concatenated into
                // the text.
                sql = "update zj_mc_detail set memo= getpym(:check_result)  where mc_detail_id=" + dt.Rows[i]["mc_detail_id"].ToString().Trim();
                QueryParameterCollection parameters = new QueryParameterCollection();
                parameters.Add("check_result", dt.Rows[i]["check_result"].ToString().Trim(), DbType.String);

                // Open and Close run once per row, so a table of n rows makes n round trips.
                oda.Open();

                int rowsaffected = oda.ExecuteNonQuery(CommandType.Text, sql, parameters);

                oda.Close();
            }
        }
        /// <summary>
        /// 更新血压小结建议
        /// </summary>
        public void updatexueyatuzhujian()
        {
            // Picks distinct reg_ids with items 11053 or 11054 whose check_result_flag_id is not 1
            // and that have no main-check detail under ksnameid 11052 whose check_result contains
            // '血压'.
            string sql = @"select distinct reg_id from tj_check_item where tj_check_item.item_id in(11053,11054) and tj_check_item.check_result_flag_id<>1 and reg_id not in(select reg_id from v_zj_main_admin_detail where ksnameid=11052 and v_zj_main_admin_detail.check_result like'%血压%')";
            DataTable dt = new QueryBF().GetTable(sql);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                
                // ssx and szx are the check_rusult values of items 11053 and 11054 for this
                // reg_id.
                string ssx = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + dt.Rows[i][0].ToString() + " and item_id=11053");
                string szx = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + dt.Rows[i][0].ToString() + " and item_id=11054");
                string xuya = "";
                // Both must be non-blank; Convert.ToDecimal throws FormatException on a
                // non-numeric value, which ends the whole loop.
                if (ssx.Trim() != "" && szx.Trim() != "")
                {
                    xuya = new CheckResult().GetXueYa(Convert.ToDecimal(ssx), Convert.ToDecimal(szx));
                    // The labels '正常高值', '正常血压', '理想血压' and an empty label add nothing; any other
                    // label goes on.
                    if (xuya != "正常高值" && xuya != "正常血压" && xuya != "理想血压" && xuya!="")
                    {
                        DataTable dtmc = new QueryBF().GetTable("select mc_id,modify_by,MODIFY_TIME from zj_main_check where reg_id= "+ dt.Rows[i][0].ToString());
                        // Together with the zj_main_check row count, this state must equal 48 for
                        // the insert to happen.
                        int check_state_id = new QueryBF().GetInt("select check_state_id from tj_regist where reg_id=" + dt.Rows[i][0].ToString());
                        Console.Write("reg_id:" + dt.Rows[i][0].ToString());
                        //主检和查结论完成，但为主检审核，可以修改
                        if (dtmc.Rows.Count>0 &&(check_state_id==48))
                        {
                            // Columns 0, 1 and 2 of the first zj_main_check row are mc_id,
                            // modify_by and MODIFY_TIME, in the order of the select.
                            string MODIFY_TIME = dtmc.Rows[0][2].ToString();
                            int MC_ID = StaticTool.ToInt(dtmc.Rows[0][0]);
                            int moby = StaticTool.ToInt(dtmc.Rows[0][1]);

                            // Checks again for this reg_id that no '血压' detail under ksnameid
                            // 11052 exists, so a row that appeared after the first query is not
                            // duplicated.
                            DataTable dt_exist = new QueryBF().GetTable("select count(*) from v_zj_main_admin_detail where reg_id=" + dt.Rows[i][0].ToString() + " and  ksnameid=11052 and check_result like'%血压%'");
                            Console.Write("mccount:" + StaticTool.ToInt(dt_exist.Rows[0][0]));
                            if (StaticTool.ToInt(dt_exist.Rows[0][0]) == 0)
                            {
                                // Labels outside the four cases keep an empty suggestion but are
                                // still inserted.
                                string suggest = "";
                                switch (xuya)
                                {
                                    case "低血压":
                                       suggest= "(1)劳逸结合，保持良好身心状态。避免各种诱因：如情绪低落、紧张及焦虑、抑郁等。 (2)改进生活方式，保证充足睡眠。养成良好运动习惯，增加有氧运动量。戒烟限酒，有益健康。变换体位时动作缓慢，以防跌倒。"; break;
                                    case "Ⅲ级高血压": 
                                        suggest = "心内科诊治。(1)劳逸结合，保持良好身心状态。避免各种诱因：如情绪低落、紧张及焦虑、抑郁等 。 (2)改进生活方式，保证充足睡眠，适当低盐、低脂、低胆固醇 清淡饮食，戒烟限酒。 (3)多食新鲜蔬果，豆、奶类食品，适量鱼、禽、蛋及瘦肉，适度进行有氧运动，控制体重  。 (4)定期检测血压，必要时遵医嘱用药，随诊。"; break;
                                    case "Ⅱ级高血压":
                                       suggest= "(1)劳逸结合，保持良好身心状态。避免各种诱因：如情绪低落、紧张及焦虑、抑郁等 。(2)改进生活方式，保证充足睡眠，适当低盐、低脂、低胆固醇 清淡饮食，戒烟限酒。(3)多食新鲜蔬果，豆、奶类食品，适量鱼、禽、蛋及瘦肉，适度进行有氧运动，控制体重。(4)坚持服药治疗，定期检测血压，随诊。";break;
                                    case "Ⅰ级高血压":suggest= "低盐饮食，监测控制血压。";break;
                                }

                                // The new row takes its id from SEQ_ZJ_MC_DETAIL.nextval and PLACE
                                // from CURRVAL, so PLACE equals the id. CHECK_RESULT is the label
                                // plus '水平', MEMO is getpym of that text, the main check's
                                // modify_by fills both creator and modifier, and both times are
                                // its MODIFY_TIME, which to_date reads as yyyy-MM-dd hh24:mi:ss.
                                sql = @"Insert into ZJ_MC_DETAIL    (     MC_DETAIL_ID,     CREATE_BY,     MODIFY_BY,     MC_ID,     USE_STATE_ID,     ksnameid,     CHECK_RESULT,     ADVICE,     PLACE,     MEMO     ,ITEM_NAME,MODIFY_TIME,CREATE_TIME    ) "
                                    + " values   (     SEQ_ZJ_MC_DETAIL.nextval,     " + moby + ",     " + moby + ",     " + MC_ID + ",     1,     " + 11052 + ",     '" + xuya + "水平','" + suggest + "',SEQ_ZJ_MC_DETAIL.CURRVAL,getpym('" + xuya + "水平'),'血压',to_date('" + MODIFY_TIME + "','yyyy-MM-dd hh24:mi:ss'),to_date('" + MODIFY_TIME + "','yyyy-MM-dd hh24:mi:ss'))   ";

                                // A separate OracleDataAccess is opened and closed for this single
                                // insert.
                                OracleDataAccess oda_ = new OracleDataAccess();
                                oda_.Open();

                                int rowsaffected = oda_.ExecuteNonQuery(sql);

                                oda_.Close();
                            }
                        }

                    }
                }
                // Ends the console line started by the reg_id and mccount writes.
                Console.WriteLine("");
            }

        }

    }
}
