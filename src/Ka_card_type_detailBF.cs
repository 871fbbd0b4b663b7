/*
 * Manages membership cards and card grades in an Oracle database through one OracleDataAccess
 * instance created in the constructor. Writes call stored procedures, which report back through an
 * output parameter p_flag. Grade edits copy a flag other than "0" into errString, while card
 * operations throw MyException. Reads build SQL text, either escaping the user values they embed
 * or appending a caller's where fragment, and return the first result table. GetPiaoJu builds a
 * two-table DataSet for printing: it stores the hospital id and fresh tables in fields, defines
 * their columns, then fills one hospital row and one card row through private helpers that read
 * those fields.
 */
using System;
using CheckUpBE;
using Websharp.Data;
using System.Data;
using Common;
using log4net;

namespace CheckUpBF
{
    public class Ka_card_type_detailBF
    {
        /// <summary>
        /// Every method uses this one instance. The writers and most readers open and close it
        /// around their call. GetAll, GetAllQT, getDataByTypeName, getCardDataBCard_Code and
        /// SetZyd_Hospital_Info run their queries without an Open/Close pair of their own.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Both tables are replaced on every GetPiaoJu call and are then filled by
        /// BuildHospitalInfoTable, CreateCardTable, SetZyd_Hospital_Info and SetCardManager. Those
        /// helpers read the fields directly, so they depend on GetPiaoJu having assigned them
        /// first.
        /// </summary>
        private DataTable dtHospital;
        private DataTable dtCardManager;

        /// <summary>
        /// Set by GetPiaoJu before any helper runs. SetZyd_Hospital_Info uses it in its query, and
        /// both SetCardManager overloads copy it into the card row.
        /// </summary>
        private int hospitalID;

        private string katypename = "不记名卡";


        public Ka_card_type_detailBF()
	    {
            oda = new OracleDataAccess();
	    }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b. A null value is returned as null, and concatenating it into the SQL
        /// adds nothing between the quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Adds a card grade through the stored procedure ins_ka_card_type_detail, passing the
        /// score, visit-count and money thresholds together with their enable flags, plus the
        /// discount, memo and name. The parameter names, including p_is_upgrace_by_money, are sent
        /// exactly as written here.
        /// </summary>
        public void Insert(int p_create_by,int p_use_state_id,
            int p_is_upgrade_by_score,int p_score_up,int p_score_down,
            int p_is_upgrade_by_num,int p_num_up,int p_num_down,
            int p_is_upgrace_by_money,decimal p_money_up,decimal p_money_down,decimal p_card_discount,
            string p_memo, string p_card_type_name, ref string errString)
        {
            // Seeds the output parameter only; the value that matters is the one the procedure
            // writes back.
            string flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_create_by", p_create_by, DbType.Int32);
            pc.Add("p_use_state_id", p_use_state_id, DbType.Int32);

            pc.Add("p_is_upgrade_by_score", p_is_upgrade_by_score, DbType.Int32);
            pc.Add("p_score_up", p_score_up, DbType.Int32);
            pc.Add("p_score_down", p_score_down, DbType.Int32);

            pc.Add("p_is_upgrade_by_num", p_is_upgrade_by_num, DbType.Int32);
            pc.Add("p_num_up", p_num_up, DbType.Int32);
            pc.Add("p_num_down", p_num_down, DbType.Int32);

            pc.Add("p_is_upgrace_by_money", p_is_upgrace_by_money, DbType.Int32);
            pc.Add("p_money_up", p_money_up, DbType.Decimal);
            pc.Add("p_money_down", p_money_down, DbType.Decimal);

            pc.Add("p_card_discount", p_card_discount, DbType.Decimal);
            pc.Add("p_memo", p_memo, DbType.String);
            pc.Add("p_card_type_name", p_card_type_name, DbType.String);

            pc.Add("p_flag", flag, DbType.String); //输出标志
            // Marks p_flag as output with room for 100 characters, so the procedure can return a
            // message and not just a code.
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ka_card_type_detail", pc);
            // The flag is read back after execution and before the connection is closed.
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            // errString is written only when the flag differs from "0". For example, a returned
            // "0" leaves errString as the caller passed it, while any other text replaces it.
            // Callers therefore start with an empty string and treat a non-empty result as
            // failure.
            if (flag != "0")
            {
                errString = flag;
            }
        }


