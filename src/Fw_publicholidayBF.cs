/*
 * Stores public holiday records in fw_publicholiday, all bound as strings. Each has a name, a
 * date, and per-person and per-group condition, body, UI setting, age and send-time fields.
 * Insert, UpDate and Delete run stored procedures on the shared oda object and read the string
 * output p_flag after execution. "0" means success, and other codes go with workID to
 * ErrorBF.GetErrStrByCode. Insert also returns the id the procedure writes to p_newId on success,
 * or 0 otherwise. Both reads select the same thirteen columns and return the first result table.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_publicholidayBF
    {
        /// <summary>
        /// One data-access object per instance, opened and closed around each write.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_publicholidayBF()
        {
            this.oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入公共假期管理
        /// </summary>
        /// <param name="bean">插入公共假期管理对象</param>
        /// <param name="errString">异常</param>
        public int Insert(Fw_publicholidayBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            // Stays 0 unless the procedure reports success, so 0 is also the result on failure.
            int  newId = 0;
            QueryParameterCollection fw_publicholidayParam = new QueryParameterCollection();
            fw_publicholidayParam.Add("p_holiday_name", bean.Holiday_name, DbType.String);
            // Holiday_date is bound as a string, not a date, so it reaches the procedure as text
            // in whatever format bean holds.
            fw_publicholidayParam.Add("p_holiday_date", bean.Holiday_date, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_CONDTION_PER", bean.Holiday_condtion_Per, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_BODY_PER", bean.Holiday_body_Per, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_CONDTION_GRP", bean.Holiday_condtion_Grp, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_BODY_GRP", bean.Holiday_Body_Grp, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_UISET_LEVEL", bean.Holiday_UISet_Level, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_UISET_SEX", bean.Holiday_UISet_Sex, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_UISET_GRP", bean.Holiday_UISet_Grp, DbType.String);
            // Both age bounds are sent as strings as well; no numeric check happens here.
            fw_publicholidayParam.Add("p_HOLIDAY_AGE1", bean.Holiday_Age1, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_AGE2", bean.Holiday_Age2, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_SENDTIME", bean.Holiday_SendTime, DbType.String);
            
            fw_publicholidayParam.Add("p_flag", strFlag, DbType.String);
            // p_newId is a string output seeded with 0, so the new id comes back as text and is
            // parsed after the call.
            fw_publicholidayParam.Add("p_newId", newId, DbType.String);
            fw_publicholidayParam["p_flag"].Direction = ParameterDirection.Output;
            fw_publicholidayParam["p_newId"].Direction = ParameterDirection.Output;

            fw_publicholidayParam["p_flag"].Size = 100;
            // Both outputs get a 100-character buffer, which the returned id text must fit in.
            fw_publicholidayParam["p_newId"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_publicholiday", fw_publicholidayParam);
            strFlag = (fw_publicholidayParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
            else
            {
                // Parsed only on success: a returned "57" becomes 57. Convert.ToInt32 throws
                // FormatException if the text is not a whole number, and the connection is already
                // closed by then.
                newId = System.Convert.ToInt32((fw_publicholidayParam["p_newId"].Value).ToString());
            }
            // On a non-"0" code this returns 0, with the code passed to ErrorBF, so callers should
            // check errString or the 0 before using the id.
            return newId;
        }

        /// <summary>
        /// 更新公共假期管理
        /// </summary>
        /// <param name="bean">更新公共假期管理对象</param>
        /// <param name="errString">异常</param>
        public void UpDate(Fw_publicholidayBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_publicholidayParam = new QueryParameterCollection();
            // Holiday_id selects the row and every other field is sent, so unchanged fields must
            // still be filled in on bean.
            fw_publicholidayParam.Add("p_holiday_id", bean.Holiday_id, DbType.Int32);
            fw_publicholidayParam.Add("p_holiday_name", bean.Holiday_name, DbType.String);
            fw_publicholidayParam.Add("p_holiday_date", bean.Holiday_date, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_CONDTION_PER", bean.Holiday_condtion_Per, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_BODY_PER", bean.Holiday_body_Per, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_CONDTION_GRP", bean.Holiday_condtion_Grp, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_BODY_GRP", bean.Holiday_Body_Grp, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_UISET_LEVEL", bean.Holiday_UISet_Level, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_UISET_SEX", bean.Holiday_UISet_Sex, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_UISET_GRP", bean.Holiday_UISet_Grp, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_AGE1", bean.Holiday_Age1, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_AGE2", bean.Holiday_Age2, DbType.String);
            fw_publicholidayParam.Add("p_HOLIDAY_SENDTIME", bean.Holiday_SendTime, DbType.String);
            
            fw_publicholidayParam.Add("p_flag", strFlag, DbType.String);
            fw_publicholidayParam["p_flag"].Direction = ParameterDirection.Output;
            fw_publicholidayParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_publicholiday", fw_publicholidayParam);
            strFlag = (fw_publicholidayParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除公共假期管理
        /// </summary>
        /// <param name="bean">删除公共假期管理对象</param>
        /// <param name="errString">异常</param>
        public void Delete(Fw_publicholidayBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_publicholidayParam = new QueryParameterCollection();
            // Only Holiday_id is needed to delete; the other bean fields are not sent.
            fw_publicholidayParam.Add("p_holiday_id", bean.Holiday_id, DbType.Int32);
            fw_publicholidayParam.Add("p_flag", strFlag, DbType.String);
            fw_publicholidayParam["p_flag"].Direction = ParameterDirection.Output;
            fw_publicholidayParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_publicholiday", fw_publicholidayParam);
            strFlag = (fw_publicholidayParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 读取所有公共假期管理表 返回DataTable表
        /// </summary>
        /// <returns>返回DataTable表</returns>
        public DataTable GetAll()
        {
            // No filter or ordering; every holiday comes back in database order.
            string sqlQuery = @" select HOLIDAY_ID,HOLIDAY_NAME,HOLIDAY_DATE,HOLIDAY_CONDTION_PER,HOLIDAY_BODY_PER, HOLIDAY_CONDTION_GRP,"
                + @" HOLIDAY_BODY_GRP,HOLIDAY_UISET_LEVEL,HOLIDAY_UISET_SEX,HOLIDAY_UISET_GRP,HOLIDAY_AGE1,HOLIDAY_AGE2,HOLIDAY_SENDTIME from fw_publicholiday "; 
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID读取公共假期管理表数据
        /// </summary>
        /// <param name="holiday_id">公共假期id</param>
        /// <returns>返回DataTable表</returns>
        public DataTable GetDateByID(int holiday_id)
        {
            // With holiday_id = 5 the statement ends in "where HOLIDAY_ID = 5"; an unknown id
            // returns an empty table.
            string sqlQuery = @" select HOLIDAY_ID,HOLIDAY_NAME,HOLIDAY_DATE,HOLIDAY_CONDTION_PER,HOLIDAY_BODY_PER, HOLIDAY_CONDTION_GRP,"
                 + @" HOLIDAY_BODY_GRP,HOLIDAY_UISET_LEVEL,HOLIDAY_UISET_SEX,HOLIDAY_UISET_GRP,HOLIDAY_AGE1,HOLIDAY_AGE2,HOLIDAY_SENDTIME from fw_publicholiday " 
                 + @" where HOLIDAY_ID = " + holiday_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }
    }
}
