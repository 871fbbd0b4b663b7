/*
 * Maintains the link rows in fw_serbodypersettoills, each pairing an SRVBODYPERS_ID with an ILL_ID
 * under its own AUTO_ID. Insert, UpDate and Delete each fill a QueryParameterCollection, open the
 * shared data-access object, run one stored procedure and close it again. The procedure reports a
 * status code in the output parameter p_flag, and any code other than "0" goes to ErrorBF, which
 * writes the message into the caller's errString. The read methods run plain SQL text and return
 * the first table of the resulting DataSet. GetStrIlls goes one step further and folds the ILL_ID
 * values for one SRVBODYPERS_ID into a single comma-separated string.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Fw_serbodypersettoillsBF
    /// Date : 2018/10/25 10:19:56
    /// Description : 中医症候与西医疾病中间表BF
    /// </summary>
    public class Fw_serbodypersettoillsBF
    {

        /// <summary>
        /// One data-access object is created per instance and used by every method. The write
        /// methods call Open and Close around their procedure call, while the query methods call
        /// ExecuteDataset without calling Open here.
        /// </summary>
        OracleDataAccess oda;
        public Fw_serbodypersettoillsBF()
        {

            oda = new OracleDataAccess();

        }

        /// <summary>
        /// 新增 中医症候与西医疾病中间表信息
        /// </summary>
        /// <param name="bean">中医症候与西医疾病中间表实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void Insert(Fw_serbodypersettoillsBE bean, ref string errString, int workID)
        {
            // This value only seeds p_flag. The status that counts is read back after the
            // procedure runs, and "0" is the only value treated as success.
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            entParams.Add("p_srvbodypers_id", bean.Srvbodypers_id, DbType.Int32);
            entParams.Add("p_ill_id", bean.Ill_id, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            // Marking p_flag as an output parameter lets the stored procedure hand its status code
            // back to this method.
            entParams["p_flag"].Direction = ParameterDirection.Output;
            // Variable-length output strings need a declared size, so this reserves 100 characters
            // for the returned code.
            entParams["p_flag"].Size = 100;

            oda.Open();
            // rResult, the affected-row count, is never used to judge success; only p_flag decides
            // whether an error is reported.
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_serbodypersettoills", entParams);
            // The status is read from the parameter collection after the call, because that is
            // where the procedure's output is written.
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            // Any non-"0" code, for example "1", goes with workID to ErrorBF.GetErrStrByCode to
            // build the message in errString. On success errString is left exactly as the caller
            // passed it.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 修改 中医症候与西医疾病中间表信息
        /// </summary>
        /// <param name="bean">中医症候与西医疾病中间表实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void UpDate(Fw_serbodypersettoillsBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // The row is found by Auto_id, and both link columns are overwritten with the bean's
            // values.
            entParams.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            entParams.Add("p_srvbodypers_id", bean.Srvbodypers_id, DbType.Int32);
            entParams.Add("p_ill_id", bean.Ill_id, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_serbodypersettoills", entParams);
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除  中医症候与西医疾病中间表信息
        /// </summary>
        /// <param name="bean">中医症候与西医疾病中间表实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void Delete(Fw_serbodypersettoillsBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // Only Auto_id is needed to delete a link; the bean's other fields are ignored.
            entParams.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_serbodypersettoills", entParams);
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 查询  中医症候与西医疾病中间表所有信息
        /// </summary>
        /// <returns>中医症候与西医疾病中间表表的数据集</returns>
        public DataTable GetAll()
        {
            string strSQL = "select  AUTO_ID , SRVBODYPERS_ID , ILL_ID from fw_serbodypersettoills";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            // Tables[0] holds the only result set the query produces.
            return ds.Tables[0];
        }

        /// <summary>
        /// 查询  中医症候与西医疾病中间表所有信息
        /// </summary>
        /// <param name="auto_id">自动</param>
        /// <returns>中医症候与西医疾病中间表表的数据集</returns>
        public DataTable GetDateByID(Int32 auto_id)
        {
            // Because auto_id is an Int32, its decimal text is appended straight into the WHERE
            // clause; an id with no match yields no rows.
            string strSQL = @"select  AUTO_ID , SRVBODYPERS_ID , ILL_ID from fw_serbodypersettoills where AUTO_ID = " + auto_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }


        /// <summary>
        /// Returns every ILL_ID linked to srvbodypers_id as text, so rows 5, 12 and 7 give
        /// "5,12,7". No ORDER BY is given, so the order follows the rows as returned. When no rows
        /// match, the result is "".
        /// </summary>
        public string GetStrIlls(Int32 srvbodypers_id)
        {
          string strIllIds="";
            string strSQL = @"select ILL_ID from fw_serbodypersettoills where SRVBODYPERS_ID = " + srvbodypers_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                    strIllIds +=ds.Tables[0].Rows[i][0].ToString();
                    // A comma follows every value, including the last one, which is trimmed off
                    // below.
                    strIllIds +=",";
                                
            }
            // The trim runs only when something was appended, so an empty result stays "" instead
            // of calling Substring with a length of -1, which would throw.
            if (strIllIds.Trim() != "")
            { 
                
                // Drops the trailing comma, so "5,12," becomes "5,12".
                strIllIds = strIllIds.Substring(0, strIllIds.Length - 1);
            }
            return strIllIds;
        }



    }
}
