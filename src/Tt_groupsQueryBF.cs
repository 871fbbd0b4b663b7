/*
 * Runs Oracle queries, plus one stored-procedure call, about groups, their batches, registered
 * clients, meals, combined items, payments, contacts and extended info. Results come back as
 * DataTables, strings, numbers or a flag. Every method follows the same path: build the SQL text
 * and a parameter collection, open the one data-access object held in the field, execute, close
 * it, then read the first table of the returned DataSet. No method keeps results or other state
 * between calls; the only shared member is that data-access object. Some methods splice caller
 * text straight into the SQL, so that text must fit the clause around it.
 */
using System;
using System.Linq;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Table : Oracle.tt_groups
    /// </summary>
    public class Tt_groupsQueryBF
    {
        #region 数据库连接对象
        /// <summary>
        /// 数据库操作对象
        /// </summary>
        Websharp.Data.OracleDataAccess oda;

        #endregion

        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Tt_groupsQueryBF()
        {
            // The single data-access object is built once here and reused by every method. Each
            // method opens it before executing and closes it after, so it is not left open between
            // successful calls.
            oda = new Websharp.Data.OracleDataAccess();
        }

        #endregion

        // 查询体检等级
        public DataTable GetKa_Client_Class_Name()
        {

            // The select takes no parameters and sorts by place, so rows come back ordered by that
            // column rather than by id.
            string sqlstr = "select  client_class_id , class_name from v_ka_client_class order by  place ";


            // The collection stays empty, so the count test below sends execution to the
            // parameterless ExecuteDataset overload.
            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            // The first table of the DataSet holds the rows of the single select statement.
            return ds.Tables[0];
        }
        /// <summary>
        /// Passes the id unchanged to GetClassDiscountByGroup_id, so both methods return the same
        /// discount from the stored procedure.
        /// </summary>
        public double GetDiscountByGroup_id(int Group_id)
        {
            return GetClassDiscountByGroup_id(Group_id);
        }

        ///根据团体编号查询出团体的折扣
        /// <summary>
        /// 根据团体ID得到团体折扣
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public double GetClassDiscountByGroup_id(int group_id)
        {
            string flag = "0";
            double discount = 0;
            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            // p_cid carries the group id into the procedure. p_discount and p_flag are turned into
            // outputs just below, so their starting values 0 and "0" only fix their types.
            prams.Add("p_cid", group_id, DbType.Int32);
            prams.Add("p_discount", discount, DbType.Double);
            prams.Add("p_flag", flag, DbType.String);
            prams["p_discount"].Direction = ParameterDirection.Output;
            prams["p_flag"].Direction = ParameterDirection.Output;
            // Output parameters get an explicit size so the provider has room to write the
            // returned values, which matters for the string output.
            prams["p_discount"].Size = 100;
            prams["p_flag"].Size = 100;
            oda.Open();
            // The procedure is called by name with all three parameters. Its output values are
            // read from this same collection after Close.
            int row = oda.ExecuteNonQuery(CommandType.StoredProcedure, "pro_Get_Discount_by_TT_G_id", prams);
            oda.Close();
            flag = prams["p_discount"].Value.ToString();
            discount = Convert.ToDouble(prams["p_discount"].Value);
            return discount;
        }
        /// <summary>
        /// 查询团体最大批次
        /// </summary>
        /// <returns></returns>
        public int GetKa_Client_Class_Name(int groupid)
        {


            // The database function gettt_maxpici is evaluated once against dual, so the result is
            // one row with one column aliased pc.
            string sqlstr = "select gettt_maxpici(:GROUP_ID) as pc from dual";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();

            // The name matches the :GROUP_ID placeholder in the text, and the value is bound as
            // Int32.
            prams.Add("GROUP_ID", groupid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            // The value is converted through its string form. A NULL result becomes an empty
            // string, and Convert.ToInt32 then throws a FormatException rather than returning 0.
            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        /// <summary>
        /// 根据条件删选体检人员团检人员信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetTT_Group_batach_regin_clientByWhereStr(string wherestr)
        {
            // wherestr is appended right after the view name, so it must be empty or begin with
            // its own clause keyword. For example, " where GROUP_ID=5" limits the rows, and ""
            // returns the whole view.
            string sqlstr = "select  CID , CCODE , NAME , BIRTHDAY , PYM , SEX_ID , SEX_NAME , GROUP_ID , GRBATCH , PLACE , CREATE_TIME , MODIFY_TIME , BARCODE , REG_ID , AGE,pym,check_state from V_TT_GR_BATCH_REGIST_CLIENT " + wherestr;

            // No parameters are added because all filtering comes from the spliced text, so the
            // parameterless overload runs.
            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();


            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据批次查询条目
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="batchid"></param>
        /// <returns></returns>
        public DataTable GetTT_Group_batach_regin_clientByGroupAndBatch(int groupid, int batchid)
        {
            // Both filters must match, so the result is only the clients registered in one batch
            // of one group, with meal and discounted booking price columns.
            string sqlstr = " select  NAME , SEX_ID, SEX_NAME ,state_time,check_state,Auditing_State_Id,CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD ,PASSPORT, CLASS_NAME , CID , CCODE ,  V_CLIENT_BASE_INFO_GROUP_NAME,age,BARCODE,REG_ID,CREATE_TIME,MEAL_NAME,BOOK_DISCONT_PRICE,PLACE,pym from V_TT_GR_BATCH_REGIST_CLIENT_YL where GROUP_ID=:groupid and  gr_batch_id=:batchid";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            // Both ids are bound as Int32 to the two named placeholders in the text.
            prams.Add("groupid", groupid, DbType.Int32);
            prams.Add("batchid", batchid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 查找登记人员信息
        /// </summary>
        /// <param name="GroupId"></param>
        /// <param name="BatchId"></param>
        /// <returns></returns>
        public DataTable GetTT_Group_Batch_RegInClient(int GroupId, int BatchId)
        {
            // Returns only code, name and identity card for the clients of one group batch.
            string sqlstr = " select Ccode,Name,identity_card from V_GroupBatchIsExitsClient where group_id=:groupid and gr_batch_id=:batchid ";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("groupid", GroupId, DbType.Int32);
            prams.Add("batchid", BatchId, DbType.Int32);



            DataSet ds = new DataSet();

            oda.Open();

            // No count test here: two parameters are always added, so the parameterised overload
            // is called directly.
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
           
            oda.Close();
            return ds.Tables[0];
        }
        // 根据条件删选体检人员团检人员信息2--注册表
        public DataTable GetTT_Group_batach_regin_clientBywhereStr1(int groupid, string whereStr)
        {
            // whereStr is placed between the fixed GROUP_ID filter and the ORDER BY, so it must be
            // empty or start with AND. For example, " and check_state=1" gives "where
            // GROUP_ID=:groupid and check_state=1 order by gr_batch_id desc". Rows come back with
            // the highest batch id first.
            string sqlstr = "select  NAME ,SEX_ID,SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD , CLASS_NAME , CID , CCODE , PASSPORT, V_CLIENT_BASE_INFO_GROUP_NAME,age,BARCODE,REG_ID,CREATE_TIME,MEAL_NAME,PLACE,pym,gr_batch_id,grbatch,check_state from V_TT_GR_BATCH_REGIST_CLIENT_YL where GROUP_ID=:groupid " + whereStr + " order by gr_batch_id desc";


            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            // Only the group id is bound; any extra conditions arrive as literal text in whereStr.
            prams.Add("groupid", groupid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据团体批次查询套餐明细
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="batchid"></param>
        /// <returns></returns>
        public DataTable GetTT_Group_RegID_ByGroupAndBatch(int groupid, int batchid)
        {
            // DISTINCT merges repeated view rows, so each CID, REG_ID, meal and place combination
            // appears once for the batch.
            string sqlstr = "select distinct CID ,REG_ID,MEAL_NAME,PLACE,pym from V_TT_GR_BATCH_REGIST_CLIENT where GROUP_ID=:groupid and  gr_batch_id=:batchid";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("groupid", groupid, DbType.Int32);
            prams.Add("batchid", batchid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }

        // 根据团体批次查询套餐名称
        public string GetTT_GroupBatch_MealNameByRegID(int groupid, int batchid, int regid)
        {
            // DISTINCT narrows the rows for one registration in one batch to the distinct meal
            // names.
            string sqlstr = "select distinct MEAL_NAME from V_TT_GR_BATCH_REGIST_CLIENT where GROUP_ID=:groupid and  gr_batch_id=:batchid and REG_ID=:regid";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("groupid", groupid, DbType.Int32);
            prams.Add("batchid", batchid, DbType.Int32);
            prams.Add("regid", regid, DbType.Int32);
            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            string str = "";
            // If nothing matches, the empty string set just above is returned. If several distinct
            // names match, only the first row returned is used.
            if (ds.Tables[0].Rows.Count > 0)
                str = ds.Tables[0].Rows[0][0].ToString();
            return str;
        }
        /// <summary>
        /// 根据登记编号查询体检套餐名称
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public string GetTT_GroupBatch_MealNameByRegID(int regid)
        {
            // This overload ignores group and batch and reads tj_person_meal by registration id
            // alone.
            string sqlstr = "select distinct meal_name from tj_person_meal where reg_id=:regid";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("regid", regid, DbType.Int32);
            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            string str = "";
            // Returns the first meal name found, or an empty string when the registration has no
            // meal row.
            if (ds.Tables[0].Rows.Count > 0)
            {
                str = ds.Tables[0].Rows[0][0].ToString();
            }
            else
            {
                str = "";
            }
            return str;
        }

        
        /// <summary>
        /// 根据团体批次-得到多个iD和明细名称
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="batchid"></param>
        /// <returns></returns>
        public DataTable GetV_TT_BATCHL_REG_MEAL_COMByGroupidAndBatchid(int groupid, int batchid)
        {
            // Each label is the item name followed by the price after discount in brackets. For
            // example, pay_price 200 with discount 0.8 gives "name【160】". Grouping on id, name,
            // price and discount makes count(com_id) report how many rows in the batch share that
            // exact combination.
            string sqlstr = "select count(com_id),com_id,com_name || '【' ||  pay_price*discount || '】' as com_name,    pay_price,discount from V_TT_BATCHL_REG_MEAL_COM where GROUP_ID=:groupid and gr_batch_id=:batch_id group by com_id,com_name,    pay_price,discount ";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            // The SQL placeholder is :batch_id, so the parameter is added under that name rather
            // than batchid.
            prams.Add("groupid", groupid, DbType.Int32);
            prams.Add("batch_id", batchid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }


        /// <summary>
        /// 已存在批次的 多个iD和明细名称
        /// </summary>
        /// <param name="groupid"></param>
        /// <returns></returns>
        public DataTable GetV_TT_BATCHL_REG_MEAL_COMByGroupidAndBatchid(string groupid)
        {
            // Same aggregation as the batch version, but across every batch of the group. com_id
            // still drives the grouping but is not in the output columns.
            string sqlstr = "select count(com_id),com_name || '【' ||  pay_price*discount || '】' as com_name,    pay_price,discount from V_TT_BATCHL_REG_MEAL_COM where GROUP_ID=:groupid group by com_id,com_name,    pay_price,discount ";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("groupid", groupid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }


        // 根据团体iD获取扩展信息V
        public DataTable GetTT_GR_EXT_INFOByGroup_id(int GROUP_ID)
        {
            // Returns every extended-info row stored for the group, with the type and use-state
            // names taken from the view.
            string sqlstr = "select  INFO_TYPE_NAME , GR_EXT_INFO_ID , GROUP_ID , INFO_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , CREATE_TIME , MODIFY_TIME , EXT_INFO_CONTENT , USE_STATE_NAME from V_TT_GR_EXT_INFO where GROUP_ID = :GROUP_ID";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("GROUP_ID", GROUP_ID, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }

       

         #region[TT_GR_CLIENTS]

        /// <summary>
        /// 根据团对编号查找最大顺序号
        /// </summary>
        /// <param name="GROUP_ID"></param>
        /// <returns></returns>
        public int GetTT_GR_Cilent_Max_PlaceByGroup_id(int GROUP_ID)
        {
            // The subquery matches fatherlst with LIKE, so the maximum is taken over every group
            // whose fatherlst list contains this id, not only the group itself.
            string sqlstr = "select max( v_tt_gr_clients.place) from v_tt_gr_clients where  GROUP_ID in( select v_tt_groups.GROUP_ID from v_tt_groups where fatherlst like :group_id)";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            // The id is wrapped in commas and wildcards; for example, 12 becomes "%,12,%". That
            // matches 12 as a whole comma-delimited entry and not 112 or 120.
            string s = "%," + GROUP_ID + ",%";
            prams.Add("GROUP_ID", s, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            // MAX over no rows still returns one row holding NULL, whose string form is empty, so
            // numbering starts at 1. Otherwise the next number is max plus one; for example, a
            // maximum of 7 returns 8.
            if (ds.Tables[0].Rows[0][0].ToString()!="")
            {
                int index = Convert.ToInt32(ds.Tables[0].Rows[0][0]) + 1;
                return(index);
            }
            return 1; ;
        }
        /// 根据团体iD查找登记个人信息
        public DataTable Getgr_Clients_ByGroup_id(int group_id)
        {
            // Reads only clients whose GROUP_ID equals the given id exactly; descendant groups are
            // not included.
            string sqlstr = "select  NAME ,  SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD , CLASS_NAME , CID , CCODE ,  V_CLIENT_BASE_INFO_GROUP_NAME,age,CREATE_TIME,place ,pym ,sex_id from v_tt_gr_clients where GROUP_ID = :group_id";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("group_id", group_id, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            // A string column jionTime is added and filled from CREATE_TIME's ToString. Callers
            // get the creation time as text formatted by the current culture.
            ds.Tables[0].Columns.Add("jionTime", typeof(string));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                dr["jionTime"] = dr["CREATE_TIME"].ToString();
            }
            return ds.Tables[0];
        }

        public DataTable Gettt_gr_clientsByGroup_id(int group_id)
        {
            // Uses the same comma-wrapped fatherlst LIKE test as the maximum-place query, so
            // clients of every group listing this id in fatherlst are returned.
            string sqlstr = "select  NAME , SEX_ID, SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD ,PASSPORT, CLASS_NAME , CID , CCODE ,  V_CLIENT_BASE_INFO_GROUP_NAME,age,CREATE_TIME,place,pym,sex_id from V_TT_GR_CLIENTS_yl where GROUP_ID in( select v_tt_groups.GROUP_ID from v_tt_groups where fatherlst like :group_id) ";
            string s = "%," + group_id + ",%";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("group_id", s, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            // Adds the same text copy of CREATE_TIME as the single-group method, so callers can
            // use either result the same way.
            ds.Tables[0].Columns.Add("jionTime", typeof(string));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                dr["jionTime"] = dr["CREATE_TIME"].ToString();
            }
            return ds.Tables[0];
        }

        public DataTable Gettt_gr_clientByGroupID(int group_id)
        {
            // Matches the group id exactly, so unlike the fatherlst version it returns no
            // descendant groups and adds no jionTime column.
            string sqlstr = "select  NAME ,SEX_ID,  SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD ,PASSPORT, CLASS_NAME , CID , CCODE ,  V_CLIENT_BASE_INFO_GROUP_NAME,age,CREATE_TIME,place,pym from v_tt_gr_clients_yl where GROUP_ID = :group_id";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("group_id", group_id, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据条件获取登记人员信息
        /// </summary>
        /// <returns></returns>
        public DataTable Gettt_gr_clientsByWhereStr(string whereStr)
        {
            // whereStr goes straight after the view name, so it must be empty or carry its own
            // WHERE; an empty string returns every row of the view.
            string sqlstr = "select  NAME ,  SEX_NAME , CLIENT_USE_STATE_NAME , MARRIAGE_TYPE_NAME , COUNTRY_TYPE_NAME , NATION_TYPE_NAME , ADDRESS , IDENTITY_CARD , CLASS_NAME , CID , CCODE ,  V_CLIENT_BASE_INFO_GROUP_NAME,age,create_time,pym,sex_id from v_tt_gr_clients " + whereStr;
            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        #endregion
        #region[TT_GR_PAY_DETAIL]

        // 根据批次编号查询明细V
        public DataTable Gettt_group_batch_sf_pay_detailByGroup_id(int gr_batch_id)
        {
            // Filters on GR_BATCH_ID even though the method name says Group_id. Each payment
            // detail row of the batch is returned with its pay and bill fields.
            string sqlstr = "select  GR_BATCH_ID , GROUP_ID , GRBATCH , PLACE , MEMO , GR_PAY_ID , SF_GR_PAY_PLACE , SHOULD_PAY , IS_PAY_ALL , HAS_PAY , PAY_MODE_NAME , PAY_TIME , BILL_CODE , SF_GR_PAY_DETAIL_MEMO , PAY_MONEY , SF_GR_PAY_MEMO from v_tt_group_batch_sf_pay_detail where GR_BATCH_ID = :gr_batch_id";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("gr_batch_id", gr_batch_id, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }

        #endregion

        #region[Kh_client_info_type]

        /// <summary>
        /// 获取客户信息类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetKh_Clinet_info_type()
        {
            // Reads the whole kh_client_info_type table with no filter or ordering, so rows come
            // back in whatever order the database returns them.
            string sqlstr = "select  INFO_TYPE_ID  , INFO_TYPE_NAME , PARENT_ID , ORDER_ID , INFO_TYPE_GRP_CODE , USE_FLAG from kh_client_info_type";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();


            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        #endregion
        #region[GR_CONTACT]

        // 根据团体iD查找单位联系人信息
        public DataTable Getv_tt_gr_contactByGroup_id(int group_id)
        {
            // Returns the contact rows of one group, with the contact type name and group name
            // joined in by the view.
            string sqlstr = "select  GR_CONTACT_ID , GROUP_ID , CONTACT_TYPE_ID , CREATE_BY , MODIFY_BY , CONTENT , PLACE , MEMO , USE_STATE_ID , CREATE_TIME , MODIFY_TIME , CONTACT_TYPE_NAME , GROUP_NAME from v_tt_gr_contact where GROUP_ID = :group_id";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("group_id", group_id, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        #endregion
        #region GROUP_TJRY_EXT_ZW照片区域测试
        /// <summary>
        /// 根据条件查询照片人物信息
        /// <param name="ext_info_content">图片编号</param>
        /// </summary>
        /// <returns></returns>
        public DataTable GetGroupMenByZW(int group_id, string ext_info_content)
        {
            // Both the group id and the exact EXT_INFO_CONTENT string must match; the content is
            // bound as a string, not compared with LIKE.
            string sqlstr = "select  GROUP_NAME , GROUP_ID , MARRIAGE_TYPE_NAME , NATION_TYPE_NAME , COUNTRY_TYPE_NAME , CID , NAME , BIRTHDAY , SEX_NAME , INFO_TYPE_ID , INFO_TYPE_NAME , EXT_INFO_CONTENT from v_group_tjry_ext_zw where GROUP_ID = :group_id and EXT_INFO_CONTENT = :ext_info_content";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("group_id", group_id, DbType.Int32);
            prams.Add("ext_info_content", ext_info_content, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        public DataTable GetAllZW()
        {
            // The parent filter is a literal in the SQL text, so no parameters are built and the
            // parameterless overload runs.
            string sqlstr = "select  INFO_TYPE_ID , INFO_TYPE_NAME , PARENT_ID , ORDER_ID , INFO_TYPE_GRP_CODE , USE_FLAG from v_kh_client_info_type where parent_ID=2";


            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        #endregion
        
        ///获取批次中未包含的组合项目
        public DataTable Getperson_mealComNotInMealID(int gr_batch_id)
        {
            // Lists each combined item in tc_com whose id is used by no row of the given batch,
            // sorted by place. Labels carry the same bracketed discounted price as the batch
            // queries.
            string sqlstr = "select com_id,com_name || '【' ||  pay_price*discount || '】' as com_name,      pay_price,discount  from  tc_com where com_id not in(select distinct V_TT_BATCHL_REG_MEAL_COM.com_id from V_TT_BATCHL_REG_MEAL_COM where V_TT_BATCHL_REG_MEAL_COM.gr_batch_id=:gr_batch_id )  order by place";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("gr_batch_id", gr_batch_id, DbType.Int32);


            DataSet ds = new DataSet();
            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        ///判断同一上级下是否有相同的团体名称
        public DataTable GetIsHasGroup_NameByFatherAndGroup_Name(string group_name, int father)
        {
            // Checks for a group with this exact name under the given parent. An empty table means
            // the name is not yet used under that parent; otherwise it holds the matching group
            // ids.
            string sqlstr = "select group_id  from tt_groups where  FATHER = :father and GROUP_NAME = :group_name";

            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("group_name", group_name, DbType.String);
            prams.Add("father", father, DbType.Int32);
            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// 判断某团体是否代理团体
        public bool IsGroupHasChildrenGroup(int groupid)
        {
            // count(*) returns exactly one row even when nothing matches, so reading Rows[0] below
            // does not depend on matches.
            string sqlstr = "select  count(*) from tt_groups where father=:groupid";
            Websharp.Data.QueryParameterCollection prams = new Websharp.Data.QueryParameterCollection();
            prams.Add("groupid", groupid, DbType.Int32);
            DataSet ds = new DataSet();

            oda.Open();
            if (prams.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, prams);
            }

            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            // The count is compared as text: "0" means no group names this id as its father, and
            // any other count returns true.
            if (ds.Tables[0].Rows[0][0].ToString() == "0")
            {
                return false;
            }
            return true;
        }
        
    }
}
