/*
 * Maintains jb_sys_para_lst and reads single settings from it. Insert, UpDate and Delete use a
 * string p_flag output that ErrorBF maps to errString, while the two MaiLog methods use an Int32
 * flag and return true only for 0, with no error text. GetParaValuesByParaCode looks up one
 * para_values by para_code through QueryBF.GetScalar. The GetFace getters are thin wrappers that
 * each pass a fixed code to it. None of the writers wraps Open and the procedure call in a try
 * block, so an exception there reaches the caller before Close runs.
 */
using System;


namespace CheckUpBF
{
    /// <summary>
    /// jb_sys_para_lstBF业务处理类
    /// </summary>
    public class Jb_sys_para_lstBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_sys_para_lstBF()
        {
            // Each instance has one data-access object, reused by every writer and table reader
            // here; GetParaValuesByParaCode goes through a new QueryBF instead.
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 插入记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void Insert(CheckUpBE.Jb_sys_para_lstBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_parameter_type_id", bean.Parameter_type_id, System.Data.DbType.Int32);
            para.Add("p_para_name", bean.Para_name, System.Data.DbType.String);
            para.Add("p_para_code", bean.Para_code, System.Data.DbType.String);
            // Parent_id and Order_id are sent as Int32 values, and Insert sends no para_id.
            para.Add("p_parent_id", bean.Parent_id, System.Data.DbType.Int32);
            para.Add("p_order_id", bean.Order_id, System.Data.DbType.Int32);
            para.Add("p_para_values", bean.Para_values, System.Data.DbType.String);
            para.Add("p_state", bean.State, System.Data.DbType.Int32);
            para.Add("p_remark", bean.Remark, System.Data.DbType.String);

            // The string output flag is seeded with "0", and the procedure overwrites it.
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // A string output parameter needs a size, so the flag text is capped at 100
            // characters.
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_sys_para_lst", para);
            // The flag is read before Close, right after the procedure returns.
            Result = para["p_flag"].Value.ToString();

            //关闭数据库连接
            oda.Close();
            // This is an exact text comparison: only "0" counts as success.
            if (Result != "0")
            {
                //错误过滤
                ErrorBF errBF = new ErrorBF();
                // errString is set only when the flag is not "0".
                errBF.GetErrStrByCode(Result.ToString(), ref errString, workID);

            }
        }

        /// <summary>
        /// 修改记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void UpDate(CheckUpBE.Jb_sys_para_lstBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_para_id", bean.Para_id, System.Data.DbType.Int32);
            // UpDate keys the row by p_para_id and sends every other column as well, the same set
            // that Insert sends.
            para.Add("p_parameter_type_id", bean.Parameter_type_id, System.Data.DbType.Int32);
            para.Add("p_para_name", bean.Para_name, System.Data.DbType.String);
            para.Add("p_para_code", bean.Para_code, System.Data.DbType.String);
            para.Add("p_parent_id", bean.Parent_id, System.Data.DbType.Int32);
            para.Add("p_order_id", bean.Order_id, System.Data.DbType.Int32);
            para.Add("p_para_values", bean.Para_values, System.Data.DbType.String);
            para.Add("p_state", bean.State, System.Data.DbType.Int32);
            para.Add("p_remark", bean.Remark, System.Data.DbType.String);

            // The string flag is handled the same way as in Insert.
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_sys_para_lst", para);
            // The flag is read before the connection is closed.
            Result = para["p_flag"].Value.ToString();

            //关闭数据库连接
            oda.Close();
            if (Result != "0")
            {
                //错误过滤
                ErrorBF errBF = new ErrorBF();
                // The error text is looked up after Close.
                errBF.GetErrStrByCode(Result.ToString(), ref errString, workID);

            }
        }


