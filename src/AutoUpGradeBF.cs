/*
 * Runs the auto_upgrade_by_score stored procedure for one client id and, when the procedure's
 * output flag is not "0", hands the flag to ErrorBF to build a message.
 */
using System;
using System.Data;

namespace CheckUpBF
{
    public class AutoUpGradeBF
    {
        private Websharp.Data.OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public AutoUpGradeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// The connection is opened just before the call and closed right after it. The flag is
        /// read from the output parameter only once the procedure has run. When the flag is "0",
        /// errString is left as the caller passed it.
        /// </summary>
        public void upDate(int cid,ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection cmds = new Websharp.Data.QueryParameterCollection();
            cmds.Add("p_cid", cid, DbType.Int32);
            cmds.Add("p_flag", flag, DbType.String);
            cmds["p_flag"].Direction = ParameterDirection.Output;
            cmds["p_flag"].Size = 100;
            oda.Open();            
            int result=oda.ExecuteNonQuery(CommandType.StoredProcedure, "auto_upgrade_by_score", cmds);
            flag = cmds["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
            }
        }
    }
}
