/*
 * Looks up message text, worker, developer and parameter rows, and checks logins and exports
 * through stored procedures. Database work goes through one OracleDataAccess built in the
 * constructor. Most queries bind a named parameter, open the connection, fill a DataSet from a
 * text command, close it and return the first table. The stored-procedure checks report failure as
 * non-blank output text, which becomes a MyException, and return the worker id from a second
 * output. GetWorksNum reads its number from an XML file beside the executable rather than from the
 * database.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;
using System.Xml;
using System.Windows.Forms;
using Common;
using System.Collections;

namespace CheckUpBF
{
    public class WorksBF
    {
        /// <summary>
        /// Shared by every database method of the instance.
        /// </summary>
        private OracleDataAccess oda;

        public WorksBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 通过编码取得信息
        /// </summary>
        /// <param name="error_code">提示内容编码</param>
        /// <returns>返回错误提示数据datatable</returns>
        public DataTable GetErrorByErrorCode(string error_code)
        {
            // The :error_code placeholder is filled from the qpc entry of the same name; every
            // matching row comes back, which may be none.
            string selectCmd = "select  error_content , order_id , parent_id , error_code , error_detail_type_id , error_type_id , error_id , error_detail_type_name , error_type_name from v_errorlis where error_code = :error_code";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("error_code", error_code, DbType.String);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {

                ds = oda.ExecuteDataset(CommandType.Text, selectCmd, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, selectCmd);
            }

            oda.Close();
            // The first table is returned even when it is empty, so callers must check Rows.Count
            // themselves.
            return ds.Tables[0];

        }

        /// <summary>
        /// 通过错误提示码得到错误提示信息 如果没有找到，则返回 未知提示信息 + 错误提示码
        /// </summary>
        /// <param name="error_code"></param>
        /// <returns></returns>
        public string GetErrorStringByErrorCode(string error_code)
        {
            string selectCmd = "select  error_content , order_id , parent_id , error_code , error_detail_type_id , error_type_id , error_id , error_detail_type_name , error_type_name from v_errorlis where error_code = :error_code";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("error_code", error_code, DbType.String);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {

                ds = oda.ExecuteDataset(CommandType.Text, selectCmd, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, selectCmd);
            }

            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {

                // Column 0 is error_content, because it comes first in the select list; if several
                // rows match, the first one returned is used.
                return ds.Tables[0].Rows[0][0].ToString();
            }
            // No match gives the fixed prefix followed by the code itself, so the caller always
            // gets a non-empty string.
            return "未知提示信息：" + error_code;
        }

        /// <summary>
        /// 可处理数量
        /// </summary>
        /// <returns></returns>
        public int GetWorksNum()
        {
            string rnu = "";
            // Application.StartupPath is the executable's folder, so DbConfig.xml must sit next to
            // the program; if the file is missing, Load throws.
            string filename = Application.StartupPath + @"\DbConfig.xml";
            XmlDocument xd = new XmlDocument();
            xd.Load(filename);
            // The //workNum path matches the first workNum element at any depth; if there is none,
            // SelectSingleNode returns null and the next line throws NullReferenceException.
            XmlNode xn = xd.SelectSingleNode("//workNum");
            rnu = xn.InnerText;
            // Convert.ToInt32 accepts surrounding whitespace but throws FormatException on
            // non-numeric text such as "ten".
            return Convert.ToInt32(rnu);
        }

        /// <summary>
        /// 通过编号得到医务人员信息，返回真实姓名
        /// </summary>
        /// <param name="workId"></param>
        /// <returns></returns>
        public string GetRealNameByWorkId(int workId)
        {
            string realName = string.Empty;
            // workId is an int, so the concatenation adds only digits; string.Format has no
            // placeholders here and returns the text unchanged.
            string sql = string.Format(" select real_name from jb_worker_lst where worker_id= " + workId);
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];
            // No matching worker leaves realName as string.Empty; otherwise the trimmed real_name
            // of the first row is returned.
            if (dt.Rows.Count != 0)
            {
                realName = dt.Rows[0][0].ToString().Trim();
            }
            return realName;
        }

        /// <summary>
        /// (为权限做准备)
        /// 通过编码取得信息
        /// </summary>
        /// <param name="worker_id">操作员编号</param>
        /// <returns>返回操作员数据datatable</returns>
        public DataTable GetWorkerWS(int worker_id)
        {
            string selectCmd = "select  worker_id , depa_id , group_id , worker_name , real_name , password , use_flag , wks_char_type_id , char_values , type_name , create_time , wks_id from v_worker_worklst where worker_id = :worker_id";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {

                ds = oda.ExecuteDataset(CommandType.Text, selectCmd, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, selectCmd);
            }

            oda.Close();
            return ds.Tables[0];

        }

        /// <summary>
        /// (为权限做准备)
        /// 通过编码取得信息
        /// </summary>
        /// <param name="worker_name">操作员帐号</param>
        /// <returns>返回操作员数据datatable</returns>
        public DataTable GetWorkByWorker_Name(string worker_name)
        {
            // The match ignores case because the column is upper-cased in SQL and the argument is
            // upper-cased before binding: "admin" and "Admin" both bind as "ADMIN".
            string selectCmd = "select  worker_id , depa_id , depa_name , group_id , group_name , worker_name , real_name , password , use_flag from V_JB_WORKER_LST_LOGIN where upper(worker_name) = :worker_name";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // A null worker_name throws NullReferenceException here, before any query runs.
            qpc.Add("worker_name", worker_name.ToUpper(), DbType.String);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {

                ds = oda.ExecuteDataset(CommandType.Text, selectCmd, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, selectCmd);
            }

            oda.Close();
            return ds.Tables[0];

        }

        public DataTable GetDataByDeveloperName(string developer_name)
        {
            // Unlike the worker-name lookup, this comparison is exact, with no upper-casing on
            // either side.
            string selectCmd = "select  developer_id , developer_name , real_name , password , use_flag from jb_developer_lst where developer_name = :developer_name";

            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("developer_name", developer_name, DbType.String);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {

                ds = oda.ExecuteDataset(CommandType.Text, selectCmd, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, selectCmd);
            }

            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取从数据库表格里获取提示信息
        /// </summary>
        /// <returns></returns>
        public string GetMessageByErrorC_Code(string errorCode, string message)
        {
            // Reuses GetErrorByErrorCode, so it costs one query. Unlike GetErrorStringByErrorCode,
            // it trims the content and uses the caller's message as the fallback prefix.
            DataTable dt = GetErrorByErrorCode(errorCode);
            if (dt.Rows.Count > 0) //找到提示信息
            {
                return dt.Rows[0]["error_content"].ToString().Trim();
            }
            else //没找到提示信息
            {
                // For example, message "Not found" and code "E1" give "Not found：E1", joined by
                // the full-width colon.
                return message + "：" + errorCode;
            }
        }

        /// <summary>
        /// 得到表中整条列数据
        /// </summary>
        /// <param name="para_code"></param>
        /// <returns></returns>
        public DataTable GetPara_LisDataByPara_Code(string para_code)
        {
            // Returns all parameter rows whose para_code matches, including the type columns of
            // the view.
            string selectCmd = "select  parameter_type_name , parameter_type_id , father , place , memo , pym , key , para_id , para_name , para_code , parent_id , order_id , para_values ,  state , remark from v_sys_para_typeandpara_lis where para_code = :para_code";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("para_code", para_code, DbType.String);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {

                ds = oda.ExecuteDataset(CommandType.Text, selectCmd, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, selectCmd);
            }

            oda.Close();
            return ds.Tables[0];

        }



        /// <summary>
        /// 为工作组分配权限
        /// </summary>
        /// <param name="workGroupId">工作组编码</param>
        /// <param name="roleLisIdS">权限列表</param>
        public void SetWorkGroupAndroleLis(int workGroupId, ArrayList roleLisIdS)
        {
            int i = 0;
            while (i < roleLisIdS.Count)
            {
                i++;
            }
        }

        #region 检验登录用户

        /// <summary>
        /// 检验登录用户
        /// </summary>
        /// <param name="worker_name">用户登录名</param>
        /// <param name="pwd">用户登陆密码</param>
        /// <returns>返回操作员编号</returns>
        /// 
        public int Check_login(string worker_name, string pwd, int wks_id)
        {
            // The "0" only seeds the output parameter; whatever text the procedure writes back
            // replaces it.
            string p_error = "0";
            //存储过程参数
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_worker_name", worker_name, DbType.String);
            qpc.Add("p_pwd", pwd, DbType.String);
            qpc.Add("p_wks_id", wks_id, DbType.Int32);
            // The client's IP comes from Common.Tools.getIPAddress rather than from the caller.
            qpc.Add("p_work_ip", Common.Tools.getIPAddress(), DbType.String);

            string p_worker_id = "-1";

            //输出
            qpc.Add("p_worker_id", p_worker_id, DbType.Int32);
            // Declared Int32 but seeded with the string "-1"; as an output, its value after the
            // call is what gets read.
            qpc["p_worker_id"].Direction = ParameterDirection.Output;

            //输出
            qpc.Add("p_error", p_error, DbType.String);
            qpc["p_error"].Direction = ParameterDirection.Output;
            qpc["p_error"].Size = 200;

            //执行存储过程
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "check_login_manager", qpc);

            p_error = qpc["p_error"].Value.ToString();
            p_worker_id = qpc["p_worker_id"].Value.ToString();

            oda.Close();
            // Failure here means any non-blank p_error after Trim, which becomes the MyException
            // message. This is the reverse of the "0"-means-success flags used in the insert
            // classes.
            if (p_error.Trim() != "")
            {
                throw new MyException(p_error);
            }
            // The id arrives as the text of the output; an empty or non-numeric value makes
            // Convert.ToInt32 throw FormatException.
            return Convert.ToInt32(p_worker_id);
        }

        /// <summary>
        /// 检验登录用户
        /// </summary>
        /// <param name="worker_name">用户登录名</param>
        /// <param name="pwd">用户登陆密码</param>
        /// <returns>返回操作员编号</returns>
        public int Check_export(string worker_name, string pwd, int wks_id, string names)
        {
            string p_error = "0";
            //存储过程参数
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_worker_name", worker_name, DbType.String);
            qpc.Add("p_pwd", pwd, DbType.String);
            qpc.Add("p_wks_id", wks_id, DbType.Int32);
            qpc.Add("p_work_ip", Common.Tools.getIPAddress(), DbType.String);
            qpc.Add("p_names", names, DbType.String);
            string p_worker_id = "-1";

            //输出
            qpc.Add("p_worker_id", p_worker_id, DbType.Int32);
            qpc["p_worker_id"].Direction = ParameterDirection.Output;

            //输出
            qpc.Add("p_error", p_error, DbType.String);
            qpc["p_error"].Direction = ParameterDirection.Output;
            qpc["p_error"].Size = 200;

            //执行存储过程
            oda.Open();
            // Same flow as Check_login, with an extra p_names input and the procedure
            // check_export_manager.
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "check_export_manager", qpc);

            p_error = qpc["p_error"].Value.ToString();
            p_worker_id = qpc["p_worker_id"].Value.ToString();

            oda.Close();
            if (p_error.Trim() != "")
            {
                throw new MyException(p_error);
            }
            return Convert.ToInt32(p_worker_id);
        }

        /// <summary>
        /// 校验登录用户
        /// </summary>
        /// <param name="password">传入用户登陆密码</param>
        /// <returns>密码正确返回true</returns>
        public bool GetDateByWorkeridAndPwd(int worker_id, string password)
        {
            // count(*) always yields exactly one row, so Rows[0] exists whether or not the
            // password matches; the password is compared exactly as stored.
            string selectCmd = "select count(*) from jb_worker_lst where WORKER_ID = :worker_id and PASSWORD = :password";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("worker_id", worker_id, DbType.Int32);
            qpc.Add("password", password, DbType.String);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {

                ds = oda.ExecuteDataset(CommandType.Text, selectCmd, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, selectCmd);
            }

            oda.Close();
            // A count of 0 gives false; any other count, e.g. 1, gives true.
            if (ds.Tables[0].Rows[0][0].ToString().Trim() == "0")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        public DataTable GetManagerUser()
        {
            // Fixed filter on depa_id 6 and active workers (use_flag 1); no parameters are bound.
            string sql = @" select t.worker_id,t.worker_name,t.real_name from jb_worker_lst t where t.depa_id = 6 and t.use_flag=1";
            return oda.ExecuteDataset(sql).Tables[0];
        }

        public DataTable GetManagerUserList()
        {
            // The inner select computes pym with the database function getpym100 so the outer
            // query can order by that alias.
            string sql = @" select * from 
                            (
                                select t.worker_id, t.worker_name, t.real_name, getpym100(t.real_name) as pym from jb_worker_lst t where t.use_flag=1
                        ) order by pym   ";
            return oda.ExecuteDataset(sql).Tables[0];
        }


        public DataTable GetUserList()
        {
            // Callers reading these columns by name must use the aliases, which are Chinese
            // captions; Oracle lets ORDER BY refer to a select-list alias in the same query.
            string sql = @" select t.worker_id, t.worker_name as 登录账号, t.real_name as 姓名, getpym100(t.real_name) as 拼音码 from jb_worker_lst t where t.use_flag=1 order by 拼音码  ";
            return oda.ExecuteDataset(sql).Tables[0];
        }

    }
}
