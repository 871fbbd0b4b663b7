/*
 * Handles records of jb_error_detail_type over one OracleDataAccess per instance. Insert, UpDate
 * and Delete call the ins_, upd_ and del_ stored procedures with named parameters and read the
 * output p_flag afterwards. A flag of "0" is success, and any other code becomes a message in
 * errString through ErrorBF.GetErrStrByCode for workID. GetAll and GetDateByID return the first
 * table of a plain SELECT over all eleven columns, including pym, create_time and modify_time,
 * which neither write method passes.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_error_detail_typeBF
    {
        private OracleDataAccess oda;

        public Jb_error_detail_typeBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Insert records the creator through p_create_by; neither the id nor place is sent here.
        /// </summary>
        public void Insert(Jb_error_detail_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_error_detail_type_name", bean.Error_detail_type_name, DbType.String);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_key", bean.Key, DbType.String);
            pc.Add("p_create_by", bean.Create_by, DbType.Int32);
            pc.Add("p_father", bean.Father, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            // The output flag needs Direction Output and a Size; 100 is the longest code string
            // the procedure can hand back.
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // insert
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_error_detail_type", pc);
            flag = pc["p_flag"].Value.ToString();
            // 关闭会话
            oda.Close();
            // Any flag other than exactly "0", an empty string included, is looked up as an error
            // code.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                //返回错误信息
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// UpDate finds the row by Error_detail_type_id and records the editor through p_modify_by;
        /// it is the only write that sends place.
        /// </summary>
        public void UpDate(Jb_error_detail_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_error_detail_type_id", bean.Error_detail_type_id, DbType.Int32);
            pc.Add("p_error_detail_type_name", bean.Error_detail_type_name, DbType.String);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_key", bean.Key, DbType.String);
            pc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            pc.Add("p_father", bean.Father, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // update
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_error_detail_type", pc);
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


        /// <summary>
        /// Delete needs only the id; the rest of bean is not read.
        /// </summary>
        public void Delete(Jb_error_detail_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_error_detail_type_id", bean.Error_detail_type_id, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // delete
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_error_detail_type", pc);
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
            string sql=@"select  error_detail_type_id , error_detail_type_name , memo , place , pym , key , create_by , create_time , modify_by , modify_time , father from jb_error_detail_type";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        
        
        public DataTable GetDateByID(int error_detail_type_id)
        {
            // The int id becomes part of the SQL text, so 42 gives "where error_detail_type_id =
            // 42".
            string sql = @"select  error_detail_type_id , error_detail_type_name , memo , place , pym , key , create_by , create_time , modify_by , modify_time , father from jb_error_detail_type where error_detail_type_id = " + error_detail_type_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