        /// <summary>
        /// Same flow as Insert, but against upd_ka_card_type_detail. It also sends the grade id,
        /// the modifier and p_place, which is the sort position used by the ordered queries below.
        /// </summary>
        public void update(int p_card_type_detail_id,int p_modify_by,int p_use_state_id,
            int p_is_upgrade_by_score, int p_score_up, int p_score_down,
            int p_is_upgrade_by_num, int p_num_up, int p_num_down,
            int p_is_upgrace_by_money, decimal p_money_up, decimal p_money_down, decimal p_card_discount,int p_place,
            string p_memo,string p_card_type_name, ref string errString)
        {
            string flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_card_type_detail_id", p_card_type_detail_id, DbType.Int32);
            pc.Add("p_modify_by", p_modify_by, DbType.Int32);
            pc.Add("p_use_state_id", p_use_state_id, DbType.Int32);

            pc.Add("p_is_upgrade_by_score", p_is_upgrade_by_score, DbType.Int32);
            pc.Add("p_score_up", p_score_up, DbType.Int32);
            pc.Add("p_score_down", p_score_down, DbType.Int32);

            pc.Add("p_is_upgrade_by_num", p_is_upgrade_by_num, DbType.Int32);
            pc.Add("p_num_up", p_num_up, DbType.Int32);
            pc.Add("p_num_down", p_num_down, DbType.Int32);

            pc.Add("p_is_upgrace_by_money", p_is_upgrace_by_money, DbType.Int32);
            pc.Add("p_money_up", p_money_up, DbType.Decimal);
            pc.Add("p_money_down", p_money_down, DbType.Decimal);

            pc.Add("p_card_discount", p_card_discount, DbType.Decimal);
            pc.Add("p_place", p_place, DbType.Int32);
            pc.Add("p_memo", p_memo, DbType.String);
            pc.Add("p_card_type_name", p_card_type_name, DbType.String);


            

            pc.Add("p_flag", flag, DbType.String); //输出标志
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ka_card_type_detail", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = flag;
            }
        }


