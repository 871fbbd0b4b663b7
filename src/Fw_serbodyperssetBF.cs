/*
 * Manages rows of fw_serbodypersset, each holding an SRVBODYPERS_ID, a SRVBODYPERS_NAME, a FATHER
 * id and a COMPID. Insert, UpDate and Delete call stored procedures through the shared
 * OracleDataAccess object and hand any p_flag status other than "0" to ErrorBF, which fills
 * errString. The query methods run SQL text and return the first table of a DataSet. They differ
 * only in their filter: by id, by the leading digits of the id, or by whether a row is linked in
 * fw_CusIllToIlls for one AUTOID. GetAllByCustomIll_ID returns the rows not yet linked to that
 * AUTOID, and GetAllInCustomIll_ID returns the ones that are linked.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Fw_serbodyperssetBF
    /// Date : 2018/10/25 10:19:56
    /// Description : 中医症候/西医基本信息设置BF
    /// </summary>
    public class Fw_serbodyperssetBF
    {

        /// <summary>
        /// A single data-access object per instance, shared by all methods. The write methods open
        /// and close it around each procedure call.
        /// </summary>
        OracleDataAccess oda;
        public Fw_serbodyperssetBF()
        {

            oda = new OracleDataAccess();

        }

        /// <summary>
        /// 新增 中医症候/西医基本信息设置信息
        /// </summary>
        /// <param name="bean">中医症候/西医基本信息设置实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void Insert(Fw_serbodyperssetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // Insert sends only the name and FATHER; no SRVBODYPERS_ID or COMPID is passed to the
            // procedure.
            entParams.Add("p_srvbodypers_name", bean.Srvbodypers_name, DbType.String);
            entParams.Add("p_father", bean.Father, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            // Reserves room for the string status code, since output strings need a declared size.
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_serbodypersset", entParams);
            // The procedure's status is read after the call returns; rResult plays no part in
            // deciding success.
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            // Any code other than "0" is turned into a message in errString by ErrorBF, keyed by
            // workID.
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 修改 中医症候/西医基本信息设置信息
        /// </summary>
        /// <param name="bean">中医症候/西医基本信息设置实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void UpDate(Fw_serbodyperssetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // UpDate names the row by Srvbodypers_id and, unlike Insert, also sends Compid.
            entParams.Add("p_srvbodypers_id", bean.Srvbodypers_id, DbType.Int32);
            entParams.Add("p_srvbodypers_name", bean.Srvbodypers_name, DbType.String);
            entParams.Add("p_father", bean.Father, DbType.Int32);
            entParams.Add("p_compid", bean.Compid, DbType.String);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_serbodypersset", entParams);
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除  中医症候/西医基本信息设置信息
        /// </summary>
        /// <param name="bean">中医症候/西医基本信息设置实体类对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">客户端工作编号</param>
        public void Delete(Fw_serbodyperssetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection entParams = new QueryParameterCollection();
            // Delete needs only Srvbodypers_id from the bean.
            entParams.Add("p_srvbodypers_id", bean.Srvbodypers_id, DbType.Int32);
            entParams.Add("p_flag", flag, DbType.String);
            entParams["p_flag"].Direction = ParameterDirection.Output;
            entParams["p_flag"].Size = 100;

            oda.Open();
            int rResult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_serbodypersset", entParams);
            flag = entParams["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 查询  中医症候/西医基本信息设置所有信息
        /// </summary>
        /// <returns>中医症候/西医基本信息设置表的数据集</returns>
        public DataTable GetAll()
        {
             // Returns every row with no filter and no ordering.
             string strSQL = @" select  SRVBODYPERS_ID , SRVBODYPERS_NAME , FATHER , COMPID from fw_serbodypersset ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询  打开关联客户基础设置关联症候信息
        /// </summary>
        /// <returns>中医症候/西医基本信息设置表的数据集</returns>
        public DataTable GetAllByCustomIll_ID(Int32 CustomIll_Id)
        {
            // Returns the rows whose SRVBODYPERS_ID does not appear among the ILL_ID values linked
            // to this AUTOID in fw_CusIllToIlls. If that AUTOID has no links, every row comes
            // back. CustomIll_Id is appended as decimal text.
            string strSQL = @" select  SRVBODYPERS_ID , SRVBODYPERS_NAME , FATHER , COMPID from fw_serbodypersset  where SRVBODYPERS_ID not in  ( select ILL_ID  from fw_CusIllToIlls where AUTOID=" + CustomIll_Id + " )   ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询    关联客户基础设置字节点
        /// </summary>
        /// <returns>中医症候/西医基本信息设置表的数据集</returns>
        public DataTable GetAllInCustomIll_ID(Int32 CustomIll_Id)
        {
            // select * over the left join returns every fw_cusilltoills column followed by every
            // fw_serbodypersset column, so the column set depends on both table definitions. A
            // link whose ill_id has no match keeps its own columns, and the joined columns are
            // null.
            string strSQL = @"  select * from fw_cusilltoills  left join fw_serbodypersset on fw_serbodypersset.srvbodypers_id = fw_cusilltoills.ill_id  where autoid= " + CustomIll_Id + "   ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }


        /// <summary>
        /// 查询  中医症候/西医基本信息设置所有信息
        /// </summary>
        /// <param name="srvbodypers_id">自定义用</param>
        /// <returns>中医症候/西医基本信息设置表的数据集</returns>
        public DataTable GetDateByID(Int32 srvbodypers_id)
        {
            // Looks up a single row by SRVBODYPERS_ID; an id with no match gives an empty result.
            string strSQL = @"select  SRVBODYPERS_ID , SRVBODYPERS_NAME , FATHER , COMPID from fw_serbodypersset where SRVBODYPERS_ID = " + srvbodypers_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }


        /// <summary>
        /// 查询  取出仅为小概念医 险种
        /// </summary>
        /// <returns>数据集</returns>
        public DataTable GetDataOnlyCJill_MXill()
        {
            // LIKE compares SRVBODYPERS_ID as text, so this keeps ids whose digits begin with 300
            // or 400, such as 3001 or 40012, but not 1300.
            string strSQL = @"   select  SRVBODYPERS_ID , SRVBODYPERS_NAME , FATHER , COMPID from fw_serbodypersset where SRVBODYPERS_ID like '300%' or SRVBODYPERS_ID  like '400%'   ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];
        }


    }
}
