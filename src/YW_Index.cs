/*
 * Routes indicator queries to a customer-specific implementation chosen by the YWName application
 * setting. Only the value "CM_YW" has one, CM_YWBF. For any other value, or a missing setting,
 * both methods return null, so callers must check for null.
 */
using System;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 影响指标处理业务类
    /// </summary>
    public class YW_Index
    {
        //设置客户定制业务
        private string factoryName = "";
        public YW_Index()
        {
            // The setting is read once per instance. AppSettings gives null for an absent key, and
            // null never equals "CM_YW".
            factoryName = System.Configuration.ConfigurationSettings.AppSettings["YWName"];
        }

        /// <summary>
        /// 活检摄影率
        /// </summary>
        /// <param name="strGroup"></param>
        /// <param name="StateDateTime"></param>
        /// <param name="EndDateTime"></param>
        /// <param name="strArticle"></param>
        /// <param name="strInstrument"></param>
        /// <returns></returns>
        public DataTable GetMRHCSYL(string strGroup, DateTime StateDateTime, DateTime EndDateTime,string strArticle,string strInstrument)
        {
            if (factoryName == "CM_YW")
            {
                // A new CM_YWBF is created on each call, and all five arguments are passed through
                // unchanged.
                CM_YWBF CMYW = new CM_YWBF();
                return CMYW.GetMRHCSYL(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 活检摄影率
        /// </summary>
        /// <param name="strGroup"></param>
        /// <param name="StateDateTime"></param>
        /// <param name="EndDateTime"></param>
        /// <param name="strArticle"></param>
        /// <param name="strInstrument"></param>
        /// <returns></returns>
        public DataTable GetHCSYL(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            // GetHCSYL routes the same way as GetMRHCSYL and differs only in the CM_YWBF method it
            // calls.
            if (factoryName == "CM_YW")
            {
                CM_YWBF CMYW = new CM_YWBF();
                return CMYW.GetHCSYL(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            }
            else
            {
                return null;
            }
        }
     }
}
