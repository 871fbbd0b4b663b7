/*
 * Maintains jb_ctrl_model records. Insert, UpDate and Delete each open the shared
 * OracleDataAccess, call a stored procedure, and read its p_flag output before closing. Any flag
 * other than "0" is passed to ErrorBF, which turns the code into the errString text. GetAll and
 * GetDateByID read the table with plain SQL through QueryBF. Both helper objects are created once
 * in the constructor and reused by every call.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Jb_ctrl_modelBF //模块模型
    {
        /// <summary>
        /// One connection object serves every call; each procedure call opens it and closes it
        /// again.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
		public Jb_ctrl_modelBF()
		{
			oda=new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
		}

		#region 维护
		/// <summary>
		/// 将操作表Jb_ctrl_modelBE的数据插入数据库
		/// <summary>
		public void Insert(Jb_ctrl_modelBE bean, ref string errString, int workID)
		{
            // "0" is the success code; the procedure's output overwrites this initial value.
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // The creator recorded is the caller's workID, not a field of the bean.
            parameters.Add("p_create_by", workID, DbType.Int32);
            parameters.Add("p_name_on_ctrl", bean.Name_on_ctrl, DbType.String);
            parameters.Add("p_ctrl_name", bean.Ctrl_name, DbType.String);
            parameters.Add("p_father", bean.Father, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_flag", flag, DbType.String);

			// p_flag must be an output parameter with a 100-character size so the procedure can
			// return its status code.
			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"ins_jb_ctrl_model",parameters);
			flag=parameters["p_flag"].Value.ToString();
			oda.Close();
            if (flag != "0")//数据库操作错误
            {
                // errString is changed only when the flag reports an error; on success the
                // caller's value is kept.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
		}

		/// <summary>
		/// 根据ID更新数据到数据库
		/// <summary>
        public void UpDate(Jb_ctrl_modelBE bean, ref string errString, int workID)
		{
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // The row is found by Ctrl_mdl_id. The modifier comes from the bean's Modify_by, and
            // workID is used only for the error lookup.
            parameters.Add("p_ctrl_mdl_id", bean.Ctrl_mdl_id, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_name_on_ctrl", bean.Name_on_ctrl, DbType.String);
            parameters.Add("p_ctrl_name", bean.Ctrl_name, DbType.String);
            parameters.Add("p_father", bean.Father, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_place",bean.Place,DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"upd_jb_ctrl_model",parameters);
			flag=parameters["p_flag"].Value.ToString();
			oda.Close();
            if (flag != "0")//数据库操作错误
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
		}

		/// <summary>
		/// 根据ID删除数据
		/// <summary>
        public void Delete(Jb_ctrl_modelBE bean, ref string errString, int workID)
		{
            string flag = "0";
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Only the id is needed to remove the row.
            parameters.Add("p_ctrl_mdl_id", bean.Ctrl_mdl_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);
			parameters["p_flag"].Direction=ParameterDirection.Output;
			parameters["p_flag"].Size=100;
			oda.Open();
			int nResult=oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"del_jb_ctrl_model",parameters);
			flag=parameters["p_flag"].Value.ToString();
			oda.Close();
            if (flag != "0")//数据库操作错误
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

		/// <summary>
		/// 获取所有数据
        /// <summary>
        public DataTable GetAll()
        {
            string sql = "select  ctrl_mdl_id , create_by , modify_by , name_on_ctrl , ctrl_name , father , memo , place , create_time , modify_time  from jb_ctrl_model";
            return query.GetTable(sql);
        }


        public DataTable GetDateByID(int ctrl_mdl_id)
        {
            // The id is an int placed directly into the SQL; an unknown id yields an empty table.
            string sql = "select  ctrl_mdl_id , create_by , modify_by , name_on_ctrl , ctrl_name , father , memo , place , create_time , modify_time  from jb_ctrl_model  where ctrl_mdl_id = " + ctrl_mdl_id;
            return query.GetTable(sql);
        }
 
        #endregion
	}
}
