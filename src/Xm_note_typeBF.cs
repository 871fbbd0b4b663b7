/*
 * Maintains note type records in Oracle, following the same pattern as the other classes in this
 * namespace. Insert, UpDate and Delete send bean values to the ins_, upd_ and del_xm_note_type
 * procedures, with an extra output parameter for a status flag. Each opens the shared oda
 * connection before execution and closes it after the flag is read, and only a flag other than "0"
 * makes errBF write a message into errString. GetAll and GetDateByID read view v_xm_note_type
 * through QueryBF. UpDatePlace sets place and modify_by on table xm_note_type directly and reports
 * success as a boolean.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
	public class Xm_note_typeBF
	{
		/// <summary>
		/// Used only by the write methods, each of which brackets its single command with Open and
		/// Close.
		/// </summary>
		OracleDataAccess oda;
		ErrorBF errBF;
		/// <summary>
		/// Runs the select statements, so the reads stay independent of oda's open or closed state.
		/// </summary>
		QueryBF query;
		
		public Xm_note_typeBF()
		{
			oda      = new OracleDataAccess();
			errBF    = new ErrorBF();
			query    = new QueryBF();
		}
		
	    /// <summary>
		///     插入数据（执行插入Xm_note_type的存储过程）
		/// </summary>
		/// <param name="bean">Xm_note_type对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Insert( Xm_note_typeBE bean ,ref string errString ,int workID)
		{
		    // Status of the procedure after it runs; "0" is the success value the code tests for
		    // below.
		    string flag = "0";

            QueryParameterCollection inParams = new QueryParameterCollection();

            // Insert sends no note type id and no place, while UpDate adds Note_type_id, Modify_by
            // and Place.
            inParams.Add("p_create_by", bean.Create_by, DbType.Int32);
            inParams.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            inParams.Add("p_note_type_name", bean.Note_type_name, DbType.String);
            inParams.Add("p_memo", bean.Memo, DbType.String);
            inParams.Add("p_key", bean.Key, DbType.String);
            inParams.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            inParams.Add("p_can_del", bean.Can_del, DbType.Int32);
            inParams.Add("p_is_show", bean.Is_show, DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
            // Output direction lets the procedure return its status, and Size 100 sets the length
            // of the returned string.
            inParams["p_flag"].Direction = ParameterDirection.Output;
            inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_xm_note_type",inParams);
			// Read after execution and before Close, once the procedure has set the output value.
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();

			// On success errString is left untouched; workID reaches only the error lookup, not
			// the procedure.
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_note_type编号更新相关数据
		/// </summary>
		/// <param name="bean">Xm_note_type对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void UpDate( Xm_note_typeBE bean ,ref string errString, int workID)
		{
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			// The row is chosen by Note_type_id, and all other fields, Place included, are
			// replaced from the bean.
			inParams.Add("p_note_type_id" ,bean.Note_type_id    ,DbType.Int32);
			inParams.Add("p_modify_by" ,bean.Modify_by    ,DbType.Int32);
			inParams.Add("p_use_state_id" ,bean.Use_state_id    ,DbType.Int32);
			inParams.Add("p_note_type_name" ,bean.Note_type_name    ,DbType.String);
			inParams.Add("p_memo" ,bean.Memo    ,DbType.String);
			inParams.Add("p_place" ,bean.Place    ,DbType.Int32);
			inParams.Add("p_key" ,bean.Key    ,DbType.String);
			inParams.Add("p_is_defalt_show" ,bean.Is_defalt_show    ,DbType.Int32);
			inParams.Add("p_can_del" ,bean.Can_del    ,DbType.Int32);
			inParams.Add("p_is_show" ,bean.Is_show    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();//连接数据库
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"upd_xm_note_type",inParams);//ExecuteNonQuery执行非查询语句（更新数据库的语句）
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();
			
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_note_type编号删除相关数据
		/// </summary>
		/// <param name="bean">Xm_note_type对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Delete( Xm_note_typeBE bean ,ref string errString, int workID)
		{
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			// Delete needs only Note_type_id from the bean; nothing else in it is read.
			inParams.Add("p_note_type_id" ,bean.Note_type_id    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"del_xm_note_type",inParams);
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
			// Returns every row of the view, across all use states, with the joined use state and
			// operator name columns.
			string querystring = "select  note_type_id , create_by , modify_by , use_state_id , note_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_xm_note_type";
			
			return query.GetTable(querystring);
		}

		/// <summary>
		///     根据Xm_note_type编号得到相关信息
		/// </summary>
		/// <param name="note_type_id">Xm_note_type编号</param>
		/// <returns></returns>
		public DataTable GetDateByID(int note_type_id)
		{
			// The id becomes part of the SQL text; for example, note_type_id 12 gives "where
			// note_type_id = 12".
			string querystring ="select  note_type_id , create_by , modify_by , use_state_id , note_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name" +
				" from v_xm_note_type where note_type_id = " + note_type_id ;
			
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
			// No procedure or flag is involved here; the operator id is written as modify_by. For
			// id 3, place 1 and workID 8, the statement is "update xm_note_type set place = 1,
			// modify_by = 8 where note_type_id  = 3".
			string strSql="update xm_note_type set place = "+place+", modify_by = "+workID+" where note_type_id  = " + id;
			
			oda.Open();
			int num = oda.ExecuteNonQuery(strSql);
			oda.Close();
			
			// Only one affected row counts as success; zero rows, as with a missing id, returns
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
