/*
 * Maintains range records in Oracle, each tied to one person group and one item and holding three
 * pairs of decimal bounds (ck, lj and fw) plus a type. Insert and UpDate call procedures
 * ins_xm_range_type and upd_xm_range_type, while Delete calls del_xm_range. Each uses an output
 * status flag, reads it between oda.Open and oda.Close, and passes any value other than "0" to
 * errBF for the caller's errString. Reads come from view v_xm_range through QueryBF, by range id
 * or by a person and item pair. UpDatePlace changes the order value on the table directly.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
	/// <summary>
    /// 项目范围类的逻辑层
	/// </summary>
	public class Xm_rangeBF
	{
	    /// <summary>
	    /// Shared by the write methods, each of which opens it for one command and closes it
	    /// afterwards.
	    /// </summary>
	    OracleDataAccess oda;
		ErrorBF errBF;
		/// <summary>
		/// Executes every select in this class, separate from oda.
		/// </summary>
		QueryBF query;
		
		public Xm_rangeBF()
		{
		    oda      = new OracleDataAccess();
			errBF    = new ErrorBF();
			query    = new QueryBF();
		}
		
		/// <summary>
		///     插入数据（执行插入Xm_range的存储过程）
		/// </summary>
		/// <param name="bean">Xm_range对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Insert( Xm_rangeBE bean , ref string errString , int workID)
		{
		    // Receives the procedure's status; "0" means success and any other value is an error
		    // code.
		    string flag = "0";

            QueryParameterCollection inParams = new QueryParameterCollection();

            // Person_id and Item_id together place the range; no range id or place is sent on
            // insert.
            inParams.Add("p_person_id", bean.Person_id, DbType.Int32);
            inParams.Add("p_item_id", bean.Item_id, DbType.Int32);
            inParams.Add("p_create_by", bean.Create_by, DbType.Int32);
            // The six bounds go as Decimal, so fractional limits are sent as they are and not
            // rounded to integers.
            inParams.Add("p_ck_up", bean.Ck_up, DbType.Decimal);
            inParams.Add("p_ck_down", bean.Ck_down, DbType.Decimal);
            inParams.Add("p_lj_up", bean.Lj_up, DbType.Decimal);
            inParams.Add("p_lj_down", bean.Lj_down, DbType.Decimal);
            inParams.Add("p_fw_up", bean.Fw_up, DbType.Decimal);
            inParams.Add("p_fw_down", bean.Fw_down, DbType.Decimal);
            inParams.Add("p_memo", bean.Memo, DbType.String);
            inParams.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            inParams.Add("p_type", bean.Type ,DbType.Int32);//范围结果类型
			inParams.Add("p_flag",flag,DbType.String);
            // The procedure returns its status here, in a string buffer of 100 characters.
            inParams["p_flag"].Direction = ParameterDirection.Output;
            inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_xm_range_type",inParams);
			// Read only after the procedure has run and set the output value.
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();

			// errString is left unchanged on success; workID is used only for the error lookup.
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_range编号更新相关数据
		/// </summary>
		/// <param name="bean">Xm_range对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void UpDate( Xm_rangeBE bean ,ref string errString, int workID)
		{
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			// Range_id selects the row, so the person, the item, all bounds, Place and Type can
			// all be replaced on an existing range.
			inParams.Add("p_range_id" ,bean.Range_id    ,DbType.Int32);
			inParams.Add("p_person_id" ,bean.Person_id    ,DbType.Int32);
			inParams.Add("p_item_id" ,bean.Item_id    ,DbType.Int32);
			inParams.Add("p_modify_by" ,bean.Modify_by    ,DbType.Int32);
			inParams.Add("p_ck_up" ,bean.Ck_up    ,DbType.Decimal);
			inParams.Add("p_ck_down" ,bean.Ck_down    ,DbType.Decimal);
			inParams.Add("p_lj_up" ,bean.Lj_up    ,DbType.Decimal);
			inParams.Add("p_lj_down" ,bean.Lj_down    ,DbType.Decimal);
			inParams.Add("p_fw_up" ,bean.Fw_up    ,DbType.Decimal);
			inParams.Add("p_fw_down" ,bean.Fw_down    ,DbType.Decimal);
			inParams.Add("p_memo" ,bean.Memo    ,DbType.String);
			inParams.Add("p_place" ,bean.Place    ,DbType.Int32);
			inParams.Add("p_use_state_id" ,bean.Use_state_id    ,DbType.Int32);
			inParams.Add("p_type" ,bean.Type    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"upd_xm_range_type",inParams);
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();
			
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_range编号删除相关数据
		/// </summary>
		/// <param name="bean">Xm_range对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Delete( Xm_rangeBE bean ,ref string errString, int workID)
		{
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			// Only Range_id is sent to del_xm_range; the other bean values are not read.
			inParams.Add("p_range_id" ,bean.Range_id    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"del_xm_range",inParams);
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();
			
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}

		
		/// <summary>
		///     GetAll
		/// </summary>
		/// <returns></returns>
		public DataTable GetAll()
		{
			// Returns every range in the view with the joined item, person and use state columns,
			// for every use state.
			string querystring = "select  range_id , person_id , item_id , create_by , modify_by , ck_up , ck_down , lj_up , lj_down , fw_up , fw_down , use_state_id , memo , place , create_time , modify_time , item_name , father , person_name , person_code , use_state_name from v_xm_range";
			
			return query.GetTable(querystring);
		}

		/// <summary>
		///     根据Xm_range编号得到相关信息
		/// </summary>
		/// <param name="range_id">Xm_range编号</param>
		/// <returns></returns>
		public DataTable GetDateByID(int range_id)
		{
			// The id is formatted into the SQL; for example, range_id 15 gives "where range_id =
			// 15".
			string querystring ="select  range_id , person_id , item_id , create_by , modify_by , ck_up , ck_down , lj_up , lj_down , fw_up , fw_down , use_state_id , memo , place , create_time , modify_time , item_name , father , person_name , person_code , use_state_name" +
				" from v_xm_range where range_id = " + range_id ;
			
			return query.GetTable(querystring);
		}
		
		/// <summary>
		///     根据人群编号和项目编号得到相关信息
		/// </summary>
		/// <param name="person_id">人群编号</param>
		/// <param name="item_id">项目编号</param>
		/// <returns></returns>
		public DataTable GetDateByPersonIDAndItemID(int person_id,int item_id)
		{
			// Both ids must match; for person_id 2 and item_id 9 the filter is "person_id = 2 and
			// item_id = 9". The result can hold several rows if more than one range shares that
			// pair.
			string querystring ="select  range_id , person_id , item_id , create_by , modify_by , ck_up , ck_down , lj_up , lj_down , fw_up , fw_down , use_state_id , memo , place , create_time , modify_time , item_name , father , person_name , person_code , use_state_name" +
				" from v_xm_range where person_id = " + person_id + " and item_id = "+item_id;
			
			return query.GetTable(querystring);
		}
		/// <summary>
		///     根据编号更改排序
		/// </summary> 
		/// <param name="id"></param>
		/// <param name="place"></param>
		/// <param name="workID"></param>
		/// <returns></returns>
		public bool UpDatePlace(int id , int place,int workID)
		{
			// Oracle treats unquoted names without regard to case, so "Xm_range" names table
			// xm_range. No flag is produced here, and workID is written as modify_by.
			string strSql="update Xm_range set place = "+place+", modify_by = "+workID+" where range_id = " + id;
			
			oda.Open();
			int num = oda.ExecuteNonQuery(strSql);
			oda.Close();
			
			// Success means exactly one updated row; a range id that does not exist gives 0 and
			// false.
			if(num==1)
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
