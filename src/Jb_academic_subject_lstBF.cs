/*
 * Keeps jb_academic_subject_lst records in step with the database over one OracleDataAccess per
 * instance. Writes go through the ins_, upd_ and del_ stored procedures, and each reports its
 * result in the output string p_flag. Any value other than "0" is handed to
 * ErrorBF.GetErrStrByCode with workID, which fills errString. Reads are SELECT statements over the
 * same six columns, returned as the first table of the result.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Jb_academic_subject_lstBF
    {
        private OracleDataAccess oda;

        public Jb_academic_subject_lstBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Insert passes the name, parent_id, use_flag and keywords; discipline_id and order_id are
        /// sent only by UpDate.
        /// </summary>
        public void Insert(Jb_academic_subject_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_discipline_name", bean.Discipline_name, DbType.String);
            pc.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            pc.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            pc.Add("p_keywords", bean.Keywords, DbType.String);
            pc.Add("p_flag", flag, DbType.String);

            // Output string parameters need a Size; 100 caps the length of the code the procedure
            // can send back.
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // insert
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_academic_subject_lst", pc);
            // If the procedure leaves the flag as DBNull, ToString gives an empty string, which is
            // not "0" and so is treated as an error code.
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


        public void UpDate(Jb_academic_subject_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_discipline_id", bean.Discipline_id, DbType.Int32);
            pc.Add("p_discipline_name", bean.Discipline_name, DbType.String);
            pc.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            pc.Add("p_order_id", bean.Order_id, DbType.Int32);
            pc.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            pc.Add("p_keywords", bean.Keywords, DbType.String);
            pc.Add("p_flag", flag, DbType.String);

            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // update
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_academic_subject_lst", pc);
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
        /// Deleting needs only discipline_id; the other fields of bean are not read.
        /// </summary>
        public void Delete(Jb_academic_subject_lstBE bean, ref string errString, int workID)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_discipline_id", bean.Discipline_id, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);

            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // 打开
            oda.Open();
            // delete
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_academic_subject_lst", pc);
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
            string sql=@"select  discipline_id , discipline_name , parent_id , order_id , use_flag , keywords from jb_academic_subject_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        
        
        public DataTable GetDateByID(int discipline_id)
        {
            // discipline_id is an int, so concatenation yields digits only; for example, 12 gives
            // "where discipline_id = 12".
            string sql = @"select  discipline_id , discipline_name , parent_id , order_id , use_flag , keywords from jb_academic_subject_lst where discipline_id = " + discipline_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
