/*
 * Maintains jb_function_lst, the list of system functions arranged under parent_id, with a use
 * flag, a remark and an order. Each write calls a stored procedure, reads the p_flag status and,
 * for any code other than "0", fills errString through ErrorBF. Reads run plain SQL and return the
 * first result table.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Jb_function_lstBF //系统功能列表
    {
		OracleDataAccess oda;
		public Jb_function_lstBF()
		{

			oda=new OracleDataAccess();
		}

		#region 维护
		/// <summary>
		/// 将操作表Jb_function_lstBE的数据插入数据库
		/// <summary>
		public void Insert(Jb_function_lstBE bean,ref string errString,int workID)
		{
			// "0" means success and is replaced by the procedure's output value.
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_function_name", bean.Function_name, DbType.String);
            // Insert sends no order_id, so the procedure alone sets the initial order. UpDate
            // passes Order_id explicitly.
            parameters.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            parameters.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            parameters.Add("p_remark", bean.Remark, DbType.String); 
            parameters.Add("p_flag", flag, DbType.String);
			// An output parameter of up to 100 characters receives the status code.
			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"ins_jb_function_lst",parameters);
			flag=parameters["p_flag"].Value.ToString();
			oda.Close();
			if(flag!="0")//数据库操作错误
			{
                // ErrorBF is created only on failure, and it alone sets errString.
                ErrorBF errBF = new ErrorBF();
				errBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
			}
		}

		/// <summary>
		/// 根据ID更新数据到数据库
		/// <summary>
        public void UpDate(Jb_function_lstBE bean, ref string errString, int workID)
		{
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Function_id selects the row; every other field is written from the bean.
            parameters.Add("p_function_id", bean.Function_id, DbType.Int32);
            parameters.Add("p_function_name", bean.Function_name, DbType.String);
            parameters.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            parameters.Add("p_order_id", bean.Order_id, DbType.Int32);
            parameters.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            parameters.Add("p_remark", bean.Remark, DbType.String); 
            parameters.Add("p_flag", flag, DbType.String);

			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"upd_jb_function_lst",parameters);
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
        public void Delete(Jb_function_lstBE bean, ref string errString, int workID)
		{
			string flag="0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Removal needs only Function_id.
            parameters.Add("p_function_id", bean.Function_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"del_jb_function_lst",parameters);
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
			// GetAll names its columns, so its result shape is fixed.
			string sql="select  function_id , function_name , parent_id , order_id , use_flag , remark from jb_function_lst";
			ds=oda.ExecuteDataset(System.Data.CommandType.Text,sql);
			return ds.Tables[0];
		}
		public DataTable GetDateByID(int function_id)
		{
			DataSet ds=new DataSet();
			// This query uses select *, so its columns follow the table's definition rather than
			// GetAll's list.
			string sql="select * from jb_function_lst where function_id = "+function_id;
			ds=oda.ExecuteDataset(System.Data.CommandType.Text,sql);
			return ds.Tables[0];
		}
 
		#endregion
	}
}
