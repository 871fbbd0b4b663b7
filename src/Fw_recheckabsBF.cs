/*
 * Handles fw_recheckabs, whose rows link an ABS_ID in report_m_abnormitys to a RECHECKKS_ID in
 * fw_recheckitemset. The write methods use stored procedures, and ErrorBF turns any output p_flag
 * other than "0" into errString. For one RECHECKKS_ID, GetSelectAbs returns the abnormities
 * already linked and GetNoSelectAbs those not yet linked; both name the columns yc_id and yc_name.
 * GetAllSetYC lists every link with its item name, and GetYC_IdStr folds that list into a
 * comma-separated string of abnormity ids.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_recheckabsBF
    {
        /// <summary>
        /// One data-access object per instance, used by all methods. The write methods open and
        /// close it around each procedure.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_recheckabsBF()
        {
            oda = new OracleDataAccess();
        }

        #region
        /// <summary>
        /// 添加单个实体
        /// </summary>
        /// <param name="bean">Fw_recheckabsBE实例</param>
        public void Insert(Fw_recheckabsBE bean, ref string errString, int workID)
        {
            // Success code "0". It is overwritten by p_flag after the call.
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_abs_id", bean.Abs_id, DbType.Int32);
            para.Add("p_recheckks_id", bean.Recheckks_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            // Output only: the procedure returns its status here. Size 100 reserves room for the
            // string.
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_recheckabs", para);
            flagStr = para["p_flag"].Value.ToString();
            oda.Close();

            // errString changes only when the status is not "0". ErrorBF maps the code to a
            // message for workID.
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
        /// <param name="bean">Fw_recheckabsBE实例</param>
        public void UpDate(Fw_recheckabsBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            // Auto_id selects the link row; Abs_id and Recheckks_id are sent alongside it.
            para.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            para.Add("p_abs_id", bean.Abs_id, DbType.Int32);
            para.Add("p_recheckks_id", bean.Recheckks_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_recheckabs", para);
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
        public void Delete(Fw_recheckabsBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();

            // Only bean.Auto_id is read.
            para.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_recheckabs", para);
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
        /// 得到所有的复检结果异常信息数据集
        /// </summary>
        /// <returns>Fw_recheckabsBE实例集</returns>
        public DataTable GetAll()
        {
            string strSql = "select  AUTO_ID , ABS_ID , RECHECKKS_ID " +
                            "from fw_recheckabs";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        #endregion
        /// <summary>
        /// 得到所有的复检结果异常信息byid数据集
        /// </summary>
        /// <returns>Fw_recheckabsBE实例集</returns>
        public DataTable GetDateByID(int auto_id)
        {
            // auto_id is written into the SQL text. No matching row gives an empty table.
            string strSql = "select  AUTO_ID , ABS_ID , RECHECKKS_ID " +
                            "from fw_recheckabs where AUTO_ID = " + auto_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据复检结果状态类型ID得到列表
        /// </summary>
        public DataTable GetSelectAbs(int ks_id)
        {
            // The inner join keeps only abnormities linked to ks_id. B.Auto_Id is the
            // fw_recheckabs key, the value Delete reads from bean.Auto_id.
            string strSql = "  select B.Auto_Id,A.report_m_abnormitys_id as yc_id, " +
"A.abnormitys_name as yc_name from report_m_abnormitys " +
" A  inner join fw_recheckabs B on A.Report_m_Abnormitys_Id = B.ABS_ID " +
" where b.recheckks_id=" + ks_id + " ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];

        }
        /// <summary>
        ///根据复检结果status没有添加异常
        /// </summary>
        public DataTable GetNoSelectAbs(int ks_id)
        {
            // NOT IN against the linked abs_id values returns the abnormities GetSelectAbs leaves
            // out for the same ks_id. With no links for ks_id the subquery is empty and every
            // abnormity is returned.
            string strSql = "  select report_m_abnormitys_id as yc_id, abnormitys_name as yc_name from " +
 "report_m_abnormitys " +" where report_m_abnormitys_id not in "+ " (select abs_id from " +
 " fw_recheckabs where recheckks_id= " + ks_id + "  ) ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 得到所有设置异常得 数据 也就是所有状态类型id=全部 的异常数据
        /// </summary>
        public DataTable GetAllSetYC()
        { 
            // The inner joins drop links whose ABS_ID or RECHECKKS_ID has no match. An abnormity
            // linked under two items appears twice.
            string strSql = @" select c.item_name,B.REPORT_M_ABNORMITYS_ID, B.ABNORMITYS_NAME from  fw_recheckabs A " +
                   " inner join report_m_abnormitys  B on A.Abs_Id = B.REPORT_M_ABNORMITYS_ID " +
                    " inner join fw_recheckitemset C on A.RECHECKKS_ID = C.Item_Id " ;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }


        public string GetYC_IdStr()
        {
            string str = "";
            // Each row appends its id and a comma, so rows with ids 3 and 7 build "3,7," before
            // trimming.
            DataTable dt = GetAllSetYC();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                str += dt.Rows[i]["REPORT_M_ABNORMITYS_ID"].ToString();
                str += ",";
            }
            // The trailing comma is cut only when at least one id was added, turning "3,7," into
            // "3,7". An empty table returns "". Ids repeated by GetAllSetYC stay repeated.
            if (str.Trim() != "")
            {

                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }
    }

}
