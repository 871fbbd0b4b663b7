/*
 * Maintains jb_para_type rows. Insert, UpDate and Delete each build a parameter set, call the
 * matching ins_, upd_ or del_ stored procedure and read back a string flag; GetAll and GetDateByID
 * read the table with plain SELECTs. The three writers share one sequence: Open, execute, read
 * p_flag, Close, and only then, if the flag is not "0", ask ErrorBF to fill the caller's
 * errString. They have no try block, so an exception from Open or the procedure reaches the caller
 * before Close runs.
 */
using System;


namespace CheckUpBF
{
    /// <summary>
    /// jb_para_typeBF业务处理类
    /// </summary>
    public class Jb_para_typeBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_para_typeBF()
        {
            // This single data-access object is reused by every method of the instance.
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 插入记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void Insert(CheckUpBE.Jb_para_typeBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);
            // Insert sends no id, place or modifier, while UpDate supplies p_place and
            // p_modify_by.
            para.Add("p_parameter_type_name", bean.Parameter_type_name, System.Data.DbType.String);
            para.Add("p_memo", bean.Memo, System.Data.DbType.String);
            para.Add("p_key", bean.Key, System.Data.DbType.String);
            // Father is sent as an Int32, the same as the id fields.
            para.Add("p_father", bean.Father, System.Data.DbType.Int32);

            // The flag is an output parameter, so this "0" only seeds it until the procedure sets
            // the real value.
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // A string output parameter needs a size, so the returned flag text is limited to 100
            // characters.
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_para_type", para);
            // The flag is read right after execution, before the connection is closed.
            Result = para["p_flag"].Value.ToString();

            //关闭数据库连接
            oda.Close();
            // This is an exact text comparison: only "0" counts as success, and any other value,
            // such as "-1", is treated as an error code.
            if (Result != "0")
            {
                //错误过滤
                ErrorBF errBF = new ErrorBF();
                // ErrorBF receives the code, the caller's errString by reference and workID. When
                // the flag is "0", errString is left untouched.
                errBF.GetErrStrByCode(Result.ToString(), ref errString, workID);

            }
        }

        /// <summary>
        /// 修改记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void UpDate(CheckUpBE.Jb_para_typeBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_parameter_type_id", bean.Parameter_type_id, System.Data.DbType.Int32);
            // UpDate identifies the row by p_parameter_type_id and records the modifier instead of
            // the creator.
            para.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);
            para.Add("p_parameter_type_name", bean.Parameter_type_name, System.Data.DbType.String);
            para.Add("p_memo", bean.Memo, System.Data.DbType.String);
            // Place can only be set through UpDate, because Insert has no p_place.
            para.Add("p_place", bean.Place, System.Data.DbType.Int32);
            para.Add("p_key", bean.Key, System.Data.DbType.String);
            para.Add("p_father", bean.Father, System.Data.DbType.Int32);

            // This is the same output flag as in Insert, seeded with "0".
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_para_type", para);
            // The flag is read after execution and before Close, as in Insert.
            Result = para["p_flag"].Value.ToString();

            //关闭数据库连接
            oda.Close();
            if (Result != "0")
            {
                //错误过滤
                ErrorBF errBF = new ErrorBF();
                // The error text is looked up only after the connection has been closed.
                errBF.GetErrStrByCode(Result.ToString(), ref errString, workID);

            }
        }


        /// <summary>
        /// 删除记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void Delete(CheckUpBE.Jb_para_typeBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_parameter_type_id", bean.Parameter_type_id, System.Data.DbType.Int32);
            // Delete uses only the id from bean and ignores its other fields.
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_para_type", para);
            // A non-"0" flag from the delete procedure is turned into error text exactly as in
            // Insert.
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
            // Returns all eleven columns for every row, unsorted.
            string strSql = "select  parameter_type_id , create_by , modify_by , parameter_type_name , memo , place , pym , key , create_time , modify_time , father from jb_para_type";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="parameter_type_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int parameter_type_id)
        {
            // The int id is concatenated into the SQL, so 9 yields "where parameter_type_id = 9".
            string strSql = "select  parameter_type_id , create_by , modify_by , parameter_type_name , memo , place , pym , key , create_time , modify_time , father from jb_para_type where parameter_type_id = " + parameter_type_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
