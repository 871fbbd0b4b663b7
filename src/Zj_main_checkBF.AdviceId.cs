/*
 * Part of the main-check class. It finds advice rows in zj_m_advice whose conclusion and advice
 * name match exactly and whose key is 1, newest ID first.
 */
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 主检
    /// </summary>
    public partial class Zj_main_checkBF
    {        
        /// <summary>
        /// 通过结论和建议名称获取ID 
        /// </summary>
        /// <param name="strCheckResult">结论</param>
        /// <param name="strAdviceName">建议名称</param>
        /// <returns>id</returns>
        public DataTable GetAdivceIdByCondtion(string strCheckResult, string strAdviceName)
        {
            string sqltxt = " select t.m_advice_id,t.advice_type_id,t.place,t.key,t.memo from zj_m_advice t where t.familiar_check_result=:p_check_result and t.advicename=:p_advice_name and t.key=1 order by t.m_advice_id desc";
            QueryParameterCollection param = new QueryParameterCollection();
            // Null arguments become ''. Oracle treats '' as NULL, so the equality then matches no
            // row and an empty table is returned.
            param.Add("p_check_result", strCheckResult ?? "", DbType.String);
            param.Add("p_advice_name", strAdviceName ?? "", DbType.String);
            DataTable dtr = oda.ExecuteDataset(CommandType.Text, sqltxt, param).Tables[0];
            return dtr;
        }

    }
}
