/*
 * Reads and writes physical-exam arrangement records (tj_arrange) and moves registrations between
 * arrangements, all through one Oracle data-access object. Insert, UpDate,
 * UpDateTjRegistByTjArrange and Delete call stored procedures that report an outcome code in the
 * output parameter p_flag. Any code other than "0" is turned into a message in errString by
 * ErrorBF.GetErrStrByCode, together with workID. No exception is raised for these codes, so
 * callers must inspect errString. The read methods run parameterized SQL against tj_arrange or the
 * v_tj_regist_arrange view and return the first result table.
 */
using System;
using CheckUpBE;
using System.Data;
using Websharp.Data;
using System.Data.Common;

namespace CheckUpBF
{
    public class Tj_arrangeBF
    {

        /// <summary>
        /// Shared by every method of this instance; most methods open it just before their
        /// statement and close it right after, so calls on one instance are expected to run one at
        /// a time.
        /// </summary>
        private OracleDataAccess oda;

        public Tj_arrangeBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 添加新值
        /// </summary>
        /// <param name="errString">错误信息</param>
        /// <returns></returns>
        public void Insert(Tj_arrangeBE bean, ref string errString, int workID,ref int p_tj_arrange_id)
        {
            // Seeds the flag with "0", the success code tested below, so a flag the procedure
            // leaves unchanged reads as success.
            string strProcedure = "0";
            QueryParameterCollection queryparameter = new QueryParameterCollection();
            queryparameter.Add("p_USE_STATE_ID", bean.Use_state_id, DbType.Int32);
            queryparameter.Add("p_CREATE_BY", bean.Create_by, DbType.Int32);
            // The start and end times go in as strings here, while UpDate sends the same fields as
            // DbType.DateTime, so their format must suit ins_tj_arrange.
            queryparameter.Add("p_STATE_TIME", bean.State_time, DbType.String);
            queryparameter.Add("p_END_TIME", bean.End_time, DbType.String);
            queryparameter.Add("p_MEMO", bean.Memo, DbType.String);

            queryparameter.Add("p_flag", strProcedure, DbType.String);
            // The incoming value of p_tj_arrange_id does not matter because the parameter is
            // switched to output below; it only receives the new record's id.
            queryparameter.Add("p_TJ_ARRANGE_ID", p_tj_arrange_id, DbType.Int32);

            queryparameter["p_TJ_ARRANGE_ID"].Direction = ParameterDirection.Output;
            queryparameter["p_flag"].Direction = ParameterDirection.Output;
            // An output string parameter needs a buffer size; the procedure's code must fit in 100
            // characters.
            queryparameter["p_flag"].Size = 100;

            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_arrange", queryparameter);
            // Read only after the call, when the provider has filled the output value; a DBNull
            // flag becomes "" and so takes the error branch.
            strProcedure = queryparameter["p_flag"].Value.ToString();
            // Hands the generated id back through the ref argument; a DBNull value makes
            // Convert.ToInt32 throw.
            p_tj_arrange_id = Convert.ToInt32(queryparameter["p_TJ_ARRANGE_ID"].Value);
            oda.Close();

            // Example: flag "0" leaves errString as the caller passed it. Any other code, such as
            // a procedure-defined error number, is looked up and written into errString.
            if (strProcedure != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(strProcedure.ToString(), ref errString, workID);
            }
          
        }

        /// <summary>
        /// 更新新行
        /// </summary>
        /// <param name="errString">错误信息</param>
        /// <returns></returns>
        public void UpDate(Tj_arrangeBE bean, ref string errString, int workID)
        {
            string strProcedure = "0";
            QueryParameterCollection queryparameter = new QueryParameterCollection();
            // The row to change is picked by Arrange_id; unlike Insert, this call also sends Place
            // and uses Modify_by in place of Create_by.
            queryparameter.Add("p_arrange_id", bean.Arrange_id, DbType.Int32);
            queryparameter.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            queryparameter.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            queryparameter.Add("p_state_time", bean.State_time, DbType.DateTime);
            queryparameter.Add("p_end_time", bean.End_time, DbType.DateTime);
            queryparameter.Add("p_memo", bean.Memo, DbType.String);
            queryparameter.Add("p_place", bean.Place, DbType.Int32);

            queryparameter.Add("p_flag", strProcedure, DbType.String);
            queryparameter["p_flag"].Direction = ParameterDirection.Output;
            queryparameter["p_flag"].Size = 100;

            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_arrange", queryparameter);
            strProcedure = queryparameter["p_flag"].Value.ToString();
            oda.Close();

            if (strProcedure != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(strProcedure.ToString(), ref errString, workID);
            }         

        }

