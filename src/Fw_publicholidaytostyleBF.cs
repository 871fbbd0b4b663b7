/*
 * Maintains fw_publicholidaytostyle, whose rows pair a HOLIDAY_ID with a SERCREATE_ID. Insert,
 * UpDate and Delete call stored procedures. When the output p_flag comes back as something other
 * than "0", ErrorBF fills errString for workID. The read methods run text SQL and return the first
 * result table. DeleteListByHoliday_Id removes every pairing of one holiday in a single statement
 * without reporting a status, and GetDateBy_HolidayId reads back that same set of rows.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_publicholidaytostyleBF
    {
        /// <summary>
        /// Shared by every method of the instance. The write methods open and close it around each
        /// call.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_publicholidaytostyleBF()
        {
            oda = new OracleDataAccess();
        }

        #region
        /// <summary>
        /// 添加单个实体
        /// </summary>
        /// <param name="bean">Fw_publicholidaytostyleBE实例</param>
        public void Insert(Fw_publicholidaytostyleBE bean, ref string errString, int workID)
        {
            // "0" means success. After the procedure runs, this holds the returned p_flag value.
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_holiday_id", bean.Holiday_id, DbType.Int32);
            para.Add("p_sercreate_id", bean.Sercreate_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            // Output only: the procedure writes the status here. Size 100 bounds the returned
            // text.
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_publicholidaytostyle", para);
            // Read before Close, while the parameter still holds the procedure's value.
            flagStr = para["p_flag"].Value.ToString();
            oda.Close();

            // On success errString is left exactly as the caller passed it. Otherwise ErrorBF
            // writes a message for the returned code.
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
        /// <param name="bean">Fw_publicholidaytostyleBE实例</param>
        public void UpDate(Fw_publicholidaytostyleBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            // Auto_id goes with both pairing columns, whereas Insert sends only the two columns.
            para.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            para.Add("p_holiday_id", bean.Holiday_id, DbType.Int32);
            para.Add("p_sercreate_id", bean.Sercreate_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_publicholidaytostyle", para);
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
        public void Delete(Fw_publicholidaytostyleBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();

            // Only bean.Auto_id is used; the other fields of bean are not read.
            para.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_publicholidaytostyle", para);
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
        /// 得到所有的公共假期到风格数据集
        /// </summary>
        /// <returns>Fw_publicholidaytostyleBE实例集</returns>
        public DataTable GetAll()
        {
            string strSql = "select  AUTO_ID , HOLIDAY_ID , SERCREATE_ID " +
                            "from fw_publicholidaytostyle";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        #endregion
        /// <summary>
        /// 得到所有的公共假期到风格byid数据集
        /// </summary>
        /// <returns>Fw_publicholidaytostyleBE实例集</returns>
        public DataTable GetDateByID(int auto_id)
        {
            // auto_id is placed directly in the SQL text. An id with no row gives a table with no
            // rows.
            string strSql = "select  AUTO_ID , HOLIDAY_ID , SERCREATE_ID " +
                            "from fw_publicholidaytostyle where AUTO_ID = " + auto_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Can return several rows, one per SERCREATE_ID paired with the holiday, or none at all.
        /// </summary>
        public DataTable GetDateBy_HolidayId(int holiday_id)
        {
            string strSql = "select  AUTO_ID , HOLIDAY_ID , SERCREATE_ID " +
                            "from fw_publicholidaytostyle where HOLIDAY_ID = " + holiday_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据holidayID删除实体
        /// </summary>
        public void DeleteListByHoliday_Id(int holiday_id)
        {
            // Removes all pairings of the holiday at once. It sets no flag and returns no count,
            // so a holiday with no pairings passes without any sign.
            string strsql = " delete from fw_publicholidayToStyle where holiday_id =" + holiday_id;
            oda.Open();
            oda.ExecuteNonQuery(strsql);
            oda.Close();
        }
    }

}
