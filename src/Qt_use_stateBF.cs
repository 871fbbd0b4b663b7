/*
 * Keeps the rows of the qt_use_state table in an Oracle database. Insert, UpDate and Delete each
 * pass a bean's fields to a stored procedure and read back a p_flag output, while the three query
 * methods run plain SELECT text and return the first result table. Every method shares the single
 * OracleDataAccess made in the constructor. The write methods open it right before the procedure
 * call and close it right after. A flag other than "0" is not thrown: it goes with the caller's
 * workID to ErrorBF.GetErrStrByCode, which fills the caller's errString by ref, so callers look at
 * errString after each write.
 */
using CheckUpBE;
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 
	/// Description:	体检队使用单位信息状态表 Biz
    /// </summary>


    public class Qt_use_stateBF
    {
 
	
        /// <summary>
        /// One connection object per instance, shared by all methods. Each write opens and closes
        /// it around a single procedure call.
        /// </summary>
        private OracleDataAccess oda;


        public Qt_use_stateBF()
		{
			oda = new OracleDataAccess();
		}

        /// <summary>
        /// 添加使用单位状态信息
        /// </summary>
        /// <param name="bean">使用单位状态信息对象</param>
        public void Insert(Qt_use_stateBE bean,ref string errString, int workID)
        {
            // The code treats "0" as success, so only a different value returned by the procedure
            // leads to the error lookup below.
            string flag = "0";
            QueryParameterCollection parms =  new QueryParameterCollection();
            parms.Add("p_use_state_name", bean.Use_state_name, DbType.String);
            parms.Add("p_memo", bean.Memo, DbType.String);
            parms.Add("p_key", bean.Key, DbType.String);
            parms.Add("p_is_show", bean.Is_show, DbType.Int32);
            parms.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            parms.Add("p_can_del", bean.Can_del, DbType.Int32);
            parms.Add("p_create_by", bean.Create_by, DbType.String);
            parms.Add("p_flag", flag, DbType.String);
            // p_flag is output-only, so the value added above is only its starting value. Size 100
            // gives the provider room for a returned string of up to 100 characters.
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
                oda.Open();
                int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_qt_use_state", parms);
                // Output parameters are filled by the call, so the flag can only be read after
                // ExecuteNonQuery returns.
                flag = parms["p_flag"].Value.ToString();
                oda.Close();
                // Any code other than "0" is turned into message text for this workID. On success
                // errString is left as the caller passed it, so a value from an earlier call would
                // still be there.
                if (flag != "0")
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
        }

        /// <summary>
        /// 修改使用单位状态信息
        /// </summary>
        /// <param name="bean">使用单位状态信息对象</param>
        public void UpDate(Qt_use_stateBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            // Unlike Insert, the update also sends Use_state_id to pick the row and Place to set
            // its position.
            parms.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parms.Add("p_use_state_name", bean.Use_state_name, DbType.String);
            parms.Add("p_place", bean.Place, DbType.Int32);
            parms.Add("p_memo", bean.Memo, DbType.String);
            parms.Add("p_key", bean.Key, DbType.String);
            parms.Add("p_is_show", bean.Is_show, DbType.Int32);
            parms.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            parms.Add("p_can_del", bean.Can_del, DbType.Int32);
            parms.Add("p_modify_by", bean.Modify_by, DbType.String);
            parms.Add("p_flag", flag, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
                oda.Open();
                int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_qt_use_state", parms);
                flag = parms["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
        }

        /// <summary>
        /// 删除使用单位状态信息
        /// </summary>
        /// <param name="bean">使用单位状态信息对象</param>
        public void Delete(Qt_use_stateBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            // Only the id reaches the procedure; every other field of the bean is ignored here.
            parms.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parms.Add("p_flag", flag, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
                oda.Open();
                int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_qt_use_state", parms);
                flag = parms["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
        }

        /// <summary>
        /// 获取全部使用单位状态信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Sorted by place, the column UpDate writes through p_place, so changing a row's place
            // changes where it appears in this list.
            string sql = "select "
                         +" use_state_id "
	                     +" ,use_state_name "
	                     +" ,create_by "
	                     +" ,modify_by "
	                     +" ,memo "
	                     +" ,place "
	                     +" ,pym "
	                     +" ,key "
	                     +" ,can_del "
	                     +" ,is_show "
	                     +" ,is_defalt_show "
	                     +" ,create_time "
	                     +" ,modify_time "
                     +" from qt_use_state order by place";
            DataSet ds = new DataSet();
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            // The SELECT yields a single result set, so the first table holds all the rows.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据使用单位状态Id获取使用单位状态信息
        /// </summary>
        /// <param name="Use_state_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int use_state_id)
        {
            // The int id is appended as text, e.g. 7 gives "where use_state_id = 7". No matching
            // row gives an empty table, not null.
            string sql = "select "
                         + " use_state_id "
                         + " ,use_state_name "
                         + " ,create_by "
                         + " ,modify_by "
                         + " ,memo "
                         + " ,place "
                         + " ,pym "
                         + " ,key "
                         + " ,can_del "
                         + " ,is_show "
                         + " ,is_defalt_show "
                         + " ,create_time "
                         + " ,modify_time "
                     + " from qt_use_state where use_state_id = " + use_state_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 体检登记界面编辑使用
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllState_Wei()
        {
            // Only the id and name columns, for the registration screen. With no ORDER BY, the
            // database decides the row order.
            string sql = @"select use_state_id, use_state_name from qt_use_state";
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return ds.Tables[0];
        }
    }
}
