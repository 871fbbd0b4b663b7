/*
 * Keeps the links between an item and a note meaning type in Oracle. Insert, UpDate and Delete
 * call the ins_, upd_ and del_xm_item_node_type procedures, each with an output status flag. They
 * open the shared oda connection, execute, read the flag and close it again. Any flag other than
 * "0" is handed to errBF so the caller's errString receives the message for operator workID. The
 * three readers select from view v_xm_item_node_type through QueryBF, by link id, by item, or with
 * no filter.
 */
using System;
using System.Data;
using Websharp.Data; 
using CheckUpBE;

namespace CheckUpBF
{
	public class Xm_item_node_typeBF
	{
		/// <summary>
		/// Opened and closed around each procedure call; the read methods use query instead.
		/// </summary>
		OracleDataAccess oda;
		ErrorBF errBF;
		QueryBF query;
		
		public Xm_item_node_typeBF()
		{
			oda      = new OracleDataAccess();
			errBF    = new ErrorBF();
			query    = new QueryBF();
		}
		/// <summary>
		///     插入数据（执行插入Xm_item_node_type的存储过程）
		/// </summary>
		/// <param name="bean">Xm_item_node_type对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Insert( Xm_item_node_typeBE bean ,ref string errString ,int workID)
		{
		    string flag = "0";
		    
		    QueryParameterCollection inParams = new QueryParameterCollection();
		    // Only the item, the note meaning type and the creator are sent; memo, place and use
		    // state appear in the view but are not set by this method.
		    inParams.Add("p_item_id" , bean.Item_id , DbType.Int32);
		    inParams.Add("p_note_meaning_type_id" , bean.Note_meaning_type_id , DbType.Int32);
		    inParams.Add("p_create_by" , bean.Create_by , DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
            // The procedure writes its status here, and the string buffer is given 100 characters.
            inParams["p_flag"].Direction = ParameterDirection.Output;
            inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_xm_item_node_type",inParams);
			// Taken after the procedure has run; "0" means success and anything else is an error
			// code.
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();

			// errString changes only on failure, and workID serves just this error lookup.
			if(flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_item_node_type编号更新相关数据
		/// </summary>
		/// <param name="bean">Xm_item_node_type对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void UpDate( Xm_item_node_typeBE bean ,ref string errString, int workID)
		{
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			// The link is found by its own id, so Item_id and Note_meaning_type_id can both be
			// changed on an existing link; Modify_by is sent instead of Create_by.
			inParams.Add("p_xm_item_node_type_id" , bean.Xm_item_node_type_id , DbType.Int32);
		    inParams.Add("p_item_id" , bean.Item_id , DbType.Int32);
		    inParams.Add("p_note_meaning_type_id" , bean.Note_meaning_type_id , DbType.Int32);
		    inParams.Add("p_modify_by" , bean.Modify_by , DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"upd_xm_item_node_type",inParams);
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();
			
			if(flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_item_node_type编号删除相关数据
		/// </summary>
		/// <param name="bean">Xm_item_node_type对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Delete( Xm_item_node_typeBE bean ,ref string errString, int workID)
		{
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			// Only the link id is sent, so a single link is addressed and the bean's item and type
			// values are ignored.
			inParams.Add("p_xm_item_node_type_id" ,bean.Xm_item_node_type_id    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"del_xm_item_node_type",inParams);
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
			string querystring = "select  xm_item_node_type_id , item_id , note_meaning_type_id , create_by , modify_by , use_state_id , memo , place , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_xm_item_node_type";
			
			return query.GetTable(querystring);
		}

		/// <summary>
		///     根据Xm_item_node_type编号得到相关信息
		/// </summary>
		/// <param name="xm_item_node_type_id">Xm_item_node_type编号</param>
		/// <returns></returns>
		public DataTable GetDateByID(int xm_item_node_type_id)
		{
			// The id is formatted into the where clause; for example, 4 gives
			// "xm_item_node_type_id = 4".
			string querystring ="select  xm_item_node_type_id , item_id , note_meaning_type_id , create_by , modify_by , use_state_id , memo , place , create_time , modify_time,use_state_name,create_by_name,modify_by_name " +
				" from v_xm_item_node_type where xm_item_node_type_id = "+xm_item_node_type_id ;
			
			return query.GetTable(querystring);
		}
		
		/// <summary>
        ///     根据Xm_item编号得到相关的标记信息
		/// </summary>
		/// <param name="itemID">Xm_item编号</param>
		/// <returns></returns>
		public DataTable GetDateByItemID(int itemID)
		{
			// Returns every link of one item, whatever its note meaning type; for example, itemID
			// 9 filters on "item_id = 9".
			string querystring ="select  xm_item_node_type_id , item_id , note_meaning_type_id , create_by , modify_by , use_state_id , memo , place , create_time , modify_time,use_state_name,create_by_name,modify_by_name " +
				" from v_xm_item_node_type where item_id = "+itemID;
			return query.GetTable(querystring);
		}
		
	}
}
