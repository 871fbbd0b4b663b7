/*
 * Maintains item kind records in Oracle. Writes go through the ins_, upd_ and del_xm_item_kind
 * stored procedures, reads go through view v_xm_item_kind, and UpDatePlace changes table
 * xm_item_kind with a plain update. Each write builds a parameter collection from the bean and
 * adds an output status flag. It then runs between oda.Open and oda.Close and passes any flag
 * other than "0" to errBF, which writes the message into the caller's errString for operator
 * workID. The read methods return DataTables through QueryBF and never touch oda.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
	public class Xm_item_kindBF
	{
		/// <summary>
		/// One connection wrapper per instance, shared by Insert, UpDate, Delete and UpDatePlace;
		/// each of them opens it just before executing and closes it right after.
		/// </summary>
		OracleDataAccess oda;
		/// <summary>
		/// Turns a procedure status other than "0" into the text written to errString.
		/// </summary>
		ErrorBF errBF;
		QueryBF query;
		
		public Xm_item_kindBF()
		{
			oda      = new OracleDataAccess();
			errBF    = new ErrorBF();
			query    = new QueryBF();
		}
		
	    /// <summary>
		///     插入数据（执行插入Xm_item_kind的存储过程）
		/// </summary>
		/// <param name="bean">Xm_item_kind对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Insert( Xm_item_kindBE bean ,ref string errString ,int workID)
		{
		    // Holds the procedure status; after execution "0" means success and any other value is
		    // treated as an error code.
		    string flag = "0";

            QueryParameterCollection inParams = new QueryParameterCollection();

            // Insert sends Create_by and no id or place, while UpDate sends Item_kind_id,
            // Modify_by and Place.
            inParams.Add("p_create_by", bean.Create_by, DbType.Int32);
            inParams.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            inParams.Add("p_item_kind_name", bean.Item_kind_name, DbType.String);
            inParams.Add("p_memo", bean.Memo, DbType.String);
            inParams.Add("p_key", bean.Key, DbType.String);
            inParams.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            inParams.Add("p_is_show", bean.Is_show, DbType.Int32);
            inParams.Add("p_can_del", bean.Can_del, DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
            // The flag comes back from the procedure, and an output string parameter needs a
            // buffer Size, here 100 characters.
            inParams["p_flag"].Direction = ParameterDirection.Output;
            inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_xm_item_kind",inParams);
			// Read only after ExecuteNonQuery, which is when the output value has been filled in.
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();

			// On "0" errString keeps whatever the caller passed in. workID is used only for this
			// lookup and is never sent to the procedure.
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_item_kind编号更新相关数据
		/// </summary>
		/// <param name="bean">Xm_item_kind对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void UpDate( Xm_item_kindBE bean ,ref string errString, int workID)
		{
			// Same flow as Insert, but the row is identified by Item_kind_id and Place is also
			// sent, so a full update can change the order too.
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			inParams.Add("p_item_kind_id" ,bean.Item_kind_id    ,DbType.Int32);
			inParams.Add("p_modify_by" ,bean.Modify_by    ,DbType.Int32);
			inParams.Add("p_use_state_id" ,bean.Use_state_id    ,DbType.Int32);
			inParams.Add("p_item_kind_name" ,bean.Item_kind_name    ,DbType.String);
			inParams.Add("p_memo" ,bean.Memo    ,DbType.String);
			inParams.Add("p_place" ,bean.Place    ,DbType.Int32);
			inParams.Add("p_key" ,bean.Key    ,DbType.String);
			inParams.Add("p_is_defalt_show" ,bean.Is_defalt_show    ,DbType.Int32);
			inParams.Add("p_is_show" ,bean.Is_show    ,DbType.Int32);
			inParams.Add("p_can_del" ,bean.Can_del    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();//连接数据库
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"upd_xm_item_kind",inParams);//ExecuteNonQuery执行非查询语句（更新数据库的语句）
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();
			
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_item_kind编号删除相关数据
		/// </summary>
		/// <param name="bean">Xm_item_kind对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Delete( Xm_item_kindBE bean ,ref string errString, int workID)
		{
			// Only the id and the status flag go to the procedure; every other bean property is
			// ignored.
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			inParams.Add("p_item_kind_id" ,bean.Item_kind_id    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"del_xm_item_kind",inParams);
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
			// No where or order by clause, so rows of every use state come back in whatever order
			// the database returns.
			string querystring = "select  item_kind_id , create_by , modify_by , use_state_id , item_kind_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_xm_item_kind";
			
			return query.GetTable(querystring);
		}

		/// <summary>
		///     根据Xm_item_kind编号得到相关信息
		/// </summary>
		/// <param name="item_kind_id">Xm_item_kind编号</param>
		/// <returns></returns>
		public DataTable GetDateByID(int item_kind_id)
		{
			// The int id is formatted into the SQL text; for example, 5 gives "where item_kind_id
			// = 5".
			string querystring ="select  item_kind_id , create_by , modify_by , use_state_id , item_kind_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name " +
				" from  v_xm_item_kind where item_kind_id = " + item_kind_id ;
			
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
			// Writes straight to the table, so no flag or errString is produced and workID is
			// stored as modify_by. For id 7, place 3 and workID 12, the text is "update
			// xm_item_kind set place = 3, modify_by = 12 where item_kind_id  = 7".
			string strSql="update xm_item_kind set place = "+place+", modify_by = "+workID+" where item_kind_id  = " + id;
			
			oda.Open();
			int num = oda.ExecuteNonQuery(strSql);
			oda.Close();
			
			// True only when exactly one row changed; an unknown id changes 0 rows and gives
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
