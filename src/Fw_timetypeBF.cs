/*
 * Provides data access for time-rule types in fw_timetype, using one OracleDataAccess per instance
 * for every method. Writes call the ins_, upd_ and del_fw_timetype procedures with an output flag
 * p_flag and turn a flag other than "0" into errString via ErrorBF. Reads return the first table
 * of a direct query.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
	/// <summary>
	/// 功能:数据层处理----时间规则类型
	/// </summary>
	public  class Fw_timetypeBF
	{
		#region Fields
		private OracleDataAccess oda;
		#endregion
   
		#region Constructors
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public Fw_timetypeBF()
		{
            // Each write method opens and closes this object around its single procedure call.
            oda = new OracleDataAccess();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Only the type name is sent; no id comes from the bean.
		/// </summary>
		public  void Insert(CheckUpBE.Fw_timetypeBE bean, ref string errString, int workID)
		{
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_timetype_name", bean.Timetype_name, DbType.String);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_timetype", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }
	
		/// <summary>
		/// Identifies the type by Timetype_id and sends its new name.
		/// </summary>
		public  void UpDate(CheckUpBE.Fw_timetypeBE bean, ref string errString, int workID)
		{
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_timetype_id", bean.Timetype_id, DbType.Int32);
            qpc.Add("p_timetype_name", bean.Timetype_name, DbType.String);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_timetype", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }
	
		/// <summary>
		/// Sends only Timetype_id; a refusal comes back as a flag other than "0" and ends up in
		/// errString.
		/// </summary>
		public  void Delete(CheckUpBE.Fw_timetypeBE bean, ref string errString, int workID)
		{
            string errCode = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_timetype_id", bean.Timetype_id, DbType.Int32);
            qpc.Add("p_flag", errCode, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_timetype", qpc);
            errCode = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                ErrorBF er = new ErrorBF();
                er.GetErrStrByCode(errCode.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取所有时间规则类型信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Returns all types unfiltered, in whatever order the database returns them, since
            // there is no ORDER BY.
            string strSql = "select  TIMETYPE_ID , TIMETYPE_NAME from fw_timetype";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据时间规则类型ID查找信息
        /// </summary>
        /// <param name="timetype_id">时间规则类型编号</param>
        /// <returns></returns>
        public DataTable GetDateByID(int timetype_id)
        {
            // Appends the id to the SQL text; no match gives an empty table.
            string strSql = "select  TIMETYPE_ID , TIMETYPE_NAME from fw_timetype where TIMETYPE_ID = " + timetype_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
		#endregion
	}
}
