/*
 * Maintains rows of the fw_bodycreaterule table through one OracleDataAccess held per instance.
 * Insert, UpDate and Delete each follow the same path: build a parameter set from a
 * Fw_bodycreateruleBE, open the connection, run a stored procedure, read its string output p_flag,
 * then close. Any flag other than "0" is passed to ErrorBF.GetErrStrByCode with the caller's
 * workID, and that call writes a message into errString. GetAll and GetDateByID read the same
 * twelve columns with plain SQL and return the first table of the result.
 */
using System;
using System.Linq;
using CheckUpInterFace;
using CheckUpBE;
using CheckUpBF;
using Websharp.Data;
using System.Data;

/// <summary>
/// 业务层访问实体类,该类包括增、删、改、查的方法
/// </summary>
namespace CheckUpBF
{
        public class Fw_bodycreateruleBF 
    {
        /// <summary>
        /// Shared by every method of the instance. Each write method opens it right before its
        /// procedure call and closes it after reading p_flag back.
        /// </summary>
        private OracleDataAccess oda;
    
        public Fw_bodycreateruleBF()
        {
            oda = new OracleDataAccess();
        }
            /// <summary>
            /// 该方法是对表fw_bodycreaterule进行数据插入操作
            /// </summary>

            public void Insert(Fw_bodycreateruleBE bean, ref string errString,int workID)
            {
                // Starts at "0", the value treated as success. It is sent as the initial value of
                // the output parameter, and the procedure's result then overwrites it.
                string pflag = "0";
                
                        QueryParameterCollection param = new QueryParameterCollection();
                                    // Insert sends neither the row id nor p_place, so
                                    // ins_fw_bodycreaterule sets those values itself.
                                    param.Add("p_tnameorvname", bean.Tnameorvname, DbType.String);
                        param.Add("p_rulename", bean.Rulename, DbType.String);
                        param.Add("p_rulecode", bean.Rulecode, DbType.String);
                        param.Add("p_condfieldname", bean.Condfieldname, DbType.String);
                        param.Add("p_condtion", bean.Condtion, DbType.String);
                        param.Add("p_condresult", bean.Condresult, DbType.String);
                        param.Add("p_rstfieldname", bean.Rstfieldname, DbType.String);
                        param.Add("p_rstfieldfunction", bean.Rstfieldfunction, DbType.String);
                        param.Add("p_ismodifydel", bean.Ismodifydel, DbType.Int32);
                        param.Add("p_isuse", bean.Isuse, DbType.Int32);

                    param.Add("p_flag", pflag, DbType.String);
                // The flag is an output-only string, so it needs a Size. The value 100 sets how
                // many characters the provider reserves for the text the procedure writes back.
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_bodycreaterule", param);

                // The output value can only be read after ExecuteNonQuery has returned. It is
                // turned into text here so it can be compared with "0" below.
                pflag = param["p_flag"].Value.ToString();
                oda.Close();

                // For example, a returned flag of "5" is not "0", so GetErrStrByCode("5", ref
                // errString, workID) writes a message into errString. On "0" errString is left
                // exactly as the caller passed it.
                if (pflag != "0")//出现错误
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(pflag.ToString(), ref errString,workID);
                    return;
                }
                    }

            /// <summary>
            /// 该方法是对表fw_bodycreaterule进行数据修改操作
            /// </summary>