        /// <summary>
        /// 删除记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void Delete(CheckUpBE.Jb_sys_para_lstBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_para_id", bean.Para_id, System.Data.DbType.Int32);
            // Delete reads only Para_id from bean, and its flag is seeded with "0".
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            para["p_flag"].Size = 100;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_jb_sys_para_lst", para);
            // A non-"0" delete flag goes through ErrorBF, as in Insert.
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
            // Rows are sorted by order_id ascending, whereas GetDateByID only filters by id.
            string strSql = "select  para_id , parameter_type_id , para_name , para_code , parent_id , order_id , para_values , state , remark from jb_sys_para_lst order by order_id asc";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="para_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int para_id)
        {
            // The int para_id is concatenated into the SQL, so 15 yields "where para_id = 15".
            string strSql = "select  para_id , parameter_type_id , para_name , para_code , parent_id , order_id , para_values , state , remark from jb_sys_para_lst where para_id = " + para_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取系统参数值文本
        /// </summary>
        /// <param name="paraCode"></param>
        /// <returns></returns>
        public string GetParaValuesByParaCode(string paraCode)
        {
            // The code is embedded as a quoted literal: null becomes an empty string and each
            // single quote is doubled, so a code O'X is sent as 'O''X' and stays inside the
            // literal.
            string strSql = "select    para_values  from jb_sys_para_lst where para_code = '" + (paraCode ?? "").Replace("'", "''") + "'";

            // A new QueryBF runs the text and returns its single value as a string; what comes
            // back when no row matches is up to GetScalar.
            return new QueryBF().GetScalar(strSql);
        }

        /// <summary>
        /// 修改系统参数后 记录改动数据 实现参数配置日志功能
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="developerID"></param>
        /// <returns></returns>
        public bool UpdSysParaLstMaiLog(CheckUpBE.Jb_sys_para_lstBE bean,  int developerID)
        {

            // Unlike the string flags used elsewhere in this class, these two procedures report
            // through an Int32 flag.
            int   Result = 0;
 
            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();

            // The full row, keyed by para_id, is sent together with the developer id added below.
            para.Add("p_para_id", bean.Para_id, System.Data.DbType.Int32);
            para.Add("p_parameter_type_id", bean.Parameter_type_id, System.Data.DbType.Int32);
            para.Add("p_para_name", bean.Para_name, System.Data.DbType.String);
            para.Add("p_para_code", bean.Para_code, System.Data.DbType.String);
            para.Add("p_parent_id", bean.Parent_id, System.Data.DbType.Int32);
            para.Add("p_order_id", bean.Order_id, System.Data.DbType.Int32);
            para.Add("p_para_values", bean.Para_values, System.Data.DbType.String);
            para.Add("p_state", bean.State, System.Data.DbType.Int32);
            para.Add("p_remark", bean.Remark, System.Data.DbType.String);

            // developerID goes to the procedure as p_developer_id; this method takes no workID and
            // no errString.
            para.Add("p_developer_id", developerID, System.Data.DbType.Int32);
            // This is an Int32 output flag; no Size is set, because a fixed-size numeric type
            // needs none.
            para.Add("p_flag", Result, System.Data.DbType.Int32);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_jb_sys_para_lst_mai_log", para);
            // Convert.ToInt32 turns the returned value into an int for the comparison below.
            Result = Convert.ToInt32(para["p_flag"].Value);

            //关闭数据库连接
            oda.Close();
            // 0 means success; any other code, such as 1, makes the method return false without
            // giving the caller any message.
            if (Result != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 新增系统参数后 记录改动数据 实现参数配置日志功能
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="developerID"></param>
        /// <returns></returns>
        public bool AddSysParaLstMaiLog(CheckUpBE.Jb_sys_para_lstBE bean, int developerID)
        {

            int Result = 0;

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            // This add variant sends no para_id and no order_id, unlike UpdSysParaLstMaiLog.
            para.Add("p_parameter_type_id", bean.Parameter_type_id, System.Data.DbType.Int32);
            para.Add("p_para_name", bean.Para_name, System.Data.DbType.String);
            para.Add("p_para_code", bean.Para_code, System.Data.DbType.String);
            para.Add("p_parent_id", bean.Parent_id, System.Data.DbType.Int32);
            para.Add("p_para_values", bean.Para_values, System.Data.DbType.String);
            para.Add("p_state", bean.State, System.Data.DbType.Int32);
            para.Add("p_remark", bean.Remark, System.Data.DbType.String);

            // developerID is passed as p_developer_id.
            para.Add("p_developer_id", developerID, System.Data.DbType.Int32);
            // The Int32 output flag is seeded with 0 and overwritten by the procedure.
            para.Add("p_flag", Result, System.Data.DbType.Int32);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            //打开数据库连接
            oda.Open();
            //访问数据库
            int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_sys_para_lst_mai_log", para);
            // The value is converted to an int and compared with 0 below.
            Result = Convert.ToInt32(para["p_flag"].Value);

            //关闭数据库连接
            oda.Close();
            // Only 0 returns true, and the caller gets no error text for any other code.
            if (Result != 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 人脸识别系统接口参数
        /// 人脸识别系统地址
        /// </summary>
        /// <returns></returns>
        public string GetFaceServerUrl()
        {
            // Each getter in this group passes its own fixed para_code string to
            // GetParaValuesByParaCode and returns the stored para_values text unchanged, running a
            // new query on every call.
            return GetParaValuesByParaCode("70001");
        }

        /// <summary>
        /// 人脸识别系统接口参数
        /// 人脸识别系统登陆名
        /// </summary>
        /// <returns></returns>
        public string GetFaceLoginName()
        {
            // This getter does a lookup by fixed code, and nothing is cached between calls.
            return GetParaValuesByParaCode("70002");
        }

        /// <summary>
        /// 人脸识别系统接口参数
        /// 人脸识别系统登陆密码
        /// </summary>
        /// <returns></returns>
        public string GetFaceLoginPwd()
        {
            // The value is returned exactly as stored in para_values.
            return GetParaValuesByParaCode("70003");
        }

        /// <summary>
        /// 人脸识别系统接口参数
        /// 人脸入库索引库
        /// </summary>
        /// <returns></returns>
        public string GetFaceAllDbId()
        {
            // This getter does a fixed-code lookup through the same single-value query.
            return GetParaValuesByParaCode("70004");
        }

        /// <summary>
        /// 人脸识别系统接口参数
        /// 人脸签到查询索引库
        /// </summary>
        /// <returns></returns>
        public string GetFaceCheckInDbId()
        {
            // This getter does a fixed-code lookup, returned as text.
            return GetParaValuesByParaCode("70005");
        }

        /// <summary>
        /// 人脸识别系统接口参数
        /// 人脸匹配值
        /// </summary>
        /// <returns></returns>
        public string GetFaceQueryScore()
        {
            // The value is returned as text, and any conversion to a number is left to the caller.
            return GetParaValuesByParaCode("70006");
        }

        /// <summary>
        /// 人脸识别系统接口参数
        /// 返回签到候选人数
        /// </summary>
        /// <returns></returns>
        public string GetFaceQueryLimit()
        {
            // The value is returned as text; the caller must parse it if it needs a count.
            return GetParaValuesByParaCode("70007");
        }
    }
}