        /// <summary>
        /// 转移记录
        /// </summary>
        /// <param name="p_reg_id">登记号</param>
        /// <param name="tj_Arrange_ID">目标排检ID</param>
        /// <returns></returns>
        public void UpDateTjRegistByTjArrange(int p_reg_id, int tj_Arrange_ID, int workID, ref string errString)
        {
            // Reassigns registration p_reg_id to the arrangement tj_Arrange_ID, recording workID
            // as the creator.
            string strProcedure = "0";

            QueryParameterCollection queryparameter = new QueryParameterCollection();
            queryparameter.Add("p_reg_id", p_reg_id, DbType.Int32);
            queryparameter.Add("p_arrange_id", tj_Arrange_ID, DbType.Int32);
            // workID is used twice: as the acting user passed to the procedure, and later for the
            // error-message lookup.
            queryparameter.Add("p_create_by", workID, DbType.Int32);
           
            queryparameter.Add("p_flag", strProcedure, DbType.String);
            queryparameter["p_flag"].Direction = ParameterDirection.Output;
            queryparameter["p_flag"].Size = 100;

            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "updArrange_tj_regist", queryparameter);
            strProcedure = queryparameter["p_flag"].Value.ToString();
            oda.Close();

            if (strProcedure != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(strProcedure.ToString(), ref errString, workID);
            }
           

        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="bean">要删除的排检</param>
        /// <returns></returns>
        public void Delete(Tj_arrangeBE bean, ref string errString, int workID)
        {
            string strProcedure = "0";
            QueryParameterCollection queryparameter = new QueryParameterCollection();
            // Only Arrange_id is read from the bean; its other fields are ignored.
            queryparameter.Add("p_arrange_id", bean.Arrange_id, DbType.Int32);
            queryparameter.Add("p_flag", strProcedure, DbType.String);
            queryparameter["p_flag"].Direction = ParameterDirection.Output;
            queryparameter["p_flag"].Size = 100;

            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_arrange", queryparameter);
            strProcedure = queryparameter["p_flag"].Value.ToString();
            oda.Close();

            if (strProcedure != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(strProcedure.ToString(), ref errString, workID);
            }                

        }

        /// <summary>
        /// 获取所有Tj_arrange数据
        /// </summary>       
        public DataTable GetAll()
        {
            // There is no WHERE clause, so every arrangement row is returned; the column list
            // matches GetDateByID so both tables have the same shape.
            string sql = "select  ARRANGE_ID , USE_STATE_ID , CREATE_BY , MODIFY_BY , STATE_TIME , END_TIME , MEMO , PLACE from tj_arrange"; 
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID检索Tj_arrange
        /// </summary>        
        public DataTable GetDateByID(int arrange_id)
        {
            // ":arrange_id" is an Oracle bind placeholder; the parameter is added under the name
            // without the colon.
            string sql = "select  ARRANGE_ID , USE_STATE_ID , CREATE_BY , MODIFY_BY , STATE_TIME , END_TIME , MEMO , PLACE from tj_arrange where ARRANGE_ID = :arrange_id";
            QueryParameterCollection queryparameter = new QueryParameterCollection();
            queryparameter.Add("arrange_id", arrange_id, DbType.Int32);
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql, queryparameter);
            // Yields an empty table, not null, when no row has that id.
            return ds.Tables[0];

        }