            public void UpDate(Fw_bodycreateruleBE bean, ref string errString,int workID)
            {
                string pflag = "0";
                
                        QueryParameterCollection param = new QueryParameterCollection();
                                    // The id picks the row to change. Unlike Insert, UpDate also
                                    // sends p_place, so the caller's bean must carry both values.
                                    param.Add("p_srvboy_crerule_id", bean.Srvboy_crerule_id, DbType.Int32);
                        param.Add("p_tnameorvname", bean.Tnameorvname, DbType.String);
                        param.Add("p_rulename", bean.Rulename, DbType.String);
                        param.Add("p_rulecode", bean.Rulecode, DbType.String);
                        param.Add("p_condfieldname", bean.Condfieldname, DbType.String);
                        param.Add("p_condtion", bean.Condtion, DbType.String);
                        param.Add("p_condresult", bean.Condresult, DbType.String);
                        param.Add("p_rstfieldname", bean.Rstfieldname, DbType.String);
                        param.Add("p_rstfieldfunction", bean.Rstfieldfunction, DbType.String);
                        param.Add("p_ismodifydel", bean.Ismodifydel, DbType.Int32);
                        param.Add("p_place", bean.Place, DbType.Int32);
                        param.Add("p_isuse", bean.Isuse, DbType.Int32);

                    // This uses the same output flag setup as Insert: a string of Size 100 that
                    // starts at "0".
                    param.Add("p_flag", pflag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_bodycreaterule", param);

                pflag = param["p_flag"].Value.ToString();
                oda.Close();

                // The error handling is the same as in Insert: a new ErrorBF turns any flag other
                // than "0" into text in errString.
                if (pflag != "0")//出现错误
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(pflag.ToString(), ref errString,workID);
                    return;
                }
                    }

            /// <summary>
            /// 该方法是对表fw_bodycreaterule进行数据删除操作
            /// </summary>

            public void Delete(Fw_bodycreateruleBE bean, ref string errString,int workID)
            {
                string pflag = "0";
                
                        QueryParameterCollection param = new QueryParameterCollection();
                                    // Only the id is sent, and del_fw_bodycreaterule removes the
                                    // row that matches it. The other fields of the bean are
                                    // ignored here.
                                    param.Add("p_srvboy_crerule_id", bean.Srvboy_crerule_id, DbType.Int32);

                    param.Add("p_flag", pflag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_bodycreaterule", param);

                pflag = param["p_flag"].Value.ToString();
                oda.Close();

                // A flag other than "0" fills errString. Otherwise the caller's errString stays
                // untouched.
                if (pflag != "0")//出现错误
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(pflag.ToString(), ref errString,workID);
                    return;
                }
                    }
            /// <summary>
            /// 该方法是查询所有表的数据
            /// </summary>

            public DataTable GetAll()
            {
                string sql = "select  SRVBOY_CRERULE_ID , TNAMEORVNAME , RULENAME , RULECODE , CONDFIELDNAME , CONDTION , CONDRESULT , RSTFIELDNAME , RSTFIELDFUNCTION , ISMODIFYDEL , PLACE , ISUSE from fw_bodycreaterule";
                DataSet ds = new DataSet();
                // The empty DataSet created on the line above is replaced by the one that
                // ExecuteDataset returns. Tables[0] is the result of the single select.
                ds = oda.ExecuteDataset(CommandType.Text, sql);
                return ds.Tables[0];
            }
            
            /// <summary>
            /// 该方法是通过条件获得相对应的表数据
            /// </summary>
                    public DataTable GetDateByID(int srvboy_crerule_id)
                    {
                        // The int id is joined into the SQL text. For example, 42 gives "... where
                        // SRVBOY_CRERULE_ID = 42", and the trailing + "" adds nothing.
                        string sql = @"select  SRVBOY_CRERULE_ID , TNAMEORVNAME , RULENAME , RULECODE , CONDFIELDNAME , CONDTION , CONDRESULT , RSTFIELDNAME , RSTFIELDFUNCTION , ISMODIFYDEL , PLACE , ISUSE from fw_bodycreaterule where SRVBOY_CRERULE_ID = " + srvboy_crerule_id + "";
                        DataSet ds = new DataSet();
                        ds = oda.ExecuteDataset(CommandType.Text,sql);
                        // The method returns the first table of the result, which holds whatever
                        // rows match that id.
                        return ds.Tables[0];
                    }
    }
}
