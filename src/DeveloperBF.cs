/*
 * Checks a developer's name and password through a stored procedure and looks up a developer's ID
 * by name, both against Oracle. Each method opens the shared OracleDataAccess connection before
 * its database call and closes it once the result has been read.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using CheckUpInterFace;
using CheckUpBE;
using Websharp.Data;


namespace CheckUpBF
{
    public class DeveloperBF
    {
        private OracleDataAccess oda;

        public DeveloperBF()
        {
            oda = new OracleDataAccess();
        }

        //验证开发者密码---1
        public bool IsDeveloperOK(string deveName, string pwd, ref string errString)
        {
            // The procedure writes its result code into p_flag, which is marked as an output
            // parameter; "0" means the name and password were accepted.
            string flag = "0";
            QueryParameterCollection objQueryPara = new QueryParameterCollection();
            objQueryPara.Add("p_developer_name", deveName, DbType.String);
            objQueryPara.Add("p_password", pwd, DbType.String);
            objQueryPara.Add("p_flag", flag, DbType.Int32);
            objQueryPara["p_flag"].Direction = ParameterDirection.Output;
            this.oda.Open();
            int iResult = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_is_developer_ok", objQueryPara);
            // The output value is read after the call runs and before Close.
            flag = Convert.ToString(objQueryPara["p_flag"].Value);
            this.oda.Close();
            if (flag != "0")
            {
                ErrorBF objError = new ErrorBF();
                // Any nonzero code is handed to ErrorBF, which fills errString with its message.
                objError.GetErrStrByCode(flag.ToString(), ref errString,5);
                return false;
            }
            else
            {
                return true;
            }
        }

        //根据姓名获取-ID-10
        public Int32 GetIDByName(string name)
        {
            string sql = "select  developer_id from jb_developer_lst where developer_name =: developer_name";
            QueryParameterCollection objQueryPara = new QueryParameterCollection();
            objQueryPara.Add("developer_name", name, DbType.String);
            this.oda.Open();
            Object result = this.oda.ExecuteScalar(CommandType.Text, sql, objQueryPara);
            this.oda.Close();
            // Convert.ToInt32 turns a null result into 0.
            return Convert.ToInt32(result);
        }
    }
}
