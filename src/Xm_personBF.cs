/*
 * Maintains person group records in Oracle, each carrying a code, a name, a sex and a lower and
 * upper age bound. Insert, UpDate and Delete pass bean values to the ins_, upd_ and del_xm_person
 * procedures with an output status flag. Each call opens the shared oda connection, executes,
 * reads the flag and closes the connection. A flag other than "0" goes to errBF, which fills
 * errString for operator workID. Reads come from view v_xm_person through QueryBF, including
 * GetAllByUnion, which renames columns to Chinese headings. UpDatePlace changes the order value on
 * table xm_person directly.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
	/// <summary>
    /// 人群类的逻辑层
	/// </summary>
	public class Xm_personBF
	{
		/// <summary>
		/// The one connection object for the write methods; each opens it for its own command and
		/// closes it straight after.
		/// </summary>
		OracleDataAccess oda;
		ErrorBF errBF;
		/// <summary>
		/// Performs all selects, so the read methods do not touch oda.
		/// </summary>
		QueryBF query;
		
		public Xm_personBF()
		{
			oda      = new OracleDataAccess();
			errBF    = new ErrorBF();
			query    = new QueryBF();
		}
		
	    /// <summary>
		///     插入数据（执行插入Xm_person的存储过程）
		/// </summary>
		/// <param name="bean">Xm_person对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Insert( Xm_personBE bean ,ref string errString ,int workID)
		{
		    // After the call this holds the procedure's status; "0" is treated as success.
		    string flag = "0";

            QueryParameterCollection inParams = new QueryParameterCollection();

            inParams.Add("p_create_by", bean.Create_by, DbType.Int32);
            inParams.Add("p_person_name", bean.Person_name, DbType.String);
            inParams.Add("p_person_code", bean.Person_code, DbType.String);
            // Sex goes to the procedure as a string, while Age_down and Age_up go as integers.
            inParams.Add("p_sex", bean.Sex, DbType.String);
            inParams.Add("p_age_down", bean.Age_down, DbType.Int32);
            inParams.Add("p_age_up", bean.Age_up, DbType.Int32);
            inParams.Add("p_key", bean.Key, DbType.String);
            inParams.Add("p_is_show", bean.Is_show, DbType.Int32);
            inParams.Add("p_memo", bean.Memo, DbType.String);
            inParams.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            inParams.Add("p_can_del", bean.Can_del, DbType.Int32);
            inParams.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
            // The status is written back by the procedure, and an output string parameter needs a
            // Size, here 100.
            inParams["p_flag"].Direction = ParameterDirection.Output;
            inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_xm_person",inParams);
			// Read after ExecuteNonQuery has filled the output value.
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();

			// errString is written only when the flag is not "0"; workID is used just for this
			// lookup.
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_person编号更新相关数据
		/// </summary>
		/// <param name="bean">Xm_person对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void UpDate( Xm_personBE bean ,ref string errString, int workID)
		{
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			// Person_id selects the row to change, and Modify_by and Place are sent here but not
			// by Insert.
			inParams.Add("p_person_id" ,bean.Person_id    ,DbType.Int32);
			inParams.Add("p_modify_by" ,bean.Modify_by    ,DbType.Int32);
			inParams.Add("p_person_name" ,bean.Person_name    ,DbType.String);
			inParams.Add("p_person_code" ,bean.Person_code    ,DbType.String);
			inParams.Add("p_sex" ,bean.Sex    ,DbType.String);
			inParams.Add("p_age_down" ,bean.Age_down    ,DbType.Int32);
			inParams.Add("p_age_up" ,bean.Age_up    ,DbType.Int32);
			inParams.Add("p_key" ,bean.Key    ,DbType.String);
			inParams.Add("p_is_show" ,bean.Is_show    ,DbType.Int32);
			inParams.Add("p_memo" ,bean.Memo    ,DbType.String);
			inParams.Add("p_place" ,bean.Place    ,DbType.Int32);
			inParams.Add("p_use_state_id" ,bean.Use_state_id    ,DbType.Int32);
			inParams.Add("p_can_del" ,bean.Can_del    ,DbType.Int32);
			inParams.Add("p_is_defalt_show" ,bean.Is_defalt_show    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();//连接数据库
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"upd_xm_person",inParams);//ExecuteNonQuery执行非查询语句（更新数据库的语句）
			flag = inParams["p_flag"].Value.ToString();
			
			oda.Close();
			
			if( flag != "0" ) {
				errBF.GetErrStrByCode( flag.ToString(), ref errString, workID );
			}
		}
		/// <summary>
		///     根据Xm_person编号删除相关数据
		/// </summary>
		/// <param name="bean">Xm_person对象</param>
		/// <param name="errString">输出错误信息</param>
		/// <param name="workID">当前操作员ID</param>
		public  void Delete( Xm_personBE bean ,ref string errString, int workID)
		{
			string flag = "0";
			
			QueryParameterCollection inParams = new QueryParameterCollection();
			// Only Person_id is sent; the rest of the bean is not read.
			inParams.Add("p_person_id" ,bean.Person_id    ,DbType.Int32);
			inParams.Add("p_flag",flag,DbType.String);
			inParams["p_flag"].Direction = ParameterDirection.Output;
			inParams["p_flag"].Size = 100;
			
			oda.Open();
			int result = oda.ExecuteNonQuery(CommandType.StoredProcedure ,"del_xm_person",inParams);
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
			// Returns all rows of the view, with no filter on use state and no ordering.
			string querystring = "select  person_id , create_by , modify_by , person_name , person_code , sex , age_down , age_up , use_state_id , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , use_state_name , create_by_name , modify_by_name from v_xm_person";
			
			return query.GetTable(querystring);
		}

		/// <summary>
		///     根据Xm_person编号得到相关信息
		/// </summary>
		/// <param name="person_id">Xm_person编号</param>
		/// <returns></returns>
		public DataTable GetDateByID(int person_id)
		{
			// The id is formatted into the SQL; for example, person_id 6 gives "where person_id =
			// 6".
			string querystring ="select  person_id , create_by , modify_by , person_name , person_code , sex , age_down , age_up , use_state_id , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name, create_by_name , modify_by_name " +
				" from v_xm_person where person_id = " + person_id ;
			
			return query.GetTable(querystring);
		}
		
		/// <summary>
		///     得到所有人群信息（中文列名）
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllByUnion()
		{
			// Every column is renamed to a Chinese heading, so callers must read this table by
			// those aliases and not by the view's column names. It returns only code, name, sex,
			// the two age bounds, pym and use state name, with no id column.
			string querystring ="select  person_code as 人群编码, person_name as 人群名称, sex as 性别,age_up as 年龄上限, age_down as 年龄下限, pym as 拼音码, use_state_name as 使用状态" +
				" from v_xm_person";
			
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
			// A direct table update, so no flag or errString is produced and workID becomes
			// modify_by. For id 4, place 2 and workID 9, the text is "update xm_person set place =
			// 2, modify_by = 9 where person_id  = 4".
			string strSql="update xm_person set place = "+place+", modify_by = "+workID+" where person_id  = " + id;
			
			oda.Open();
			int num = oda.ExecuteNonQuery(strSql);
			oda.Close();
			
			// True only for exactly one changed row; an unknown id yields 0 rows and false.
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
