/*
 * Builds and runs the Oracle queries and stored-procedure calls behind health-check registration.
 * It lists combinations (com) and packages (meal), filtered by package, registration, sex and
 * lists of excluded ids. It registers a person through stored procedures that return a flag, a new
 * registration id and, in some overloads, a new barcode. It reads discounts and booked prices, and
 * it saves, deletes and restores blood-draw records through a temp table keyed by a guid. Plain
 * reads go through QueryBF; parameterised reads, writes and procedures go through the one
 * OracleDataAccess object each instance owns, opened and closed around each call. Any
 * comma-separated id list that ends up in SQL text is first passed through ToIdList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Websharp.Data;
using CheckUpBE;
using CheckUpInterFace;
using Common;
using LogHelper;
using CommonHelper;
using Newtonsoft;
using Newtonsoft.Json;

namespace CheckUpBF
{
    /// <summary>
    /// 登记模块功能类
    /// </summary>
    public class RegBF
    {
        /// <summary>
        /// Connection object shared by every method of this instance that binds parameters or calls
        /// procedures. Most of them call Open before the command and Close after it.
        /// UpdateRegGroupInfo and the blood-record writers open it only when IsClosed reports true.
        /// </summary>
        private OracleDataAccess oda = null;
        /// <summary>
        /// Turns a non-zero procedure flag into message text, written into the caller's errString
        /// for the given workID.
        /// </summary>
        private ErrorBF errBF = null;
        /// <summary>
        /// Runs the plain SQL strings of this class and returns a table, int, double or scalar
        /// text.
        /// </summary>
        private QueryBF query = null;
        private GivenCodeBF givenCodeBF = null;

        /// <summary>
        /// 初始化功能类
        /// </summary>
        public RegBF()
        {
            // Each RegBF builds its own helpers, so two instances never share a connection object.
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
            givenCodeBF = new GivenCodeBF();
        }

        /// <summary>
        /// 将逗号分隔的ID列表规范为数字列表
        /// </summary>
        /// <param name="ids">逗号分隔的ID列表</param>
        /// <returns></returns>
        private static string ToIdList(string ids)
        {
            // Normalises a loose id list into bare integers joined by commas. For example " '12',
            // 7 ,," becomes "12,7". A null or all-blank input gives an empty string. Text that is
            // not an integer makes long.Parse throw FormatException, and a value outside the long
            // range makes it throw OverflowException. Because every piece must parse as a number,
            // only digits, an optional sign and commas reach the SQL text.
            List<string> parts = new List<string>();
            foreach (string part in (ids ?? string.Empty).Split(','))
            {
                // The outer trims run in this order so that quotes with inner spaces still reduce
                // to a number. For example "' 7 '" becomes "' 7 '", then " 7 ", then "7".
                string p = part.Trim().Trim('\'').Trim();
                // Empty pieces come from doubled or trailing commas, as in "1,,2,". They are
                // skipped rather than parsed.
                if (p.Length == 0)
                {
                    continue;
                }
                // Parsing and re-printing with the invariant culture gives a canonical form. For
                // example "+007" becomes "7" and "-3" stays "-3".
                parts.Add(long.Parse(p, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // The join puts commas only between items, so the result can go straight inside "in (
            // ... )".
            return string.Join(",", parts.ToArray());
        }

        /// <summary>
        /// 登记时查询出所选套餐的所有组合信息（用于过滤库里的完整的组合信息）
        /// </summary>
        /// <param name="mealID">套餐ID</param>
        /// <returns></returns>
        public DataTable GetAllMealCom(int mealID, int sex)
        {
            //查出一个套餐的所有组合,通过组合类型排序
            string selectComString = " select com_id,com_name, pay_price, discount,COM_TYPE_ID,COM_TYPE_NAME,pym,com_use_state_id from  " +
                                     " (  select com_id,com_name ,pay_price, discount,v_tc_meal_com.COM_TYPE_ID,v_tc_meal_com.COM_TYPE_NAME,tc_com_type.place as place1,v_tc_meal_com.place as place2,v_tc_meal_com.pym,v_tc_meal_com.com_use_state_id from v_tc_meal_com,tc_com_type where v_tc_meal_com.is_show=1 and  v_tc_meal_com.com_type_id=tc_com_type.com_type_id and  meal_id = "
                                     + mealID + "    union " +
                                     " select com_id,com_name ,      pay_price,discount,v_tc_com.COM_TYPE_ID,   v_tc_com.COM_TYPE_NAME,tc_com_type.place as place1,v_tc_com.place as place2,v_tc_com.pym, v_tc_com.use_state_id as com_use_state_id  from  v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in(select com_id from tc_meal_com where  meal_id = "
                                     + mealID + ") and (applysex=" + sex + " or applysex=3)   ) " +
                                     " order by place1,place2 ";
            // Combines the package's own visible combinations with visible combinations outside
            // the package whose applysex equals the given sex or 3. The sex test applies only to
            // the second branch, so package rows are kept for either sex. UNION also drops
            // duplicate rows. The inner query exposes the combo type position (place1) and the
            // combo position (place2) only for ordering. The outer select leaves them out of the
            // result.
            return query.GetTable(selectComString);
        }

        /// <summary>
        /// 加载所有未选择
        /// </summary>
        /// <param name="mealID"></param>
        /// <param name="sex"></param>
        /// <param name="com_ids"></param>
        /// <returns></returns>
        public DataTable GetNoSelectAllMealCom(int mealID, int sex, string com_ids)
        {
            // Same union as GetAllMealCom, with com_price added to both branches and to the outer
            // column list.
            string selectComString = string.Empty;
            // The test is an exact comparison with "", so only an empty string selects the query
            // without an exclusion list.
            if (com_ids != "")
            {
                // The outer where removes combinations the caller already chose. For example
                // com_ids "'5','9'" becomes "com_id not in ( 5,9 )" after ToIdList.
                selectComString = " select com_id,com_name,com_price, pay_price, discount,COM_TYPE_ID,COM_TYPE_NAME,pym,com_use_state_id from  " +
                                 " (  select com_id,com_name ,com_price,pay_price, discount,v_tc_meal_com.COM_TYPE_ID,v_tc_meal_com.COM_TYPE_NAME,tc_com_type.place as place1,v_tc_meal_com.place as place2,v_tc_meal_com.pym,v_tc_meal_com.com_use_state_id from v_tc_meal_com,tc_com_type where v_tc_meal_com.is_show=1 and  v_tc_meal_com.com_type_id=tc_com_type.com_type_id and  meal_id = "
                                 + mealID + "    union " +
                                 " select com_id,com_name ,  com_price,    pay_price,discount,v_tc_com.COM_TYPE_ID,   v_tc_com.COM_TYPE_NAME,tc_com_type.place as place1,v_tc_com.place as place2,v_tc_com.pym, v_tc_com.use_state_id as com_use_state_id  from  v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in(select com_id from tc_meal_com where  meal_id = " + mealID + ") and (applysex=" + sex + " or applysex=3)   ) " +
                                 " where com_id not in " +
                                 "  ( " + ToIdList(com_ids) + " )          " +
                                 " order by place1,place2 ";
            }
            else
            {
                // With no exclusion list, every combination from both union branches is returned,
                // ordered by place1 and then place2.
                selectComString = " select com_id,com_name,com_price, pay_price, discount,COM_TYPE_ID,COM_TYPE_NAME,pym,com_use_state_id from  " +
                                 " (  select com_id,com_name ,com_price,pay_price, discount,v_tc_meal_com.COM_TYPE_ID,v_tc_meal_com.COM_TYPE_NAME,tc_com_type.place as place1,v_tc_meal_com.place as place2,v_tc_meal_com.pym,v_tc_meal_com.com_use_state_id from v_tc_meal_com,tc_com_type where v_tc_meal_com.is_show=1 and  v_tc_meal_com.com_type_id=tc_com_type.com_type_id and  meal_id = "
                                 + mealID + "    union " +
                                 " select com_id,com_name , com_price, pay_price,discount,v_tc_com.COM_TYPE_ID,   v_tc_com.COM_TYPE_NAME,tc_com_type.place as place1,v_tc_com.place as place2,v_tc_com.pym, v_tc_com.use_state_id as com_use_state_id   from  v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in(select com_id from tc_meal_com where  meal_id = "
                                 + mealID + ") and (applysex=" + sex + " or applysex=3)   ) " +
                                 " order by place1,place2 ";
            }

            return query.GetTable(selectComString);
        }

        /// <summary>
        /// 查询出个人登记加项时全部组合信息
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <param name="sex_id"></param>
        /// <returns></returns>
        public DataTable GetAllMealComByAddSub(int reg_Id, int sex_id)
        {
            //查出一个套餐的所有组合,通过组合类型排序
            string selectComString = " select com_id,com_name,pay_price,discount,com_type_id,com_type_name,pym,com_use_state_id from  " +

                    " (  select com_id,com_name , pay_price,discount,v_tc_com.COM_TYPE_ID,v_tc_com.COM_TYPE_NAME,tc_com_type.place as place1 ,v_tc_com.place as place2,v_tc_com.pym,v_tc_com.use_state_id as com_use_state_id   from   v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                                "(select com_id from tj_person_meal where reg_id = " + reg_Id + " and com_id is not null) and (applysex=" + sex_id + " or applysex=3)   " +

                    " union " +

                    " select com_id,com_name ,   pay_price,person_meal_discount,com_type_id,com_type_name,  type_place as place1 ,com_place as place2,v_tj_person_meal.pym,com_use_state_id  from v_tj_person_meal where reg_id  = " + reg_Id +
                   "    ) order by place1,place2  " +
                                "";
            // Unions visible combinations not yet on registration reg_Id (limited to sex_id or
            // applysex 3) with the combinations already on it, read from v_tj_person_meal. UNION
            // matches columns by position, so person_meal_discount and type_place/com_place land
            // in the discount, place1 and place2 columns. The "com_id is not null" guard matters
            // because NOT IN against a subquery that yields a NULL matches no rows.
            return query.GetTable(selectComString);
        }

        /// <summary>
        /// 查询出个人登记加项时丛未选择的组合
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <param name="sex_id"></param>
        /// <returns></returns>
        public DataTable GetNoSelectComByAddSub(int reg_Id, int sex_id, string com_ids)
        {
            // Same union as GetAllMealComByAddSub, with com_price added and pym dropped. The inner
            // branches place com_price after place2 in both branches, so the positional union
            // still lines up.
            string selectComString = string.Empty;
            // Only an exact empty string skips the exclusion of com_ids.
            if (com_ids != "")
            {
                // The outer filter removes the caller's already chosen ids after the union, so it
                // drops both registered and unregistered matches.
                selectComString = " select com_id,com_name,com_price,pay_price,discount,com_type_id,com_type_name,com_use_state_id from  " +

                    " (  select com_id,com_name , pay_price,discount,v_tc_com.COM_TYPE_ID,v_tc_com.COM_TYPE_NAME,tc_com_type.place as place1 ,v_tc_com.place as place2,com_price,v_tc_com.use_state_id as com_use_state_id   from   v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                    "(select com_id from tj_person_meal where reg_id = " + reg_Id + " and com_id is not null) and (applysex=" + sex_id + " or applysex=3)   " +

                    " union " +

                    " select com_id,com_name ,   pay_price,person_meal_discount,com_type_id,com_type_name,  type_place as place1 ,com_place as place2,com_price,com_use_state_id  from v_tj_person_meal where reg_id  = " + reg_Id +
                  "  )  where com_id not in " +
                                 "  ( " + ToIdList(com_ids) + " )    " +
                                 " order by place1,place2 " +
                                "";
            }
            else
            {
                // Unfiltered form of the same query, ordered by place1 and then place2.
                selectComString = "  select com_id,com_name,com_price,pay_price,discount,com_type_id,com_type_name,com_use_state_id from  " +

                    " (  select com_id,com_name , pay_price,discount,v_tc_com.COM_TYPE_ID,v_tc_com.COM_TYPE_NAME,tc_com_type.place as place1 ,v_tc_com.place as place2,com_price,v_tc_com.use_state_id as com_use_state_id  from   v_tc_com,tc_com_type " +

                    " where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                    "(select com_id from tj_person_meal where reg_id = " + reg_Id + " and com_id is not null) and (applysex=" + sex_id + " or applysex=3)   " +

                    " union " +

                    " select com_id,com_name ,   pay_price,person_meal_discount,com_type_id,com_type_name,  type_place as place1 ,com_place as place2,com_price,com_use_state_id  from v_tj_person_meal where reg_id  = " + reg_Id +
                  "  )   order by place1,place2 " +
                                "";
            }

            // Rows come back in type and combo order, with columns com_id through com_use_state_id
            // as listed in the outer select.
            return query.GetTable(selectComString);
        }

        /// <summary>
        /// 查询出个人登记加项时已经选择了的组合
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="com_ids"></param>
        /// <returns></returns>
        public DataTable GetSelectComByAddSub(int regID, string com_ids)
        {
            // Reads combinations already on registration regID. When com_ids is given, only those
            // ids are kept. Rows are ordered by type_place and com_place.
            string selectComString = string.Empty;
            if (com_ids != "")
            {
                // The discount column comes back as person_meal_discount, the registration's own
                // discount, and Memo is included for display.
                selectComString = " select com_id,com_name , com_price, pay_price,person_meal_discount,com_type_id,com_type_name,Memo,v_tj_person_meal.pym,com_use_state_id  from v_tj_person_meal where reg_id  = " + regID +
                 "  and com_id in " +
                                 "  ( " + ToIdList(com_ids) + " )    " +
                                 " order by type_place,com_place ";
            }
            else
            {
                // Without a list, every combination on the registration is returned.
                selectComString = " select com_id,com_name ,com_price,  pay_price,person_meal_discount,com_type_id,com_type_name,Memo,v_tj_person_meal.pym,com_use_state_id  from v_tj_person_meal where reg_id  = " + regID +
                  "  order by type_place,com_place ";
            }

            return query.GetTable(selectComString);
        }
         
        /// <summary>
        /// 查询出个人登记时全部的套餐组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetComMeal()
        {

            
                // The "1=2" condition matches no row, so the caller gets an empty table that still
                // carries this column set. It can be filled row by row.
                string selectComString = "select com_id,com_name ,pay_price, discount,COM_TYPE_ID,COM_TYPE_NAME,v_tc_meal_com.pym,com_use_state_id,com_price from v_tc_meal_com where 1=2  ";
                return query.GetTable(selectComString);
        }

        /// <summary>
        /// 登记补录生成项目名称集合时用到
        /// </summary>
        /// <returns></returns>
        public DataTable GetComMealForAdd()
        {
            // Builds an empty table from dual with fixed column types. The constant values in the
            // select (0, '', 1, '否') are never returned, because "1=2" drops the single dual row.
            string sql = "select 0 as com_id,'' as com_name ,0 as com_price,0 as pay_price, 0 as com_m_price,1 as discount,0 as COM_TYPE_ID,'' as COM_TYPE_NAME,'' as pym, 0 as  com_use_state_id,'否' as mealcom from dual where 1=2 ";
            return query.GetTable(sql);
        }

        
        /// <summary>
        /// 根据套餐ID查询出套餐组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetComByMealID(int mealID)
        {

           
            // Returns the package's combinations, each marked mealCom '是'. GetComNotInMealID(int,
            // int) and Getperson_mealComNotInMealID(int, int) return the same thirteen columns in
            // the same order but mark their rows '否'. That is how rows from the package and extra
            // rows differ in one table. Rows follow comTypePlace.
            string sql = "  select t.com_id,t.com_name,t.com_price,t.pay_price,t.com_m_price,t.discount,t.com_type_id,t.com_type_name,t.pym,t.com_use_state_id,'是' as mealCom,is_barcodeprint,IsInBarGroup from v_tc_meal_com_selected t where t.meal_id=" + mealID+" order by t.comTypePlace ";
             
            
            return query.GetTable(sql);

           
           
        }

         

        /// <summary>
        /// 根据套餐组合ID获得项目ID集合
        /// </summary>
        /// <param name="comID"></param>
        /// <returns></returns>
        public DataTable GetItemidBuComID(int comID)
        {

           
            // One row per item in tc_com_detail for the combination. The result is empty when the
            // combination has no detail rows.
            string sql = "select item_id from tc_com_detail t where t.com_id = " + comID;

            return query.GetTable(sql);

           
           
        }

        /// <summary>
        /// 查询出个人登记时不在此套餐内相应的组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetComNotInMealID(int mealID)
        {
            //查出一个套餐中的所有组合（编辑时查询改套餐中的非所有组合）
            string sql = "select com_id,com_name , com_price,pay_price,discount,v_tc_com.COM_TYPE_ID,v_tc_com.COM_TYPE_NAME,v_tc_com.use_state_id as com_use_state_id  from   v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                    "(select com_id from tc_meal_com where meal_id = " + mealID + ") order by tc_com_type.place,v_tc_com.place";
            // Visible combinations not in the package, with no sex filter and no pym column,
            // ordered by type position and then combo position.
            return query.GetTable(sql);
        }

        /// <summary>
        /// 查询出个人登记时不在此套餐内相应的组合
        /// </summary>
        /// <returns></returns>
        public DataTable GetComNotInMealID(int mealID, int sex)
        {
            //查出一个套餐中的所有组合（编辑时查询改套餐中的非所有组合）
            string sql =            " select com_id,com_name ,  com_price,    pay_price,com_m_price,discount,v_tc_com.COM_TYPE_ID,   v_tc_com.COM_TYPE_NAME ,v_tc_com.pym ,v_tc_com.use_state_id as com_use_state_id,'否' as MealCom,is_barcodeprint,IsInBarGroup"
                                   +" from  v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in"
                                 + "(select com_id from tc_meal_com where  meal_id = " + mealID+") and (applysex=" + sex + " or applysex=3) order by tc_com_type.place,v_tc_com.place ";
            // Same as the one-argument overload but limited to applysex equal to sex or 3. It adds
            // com_m_price, pym, MealCom '否', is_barcodeprint and IsInBarGroup, matching
            // GetComByMealID's column list.
            return query.GetTable(sql);
        }

        /// <summary>
        /// 查询出个人登记时不在此此登记的组合
        /// </summary>
        /// <returns></returns>
        public DataTable Getperson_mealComNotInMealID(int sex, int reg_Id)
        {
            // Visible combinations not yet on registration reg_Id, limited by sex or applysex 3.
            // The columns match GetComByMealID, with MealCom '否'.
            string sql = " select com_id,com_name , com_price, pay_price,com_m_price,discount,v_tc_com.COM_TYPE_ID,v_tc_com.COM_TYPE_NAME,v_tc_com.pym,v_tc_com.use_state_id as com_use_state_id, '否' as MealCom, is_barcodeprint,IsInBarGroup  "
                         + " from   v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in"
                         + "(select com_id from tj_person_meal where reg_id = " + reg_Id + " and com_id is not null) and (applysex=" + sex + " or applysex=3) order by tc_com_type.place,v_tc_com.place";
            // The "com_id is not null" guard in the subquery keeps NOT IN from matching nothing
            // when the registration holds rows without a combination.
            return query.GetTable(sql);

        }

        /// <summary>
        /// 查询出个人登记时不在此此登记的组合
        /// </summary>
        /// <returns></returns>
        public DataTable Getperson_mealComNotInMealID(int reg_Id)
        {
            // Same as the two-argument overload but with no sex filter, a shorter column list and
            // no MealCom marker.
            string sql = "select com_id,com_name ,  com_price,    pay_price,discount,v_tc_com.COM_TYPE_ID,v_tc_com.COM_TYPE_NAME,v_tc_com.use_state_id as com_use_state_id  from   v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                    "(select com_id from tj_person_meal where reg_id = " + reg_Id + " and com_id is not null) order by tc_com_type.place,v_tc_com.place";
            return query.GetTable(sql);

        }
        /// <summary>
        /// 查出具体某个套餐中的除了某些组合之外的组合使用在登记补录
        /// </summary>
        /// <param name="comIdList">组合列表</param>
        /// <param name="sex_Id">性别ID</param>
        /// <returns>组合DataTable</returns>
        public DataTable GetComNotInMealID(string comIdList,int sex_Id)
        {
            // Holds either nothing or an " and com_id not in (...)" clause that is spliced before
            // the order by.
            string comClause = string.Empty; //组合sql语法须使用的语法
            // Compared with string.Empty, so only an empty string leaves the clause out.
            if (comIdList != string.Empty)
            {
                // ToIdList turns, for example, "3, '8'" into "3,8", giving " and com_id not in
                // (3,8) ".
                comClause = string.Format(" and com_id not in ({0}) ", ToIdList(comIdList));
            }

            // Unlike the package overloads, this query does not exclude a package's combinations.
            // Its only filters are visibility, sex or applysex 3, and the optional id list.
            string sql = " select com_id,com_name ,  com_price,    pay_price,discount,v_tc_com.COM_TYPE_ID,   v_tc_com.COM_TYPE_NAME ,v_tc_com.pym ,v_tc_com.use_state_id as com_use_state_id   from  v_tc_com,tc_com_type "
                            +" where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id "
                            +" and (applysex = " + sex_Id + " or applysex = 3) "+ comClause +"order by tc_com_type.place,v_tc_com.place ";
            return query.GetTable(sql);
        }


        /// <summary>
        /// 根据条码查询是否登记了
        /// </summary>
        /// <param name="barcode">套餐barcode</param>
        /// <returns></returns>
        public DataTable GetPerson_MealByBarCode(string barcode)
        {
            // Reads the combinations registered under a barcode. The barcode is bound as :barcode
            // rather than written into the SQL text.
            string sql = " select   COM_ID , COM_NAME , PAY_PRICE , DISCOUNT , BAR_GR_ID , BARCODE " +
                         "from v_tj_person_meal where BARCODE = :barcode";

            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("barcode", barcode, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            // qps always holds the one barcode parameter here, so the parameterised branch is the
            // one that runs.
            if (qps.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, qps);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            // The first table of the result set comes back. It has no rows when the barcode is
            // unknown.
            return ds.Tables[0];
        }


        /// <summary>
        /// 根据登记ID查询是否登记了组合
        /// </summary>
        /// <param name="regid">登记ID</param>
        /// <returns></returns>
        public bool GetIsHasPerson_MealByReg_id(string regid)
        {
            // The registration id arrives as a string and is bound as a string parameter :reg_id.
            string sql = " select   COM_ID , COM_NAME , PAY_PRICE , DISCOUNT , BAR_GR_ID , BARCODE " +
                         "from v_tj_person_meal where reg_id = :reg_id";

            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("reg_id", regid, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qps.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, qps);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            // True as soon as the registration has at least one combination row in
            // v_tj_person_meal.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 查询月历史记录
        /// </summary>
        /// <param name="cId">客户ID</param>
        /// <returns></returns>
        public DataTable GetHistoryMealInfo(int cId)
        {
            // Columns are aliased to Chinese captions, so callers must read them by those names,
            // not by the view's column names.
            string sql = string.Format(" select reg_id as 登记Id,barcode as 预约单号,meal_id as 套餐Id,meal_name as 套餐名称,reg_time as 登记日期,check_time as 体检日期 from v_gethistroymeallist where cid={0}", cId);
            return query.GetTable(sql);
        }

        /// <summary>
        /// 查询打印的历史记录组合情况
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public DataTable GetPersonHistroyComList(int regID)
        {
            // All combinations of a past registration, each marked mealCom '是'. The thirteen
            // columns match GetComByMealID, so history rows have the same shape as a package's
            // rows.
            string sql = string.Format(" select com_id,com_name , com_price,pay_price,com_m_price,discount,com_type_id,com_type_name,PYM,com_use_state_id,'是' as mealCom,is_barcodeprint,IsInBarGroup  from v_tj_person_meal t where t.reg_id={0} order by type_place,com_place ", regID);
            return query.GetTable(sql);
        }

        /// <summary>
        /// 查询组合是否已登记
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public DataTable GetComHasChoice(int regID)
        {
            // Combinations already on the registration, including Memo and PYM, ordered by
            // type_place and then com_place.
            string selectComString = " select com_id,com_name , pay_price,discount,com_type_id,com_type_name,Memo,PYM, com_use_state_id from V_TJ_PERSON_MEAL where reg_id  = " + regID +
                "  order by type_place,com_place ";
            return query.GetTable(selectComString);
        }


        /// <summary>
        /// 查询已登记亭筒
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public DataTable Get_tt_reg_ComHasChoice(int regID)
        {

            // Same rows as GetComHasChoice but with com_price added, without Memo and PYM.
            string selectComString = "select com_id,com_name , com_price, pay_price,discount,com_type_id,com_type_name , com_use_state_id from v_tj_person_meal where reg_id  = " + regID +
                "  order by type_place,com_place ";
            return query.GetTable(selectComString);
        }


        /// <summary>
        /// 查询组合是否未登记
        /// </summary>
        /// <returns></returns>
        public DataTable GetComNotChoice(int regID)
        {
            // Visible combinations not on the registration, with no sex filter. The ordering uses
            // the view's own type_place and com_place columns instead of a join to tc_com_type.
            string selectComString = " select com_id, com_name , com_price, pay_price,discount,com_type_id,com_type_name,com_place,type_place,v_tc_com.use_state_id as com_use_state_id   from v_tc_com where v_tc_com.is_show = 1 and com_id not in " +
    " (select com_id from v_tj_person_meal where reg_id  = " + regID + ") order by type_place,com_place ";
            return query.GetTable(selectComString);
        }

        /// <summary>
        /// 查询套餐组合树视图(加载菜单时使用)
        /// </summary>
        /// <returns></returns>
        public DataTable GetMealViewToTreeList(int sex_Id)
        {
            // Produces a two-level tree in one table. Active packages for the sex (or applysex 3)
            // use ParentId = meal_type_id, and their types appear as roots with ParentId -1 and
            // null prices. Type rows are built from the same filtered view, so only types with at
            // least one matching package appear.
            string sql = @"  select distinct meal_id as KeyId , meal_type_id as ParentId ,  meal_name as ShowName ,price,m_price,s_price,place  from v_tc_meal " +
                          " where  v_tc_meal.USE_STATE_ID = 1 and (v_tc_meal.APPLYSEX=" + sex_Id + " or APPLYSEX=3) " +
                          "  union  " +
                          "  select distinct meal_type_id  as KeyId, -1 as ParentId,  meal_type_name as SHowName, null as price,null as m_price,null as s_price,0 as place  from v_tc_meal  " +
                         "  where   v_tc_meal.USE_STATE_ID = 1 and (v_tc_meal.APPLYSEX=" + sex_Id + " or APPLYSEX=3) ";

            return query.GetTable(sql);
        }


        /// <summary>
        /// 查询套餐组合树视图(加载菜单时使用)
        /// </summary>
        /// <returns></returns>
        public DataTable GetMealViewToTreeListByDt(DataTable dtMeals,int sex_Id)
        {
            QueryBF queryBf=new QueryBF();
            // Filters a table the caller already loaded, in memory, through
            // QueryBF.GetCondisonTable. Unlike the SQL versions, it also keeps rows whose APPLYSEX
            // is 0.
            return queryBf.GetCondisonTable(dtMeals, "APPLYSEX =" + sex_Id + " or APPLYSEX= 0 or APPLYSEX =3");
        }

         /// <summary>
        /// 查询套餐是否合法性
        /// </summary>
        /// <returns></returns>
        public bool IsRightMeal(int meal_Id, int sex_Id)
        {
            // Starts false, so a package row that matches neither rule below reports false.
            bool resval = false;
            string sql = string.Format("select applysex from tc_meal where use_state_id=1 and meal_id={0} ", meal_Id);
            DataTable dt = query.GetTable(sql);
            // An inactive or missing package returns false.
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            // The stored value is compared as trimmed text, so a null applysex reads as "" and
            // matches no sex.
            string sqlSex = dt.Rows[0][0].ToString().Trim();
            // Applysex "3" accepts any sex. For example, sex_Id 1 with applysex "3" gives true.
            if (sqlSex == "3")
            {
                resval = true;
            }
            else
            {
                // Otherwise the sex must match exactly. For example, applysex "2" gives true for
                // sex_Id 2 and false for sex_Id 1.
                resval = (sex_Id.ToString().Trim() == sqlSex);
            }
            return resval;
        }

        /// <summary>
        /// 根据性别查询套餐组合树视图(加载菜单时使用)
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllMealViewToTreeList()
        {
            // Loads every active package with no sex filter, adding applysex, age range, group,
            // batch and trade type so callers can filter later. Type root rows carry applysex 3
            // and ages 0 to 200, so an APPLYSEX filter such as GetMealViewToTreeListByDt's keeps
            // them.
            string sql = @"  select distinct meal_id as KeyId , meal_type_id as ParentId ,  meal_name as ShowName ,price,m_price,s_price,place,applysex   ,age_start,age_end, group_id,gr_batch_id,trade_type_id    from v_tc_meal " +
                          " where  v_tc_meal.USE_STATE_ID = 1 " +
                          "  union  " +
                          "  select distinct meal_type_id  as KeyId, -1 as ParentId,  meal_type_name as SHowName, null as price,null as m_price,null as s_price,0 as place,3 as applysex  ,0 as age_start,200 as age_end, null as group_id,0 as gr_batch_id ,null as  trade_type_id  from v_tc_meal  " +
                        "   where   v_tc_meal.USE_STATE_ID = 1  ";

            return query.GetTable(sql);
        }

        /// <summary>
        /// 查询套餐组合树视图(加载菜单时使用) 简码过滤
        /// </summary>
        /// <returns></returns>
        public DataTable GetMealViewToTreeListByPYM(int sex_Id, string pym)
        {
            // Same tree as GetAllMealViewToTreeList, limited to sex_Id or applysex 3 and to
            // packages whose pym contains the given text. Both union branches carry the same pym
            // filter, so a type appears only when one of its active packages matches.
            string sql = @"  select distinct meal_id as KeyId , meal_type_id as ParentId ,  meal_name as ShowName ,price,m_price,s_price  " +
                          " ,place,applysex      ,age_start,age_end, group_id,gr_batch_id,trade_type_id" +
                          " from v_tc_meal " + " where v_tc_meal.USE_STATE_ID = 1" +
                          " and (v_tc_meal.APPLYSEX=" + sex_Id + " or APPLYSEX=3)" +
                         " and pym like '%' || :pym || '%' " +
                     "  union  " +
                     "  select distinct meal_type_id  as KeyId, -1 as ParentId,  meal_type_name as SHowName, null as price,null as m_price ,null as s_price  " +
                         " ,0 as place,3 as applysex ,0 as age_start,200 as age_end, null as group_id,0 as gr_batch_id,null as  trade_type_id" +
                         " from v_tc_meal " +
                          " where v_tc_meal.USE_STATE_ID = 1" +
                          " and (v_tc_meal.APPLYSEX=" + sex_Id + " or APPLYSEX=3)" +
                         " and pym like '%' || :pym || '%' ";

            QueryParameterCollection qps = new QueryParameterCollection();
            // The code is trimmed but not upper-cased before binding. Oracle LIKE compares
            // case-sensitively by default, so the caller's case matters here.
            qps.Add("pym", pym.Trim(), DbType.String);
            oda.Open();
            // The named parameter :pym is used in both halves of the union, and qps holds it once.
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql, qps).Tables[0];
            oda.Close();
            return dt;
        }

        /// <summary>
        /// 登记模块初始化时加载TreeView菜单DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable GetMealViewToTreeList()
        {
            // Builds the same package/type tree with no active-state or sex filter, so inactive
            // packages appear too.
            string sql = @"  select distinct meal_id as KeyId , meal_type_id as ParentId ,  meal_name as ShowName ,price,m_price,s_price  from v_tc_meal " +
                "  union  " +
                           "  select distinct meal_type_id  as KeyId, -1 as ParentId,  meal_type_name as SHowName, null as price ,null as m_price,null as s_price from v_tc_meal  ";

            return query.GetTable(sql);
        }

        /// <summary>
        /// 登记左侧视图数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetMealViewToGrid()
        {
            // Flat list of every package row in v_tc_meal, unfiltered, for grid display.
            string selectStr = @" select MEAL_ID,MEAL_TYPE_ID,MEAL_NAME,PRICE,M_PRICE,S_PRICE,DISCOUNT,PYM,MEAL_TYPE_NAME,APPLYSEX,APPLYSEX_NAME from v_tc_meal";
            return query.GetTable(selectStr);
        }

        /// <summary>
        /// 短资讯登记时根据CID查询客户导引未登记的预约
        /// </summary>
        /// <param name="cid">客户ID</param>
        /// <returns></returns>
        public DataTable GetGuideNotBackRegByCid(int cid)
        {
            // Reads the client's registrations in v_fendavio_tj_reg whose guide_b_state_id is 1.
            // Columns are aliased to Chinese captions, and barcode is captioned 体检号 here.
            string guideNotBackRegSql = " select  reg_id 登记号 , cid 客户ID , barcode 体检号 ,meal_name 套餐名称, card_code 卡号, create_time 预约时间 ,reg_age 登记时年龄 ,trade_type_id 行业ID,trade_type_name 行业, clerk_code 业务员ID,clerk_name 业务员,check_state_id 体检ID,check_state_name 体检状态 , check_times 记录次数  " +
                " from v_fendavio_tj_reg where guide_b_state_id = 1  " +
                " and cid = " + cid;
            return query.GetTable(guideNotBackRegSql);
        }

        /// <summary>
        /// Same lookup keyed by a bound barcode. The barcode column here is captioned 预约单号 rather
        /// than 体检号, so callers reading by caption must use the right one for each method.
        /// </summary>
        public DataTable GetGuideNotBackRegByBarCode(string barCode)
        {
            string guideNotBackRegSql = " select  reg_id 登记号 , cid 客户ID , barcode 预约单号 ,meal_name 套餐名称, card_code 卡号, create_time 预约时间 ,reg_age 登记时年龄 ,trade_type_id 行业ID,trade_type_name 行业, clerk_code 业务员ID,clerk_name 业务员,check_state_id 体检ID,check_state_name 体检状态 , check_times 记录次数  " +
            " from v_fendavio_tj_reg where guide_b_state_id = 1  " +
                                        " and  barcode = :barCode ";
            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("barCode", barCode, DbType.String);

            DataSet ds = new DataSet();
            oda.Open();
            if (qps.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, guideNotBackRegSql, qps);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, guideNotBackRegSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 登记事件（ProcedurePerson）
        /// </summary>
        /// <param name="com_name_string">组合名称</param>
        /// <param name="comIdString">组合ID</param>
        /// <param name="bean">登记对象</param>
        /// <returns></returns>
        public int PersonReg(string com_name_string, string wkName, string p_com_dis_string, Tj_registBE bean, ref string errString, int  workID, string comIdString, int count, string mealName, double shouldPay, string clerk_code, string clerk_name
            , decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT)
        {
            // Flag starts at "0", the value the later test treats as success.
            string error = "0";
            int newReg = 0;
            QueryParameterCollection parameterCollection = new QueryParameterCollection();
            parameterCollection.Add("p_cid", bean.Cid, DbType.Int32);
            parameterCollection.Add("p_barcode", bean.Barcode, DbType.String);
            parameterCollection.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            parameterCollection.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            parameterCollection.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameterCollection.Add("p_memo", bean.Memo, DbType.String);
            parameterCollection.Add("p_card_code", bean.Card_code, DbType.String);
            parameterCollection.Add("p_discount", bean.Discount, DbType.Double);
            // The chosen combinations and their discounts travel to the procedure as strings, not
            // as rows. comIdString is bound as a parameter, not spliced into SQL.
            parameterCollection.Add("p_com_id_string", comIdString, DbType.String);
            parameterCollection.Add("p_com_dis_string", p_com_dis_string, DbType.String);
            parameterCollection.Add("p_count", count, DbType.Int32);
            parameterCollection.Add("p_meal_name", mealName, DbType.String);
            parameterCollection.Add("p_should_pay", shouldPay, DbType.Double);
            parameterCollection.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            parameterCollection.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            parameterCollection.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            parameterCollection.Add("p_clerk_code", clerk_code, DbType.String);
            parameterCollection.Add("p_clerk_name", clerk_name, DbType.String);

            // The flag and new id parameters are added with initial values and then switched to
            // output. The procedure's results are read back from these same parameter objects.
            parameterCollection.Add("p_flag", error, DbType.String);
            parameterCollection.Add("p_new_reg_id", newReg, DbType.Int32);
            parameterCollection["p_flag"].Direction = ParameterDirection.Output;
            parameterCollection["p_new_reg_id"].Direction = ParameterDirection.Output;
            // A string output parameter needs a buffer size; 100 sets how much flag text can come
            // back.
            parameterCollection["p_flag"].Size = 100;

            oda.Open();
            // The new registration id is read unconditionally. When the flag is non-zero, the
            // caller still gets whatever id the procedure left (0 when it left none), and errString describes the error.
            int resVal = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_regist", parameterCollection);
            // The flag is read as text, so any value other than "0" counts as an error below.
            error = parameterCollection["p_flag"].Value.ToString();
            newReg = parameterCollection["p_new_reg_id"].Value is DBNull ? 0 : Convert.ToInt32(parameterCollection["p_new_reg_id"].Value);

            oda.Close();

            // On error, ErrorBF turns the flag into text for errString using workID, and no log
            // entry is written.
            if (error != "0")
            {
                errBF.GetErrStrByCode(error.ToString(), ref errString, workID);

            }
            else
            {
                // A log entry is written only after a successful registration. It records the
                // worker, the machine address and a summary of the barcode, combinations,
                // discounts and package name.
                Jb_logBE logBean = new Jb_logBE();
                logBean.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);//插入类型为登记用log_id标注
                logBean.Operate_type_id = (int)LogItem.AddS;
                logBean.Wks_id = 3;//现阶段默认为体检部的ID
                logBean.Worker_id = bean.Create_by;//当前使用系统的人
                logBean.Worker_ip = Common.Tools.getIPAddress();
                logBean.Worker_name = wkName;//当前用户的姓名
                // This overload logs the barcode the caller passed in on the bean, since this
                // procedure returns no barcode.
                logBean.Content_before_operate = "登记，体检号：" + bean.Barcode + "，" + "套餐组合：" + com_name_string + "，" + "组合折扣：" + p_com_dis_string + "，" + "套餐名称：" + mealName;//登记时的内容
                logBean.Content_after_operate = "";
                // errString is passed on to the log insert, so that call can also write into it.
                new LogBF().Insert(logBean, ref errString);
            }
            
            // Returns the id the procedure reported, or 0 when it left the output null.
            return newReg;
        }
         

        /// <summary>
        /// 登记事件（ProcedurePerson），第一单独登记
        /// </summary>
        /// <param name="com_name_string">组合名称</param>
        /// <param name="comIdString">组合ID</param>
        /// <param name="bean">登记对象</param>
        /// <returns></returns>
        public int PersonReg2(string com_name_string, string wkName, string p_com_dis_string, string p_com_paymPrice_string, Tj_registBE bean, ref string errString, int workID, string comIdString, int count, string mealName, double shouldPay, string clerk_code, string clerk_name
            , decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int meal_id, decimal m_price, int sel_pay_type, ref string newBarcode)
        {
            // Flag starts at "0", which the later test reads as success.
            string error = "0";
            int newReg = 0;
            QueryParameterCollection parameterCollection = new QueryParameterCollection();
            parameterCollection.Add("p_cid", bean.Cid, DbType.Int32);
            parameterCollection.Add("p_barcode", bean.Barcode, DbType.String);
            parameterCollection.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            parameterCollection.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            // This overload also sends the work type, package id, m_price, payment selection type
            // and, further down, the price list and doctor and reimbursement fields.
            parameterCollection.Add("p_work_type_id", bean.Work_Type_Id, DbType.Int32);
            parameterCollection.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameterCollection.Add("p_memo", bean.Memo, DbType.String);
            parameterCollection.Add("p_card_code", bean.Card_code, DbType.String);
            parameterCollection.Add("p_discount", bean.Discount, DbType.Double);
            parameterCollection.Add("p_com_id_string", comIdString, DbType.String);
            parameterCollection.Add("p_com_dis_string", p_com_dis_string, DbType.String);
            parameterCollection.Add("p_count", count, DbType.Int32);
            parameterCollection.Add("p_meal_name", mealName, DbType.String);
            parameterCollection.Add("p_should_pay", shouldPay, DbType.Double);
            parameterCollection.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            parameterCollection.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            parameterCollection.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            parameterCollection.Add("p_clerk_code", clerk_code, DbType.String);
            parameterCollection.Add("p_clerk_name", clerk_name, DbType.String);
            parameterCollection.Add("p_m_price", m_price, DbType.Decimal);
            parameterCollection.Add("p_meal_id", meal_id, DbType.Int32);
            parameterCollection.Add("p_sel_pay_type", sel_pay_type, DbType.Int32);
            parameterCollection.Add("p_flag", error, DbType.String);
            parameterCollection.Add("p_new_reg_id", newReg, DbType.Int32);
            // newBarcode's incoming value is only the initial value; the parameter is switched to
            // output below and the procedure's barcode replaces it.
            parameterCollection.Add("p_new_barcode", newBarcode, DbType.String);
            parameterCollection["p_flag"].Direction = ParameterDirection.Output;
            parameterCollection["p_new_reg_id"].Direction = ParameterDirection.Output;
            parameterCollection["p_new_barcode"].Direction = ParameterDirection.Output;
            parameterCollection["p_flag"].Size = 100;
            // Both string outputs get a size, so the procedure can return up to 100 characters of
            // flag and barcode.
            parameterCollection["p_new_barcode"].Size = 100;          

            //定额结算体检类型时需要传入单位价格和单位客户自费金额
            parameterCollection.Add("p_com_price_string", p_com_paymPrice_string, DbType.String);
            // Doctor name, doctor phone and reimbursement type come straight from the bean.
            parameterCollection.Add("p_doctor_name", bean.Doctor_Name, DbType.String);
            parameterCollection.Add("p_doctor_phone", bean.Doctor_Phone, DbType.String);
            parameterCollection.Add("p_baoxiao_type", bean.BaoXiao_Type, DbType.String);

            oda.Open();
            // The procedure is called while the connection is open; outputs are read from
            // parameterCollection afterwards.
            int resVal = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_regist_pay_lock_sysy", parameterCollection);
            error = parameterCollection["p_flag"].Value.ToString();

            // On a non-zero flag, errString receives the raw flag code, not ErrorBF text, and the
            // method throws. The exception message includes the flag and, where available, the
            // reported id.
            if (error != "0")
            {
                errString = error;
                // The three messages tell apart a missing id parameter, a null value and a
                // reported value.
                if (parameterCollection["p_new_reg_id"] != null)
                {
                    if (parameterCollection["p_new_reg_id"].Value != null)
                        throw new Exception("登记失败,p_new_reg_id=" + parameterCollection["p_new_reg_id"].Value.ToString() + " flag:" + error);
                    else
                        throw new Exception("登记失败,p_new_reg_id.Value=null  flag:" + error);
                }
                else
                    throw new Exception("登记失败,p_new_reg_id=null  flag:" + error);
            }

            // Reached only with flag "0"; the id is converted directly, without the DBNull check
            // the other overloads use.
            newReg = Convert.ToInt32(parameterCollection["p_new_reg_id"].Value);
            // The procedure's barcode is written back through the ref argument, trimmed.
            newBarcode = parameterCollection["p_new_barcode"].Value.ToString().Trim();

            // The log entry is written before the interface call, so it is already recorded if
            // notification fails below.
            Jb_logBE logBean = new Jb_logBE();
            logBean.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);//插入类型为登记用log_id标注
            logBean.Operate_type_id = (int)LogItem.AddS;
            logBean.Wks_id = 3;//现阶段默认为体检部的ID
            logBean.Worker_id = bean.Create_by;//当前使用系统的人
            logBean.Worker_ip = Common.Tools.getIPAddress();
            logBean.Worker_name = wkName;//当前用户的姓名
            // Unlike the first PersonReg, the log text uses the barcode the procedure produced.
            logBean.Content_before_operate = "个人登记，体检号：" + newBarcode + "，" + "套餐组合：" + com_name_string + "，" + "组合折扣：" + p_com_dis_string + "，" + "套餐名称：" + mealName;
            logBean.Content_after_operate = "";
            new LogBF().Insert(logBean, ref errString);

            // The connection is closed only after logging, so the log insert runs while this
            // connection is still open.
            oda.Close();

            //通知体检接口
            InterFaceConfig interFaceConfig = new InterFaceConfig();
            string interFaceType = new Query_sys_para_lstBF().Get_Interface_CheckUp_Info();
            ICheckUp myInterFace = interFaceConfig.CheckUpConfig(interFaceType);
            myInterFace.InitBaseInfo();
            // The worker's use_key is looked up by bean.Create_by and passed to the interface as
            // its worker name.
            string WorkerName = new QueryBF().GetScalar("select t.use_key from jb_worker_lst t where t.worker_id=" + bean.Create_by);
            myInterFace.Worker_name = WorkerName;
            // The client id and the new registration id are sent. Any non-empty reply becomes an
            // exception, thrown after the procedure and the log have already run.
            string interFaceError = myInterFace.SendClinetManager(bean.Cid.ToString(), newReg.ToString());
            if (!(interFaceError.Equals("")))
            {
                throw new Exception(interFaceError);
            }
            
            // Returns the new registration id; on every failure path this method throws instead of
            // returning.
            return newReg;
        }
       

        /// <summary>
        /// 登记事件（ProcedurePerson）
        /// </summary>
        /// <param name="com_name_string">组合名称</param>
        /// <param name="comIdString">组合ID</param>
        /// <param name="bean">登记对象</param>
        /// <returns></returns>
        public int PersonReg(string com_name_string, string wkName, string p_com_dis_string, Tj_registBE bean, ref string errString, int workID, string comIdString, int count, string mealName, double shouldPay, string clerk_code, string clerk_name
            , decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int meal_id, decimal m_price, int sel_pay_type, ref string newBarcode )
        {
            // Flag starts at "0", treated as success by the test below.
            string error = "0";
            int newReg = 0;
            QueryParameterCollection parameterCollection = new QueryParameterCollection();
            parameterCollection.Add("p_cid", bean.Cid, DbType.Int32);
            parameterCollection.Add("p_barcode", bean.Barcode, DbType.String);
            parameterCollection.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            parameterCollection.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            parameterCollection.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameterCollection.Add("p_memo", bean.Memo, DbType.String);
            parameterCollection.Add("p_card_code", bean.Card_code, DbType.String);
            parameterCollection.Add("p_discount", bean.Discount, DbType.Double);
            parameterCollection.Add("p_com_id_string", comIdString, DbType.String);
            parameterCollection.Add("p_com_dis_string", p_com_dis_string, DbType.String);
            parameterCollection.Add("p_count", count, DbType.Int32);
            parameterCollection.Add("p_meal_name", mealName, DbType.String);
            parameterCollection.Add("p_should_pay", shouldPay, DbType.Double);
            parameterCollection.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            parameterCollection.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            parameterCollection.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            parameterCollection.Add("p_clerk_code", clerk_code, DbType.String);
            parameterCollection.Add("p_clerk_name", clerk_name, DbType.String);
            // Compared with PersonReg2, this call to ins_tj_regist_pay_lock_zyl omits the work
            // type, the price string, and the doctor and reimbursement fields.
            parameterCollection.Add("p_m_price", m_price, DbType.Decimal);
            parameterCollection.Add("p_meal_id", meal_id, DbType.Int32);
            parameterCollection.Add("p_sel_pay_type", sel_pay_type, DbType.Int32);
            parameterCollection.Add("p_flag", error, DbType.String);
            parameterCollection.Add("p_new_reg_id", newReg, DbType.Int32);
            // newBarcode only seeds the parameter; after the call it is overwritten with the
            // procedure's value.
            parameterCollection.Add("p_new_barcode", newBarcode, DbType.String);
            parameterCollection["p_flag"].Direction = ParameterDirection.Output;
            parameterCollection["p_new_reg_id"].Direction = ParameterDirection.Output;
            parameterCollection["p_new_barcode"].Direction = ParameterDirection.Output;
            parameterCollection["p_flag"].Size = 100;
            parameterCollection["p_new_barcode"].Size = 100;

            oda.Open();
            // The procedure's return count in resVal is not used; success is decided only by
            // p_flag.
            int resVal = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_regist_pay_lock_zyl", parameterCollection);

            // All three output values are read before p_flag is tested. A DBNull id reads as 0,
            // so a procedure that sets a flag but leaves the id null still reaches the error
            // branch.
            error = parameterCollection["p_flag"].Value.ToString();
            newReg = parameterCollection["p_new_reg_id"].Value is DBNull ? 0 : Convert.ToInt32(parameterCollection["p_new_reg_id"].Value);
            // DBNull.ToString() gives an empty string, so a barcode the procedure left null comes
            // back to the caller as "".
            newBarcode = parameterCollection["p_new_barcode"].Value.ToString().Trim();
            
            oda.Close();

            // This overload does not throw on a non-zero flag. It reports through errString, via
            // ErrorBF, and through the returned id.
            if (error != "0")
            {
                errBF.GetErrStrByCode(error.ToString(), ref errString, workID);
            }
            else
            {
                Jb_logBE logBean = new Jb_logBE();
                logBean.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);//插入类型为登记用log_id标注
                logBean.Operate_type_id = (int)LogItem.AddS;
                logBean.Wks_id = 3;//现阶段默认为体检部的ID
                logBean.Worker_id = bean.Create_by;//当前使用系统的人
                logBean.Worker_ip = Common.Tools.getIPAddress();
                logBean.Worker_name = wkName;//当前用户的姓名
                // The log text uses the barcode the procedure returned.
                logBean.Content_before_operate = "个人登记，体检号：" + newBarcode + "，" + "套餐组合：" + com_name_string + "，" + "组合折扣：" + p_com_dis_string + "，" + "套餐名称：" + mealName;
                logBean.Content_after_operate = "";
                new LogBF().Insert(logBean, ref errString);
            }
            // Returns the new id, or 0 when the procedure left it null.
            return newReg;
        }

        /// <summary>
        /// 登记事件（职业体检）
        /// </summary>
        /// <param name="com_name_string">组合名称</param>
        /// <param name="comIdString">组合ID</param>
        /// <param name="bean">登记对象</param>
        /// <returns></returns>
        public int PersonZhiyeReg(string com_name_string, string wkName, string p_com_dis_string, Tj_registBE bean, ref string errString, int workID, string comIdString, int count, string mealName, double shouldPay, string clerk_code, string clerk_name
            , decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int jclb, int jhgl)
        {
            
            // Flag starts at "0", the success value tested below.
            string error = "0";
            int newReg = 0;
            QueryParameterCollection parameterCollection = new QueryParameterCollection();
            parameterCollection.Add("p_cid", bean.Cid, DbType.Int32);
            parameterCollection.Add("p_barcode", bean.Barcode, DbType.String);
            parameterCollection.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            parameterCollection.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            parameterCollection.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameterCollection.Add("p_memo", bean.Memo, DbType.String);
            parameterCollection.Add("p_card_code", bean.Card_code, DbType.String);
            parameterCollection.Add("p_discount", bean.Discount, DbType.Double);
            parameterCollection.Add("p_com_id_string", comIdString, DbType.String);
            parameterCollection.Add("p_com_dis_string", p_com_dis_string, DbType.String);
            parameterCollection.Add("p_count", count, DbType.Int32);
            parameterCollection.Add("p_meal_name", mealName, DbType.String);
            parameterCollection.Add("p_should_pay", shouldPay, DbType.Double);
            parameterCollection.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            parameterCollection.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            parameterCollection.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            parameterCollection.Add("p_clerk_code", clerk_code, DbType.String);
            parameterCollection.Add("p_clerk_name", clerk_name, DbType.String);
            // jclb and jhgl are the only inputs this procedure adds compared with the first
            // PersonReg.
            parameterCollection.Add("p_jclb", jclb, DbType.Int32);
            parameterCollection.Add("p_jhgl", jhgl, DbType.Int32);
            
            parameterCollection.Add("p_flag", error, DbType.String);
            parameterCollection.Add("p_new_reg_id", newReg, DbType.Int32);
            parameterCollection["p_flag"].Direction = ParameterDirection.Output;
            parameterCollection["p_new_reg_id"].Direction = ParameterDirection.Output;
            parameterCollection["p_flag"].Size = 100;

            oda.Open();
            // Calls ins_tj_regist_zhiye; otherwise the flow, error handling and logging match the
            // first PersonReg overload.
            int resVal = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_regist_zhiye", parameterCollection);
            error = parameterCollection["p_flag"].Value.ToString();
            // A null id from the procedure becomes 0 before the flag is tested.
            newReg = parameterCollection["p_new_reg_id"].Value is DBNull ? 0 : Convert.ToInt32(parameterCollection["p_new_reg_id"].Value);

            oda.Close();
             
            if (error != "0")
            {
                // Non-zero flag: ErrorBF text goes to errString, and no log entry is written.
                errBF.GetErrStrByCode(error.ToString(), ref errString, workID);
            }
            else
            {
                Jb_logBE logBean = new Jb_logBE();
                logBean.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);//插入类型为登记用log_id标注
                logBean.Operate_type_id = (int)LogItem.AddS;
                logBean.Wks_id = 3;//现阶段默认为体检部的ID
                logBean.Worker_id = bean.Create_by;//当前使用系统的人
                logBean.Worker_ip = Common.Tools.getIPAddress();
                logBean.Worker_name = wkName;//当前用户的姓名
                // The log text uses the barcode from the bean, as the first PersonReg does.
                logBean.Content_before_operate = "登记，体检号：" + bean.Barcode + "，" + "套餐组合：" + com_name_string + "，" + "组合折扣：" + p_com_dis_string + "，" + "套餐名称：" + mealName;//登记时的内容
                logBean.Content_after_operate = "";
                new LogBF().Insert(logBean, ref errString);
            }
            // Returns the reported id, or 0 when none was set.
            return newReg;
             
        }


        /// <summary>
        /// 查询全部组合的价格与折扣
        /// </summary>
        /// <returns></returns>
        public DataTable GetTempData()
        {
            // Every row of tc_com, with no visibility or sex filter, limited to id, name,
            // pay_price and discount.
            string sql = " select com_id,com_name ,  pay_price,discount  from  tc_com ";
            return query.GetTable(sql);
        }

      
        //保持原始折扣-
        /// <summary>
        /// 获得分数折扣
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public double getScoreDiscountByCid(int cid)
        {
            // Holds the client's score first; the score band lookup below reads it.
            double i = 0.0;
            double scoreDiscount = 1.0;

            // The score defaults to 0 when the client has no kh_client_info row.
            DataTable test = query.GetTable("select score from kh_client_info where cid = " + cid);
            if (test.Rows.Count > 0)
            {
                i = Convert.ToDouble(test.Rows[0][0]);
            }

            //找出对应的折扣
            DataTable test2 = query.GetTable("select discount from ka_score_discount where up>=" + i + " and down <= " + i);
            
            // The band query matches rows with down <= score <= up. For example, a score of 150
            // falls in a band with down 100 and up 200.
            if (test2.Rows.Count > 0)
            {
                i = Convert.ToDouble(test2.Rows[0][0]);
            }

            return scoreDiscount;
        }

        //保持原始折扣
        /// <summary>
        /// 获得客户的类型折扣
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public double GetClassDiscountByCid(int cid)
        {
            //调用存储过程
            string error = "0";
            // Seed value for the output parameter; the procedure's value replaces it.
            double td = 0.0;

            QueryParameterCollection parameterCollection = new QueryParameterCollection();
            parameterCollection.Add("p_cid", cid, DbType.Int32);
            parameterCollection.Add("p_discount", td, DbType.Double);
            parameterCollection.Add("p_flag", error, DbType.String);

            parameterCollection["p_discount"].Direction = ParameterDirection.Output;
            parameterCollection["p_flag"].Direction = ParameterDirection.Output;

            // Size is set on both outputs, including the numeric discount.
            parameterCollection["p_discount"].Size = 100;
            parameterCollection["p_flag"].Size = 100;

            oda.Open();
            int resVal = oda.ExecuteNonQuery(CommandType.StoredProcedure, "pro_get_discount_by_cid", parameterCollection);
            // The connection is closed before the outputs are read; the values stay on the
            // parameter objects.
            oda.Close();
            error = parameterCollection["p_discount"].Value.ToString();
            td = Convert.ToDouble(parameterCollection["p_discount"].Value);
            return td;
        }
        /// <summary>
        /// 获取客户折扣
        /// </summary>
        /// <param name="cid">客户id</param>
        /// <returns></returns>
        public double GetDiscountByCid(int cid)
        {
            double tDisCount =0d;
            // The client discount is the product of the score discount and the class discount from
            // pro_get_discount_by_cid.
            tDisCount = getScoreDiscountByCid(cid) * GetClassDiscountByCid(cid); 
            return tDisCount;
        }

        /// <summary>
        /// Reads the discount stored on the registration through QueryBF.GetDouble.
        /// </summary>
        public double GetDiscountByRegID(int regID)
        {
            return query.GetDouble("select discount from tj_regist where reg_id = " + regID);
        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public string getBookOrRegPriceType(int regID)
        {
            // Returns "" when the registration does not exist; otherwise the trimmed price_type
            // text.
            string tReVal = string.Empty;
            DataTable resTemp = query.GetTable("select price_type from tj_regist where reg_id = " + regID);
            if (resTemp.Rows.Count > 0)
            {
                tReVal = resTemp.Rows[0][0].ToString().Trim();
            }
            return tReVal;
        }

        /// <summary>
        /// Returns 0.0 when the registration is missing or its book_meal_price is null; a null
        /// reads as "" through ToString.
        /// </summary>
        public double getBookMealPrice(int regID)
        {
            DataTable test = query.GetTable("select book_meal_price from tj_regist where reg_id = " + regID);
            double td = 0.0;
            if (test.Rows.Count > 0)
            {
                if (test.Rows[0][0].ToString() != "")
                {
                    td = Convert.ToDouble(test.Rows[0][0]);
                }
            }
            return td;
        }
        /// <summary>
        /// Same pattern as getBookMealPrice, but as a decimal defaulting to 0.00.
        /// </summary>
        public decimal getBookDiscontPrice(int regID)
        {
            DataTable test = query.GetTable("select book_discont_price from tj_regist where reg_id = " + regID);
            decimal td = 0.00m;
            if (test.Rows.Count > 0)
            {
                if (test.Rows[0][0].ToString() != "")
                {
                    td = Convert.ToDecimal(test.Rows[0][0]);
                }
            }
            return td;
        }
        /// <summary>
        /// Defaults to 1.0 rather than 0, so a missing or null discount leaves a price unchanged
        /// when multiplied.
        /// </summary>
        public double getBookMealDiscont(int regID)
        {
            DataTable test = query.GetTable("select BOOK_MEAL_DISCOUNT from tj_regist where reg_id = " + regID);
            double td = 1.0;
            if (test.Rows.Count > 0)
            {
                if (test.Rows[0][0].ToString() != "")
                {
                    td = Convert.ToDouble(test.Rows[0][0]);
                }
            }
            return td;
        }

        /// <summary>
        /// Starts at 1, the no-discount value.
        /// </summary>
        public double GetMealDiscontByMealID(int mealID, int selType)
        {
            double rDValue = 1;
            DataTable tdt = query.GetTable("select discount,m_discount from tc_meal where meal_id = " + mealID);
            // A package id with no row throws, with a message saying the package has been deleted.
            if (tdt.Rows.Count == 0)
            {
                throw new Exception("此套餐已被删除，无法操作，请确认！");
            }
            // selType 0 picks the discount column; any other value picks m_discount. A null in the
            // chosen column gives 1.
            if (selType == 0)
            {
                rDValue = tdt.Rows[0][0].ToString() == string.Empty ? 1 : Convert.ToDouble(tdt.Rows[0][0]);
            }
            else
            {
                rDValue = tdt.Rows[0][1].ToString() == string.Empty ? 1 : Convert.ToDouble(tdt.Rows[0][1]);
            }
            return rDValue;
        }

        #region//是否抽血判断
        /// <summary>
        /// 判断组合是否已使用
        /// </summary>
        /// <param name="reg_id">人员ID</param>
        /// <param name="com_id">组合ID</param>
        /// <returns></returns>
        public bool GetKhComIsChecked(int reg_id, int com_id)
        {
            // Counts check items of the registration whose place equals com_id and whose
            // is_checked is 1. A combination counts as used once any item is checked.
            string sqlstr = " select count(is_checked) as CheckCount from tj_check_item t  where t.reg_id=:reg_id and t.place=:com_id and t.is_checked=1 ";

            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("reg_id", reg_id, DbType.Int32);
            qps.Add("com_id", com_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (qps.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, qps);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();

            // count(...) always returns exactly one row, so the test that matters is whether that
            // count is "0".
            if (ds.Tables[0].Rows.Count>0)
            {
                if (ds.Tables[0].Rows[0][0].ToString() != "0")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断组合是否抽血
        /// </summary>
        /// <param name="reg_id">人员ID</param>
        /// <param name="com_id">组合ID</param>
        /// <returns></returns>
        public bool GetKhComIsChouXue(int reg_id, int com_id)
        {
            // Follows the link from the combination to its barcode groups (cx_bar_gr_com), then to
            // this registration's groups (CX_REG_BAR_GROUP), then to blood records. Any matching
            // cx_blood_record row means blood was drawn.
            string sqlstr = "select * from cx_blood_record  where cx_blood_record.reg_bar_gr_id in (select CX_REG_BAR_GROUP.REG_BAR_GR_ID  from CX_REG_BAR_GROUP  where  reg_id=:reg_id  and  cx_reg_bar_group.bar_gr_id in(select cx_bar_gr_com.bar_gr_id from cx_bar_gr_com where com_id=:com_id) )";

            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("reg_id", reg_id, DbType.Int32);
            qps.Add("com_id", com_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (qps.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, qps);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();

            // True when at least one blood record is found.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 获取 额外折扣
        /// </summary>
        /// <param name="Group_id"></param>
        /// <returns></returns>
        public double GetDiscountByGroup_id(int Group_id)
        {
            // Only passes the group id to GetClassDiscountByGroup_id; no other factor is applied.
            double tDisCount =0d;
            tDisCount =  GetClassDiscountByGroup_id(Group_id);
            return tDisCount;
        }

        /// <summary>
        /// 获得客户的额外折扣[团体不能用]
        /// </summary>
        /// <param>group_id</param>
        /// <returns></returns>
        public double GetClassDiscountByGroup_id(int group_id)
        {
            //调用存储过程
            string error = "0";
            // Seed value for the p_discount output.
            double td = 0.0;

            QueryParameterCollection parameterCollection = new QueryParameterCollection();
            // The group id is bound under the procedure's p_cid parameter name.
            parameterCollection.Add("p_cid", group_id, DbType.Int32);
            parameterCollection.Add("p_discount", td, DbType.Double);
            parameterCollection.Add("p_flag", error, DbType.String);

            parameterCollection["p_discount"].Direction = ParameterDirection.Output;
            parameterCollection["p_flag"].Direction = ParameterDirection.Output;

            parameterCollection["p_discount"].Size = 100;
            parameterCollection["p_flag"].Size = 100;

            oda.Open();
            // Calls pro_Get_Discount_by_TT_G_id; the flow matches GetClassDiscountByCid, including
            // closing before outputs are read.
            int resVal = oda.ExecuteNonQuery(CommandType.StoredProcedure, "pro_Get_Discount_by_TT_G_id", parameterCollection);
            oda.Close();
            error = parameterCollection["p_discount"].Value.ToString();
            // Throws InvalidCastException if the procedure leaves the discount null.
            td = Convert.ToDouble(parameterCollection["p_discount"].Value);
            return td;
        }

        /// <summary>
        /// 查询是否已经检查了的
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public bool Is_regid_checked(int reg_id)
        {
            // Counts the registration's combination rows with is_checked 1 or 2. count(*) always
            // yields one row, so Rows[0] is present.
            string sqlstr = "select count(*)  from  tj_person_meal where (is_checked = 1 or is_checked = 2 )  and reg_id=:reg_id";

            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (qps.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr, qps);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            }
            oda.Close();
            // A count of "0" means nothing has been checked; any other count returns true.
            if (ds.Tables[0].Rows[0][0].ToString() == "0")
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// 根据条码查询regId
        /// </summary>
        /// <returns></returns>
        public int getRegIDByBarCode(string barCode)
        {
            // Single quotes are doubled to form an SQL string literal, so O'1 becomes 'O''1'. A
            // null barcode becomes ''. The id is read through QueryBF.GetInt.
            return query.GetInt("select reg_id from tj_regist where barcode = '" + (barCode ?? string.Empty).Replace("'", "''") + "'");
        }

        /// <summary>
        ///  登记补录 通过条码获取客户信息数据
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public DataTable GetInfoByBarCode(string barCode)
        {
            // Looks up the client and registration behind a barcode in
            // V_PERSON_MEAL_ForNewAddOrSub. The barcode is trimmed and bound; a null barcode
            // throws NullReferenceException from Trim.
            string sql = " select CID, NAME,SEX_ID,SEX_NAME,REG_ID,MEAL_NAME,reg_age,GROUP_ID,GROUP_NAME,BATCH_ID,BATCH_NAME from V_PERSON_MEAL_ForNewAddOrSub where barcode=:barCode ";
            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("barCode", barCode.Trim(), DbType.String);
            return oda.ExecuteDataset(CommandType.Text, sql, qps).Tables[0];
        }

        /// <summary>
        /// 统计此客户体检次数
        /// </summary>
        /// <returns></returns>
        public int GetRegNums(int cId)
        {
            
           // Counts the client's registrations with a non-null check_times whose state is not 22
           // or 40, then adds one for the visit being registered. For example, 3 earlier
           // registrations give 4.
           int rtNum = query.GetInt("select Count(check_times) from tj_regist where check_state_id not in(22,40) and cid=" + cId);
            // A negative value from GetInt gives 1, the same as a client with no history.
            if (rtNum < 0)
            {
                rtNum = 1;
            }
            else
            {
                rtNum++;
            }
            return rtNum;
        }
        /// <summary>
        /// 登记补录时查询组合根据PYM
        /// </summary>
        /// <param name="mealID"></param>
        /// <param name="pym"></param>
        /// <param name="sex"></param>
        /// <returns></returns>
        public DataTable GetComNotInMealID(int mealID, int sex, string pym, string com_ids)
        {
            //查出一个套餐中的所有组合（编辑时查询改套餐中的非所有组合）
            string strSql = "";
            // Chooses one of four queries depending on whether com_ids and pym are blank after
            // trimming. All four exclude the package's combinations and limit by sex or applysex
            // 3.
            QueryParameterCollection qps = new QueryParameterCollection();
            if (com_ids.Trim() == "" && pym.Trim() == "")
            {
                // Neither filter: every visible combination outside the package for the sex.
                strSql =  " select com_id,com_name ,      pay_price,discount,v_tc_com.COM_TYPE_ID,   v_tc_com.COM_TYPE_NAME,v_tc_com.use_state_id as com_use_state_id  from  v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                   "(select com_id from tc_meal_com where  meal_id = " + mealID + ") and (applysex=" + sex + " or applysex=3) order by tc_com_type.place,v_tc_com.place ";
            }
            else if(com_ids.Trim()=="" && pym.Trim()!="")
            {
                 // Only pym: the code is upper-cased before binding, so "xt" searches for pym
                 // values containing "XT".
                 strSql = " select com_id,com_name ,      pay_price,discount,v_tc_com.COM_TYPE_ID,    v_tc_com.COM_TYPE_NAME,v_tc_com.use_state_id as com_use_state_id  from  v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                   "(select com_id from tc_meal_com where  meal_id = " + mealID + ") and (applysex=" + sex + " or applysex=3)   and v_tc_com.pym like '%' || :pym || '%' order by tc_com_type.place, v_tc_com.place  ";
                 qps.Add("pym", pym.ToUpper(), DbType.String);
            }
            else if (com_ids.Trim() != "" && pym.Trim() == "")
            {
                // Only com_ids: ToIdList turns, for example, "4,'6'" into "4,6" for the extra
                // not-in clause.
                strSql = " select com_id,com_name ,      pay_price,discount,v_tc_com.COM_TYPE_ID,   v_tc_com.COM_TYPE_NAME ,v_tc_com.use_state_id as com_use_state_id   from  v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                  "(select com_id from tc_meal_com where  meal_id = " + mealID + ") and (applysex=" + sex + " or applysex=3)  and com_id not in("+ToIdList(com_ids)+") order by tc_com_type.place,v_tc_com.place ";
            }
            else
            {
                // Both filters: the id exclusion and the pym match apply together.
                strSql = " select com_id,com_name ,      pay_price,discount,v_tc_com.COM_TYPE_ID,    v_tc_com.COM_TYPE_NAME,v_tc_com.use_state_id as com_use_state_id  from  v_tc_com,tc_com_type where v_tc_com.is_show = 1 and  v_tc_com.com_type_id=tc_com_type.com_type_id and com_id not in" +
                   "(select com_id from tc_meal_com where  meal_id = " + mealID + ") and (applysex=" + sex + " or applysex=3)  and  com_id not in("+ToIdList(com_ids)+")  and v_tc_com.pym like '%' || :pym || '%' order by tc_com_type.place, v_tc_com.place  ";
                qps.Add("pym", pym.ToUpper(), DbType.String);
            }

            DataSet ds = new DataSet();
            oda.Open();
            // qps holds a parameter only in the two pym branches; the other branches run the text
            // alone.
            if (qps.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, qps);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 更新登记时对于业务员信息的修改
        /// </summary>
        /// <param name="clerk_code"></param>
        /// <param name="clerk_name"></param>
        /// <param name="reg_id"></param>
        /// <param name="work_id"></param>
        /// <returns></returns>
        public bool UpdateYwyAfterReg(string clerk_code, string clerk_name, int reg_id, int work_id)
        {
            //查询REG_ID是否存在于tj_reg_clerk表中，不存在则insert语句插入，存在则update语句完成
            string checkSqlString = "select count(*) from tj_reg_clerk where reg_id=" + reg_id;
            // count(*) always returns one row, so Rows[0] is present, and "0" means the
            // registration has no clerk row yet.
            DataTable dt = query.GetTable(checkSqlString);
            string sqlstring;
            if (dt.Rows[0][0].ToString() == "0")
            {
                // A new clerk row takes its id from SEQ_TJ_REG_CLERK; the given worker is stored
                // as both creator and modifier.
                sqlstring = " insert into tj_reg_clerk(REG_CLERK_ID,REG_ID,CREATE_BY,MODIFY_BY,CLERK_CODE,CLERK_NAME) " +
                   " values(   SEQ_TJ_REG_CLERK.nextval ," + reg_id + "," + work_id + "," + work_id + ", :clerk_code,  :clerk_name) ";
            }
            else
            {
                // The update touches only the clerk code and name; creator and modifier stay as
                // they were.
                sqlstring = " update tj_reg_clerk set clerk_code=:clerk_code, clerk_name=:clerk_name where reg_id= " + reg_id;
            }
            QueryParameterCollection qps = new QueryParameterCollection();
            // Null clerk values are bound as empty strings.
            qps.Add("clerk_code", clerk_code ?? string.Empty, DbType.String);
            qps.Add("clerk_name", clerk_name ?? string.Empty, DbType.String);
            // Any exception from opening or executing makes the method return false, and the
            // exception itself is discarded.
            try
            {
                oda.Open();
                oda.ExecuteNonQuery(CommandType.Text, sqlstring, qps);
                oda.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 查询两个组合中含有相同的项目信息（重组合合并使用）
        /// </summary>
        /// <param name="com_ids"></param>
        /// <returns></returns>
        public DataTable GetDoubleCom_Item_List(string com_ids)
        {
            // Returns, for the given combinations, the items that appear in more than one of them,
            // with each such item listed once per combination that holds it. For example, with ids
            // "1,2" and item 10 in both, rows (10, combo 1) and (10, combo 2) come back. Rows are
            // ordered by item and then by combination.
            string cmdText;
            //增加项目名称
            cmdText = string.Format(" select t.com_id,c.com_name,xm.item_id,xm.item_name from tc_com_detail t inner join tc_com  c on t.com_id=c.com_id " +
                                    " inner join tc_com_type ct on ct.com_type_id=c.com_type_id inner join xm_item xm on xm.item_id=t.item_id " +
                                     " where t.item_id in(select item_id from (select t.item_id,count(t.com_id) as comcount from tc_com_detail t where t.com_id in({0})   " +
                                   " group by t.item_id) cmdcounts where comcount>1 )  and t.com_id in ({0}) order by t.item_id,t.com_id ", ToIdList(com_ids));
            return query.GetTable(cmdText);
        }
        /// <summary>
        /// 更新tj_regist表中的group_id,group_name
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <param name="group_Id"></param>
        /// <param name="group_Name"></param>
        /// <returns></returns>
        public string UpdateRegGroupInfo(int reg_Id, int group_Id, string group_Name, int batch_Id)
        {
            // Stays empty on success; on failure it holds the exception's message.
            string errMessage = string.Empty;
            try
            {
                string sql = string.Empty;
                // A batch id of 0 leaves reg_group_batch unchanged, and only the other statement
                // binds :batch_Id.
                if (batch_Id == 0)
                {
                    sql = " update tj_regist t set t.reg_group_code = :group_Id,t.reg_group_name=:group_Name where t.reg_id=:reg_id ";
                }
                else
                {
                    sql = " update tj_regist t set t.reg_group_code = :group_Id,t.reg_group_name=:group_Name, t.reg_group_batch=:batch_Id where t.reg_id=:reg_id ";
                }

                QueryParameterCollection qps = new QueryParameterCollection();
                qps.Add("reg_id", reg_Id, DbType.Int32);
                qps.Add("group_Id", group_Id, DbType.Int32);
                qps.Add("group_Name", group_Name, DbType.String);
                if (batch_Id != 0)
                {
                    qps.Add("batch_Id", batch_Id, DbType.Int32);
                }
                
                // The connection is opened only if it is closed, so an already open connection is
                // reused.
                if (oda.IsClosed)
                {
                    oda.Open();
                }

                if (qps.Count > 0)
                {
                    oda.ExecuteNonQuery(CommandType.Text, sql, qps);
                }
                else
                {
                    oda.ExecuteNonQuery(CommandType.Text, sql);
                }
                oda.Close();

            }
            catch (Exception ex)
            {
                // Failures are returned as text, not thrown.
                errMessage = ex.Message;
            }
            return errMessage;


        }

        /// <summary>
        /// 不区分性别婚姻状况套餐
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public DataTable GetCommonMealBySexMarriage(int group_id)
        {
            // The three parts are joined in this order: active type roots (ending in "union"),
            // shared packages for group 7303 or the given group, and a "union" branch for meal
            // 999999. The union keywords sit at the end of the first part and the start of the
            // third, so the pieces only work in this order. Type rows include every active type,
            // whether or not a listed package belongs to it.
            string sqlType = @"    select distinct meal_type_id  as KeyId, -1 as ParentId,  meal_type_name as SHowName, null as price,null as m_price,null as s_price,0 as place,3 as applysex 
                         ,0 as age_start,200 as age_end, null as group_id,0 as gr_batch_id,null as trade_type_id 
                         from v_tc_meal
                         where v_tc_meal.USE_STATE_ID = 1   
                         union  ";
            //公共套餐
            string sqlCommon = @"  select distinct meal_id as KeyId , meal_type_id as ParentId ,  meal_name as ShowName ,price,m_price,
         s_price,place,applysex ,age_start,age_end, group_id,gr_batch_id,trade_type_id  from v_tc_meal  where  v_tc_meal.USE_STATE_ID = 1 " +
                                    " and v_tc_meal.applysex = 3 and v_tc_meal.marriage_type_id = 81 " +//--3表示公用 80表示未婚 81表示已婚
                                    "  and (group_id =7303 or group_id="+group_id+") ";

            string sqlFull = @" union  select distinct meal_id as KeyId , meal_type_id as ParentId ,  meal_name as ShowName ,price,m_price,
         s_price,place,applysex ,age_start,age_end, group_id,gr_batch_id,trade_type_id  from v_tc_meal  where  v_tc_meal.USE_STATE_ID = 1 " +
                                 " and v_tc_meal.meal_id= 999999   ";//全选项套餐 检索方式

            return query.GetTable(sqlType + sqlCommon + sqlFull);

        }
        /// <summary>
        /// Same three-part tree as the overload above, but shared packages are limited to group
        /// 7303 alone.
        /// </summary>
        public DataTable GetCommonMealBySexMarriage()
        {
            string sqlType = @"    select distinct meal_type_id  as KeyId, -1 as ParentId,  meal_type_name as SHowName, null as price,null as m_price,null as s_price,0 as place,3 as applysex 
                         ,0 as age_start,200 as age_end, null as group_id,0 as gr_batch_id,null as trade_type_id 
                         from v_tc_meal
                         where v_tc_meal.USE_STATE_ID = 1   
                         union  ";
            //公共套餐
            string sqlCommon = @"  select distinct meal_id as KeyId , meal_type_id as ParentId ,  meal_name as ShowName ,price,m_price, 
         s_price,place,applysex ,age_start,age_end, group_id,gr_batch_id,trade_type_id  from v_tc_meal  where  v_tc_meal.USE_STATE_ID = 1 " +
                                    " and v_tc_meal.applysex = 3 and v_tc_meal.marriage_type_id = 81 " +//--3表示公用 80表示未婚 81表示已婚
                                    "  and group_id =7303 ";

            string sqlFull = @" union  select distinct meal_id as KeyId , meal_type_id as ParentId ,  meal_name as ShowName ,price,m_price, 
         s_price,place,applysex ,age_start,age_end, group_id,gr_batch_id,trade_type_id  from v_tc_meal  where  v_tc_meal.USE_STATE_ID = 1 " +
                                 " and v_tc_meal.meal_id= 999999   ";//全选项套餐 检索方式
            return query.GetTable(sqlType + sqlCommon + sqlFull);

        }


        /// <summary>
        /// 查询此套餐客户未体检的体检号
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public string NotCheckMain_BarCodeListByCid(int cid)
        {
            // Joins the client's barcodes whose check_state_id is not 48 into one string separated
            // by "、".
            string barCodeList = string.Empty;
            string sqlstr = string.Format(" select barcode from tj_regist t where t.cid={0} and t.check_state_id<>48 ", cid);
            DataTable dt = query.GetTable(sqlstr);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                barCodeList += dt.Rows[i][0].ToString().Trim();
                barCodeList += "、";
            }
            // Drops the trailing separator, so "A、B、" becomes "A、B". With no rows the result stays
            // "".
            if (barCodeList.Trim() != string.Empty)
            {
                barCodeList = barCodeList.Remove(barCodeList.Length - 1);
            }
            return barCodeList;
        }

        /// <summary>
        /// 通过电话检索此客户已预约未体检的体检号
        /// </summary>
        /// <param name="strPhone"></param>
        /// <returns></returns>
        public string NotCheckMain_BarCodeListByPhone(string strPhone)
        {
            // Finds clients whose contact row of type 1 equals the trimmed phone, then joins their
            // barcodes whose state is not 48 with "、".
            string barCodeList = string.Empty;
            string sqlstr = " select barcode from tj_regist t where t.check_state_id<>48  and t.cid " +
          " in " +
         "(select cid from kh_client_contact where contact_type_id = 1 and content = :phone) ";
            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("phone", strPhone.Trim(), DbType.String);
            oda.Open();
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sqlstr, qps).Tables[0];
            oda.Close();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                barCodeList += dt.Rows[i][0].ToString().Trim();
                barCodeList += "、";
            }
            if (barCodeList.Trim() != string.Empty)
            {
                barCodeList = barCodeList.Remove(barCodeList.Length - 1);
            }
            return barCodeList;
        }

        /// <summary>
        /// Same as the phone lookup, but matches clients by identity_card; the trimmed card number
        /// is bound as :idCard.
        /// </summary>
        public string NotCheckMain_BarCodeListByIdCard(string strIdCard)
        {
            string barCodeList = string.Empty;
            string sqlstr = " select barcode from tj_regist t where t.check_state_id<>48  and t.cid " +
          " in " +
         "(select cid from kh_client_info where identity_card = :idCard) ";
            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("idCard", strIdCard.Trim(), DbType.String);
            oda.Open();
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sqlstr, qps).Tables[0];
            oda.Close();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                barCodeList += dt.Rows[i][0].ToString().Trim();
                barCodeList += "、";
            }
            if (barCodeList.Trim() != string.Empty)
            {
                barCodeList = barCodeList.Remove(barCodeList.Length - 1);
            }
            return barCodeList;
        }

        /// <summary>
        /// 根据体检号获取体检状态
        /// </summary>
        /// <param name="strBarCode"></param>
        /// <returns></returns>
        public string GetCheckStateByBarCode(string strBarCode)
        {
            string  tColVal =string.Empty;
            // Binds the trimmed barcode and returns check_state_id as text.
            string sqlstr = " select t.check_state_id from tj_regist t where t.barcode=:barCode ";
            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("barCode", strBarCode.Trim(), DbType.String);
            oda.Open();
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sqlstr, qps).Tables[0];
            oda.Close();
                // An unknown barcode returns an empty string.
                if (dt.Rows.Count > 0)
                {
                    tColVal=  dt.Rows[0][0].ToString();
                }
            return tColVal;
        }


        /// <summary>
        /// 依据套餐类型获取登记类型（定额结算）
        /// </summary>
        /// <param name="meal_Id">套餐ID</param>
        /// <returns></returns>
        public string GetRegTypeByMealId(int meal_Id)
        {
            // Returns trade_type_id as text. An unknown meal_Id makes Rows[0] throw
            // IndexOutOfRangeException.
            string tColVal =string.Empty;
            string sqlstr = " select trade_type_id  from tc_meal  t where t.meal_id="+meal_Id+" " ;
                tColVal=  query.GetTable(sqlstr).Rows[0][0].ToString();
            return tColVal;
        }

        /// <summary>
        /// 保存原始数组
        /// </summary>
        /// <param name="reg_Id">登记ID</param>
        /// <param name="remove_ComList">移除的组合ID列表</param>
        /// <param name="strGuid">保存条件ID</param>
        /// <returns></returns>
        public string SaveOld_CX_Blood_Record(int reg_Id,string remove_ComList, string strGuid)
        {
            // Copies the registration's blood records for barcode groups linked to the removed
            // combinations into cx_blood_record_temp. Each copied row gets three trailing values:
            // the group's bar_gr_id, the guid and the registration id. Because t.* is inserted by
            // position, the temp table's leading columns must follow cx_blood_record's column
            // order. Delete_CX_Blood_Record selects the same rows, so calling this first with the
            // same arguments keeps a copy of exactly what is deleted.
            string rString = string.Empty;
            string sqlstr = " insert into cx_blood_record_temp   select t.*  ,(select bar_gr_id from cx_reg_bar_group where reg_bar_gr_id=t.reg_bar_gr_id)  ,:flag_guid ,"+reg_Id+"" +
                                          " from cx_blood_record t  where t.reg_bar_gr_id  in "+
                         " (select CX_REG_BAR_GROUP.REG_BAR_GR_ID  from CX_REG_BAR_GROUP  where  reg_id= " + reg_Id + " and  cx_reg_bar_group.bar_gr_id  in(select cx_bar_gr_com.bar_gr_id from cx_bar_gr_com where com_id in (" + ToIdList(remove_ComList) + ")) ) " +
                        "";
            QueryParameterCollection qps = new QueryParameterCollection();
            // The guid tags this snapshot; the restore and temp-read methods find the rows again
            // by it.
            qps.Add("flag_guid", strGuid ?? string.Empty, DbType.String);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            // Errors come back as message text, and the finally block closes the connection on
            // both paths.
            try
            {
                oda.ExecuteNonQuery(CommandType.Text, sqlstr, qps);
            }
            catch (Exception ex)
            {
                rString = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return rString;
             
        }

        /// <summary>
        /// 删除替换抽血
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <param name="remove_ComList"></param>
        /// <returns></returns>
        public string Delete_CX_Blood_Record(int reg_Id, string remove_ComList)
        {
            string rString = string.Empty;
            // Deletes the same records SaveOld_CX_Blood_Record copies for these arguments: blood
            // rows of the registration's groups that belong to any removed combination.
            string sqlstr = " delete from cx_blood_record t  where t.reg_bar_gr_id  in (select CX_REG_BAR_GROUP.REG_BAR_GR_ID  from CX_REG_BAR_GROUP  where  reg_id= " + reg_Id + " and  cx_reg_bar_group.bar_gr_id  in(select cx_bar_gr_com.bar_gr_id from cx_bar_gr_com where com_id in (" + ToIdList(remove_ComList) + ")) ) " +
                        "";
            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                oda.ExecuteNonQuery(sqlstr);
            }
            catch (Exception ex)
            {
                rString = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return rString;
        }

        /// <summary>
        /// 还原替换抽血中删除数据
        /// </summary>
        /// <param name="strFlag_guid"></param>
        /// <returns></returns>
        public string ReStore_Cx_Blood_Record_All(string strFlag_guid)
        {
            string rString = string.Empty;
            //CX_blood_record
            string sqlstr = @"  insert into cx_blood_record  select t.blood_rec_id,t.create_by,t.modify_by,t.use_state_id,t.reg_bar_gr_id,t.blood_time,t.is_print,
                              t.print_date,t.place,t.memo,t.create_time,t.modify_time from cx_blood_record_temp t  where t.flag_guid = :flag_guid ";
            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("flag_guid", strFlag_guid ?? string.Empty, DbType.String);

            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                oda.ExecuteNonQuery(CommandType.Text, sqlstr, qps);
            }
            catch (Exception ex)
            {
                rString = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return rString;
        }

        /// <summary>
        /// 恢复某条指定记录
        /// </summary>
        public string ReStore_Cx_Blood_Record_By_Bar_gr_id(string strFlag_guid,int bar_gr_id,int reg_bar_gr_id)
        {
            // Reinserts the saved rows for one bar_gr_id but attaches them to the caller's
            // reg_bar_gr_id instead of the saved one. GetTemp_cx_RecordByFlagGuid lists the saved
            // bar_gr_id values, and GetNewCx_reg_bar_group_ByRegId gives the current reg_bar_gr_id
            // for each bar_gr_id; together they can supply these arguments.
            string rString = string.Empty;
            //CX_blood_record
            string sqlstr = @"  insert into cx_blood_record  select t.blood_rec_id,t.create_by,t.modify_by,t.use_state_id, " + reg_bar_gr_id+" ,  t.blood_time,t.is_print," +
                              "t.print_date,t.place,t.memo,t.create_time,t.modify_time from cx_blood_record_temp t  where t.flag_guid = :flag_guid and t.bar_gr_id= " + bar_gr_id+"";
            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("flag_guid", strFlag_guid ?? string.Empty, DbType.String);

            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                oda.ExecuteNonQuery(CommandType.Text, sqlstr, qps);
            }
            catch (Exception ex)
            {
                rString = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return rString;
        }

        /// <summary>
        /// 查询此客户回退之后的数据
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <returns></returns>
        public DataTable GetNewCx_reg_bar_group_ByRegId(int reg_Id)
        {
            // Current barcode groups of the registration: one row per group with its reg_bar_gr_id
            // and bar_gr_id.
            string sqlstr = string.Format(" select t.reg_bar_gr_id,t.bar_gr_id from cx_reg_bar_group t where t.reg_id={0} ", reg_Id);
            return oda.ExecuteDataset(sqlstr).Tables[0];
        }

        /// <summary>
        /// 查询此客户重置的数据
        /// </summary>
        /// <param name="strGuid"></param>
        /// <returns></returns>
        public DataTable GetTemp_cx_RecordByFlagGuid(string strGuid)
        {
            // Saved rows for the guid, carrying the original reg_bar_gr_id, the bar_gr_id added at
            // save time and the creator.
            string sqlstr = " select t.reg_bar_gr_id,t.bar_gr_id,t.flag_guid,t.create_by from cx_blood_record_temp t where t.flag_guid=:flag_guid ";
            QueryParameterCollection qps = new QueryParameterCollection();
            qps.Add("flag_guid", strGuid ?? string.Empty, DbType.String);
            return oda.ExecuteDataset(CommandType.Text, sqlstr, qps).Tables[0];
        }

        /// <summary>
        /// 插入替换新增抽血项目
        /// </summary>
        /// <returns></returns>
        public string Insert_Cx_Blood_Record(int createBy, int reg_bar_gr_id)
        {
            string rString = string.Empty;
            // Inserts a new blood record by column position. Within one Oracle statement, nextval
            // and currval give the same number, so place equals the new blood_rec_id. blood_time,
            // create_time and modify_time are set to sysdate, is_print and print_date are null,
            // use_state_id is 1, and the memo is a fixed note.
            string sqlstr = @" insert into cx_blood_record values  (   seq_cx_blood_record.nextval, "+createBy+","+createBy+",1,"+reg_bar_gr_id+", sysdate, null,null,seq_cx_blood_record.currval,  '替换抽血项目自动生成',   sysdate,sysdate) ";

            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                oda.ExecuteNonQuery(sqlstr);
            }
            catch (Exception ex)
            {
                rString = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return rString;
          
        }

    }






}
