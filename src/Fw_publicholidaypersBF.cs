/*
 * Reads and writes the fw_publicholidaypers table through one OracleDataAccess object created with
 * each instance. Insert, UpDate and Delete call stored procedures that return a status string in
 * the output parameter p_flag. Any status other than "0" goes to ErrorBF.GetErrStrByCode, which
 * fills the caller's errString for the given workID. The read methods build text SQL and return
 * the first table of the result. GetAllDayForSend lists rows whose Is_Dispose is 0, and
 * UpdateISDISPOSE sets one row's Is_Dispose to 1, after which that row no longer appears in
 * GetAllDayForSend.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_publicholidaypersBF
    {
        /// <summary>
        /// Every method of the instance uses this one object. The write methods open it before each
        /// procedure call and close it after.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_publicholidaypersBF()
        {
            oda = new OracleDataAccess();
        }

        #region
        /// <summary>
        /// 添加单个实体
        /// </summary>
        /// <param name="bean">Fw_publicholidaypersBE实例</param>
        public void Insert(Fw_publicholidaypersBE bean, ref string errString, int workID)
        {
            // Starts as "0", the success code. After the call it is replaced by the procedure's
            // p_flag value.
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_holiday_id", bean.Holiday_id, DbType.Int32);
            para.Add("p_cid", bean.Cid, DbType.Int32);
            para.Add("p_group_id", bean.Group_id, DbType.Int32);
            para.Add("p_tipbody", bean.Tipbody, DbType.String);
            para.Add("p_flag", flagStr, DbType.String);
            // p_flag is output only, so the "0" set above is not an input to the procedure. Size
            // 100 reserves room for the returned status text.
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_publicholidaypers", para);
            // The status is read after the call and before Close. Any text other than "0", such as
            // "1", triggers the ErrorBF lookup below.
            flagStr = para["p_flag"].Value.ToString();
            oda.Close();

            // errString is changed only on failure. On success it keeps whatever the caller passed
            // in.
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
        /// <param name="bean">Fw_publicholidaypersBE实例</param>
        public void UpDate(Fw_publicholidaypersBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            // Unlike Insert, this sends Auto_id to pick the row and also sends Is_dispose. A
            // caller can therefore change the processed marker through this path as well as
            // through UpdateISDISPOSE.
            para.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            para.Add("p_holiday_id", bean.Holiday_id, DbType.Int32);
            para.Add("p_cid", bean.Cid, DbType.Int32);
            para.Add("p_group_id", bean.Group_id, DbType.Int32);
            para.Add("p_tipbody", bean.Tipbody, DbType.String);
            para.Add("p_is_dispose", bean.Is_dispose, DbType.Int32);

            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_publicholidaypers", para);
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
        public void Delete(Fw_publicholidaypersBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();

            // Only bean.Auto_id is read; the other fields of bean are ignored.
            para.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_publicholidaypers", para);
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
        /// 得到所有数据集
        /// </summary>
        /// <returns>Fw_publicholidaypersBE实例集</returns>
        public DataTable GetAll()
        {
            string strSql = "select  AUTO_ID , HOLIDAY_ID , CID , GROUP_ID , TIPBODY , CREATE_TIME , IS_DISPOSE " +
                            "from fw_publicholidaypers";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        #endregion
        /// <summary>
        /// 根据ID得到数据集
        /// </summary>
        /// <returns>Fw_publicholidaypersBE实例集</returns>
        public DataTable GetDateByID(int auto_id)
        {
            // auto_id is formatted straight into the SQL text. The table holds the rows whose
            // AUTO_ID equals it, or none.
            string strSql = "select  AUTO_ID , HOLIDAY_ID , CID , GROUP_ID , TIPBODY , CREATE_TIME , IS_DISPOSE " +
                            "from fw_publicholidaypers where AUTO_ID = " + auto_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        public bool IsExitsed(int Holiday_Id)
        {

            bool flag = false;

            // rownum=1 makes Oracle return at most one matching row, however many rows share the
            // holiday id.
            string strSql = " select * from fw_publicholidaypers where holiday_id =" + Holiday_Id + @" and rownum=1 ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            DataTable dt = ds.Tables[0];
            // Any returned row gives true, for example Holiday_Id 5 stored twice. No row gives
            // false.
            if (dt.Rows.Count != 0)
            {

                flag = true;
            }
            return flag;

        }


        public DataTable GetAllDayForSend()
        {
            // Both joins are left joins. A pending row with no fw_publicholiday match still
            // appears, with a null Holiday_Name. A holiday with several fw_publicholidaytostyle
            // rows repeats the same A row once per SERCREATE_ID.
            string strSql = " select A.Auto_Id,A.Holiday_Id,B.Holiday_Name, A.Cid,A.Group_Id, " +
                            " A.Tipbody,A.Create_Time,A.Is_Dispose,C.SERCREATE_ID " +
                            " from fw_publicholidaypers A " +
                            " left join fw_publicholiday B on A.Holiday_Id = B.Holiday_Id " +
                            " left join fw_publicholidaytostyle C on B.Holiday_Id = C.Holiday_Id " +
                            " where A.Is_Dispose=0 ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 修改处理标识
        /// 修改成功返回true
        /// 否则返回false
        /// </summary>
        public bool UpdateISDISPOSE(int auto_id)
        {
            // Setting is_dispose to 1 takes the row out of the Is_Dispose=0 filter in
            // GetAllDayForSend.
            string strSql = " update fw_publicholidaypers set is_dispose=1 where auto_id= " + auto_id;
            oda.Open();
            int result = oda.ExecuteNonQuery(strSql);
            oda.Close();

            // True only when exactly one row changed. An auto_id with no row changes 0 rows and so
            // gives false.
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

}
