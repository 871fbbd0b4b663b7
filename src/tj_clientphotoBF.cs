/*
 * Deletes and inserts client photo rows, the records that link a registration to a stored image
 * file together with its storage credentials and image types. Deletion builds a SQL string with
 * quote-doubled values and runs it through QueryBF. Insertion binds every entity field to
 * ins_TJ_CLIENTPHOTO_imgsavetype and turns a non-"0" p_flag into an exception. The insert is
 * private, so only members of this class can call it.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class tj_clientphotoBF
    {
        OracleDataAccess oda;//用于数据库操作
        QueryBF queryBF;
        public tj_clientphotoBF() //构造函数
        {
            oda = new OracleDataAccess();
            queryBF = new QueryBF();
        }
        /// <summary>
        /// 删除Tj_clientphoto表中Reg_id = {0} and PACS_HIT='{1}'; string.Format(regID,p_PACS_HIT)
        /// </summary>
        public void Del_tj_clientphoto(string regID,string p_PACS_HIT)
        {
            // Null arguments become empty strings and single quotes are doubled, so a PACS_HIT of
            // ab'c becomes 'ab''c'. Both values are written as quoted text, including reg_id.
            string string_sqlDel = "delete tj_clientphoto where reg_id = '" + (regID ?? "").Replace("'", "''") + "' and PACS_HIT = '" + (p_PACS_HIT ?? "").Replace("'", "''") + "'";
            new QueryBF().execSql(string_sqlDel);
        }
        #region 插入客户报告对象
        /// <summary>
        /// 插入客户报告对象
        /// </summary>
        /// <param name="be">客户报告实体</param>
        private void Ins_tj_clientphoto(Tj_clientphotoBE be)
        {
            // "0" means success; any other value returned through p_flag is treated as failure
            // below.
            String p_flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_Reg_id", be.Reg_id, DbType.Int32);
            p.Add("p_CREATE_BY", be.Create_by, DbType.Int32);
            p.Add("p_MODIFY_BY", be.Modify_by, DbType.Int32);
            p.Add("p_Use_state_id", be.Use_state_id, DbType.Int32);
            p.Add("p_Createtime", be.Createtime, DbType.DateTime);
            p.Add("p_Memo", be.Memo, DbType.String);
            p.Add("p_MEMO_SJ", be.Memo_sj, DbType.String);
            p.Add("p_MEMO_JG", be.Memo_jg, DbType.String);
            p.Add("p_PACS_HIT", be.Pacs_hit, DbType.String);
            p.Add("p_FILE_NAME", be.File_name, DbType.String);
            p.Add("p_FTPUSERID", be.Ftpuserid, DbType.String);
            p.Add("p_FTPPASSWORD", be.Ftppassword, DbType.String);
            p.Add("p_IMAGESAVETYPE", be.Imagesavetype, DbType.String);
            p.Add("p_IMAGETYPE", be.Imagetype, DbType.String);

            p.Add("p_flag", p_flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            try
            {
                oda.Open();
                Int32 i = oda.ExecuteNonQuery(
                    System.Data.CommandType.StoredProcedure,
                    "ins_TJ_CLIENTPHOTO_imgsavetype",
                    p);
                // Read before Close, while the output value is still in the parameter collection.
                p_flag = p["p_flag"].Value.ToString();
                oda.Close();
                if (p_flag == "0")
                {

                }
                else
                {
                    // A flag other than "0" becomes an exception whose message ends with the raw
                    // code rather than a looked-up message, and the catch passes it on to the
                    // caller.
                    throw new Exception("保存客户报告失败tj_clientphoto错误信息"+p_flag);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
