/*
 * Reads and writes meal records for medical-check registrations in an Oracle database. Four
 * overloads of GetTJInfoByCheckState select rows from v_tjregist_tj_reg_time by check state,
 * narrowed by time range, barcode or registration id. isDining checks a second view for any state
 * record of a barcode. Insert and UpDateYongCanState call stored procedures that report their
 * outcome through a "p_flag" output code, where "0" means success. Every method shares the one oda
 * instance and opens and closes it around its single call.
 */
using System;
using CheckUpBE;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tj_Dining
    {
        /// <summary>
        /// Shared data-access object; each method calls Open before its query and Close after it,
        /// so calls on one instance should not overlap.
        /// </summary>
        OracleDataAccess oda;
        public Tj_Dining()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 获得用餐信息 通过体检状态
        /// </summary>
        /// <param name="check_state_id">状态</param>
        /// <returns></returns>
        public DataTable GetTJInfoByCheckState(int check_state_id)
        {
            // Returns the view's raw column names, whereas the date-range overloads rename columns
            // with Chinese aliases, so callers reading columns by name must use the names of the
            // overload they call.
            string SQL = @"select  CID , CCODE , NAME , REG_ID , REG_AGE , SEX_NAME , CHECK_STATE_NAME , TIME , WORKER_NAME , REAL_NAME , BARCODE , CARD_CODE , CHECK_TIMES , CREATE_TIME , CHECK_STATE_ID from v_tjregist_tj_reg_time where CHECK_STATE_ID = :check_state_id";
            QueryParameterCollection paramCollection = new QueryParameterCollection();
            paramCollection.Add("check_state_id", check_state_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (paramCollection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, SQL, paramCollection);
            }
            else { ds = oda.ExecuteDataset(CommandType.Text, SQL); }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 获得用餐信息 通过体检状态 及时间
        /// </summary>
        /// <param name="check_state_id">状态</param>
        /// <returns></returns>
        public DataTable GetTJInfoByCheckState(int check_state_id,string startDate ,string endDate)
        {
            // BETWEEN includes both ends, and both strings must match the pattern year-month-day
            // then 24-hour hours:minutes:seconds, or to_date raises an Oracle error. TIME is
            // returned under the alias for meal time.
            string SQL = @" select  CID 客户ID , CCODE 客户编号 , NAME 客户名称 ,SEX_NAME 性别 ,BARCODE 预约单号,check_in_no 体检序号, CARD_CODE 卡号,REG_ID 登记号 , REG_AGE 登记时年龄 , CHECK_STATE_ID 体检ID ,  CHECK_STATE_NAME 体检状态, TIME 用餐时间  , REAL_NAME 操作人员 from v_tjregist_tj_reg_time where CHECK_STATE_ID = :check_state_id and TIME between to_date(:start_date,'yyyy-MM-dd hh24:mi:ss') and to_date(:end_date,'yyyy-MM-dd hh24:mi:ss')";
            QueryParameterCollection paramCollection = new QueryParameterCollection();
            paramCollection.Add("check_state_id", check_state_id, DbType.Int32);
            // A null date becomes an empty string, which Oracle treats as NULL, so to_date yields
            // NULL and the BETWEEN matches no rows.
            paramCollection.Add("start_date", startDate ?? string.Empty, DbType.String);
            paramCollection.Add("end_date", endDate ?? string.Empty, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (paramCollection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, SQL, paramCollection);
            }
            else { ds = oda.ExecuteDataset(CommandType.Text, SQL); }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 获得用餐信息 通过体检状态 及时间
        /// </summary>
        /// <param name="check_state_id">状态</param>
        /// <returns></returns>
        public DataTable GetTJInfoByCheckState(int check_state_id,string barcode,string startDate ,string endDate)
        {
            // Same columns and date rule as the two-date overload, with an extra exact match on
            // BARCODE, so at most the rows of one booking number are returned.
            string SQL = @"select  CID 客户ID , CCODE 客户编号 , NAME 客户名称 ,SEX_NAME 性别 ,BARCODE 预约单号,check_in_no 体检序号, CARD_CODE 卡号,REG_ID 登记号 , REG_AGE 登记时年龄 , CHECK_STATE_ID 体检ID ,  CHECK_STATE_NAME 体检状态, TIME 用餐时间  , REAL_NAME 操作人员 from v_tjregist_tj_reg_time where BARCODE = :barcode and CHECK_STATE_ID = :check_state_id and TIME between to_date(:start_date,'yyyy-MM-dd hh24:mi:ss') and to_date(:end_date,'yyyy-MM-dd hh24:mi:ss')";
            QueryParameterCollection paramCollection = new QueryParameterCollection();
            paramCollection.Add("barcode", barcode, DbType.String);
            paramCollection.Add("check_state_id", check_state_id, DbType.Int32);
            paramCollection.Add("start_date", startDate ?? string.Empty, DbType.String);
            paramCollection.Add("end_date", endDate ?? string.Empty, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (paramCollection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, SQL, paramCollection);
            }
            else { ds = oda.ExecuteDataset(CommandType.Text, SQL); }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 判断用餐标识
        /// </summary>
        /// <param name="check_state_id"></param>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool isDining(int check_state_id,string barcode)
        {
            // Queries v_getallstate_time_bybarcode rather than the meal-time view used by the
            // other reads, and only the existence of a row matters.
            string SQL = @"select  * from v_getallstate_time_bybarcode where BARCODE = :barcode and CHECK_STATE_ID = :check_state_id";
            QueryParameterCollection paramCollection = new QueryParameterCollection();
            paramCollection.Add("barcode", barcode, DbType.String);
            paramCollection.Add("check_state_id", check_state_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (paramCollection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, SQL, paramCollection);
            }
            else { ds = oda.ExecuteDataset(CommandType.Text, SQL); }
            oda.Close();
            // One or more matching rows, duplicates included, give true; no rows give false.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false; 
        }
        /// <summary>
        /// Runs ins_tj_reg_time with the bean's registration id, creator and check state. On a
        /// nonzero flag, ErrorBF turns the code into a message in errString for workID; on success
        /// errString is left as passed.
        /// </summary>
        public void Insert(Tj_reg_timeBE bean, ref string errString,int workID)
        {
            // "0" is both the initial value sent for the output parameter and the success code
            // compared after the call.
            string Flag = "0";
            QueryParameterCollection paramCollection = new QueryParameterCollection();
            paramCollection.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            paramCollection.Add("p_create_by", bean.Create_by, DbType.Int32);
            paramCollection.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            paramCollection.Add("p_flag", Flag, DbType.String);
            // An output string parameter needs a Size so the provider can allocate room for the
            // returned code; here it is up to 100 characters.
            paramCollection["p_flag"].Direction = ParameterDirection.Output;
            paramCollection["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_reg_time", paramCollection);
            // The flag is read after the procedure runs and before Close, then converted to a
            // string for the comparison below.
            Flag = paramCollection["p_flag"].Value.ToString();
            oda.Close();
            if (Flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(Flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 获得用餐信息 通过体检状态 及登记号
        /// </summary>
        /// <param name="check_state_id">状态</param>
        /// <returns></returns>
        public DataTable GetTJInfoByCheckState(int check_state_id, int regid)
        {
            // Filters by registration id and check state and returns the unaliased column set,
            // like the single-argument overload.
            string SQL = @"select  CID , CCODE , NAME , REG_ID , REG_AGE , SEX_NAME , CHECK_STATE_NAME , TIME , WORKER_NAME , REAL_NAME , BARCODE , CARD_CODE , CHECK_TIMES , CREATE_TIME , CHECK_STATE_ID from v_tjregist_tj_reg_time where REG_ID = :reg_id and CHECK_STATE_ID = :check_state_id";
            QueryParameterCollection paramCollection = new QueryParameterCollection();
            paramCollection.Add("reg_id", regid, DbType.Int32);
            paramCollection.Add("check_state_id", check_state_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (paramCollection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, SQL, paramCollection);
            }
            else { ds = oda.ExecuteDataset(CommandType.Text, SQL); }
            oda.Close();
            return ds.Tables[0];
        }
       /// <summary>
       /// 更新用餐状态
       /// </summary>
       /// <param name="barCode"></param>
       /// <param name="workID"></param>
       /// <returns></returns>
        public String UpDateYongCanState(string barCode,int workID)
        {
            // Calls upd_setyongcanState with the barcode and worker id. It returns the raw flag
            // code when it is not "0" and an empty string on success, so callers test for an empty
            // result. Unlike Insert, no message lookup is done.
            string Flag = "0";
            QueryParameterCollection paramCollection = new QueryParameterCollection();
            paramCollection.Add("p_barcode", barCode, DbType.String);
            paramCollection.Add("p_wkid", workID, DbType.Int32);
            paramCollection.Add("p_flag", Flag, DbType.String);
            paramCollection["p_flag"].Direction = ParameterDirection.Output;
            paramCollection["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_setyongcanState", paramCollection);
            Flag = paramCollection["p_flag"].Value.ToString();
            oda.Close();
            if (Flag != "0")
            {
                return Flag;
            }
            return ""; 
        }
    }
}
