/*
 * Reads and writes health-check meal packages and the combinations (组合) inside them, against an
 * Oracle database through a Websharp OracleDataAccess wrapper. Read methods build SQL text over
 * views such as v_tc_com and v_tc_meal_group, run it either on the shared oda field or through
 * QueryBF.GetTable, and return the first table of the result. Write methods fill a parameter
 * collection from a bean and the arguments, call a stored procedure, and read back the output
 * string p_flag. A flag other than "0" becomes message text in the caller's ref errString. The
 * write methods raise no exception for procedure-level failure, so callers must check errString
 * after each call.
 */
using Common;
using CheckUpBE;
using System;
using System.Collections.Generic;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 套餐业务逻辑类
    /// </summary>
    public class MealBF
    {
        /// <summary>
        /// Shared connection wrapper for every direct query and every stored-procedure call in this
        /// instance. Most read methods open it and do not close it, while write methods close it
        /// after their call, so whether it is open between calls depends on which method ran last.
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// Runs the plain SQL built by the 套餐管理 and public-entry methods through GetTable; those
        /// paths do not touch oda at all.
        /// </summary>
        private QueryBF query;
        /// <summary>
        /// Turns non-zero procedure flag codes into message text, writing into the caller's
        /// errString together with the worker ID passed along.
        /// </summary>
        private ErrorBF errBF;

        /// <summary>
        /// 初始化对象
        /// </summary>
        public MealBF()
        {
           // All three helpers are created here, once per MealBF instance, and no connection is
           // opened until a method runs.
           oda  = new Websharp.Data.OracleDataAccess();
           query = new QueryBF();
           errBF = new ErrorBF();
        }

        /// <summary>
        /// 将逗号分隔的ID串整理为只含整数的列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Splits on commas, strips surrounding whitespace and then single quotes from each
            // part, and keeps only parts that int.TryParse accepts, re-rendered in canonical form.
            // Example: " 5,'12', x,07" gives "5,12,7" because "x" fails the parse and "07" prints
            // as 7.
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string part in ids.Split(','))
                {
                    int id;
                    // Whitespace is trimmed before quotes so that quotes at the ends are reached.
                    // int.TryParse with its default style also accepts whitespace left inside the
                    // quotes and a leading sign, so "' 3'" gives 3 and "-4" stays -4.
                    if (int.TryParse(part.Trim().Trim('\''), out id))
                    {
                        list.Add(id.ToString());
                    }
                }
            }
            // When nothing parses, or the input is null or empty, "0" is returned so that the "not
            // in (...)" clauses built by callers never end up with an empty list.
            return list.Count > 0 ? string.Join(",", list.ToArray()) : "0";
        }

        #region 获取数据
        /// <summary>
        /// 获取 V_TC_MEAL_yl 所有数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetMealViewAll()
        {
            // Returns every row of V_TC_MEAL_yl with the full column set, including the age,
            // marriage, group, batch and booking columns. nvl makes free_quota come back as 0
            // instead of null.
            string strQuery = @" select  meal_id , use_state_id , meal_type_id , create_by , modify_by , meal_name , price , s_price , discount , place , memo , key , pym , create_time , modify_time , meal_type_name , use_state_name,Applysex,applysex_name,is_usedate,usedate_start,usedate_end,M_PRICE,is_web,age_start,age_end,marriage_type_id,client_class_id,group_id,gr_batch_id,is_recommend,can_modify,meal_code,trade_type_id,nvl(free_quota,0) as free_quota,booking_date from V_TC_MEAL_yl"; ;
            // The collection stays empty, so Count is 0 and the else branch always runs. The same
            // open/if/else/Tables[0] pattern repeats in the other readers, even those that do add
            // parameters.
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            DataSet ds = new DataSet();
            // Opened before executing and left open afterward; write methods later call Open again
            // on the same wrapper.
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }

            // Only the first table of the DataSet is returned. It holds zero rows when the view is
            // empty.
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取 V_TC_MEAL_yl 中启用的数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetMealViewAllUse()
        {
            // Keeps only rows with use_state_id = 1 and selects a narrower column list than
            // GetMealViewAll, with no M_PRICE, age, group or free_quota columns. Callers that read
            // those columns need the other method.
            string strQuery = @"select  meal_id , use_state_id , meal_type_id , create_by , modify_by , meal_name , price , s_price , discount , place , memo , key , pym , create_time , modify_time , meal_type_name , use_state_name,Applysex,applysex_name,is_usedate,usedate_start,usedate_end from V_TC_MEAL_yl where use_state_id=1"; ;
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID 获取 V_TC_MEAL 数据
        /// </summary>
        /// <param name="meal_id">套餐ID</param>
        /// <returns></returns>
        public DataTable GetMealViewAllByID(int meal_id)
        {
            // Reads v_tc_meal rather than V_TC_MEAL_yl, through a bound :meal_id parameter. An
            // unknown ID yields a table with zero rows, not an exception.
            string strQuery = @"select  meal_id , use_state_id , meal_type_id , create_by , modify_by , meal_name , price , s_price , discount , place , memo , key , pym , create_time , modify_time , meal_type_name , use_state_name from v_tc_meal where meal_id = :meal_id";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();
            // The parameter name is given without the colon and binds to :meal_id in the text
            // above.
            paramater.Add("meal_id", meal_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取不包含已选择表的Com
        /// </summary>
        /// <returns></returns>
        public DataTable GetNoSelectComList(string strComIds, int sex_Id)
        {
            // Trim on a null strComIds throws NullReferenceException. An empty or blank string
            // skips the exclusion and falls back to GetComViewAll, which returns every shown
            // combination.
            if (strComIds.Trim() != string.Empty)
            {
                string strQuery = string.Empty;
                // The sex_Id value chooses the filter. 3 keeps only applysex = 3 rows, 1 or 2
                // keeps applysex = 3 plus rows equal to sex_Id, and any other value applies no
                // applysex filter. Example: sex_Id 2 with "4,9" gives is_show = 1 and (applysex =
                // 3 or applysex = 2) and Com_Id not in (4,9).
                if (sex_Id == 3)
                {
                    strQuery = string.Format(@" select COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,
                                          v_tc_com.pym,M_PRICE as com_m_price,use_state_id as com_use_state_id  from v_tc_com where v_tc_com.is_show = 1 and applysex = 3
                                         and  Com_Id not in ({0})", ToIdList(strComIds));
                }
                else
                {
                    if (sex_Id == 1 || sex_Id == 2)
                    {
                        // sex_Id is joined into the format string before string.Format runs. As an
                        // int it adds only digits, so the {0} placeholder for the ID list is
                        // unaffected.
                        strQuery = string.Format(@" select COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,
                                          v_tc_com.pym,M_PRICE as com_m_price,use_state_id as com_use_state_id  from v_tc_com where v_tc_com.is_show = 1 and (applysex = 3  or applysex = " + sex_Id + ")  and  Com_Id not in ({0})", ToIdList(strComIds));
                    }
                    else
                    {
                        strQuery = string.Format(@" select COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,
                                          v_tc_com.pym,M_PRICE as com_m_price,use_state_id as com_use_state_id  from v_tc_com where v_tc_com.is_show = 1 
                                         and  Com_Id not in ({0})", ToIdList(strComIds));
                    }
                }
                // Unlike GetComViewAll, this path does not call oda.Open itself before executing.
                DataSet ds = oda.ExecuteDataset(CommandType.Text, strQuery);
                return ds.Tables[0];
            }
            else
            {
                // Same result as an exclusion list that removes nothing, with the same columns as
                // the filtered branches above.
                return GetComViewAll();
            }
        }

        /// <summary>
        /// 获取 ComViewAll 所有数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetComViewAll()
        {
            // The aliases com_m_price and com_use_state_id match those in GetNoSelectComList,
            // GetComViewAllByPym2, GetComViewAllByName and GetSexComViewAll(int), so those results
            // share one column shape. Only rows with is_show = 1 appear.
            string strQuery = "select COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,v_tc_com.pym,M_PRICE as com_m_price,use_state_id as com_use_state_id  from v_tc_com where v_tc_com.is_show = 1";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取 ComViewAll 所有数据并且是单检类型的
        /// </summary>
        /// <returns></returns>
        public DataTable GetComViewAllSingle()
        {
            // Keeps shown combinations that have at least one detail item listed in
            // XM_ITEM_NODE_TYPE with NOTE_MEANING_TYPE_ID = 16. The column list omits com_m_price
            // and com_use_state_id.
            string strQuery = "select COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,v_tc_com.pym  from v_tc_com where v_tc_com.is_show = 1 and com_id in(select com_id from tc_com_detail b where b.item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where  NOTE_MEANING_TYPE_ID = 16))";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// Adds a second condition to the parameterless overload: the combination must also appear
        /// in tj_person_meal for the given reg_id. Both IN conditions must hold, so a registration
        /// with no such combinations returns zero rows.
        /// </summary>
        public DataTable GetComViewAllSingle(int reg_id)
        {
            string strQuery = string.Format(@"select COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,v_tc_com.pym  from v_tc_com 
                            where v_tc_com.is_show = 1 
                            and com_id in (select com_id from tj_person_meal a where a.reg_id={0})
                            and com_id in(select com_id from tc_com_detail b where b.item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where  NOTE_MEANING_TYPE_ID = 16))", reg_id );
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据拼音码获取组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetComViewAllByPym(string pym)
        {
            // Upper-cases the input and wraps it in % for a contains match. There is no is_show
            // filter here, so hidden combinations are returned too, with only four columns. A null
            // pym throws NullReferenceException at ToUpper.
            string strQuery = "select  com_id ,com_name , com_type_id ,  com_type_name from v_tc_com where pym like :pym";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();
            paramater.Add("pym", "%"+pym.ToUpper()+"%", DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据拼音码获取组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetComViewAllByPym2(string pym)
        {
            // Differs from GetComViewAllByPym: it keeps only is_show = 1 rows, returns the full
            // combination column set, and passes pym unchanged. Oracle LIKE compares
            // case-sensitively by default, so letter case must match the stored value.
            string strQuery = "select COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,v_tc_com.pym,M_PRICE as com_m_price,use_state_id as com_use_state_id  from v_tc_com where v_tc_com.is_show = 1 and pym like :pym";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();
            paramater.Add("pym", "%" + pym + "%", DbType.String);

            DataSet ds = new DataSet();
            // Executes without an Open call of its own, so it depends on the wrapper's state left
            // by earlier calls.
            ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据组合名称获取组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetComViewAllByName(string strComName)
        {
            // Contains match on COM_NAME. A null strComName concatenates to "%%", which matches
            // every non-null name, so all shown combinations come back.
            string strQuery = "select COM_ID,COM_TYPE_ID,COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,APPLYSEX_NAME,v_tc_com.pym,M_PRICE as com_m_price,use_state_id as com_use_state_id  from v_tc_com where v_tc_com.is_show = 1 and COM_NAME like :com_name";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();
            paramater.Add("com_name", "%" + strComName + "%", DbType.String);

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取com对应的Item
        /// </summary>
        /// <param name="com_id">组合ID</param>
        public DataTable GetItemByComID(int com_id)
        {
            // Returns the detail items of one combination, one row per item, including each item's
            // price and discount. An unknown com_id gives zero rows.
            string strQuery = "select  item_id , create_time , item_name , note_type_id , note_type_name, father,price,discount from v_tc_com_detail where com_id = :com_id";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();
            paramater.Add("com_id", com_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取所有Item
        /// </summary>
        public DataTable GetItemAll()
        {
            // Returns every row of v_xm_item_for_comfrm with no filter and without opening oda
            // first.
            string strQuery = "select  item_id , item_name , note_type_id , note_type_name,father,price,discount from v_xm_item_for_comfrm";
        
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strQuery);
          
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取所有Item（含拼音码）
        /// </summary>
        public DataTable GetItemAllList()
        {
            // Same source and rows as GetItemAll, with the extra pym column for pinyin-code
            // lookups.
            string strQuery = "select  item_id , item_name , note_type_id , note_type_name,father,price,discount,pym from v_xm_item_for_comfrm";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strQuery);

            return ds.Tables[0];
        }

        public DataTable GetItemsWithItem()
        {
            // Excludes rows whose note_type_id is 9. Under SQL comparison rules, rows whose
            // note_type_id is null are excluded as well, since "!=" against null is not true.
            string strQuery = "select  item_id , item_name , note_type_id , note_type_name,father,price,discount from v_xm_item_for_comfrm where note_type_id != 9";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strQuery);

            return ds.Tables[0];
        }

        #endregion

        #region 新增、修改、删除

        /// <summary>
        /// 根据ID 获取 V_TC_COM 数据
        /// </summary>
        /// <param name="com_id">组合ID</param>
        /// <returns></returns>
        public DataTable GetComViewAllByID(int com_id)
        {
            // Full column set of one combination, including can_del, is_show, is_defalt_show and
            // audit fields. Zero rows when com_id does not exist.
            string strQuery = @"select  com_id , com_type_id , create_by , modify_by , use_state_id , com_name , com_price , pay_price , discount , is_before_eat , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , com_type_name , use_state_name from v_tc_com where com_id = :com_id";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();
            paramater.Add("com_id", com_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取com和和Item数据
        /// </summary>
        /// <param name="meal_id">套餐ID</param>
        public DataTable GetComAndItemByMealID(int meal_id)
        {
            // One row per combination-and-item pair of the meal, so a combination's name repeats
            // once for each of its items.
            string strQuery = "select  com_id , com_name , item_id , item_name ,note_type_id, note_type_name from v_tc_meal_com_item where meal_id = :meal_id";
            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();
            paramater.Add("meal_id", meal_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (paramater.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery, paramater);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strQuery);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// 插入组合和组合明细 
        /// </summary>
        /// <param name="bean">Tc_comBE对象</param>
        /// <param name="errString">错误信息</param>
        public void InsertComAndDetail(
            Tc_comBE bean,
            ref string errString, 
            int workID,
            string itemIdString,
            int itemCount 
            )
        {
            // p_flag starts as "0" and is overwritten by the procedure's output. It stays "0" only
            // when the procedure reports success.
            string str_flag = "0";
            // The address is captured once per call and sent as p_worker_ip.
            string ip = Tools.getIPAddress();

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();
            // Every value comes from bean except p_create_by, which takes workID, and the item
            // list and count, which come from the arguments.
            paramater.Add("p_com_type_id", bean.Com_type_id, DbType.Int32);
            paramater.Add("p_create_by", workID, DbType.Int32);
            paramater.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramater.Add("p_com_name", bean.Com_name, DbType.String);
            paramater.Add("p_com_price", bean.Com_price, DbType.Decimal);
            paramater.Add("p_pay_price", bean.Pay_price, DbType.Decimal);
            paramater.Add("p_discount", bean.Discount, DbType.Decimal);
            paramater.Add("p_memo", bean.Memo, DbType.String);
            paramater.Add("p_key", bean.Key, DbType.String);
            paramater.Add("p_can_del", bean.Can_del, DbType.Int32);
            paramater.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramater.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paramater.Add("p_is_before_eat", bean.Is_before_eat, DbType.Int32);
            // itemIdString and itemCount are passed as given. This method neither parses the list
            // nor checks that the count matches it.
            paramater.Add("p_item_id_string", itemIdString, DbType.String);
            paramater.Add("p_pro_name", bean.Pro_name, DbType.String);
            paramater.Add("p_pym", bean.Pym, DbType.String);
            paramater.Add("p_count", itemCount, DbType.Int32);
            paramater.Add("p_applysex", bean.Applysex, DbType.Int32);
            paramater.Add("p_m_price", bean.m_price, DbType.Decimal);
            paramater.Add("p_is_web", bean.is_web, DbType.Int32);
            paramater.Add("p_flag", str_flag, DbType.String);
            paramater.Add("p_worker_ip", ip, DbType.String);
            paramater.Add("p_com_code", bean.Com_Code, DbType.String);
            paramater.Add("p_is_private", bean.Is_Private, DbType.Int32);
            paramater.Add("p_is_BarCodePrint", bean.Is_BarCodePrint, DbType.Int32);
            // The flag becomes an output parameter after it is added. The size of 100 gives the
            // string output a buffer, which Oracle string outputs require.
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;

            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_com_and_detail_210310", paramater);
            // The flag is read only after the procedure returns. If ExecuteNonQuery throws, the
            // exception reaches the caller and the Close below is not reached.
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            // On "0", errString is left untouched, so callers should clear it before the call.
            // "-100" maps to the fixed duplicate-combination-code message, and any other code is
            // looked up through errBF.
            if (str_flag != "0")
            {
                if (str_flag == "-100")
                {
                    errString = "组合编码不能重复，请确认!";
                }
                else
                {
                    // str_flag is already a string; ToString returns the same text.
                    errBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
                }
            }
        }

        /// <summary>
        /// 修改组合和组合明细 
        /// </summary>
        /// <param name="bean">Tc_comBE对象</param>
        /// <param name="errString">错误信息</param>
        public void UpDateComAndDetail(
            Tc_comBE bean,
            ref string errString,
            int workID,
            string itemIdString,
            int itemCount
            )
        {
            // Unlike the insert, this call identifies the row by bean.Com_id, records
            // bean.Modify_by instead of workID, and also sends p_place. workID is used here only
            // for the error lookup.
            string ip = Tools.getIPAddress();
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_com_id", bean.Com_id, DbType.Int32);
            paramater.Add("p_com_type_id", bean.Com_type_id, DbType.Int32);
            paramater.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramater.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramater.Add("p_com_name", bean.Com_name, DbType.String);
            paramater.Add("p_com_price", bean.Com_price, DbType.Decimal);
            paramater.Add("p_pay_price", bean.Pay_price, DbType.Decimal);
            paramater.Add("p_discount", bean.Discount, DbType.Decimal);
            paramater.Add("p_memo", bean.Memo, DbType.String);
            paramater.Add("p_place", bean.Place, DbType.Int32);
            paramater.Add("p_key", bean.Key, DbType.String);
            paramater.Add("p_can_del", bean.Can_del, DbType.Int32);
            paramater.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramater.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paramater.Add("p_is_before_eat", bean.Is_before_eat, DbType.Int32);
            paramater.Add("p_applysex", bean.Applysex, DbType.Int32);
            paramater.Add("p_pro_name", bean.Pro_name, DbType.String);
            paramater.Add("p_pym", bean.Pym, DbType.String);
            paramater.Add("p_worker_ip", ip, DbType.String);
            paramater.Add("p_m_price", bean.m_price, DbType.Decimal);
            paramater.Add("p_is_web", bean.is_web, DbType.Int32);
            paramater.Add("p_flag", str_flag, DbType.String);
            paramater.Add("p_com_code", bean.Com_Code, DbType.String);
            // The flag is marked as output in the middle of the Adds. The lookup is by name, so
            // the parameters added afterward do not affect it.
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;
            paramater.Add("p_item_id_string", itemIdString, DbType.String);
            paramater.Add("p_count", itemCount, DbType.Int32);
            paramater.Add("p_is_private", bean.Is_Private, DbType.Int32);
            paramater.Add("p_is_BarCodePrint", bean.Is_BarCodePrint, DbType.Int32);
            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_com_and_detail_210310", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            // Closed after the flag is read, the same as the insert. An exception from the
            // procedure call skips this Close.
            oda.Close();

            // Same flag handling as InsertComAndDetail: "-100" gets the fixed duplicate-code
            // message, and other non-zero codes go through errBF.
            if (str_flag != "0")
            {
                
                if (str_flag == "-100")
                {
                    errString = "组合编码不能重复，请确认!";
                }
                else
                {
                    errBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
                }
            }
        }

        /// <summary>
        /// 删除组合及组合明细 
        /// </summary>
        /// <param name="bean">Tc_comBE对象</param>
        /// <param name="errString">错误信息</param>
        public void DeleteComAndDetail(
            Tc_comBE bean,
            ref string errString, 
            int workID
            )
        {
            // Sends only the combination ID, worker ID and IP. No "-100" case exists here, so
            // every non-zero flag goes through the error lookup.
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_com_id", bean.Com_id, DbType.Int32);
            paramater.Add("p_worker_id", workID, DbType.Int32);
            paramater.Add("p_worker_ip", Tools.getIPAddress(), DbType.String);
            paramater.Add("p_flag", str_flag, DbType.String);
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;

            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tc_com_and_detail", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            if (str_flag != "0")
            {
                // A fresh ErrorBF is created for the lookup instead of the errBF field; the lookup
                // call is the same.
                ErrorBF therrBF = new ErrorBF();
                therrBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 插入套餐自身
        /// </summary>
        /// <param name="bean">Tc_mealBE</param>
        /// <param name="errString">错误信息</param>
        public void InsertMealAndMealCom(
            Tc_mealBE bean,
            ref string errString,
            int workID,
            string comIDString,
            int comCount 
            )
        {
            // Creates a meal and links the combinations listed in comIDString, with comCount sent
            // alongside. All meal fields, including the creator, come from bean rather than
            // workID.
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramater.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            paramater.Add("p_create_by", bean.Create_by, DbType.Int32);
            paramater.Add("p_meal_name", bean.Meal_name, DbType.String);
            paramater.Add("p_price", bean.Price, DbType.Decimal);
            paramater.Add("p_s_price", bean.S_price, DbType.Decimal);
            paramater.Add("p_discount", bean.Discount, DbType.Decimal);
            paramater.Add("p_memo", bean.Memo, DbType.String);
            paramater.Add("p_applysex", bean.Applysex, DbType.Int32);
            paramater.Add("p_key", bean.Key, DbType.String);
            paramater.Add("p_worker_ip", Tools.getIPAddress(), DbType.String);
            paramater.Add("p_is_usedate", bean.Is_usedate, DbType.Int32);
            // Both usage-date bounds are always sent, whatever Is_usedate holds. This method does
            // not compare them.
            paramater.Add("p_usedate_start", bean.Usedate_start, DbType.DateTime);
            paramater.Add("p_usedate_end", bean.Usedate_end, DbType.DateTime);
            paramater.Add("p_m_price", bean.M_PRICE, DbType.Decimal);
            paramater.Add("p_is_web", bean.IS_WEB, DbType.Int32);
            paramater.Add("p_can_modify", bean.CAN_MODIFY, DbType.Int32);
            paramater.Add("p_is_recommend", bean.IS_RECOMMEND, DbType.Int32);
            paramater.Add("p_pym", bean.Pym, DbType.String);
            paramater.Add("p_flag", str_flag, DbType.String);
            paramater.Add("p_meal_code", bean.Meal_Code, DbType.String);
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;

            // The combination list, count, age range, marriage type, client class, group and batch
            // parameters are added after the flag. The lookup is by name, so this does not change
            // how the flag is read.
            paramater.Add("p_com_id_string", comIDString, DbType.String);
            paramater.Add("p_com_count", comCount, DbType.Int32);
            paramater.Add("p_age_start", bean.Age_Start, DbType.Int32);
            paramater.Add("p_age_end", bean.Age_End, DbType.Int32);
            paramater.Add("p_marriage_type_id", bean.Marriage_Type_Id, DbType.Int32);
            paramater.Add("p_client_class_id", bean.Client_Class_Id, DbType.Int32);
            paramater.Add("p_group_id", bean.Group_Id, DbType.Int32);
            paramater.Add("p_gr_batch_id", bean.Gr_Batch_Id, DbType.Int32);

            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_meal_and_com_190411", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            // "-100" maps to the fixed duplicate-meal-code message, and other non-zero codes go
            // through errBF. On "0", errString is left as the caller passed it.
            if (str_flag != "0")
            {
                if (str_flag == "-100")
                {
                    errString = "套餐编码不能重复，请确认!";
                }
                else
                {
                    errBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
                }
            }

        }

        /// <summary>
        /// 插入套餐自身 2014年7月29日
        /// </summary>
        /// <param name="bean">Tc_mealBE</param>
        /// <param name="errString">错误信息</param>
        public void InsertMealAndMealCom(
            Tc_mealBE bean,
            ref string errString,
            int workID,
            string comIDString,
            int comCount,
            string comPayPriceString,
            string comPriceString,
            string comMPriceString,
            string comDiscountString,
            decimal mdiscount
            )
        {
            // Extends the shorter overload with four per-combination strings (pay price, price, M
            // price, discount), an overall discount, and the trade type, free quota and booking
            // date, and it calls a different procedure. The four strings are passed as given,
            // without being split or checked against comIDString.
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramater.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            paramater.Add("p_create_by", bean.Create_by, DbType.Int32);
            paramater.Add("p_meal_name", bean.Meal_name, DbType.String);
            paramater.Add("p_price", bean.Price, DbType.Decimal);
            paramater.Add("p_s_price", bean.S_price, DbType.Decimal);
            paramater.Add("p_discount", bean.Discount, DbType.Decimal);
            paramater.Add("p_memo", bean.Memo, DbType.String);
            paramater.Add("p_applysex", bean.Applysex, DbType.Int32);
            paramater.Add("p_key", bean.Key, DbType.String);
            paramater.Add("p_worker_ip", Tools.getIPAddress(), DbType.String);
            paramater.Add("p_is_usedate", bean.Is_usedate, DbType.Int32);
            paramater.Add("p_usedate_start", bean.Usedate_start, DbType.DateTime);
            paramater.Add("p_usedate_end", bean.Usedate_end, DbType.DateTime);
            paramater.Add("p_m_price", bean.M_PRICE, DbType.Decimal);
            paramater.Add("p_is_web", bean.IS_WEB, DbType.Int32);
            paramater.Add("p_can_modify", bean.CAN_MODIFY, DbType.Int32);
            paramater.Add("p_is_recommend", bean.IS_RECOMMEND, DbType.Int32);
            paramater.Add("p_pym", bean.Pym, DbType.String);
            paramater.Add("p_flag", str_flag, DbType.String);
            paramater.Add("p_meal_code", bean.Meal_Code, DbType.String);
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;

            paramater.Add("p_com_id_string", comIDString, DbType.String);
            paramater.Add("p_com_count", comCount, DbType.Int32);
            paramater.Add("p_age_start", bean.Age_Start, DbType.Int32);
            paramater.Add("p_age_end", bean.Age_End, DbType.Int32);
            paramater.Add("p_marriage_type_id", bean.Marriage_Type_Id, DbType.Int32);
            paramater.Add("p_client_class_id", bean.Client_Class_Id, DbType.Int32);
            paramater.Add("p_group_id", bean.Group_Id, DbType.Int32);
            paramater.Add("p_gr_batch_id", bean.Gr_Batch_Id, DbType.Int32);
            paramater.Add("p_com_payPrice_string", comPayPriceString, DbType.String);
            paramater.Add("p_com_PriceString", comPriceString, DbType.String);
            paramater.Add("p_com_MPriceString", comMPriceString, DbType.String);
            paramater.Add("p_com_DiscountString", comDiscountString, DbType.String);
            paramater.Add("p_m_Discount", mdiscount, DbType.Decimal);

            //体检类型、免费额度、预约时间
            paramater.Add("p_TRADE_TYPE_ID", bean.TRADE_TYPE_ID, DbType.Int32);
            paramater.Add("p_free_quota", bean.Free_Quota, DbType.Decimal);
            // booking_date is sent as a String, unlike the usage dates, which go as DateTime.
            paramater.Add("p_booking_date", bean.booking_date, DbType.String);

            // Open, execute, read the flag, then close, in the same order as the other write
            // methods, so the flag is read while the command's parameters are still populated.
            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_meal_and_com_200729", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            if (str_flag != "0")
            {
                if (str_flag == "-100")
                {
                    errString = "套餐编码不能重复，请确认!";
                }
                else
                {
                    errBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
                }
            }

        }

        /// <summary>
        /// Group and batch come from group_id and batch_id rather than bean.Group_Id and
        /// bean.Gr_Batch_Id. The call sends no meal code, age, marriage, class, can_modify or
        /// recommend fields.
        /// </summary>
        public void InsertMealGroupAndMealCom(
            Tc_mealBE bean,
            ref string errString,
            int workID,
            string comIDString,
            int comCount,
            int group_id,
            int batch_id 
            )
        {
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramater.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            paramater.Add("p_create_by", bean.Create_by, DbType.Int32);
            paramater.Add("p_meal_name", bean.Meal_name, DbType.String);
            paramater.Add("p_price", bean.Price, DbType.Decimal);
            paramater.Add("p_s_price", bean.S_price, DbType.Decimal);
            paramater.Add("p_discount", bean.Discount, DbType.Decimal);
            paramater.Add("p_memo", bean.Memo, DbType.String);
            paramater.Add("p_applysex", bean.Applysex, DbType.Int32);
            paramater.Add("p_key", bean.Key, DbType.String);
            paramater.Add("p_worker_ip", Tools.getIPAddress(), DbType.String);
            paramater.Add("p_is_usedate", bean.Is_usedate, DbType.Int32);
            paramater.Add("p_usedate_start", bean.Usedate_start, DbType.DateTime);
            paramater.Add("p_usedate_end", bean.Usedate_end, DbType.DateTime);
            paramater.Add("p_m_price", bean.M_PRICE, DbType.Decimal);
            paramater.Add("p_is_web", bean.IS_WEB, DbType.Int32);
            paramater.Add("p_pym", bean.Pym, DbType.String);
            paramater.Add("p_group_id", group_id, DbType.Int32);
            paramater.Add("p_gr_batch_id", batch_id, DbType.Int32);

            paramater.Add("p_flag", str_flag, DbType.String);
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;
            paramater.Add("p_com_id_string", comIDString, DbType.String);
            paramater.Add("p_com_count", comCount, DbType.Int32);

            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_meal_group_and_com", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            // No "-100" case exists here. Every non-zero flag, including a duplicate code, goes
            // through errBF.
            if (str_flag != "0")
            {
                errBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
            }

        }
                

        /// <summary>
        /// 修改套餐自身
        /// </summary>
        /// <param name="bean">Tc_mealBE</param>
        /// <param name="errString">错误信息</param>
        public void UpDateMealAndMealCom(
            Tc_mealBE bean,
            ref string errString,
            int workID,
            string comIDString,
            int comCount 
            )
        {
            // The row is identified by bean.Meal_id. The modifier comes from bean.Modify_by, and
            // workID is used only for the error lookup. Place is sent here, unlike in the insert.
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paramater.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramater.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            paramater.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramater.Add("p_meal_name", bean.Meal_name, DbType.String);
            paramater.Add("p_price", bean.Price, DbType.Decimal);
            paramater.Add("p_s_price", bean.S_price, DbType.Decimal);
            paramater.Add("p_discount", bean.Discount, DbType.Decimal);
            paramater.Add("p_place", bean.Place, DbType.Int32);
            paramater.Add("p_memo", bean.Memo, DbType.String);
            paramater.Add("p_applysex", bean.Applysex, DbType.Int32);
            paramater.Add("p_worker_ip", Tools.getIPAddress(), DbType.String);
            paramater.Add("p_key", bean.Key, DbType.String);
            paramater.Add("p_com_id_string", comIDString, DbType.String);
            paramater.Add("p_com_count", comCount, DbType.Int32);
            paramater.Add("p_is_usedate", bean.Is_usedate, DbType.Int32);
            paramater.Add("p_usedate_start", bean.Usedate_start, DbType.DateTime);
            paramater.Add("p_usedate_end", bean.Usedate_end, DbType.DateTime);
            paramater.Add("p_pym", bean.Pym, DbType.String);
            paramater.Add("p_m_price", bean.M_PRICE, DbType.Decimal);
            paramater.Add("p_is_web", bean.IS_WEB, DbType.Int32);
            paramater.Add("p_can_modify", bean.CAN_MODIFY, DbType.Int32);
            paramater.Add("p_is_recommend", bean.IS_RECOMMEND, DbType.Int32);
            paramater.Add("p_flag", str_flag, DbType.String);
            paramater.Add("p_meal_code", bean.Meal_Code, DbType.String);
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;
            paramater.Add("p_age_start", bean.Age_Start, DbType.Int32);
            paramater.Add("p_age_end", bean.Age_End, DbType.Int32);
            paramater.Add("p_marriage_type_id", bean.Marriage_Type_Id, DbType.Int32);
            paramater.Add("p_client_class_id", bean.Client_Class_Id, DbType.Int32);
            paramater.Add("p_group_id", bean.Group_Id, DbType.Int32);
            paramater.Add("p_gr_batch_id", bean.Gr_Batch_Id, DbType.Int32);

            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_meal_and_com_190411", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            // Same mapping as the inserts: "-100" gives the fixed duplicate-meal-code text, and
            // other non-zero codes use errBF.
            if (str_flag != "0")
            {
                if (str_flag == "-100")
                {
                    errString = "套餐编码不能重复，请确认!";
                }
                else
                {
                    errBF.GetErrStrByCode(str_flag.ToString(), ref errString,workID);
                }
            }
        }


        /// <summary>
        /// 修改套餐自身
        /// </summary>
        /// <param name="bean">Tc_mealBE</param>
        /// <param name="errString">错误信息</param>
        public void UpDateMealAndMealCom(
            Tc_mealBE bean,
            ref string errString,
            int workID,
            string comIDString,
            int comCount,
            string comPayPriceString,
            string comPriceString,
            string comMPriceString,
            string comDiscountString,
            decimal mdiscount
            )
        {
            // Update counterpart of the extended insert. It sends the same per-combination price
            // and discount strings, the overall discount, and the trade type, free quota and
            // booking date, to its own procedure.
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paramater.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramater.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            paramater.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramater.Add("p_meal_name", bean.Meal_name, DbType.String);
            paramater.Add("p_price", bean.Price, DbType.Decimal);
            paramater.Add("p_s_price", bean.S_price, DbType.Decimal);
            paramater.Add("p_discount", bean.Discount, DbType.Decimal);
            paramater.Add("p_place", bean.Place, DbType.Int32);
            paramater.Add("p_memo", bean.Memo, DbType.String);
            paramater.Add("p_applysex", bean.Applysex, DbType.Int32);
            paramater.Add("p_worker_ip", Tools.getIPAddress(), DbType.String);
            paramater.Add("p_key", bean.Key, DbType.String);
            paramater.Add("p_com_id_string", comIDString, DbType.String);
            paramater.Add("p_com_count", comCount, DbType.Int32);
            paramater.Add("p_is_usedate", bean.Is_usedate, DbType.Int32);
            paramater.Add("p_usedate_start", bean.Usedate_start, DbType.DateTime);
            paramater.Add("p_usedate_end", bean.Usedate_end, DbType.DateTime);
            paramater.Add("p_pym", bean.Pym, DbType.String);
            paramater.Add("p_m_price", bean.M_PRICE, DbType.Decimal);
            paramater.Add("p_is_web", bean.IS_WEB, DbType.Int32);
            paramater.Add("p_can_modify", bean.CAN_MODIFY, DbType.Int32);
            paramater.Add("p_is_recommend", bean.IS_RECOMMEND, DbType.Int32);
            paramater.Add("p_flag", str_flag, DbType.String);
            paramater.Add("p_meal_code", bean.Meal_Code, DbType.String);
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;
            paramater.Add("p_age_start", bean.Age_Start, DbType.Int32);
            paramater.Add("p_age_end", bean.Age_End, DbType.Int32);
            paramater.Add("p_marriage_type_id", bean.Marriage_Type_Id, DbType.Int32);
            paramater.Add("p_client_class_id", bean.Client_Class_Id, DbType.Int32);
            paramater.Add("p_group_id", bean.Group_Id, DbType.Int32);
            paramater.Add("p_gr_batch_id", bean.Gr_Batch_Id, DbType.Int32);
            paramater.Add("p_com_payPrice_string", comPayPriceString, DbType.String);
            paramater.Add("p_com_PriceString", comPriceString, DbType.String);
            paramater.Add("p_com_MPriceString", comMPriceString, DbType.String);
            paramater.Add("p_com_DiscountString", comDiscountString, DbType.String);
            paramater.Add("p_m_Discount", mdiscount, DbType.Decimal);
            //体检类型、免费额度、预约时间
            paramater.Add("p_TRADE_TYPE_ID", bean.TRADE_TYPE_ID, DbType.Int32);
            paramater.Add("p_free_quota", bean.Free_Quota, DbType.Decimal);
            // booking_date is again sent as a String rather than a DateTime.
            paramater.Add("p_booking_date", bean.booking_date, DbType.String);

            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_meal_and_com_200729", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            if (str_flag != "0")
            {
                if (str_flag == "-100")
                {
                    errString = "套餐编码不能重复，请确认!";
                }
                else
                {
                    errBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
                }
            }
        }

        /// <summary>
        /// 更新套餐组及批次
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="comIDString"></param>
        /// <param name="comCount"></param>
        public void UpDateMealGroupAndMealCom(
            Tc_mealBE bean,
            ref string errString,
            int workID,
            string comIDString,
            int comCount,
            int group_id,
            int batch_id 
            )
        {
            // Group and batch come from the arguments rather than the bean. The parameter set
            // omits meal code, age, marriage, class, can_modify and recommend, matching
            // InsertMealGroupAndMealCom.
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paramater.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramater.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            paramater.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramater.Add("p_meal_name", bean.Meal_name, DbType.String);
            paramater.Add("p_price", bean.Price, DbType.Decimal);
            paramater.Add("p_s_price", bean.S_price, DbType.Decimal);
            paramater.Add("p_discount", bean.Discount, DbType.Decimal);
            paramater.Add("p_place", bean.Place, DbType.Int32);
            paramater.Add("p_memo", bean.Memo, DbType.String);
            paramater.Add("p_applysex", bean.Applysex, DbType.Int32);
            paramater.Add("p_worker_ip", Tools.getIPAddress(), DbType.String);
            paramater.Add("p_key", bean.Key, DbType.String);
            paramater.Add("p_com_id_string", comIDString, DbType.String);
            paramater.Add("p_com_count", comCount, DbType.Int32);
            paramater.Add("p_is_usedate", bean.Is_usedate, DbType.Int32);
            paramater.Add("p_usedate_start", bean.Usedate_start, DbType.DateTime);
            paramater.Add("p_usedate_end", bean.Usedate_end, DbType.DateTime);
            paramater.Add("p_pym", bean.Pym, DbType.String);
            paramater.Add("p_m_price", bean.M_PRICE, DbType.Decimal);
            paramater.Add("p_is_web", bean.IS_WEB, DbType.Int32);
            paramater.Add("p_flag", str_flag, DbType.String);

            paramater.Add("p_group_id", group_id, DbType.Int32);
            paramater.Add("p_gr_batch_id", batch_id, DbType.Int32);

            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;
           
            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_meal_group_and_com", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            // Every non-zero flag goes through errBF; there is no "-100" special case.
            if (str_flag != "0")
            {
                errBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
               
            }
        }

        /// <summary>
        /// 删除套餐自身
        /// </summary>
        /// <param name="bean">Tc_mealBE</param>
        /// <param name="errString">错误信息</param>
        public void DeleteMealAndMealCom(Tc_mealBE bean, ref string errString, int workID)
        {
            // Only the meal ID, IP and worker ID are sent; the rest of bean is not read.
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_meal_id", bean.Meal_id, DbType.Int32);
            paramater.Add("p_worker_ip", Tools.getIPAddress(), DbType.String);
            paramater.Add("p_worker_id", workID, DbType.Int32);
            paramater.Add("p_flag", str_flag, DbType.String);
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;

            oda.Open();
            int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tc_meal_and_meal_com", paramater);
            str_flag = paramater["p_flag"].Value.ToString();
            oda.Close();

            // Non-zero flags go through errBF with no fixed message for any code.
            if (str_flag != "0")
            {
                errBF.GetErrStrByCode(str_flag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region 套餐管理

        /// <summary>
        /// 根据套餐ID查询，套餐所有组合
        /// </summary>
        /// <param name="mealID">套餐ID</param>
        /// <returns></returns>
        public DataTable GetComByMealID(int mealID)
        {
            // The display name is built in SQL as name【price】 from price_with_com_discount.
            // Example: name X with 45 gives "X【45】". mealID is an int, so only digits enter the
            // text.
            string strQuery = "select com_id,com_name || '【' || price_with_com_discount || '】' as com_name ,pay_price, discount from v_tc_meal_com where meal_id = " + mealID;
            return query.GetTable(strQuery);
        }

        /// <summary>
        /// 获取所有组合，
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllComs()
        {
            // Reads the tc_com table directly with no is_show filter, so hidden combinations
            // appear too. The bracket shows pay_price*discount; example: 100 and 0.8 give "【80】".
            string strQuery = @"  select com_id,com_name || '【' ||  pay_price*discount || '】' as com_name,      pay_price,discount  from  tc_com ";
            return query.GetTable(strQuery);
        }

        /// <summary>
        ///  根据性别获取组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetSexComViewAll(int sex)
        {
            // The default text keeps only applysex = 3. Any sex other than 3, including 0 or 5,
            // replaces it with applysex 3 or that value. This differs from GetNoSelectComList,
            // which drops the filter for values other than 1, 2 and 3.
            string strQuery = @"select  com_id ,com_type_id, com_name ,com_type_name,pay_price,DISCOUNT,com_price, applysex,applysex_name,v_tc_com.pym,M_PRICE as com_m_price, use_state_id as com_use_state_id from v_tc_com where  is_show =1 and applysex = 3 ";
            if (sex != 3)
            {
                strQuery = @"select  com_id ,com_type_id, com_name ,com_type_name,pay_price,DISCOUNT,com_price, applysex,applysex_name,v_tc_com.pym,M_PRICE as com_m_price, use_state_id as com_use_state_id from v_tc_com where  is_show =1 and (applysex = 3  or applysex = " + sex + ")";
            }
            return query.GetTable(strQuery);
        }

        /// <summary>
        ///  根据性别获取未选择的组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetSexComViewAll(int sex, string strComIds)
        {
            // Same sex rule as the one-argument overload, with a narrower column order and no
            // com_use_state_id column.
            string strQuery = @"select  com_id , com_name , com_type_id , com_type_name,pay_price,applysex,applysex_name,v_tc_com.pym,com_price,M_PRICE as com_m_price,DISCOUNT from v_tc_com where  is_show =1 and applysex = 3 ";
            if (sex != 3)
            {
                strQuery = @"select  com_id , com_name , com_type_id , com_type_name,pay_price,applysex,applysex_name,v_tc_com.pym,com_price,M_PRICE as com_m_price,DISCOUNT from v_tc_com where  is_show =1 and (applysex = 3  or applysex = " + sex + ")";
            }
            // Only the exact empty string skips the exclusion. A null or blank value passes this
            // test, goes through ToIdList, and yields "not in (0)".
            if (strComIds != string.Empty)
            {
                strQuery = strQuery + " and com_id not in (" + ToIdList(strComIds) + ") ";
            }
            return query.GetTable(strQuery);
        }

        /// <summary>
        /// 根据套餐ID查询，套餐所有组合
        /// </summary>
        /// <param name="mealID"></param>
        /// <returns></returns>
        public DataTable GetComNameByMealID(int mealID)
        {
            // Keeps only shown combinations of the meal. It returns both the meal-level m_price
            // and the combination-level com_m_price.
            string strQuery = "select COM_NAME,COM_TYPE_NAME,PAY_PRICE,DISCOUNT,COM_PRICE,APPLYSEX,COM_ID,APPLYSEX_NAME ,v_tc_meal_com.pym,m_price,com_m_price from v_tc_meal_com where is_show=1 and meal_id = " + mealID;
            return query.GetTable(strQuery);
        }

        /// <summary>
        /// One row per group-and-batch link of the meal; zero rows when the meal has none.
        /// </summary>
        public DataTable GetGroupIdByMealId(int mealID)
        {
            string strQuery = string.Format(" select group_id,group_name, gr_batch_id from v_tc_meal_group  where meal_id= {0} ", mealID); 
            return query.GetTable(strQuery);
        }
        public string GetGroupNameById(int groupId)
        {
            string strQuery = string.Format(" select group_name from tt_groups where group_id={0} ", groupId);
            // Rows[0] throws IndexOutOfRangeException when no group has this ID, so callers must
            // pass an existing ID.
            return query.GetTable(strQuery).Rows[0][0].ToString();
        }

        /// <summary>
        /// 获取套餐列表信息 根据分组ID
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public DataTable GetMealDTByGroupId(int groupId)
        {
            // All meals linked to the group, regardless of batch, with their sex, marriage, class
            // and age criteria.
            string strQuery = string.Format(" select meal_id,meal_name,applysex,applysex_name,marriage_type_id,marriage_type_name,client_class_id,class_name,age_start,age_end,group_id,group_name,gr_batch_id,grbatch from v_tc_meal_group where group_id = {0} ", groupId);

            return query.GetTable(strQuery);
        }

        /// <summary>
        /// 获取套餐列表信息 根据分组ID 和批次ID
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public DataTable GetMealDTByGroupBatchId(int groupId,int batchId)
        {
            // Takes rows for batch 0 plus the given batch, ordered with higher batch IDs first.
            // Example: batchId 7 gives in(0,7), with the batch-7 rows before the batch-0 rows. The
            // 匹配人数 column is the constant 0; this query never fills it.
            string strQuery = string.Format(" select meal_id,meal_name,applysex,applysex_name,marriage_type_id,marriage_type_name,client_class_id,class_name,age_start,age_end,group_id,group_name,gr_batch_id,grbatch,0 as 匹配人数,is_usedate,usedate_start,usedate_end,free_quota from v_tc_meal_group where group_id = {0} and gr_batch_id in(0,{1}) order by gr_batch_id desc,meal_id  ", groupId,batchId);

            return query.GetTable(strQuery);
        }

        /// <summary>
        /// 获取套餐列表信息 根据分组ID
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public DataTable GetMealDTByGroup(int groupId)
        {
            // AGE_RANGE joins the bounds, e.g. 18 and 60 give "18-60". Oracle treats '' as null
            // and decode matches null to null, so a null GRBATCH shows as 所有.
            string strQuery = string.Format(" select  MEAL_ID,MEAL_NAME,APPLYSEX,APPLYSEX_NAME,MARRIAGE_TYPE_ID,MARRIAGE_TYPE_NAME,CLIENT_CLASS_ID,CLASS_NAME,AGE_START ||'-' || AGE_END as AGE_RANGE,GROUP_ID,GROUP_NAME,GR_BATCH_ID,decode(GRBATCH,'','所有',GRBATCH) BATCHName,FREE_QUOTA from v_tc_meal_group where group_id = {0} order by gr_batch_id desc,meal_id  ", groupId);

            return query.GetTable(strQuery);
        }

        /// <summary>
        /// 清除套餐的分组及批次
        /// </summary>
        /// <param name="meal_id"></param>
        /// <returns></returns>
        public string UpdateMealToGroup(int meal_id)
        {
            // Detaches the meal by setting group_id to null and gr_batch_id to 0. Updating zero
            // rows still counts as success.
            string strQuery = string.Format(" update tc_meal t set t.group_id=null,gr_batch_id=0 where t.meal_id={0} ", meal_id);

            // Opens only when closed, so a connection left open by a read method is reused.
            if (oda.IsClosed)
            {
                oda.Open();
            }

            string errMess = string.Empty;
            try
            {
                // Any exception is caught and its full text returned. The empty string means the
                // statement ran.
                int i = oda.ExecuteNonQuery(strQuery);
            }
            catch (Exception ex)
            {
                errMess = ex.ToString();
            }
            finally
            {
                // Closed in finally, so the connection is released whether the update succeeds or
                // fails.
                oda.Close();
            }

            return errMess;
        }

        #endregion

        #region 公共入口方法
        /// <summary>
        /// 取自系统参数，为空套餐的值
        /// </summary>
        /// <returns></returns>
        public string GetSysEmptyMealName()
        {
            // An ID of 0 means the lookup found nothing, and the empty string is returned without
            // a second query.
            int mealId = GetSysEmptyMealId();

            if (mealId == 0)
            {
                return string.Empty; 
            }

             // The name is trimmed before it is returned. A configured ID with no tc_meal row also
             // yields the empty string.
             string strQuery = @" select meal_name from tc_meal where meal_id= " + mealId;
            DataTable tSource = query.GetTable(strQuery);
       
                if (tSource.Rows.Count !=0)
                {
                   return tSource.Rows[0][0].ToString().Trim();
                }
                else
                {
                    return string.Empty;
                }
        }

        public int GetSysEmptyMealId()
        {
 // Calls the database function through dual, which returns exactly one row. If the function
 // returns null, Convert.ToInt32 on DBNull throws InvalidCastException rather than returning 0.
 string strQuery = @" select GetSysEmptyMealID from dual ";
            DataTable tSource = query.GetTable(strQuery);
            if (tSource.Rows.Count != 0)
            {
                
                return Convert.ToInt32(tSource.Rows[0][0]);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 复制套餐
        /// </summary>
        /// <param name="meal_id"></param>
        /// <param name="workID"></param>
        /// <returns></returns>
        public string CopyMeal(int meal_id, int workID) 
        {
            // Returns its result instead of using a ref parameter. The empty string means success;
            // otherwise it holds either the raw flag code, not passed through ErrorBF, or an
            // exception message.
            string errString = string.Empty;
            //执行存储过程并返回Flag结果集
            string str_flag = "0";

            Websharp.Data.QueryParameterCollection paramater = new Websharp.Data.QueryParameterCollection();

            paramater.Add("p_meal_id", meal_id, DbType.Int32);
            paramater.Add("p_workId", workID, DbType.Int32);

            paramater.Add("p_flag", str_flag, DbType.String);
            paramater["p_flag"].Direction = ParameterDirection.Output;
            paramater["p_flag"].Size = 100;
            // Opens only when closed, so an open connection left by an earlier read is reused.
            if (oda.IsClosed)
            {
                oda.Open();
            }

            try
            {
                int intCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_meal_copy200612", paramater);
                str_flag = paramater["p_flag"].Value.ToString();
                if (str_flag != "0")
                {
                    errString = str_flag.ToString();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught here, unlike the other write methods, and only the message
                // text is returned.
                errString = ex.Message;
            }
            finally
            {
                // Closed in finally, so this is the one procedure call that releases the
                // connection even when the call throws.
                oda.Close();
            }
            
            return errString;

        }

        #endregion
    }
}
