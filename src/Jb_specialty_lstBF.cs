/*
 * Maintains jb_specialty_lst rows with the same pattern as the other writers here. Insert, UpDate
 * and Delete call ins_, upd_ or del_jb_specialty_lst with a string output flag, and any flag other
 * than "0" is passed to ErrorBF to fill errString after the connection is closed. GetAll and
 * GetDateByID read the five columns with plain SELECTs. No try block surrounds Open and the
 * procedure call, so an exception there reaches the caller without Close running.
 */
using System;


namespace CheckUpBF
{
    /// <summary>
    /// jb_specialty_lstBF业务处理类
    /// </summary>
    public class Jb_specialty_lstBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_specialty_lstBF()
        {
            // Each instance has one data-access object, shared by all five methods.
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 插入记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void Insert(CheckUpBE.Jb_specialty_lstBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_specialty_name", bean.Specialty_name, System.Data.DbType.String);
            // Parent_id is sent as an Int32, like the other id fields.
            para.Add("p_parent_id", bean.Parent_id, System.Data.DbType.Int32);

            // Insert sends no specialty_id or order_id; only UpDate passes p_order_id.
            para.Add("p_use_flag", bean.Use_flag, System.Data.DbType.Int32);

            // The output flag is seeded with "0", and the procedure's value replaces it.
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // A string output parameter needs a size, so the flag text is capped at 100
            // characters.
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_specialty_lst", para);
            // The flag is read before Close, right after the procedure returns.
            Result = para["p_flag"].Value.ToString();

            //关闭数据库连接
            oda.Close();
            // This is an exact text comparison: "0" is success, and any other value, such as "1",
            // is an error code.
            if (Result != "0")
            {
                //错误过滤
                ErrorBF errBF = new ErrorBF();
                // ErrorBF fills errString only on this path; on success errString keeps whatever
                // the caller passed in.
                errBF.GetErrStrByCode(Result.ToString(), ref errString, workID);

            }
        }

        /// <summary>
        /// 修改记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void UpDate(CheckUpBE.Jb_specialty_lstBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_specialty_id", bean.Specialty_id, System.Data.DbType.Int32);
            // UpDate sends every column of the row, keyed by p_specialty_id.
            para.Add("p_specialty_name", bean.Specialty_name, System.Data.DbType.String);
            para.Add("p_parent_id", bean.Parent_id, System.Data.DbType.Int32);
            // Order_id can only be changed here, because Insert has no matching parameter.
            para.Add("p_order_id", bean.Order_id, System.Data.DbType.Int32);
            para.Add("p_use_flag", bean.Use_flag, System.Data.DbType.Int32);

            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_specialty_lst", para);
            // The flag is handled the same way as in Insert.
            Result = para["p_flag"].Value.ToString();

            //关闭数据库连接
            oda.Close();
            if (Result != "0")
            {
                //错误过滤
                ErrorBF errBF = new ErrorBF();
                // The error text is looked up after the connection has been closed.
                errBF.GetErrStrByCode(Result.ToString(), ref errString, workID);

            }
        }


        /// <summary>
        /// 删除记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void Delete(CheckUpBE.Jb_specialty_lstBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_specialty_id", bean.Specialty_id, System.Data.DbType.Int32);
            // Delete reads only Specialty_id from bean.
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_specialty_lst", para);
            // A non-"0" flag from the delete procedure goes through ErrorBF, just as in Insert.
            Result = para["p_flag"].Value.ToString();

            //关闭数据库连接
            oda.Close();
            if (Result != "0")
            {
                //错误过滤
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(Result.ToString(), ref errString, workID);

            }
        }


        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // Returns all rows with no ORDER BY, so order_id comes back as a column but is not
            // used for sorting here.
            string strSql = "select  specialty_id , specialty_name , parent_id , order_id , use_flag from jb_specialty_lst";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="specialty_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int specialty_id)
        {
            // The int id is placed in the SQL text, so 4 yields "where specialty_id = 4".
            string strSql = "select  specialty_id , specialty_name , parent_id , order_id , use_flag from jb_specialty_lst where specialty_id = " + specialty_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
