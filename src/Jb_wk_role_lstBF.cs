/*
 * Adds, updates, deletes and reads rows of the role table jb_wk_role_lst. Insert and UpDate first
 * ask V_xm_result_discBF.IsHasInTable whether another role under the same parent has the same
 * name, and throw MyException if one does. Otherwise they run a stored procedure and read its
 * output flag. Every write passes a non-"0" flag, together with errString and the worker id, to
 * ErrorBF.GetErrStrByCode. The reads are plain SQL ordered by order_id.
 */
using System;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Data;
namespace CheckUpBF
{
    public class Jb_wk_role_lstBF
    {
        /// <summary>
        /// Shared by all methods and opened and closed around each single call.
        /// </summary>
        private OracleDataAccess oda;

        public Jb_wk_role_lstBF()
        {
            oda = new OracleDataAccess();
        }

        #region 插入角色信息表(jb_wk_role_lst)
        /// <summary>
        /// 插入角色信息表(jb_wk_role_lst)
        /// </summary>
        /// <param name="bean">角色信息表对象</param>
        /// <param name="errString">错误信息</param>
        public void Insert(Jb_wk_role_lstBE bean, ref string errString, int workID)
        {
            //角色名重复检查
            bool p_boolIsHas = false;
            // The where text is built by concatenation. Single quotes in the name are doubled, so
            // a'b becomes 'a''b' in the SQL, and a null name is checked as an empty name.
            // Parent_id is an int and goes in as plain digits. Names clash only under the same
            // parent, so the same name under another parent passes.
            p_boolIsHas = new V_xm_result_discBF().IsHasInTable("Jb_wk_role_lst", "where role_name='" + (bean.Role_name ?? "").Replace("'", "''") + "' and parent_id=" + bean.Parent_id);
            if (p_boolIsHas == false)
            {
                string p_flag = "0";

                QueryParameterCollection queryParameters = new QueryParameterCollection();
                // The original Role_name is sent here, not the quote-doubled text, because a bound
                // parameter needs no escaping.
                queryParameters.Add("p_role_name", bean.Role_name, DbType.String);
                queryParameters.Add("p_parent_id", bean.Parent_id, DbType.Int32);
                // Only the name, parent and use flag are sent. This method supplies no order id
                // and no creation time.
                queryParameters.Add("p_use_flag", bean.Use_flag, DbType.Int32);
                queryParameters.Add("p_flag", p_flag, DbType.String);
                queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
                queryParameters["p_flag"].Size = 100;
                oda.Open();
                int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_wk_role_lst", queryParameters);
                p_flag = queryParameters["p_flag"].Value.ToString();
                oda.Close();

                //获取数据库中错误码对应的错误信息并记录操作日志
                if (p_flag != "0")
                {
                    ErrorBF logErrorBF = new ErrorBF();
                    // A failing flag is reported only through errString. Unlike a duplicate name,
                    // it raises no exception.
                    logErrorBF.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
                }
            }
            else
            {
                // A duplicate name stops the method before any database write.
                throw new MyException("角色名已存在！");
            }
        }
        #endregion

        #region 更新角色信息表(jb_wk_role_lst)
        /// <summary>
        /// 更新角色信息表(jb_wk_role_lst)
        /// </summary>
        /// <param name="bean">角色信息表对象</param>
        /// <param name="errString">错误信息</param>
        public void UpDate(Jb_wk_role_lstBE bean, ref string errString, int workID)
        {
            //角色名重复检查
            bool p_boolIsHas = false;
            // The duplicate check excludes the role being updated, so saving a role
            // without changing its name or parent is not reported as a duplicate.
            p_boolIsHas = new V_xm_result_discBF().IsHasInTable("Jb_wk_role_lst", "where role_name='" + (bean.Role_name ?? "").Replace("'", "''") + "' and parent_id=" + bean.Parent_id + " and role_id<>" + bean.Role_id);
             
            // The check above keeps the same name-and-parent rule as Insert. For example, renaming
            // role 5 to a name already used by role 7 under the same parent throws here.
            if (p_boolIsHas == false)
            {
                string p_flag = "0";

                QueryParameterCollection queryParameters = new QueryParameterCollection();
                queryParameters.Add("p_role_id", bean.Role_id, DbType.Int32);
                queryParameters.Add("p_role_name", bean.Role_name, DbType.String);
                queryParameters.Add("p_parent_id", bean.Parent_id, DbType.Int32);
                // Unlike Insert, the update also sends the bean's order_id and create_time, so the
                // bean's current values for both are what the procedure receives.
                queryParameters.Add("p_order_id", bean.Order_id, DbType.Int32);
                queryParameters.Add("p_use_flag", bean.Use_flag, DbType.Int32);
                queryParameters.Add("p_create_time", bean.Create_time, DbType.DateTime);
                queryParameters.Add("p_flag", p_flag, DbType.String);
                queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
                queryParameters["p_flag"].Size = 100;
                oda.Open();
                int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_wk_role_lst", queryParameters);
                p_flag = queryParameters["p_flag"].Value.ToString();
                oda.Close();

                //获取数据库中错误码对应的错误信息并记录操作日志
                if (p_flag != "0")
                {
                    ErrorBF logErrorBF = new ErrorBF();
                    // As in Insert, a failing flag reaches the caller only through errString.
                    logErrorBF.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
                }
            }
            else
            {
                throw new MyException("角色名已存在！");
            }
        }
        #endregion

        #region 删除角色信息表(jb_wk_role_lst)
        /// <summary>
        /// 删除角色信息表(jb_wk_role_lst)
        /// </summary>
        /// <param name="bean">角色信息表对象</param>
        /// <param name="errString">错误信息</param>
        public void Delete(Jb_wk_role_lstBE bean, ref string errString, int workID)
        {
            // Delete does no duplicate or usage check. Only the role id is sent, and failures come
            // back through errString.
            string p_flag = "0";
            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("p_role_id", bean.Role_id, DbType.Int32);
            queryParameters.Add("p_flag", p_flag, DbType.String);
            queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_wk_role_lst", queryParameters);
            p_flag = queryParameters["p_flag"].Value.ToString();
            oda.Close();

            //获取数据库中错误码对应的错误信息并记录操作日志
            if (p_flag != "0")
            {
                ErrorBF logErrorBF = new ErrorBF();
                logErrorBF.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region 获取角色信息表(jb_wk_role_lst)
        /// <summary>
        /// 获取角色信息表(jb_wk_role_lst)
        /// </summary>
        /// <returns></returns>
        public DataTable  GetAll()
        {
            // Rows are sorted by order_id, so callers receive roles in the order that column
            // defines.
            string strSql = "select  role_id , role_name , parent_id , order_id , use_flag , create_time from jb_wk_role_lst order by order_id";
            QueryParameterCollection queryParameters = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (queryParameters.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParameters);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        #endregion

        #region 根据ID获取角色信息表(jb_wk_role_lst)
        public DataTable GetDateByID(int role_id)
        {
            // The id is bound through the :role_id placeholder instead of being pasted into the
            // SQL text.
            string strSql = "select  role_id , role_name , parent_id , order_id , use_flag , create_time from jb_wk_role_lst where role_id = :role_id order by order_id";
            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("role_id", role_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (queryParameters.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParameters);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            // Returns the first table of the result, holding the rows for that role id.
            return ds.Tables[0];
        }
        #endregion
    }//class_end
}
