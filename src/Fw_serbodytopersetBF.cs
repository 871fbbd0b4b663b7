/*
 * Edits and reads fw_serbodytoperset rows, each pairing a BODY_ID with an SRVBODYPERS_ID under an
 * AUTO_ID. UpDate and Delete run stored procedures that report a status in the output parameter
 * p_flag. Any code other than "0" is passed to ErrorBF, which fills errString. GetAll and
 * GetDateByID run SQL text and return the first table of the DataSet.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Fw_serbodytopersetBF
    /// Date : 2018/10/25 10:19:56
    /// Description : 中医症候/西医基本信息设置_检验检查中间表BF
    /// </summary>
    public class Fw_serbodytopersetBF
    {

        /// <summary>
        /// One data-access object per instance. UpDate and Delete open it before their procedure
        /// call and close it afterwards.
        /// </summary>
        OracleDataAccess oda;
        public Fw_serbodytopersetBF()
        {

            oda = new OracleDataAccess();

        }

        /// <summary>
        /// 修改 中医症候/西医基本信息设置_检验检查中间表信息
        /// </summary>
        /// <param name="bean">中医症候/西医基本信息设置_检验检查中间表实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void UpDate(Fw_serbodytopersetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // The row is located by Auto_id; Body_id and Srvbodypers_id carry the new values for
            // that row.
            entParams.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            entParams.Add("p_body_id", bean.Body_id, DbType.Int32);
            entParams.Add("p_srvbodypers_id", bean.Srvbodypers_id, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            // Gives the string output parameter a size so the procedure's status code fits.
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_serbodytoperset", entParams);
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            // A non-"0" code, for example "1", becomes a message in errString through ErrorBF; on
            // success errString is left untouched.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除  中医症候/西医基本信息设置_检验检查中间表信息
        /// </summary>
        /// <param name="bean">中医症候/西医基本信息设置_检验检查中间表实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void Delete(Fw_serbodytopersetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // Delete needs only Auto_id; the bean's other fields are ignored.
            entParams.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_serbodytoperset", entParams);
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 查询  中医症候/西医基本信息设置_检验检查中间表所有信息
        /// </summary>
        /// <returns>中医症候/西医基本信息设置_检验检查中间表表的数据集</returns>
        public DataTable GetAll()
        {
             // Returns all link rows unfiltered, as the first table of the DataSet.
             string strSQL = @"select  AUTO_ID , BODY_ID , SRVBODYPERS_ID from fw_serbodytoperset";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

        /// <summary>
        /// 查询  中医症候/西医基本信息设置_检验检查中间表所有信息
        /// </summary>
        /// <param name="auto_id">自动</param>
        /// <returns>中医症候/西医基本信息设置_检验检查中间表表的数据集</returns>
        public DataTable GetDateByID(Int32 auto_id)
        {
            // auto_id is appended as decimal text; an id that matches nothing yields no rows.
            string strSQL = @"select  AUTO_ID , BODY_ID , SRVBODYPERS_ID from fw_serbodytoperset where AUTO_ID = " + auto_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }

    }
}
