using System.Data;
using CheckUpBE;
using CheckUpInterFace;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 给出客户编号（档案号）
    /// </summary>
    public class GivenCodeBF
    {
        private readonly QueryBF query = new QueryBF();

        /// <summary>
        /// 新的客户编号：编号序列的下一个值中第一个未被用过的
        /// </summary>
        public string GetCCode()
        {
            // The loop draws sequence values until one is found that no kh_client row already
            // uses. Each skipped value is consumed from the sequence.
            string code;
            do
            {
                code = query.GetScalar("select seq_kh_client_ccode.nextval from dual");
            } while (query.GetInt("select count(*) from kh_client where ccode = '" + code + "'") > 0);
            return code;
        }

        /// <summary>
        /// 唯一性编号：身份证号（没有时护照号）或姓名、性别、出生日期相同的客户已有编号时给出该编号，否则给出新的编号
        /// </summary>
        public string GetCCodeByOnly(string name, int sex_id, string birthday, string identity_card, string mobile, string address, string passport, ref string errString)
        {
            QueryParameterCollection p = new QueryParameterCollection();
            string sql;
            // The identity card number takes precedence over the passport. Name, sex and birthday
            // are compared only when both are empty.
            if (!string.IsNullOrEmpty(identity_card) || !string.IsNullOrEmpty(passport))
            {
                // If several clients match, max picks a single code.
                sql = "select max(k.ccode) from kh_client k join kh_client_info i on i.cid = k.cid where " +
                      (!string.IsNullOrEmpty(identity_card) ? "i.identity_card = :card" : "i.passport = :card");
                p.Add("card", !string.IsNullOrEmpty(identity_card) ? identity_card : passport, DbType.String);
            }
            else
            {
                // birthday must be yyyy-mm-dd text to equal the to_char output, for example
                // 1980-05-03.
                sql = "select max(ccode) from kh_client where name = :name and sex_id = :sex_id and to_char(birthday, 'yyyy-mm-dd') = :birthday";
                p.Add("name", name, DbType.String);
                p.Add("sex_id", sex_id, DbType.Int32);
                p.Add("birthday", birthday, DbType.String);
            }
            string code = query.GetScalar(sql, p);
            // An empty scalar means no match, so a fresh code is issued. errString is never set
            // here.
            return code != "" ? code : GetCCode();
        }

        /// <summary>
        /// 唯一性编号，客户取自体检接口
        /// </summary>
        public string GetCCodeByOnly(ref string errString, ICheckUp checkUp)
        {
            Kh_clientBE k = checkUp.Kh_client;
            Kh_client_infoBE i = checkUp.Kh_client_info;
            // Both Kh_client and Kh_client_info must be set on checkUp. The birthday format
            // matches the yyyy-mm-dd comparison in the overload above.
            return GetCCodeByOnly(k.Name, k.Sex_id, k.Birthday.ToString("yyyy-MM-dd"), i.Identity_card, k.Mobile_code, i.Address, i.Passport, ref errString);
        }
    }
}
