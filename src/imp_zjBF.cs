/*
 * Writes a main-check header and its detail rows through two stored procedures, each of which sets
 * a p_flag output. Any flag other than "0" is looked up with c_error_get_string_and_ins_log
 * together with the worker id, and the text it returns goes to errString. Ins_zj_main_check
 * returns the new header id as text through mc_id, while Ins_zj_mc_detail takes a header id as the
 * int p_mc_id. Each command is wrapped in Open and Close on the single OracleDataAccess instance
 * that the object holds.
 */
using System;

using CheckUpBE;
using Websharp.Data;
using System.Data;
using Common;

namespace CheckUpBF
{
    public class imp_zjBF
    {
        private OracleDataAccess oda;


        /// <summary>
        /// 构造函数
        /// </summary>
        public imp_zjBF()
        {
            oda = new OracleDataAccess();
        }



        /// <summary>
        /// 插入主检表,一个人只有一个
        /// </summary>
        /// <param name="p_Chushen_By"></param>
        /// <param name="mc_id"></param>
        /// <param name="p_reg_id"></param>
        /// <param name="p_main_check_state_id"></param>
        /// <param name="p_memo"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void Ins_zj_main_check(int p_Chushen_By, ref string mc_id, int p_reg_id, int p_main_check_state_id, string p_memo, ref string errString, int workID,DateTime mc_time,int mcDoctor)
        {
            string strFlg = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_reg_id", p_reg_id, DbType.Int32);
            // The creator is mcDoctor, not workID. workID only reaches the error-log call, and
            // p_Chushen_By is sent separately.
            qpc.Add("p_create_by", mcDoctor, DbType.Int32);
            qpc.Add("p_main_check_state_id", p_main_check_state_id, DbType.Int32);
            qpc.Add("p_memo", p_memo, DbType.String);
            qpc.Add("p_Chushen_By", p_Chushen_By, DbType.Int32);
            qpc.Add("p_flag", strFlg, DbType.String);
            // p_mc_id is an Int32 output seeded with strFlg ("0") and given no Size. Its value is
            // read back as text into mc_id before Close, whether or not the flag signals an error.
            qpc.Add("p_mc_id", strFlg, DbType.Int32);
            qpc.Add("p_mc_time", mc_time, DbType.DateTime);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            qpc["p_mc_id"].Direction = ParameterDirection.Output;
            oda.Open();

            int intCnt = oda.ExecuteNonQuery(CommandType.StoredProcedure,
                "imp_ins_zj_main_check", qpc);
            strFlg = qpc["p_flag"].Value.ToString();
            mc_id = qpc["p_mc_id"].Value.ToString();
            
            oda.Close();
            // On success errString is left unchanged. Otherwise it receives the text looked up for
            // the flag.
            if (strFlg != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", strFlg, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 插入 主检明细
        /// </summary>
        /// <param name="p_item_name"></param>
        /// <param name="p_mc_id"></param>
        /// <param name="p_use_state_id"></param>
        /// <param name="p_ksnameid"></param>
        /// <param name="p_check_result"></param>
        /// <param name="p_advice"></param>
        /// <param name="p_memo"></param>
        /// <param name="errString"></param>
        public void Ins_zj_mc_detail(string p_item_name, int p_mc_id, int p_use_state_id,
             int p_ksnameid, string p_check_result, string p_advice, string p_memo, int p_mc_hist_id,
            ref string errString, int workID,DateTime mc_time,int mcDoctor)
        {
            string strFlg = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // The detail row records mcDoctor as creator and mc_time as its time, just as the
            // header does.
            qpc.Add("p_create_by", mcDoctor, DbType.Int32);
            qpc.Add("p_mc_id", p_mc_id, DbType.Int32);
            qpc.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            qpc.Add("p_ksnameid", p_ksnameid, DbType.Int32);
            qpc.Add("p_item_name", p_item_name, DbType.String);
            // Trim is called on the result, the advice and the memo. A null in any of them throws
            // NullReferenceException before the procedure runs, and surrounding spaces are
            // stripped before storage.
            qpc.Add("p_check_result", p_check_result.Trim(), DbType.String);
            qpc.Add("p_advice", p_advice.Trim(), DbType.String);
            qpc.Add("p_memo", p_memo.Trim(), DbType.String);
            qpc.Add("p_mc_time", mc_time, DbType.DateTime);
            qpc.Add("p_flag", strFlg, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int intCnt = oda.ExecuteNonQuery(CommandType.StoredProcedure,
                "imp_ins_ZJ_MC_DETAIL", qpc);
            strFlg = qpc["p_flag"].Value.ToString();
            oda.Close();
            // This error lookup is the same as in Ins_zj_main_check. The non-zero flag and workID
            // go to the log procedure, and its text replaces errString.
            if (strFlg != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", strFlg, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
            }
        }





    }
}
