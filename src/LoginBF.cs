/*
 * Startup and session steps for the client: checking that the connection settings load, that the
 * database opens, logging in, rechecking a password and recording a logout. The startup checks
 * write a success or failure line through XMLLogBF in their finally blocks, so a line is logged
 * whether they return or throw, and failures reach the caller as MyException. Login and password
 * checks first read the workstation number from WorksBF and pass it on to the worker checks.
 */
using System;
using CheckUpBE;
using System.Windows.Forms;
using System.Data;
using Websharp.Data;
using System.Data.OracleClient;

using Common;

namespace CheckUpBF
{
    public class LoginBF
    {
        public void ReadConnstion()
        {
            string logs = "";
            try
            {
              // Constructing OracleDataAccess serves as the test that the connection configuration
              // can be read; the instance itself is discarded.
              new OracleDataAccess();
                logs = "配置文件读取成功！";
            }
            catch (Exception ex)
            {
                logs = "读取数据库连接配置文件失败！";
                throw new MyException("读取数据库连接配置文件失败！\r\n详细信息：\r\n" + ex.Message);
            }
            finally
            {
                new XMLLogBF().Insert(logs);
            }
        }

        public void Conntion()
        {
            string logs = "";
            // The connection string comes from OracleDataAccess, but an OracleConnection is opened
            // directly to prove the database is reachable.
            string connString = new OracleDataAccess().GetconnectString();
            OracleConnection conn = new OracleConnection(connString);

            try
            {
                conn.Open();
                logs = "数据库连接成功！";
            }
            catch (Exception)
            {
                logs = "数据库连接失败！";
                throw new MyException("连接数据库失败！");
            }
            finally
            {
                // Close runs on success and failure alike, and closing an OracleConnection that
                // never opened is allowed.
                conn.Close();
                new XMLLogBF().Insert(logs);
            }
        }

        public void GetUpFile()
        {
            string logs = "";
            try
            {

                logs = "读取升级文件成功！";
            }
            catch (Exception)
            {
                logs = "读取升级文件失败！";
                throw new MyException("读取升级文件失败！");
            }
            finally
            {
                new XMLLogBF().Insert(logs);
            }
        }

        public void UpFile()
        {
            string logs = "";
            try
            {

                logs = "升级成功！";
            }
            catch (Exception)
            {
                logs = "升级失败！";
                throw new MyException("002", "升级失败！");
            }
            finally
            {
                new XMLLogBF().Insert(logs);
            }
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="worker_name">操作人员</param>
        /// <param name="pwd">密码</param>
        /// <returns></returns>
        public Jb_worker_lstBE Logion(string worker_name, string pwd)
        {
            WorksBF workBF = new WorksBF();
            DataTable dtwordker = new DataTable();
            int wsid;
            try
            {
                wsid = workBF.GetWorksNum();
            }
            catch
            {
                throw new MyException("读取工作站信息失败！");
            }

            // Check_login yields the worker id; the first row of that worker's record is converted
            // to Jb_worker_lstBE, so an empty result would throw on Rows[0].
            int workerid = workBF.Check_login(worker_name, pwd, wsid);
            dtwordker = new Jb_worker_lstBF().GetDateByID(workerid);
            return DataSet2Entity.ConvertToEntity<Jb_worker_lstBE>(dtwordker, dtwordker.Rows[0]);
        }

        /// <summary>
        /// 验证密码
        /// </summary>
        /// <param name="worker_name"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool ValidatePwd(string worker_name, string pwd, string names)
        {
            WorksBF workBF = new WorksBF();
            DataTable dtwordker = new DataTable();
            int wsid;
            try
            {
                wsid = workBF.GetWorksNum();
            }
            catch
            {
                throw new MyException("读取工作站信息失败！");
            }
            try
            {
                int workerid = workBF.Check_export(worker_name, pwd, wsid,names);
            }
            catch
            {
                // Any exception from Check_export, whatever its cause, is reported as a failed
                // password check.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 退出系统
        /// </summary>
        /// <param name="workid"></param>
        public void UnLogin(int workid)
        {
            Jb_logBE log = new Jb_logBE();
            // The logout entry uses fixed values, operate type 1 and workstation 3, with the IP
            // from Tools.getIPAddress and an empty worker name.
            log.Log_type_id = Convert.ToInt32(LogTypeS.UnLoginIng);
            log.Operate_type_id = 1;
            log.Wks_id = 3;
            log.Worker_id = workid;
            log.Worker_ip = Tools.getIPAddress();
            log.Worker_name = "";
            log.Content_before_operate = "退出系统：操作员编号为" + workid + " 的账号退出系统";
            log.Content_after_operate = "";
            string errstring = "";
            new LogBF().Insert(log, ref errstring);
        }
    }
}
