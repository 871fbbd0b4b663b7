/*
 * Reads and writes rows of the jb_department_lst Oracle table. Insert, UpDate and Delete call
 * stored procedures. Each procedure reports its outcome through a string output flag, and any flag
 * other than "0" is turned into an error message by ErrorBF. UpDatePlace and UpdateParentId run
 * direct update statements, and their boolean result depends on the affected row count. The read
 * methods build SQL text and return DataTables, either through QueryBF or through the shared oda
 * instance. Methods that use oda open it before their call and close it afterwards.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
	public class Jb_department_lstBF
	{
	    /// <summary>
	    /// One data-access object is shared by every method of an instance; each write and name
	    /// lookup opens and closes it around a single call.
	    /// </summary>
	    private OracleDataAccess oda;
        public Jb_department_lstBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Insert sends no department id, order or use flag; only UpDate passes those columns.
        /// </summary>
        public void Insert(Jb_department_lstBE bean, ref string errString,int workID)
        {
            // Seeds the output flag with "0", the value the check below treats as success.
            string falg = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_depa_name", bean.Depa_name, DbType.String);
            p.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            p.Add("p_status", bean.Status, DbType.Int32);
            p.Add("p_level_num", bean.Level_num, DbType.Int32);
            p.Add("p_max_proc_num", bean.Max_proc_num, DbType.Int32);
            p.Add("p_max_wait_num", bean.Max_wait_num, DbType.Int32);
            p.Add("p_simultaneity_num", bean.Simultaneity_num, DbType.Int32);
            p.Add("p_created_by", bean.Created_by, DbType.Int32);
            p.Add("p_itemks_id", bean.ItemKs_Id, DbType.Int32);
            p.Add("p_SEX_ID", bean.Sex_Id,DbType.Int32);
            p.Add("p_IS_SPECIAL", bean.Spcial, DbType.Int32);
            p.Add("p_flag", falg, DbType.String);
            // The procedure writes its status code into p_flag; Size must be set for a string
            // output parameter, here up to 100 characters.
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_department_lst_191228", p);
            // The flag is read before Close, while the parameter still holds the procedure's
            // output.
            falg = p["p_flag"].Value.ToString();
            oda.Close();
            // errString is left untouched on success, so callers can test it for emptiness after
            // the call, e.g. flag "0" leaves it as passed in, any other code fills it with
            // ErrorBF's text for that code and workID.
            if (falg != "0")
            {
                ErrorBF b = new ErrorBF();
                b.GetErrStrByCode(falg.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// Same flow as Insert, but also passes the key p_depa_id plus order and use flag, so the
        /// procedure can locate and rewrite an existing row.
        /// </summary>
        public void UpDate(Jb_department_lstBE bean, ref string errString,int workID)
        {
            string falg = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_depa_id", bean.Depa_id, DbType.Int32);
            p.Add("p_depa_name", bean.Depa_name, DbType.String);
            p.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            p.Add("p_order_id", bean.Order_id, DbType.Int32);
            p.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            p.Add("p_status", bean.Status, DbType.Int32);
            p.Add("p_level_num", bean.Level_num, DbType.Int32);
            p.Add("p_max_proc_num", bean.Max_proc_num, DbType.Int32);
            p.Add("p_max_wait_num", bean.Max_wait_num, DbType.Int32);
            p.Add("p_simultaneity_num", bean.Simultaneity_num, DbType.Int32);
            p.Add("p_created_by", bean.Created_by, DbType.Int32);
            p.Add("p_itemks_id", bean.ItemKs_Id, DbType.Int32);
            p.Add("p_SEX_ID", bean.Sex_Id, DbType.Int32);
            p.Add("p_IS_SPECIAL", bean.Spcial, DbType.Int32);
            p.Add("p_flag", falg, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_department_lst_191228", p);
            falg = p["p_flag"].Value.ToString();
            oda.Close();
            if (falg != "0")
            {
                ErrorBF b = new ErrorBF();
                b.GetErrStrByCode(falg.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// Only the department id identifies the row to delete; the rest of the bean is ignored.
        /// </summary>
        public void Delete(Jb_department_lstBE bean, ref string errString,int workID)
        {
            string falg = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_depa_id", bean.Depa_id, DbType.Int32);
            p.Add("p_flag", falg, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();

            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_department_lst", p);
            falg = p["p_flag"].Value.ToString();
            oda.Close();
            if (falg != "0")
            {
                ErrorBF b = new ErrorBF();
                b.GetErrStrByCode(falg.ToString(), ref errString, workID);
            }
        }  

        public DataTable GetAll()
        {
            // decode maps each listed SEX_ID code to a label in Sex_name, gives an empty string
            // for null, and gives null for any other code; rows come back in order_id order.
            string sql = @"select  DEPA_ID , DEPA_NAME  , PARENT_ID , ORDER_ID , USE_FLAG ,pym,STATUS , LEVEL_NUM , NEED_SECONDS , FINISH_NUM , WAIT_NUM , MAX_PROC_NUM , MAX_WAIT_NUM , SIMULTANEITY_NUM,ITEMKS_ID,SEX_ID,decode(SEX_ID,null,'',13,'男'，23,'女',123,'不明') as Sex_name,  IS_SPECIAL  from jb_department_lst " +
                        " order by order_id ";
            QueryBF bf = new QueryBF();
            return bf.GetTable(sql);
        }
        /// <summary>
        /// Returns the itemks_id of the given department, or 0 when no row matches, so 0 doubles as
        /// "not found".
        /// </summary>
        public  int GetSecondKsCode(int depCode)
        {
            string sql = string.Format(" select itemks_id from jb_department_lst where DEPA_ID={0} ", depCode);
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(dt.Rows[0][0]);
            }
        }
        public DataTable GetPaiDuiDeparMents()
        {
            // Unlike GetAll this keeps only STATUS=1 rows and omits ITEMKS_ID.
            string sql = @"select  DEPA_ID , DEPA_NAME  , PARENT_ID , ORDER_ID , USE_FLAG ,pym,STATUS , LEVEL_NUM , NEED_SECONDS , FINISH_NUM , WAIT_NUM , MAX_PROC_NUM , MAX_WAIT_NUM , SIMULTANEITY_NUM, SEX_ID,decode(SEX_ID,null,'',13,'男'，23,'女',123,'不明') as Sex_name,  IS_SPECIAL from jb_department_lst where STATUS=1 " +
                        " order by order_id ";
            QueryBF bf = new QueryBF();
            return bf.GetTable(sql);
        }

        public DataTable GetDateByID(int  depa_id)
        {
            string sql = "select  DEPA_ID , DEPA_NAME , PARENT_ID , ORDER_ID , USE_FLAG , pym, STATUS , LEVEL_NUM , NEED_SECONDS , FINISH_NUM , WAIT_NUM , MAX_PROC_NUM , MAX_WAIT_NUM , SIMULTANEITY_NUM ,ITEMKS_ID,SEX_ID,decode(SEX_ID,null,'',13,'男'，23,'女',123,'不明') as Sex_name,  IS_SPECIAL from jb_department_lst where DEPA_ID = " + depa_id;
            QueryBF bf = new QueryBF();
            return bf.GetTable(sql);
        }
        /// <summary>
        /// Writes order_id for one department; returns true only if exactly one row changed, so a
        /// missing id yields false.
        /// </summary>
        public bool UpDatePlace(int id, int place,int workID)
        {
            string sql =
                "update jb_department_lst  set order_id = " + place + " where  depa_id  = " + id;
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// True when at least one row carries exactly this name (comparison is done by Oracle's
        /// equality, so case and spaces matter).
        /// </summary>
        public bool IsHasDepa_Name(string depa_name)
        {
            DataTable dt =GetDateByName(depa_name);
            if (dt.Rows.Count>0)
            { 
                return true;
            }
            return false;   
        }
        /// <summary>
        /// Variant for edits: a department may keep its own name, so a match whose DEPA_ID equals
        /// depa_id counts as free. Only the first matching row is checked, e.g. name found with id
        /// "7" and depa_id "7" gives false, with id "9" gives true.
        /// </summary>
        public bool IsHasDepa_Name(string depa_name,string depa_id)
        {
            DataTable dt = GetDateByName(depa_name);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["DEPA_ID"].ToString() == depa_id)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        public DataTable GetDateByName(string depa_name)
        {
            // The name is bound as a parameter rather than concatenated, and only six columns are
            // returned.
            string sql = "select  DEPA_ID , DEPA_NAME , PARENT_ID , ORDER_ID , USE_FLAG , PYM from jb_department_lst where DEPA_NAME = :depa_name";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("depa_name", depa_name, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (p.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, p);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            // Returns the first table of the dataset, which holds zero rows when no department has
            // that name.
            return ds.Tables[0];
        }

        /// <summary>
        /// Moves a department under another parent; like UpDatePlace, true only when exactly one
        /// row is updated.
        /// </summary>
        public bool UpdateParentId(int id, int parentId)
        {
            string sql =
                "update jb_department_lst set PARENT_ID = " + parentId + " where depa_id  = " + id;
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public DataTable GetAllNameAndID()
        {
            // DEPA_NAME is aliased to a Chinese column header for direct display; GetAllNamesAndID
            // returns the same rows with the raw column name.
            string sql = @"select  DEPA_ID , DEPA_NAME as 部门名称 from jb_department_lst where USE_FLAG= 1 " +
                        " order by order_id ";
            QueryBF bf = new QueryBF();
            return bf.GetTable(sql);
        }
        public DataTable GetAllNamesAndID()
        {
            string sql = @"select  DEPA_ID , DEPA_NAME  from jb_department_lst where USE_FLAG= 1 " +
                        " order by order_id ";
            QueryBF bf = new QueryBF();
            return bf.GetTable(sql);
        }

        /// <summary>
        /// Lists usable departments except the given one, useful when choosing a parent so a
        /// department cannot select itself.
        /// </summary>
        public DataTable GetAllNameAndIDNotDepaID(int depaID)
        {
            string sql = @"select  DEPA_ID , DEPA_NAME from jb_department_lst where USE_FLAG = 1 and depa_id <> " + depaID + "order by order_id ";
            QueryBF bf = new QueryBF();
            return bf.GetTable(sql);
        }

        public DataTable GetAllNameAndIDInDepaID(int depaID)
        {
            // Same columns as the previous query, but restricted to the single given id; yields no
            // row if that department is not usable.
            string sql = @"select  DEPA_ID , DEPA_NAME from jb_department_lst where USE_FLAG = 1 and depa_id = " + depaID + "order by order_id ";
            QueryBF bf = new QueryBF();
            return bf.GetTable(sql);
        }

        public string GetDepartmentById(int depaID)
        {
            string strDepaName = string.Empty;
            // This filters on status rather than USE_FLAG, unlike the name lists above.
            string sql = @"select  DEPA_NAME from jb_department_lst where status = 1 and depa_id = " + depaID + "order by order_id ";
            QueryBF bf = new QueryBF();
            DataTable dt = bf.GetTable(sql);
            // Returns the trimmed name of the first row, or an empty string when the id is unknown
            // or its status is not 1.
            if (dt.Rows.Count != 0)
            {
                strDepaName = dt.Rows[0][0].ToString().Trim();
            }
            return strDepaName;
        }
	}
}
