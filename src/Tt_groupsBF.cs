/*
 * Manages group records and their spending caps against an Oracle database through one shared
 * OracleDataAccess object. Insert, UpDate and Delete call stored procedures that report a result
 * code in an output p_flag. A non-zero code is passed to c_error_get_string_and_ins_log, which
 * returns a message into the caller's errString. Read methods run SQL text against v_tt_groups and
 * related views and return the first result table. The name and PYM searches first collect a
 * comma-joined id list from fatherLst columns, then select those groups with an IN clause. Each
 * method opens the shared connection before its commands and closes it afterwards.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
namespace CheckUpBF
{
    /// <summary>
    /// Tt_groupsBF
    /// </summary>
    public class Tt_groupsBF
    {
        /// <summary>
        /// Shared by every database method in the class; each one calls Open before its command and
        /// Close after it, so no connection is held between calls.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Creates the access object only; no connection is opened until a method calls oda.Open.
        /// </summary>
        public Tt_groupsBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <returns>id</returns>
        public int Insert(CheckUpBE.Tt_groupsBE bean, ref string errString, int workID)
        {
            // Starts as "0" but is replaced by the procedure's output; "0" is the success code
            // checked at the end.
            string flag = "0";
            // Placeholder only; the real id comes back through the p_tt_group_id output parameter
            // and is converted to int on return.
            string g_id = "-1";
            QueryParameterCollection par = new QueryParameterCollection();
            // The creator is taken from the workID argument, not from the bean, and the same
            // workID is later used for error logging.
            par.Add("p_create_by", workID, DbType.Int32);
            par.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            par.Add("p_group_name", bean.Group_name, DbType.String);
            par.Add("p_father", bean.Father, DbType.Int32);
            par.Add("p_memo", bean.Memo, DbType.String);
            par.Add("p_key", bean.Key, DbType.String);
            par.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            par.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            par.Add("p_flag", flag, DbType.String);
            // String output parameters need a buffer length, so Size is set along with the Output
            // direction.
            par["p_flag"].Direction = ParameterDirection.Output;
            par["p_flag"].Size = 100;
            // The new group id is declared as a String output, so it is parsed with
            // Convert.ToInt32 before returning.
            par.Add("p_tt_group_id", g_id, DbType.String);
            par["p_tt_group_id"].Direction = ParameterDirection.Output;
            par["p_tt_group_id"].Size = 100;
         
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_groups", par);
            // Output values are read after the command runs and before Close; both are converted
            // with ToString.
            flag = par["p_flag"].Value.ToString();
            g_id = par["p_tt_group_id"].Value.ToString(); 
            oda.Close();
            // Any non-zero code triggers a second procedure call that turns the code into a
            // message and records it with the worker id; the message is written back through the
            // ref errString.
            if (flag != "0")
            {
                QueryParameterCollection pars = new QueryParameterCollection();
                pars.Add("p_error_code", flag, DbType.String);
                pars.Add("p_error_String", errString, DbType.String);
                pars.Add("p_worker_id", workID, DbType.Int32);
                pars["p_error_String"].Direction = ParameterDirection.Output;
                pars["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars);
                oda.Close();
                errString = pars["p_error_String"].Value.ToString();
                // Only codes -50 and -100 become exceptions: -50 is a duplicate child group under
                // the same parent, and -100 is a duplicate group code. Any other non-zero code
                // returns normally, with only errString set.
                if (flag.Equals("-50"))
                {
                    throw new Exception("相同父团体下不能添加相同的子团体，请确认！");
                }

                if (flag.Equals("-100"))
                {
                    throw new Exception("团体编码不能重复，请重新输入");
                }
            }
            // On success this is the id from the procedure, for example output "123" returns 123.
            return Convert.ToInt32(g_id);
           
        }

       

        /// <summary>
        /// 根据bean修改
        /// </summary>
        public void UpDate(CheckUpBE.Tt_groupsBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection par = new QueryParameterCollection();
            // Unlike Insert, the modifier comes from bean.Modify_by, and workID is used only when
            // logging an error. Place and Pym are sent here but not in Insert.
            par.Add("p_group_id", bean.Group_id, DbType.Int32);
            par.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            par.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            par.Add("p_group_name", bean.Group_name, DbType.String);
            par.Add("p_father", bean.Father, DbType.Int32);
            par.Add("p_memo", bean.Memo, DbType.String);
            par.Add("p_place", bean.Place, DbType.Int32);
            par.Add("p_key", bean.Key, DbType.String);
            par.Add("p_pym", bean.Pym, DbType.String);
            par.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            par.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            par.Add("p_flag", flag, DbType.String);
            par["p_flag"].Direction = ParameterDirection.Output;
            par["p_flag"].Size = 100;
         
            oda.Open();
            // The procedure's result code is read from p_flag exactly as in Insert.
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tt_groups_pym", par);
            flag= par["p_flag"].Value.ToString();           
            oda.Close();
            // Same error path as Insert: the message goes into errString, and -50 and -100 throw
            // after errString has been filled.
            if (flag != "0")
            {
                QueryParameterCollection pars = new QueryParameterCollection();
                pars.Add("p_error_code", flag, DbType.String);
                pars.Add("p_error_String", errString, DbType.String);
                pars.Add("p_worker_id", workID, DbType.Int32);
                pars["p_error_String"].Direction = ParameterDirection.Output;
                pars["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars);
                oda.Close();
                errString = pars["p_error_String"].Value.ToString();
                if (flag.Equals("-50"))
                {
                    throw new Exception("相同父团体下不能添加相同的子团体，请确认！");
                }

                if (flag.Equals("-100"))
                {
                    throw new Exception("团体编码不能重复，请重新输入");
                }
            }                      
        }

        /// <summary>
        /// 根据主键删除
        /// </summary>
        public void Delete(CheckUpBE.Tt_groupsBE bean, ref string errString, int workID)
        {
            // Only Group_id is sent; the rest of the bean is ignored.
            string flag = "0";
            QueryParameterCollection par = new QueryParameterCollection();
            par.Add("p_group_id", bean.Group_id, DbType.Int32);
            par.Add("p_flag", flag, DbType.String);
            par["p_flag"].Direction = ParameterDirection.Output;
            par["p_flag"].Size = 100;
           
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tt_groups", par);
            flag = par["p_flag"].Value.ToString();         
            oda.Close();
            // No code raises an exception here, so the caller can only see a failure through
            // errString being set.
            if (flag != "0")
            {
                QueryParameterCollection pars = new QueryParameterCollection();
                pars.Add("p_error_code", flag, DbType.String);
                pars.Add("p_error_String", errString, DbType.String);
                pars.Add("p_worker_id", workID, DbType.Int32);
                pars["p_error_String"].Direction = ParameterDirection.Output;
                pars["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars);
                oda.Close();
                errString = pars["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 获取全部数据 无筛选条件 父团体编号为第一级
        /// </summary>
        public System.Data.DataTable GetAll()
        {
            // Full columns from v_tt_groups, including the class and use-state names, in display
            // order by place.
            string strSql =
"select " +
" group_id "+
" , create_by "+
" , modify_by "+
" , client_class_id "+
" , use_state_id "+
" , group_name "+
" , father "+
" , memo "+
" , place "+
" , pym "+
" , key "+
" , create_time "+
" , modify_time " +
",class_name"+
",  use_state_name"+
" from v_tt_groups " +
" order by place";

            // The collection stays empty, so the parameterless ExecuteDataset overload runs.
            QueryParameterCollection pars = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (pars.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            // Only the first table of the DataSet is returned.
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取全部数据 无筛选条件 父团体编号为第一级
        /// </summary>
        public System.Data.DataTable GetAll_GroupManager()
        {
            // Only id, name, parent and key are selected.
            string strSql =
"select " +
" group_id " +
" , group_name " +
" , father" +           
" , key " +        
" from v_tt_groups "+
" order by place";

            QueryParameterCollection pars = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (pars.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        //获取全部团体，不分级
        /// <summary>
        /// 获取全部数据 无筛选条件 父团体编号为第一级
        /// </summary>
        public System.Data.DataTable GetAllGroups()
        {
            // Reads the base table tt_groups, limited to use_state_id = 1. GROUP_ID is renamed
            // KeyId and FATHER is renamed ParentId, so callers read those column names.
            string strSql =
"select " +
" GROUP_ID as KeyId " +
" ,GROUP_NAME " +
" ,FATHER as ParentId" +
" ,PYM " +
" from tt_groups where use_state_id=1" +
" order by place";

            QueryParameterCollection pars = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (pars.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        //获取全部团体，不分级 在团体类别类别前面显示所有父团体类别
        public System.Data.DataTable GetAllInGR()
        {
            // Same columns as GetAll plus fatherLst, taken from V_TT_GROUPS_AND_GR. That fatherLst
            // column is what GetGroupfatherLst(DataTable, string) reads.
            string strSql =
"select " +
" group_id " +
" , create_by " +
" , modify_by " +
" , client_class_id " +
" , use_state_id " +
" , group_name " +
" , father " +
" , memo " +
" , place " +
" , pym " +
" , key " +
" , create_time " +
" , modify_time " +
",class_name" +
",  use_state_name" +
",fatherLst" +
" from V_TT_GROUPS_AND_GR " +
" order by place";

            QueryParameterCollection pars = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (pars.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据给定的表过滤出父团体体类别，
        /// </summary>
        /// <returns></returns>
        public string GetGroupfatherLst(System.Data.DataTable dtGoups, string pym)
        {
            // Filters in memory, with no database call. The input table must contain PYM and
            // fatherlst columns, such as the table from GetAllInGR. The search text is upper-cased
            // and wrapped in % wildcards.
            System.Data.DataTable dt = new QueryBF().GetCondisonTable(dtGoups," PYM  like '%" + pym.ToUpper() + "%'"  );
            string[] strValues;
            Common.Tools tool = new Common.Tools();
            string fatherLst = "";
            // Holds each id already added, wrapped as ",id,", so an id appearing in several rows
            // is added only once.
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strValues = tool.GetSplitString(",", dt.Rows[i]["fatherlst"].ToString());
                for (int j = 0; j < strValues.Length; j++)
                {
                    // Skips blank tokens and tokens already seen. For example, rows "1,5,9" and
                    // "1,5,12" give "1,5,9,12", in first-seen order.
                    if (!al.Contains("," + strValues[j].ToString().Trim() + ",") && strValues[j].ToString().Trim() != "")
                    {
                        if (fatherLst.Trim() != "")
                            fatherLst = fatherLst + "," + strValues[j].ToString().Trim();
                        else
                        {
                            fatherLst = strValues[j].ToString().Trim();
                        }
                        al.Add("," + strValues[j].ToString().Trim() + ",");
                    }
                }
                // The break runs after row index 999 is processed, so at most 1000 matching rows
                // add ids.
                if (i > 998)
                {
                    break;
                }
            }

            return fatherLst;
        }
        //由拼音查找团体，带父类
        public System.Data.DataTable GetGroupByPYM(string pym)
        {
            // Type 2 selects the PYM search in the overload below. If no ids are found, an empty
            // DataTable with no columns is returned.
            string fatherLst = GetGroupfatherLst(pym,2);
            if (fatherLst.Trim() != "")
            {
                // The comma-joined ids go directly into the IN list, so fatherLst must hold only
                // numeric ids separated by commas. This query also returns fatherlst.
                string strSql =
    "select " +
    " group_id " +
    " , create_by " +
    " , modify_by " +
    " , client_class_id " +
    " , use_state_id " +
    " , group_name " +
    " , father " +
    " , memo " +
    " , place " +
    " , pym " +
    " , key " +
    " , create_time " +
    " , modify_time " +

    ",  use_state_name" +
    ",fatherlst"+
    " from v_tt_groups "     +
    " where group_id in(" + fatherLst + ") order by place";

                QueryParameterCollection pars = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                if (pars.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql);
                }
                oda.Close();
                return ds.Tables[0];
            }
            return new System.Data.DataTable();
        }
        /// <summary>
        /// 获取全部数据简码检索
        /// </summary>
        public System.Data.DataTable GetGroupByKey(string key)
        {
            // Exact match on key through the bound :p_key parameter, ordered by place.
            string strSql =
"select " +
" group_id " +
" , create_by " +
" , modify_by " +
" , client_class_id " +
" , use_state_id " +
" , group_name " +
" , father " +
" , memo " +
" , place " +
" , pym " +
" , key " +
" , create_time " +
" , modify_time " +

",  use_state_name" +
" from v_tt_groups "       +         
" where key = :p_key order by place";

            QueryParameterCollection pars = new QueryParameterCollection();
            // A null key is replaced with an empty string so the parameter always has a value.
            pars.Add("p_key", key ?? "", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (pars.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 获取全部数据,根据
        /// </summary>
        public System.Data.DataTable GetGroupByName(string name)
        {
          
            // Type 1 selects the group-name search. The flow matches GetGroupByPYM, but fatherlst
            // is not selected here.
            string fatherLst=GetGroupfatherLst(name,1);

            if (fatherLst.Trim() != "")
            {
                string strSql =
    "select " +
    " group_id " +
    " , create_by " +
    " , modify_by " +
    " , client_class_id " +
    " , use_state_id " +
    " , group_name " +
    " , father " +
    " , memo " +
    " , place " +
    " , pym " +
    " , key " +
    " , create_time " +
    " , modify_time " +

    ",  use_state_name" +
    " from v_tt_groups " +
    " where group_id in(" + fatherLst + ") order by place";

                QueryParameterCollection pars = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                if (pars.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql);
                }
                oda.Close();
                return ds.Tables[0];
            }
            return new System.Data.DataTable(); 
        }
        /// <summary>
        /// 根据团体名称(type为1)或拼音码获取父团体编号列表
        /// </summary>
        public string GetGroupfatherLst(string value, int type)
        {
            string strSql;
            QueryParameterCollection pars = new QueryParameterCollection();
            DataSet ds = new DataSet();
            // Type 1 matches group_name with a case-sensitive LIKE. Any other type value takes the
            // PYM branch.
            if (type == 1)
            {
                // The value is bound as :p_value and joined to % wildcards inside SQL, so it
                // matches as a substring.
                strSql = "SELECT v_tt_groups.fatherLst1 FROM v_tt_groups where v_tt_groups.group_name like '%' || :p_value || '%'";
                pars.Add("p_value", value ?? "", DbType.String);
                oda.Open();
                if (pars.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql);
                }
                oda.Close();
            }
            else
            {
                // Both the column, through upper(), and the value, through ToUpper, are
                // upper-cased, so the PYM match ignores case.
                strSql = "SELECT v_tt_groups.fatherLst1 FROM v_tt_groups where upper(v_tt_groups.pym)  like '%' || :p_value || '%'";
                // ToUpper is called on value directly, so value must not be null in this branch.
                pars.Add("p_value", value.ToUpper(), DbType.String);
                oda.Open();
                if (pars.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql);
                }
                oda.Close();
            }

            // Column 0 is fatherLst1, the only column selected by either query.
            DataTable db = ds.Tables[0];
            string[] strValues;
            Common.Tools tool = new Common.Tools();
            string fatherLst="";
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            for (int i = 0; i < db.Rows.Count;i++ )
            {
                // Each row's list is split on commas and merged with the same ",id,"
                // de-duplication as the DataTable overload. For example, "3,7" then "3,8" gives
                // "3,7,8".
                strValues =tool.GetSplitString(",",db.Rows[i][0].ToString());
                    for (int j = 0; j < strValues.Length; j++)
                        {
                            if (!al.Contains("," + strValues[j].ToString().Trim() + ",") && strValues[j].ToString().Trim() !="" )
                            {
                                if (fatherLst.Trim() != "")
                                {
                                    fatherLst = fatherLst + "," + strValues[j].ToString().Trim();
                                    al.Add("," + strValues[j].ToString().Trim() + ",");
                                }    
                                else
                                {
                                    fatherLst = strValues[j].ToString().Trim();
                                    al.Add("," + strValues[j].ToString().Trim() + ",");
                                }   
                            }
                        }
                    // As in the other overload, at most 1000 rows contribute ids.
                    if (i > 998)
                    {
                        break;
                    }
            }
            
            return fatherLst;
        }

        //通过group_id获得一条数据
        public System.Data.DataTable GetDateByID(int group_id)
        {
            // Single-group lookup by :group_id; it adds class_name and trade_type_id to the usual
            // columns.
            string strSql =
"select " +
" group_id " +
" , create_by " +
" , modify_by " +
" , client_class_id " +
" ,class_name"+
" , use_state_id " +
" , group_name " +
" , father " +
" , memo " +
" , place " +
" , pym " +
" , key " +
" , create_time " +
" , modify_time " +

",  use_state_name"+
",trade_type_id"+
" from v_tt_groups "+
" where group_id = :group_id " +
" order by place";

            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("group_id", group_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (pars.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取全部数据 无筛选条件 父团体编号为第一级
        /// </summary>
        public System.Data.DataTable GetDataSource()
        {
            // Id, name, client class and parent for every group in v_tt_groups, ordered by place.
            string strSql =
"select " +
" group_id " +
" , group_name" +
",client_class_id "+
" , father" +
" from v_tt_groups" +
" order by place";


            QueryParameterCollection pars = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (pars.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, pars);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 判断是否该父团体编号有子团体，如有返回true
        /// </summary>
        public bool IsFather(int group_id)
        {
            bool blnTrue = false;
            // Returns true if any row in tt_groups names this id as its father, whatever that
            // row's use state.
            string sqlStr = " select group_id,group_name,father from tt_groups where father= "   +group_id;
            System.Data.DataTable dt = new System.Data.DataTable();

            oda.Open();
            dt = oda.ExecuteDataset(sqlStr).Tables[0];
            // One or more child rows is enough to return true.
            if(dt.Rows.Count != 0)
            {
                blnTrue = true;            
            }
            oda.Close();
            return blnTrue;
        }
        /// <summary>
        /// 更新团体最高应收金额
        /// <param name="group_id">团体ID</param>
        /// </summary>
        public bool UpdateGroupMaxMoney(Int32 group_id,decimal max_money)
        {
            // The amount and id are inserted into the SQL text through their string forms, not
            // bound as parameters.
            string sqlStr = "update tt_groups t set t.max_money = " + max_money + " where t.group_id = " + group_id;
            DataSet ds = new DataSet();

            oda.Open();
            int isFlag = oda.ExecuteNonQuery(CommandType.Text, sqlStr);
            oda.Close();
            // True only when at least one row changed, so an unknown group_id returns false.
            if (isFlag > 0)
            {

                return true;

            }
            else return false;
        }

        /// <summary>
        /// 获取已经登记的总应收金额
        /// <param name="group_id">团体ID</param>
        /// </summary>
        public decimal GetGroupRegMaxMoney(Int32 group_id)
        {

            // Sums should_pay from v_sf_gr_pay_max_money for the group, giving the amount already
            // registered against its cap.
            string sqlStr = "select sum(should_pay) from v_sf_gr_pay_max_money t where group_id = " + group_id;
            DataTable dt = new DataTable();
 
            // QueryBF.GetScalar returns a string. An empty result becomes zero instead of being
            // parsed.
            string flag = new QueryBF().GetScalar(sqlStr);
            if (!flag.Equals(""))
            {
                return Convert.ToDecimal(flag);
            }
            else return decimal.Zero;
        }
        /// <summary>
        /// 获取团体最高应收管控金额
        /// <param name="group_id">团体ID</param>
        /// </summary>
        /// <returns></returns>
        public decimal GetGroupMaxMoney(Int32 group_id)
        {
            // Reads the stored cap. An empty result returns zero, like GetGroupRegMaxMoney.
            string sqlStr = "select max_money from tt_groups t where t.group_id =  "+group_id;
            DataTable dt = new DataTable();

            string flag = new QueryBF().GetScalar(sqlStr);
            if (!flag.Equals(""))
            {
                return Convert.ToDecimal(flag);
            }
            else return decimal.Zero;
        }
        /// <summary>
        /// 限制团体体检主项目最高应收金额
        /// </summary>
        /// <returns></returns>
        public bool isRegGroupInfo(Int32 group_id, decimal shoudPay)
        {
            // A system parameter decides whether the cap is checked at all; when it is off the
            // method always returns true.
            Query_sys_para_lstBF query_Sys_ParaBF=new Query_sys_para_lstBF();
            bool shiFou = query_Sys_ParaBF.Get_ShiFouUserGroupMaxMoney();
            if (shiFou)
            {
                decimal max_money = GetGroupMaxMoney(group_id);  //获取团体最高应收金额
                decimal GR_max_money = GetGroupRegMaxMoney(group_id); //获取团体登记过的总应收金额
                // Rejects only when the new total exceeds the cap. For example, cap 10000 with
                // 9500 registered and 600 new gives 10100, which returns false, while exactly
                // 10000 passes. A cap read as zero rejects any positive amount.
                if (GR_max_money + shoudPay > max_money) 
                {
                    //超额
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 手动修改团体登记共用批次类型的业务员
        /// <param name="group_id">团体ID</param>
        /// </summary>
        public bool UpdateGroupYwyID(int group_id, int grBatchid, int ywyid,int wkid)
        {
            // Writes the salesperson's worker id into tt_gr_batch.use_state_id for one group and
            // batch, and records wkid as modifier. GetGroupBatchYwyByGroupID reads the same column
            // as a worker id.
            string sqlStr = "update tt_gr_batch t set t.use_state_id = " + ywyid +" ,t.modify_by = " +wkid+"  where t.group_id = " + group_id+"  and gr_batch_id = "+grBatchid;
            QueryBF queryBF = new QueryBF();

            // Runs through QueryBF.execSql instead of the shared oda. Returns true when at least
            // one row is affected.
            int isFlag = queryBF.execSql(sqlStr);
            if (isFlag > 0)
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// 通过团体ID 和批次ID 获取团体批次的业务员ID
        /// <param name="group_id">团体ID</param>
        /// <param name="gr_batch_id">批次ID</param>
        /// </summary>
        public System.Data.DataTable GetGroupBatchYwyByGroupID(int group_id, int gr_batch_id)
        {
            // Joins use_state_id to jb_worker_lst.worker_id to return the salesperson's id and
            // real name for one group and batch; no match gives an empty table.
            string sqlStr = "select t.use_state_id,m.real_name from tt_gr_batch t,jb_worker_lst m where t.use_state_id = m.worker_id and t.group_id = " + group_id+" and t.gr_batch_id = "+gr_batch_id;

            QueryParameterCollection pars = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (pars.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlStr, pars);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据批次号修改业务员
        /// </summary>
        public string UpDateYwy(int p_batch_id, int ywy_id,int workID)
        {
            // An empty string means success. Otherwise the method returns either the procedure's
            // non-zero code or an exception message.
            string backStr=string.Empty ;
            string flag = "0";
            QueryParameterCollection par = new QueryParameterCollection();
            par.Add("p_gr_batch_id", p_batch_id, DbType.Int32);
            par.Add("p_ywy_id", ywy_id, DbType.Int32);
            par.Add("p_work_id", workID, DbType.Int32);
            par.Add("p_flag", flag, DbType.String);
            par["p_flag"].Direction = ParameterDirection.Output;
            par["p_flag"].Size = 100;
           
            oda.Open();
            // Errors are caught and returned as text instead of being thrown. The finally block
            // closes the connection on both paths.
            try
            {
                int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_GroupsYwy", par);
                flag = par["p_flag"].Value.ToString();
  
                // Unlike Insert, UpDate and Delete, the raw code is returned as-is, without a
                // message lookup through c_error_get_string_and_ins_log.
                if (flag != "0")
                {
                    backStr = flag;
                }
               
            }
            catch (Exception ex)
            {   
                backStr = ex.Message;
            }
            finally
            {
                oda.Close();
            }          
            return backStr;
        }
    }
}
