/*
 * Maintains rows of jb_academic_level_lst through one OracleDataAccess per instance. Insert,
 * UpDate and Delete each pack the record's fields into named parameters, call the matching ins_,
 * upd_ or del_ stored procedure and read back the output p_flag. A flag of "0" means success; any
 * other code is turned into a message in errString by ErrorBF.GetErrStrByCode for the given
 * workID. errString is left as passed in when the flag is "0". GetAll and GetDateByID run plain
 * SELECT text and return the first table of the result.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_academic_level_lstBF
    {
        private OracleDataAccess oda;

        public Jb_academic_level_lstBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Insert sends only the name and the use flag; the id and order_id are passed only by
        /// UpDate.
        /// </summary>
        public void Insert(Jb_academic_level_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_academic_level_name", bean.Academic_level_name, DbType.String);
            pc.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            // The procedure fills in p_flag. The Size of 100 gives room for a returned string of
            // up to 100 characters, and the initial "0" is replaced by whatever the procedure
            // returns.
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // insert
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_academic_level_lst", pc);
            flag = pc["p_flag"].Value.ToString();
            // 关闭会话
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                //返回错误信息
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        public void UpDate(Jb_academic_level_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_academic_level_id", bean.Academic_level_id, DbType.Int32);
            pc.Add("p_academic_level_name", bean.Academic_level_name, DbType.String);
            pc.Add("p_order_id", bean.Order_id, DbType.Int32);
            pc.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // update
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_academic_level_lst", pc);
            flag = pc["p_flag"].Value.ToString();
            // 关闭会话
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                //返回错误信息
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        public void Delete(Jb_academic_level_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_academic_level_id", bean.Academic_level_id, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // delete
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_academic_level_lst", pc);
            flag = pc["p_flag"].Value.ToString();
            // 关闭会话
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                //返回错误信息
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        
        
        public DataTable GetAll()
        {
            string sql=@"select  academic_level_id , academic_level_name , order_id , use_flag from jb_academic_level_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        
        
        public DataTable GetDateByID(int academic_level_id)
        {
            // The integer id is written straight into the SQL text, so 7 gives "where
            // academic_level_id = 7"; an id with no row matches nothing.
            string sql = @"select  academic_level_id , academic_level_name , order_id , use_flag from jb_academic_level_lst where academic_level_id = " + academic_level_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
