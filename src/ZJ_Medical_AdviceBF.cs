/*
 * Maintains general advice rows in ZJ_MEDICAL_ADVICE. GetAll lists active rows, Insert and Update
 * go through stored procedures, and Delete removes a row with plain SQL. Insert and Update read a
 * p_flag output where "0" means success. Any other value goes, with workID, to
 * ErrorBF.GetErrStrByCode, which receives the caller's errString by ref. Delete instead returns an
 * exception message, or an empty string on success.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
namespace CheckUpBF
{
    public class ZJ_Medical_AdviceBF
    {
        private Websharp.Data.OracleDataAccess oda;
        public ZJ_Medical_AdviceBF()
        {
            this.oda = new Websharp.Data.OracleDataAccess();
        }


        /// <summary>
        /// 通用医嘱
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Lists only rows with use_state_id = 1, and only their id and text columns.
            string strSQL = " select t.zj_medical_advice_id,t.medical_advice from ZJ_MEDICAL_ADVICE t where t.use_state_id=1 ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            return ds.Tables[0];

        }



        ///<summary>
        ///功能:向ZJ_MEDICAL_ADVICE表中插入一条记录
        ///</summary>
        ///<param name="strAdvice">医嘱内容</param>
        public int Insert(string strAdvice, ref string errString, int workID)
        {

            string flag = "0";
            QueryParameterCollection paralist = new QueryParameterCollection();
            paralist.Add("p_medical_advice", strAdvice, DbType.String);
            paralist.Add("p_modify_by", workID, DbType.Int32);
            paralist.Add("p_flag", flag, DbType.String);
            paralist["p_flag"].Direction = ParameterDirection.Output;
            paralist["p_flag"].Size = 100;

            int newId = 0;
            // Output parameter that receives the id of the inserted row.
            paralist.Add("p_new_id", newId, DbType.Int32);
            paralist["p_new_id"].Direction = ParameterDirection.Output;
            paralist["p_new_id"].Size = 100;


            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,
            "ins_zj_medical_adivce", paralist);
            flag = paralist["p_flag"].Value.ToString();

            // The new id is read before the flag is checked, so it is returned even when the flag
            // reports an error. The returned id alone does not show success; errString does.
            newId = Convert.ToInt32(paralist["p_new_id"].Value);



            oda.Close();
            // 错误处理  返回参数
            if (flag != "0")
            {

                // A new ErrorBF is created for each failure. It receives the flag code and workID
                // and writes its result into errString through the ref parameter.
                ErrorBF errorbf = new ErrorBF();

                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }

            return newId;
        }


        ///<summary>
        ///功能:更新ZJ_MEDICAL_ADVICE表中的记录
        ///</summary>
        ///<param name="adivce_Id">医嘱id</param>
        ///<param name="strAdvice">医嘱内容</param>
        public void Update(int adivce_Id, string strAdvice, ref string errString, int workID)
        {

            string flag = "0";
            QueryParameterCollection paralist = new QueryParameterCollection();
            paralist.Add("p_medical_Id", adivce_Id, DbType.Int32);
            paralist.Add("p_medical_advice", strAdvice, DbType.String);
            paralist.Add("p_modify_by", workID, DbType.Int32);
            paralist.Add("p_flag", flag, DbType.String);
            paralist["p_flag"].Direction = ParameterDirection.Output;
            paralist["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,
            "upd_zj_medical_adivce", paralist);
            // The method returns nothing, so a flag other than "0" shows up only through
            // errString.
            flag = paralist["p_flag"].Value.ToString();
            oda.Close();
            // 错误处理  返回参数
            if (flag != "0")
            {
                // 错误处理
                ErrorBF errorbf = new ErrorBF();

                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }


        }


        /// <summary>
        /// 删除医嘱
        /// </summary>
        /// <param name="advice_Id"></param>
        public string Delete(int advice_Id)
        {
            string errString = string.Empty;
            // advice_Id is an int formatted into the text: 8 gives where zj_medical_advice_id=8.
            // An id with no row deletes nothing and still returns an empty string.
            string sql =
                string.Format(" delete from zj_medical_advice where zj_medical_advice_id={0} ", advice_Id);


            if (oda.IsClosed == true)
            {
                oda.Open();
            }
            try
            {
                //删除
                oda.ExecuteNonQuery(sql);


            }
            catch (Exception ex)
            {

                errString = ex.Message;
            }
            finally
            {
                oda.Close();
            }
            return errString;


        }
    }
}
