/*
 * Stores setting rows in fw_condtionset. Each row ties a BODY_ID to a CONDTION_ID with a
 * STANDBY_ID and a memo, and is keyed by AUTO_ID. Insert, UpDate and Delete go through stored
 * procedures on the shared OracleDataAccess and report a p_flag other than "0" through
 * ErrorBF.GetErrStrByCode. Two more deletes run SQL text directly and return nothing:
 * Delete_Condtion clears every row for a body id, and Delete_Holiday clears only the rows that
 * also match a condition id. The other reads filter by AUTO_ID or BODY_ID, or fetch STANDBY_ID
 * values for condition 2.
 */
using System;
using CheckUpBE;
using System.Data;
using Websharp.Data;


namespace CheckUpBF
{
    public class Fw_condtionsetBF
    {
        /// <summary>
        /// One instance serves both the procedure calls and the SQL text deletes and reads.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_condtionsetBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(Fw_condtionsetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Insert leaves out AUTO_ID; UpDate and Delete need it to find the row.
                  qp.Add("p_body_id",bean.Body_id,System.Data.DbType.Int32);
                  qp.Add("p_condtion_id",bean.Condtion_id,System.Data.DbType.Int32);
                  qp.Add("p_standby_id",bean.Standby_id,System.Data.DbType.Int32);
                  qp.Add("p_memo",bean.Memo,System.Data.DbType.String);
                     qp.Add("p_flag", flag, DbType.String);
             // The procedure's status comes back only through this output parameter, with room for
             // 100 characters.
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_condtionset",qp);
             // Any value but "0", including the empty string from a DBNull, leads to the ErrorBF
             // call below.
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }

        /// <summary>
        /// 修改一条记录
        /// </summary>
        /// <param name="bean"></param>
        public void UpDate(Fw_condtionsetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // AUTO_ID picks the row, and all four other fields are rewritten, so the bean
                  // must carry their current values.
                  qp.Add("p_auto_id",bean.Auto_id,System.Data.DbType.Int32);
                  qp.Add("p_body_id",bean.Body_id,System.Data.DbType.Int32);
                  qp.Add("p_condtion_id",bean.Condtion_id,System.Data.DbType.Int32);
                  qp.Add("p_standby_id",bean.Standby_id,System.Data.DbType.Int32);
                  qp.Add("p_memo",bean.Memo,System.Data.DbType.String);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_condtionset",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }
        /// <summary>
        /// 删除一条信息
        /// </summary>
        /// <param name="bean"></param>
        public void Delete(Fw_condtionsetBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Only AUTO_ID is sent, so BODY_ID and CONDTION_ID do not matter for this
                  // delete.
                  qp.Add("p_auto_id",bean.Auto_id,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_condtionset",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }
        /// <summary>
        /// 取到所有数据
        /// </summary>
        public DataTable GetAll()
        {
            string sStrSql = @"select 
AUTO_ID , BODY_ID , CONDTION_ID , STANDBY_ID , MEMO from fw_condtionset";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据ID取到数据
        /// </summary>
        /// <param name="auto_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int auto_id)
        {
            // The int id is added to the text, so 9 gives "where AUTO_ID = 9". An id with no row
            // returns an empty table.
            string sStrSql = @" select 
AUTO_ID , BODY_ID , CONDTION_ID , STANDBY_ID , MEMO from fw_condtionset
 where AUTO_ID = " + auto_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        } 
        /// <summary>
        /// 删除工作日设置根据体检类别.
        /// </summary>
        /// <param name="server_Id">体检类别ID</param>
        public void Delete_Condtion(int server_Id)
        {
            // Removes all rows for the given body id, whatever their condition. For example, 5
            // deletes every row with BODY_ID 5. When no rows match, nothing is deleted.
            string sStrSql=@" delete  from fw_condtionset where Body_Id=  "+server_Id;

            oda.Open();
            // This overload takes only the SQL text. No status string comes back, so errString and
            // ErrorBF play no part here.
            int i = oda.ExecuteNonQuery(sStrSql);
            oda.Close();

        }
        public void Delete_Holiday(int server_Id,int condtion_Id)
        {
            // Narrower than Delete_Condtion, because BODY_ID and CONDTION_ID must both match. For
            // example, (5, 2) leaves the rows of body 5 that have other condition ids.
            string sStrSql=@" delete  from fw_condtionset where Body_Id=  "+server_Id
                 +" and Condtion_id =" + condtion_Id;

            oda.Open();
            int i = oda.ExecuteNonQuery(sStrSql);
            oda.Close();

        }
        public DataTable GetDateByBodyId(int body_id)
        {
            string sStrSql = @" select 
AUTO_ID , BODY_ID , CONDTION_ID , STANDBY_ID , MEMO from fw_condtionset
 where BODY_ID = " + body_id + " order by auto_id asc ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 加载间候正刊ID
        /// </summary>
        /// <param name="body_id">体检类别ID</param>
        /// <returns>体检工作日设置</returns>
        public DataTable GetJKZKID(int body_id)
        {
            // Returns a one-column table of STANDBY_ID from the rows of this body whose
            // CONDTION_ID is 2. It may hold zero, one or several rows, so callers must check the
            // count before reading a value.
            string sStrSql = @" select standby_id from fw_condtionset where condtion_id=2 and body_id = " + body_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        }
    }
}