        /// <summary>
        /// Removes a grade by id through del_ka_card_type_detail, and reports any flag other than
        /// "0" through errString, just as Insert does.
        /// </summary>
        public void Delete(int p_card_type_detail_id, ref string errString)
        {
            string flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_card_type_detail_id", p_card_type_detail_id, DbType.Int32);

            pc.Add("p_flag", flag, DbType.String); //输出标志
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_ka_card_type_detail", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = flag;
            }
        }
        /// <summary>
        /// 取得所有会员等级
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Reads every row of the view V_CARD_TYPE_DETAIL_COUNT, ordered by PLACE, so the order
            // follows the p_place values saved by update.
            string sql = "select * from V_CARD_TYPE_DETAIL_COUNT t " +
                         " order by t.PLACE";
            DataSet dt = new DataSet();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            return dt.Tables[0];
        }


        /// <summary>
        /// 取得会员等级   会员等级ID,会员等级名称,折扣率
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllQT()
        {
            // Returns only the id, name and discount of grades whose use_state_id is 0 or 1.
            // Grades in any other state are left out, and the rows are ordered by PLACE.
            string sql = "select  CARD_TYPE_DETAIL_ID , CARD_TYPE_NAME, CARD_DISCOUNT " +
                         " from KA_CARD_TYPE_DETAIL t where t.use_state_id in(0,1) " +
                         " order by t.PLACE";
            DataSet dt = new DataSet();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            return dt.Tables[0];
        }
        /// <summary>
        ///  按会员等级名取得数据
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataTable getDataByTypeName(string name) 
        {
            // The inner join with qt_use_state drops any grade whose state id has no row there.
            // The name must match exactly after quote escaping, and an unknown name gives an empty
            // table.
            string sql = "select  CARD_TYPE_DETAIL_ID , CARD_TYPE_NAME,  t.USE_STATE_ID, q.use_state_name, CARD_DISCOUNT , t.PLACE " +
                         " from KA_CARD_TYPE_DETAIL t,qt_use_state q where t.use_state_id=q.use_state_id " +
                         " and CARD_TYPE_NAME='" + EscapeSql(name) + "'";
            DataSet dt = new DataSet();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            return dt.Tables[0];
        }


        /// <summary>
        /// 会员卡制卡录入
        /// </summary>
        public string CardInsert(string p_card_code, int p_card_type_detail_id, int p_create_by, int p_modify_by,int p_card_state,
            string p_password, decimal p_money,decimal p_real_money, string p_memo,string p_num_in_card,string p_name, string p_address,
            string p_befor,string p_after,string p_ip,string up,string down)
        {
            // Creates a single card record through ins_Single_KA_CARD_REAL. It passes the card
            // code, grade, state, password, money amounts, holder details and validity dates, and
            // returns the flag once it passes the check.
            string flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_card_code", p_card_code, DbType.String);
            pc.Add("p_card_type_detail_id", p_card_type_detail_id, DbType.Int32);
            pc.Add("p_create_by", p_create_by, DbType.Int32);
            pc.Add("p_modify_by", p_modify_by, DbType.Int32);

            pc.Add("p_card_state", p_card_state, DbType.Int32);
            pc.Add("p_password", p_password, DbType.String);
            pc.Add("p_money", p_money, DbType.Decimal);
            pc.Add("p_REAL_MONEY", p_real_money, DbType.Decimal);
            pc.Add("p_memo", p_memo, DbType.String);

            pc.Add("p_num_in_card", p_num_in_card, DbType.String);
            pc.Add("p_name", p_name, DbType.String);
            pc.Add("p_address", p_address, DbType.String);
            // Unlike the other parameters, these two are added without an explicit DbType.
            pc.Add("p_befor", p_befor);
            pc.Add("p_after", p_after);

            pc.Add("p_ip", p_ip, DbType.String);
            // The validity bounds go to the procedure as strings under the names p_dateup and
            // p_datadown.
            pc.Add("p_dateup", up, DbType.String);
            pc.Add("p_datadown", down, DbType.String);


            pc.Add("p_flag", flag, DbType.String); //输出标志
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_Single_KA_CARD_REAL", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            // When Tools.checkZoreToNight rejects the flag, the flag text becomes the message of a
            // MyException, and nothing is returned.
            if (!new Tools().checkZoreToNight(flag))
            {
                throw new MyException(flag);
            }

            return flag;
        }

        /// <summary>
        ///  按会员卡号查信息
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public DataTable getCardDataBCard_Code(string code) 
        {
            // Joins the card with its grade and with its state name. The creator's and modifier's
            // real names come from scalar subqueries and are null when the worker id has no match.
            // A card whose grade or state row is missing gives no row.
            string sql = "select  CARD_CODE  , NAME,a.CARD_TYPE_DETAIL_ID , b.card_type_name,  b.card_discount ,a.CREATE_BY,a.MODIFY_BY,(select w.real_name from jb_worker_lst w where w.worker_id= a.CREATE_BY)as kcjr , (select w.real_name from jb_worker_lst w where w.worker_id=a.MODIFY_BY) as klqr , a.card_state,c.use_state_name , PASSWORD , " +
                         " MONEY ,  " +
                         " POV_UP , POV_DOWN ,  " +
                         " a.MEMO , ADDRESS,a.REAL_MONEY " +
                         " from KA_CARD a ,ka_card_type_detail b,qt_use_state c" +
                         " where b.card_type_detail_id=a.card_type_detail_id " +
                         " and c.use_state_id=a.card_state" +
                         " and  CARD_CODE = '" + EscapeSql(code) + "'";
                         
                        

                         
            DataSet dt = new DataSet();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            return dt.Tables[0];
        }

        /// <summary>
        /// 得到所有状态
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllState()
        {
            // Returns the states in their configured place order. The whole table is returned,
            // with no filter on use_state_id.
            string sql = "select use_state_id, use_state_name from qt_use_state order by place";
            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return dt.Tables[0];
        }

        public DataTable GetCardLog(string code)
        {
            // Lists the card's business log in time order, and decode turns memo codes 1 to 4 into
            // display labels. The inner join with jb_worker_lst drops log rows whose create_by has
            // no worker row.
            string sql = "select a.card_id,a.card_code,a.name,b.money,b.create_by,b.create_time,b.ip,decode(b.memo,'1','初始金额','2','充值','3','扣费',4,'清卡') memo,b.reg_id,d.real_name from ka_card a,ka_business_log b "+
                         ",jb_worker_lst d "+
                         "where a.card_id=b.card_id  " +
                       " and b.create_by=d.worker_id "+
                         "and a.card_code='" + EscapeSql(code) + "' order by b.create_time ";
            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return dt.Tables[0];
        }

        //修改会员卡余额
        public string UpdCardMoney(string p_card_code, decimal p_money, int p_create_by, string p_ip, string p_type)
        {
            // Changes a card's balance through upd_single_ka_card_money, passing the amount,
            // operator, IP address and p_type unchanged. A flag that fails Tools.checkZoreToNight
            // throws MyException; otherwise the flag is returned.
            string flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_card_code", p_card_code, DbType.String);
            pc.Add("p_money", p_money, DbType.Decimal);
            pc.Add("p_create_by", p_create_by, DbType.Int32);
            pc.Add("p_ip", p_ip, DbType.String);
            pc.Add("p_type", p_type,  DbType.String);

            pc.Add("p_flag", flag, DbType.String); //输出标志
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_single_ka_card_money", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();

            if (!new Tools().checkZoreToNight(flag))
            {
                throw new MyException(flag);
            }
            return flag;
        }

        //修改会员卡状态
        public void UpdCardState(string p_card_code, int p_card_state, int p_create_by, string p_ip)
        {
            // Sets a card's state through upd_single_ka_card_state. Unlike UpdCardMoney, it
            // compares the flag with "0" directly and throws MyException for any other value.
            string flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_card_code", p_card_code, DbType.String);
            pc.Add("p_card_state", p_card_state, DbType.Int32);
            pc.Add("p_create_by", p_create_by, DbType.Int32);
            pc.Add("p_ip", p_ip, DbType.String);

            pc.Add("p_flag", flag, DbType.String); //输出标志
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_single_ka_card_state", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                throw new MyException(flag);
            }
        }


        /// <summary>
        /// 将一维变为二维
        /// </summary>
        /// <param name="dts"></param>
        public DataTable ChangeTableFormat(DataTable dts)
        {
            // Pivots the first row of a table into title/content pairs, with one output row per
            // input column. For example, columns CARD_CODE and NAME with a first row of A1 and X
            // give two rows: (CARD_CODE, A1) and (NAME, X). This suits the single-row result of
            // GetCardManagerByCodeHasClomntName.
            DataTable dt = new DataTable();
            if (dts.Rows.Count > 0)
            {
                DataRow row1 = dts.Rows[0];
                dt.Columns.Add("标题");
                dt.Columns.Add("内容");

                //循环表中的一行, 为临时表中的0和1两列赋值
                for (int i = 0; i < dts.Columns.Count; i++)
                {
                    //创建临时表的新行
                    DataRow row = dt.NewRow();
                    //为临时表中的列赋值
                    row[0] = dts.Columns[i].ToString();
                    // Only row 0 is read, so any later input rows are ignored, and each value is
                    // turned into its string form.
                    row[1] = dts.Rows[0][i].ToString();
                    //将临时表中的新行添加到临时表中
                    dt.Rows.Add(row);
                }
            } 
            // For input with no rows, the result has no columns and no rows at all, not even the
            // two headings.
            return dt;
        }

        //检查卡有效期
        public void CheckCardAvailability(string card_code)
        {
            // Passes only when the card exists and the current Oracle sysdate lies between
            // pov_down and pov_up, both ends included. An unknown card code throws the same
            // out-of-period message.
            string sql = "select * from ka_card t where t.pov_down<=sysdate and t.pov_up >=sysdate and card_code='" + EscapeSql(card_code) + "'";
            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            if (dt.Tables[0].Rows.Count == 0)
            {
                throw new MyException("该卡使用年限超出设定期限！");
            }
        }

        //检查卡状态
        public void CheckCardState(string card_code)
        {
            // Passes only for a card whose card_state is 1. An unknown code and any other state
            // both raise the disabled-card message.
            string sql = "select * from ka_card t where card_state=1 and card_code='" + EscapeSql(card_code) + "'";
            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            if (dt.Tables[0].Rows.Count == 0)
            {
                throw new MyException("该卡已被禁止使用！");
            }
        }

        //检查卡密码
        public void CheckCardPwd(string card_code,string pwd)
        {
            // Compares the code and password inside the query. A wrong password and an unknown
            // card both give no rows, and so both throw the same password message.
            string sql = "select * from ka_card t where t.card_code='" + EscapeSql(card_code) + "' and password='"+EscapeSql(pwd)+"'";
            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            if (dt.Tables[0].Rows.Count == 0)
            {
                throw new MyException("密码错误！");
            }
        }


        //查询会员卡信息
        public DataTable GetCardManagerByCode(string code)
        {
            // Returns the card's own money column, together with the grade name looked up by
            // subquery as katype.
            string sql = "select t.card_code,t.name,(select d.card_type_name from ka_card_type_detail d where d.card_type_detail_id= t.card_type_detail_id) katype,t.card_state,t.money,t.pov_down,t.pov_up,t.create_time,t.create_by,t.modify_by from ka_card t where t.card_code='"+EscapeSql(code)+"'";
           
            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return dt.Tables[0];
        }
        //查询会员卡信息
        public DataTable GetCardManagerByCodeHasClomntName(string code)
        {
            // Gives display aliases to the columns for on-screen use. The balance here is the sum
            // of money over the card's ka_business_log rows, not ka_card.money, and it is null
            // when the card has no log rows.
            string sql = "select t.card_code 卡号,t.name 姓名,(select d.card_type_name from ka_card_type_detail d where d.card_type_detail_id= t.card_type_detail_id) 卡类型," +
                         "(select q.use_state_name from qt_use_state q where q.use_state_id=t.card_state )   卡状态,"+
                         "(select sum(a.money) from ka_business_log a where a.card_id=t.card_id  ) as  余额,"+
                         "t.pov_down 创建日期,t.pov_up 到期日期 from ka_card t where t.card_code='" + EscapeSql(code) + "'";
            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return dt.Tables[0];
        }




        public DataTable GetCarToQuery(string sqls)
        {
            // The money column takes the log row with memo '1'. That subquery must yield at most
            // one row per card, or Oracle raises an error. NowMoney sums all log rows. kcjr and
            // lkr hold the creator's and modifier's real names, which SetCardManager prints.
            string sql = "  select t.card_code,t.name,(select q.use_state_name from qt_use_state q where q.use_state_id=t.card_state )state,t.card_state, " +
                         "(select a.money from ka_business_log a where a.card_id=t.card_id and a.memo='1'   ) money, "+
                         "(select d.card_type_name from ka_card_type_detail d where d.card_type_detail_id= t.card_type_detail_id) katype, "+
                         
                         "(select sum(money) from ka_business_log a where a.card_id=t.card_id  ) as NowMoney," +//实际余额
                         "t.pov_down,t.pov_up, "+
                         "t.create_by,t.modify_by, "+

                         "(select w.real_name from jb_worker_lst w where w.worker_id= t.CREATE_BY)as kcjr, "+
                         "(select w.real_name from jb_worker_lst w where w.worker_id= t.modify_by)as lkr " +
                         ",t.address,t.memo " +
                         "from ka_card t where 1=1 ";
            // The caller's fragment is appended after "where 1=1 " without changes, so it must
            // start with " and ...", as in SetCardManager. An empty fragment returns every card.
            sql = sql + sqls;

            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return dt.Tables[0];
        }

        public DataTable GetCarToQueryAll(string sqls)
        {
            // Uses the same append convention as GetCarToQuery, but selects all columns of the
            // view v_ka_query_all.
            string sql = "select * from v_ka_query_all t where 1=1 ";
            sql = sql + sqls;

            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return dt.Tables[0];
        }

        //v_ka_query_all_manager_detial

        public DataTable GetCarToQueryAllManager(string sqls)
        {
            // Uses the same append convention, against the view v_ka_query_all_manager_detial.
            string sql = "select * from v_ka_query_all_manager_detial t where 1=1 ";
            sql = sql + sqls;

            DataSet dt = new DataSet();
            oda.Open();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return dt.Tables[0];
        }

        /// <summary>
        /// Builds the print DataSet for one existing card. It holds a Hospital table and a UserInfo
        /// table, each with one row, and the card row is read back from the database through
        /// GetCarToQuery.
        /// </summary>
        public DataSet GetPiaoJu(string jine, string cardCcode, int hospitalID,string  liushuihao)
        {
            DataSet ds = new DataSet();
            // Must be assigned before SetZyd_Hospital_Info and SetCardManager run, because both
            // read the field and not a parameter.
            this.hospitalID = hospitalID;

            dtHospital = new DataTable("Hospital");
            dtCardManager = new DataTable("UserInfo");
   
            // Columns have to exist before the row is filled, because assigning to an unknown
            // column name throws.
            BuildHospitalInfoTable(); 
            SetZyd_Hospital_Info();
            ds.Tables.Add(dtHospital);             
                              
            CreateCardTable();
            SetCardManager(cardCcode,liushuihao,jine);
           
            ds.Tables.Add(dtCardManager);
            return ds;
        }


        /// <summary>
        /// Print variant for batch-made cards. Every card field comes from the caller, and nothing
        /// is looked up by card code.
        /// </summary>
        public DataSet GetPiaoJu(string  grouptt,string jine,string cardCcode, int hospitalID,string lkr,string fkr,string yxq,string fklx)
        {
            DataSet ds = new DataSet();
            this.hospitalID = hospitalID;

            dtHospital = new DataTable("Hospital");
            dtCardManager = new DataTable("UserInfo");

            BuildHospitalInfoTable();
            SetZyd_Hospital_Info();
            ds.Tables.Add(dtHospital);

            CreateCardTable();
            SetCardManager(grouptt,cardCcode, jine,lkr,fkr,yxq,fklx);

            ds.Tables.Add(dtCardManager);
            return ds;
        }
        /// <summary>
        /// Fills the single hospital row. Text fields come from v_hospital_info when a row matches
        /// hospitalID, and are blank otherwise. The logo is then loaded, and the header and footer
        /// fields are set to empty.
        /// </summary>
        private void SetZyd_Hospital_Info()
        {
            Query_sys_para_lstBF paraBF = new Query_sys_para_lstBF();
            // hospitalID is an int, so it is concatenated without quotes.
            string sq = "select  HOSPITAL_ID , HOSPITAL_NAME , PYM , ADDRESS , CITY_CODE , CITY_NAME , AREA_NAME , AREA_CODE , CITY_ID , AREA_ID , TJPHONE , ZJPHONE , HEALPHONE , FAX , MEMO from v_hospital_info where HOSPITAL_ID = " + hospitalID;
            DataSet dsHos = new DataSet();
            dsHos = oda.ExecuteDataset(CommandType.Text, sq);
            DataRow nr = dtHospital.NewRow();

            nr["HospitalID"] = hospitalID;
            if (dsHos.Tables[0].Rows.Count > 0)
            {
                nr["HospitalName"] = dsHos.Tables[0].Rows[0]["HOSPITAL_NAME"].ToString();
                nr["HospitalAddress"] = dsHos.Tables[0].Rows[0]["ADDRESS"].ToString();
                nr["HospitalPhone1"] = dsHos.Tables[0].Rows[0]["TJPHONE"].ToString();
                nr["HospitalPhone2"] = dsHos.Tables[0].Rows[0]["ZJPHONE"].ToString();
                nr["HospitalPhone3"] = dsHos.Tables[0].Rows[0]["HEALPHONE"].ToString(); //医院办公电话
                nr["HospitalFax1"] = dsHos.Tables[0].Rows[0]["FAX"].ToString();
                nr["HospitalMemo"] = dsHos.Tables[0].Rows[0]["MEMO"].ToString();
            }
            else
            {
                nr["HospitalName"] = "";
                nr["HospitalAddress"] = "";
                nr["HospitalPhone1"] = "";
                nr["HospitalPhone2"] = "";
                nr["HospitalPhone3"] = "";
                nr["HospitalFax1"] = "";
                nr["HospitalMemo"] = "";
            }
            //图标配置（Logo）
            QueryBF qbf = new QueryBF();
            // The logo query must return at least one row whose logo is not null. Otherwise the
            // row index or the byte[] cast throws, and no hospital row is added.
            DataTable dt = qbf.GetTable("select logo from kh_hospital where hospital_id=1");
            nr["HospitalElsePhoto1"] = (byte[])dt.Rows[0]["logo"];

            nr["HospitalTJHeaderName1"] = "";
            nr["HospitalTJHeaderName2"] = "";
            nr["HospitalTJFooterName1"] = "";
            nr["HospitalTJHeaderName2"] = "";
            nr["HospitalZJHeaderName1"] = "";
            nr["HospitalZJHeaderName2"] = "";
            nr["HospitalZjFooterName1"] = "";
            nr["HospitalTJHeaderName2"] = "";
            nr["Info1"] = "";
            nr["Info2"] = "";
            nr["Info3"] = "";
            nr["Dayinzhuangtai"] = 1;
            dtHospital.Rows.Add(nr);
        }
        /// <summary>
        /// Fills the UserInfo row from the card's GetCarToQuery row. The serial number goes to
        /// Userinfo1, and the amount goes both to UserJinE and, trimmed, to Userinfo2.
        /// </summary>
        private void SetCardManager(string cardcode,string liushuihao, string jine)
        {
            DataRow nr = dtCardManager.NewRow();
            // Rows[0] assumes the code exists; for an unknown code the indexing below throws.
            DataTable dtCard = GetCarToQuery(" and card_code='" + EscapeSql(cardcode) + "'");
            nr["UserId"] = 1;
            nr["HospitalID"] = hospitalID;
            nr["UserKaHao"] = cardcode;
            nr["UserName"] = dtCard.Rows[0]["name"].ToString();
            nr["UserZiDingYiKaHao"] = dtCard.Rows[0]["card_code"].ToString() ;//没有自定义编码先用卡号
            nr["UserKaLeiXing"] = dtCard.Rows[0]["katype"].ToString();
            nr["UserLingKaRen"] = dtCard.Rows[0]["lkr"].ToString(); 
            nr["UserFaKaRen"] = dtCard.Rows[0]["kcjr"].ToString();
            nr["UserFaKaDanWei"] = dtCard.Rows[0]["address"].ToString() ; //暂没有发卡单位
            nr["UserKaZhuangTai"] = dtCard.Rows[0]["state"].ToString();
            // The dates go through their string form and back to a short date in the current
            // culture. A null pov_down or pov_up would make Convert.ToDateTime fail on the empty
            // string.
            nr["UserShiJian"] = Convert.ToDateTime(dtCard.Rows[0]["pov_down"].ToString()).ToShortDateString();
            nr["UserYouXiaoQi"] = Convert.ToDateTime(dtCard.Rows[0]["pov_up"].ToString()).ToShortDateString();
            nr["UserJinE"] = jine; 
            nr["UserBeiZhu"] = dtCard.Rows[0]["memo"].ToString();
            nr["Userinfo1"] = liushuihao;
            nr["Userinfo2"] = jine.ToString().Trim();
            nr["Userinfo3"] = "";
            nr["Userinfo4"] = "";
            nr["Userinfo5"] = "";
            dtCardManager.Rows.Add(nr);
        }

        /// <summary>
        /// Fills the UserInfo row only from the arguments. The group name goes into UserName, the
        /// card type into UserKaLeiXing, and the expiry text into UserYouXiaoQi, while Userinfo3
        /// carries a fixed batch label.
        /// </summary>
        private void SetCardManager(string grouptt, string cardcode, string jine, string lkr, string fkr, string yxq, string fklx)
        {
            DataRow nr = dtCardManager.NewRow();
            nr["UserId"] = 1;
            nr["HospitalID"] = hospitalID;
            nr["UserKaHao"] = cardcode;
            nr["UserName"] = grouptt;
            nr["UserZiDingYiKaHao"] = cardcode;//没有自定义编码先用卡号
            nr["UserKaLeiXing"] = fklx;
            nr["UserLingKaRen"] = lkr;
            nr["UserFaKaRen"] = fkr;
            nr["UserFaKaDanWei"] = "" ;
            nr["UserKaZhuangTai"] = "";
            // The issue date is today's date on the machine running this code, not a stored date.
            nr["UserShiJian"] = DateTime.Now.ToShortDateString();
            nr["UserYouXiaoQi"] = yxq;
            nr["UserJinE"] = jine;
            nr["UserBeiZhu"] =  "";
            nr["Userinfo1"] = "";
            nr["Userinfo2"] = jine.ToString().Trim();
            nr["Userinfo3"] = "批量制卡";
            nr["Userinfo4"] = "";
            nr["Userinfo5"] = "";
            dtCardManager.Rows.Add(nr);
        }


        /// <summary>
        /// Defines the Hospital table's columns. Their names must match those assigned in
        /// SetZyd_Hospital_Info, because assigning to a missing column throws.
        /// </summary>
        private void BuildHospitalInfoTable()
        {

            dtHospital.Columns.Add("HospitalID", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalName", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalPhoto1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalPhoto2", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalAlias1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalAlias2", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalAlias3", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalAddress", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalPhone1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalPhone2", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalPhone3", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalPhone4", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalFax1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalFax2", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalFax3", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalFax4", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalTJHeaderName1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalTJHeaderName2", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalTJFooterName1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalTJFooterName2", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalZJHeaderName1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalZJHeaderName2", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalZjFooterName1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalZjFooterName2", Type.GetType("System.String"));
            dtHospital.Columns.Add("DrawDate", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalTJElseInfo1", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalTJElseInfo2", Type.GetType("System.String"));
            dtHospital.Columns.Add("TJAdvert", Type.GetType("System.String"));
            dtHospital.Columns.Add("HospitalMemo", Type.GetType("System.String"));
            // This is the only binary column, and it receives the logo bytes. Dayinzhuangtai is
            // the only Int32 column; every other column is a string.
            dtHospital.Columns.Add("HospitalElsePhoto1", Type.GetType("System.Byte[]"));
            dtHospital.Columns.Add("Info1", Type.GetType("System.String"));
            dtHospital.Columns.Add("Info2", Type.GetType("System.String"));
            dtHospital.Columns.Add("Info3", Type.GetType("System.String"));
            dtHospital.Columns.Add("Dayinzhuangtai", Type.GetType("System.Int32"));
        }

        /// <summary>
        /// Defines the UserInfo columns that both SetCardManager overloads fill. Every column is a
        /// string except UserId and HospitalID.
        /// </summary>
        private void CreateCardTable()
        {
            dtCardManager.Columns.Add("UserId", Type.GetType("System.Int32"));
            // An Int32 here, while the Hospital table stores HospitalID as a string, so the same
            // value has a different type in each table.
            dtCardManager.Columns.Add("HospitalID", Type.GetType("System.Int32"));
            dtCardManager.Columns.Add("UserKaHao", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserName", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserZiDingYiKaHao", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserKaLeiXing", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserLingKaRen", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserFaKaRen", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserFaKaDanWei", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserKaZhuangTai", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserShiJian", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserYouXiaoQi", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserJinE", Type.GetType("System.String"));
            dtCardManager.Columns.Add("UserBeiZhu", Type.GetType("System.String"));
            dtCardManager.Columns.Add("Userinfo1", Type.GetType("System.String"));
            dtCardManager.Columns.Add("Userinfo2", Type.GetType("System.String"));
            dtCardManager.Columns.Add("Userinfo3", Type.GetType("System.String"));
            dtCardManager.Columns.Add("Userinfo4", Type.GetType("System.String"));
            dtCardManager.Columns.Add("Userinfo5", Type.GetType("System.String"));
        }
    }
}
