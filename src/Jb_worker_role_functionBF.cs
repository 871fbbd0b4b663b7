/*
 * Replaces the function permissions attached to a worker role and reads role–function rows back
 * from the v_jb_worker_role_function view. Insert first runs the delete procedure for the role,
 * then calls ins_jb_worker_role_function once per list entry, so every save starts with a delete
 * for that role before any insert. Each procedure reports through a string output flag where "0"
 * means success. A nonzero code is turned into text by ErrorBF.GetErrStrByCode, and Insert then
 * throws MyException.
 */
using System;
using System.Data;
using System.Collections.Generic;

using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public   class Jb_worker_role_functionBF
    {
        /// <summary>
        /// One connection object per instance, shared by all methods; each procedure call below is
        /// wrapped in its own Open/Close pair.
        /// </summary>
        private OracleDataAccess oda;
        public Jb_worker_role_functionBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Insert passes its local flag as Delete's errString. The delete step therefore reports
        /// trouble only if the error lookup inside Delete rewrites that string. Any value other
        /// than "0" is copied into errString and aborts the save before the loop. With an empty
        /// list only the delete runs. A null list throws when the foreach starts, after the delete
        /// has already executed.
        /// </summary>
        public void Insert(int role_id,IList<Jb_function_lstBE> bean, int workID, ref string errString)
        {
            string flag = "0";
            Delete(ref flag, role_id,workID);
            if (flag != "0")
            {
                errString = flag;
                throw new CheckUpBF.MyException("保存角色权限过程出现异常，请重新保存！");
            }
            // Each entry is a separate procedure call with its own open/close. The loop stops at
            // the first nonzero flag, so entries before it have already been sent while later ones
            // are not.
            foreach (Jb_function_lstBE be in bean)
            {
                QueryParameterCollection queryParam = new QueryParameterCollection();

                queryParam.Add("p_role_id", role_id, DbType.Int32);
                queryParam.Add("p_function_id", be.Function_id, DbType.Int32);
                queryParam.Add("p_use_flag", be.Use_flag, DbType.Int32);


                queryParam.Add("p_worker_id", workID, DbType.Int32);
                // flag is still "0" here on every pass, because any other value has already
                // thrown. It only seeds the Output parameter, whose size of 100 bounds the
                // returned code.
                queryParam.Add("p_flag", flag, DbType.String);
                queryParam["p_flag"].Direction = ParameterDirection.Output;
                queryParam["p_flag"].Size = 100;

                oda.Open();
                int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_worker_role_function", queryParam);
                flag = queryParam["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    // 取得错误字符串
                    ErrorBF errorbf = new ErrorBF();
                    // errString receives the looked-up text before the exception is thrown, so a
                    // caller that catches MyException can read the message.
                    errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                    throw new CheckUpBF.MyException("保存角色权限过程出现异常，请重新保存！");
                }
            }
        }


        // 删除指定角色的权限
        public void Delete(ref string errString, int p_role_id,int workID)
        {
            // Unlike Insert, Delete throws nothing. A nonzero flag only fills errString through
            // the lookup, so a direct caller has to inspect errString itself.
            string flag = "0";
            QueryParameterCollection queryParam = new QueryParameterCollection();
            queryParam.Add("p_role_id", p_role_id, DbType.Int32);
            queryParam.Add("p_flag", flag, DbType.String);
            queryParam["p_flag"].Direction = ParameterDirection.Output;
            queryParam["p_flag"].Size = 100;

            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_worker_role_function", queryParam);
            flag = queryParam["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                // 取得错误字符串
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }


        }


        /// <summary>
        /// Unfiltered read of the whole view, including worker_id; only the first table of the
        /// returned DataSet is handed back.
        /// </summary>
        public DataTable GetAll()
        {
            string strSql = "select ";
            strSql = strSql + "  role_id , function_id , use_flag , worker_id , create_time , role_name , function_name , role_order_id , function_order_id ";
            strSql = strSql + "from v_jb_worker_role_function ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        // 获取指定字段数据
        public DataTable GetDateByRole_ID(int role_id)
        {
            // Same columns as GetAll except worker_id.
            string strSql = "select ";
            strSql = strSql + "  role_id , function_id , use_flag , create_time , role_name , function_name , role_order_id , function_order_id ";
            strSql = strSql + "from v_jb_worker_role_function ";
            // :role_id is an Oracle bind placeholder matched to the parameter named role_id below,
            // so the id travels as a value rather than as part of the SQL text.
            strSql = strSql + "where role_id = :role_id";

            QueryParameterCollection queryParam = new QueryParameterCollection();
            queryParam.Add("role_id", role_id, DbType.Int32);
            DataSet ds = new DataSet();
            //Open a database connection.
            oda.Open();

            if (queryParam.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParam);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            //Close database connection
            oda.Close();

            return ds.Tables[0];
        }
    }
}
