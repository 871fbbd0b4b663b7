/*
 * Maintains jb_error_type_lst error-type records, which form a tree through parent_id and carry a
 * use flag. Inserts, updates and deletes go through stored procedures that report a status in
 * p_flag. Any status other than "0" is turned into errString by an ErrorBF created only on
 * failure. Reads run plain SQL through ExecuteDataset and return the first table.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Jb_error_type_lstBF //公共出错项目类型
    {
		OracleDataAccess oda;
		public Jb_error_type_lstBF()
		{
			oda=new OracleDataAccess();
		}

		#region 维护
		/// <summary>
		/// 将操作表Jb_error_type_lstBE的数据插入数据库
		/// <summary>
		public void Insert(Jb_error_type_lstBE bean,ref string errString,int workID)
		{
			// Starts at the success code "0"; the procedure's output replaces it.
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_error_type_name", bean.Error_type_name, DbType.String);
            // Insert sends no order_id, so the procedure alone decides the initial position.
            // UpDate is the method that sets order_id.
            parameters.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            parameters.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
			// The output size of 100 characters lets the procedure return its status code string.
			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"ins_jb_error_type_lst",parameters);
			flag=parameters["p_flag"].Value.ToString();
			oda.Close();
			if(flag!="0")//数据库操作错误
			{
                // ErrorBF is created only when an error code has to be translated into errString.
                ErrorBF errBF = new ErrorBF();
				errBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
			}
		}

		/// <summary>
		/// 根据ID更新数据到数据库
		/// <summary>
        public void UpDate(Jb_error_type_lstBE bean, ref string errString, int workID)
		{
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // The row to change is chosen by Error_type_id; the other fields overwrite its stored
            // values.
            parameters.Add("p_error_type_id", bean.Error_type_id, DbType.Int32);
            parameters.Add("p_error_type_name", bean.Error_type_name, DbType.String);
            parameters.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            parameters.Add("p_order_id", bean.Order_id, DbType.Int32);
            parameters.Add("p_use_flag", bean.Use_flag, DbType.Int32); 
            parameters.Add("p_flag",flag,DbType.String);

			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"upd_jb_error_type_lst",parameters);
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
        public void Delete(Jb_error_type_lstBE bean, ref string errString, int workID)
		{
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Deletion is keyed only by Error_type_id.
            parameters.Add("p_error_type_id", bean.Error_type_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"del_jb_error_type_lst",parameters);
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
			string sql="select  error_type_id , error_type_name , parent_id , order_id , use_flag from jb_error_type_lst";
			// ExecuteDataset returns a DataSet, and the query's rows are in its first table.
			ds=oda.ExecuteDataset(System.Data.CommandType.Text,sql);
			return ds.Tables[0];
		}
		public DataTable GetDateByID(int error_type_id)
		{
			DataSet ds=new DataSet();
			// The int id is concatenated into the SQL; no match gives an empty table.
			string sql="select  error_type_id , error_type_name , parent_id , order_id , use_flag from jb_error_type_lst where error_type_id = "+error_type_id;
			ds=oda.ExecuteDataset(System.Data.CommandType.Text,sql);
			return ds.Tables[0];
		}
 
		#endregion
	}
}
