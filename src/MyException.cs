/*
 * Exception whose text is kept in the public field s rather than in Message. The two-argument form
 * looks the code up through WorksBF and uses its error_content, falling back to message and code;
 * for example ("002", "升级失败！") with no matching row gives "升级失败！：002".
 */
using System;
using System.Data;

using Websharp.Data;
using System.Data.OracleClient;

namespace CheckUpBF
{
    public class MyException : System.Exception
    {
        public string s;
        public MyException()
        {
            s = null;
        }
        public MyException(string message)
        {
            s = message.Trim();
        }
        public MyException(string errorCode,string message)
        {
            DataTable dt =new WorksBF().GetErrorByErrorCode(errorCode);
            if(dt.Rows.Count > 0)
            {
                s = dt.Rows[0]["error_content"].ToString().Trim();
            }
            else
            {
                s = message +"："+ errorCode;
            }
        }
    }
}