        /// <summary>
        /// 根据cid获取卡的排检记录
        /// </summary>        
        public DataTable GetArrangeByCid(int cid)
        {
            // Each column carries a Chinese alias, and those aliases become the DataTable column
            // names, so callers must index columns by the aliases rather than the view's field
            // names.
            string sql = "select arrange_id 排检ID,reg_Id 登记号 ,name  姓名,sex_name 性别,reg_age 登记时年龄,card_code 卡号 ,check_state_id 体检状态ID ,check_state_name 体检状态,auditing_state_name 审核状态,guide_back_state_name 指引单回收状态,barcode 体检号,check_times 体检次数 ,create_time 登记时间 ,state_time 排检开始时间 ,end_time 排检结束时间 from v_tj_regist_arrange t where CID = :cid";

            QueryParameterCollection queryparameter = new QueryParameterCollection();
            queryparameter.Add("cid", cid, DbType.Int32);

            DataSet result = new DataSet();
            oda.Open();
            if (queryparameter.Count > 0)
            {
                result = oda.ExecuteDataset(CommandType.Text, sql, queryparameter);
            }
            else
            {
                result = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
         
            // One card id can match several registrations, so the table may hold several rows.
            return result.Tables[0];

        }

        /// <summary>
        /// 根据reg_id获取卡的排检记录
        /// </summary>        
        public DataTable GetArrangeByRegID(int reg_Id)
        {
            // Returns only the arrangement id, registration id and time span, under the same
            // aliases GetArrangeByCid uses for these columns.
            string sql = "select arrange_id 排检ID,reg_Id 登记号 ,state_time 排检开始时间 ,end_time 排检结束时间 from v_tj_regist_arrange t where reg_Id = :reg_Id";

            QueryParameterCollection queryparameter = new QueryParameterCollection();
            queryparameter.Add("reg_Id", reg_Id, DbType.Int32);

            DataSet result = new DataSet();
            oda.Open();
            if (queryparameter.Count > 0)
            {
                result = oda.ExecuteDataset(CommandType.Text, sql, queryparameter);
            }
            else
            {
                result = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            return result.Tables[0];

        }

        /// <summary>
        /// 根据barcode获取排检记录
        /// </summary>        
        public DataTable GetArrangeByBarcode(string barcode)
        {
            // Same column list and aliases as GetArrangeByCid, filtered by barcode instead of card
            // id.
            string sql = "select arrange_id 排检ID,reg_Id 登记号,name  姓名,sex_name 性别,reg_age 登记时年龄,card_code 卡号,check_state_id 体检状态ID ,check_state_name 体检状态,auditing_state_name 审核状态,guide_back_state_name 指引单回收状态,barcode 体检号,check_times 体检次数,create_time 登记时间,state_time 排检开始时间,end_time 排检结束时间 from v_tj_regist_arrange t where barcode = :barcode";

            QueryParameterCollection queryparameter = new QueryParameterCollection();
            queryparameter.Add("barcode", barcode, DbType.String);

            DataSet result = new DataSet();
            oda.Open();
            if (queryparameter.Count > 0)
            {
                result = oda.ExecuteDataset(CommandType.Text, sql, queryparameter);
            }
            else
            {
                result = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            return result.Tables[0];

        }

        /// <summary>
        /// 根据ccode获取体检号
        /// </summary>        
        public string GetBarcodeByCcode(string ccode)
        {
            // Joins client to registration on cid, so a client with several registrations yields
            // several barcodes.
            string sql = "select barcode from kh_client t,tj_regist m where t.cid = m.cid and t.ccode=:ccode";

            QueryParameterCollection queryparameter = new QueryParameterCollection();
            queryparameter.Add("ccode", ccode, DbType.String);

            DataSet result = new DataSet();
            oda.Open();
            if (queryparameter.Count > 0)
            {
                result = oda.ExecuteDataset(CommandType.Text, sql, queryparameter);
            }
            else
            {
                result = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            // With no ORDER BY, which barcode comes first is not fixed when several match; the
            // first row's value is returned.
            if (result.Tables[0].Rows.Count > 0)
	        {
                return result.Tables[0].Rows[0][0].ToString();
	        }
            // An empty string means no client with that ccode has a registration; a null barcode
            // in the first row also yields "".
            return "";

        }
    }
}
