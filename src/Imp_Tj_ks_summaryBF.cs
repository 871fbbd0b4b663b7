/*
 * Creates and removes ks_summary rows through stored procedures and reads them with plain SQL.
 * Insert and Delete bind their values plus an output flag and run the procedure between Open and
 * Close. They pass any non-zero flag to ErrorBF.GetErrStrByCode together with errString by
 * reference and the worker id; Insert also returns the flag as a number.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class imp_Tj_ks_summaryBF
    {
        private OracleDataAccess oda; 
        /// <summary>
        /// Receives every non-zero procedure flag through GetErrStrByCode, along with the caller's
        /// errString by reference.
        /// </summary>
        ErrorBF errBF ;
        QueryBF query;

        public imp_Tj_ks_summaryBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// Binds item id, registration id and creator to imp_ins_tj_ks_summary. The return value is
        /// the flag converted to int: 0 on success, otherwise the code itself, e.g. "5" gives 5. A
        /// non-numeric flag makes Convert.ToInt32 throw after the error lookup has already run.
        /// </summary>
        public int Insert(Tj_ks_summaryBE bean, ref string errString, int workID)
        {
            //保存存储过程的输出参数
            string flag = "0";
            //创建参数对象并赋值
            QueryParameterCollection parm_now = new QueryParameterCollection();
            parm_now.Add("p_item_id", bean.Item_id, DbType.Int32);
            parm_now.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            parm_now.Add("p_create_by", bean.Create_by, DbType.Int32);
            parm_now.Add("p_flag", flag, DbType.String);
            parm_now["p_flag"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Size = 100;

            oda.Open();

            //执行数据修改，并返回受影响的行数
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "imp_ins_tj_ks_summary", parm_now);

            //获取输出参数,并保存
            flag = parm_now["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
               
            }
            return Convert.ToInt32(flag);
        }
        /// <summary>
        /// Only Ks_summary_id is read from the bean. Nothing is returned, so callers learn of a
        /// failure only through errString.
        /// </summary>
        public void Delete(Tj_ks_summaryBE bean, ref string errString, int workID)
        {
            //保存存储过程的输出参数
            string flag = "0";
            //创建参数对象并赋值
            QueryParameterCollection parm_now = new QueryParameterCollection();
            parm_now.Add("p_ks_summary_id", bean.Ks_summary_id, DbType.Int32);
            parm_now.Add("p_flag", flag, DbType.String);
            parm_now["p_flag"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Size = 100;

            oda.Open();

            //执行数据修改，并返回受影响的行数
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_ks_summary", parm_now);

            //获取输出参数,并保存
            flag = parm_now["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
               
            }
        }

        public DataTable GetAll()
        {
            string sql = "select  ks_summary_id , item_id , reg_id , create_by , modify_by , use_state_id , create_time , modify_time from tj_ks_summary";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Appends the integer id to the query and returns the matching rows, or an empty table
        /// when none match.
        /// </summary>
        public DataTable GetDateByID(int ks_summary_id)
        {
            string sql = "select  ks_summary_id , item_id , reg_id , create_by , modify_by , use_state_id , create_time , modify_time from tj_ks_summary where ks_summary_id = " + ks_summary_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
