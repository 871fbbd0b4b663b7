/*
 * Opens a client account. OpenAcount may first generate a client code, then writes the client
 * record and its detail record in one call to the imp_ins_kh_client_and_info stored procedure and
 * returns the new id. Its helpers, an OracleDataAccess, ErrorBF, QueryBF and GivenCodeBF, are
 * created once per instance and reused across calls.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class imp_QianTaiBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;
        private GivenCodeBF givenCodeBF;

        public imp_QianTaiBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
            givenCodeBF = new GivenCodeBF();
        }
        public Int32 OpenAcount(Kh_clientBE khBean, Kh_client_infoBE infoBean, ref string cCode, ref string errString, int workID)
        {

            // A code is generated only when cCode is empty and system parameter 10001 holds "1".
            // The generated code is written back through ref, so the caller sees which code was
            // used.
            if (cCode == "")
            {
                string strSQL = @"select para_values from jb_sys_para_lst where para_code = '10001'";
                string strYes = query.GetScalar(strSQL);
                if (strYes == "1")
                {
                    cCode = givenCodeBF.GetCCode();
                }
            }

            string flag = "0";
            string cid = "0";
            // The birthday is sent as a short date string, whose format follows the current
            // culture.
            string birthday = khBean.Birthday.ToShortDateString();
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_ccode", cCode, DbType.String);
            pc.Add("p_name", khBean.Name, DbType.String);
            pc.Add("p_birthday", birthday, DbType.String);
            pc.Add("p_client_use_state_id", khBean.Client_use_state_id, DbType.Int32);
            pc.Add("p_sex_id", khBean.Sex_id, DbType.Int32);
            pc.Add("p_create_by", khBean.Create_by, DbType.Int32);
            pc.Add("p_client_class_id", khBean.Client_class_id, DbType.Int32);

            pc.Add("p_marriage_type_id", infoBean.Marriage_type_id, DbType.Int32);
            pc.Add("p_nation_type_id", infoBean.Nation_type_id, DbType.Int32);
            pc.Add("p_country_type_id", infoBean.Country_type_id, DbType.Int32);
            pc.Add("p_group_id", infoBean.Group_id, DbType.Int32);
            pc.Add("p_address", infoBean.Address, DbType.String);
            pc.Add("p_identity_card", infoBean.Identity_card, DbType.String);
            pc.Add("p_memo", infoBean.Memo, DbType.String);


            pc.Add("p_flag", flag, DbType.String);
            pc.Add("p_newCid", cid, DbType.String);
            // p_flag and p_newCid are both outputs with room for 100 characters; p_newCid carries
            // the new client id as text.
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_newCid"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            pc["p_newCid"].Size = 100;
            // 打开
            oda.Open();
            // insert
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "imp_ins_kh_client_and_info", pc);
            flag = pc["p_flag"].Value.ToString();
            cid = pc["p_newCid"].Value.ToString();
            // 关闭会话
            oda.Close();
            // A non-zero flag fills errString and returns 0, so a return of 0 means failure. On
            // success the id text is parsed, so "1053" returns 1053, and text that is not a number
            // makes Convert.ToInt32 throw.
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return 0;
            }
            else
            {
                return Convert.ToInt32(cid);
            }
        }
    }
}
