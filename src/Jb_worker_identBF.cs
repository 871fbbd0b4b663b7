/*
 * Manages jb_worker_ident, the per-worker details keyed by worker_id: specialty, discipline,
 * academic level, sex, birthday, email and remark. Writes go through stored procedures whose
 * string output p_flag is "0" on success and an error code otherwise. ErrorBF turns such a code
 * into errString for the caller. Reads hand select text to QueryBF.GetTable. The constructor
 * builds the data-access, error and query helpers once, and the methods share them.
 */
using System;
using System.Data;
using CheckUpBE;
using Common;
using CommonHelper;
using Websharp.Data;

namespace CheckUpBF
{
    public class Jb_worker_identBF
    {
        /// <summary>
        /// Used only by the write methods, each opening and closing it around a single procedure
        /// call.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Shared translator for status codes other than "0"; UpDate and Delete use it, while
        /// Insert builds its own local instance.
        /// </summary>
        ErrorBF errBF;
        /// <summary>
        /// Runs the select text for GetAll and GetDateByID.
        /// </summary>
        QueryBF query;
        public Jb_worker_identBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 在表jb_worker_ident中插入新记录
        /// </summary>
        public void Insert(Jb_worker_identBE bean, ref string errString ,int workID)
        {
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // The caller supplies Worker_id; Insert returns no generated key.
            Par.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            Par.Add("p_specialty_id", bean.Specialty_id, DbType.Int32);
            Par.Add("p_discipline_id", bean.Discipline_id, DbType.Int32);
            Par.Add("p_academic_level_id", bean.Academic_level_id, DbType.Int32);
            Par.Add("p_sex_id", bean.Sex_id, DbType.Int32);
            // Birthday is sent as text from ToShortDateString, whose format follows the current
            // culture, whereas UpDate sends it as a DateTime.
            Par.Add("p_birthday", bean.Birthday.ToShortDateString(), DbType.String);
            Par.Add("p_email", bean.Email, DbType.String);
            Par.Add("p_remark", bean.Remark, DbType.String);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_worker_ident",Par);
            iReturn = Par["p_flag"].Value.ToString();           

            oda.Close();
            if (iReturn != "0")
            {
                // This local ErrorBF hides the errBF field inside the block.
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString,workID);
            }
        }




        /// <summary>
        /// 根据jb_worker_identBE的实例,更新表jb_worker_ident的数据
        /// </summary> 
        public void  UpDate(Jb_worker_identBE bean, ref string errString, int workID)
         {
             string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            Par.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            Par.Add("p_specialty_id", bean.Specialty_id, DbType.Int32);
            Par.Add("p_discipline_id", bean.Discipline_id, DbType.Int32);
            Par.Add("p_academic_level_id", bean.Academic_level_id, DbType.Int32);
            Par.Add("p_sex_id", bean.Sex_id, DbType.Int32);
            // Sent as DbType.DateTime, unlike the string form that Insert uses.
            Par.Add("p_birthday", bean.Birthday, DbType.DateTime);
            Par.Add("p_email", bean.Email, DbType.String);
            Par.Add("p_remark", bean.Remark, DbType.String);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
             oda.Open();
             int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_worker_ident",Par);
             iReturn = Par["p_flag"].Value.ToString();     
             oda.Close();
             if (iReturn != "0")
             {
                 errBF.GetErrStrByCode(iReturn.ToString(),ref errString, workID);
             }
         }
        /// <summary>
        /// 在表jb_worker_ident中删除部分记录
        /// </summary> 
        public void Delete(Jb_worker_identBE bean, ref string errString, int workID)
        {
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // Delete uses only Worker_id; the bean's other fields are ignored.
            Par.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_worker_ident",Par);
            iReturn = Par["p_flag"].Value.ToString();  
            oda.Close();
            if (iReturn != "0")
            {
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 查询jb_worker_ident得到所有数据
        /// </summary> 
        public DataTable GetAll()
        { 
            string sql = @"select  worker_id , specialty_id , discipline_id , academic_level_id , sex_id , birthday , email , create_time , remark from jb_worker_ident";
            // Every row, unfiltered; create_time is read here but never sent by the write methods.
            return query.GetTable(sql);
        }
        /// <summary>
        /// 查询jb_worker_ident得到指定主键的值
        /// </summary>
       public DataTable GetDateByID(int worker_id)
        {         
            // worker_id 42 gives "... where worker_id = 42"; an unknown id yields an empty table.
            string sql = "select  worker_id , specialty_id , discipline_id , academic_level_id , sex_id , birthday , email , create_time , remark from jb_worker_ident where worker_id = " + worker_id;
            return query.GetTable(sql);
        }

    }
}
