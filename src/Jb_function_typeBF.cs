/*
 * Maintains jb_function_type records, which are arranged under father with a place, a key and a
 * memo. Insert, UpDate and Delete call stored procedures and check the p_flag output. Any value
 * other than "0" is translated into errString by an ErrorBF created on demand. The read methods
 * return the first table of a plain SQL select over the same columns.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Jb_function_typeBF //系统功能类型
    {
		OracleDataAccess oda;
		public Jb_function_typeBF()
		{
			oda=new OracleDataAccess();
		}

		#region 维护
		/// <summary>
		/// 将操作表Jb_function_typeBE的数据插入数据库
		/// <summary>
		public void Insert(Jb_function_typeBE bean,ref string errString,int workID)
		{
			// The success code "0" is overwritten by the procedure's output.
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Here the creator comes from the bean's Create_by, while workID is used only to look
            // up error text.
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_function_type_name", bean.Function_type_name, DbType.String);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_key", bean.Key, DbType.String);
            parameters.Add("p_father", bean.Father, DbType.Int32); 
            parameters.Add("p_flag", flag, DbType.String);
			// The output parameter needs a size (100) so the status string can be returned.
			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"ins_jb_function_type",parameters);
			flag=parameters["p_flag"].Value.ToString();
			oda.Close();
			if(flag!="0")//数据库操作错误
			{
                // errString is set only when the procedure returns a non-"0" code.
                ErrorBF errBF = new ErrorBF();
				errBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
			}
		}

		/// <summary>
		/// 根据ID更新数据到数据库
		/// <summary>
        public void UpDate(Jb_function_typeBE bean, ref string errString, int workID)
		{
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Function_type_id picks the row. Modify_by and place are passed here but not on
            // insert.
            parameters.Add("p_function_type_id", bean.Function_type_id, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_function_type_name", bean.Function_type_name, DbType.String);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_place", bean.Place, DbType.Int32);
            parameters.Add("p_key", bean.Key, DbType.String);
            parameters.Add("p_father", bean.Father, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"upd_jb_function_type",parameters);
			flag=parameters["p_flag"].Value.ToString();
			oda.Close();
			if(flag!="0")//数据库操作错误
			{
                ErrorBF errBF = new ErrorBF();
				errBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
			}
		}

		/// <summary>
		/// 根据ID删除数据
		/// <summary>
        public void Delete(Jb_function_typeBE bean, ref string errString, int workID)
		{
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Deletion is keyed only by Function_type_id.
            parameters.Add("p_function_type_id", bean.Function_type_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"del_jb_function_type",parameters);
			flag=parameters["p_flag"].Value.ToString();
			oda.Close();
			if(flag!="0")//数据库操作错误
			{
                ErrorBF errBF = new ErrorBF();
				errBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
			}
		}
		/// <summary>
		/// 获取所有数据
		/// <summary>
		public DataTable GetAll()
		{
			DataSet ds=new DataSet();
			// pym is read here but never written by this class.
			string sql="select  function_type_id , create_by , modify_by , function_type_name , memo , place , pym , key , create_time , modify_time , father from jb_function_type";
			ds=oda.ExecuteDataset(System.Data.CommandType.Text,sql);
			return ds.Tables[0];
		}
		public DataTable GetDateByID(int function_type_id)
		{
			DataSet ds=new DataSet();
			// The int id is concatenated into the SQL text; no match returns an empty table.
			string sql="select  function_type_id , create_by , modify_by , function_type_name , memo , place , pym , key , create_time , modify_time , father from jb_function_type where function_type_id = "+function_type_id;
			ds=oda.ExecuteDataset(System.Data.CommandType.Text,sql);
			return ds.Tables[0];
		}
 
		#endregion
	}
}
