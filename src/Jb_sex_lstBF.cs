using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Data access for the sex category list; writes go through stored procedures that report
    /// failure in an output flag, reads go through the v_jb_sex_lst view.
    /// </summary>
    public class Jb_sex_lstBF
    {
        /// <summary>
        /// One connection object per instance, opened and closed around each call, so an instance
        /// should not be shared across threads.
        /// </summary>
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Jb_sex_lstBF()
        {
            this.oda = new OracleDataAccess();
            this.errBF = new ErrorBF();
            this.query = new QueryBF();
        }

        //添加_性别大类对象
        /// <summary>
        /// 添加_性别大类对象
        /// </summary>
        /// <param name="bean">Jb_sex_lstBE:性别大类BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">创建人</param>
        public void Insert(CheckUpBE.Jb_sex_lstBE bean, ref string errString, int workID)
        {
            // "0" is the success value; any other value returned by the procedure is treated as an
            // error code.
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();

            parameters.Add("p_sex", bean.Sex, DbType.String);
            parameters.Add("p_sex_name", bean.Sex_name, DbType.String);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_is_show", bean.Is_show, DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            // The initial value is only a placeholder; the direction is switched to output just
            // below.
            parameters.Add("p_flag", flag, DbType.String);

            // Output string parameters need an explicit size or the provider cannot bind them; 100
            // characters caps the returned code.
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            oda.Open();
            // The row count is not checked here; success is decided only by the returned flag.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_sex_lst", parameters);
            // The flag is read before Close, while the parameter still holds the procedure's
            // output.
            flag = parameters["p_flag"].Value.ToString();
            // If the procedure throws, Close is skipped and the connection stays open until this
            // object is collected.
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                // errString is only filled on failure, so callers must clear it beforehand to tell
                // a fresh error from a stale one.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //修改_性别大类对象
        /// <summary>
        /// 修改_性别大类对象
        /// </summary>
        /// <param name="bean">Jb_sex_lstBE:性别大类BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">修改人</param>
        public void UpDate(CheckUpBE.Jb_sex_lstBE bean, ref string errString, int workID)
        {
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();

            // Update addresses the row by sex_id and also passes place, so a stale bean can
            // overwrite a position set through UpDatePlace.
            parameters.Add("p_sex_id", bean.Sex_id, DbType.Int32);
            parameters.Add("p_sex", bean.Sex, DbType.String);
            parameters.Add("p_sex_name", bean.Sex_name, DbType.String);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_place", bean.Place, DbType.Int32);
            parameters.Add("p_is_show", bean.Is_show, DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_sex_lst", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //删除_性别大类对象
        /// <summary>
        /// 删除_性别大类对象
        /// </summary>
        /// <param name="bean">Jb_sex_lstBE:性别大类BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">删除人</param>
        public void Delete(CheckUpBE.Jb_sex_lstBE bean, ref string errString, int workID)
        {
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();

            // Delete only needs the key; other bean fields are ignored.
            parameters.Add("p_sex_id", bean.Sex_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;


            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_sex_lst", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //得到所有Jb_sex_lst的值
        /// <summary>
        /// 得到所有Jb_sex_lst的值
        /// </summary>
        /// <returns>DataTable:表</returns>
        public DataTable GetAll()
        {
            // Reads from the view rather than the table so the state and creator/modifier names
            // come back already joined.
            String sql = "select "
                            + " sex_id " // number Undefined 0 not null ,
                            + " , sex " // varchar2 Undefined -1 not null ,
                            + " , sex_name " // varchar2 Undefined -1 not null ,
                            + " , memo " // varchar2 Undefined -1 ,
                            + " , place " // number Undefined -1 ,
                            + " , pym " // varchar2 Undefined -1 ,
                            + " , can_del " // number Undefined -1 not null ,
                            + " , is_show " // number Undefined -1 ,
                            + " , is_defalt_show " // number Undefined -1 ,
                            + " ,create_time" // date Undefined -1 ,
                            + ", modify_time " // date Undefined -1 ,
                            + " , create_by " // number Undefined -1 not null ,
                            + " , modify_by " // number Undefined -1 not null ,
                            + " , use_state_id "//use_state_id  number Undefined -1 not null ,
                            + " ,use_state_name"
                            + " ,create_by_name"
                            + " ,modify_by_name"
                            + " from v_jb_sex_lst ";
            return query.GetTable(sql);
        }

        //根据主键Sex_id得到某一个Jb_sex_lst的值
        /// <summary>
        /// 根据主键Sex_id得到某一个Jb_sex_lst的值
        /// </summary>
        /// <param name="sex_id">int:主键sex_id</param>
        /// <returns>DataTable:表</returns>
        public DataTable GetDateByID(int sex_id)
        {
            // sex_id is an int, so concatenating it cannot alter the statement; an unknown id
            // gives an empty table, not null.
            String sql = "select "
                            + " sex_id " // number Undefined 0 not null ,
                            + " , sex " // varchar2 Undefined -1 not null ,
                            + " , sex_name " // varchar2 Undefined -1 not null ,
                            + " , memo " // varchar2 Undefined -1 ,
                            + " , place " // number Undefined -1 ,
                            + " , pym " // varchar2 Undefined -1 ,
                            + " , can_del " // number Undefined -1 not null ,
                            + " , is_show " // number Undefined -1 ,
                            + " , is_defalt_show " // number Undefined -1 ,
                            + " ,create_time" // date Undefined -1 ,
                            + ", modify_time " // date Undefined -1 ,
                            + " , create_by " // number Undefined -1 not null ,
                            + " , modify_by " // number Undefined -1 not null ,
                            + " , use_state_id "//use_state_id  number Undefined -1 not null ,
                            + " ,use_state_name"
                            + " ,create_by_name"
                            + " ,modify_by_name"
                            + " from v_jb_sex_lst where sex_id = " + sex_id;
            return query.GetTable(sql);
        }

        /// <summary>
        /// Sets only the display order and modifier, bypassing the stored procedure and its error
        /// flag; returns true only when exactly one row changed, so a missing id gives false.
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            String sql = "update jb_sex_lst set place = " + place + ", modify_by = " + workID + " where sex_id  = " + id;
            oda.Open(); int result = oda.ExecuteNonQuery(sql); oda.Close();
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //根据sex_name得到某一个Jb_sex_lst的值
        /// <summary>
        /// 根据sex_name得到某一个Jb_sex_lst的值
        /// </summary>
        /// <param name="sex_name">string:sex_name</param>
        /// <returns>DataTable:表</returns>
        public DataTable GetDateByName(string sex_name)
        {
            // Doubling single quotes keeps a name such as O'Neil inside the literal; a null name
            // yields "sex_name = ''", which Oracle treats as NULL and matches no row.
            string safeName = sex_name == null ? null : sex_name.Replace("'", "''");
            String sql = "select "
                            + " sex_id " // number Undefined 0 not null ,
                            + " , sex " // varchar2 Undefined -1 not null ,
                            + " , sex_name " // varchar2 Undefined -1 not null ,
                            + " , memo " // varchar2 Undefined -1 ,
                            + " , place " // number Undefined -1 ,
                            + " , pym " // varchar2 Undefined -1 ,
                            + " , can_del " // number Undefined -1 not null ,
                            + " , is_show " // number Undefined -1 ,
                            + " , is_defalt_show " // number Undefined -1 ,
                            + " ,create_time" // date Undefined -1 ,
                            + ", modify_time " // date Undefined -1 ,
                            + " , create_by " // number Undefined -1 not null ,
                            + " , modify_by " // number Undefined -1 not null ,
                            + " , use_state_id "//use_state_id  number Undefined -1 not null ,
                            + " ,use_state_name"
                            + " ,create_by_name"
                            + " ,modify_by_name"
                            + " from v_jb_sex_lst where sex_name = '" + safeName + "'";
            return query.GetTable(sql);
        }
    }
}
