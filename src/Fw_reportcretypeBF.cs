/*
 * Maintains fw_reportcretype, a table of REPCRETYPE_ID and REPCRETYPE_NAME pairs. Insert sends
 * only the name, while UpDate and Delete identify the row by REPCRETYPE_ID. Each write runs a
 * stored procedure on the shared OracleDataAccess. If the output p_flag is not "0", ErrorBF writes
 * a message for workID into errString. GetAll and GetDateByID run text SQL and return the first
 * table of the result.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_reportcretypeBF
    {
        /// <summary>
        /// Created once per instance and shared by all methods. Writes open and close it around
        /// each procedure.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_reportcretypeBF()
        {
            oda = new OracleDataAccess();
        }

        #region
        /// <summary>
        /// 添加单个实体
        /// </summary>
        /// <param name="bean">Fw_reportcretypeBE实例</param>
        public void Insert(Fw_reportcretypeBE bean, ref string errString, int workID)
        {
            // Success code "0". It is replaced by the p_flag value after the call.
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            // No id is passed, and unlike Fw_recheckitemsetBF.Insert this method hands no new id
            // back to the caller.
            para.Add("p_repcretype_name", bean.Repcretype_name, DbType.String);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            // Output only. Size 100 gives the procedure room for its status text.
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_reportcretype", para);
            flagStr = para["p_flag"].Value.ToString();
            oda.Close();

            // errString is untouched when the status is "0".
            if (flagStr != "0")
            {

                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flagStr.ToString(), ref errString, workID);
            }
        }
        #endregion


        #region
        /// <summary>
        ///修改单个实体
        /// </summary>
        /// <param name="bean">Fw_reportcretypeBE实例</param>
        public void UpDate(Fw_reportcretypeBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            // REPCRETYPE_ID selects the row; the name is the value sent with it.
            para.Add("p_repcretype_id", bean.Repcretype_id, DbType.Int32);
            para.Add("p_repcretype_name", bean.Repcretype_name, DbType.String);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_reportcretype", para);
            flagStr = para["p_flag"].Value.ToString();
            oda.Close();

            if (flagStr != "0")
            {

                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flagStr.ToString(), ref errString, workID);
            }

        }
        #endregion
        #region
        /// <summary>
        /// 根据ID删除单个实体
        /// </summary>
        public void Delete(Fw_reportcretypeBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();

            // Only bean.Repcretype_id is read; the name is ignored.
            para.Add("p_repcretype_id", bean.Repcretype_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_reportcretype", para);
            flagStr = para["p_flag"].Value.ToString();
            oda.Close();

            if (flagStr != "0")
            {

                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flagStr.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region
        /// <summary>
        /// 得到所有的报告总检类别数据集
        /// </summary>
        /// <returns>Fw_reportcretypeBE实例集</returns>
        public DataTable GetAll()
        {
            string strSql = "select  REPCRETYPE_ID , REPCRETYPE_NAME " +
                            "from fw_reportcretype";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        #endregion
        /// <summary>
        /// 得到所有的报告总检类别byid数据集
        /// </summary>
        /// <returns>Fw_reportcretypeBE实例集</returns>
        public DataTable GetDateByID(int repcretype_id)
        {
            // repcretype_id is written into the SQL text. An id with no row gives an empty table.
            string strSql = "select  REPCRETYPE_ID , REPCRETYPE_NAME " +
                            "from fw_reportcretype where REPCRETYPE_ID = " + repcretype_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }

}
