/*
 * Reads the settings for a remote report web API from the jb_datasource table and calls two of its
 * endpoints for a given worker. A caller first loads a settings table with GetWebApiConfig or
 * GetShareConfig and passes it to GetPersonalReportStatus or GetMergedPDF. Those two methods take
 * host, user and password from its first row, post JSON with WebApiHelper.HttpApiAuth and decode a
 * GanZhenAPIBE reply. Both report through the string they return rather than by throwing, because
 * every exception is caught and turned into a message. Failed calls are written to LogBF by both,
 * and GetPersonalReportStatus also logs every decoded reply there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using CheckUpBF;
using CheckUpBE;
using Websharp.Data;
using System.Data.OracleClient;
using CommonAccess;
using Common;
using LogHelper;

namespace CheckUpBF
{
/// <summary>
    /// 肝胆合并接口
    /// </summary>
    public class GanZhenBF
    {
        //数据库访问类
        private OracleDataAccess oda;

        public GanZhenBF()
        {
            oda = new OracleDataAccess();
        }

         /// <summary>
        /// 获取设置
        /// </summary>
        /// <returns></returns>
        public DataTable GetWebApiConfig()
        {
            // Settings rows for this API are marked by data_forapi 'webGanShen_SYSY'. data_type 3
            // picks this set, while GetShareConfig picks data_type 1 from the same table.
            string sql = " select * from jb_datasource t where t.data_forapi='webGanShen_SYSY' and t.data_type=3 ";

            // Only the first result table is returned. If it has no rows, the API methods fail
            // when they read Rows[0], and their catch blocks turn that into a message.
            return this.oda.ExecuteDataset(sql).Tables[0];
        }


         /// <summary>
        /// 获取设置
        /// </summary>
        /// <returns></returns>
        public DataTable GetShareConfig()
        {
            string sql = " select * from jb_datasource t where t.data_forapi='webGanShen_SYSY' and t.data_type=1 ";

            return this.oda.ExecuteDataset(sql).Tables[0];
        }
        
        /// <summary>
        /// 获取肝胆合检记录
        /// </summary>
        /// <param name="setDT">基础配置</param>
        /// <param name="userList">请求参数</param>
        /// <returns></returns>
        public string GetPersonalReportStatus(DataTable setDT,List<string>userList,int workId, ref DataTable resultDT)
        {   
            // The return value is the contract. An empty string means resultDT was filled, and
            // anything else is a message for the caller. resultDT keeps its incoming value on
            // every failure path.
            string msgString = string.Empty;
            try
            {
                // Only the first settings row is read. DATA_PATH becomes the host part of a plain
                // http URL, so it must not carry its own scheme.
                string ip = setDT.Rows[0]["DATA_PATH"].ToString().Trim();
                string userName = setDT.Rows[0]["DATA_USER"].ToString().Trim();
                string password = setDT.Rows[0]["DATA_PWD"].ToString().Trim();

                string apiUrl = string.Format("http://{0}/api/HealthManager/GetPersonalReportStatus", ip);
                // The serialised user list is the POST body, and the same text is copied into both
                // log entries below.
                string postData = new JsonDataConvert().ClassToJson(userList);
                msgString = WebApiHelper.HttpApiAuth(apiUrl, postData, "post", userName, password);

                // A reply containing 错误 is taken as a failure reported by WebApiHelper, before any
                // JSON is parsed. It is prefixed, logged with the request body, and returned
                // without touching resultDT.
                if (msgString.Contains("错误"))
                {
                    msgString = "接口调用前的"+msgString;
                    
                    string errString2 = string.Empty;
                    Jb_logBE logBE2 = new Jb_logBE();
                    logBE2.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                    logBE2.Operate_type_id = 1;
                    logBE2.Wks_id = 3;
                    logBE2.Worker_id = workId;
                    logBE2.Worker_ip = Tools.getIPAddress();
                    logBE2.Worker_name = string.Empty;
                    logBE2.Content_before_operate = string.Format("合并报表api调用接口(GetPersonalReportStatus)错误日志:{0}于 {1} 调用\r\n传入参数:{2}\r\n返回结果:{3}", workId, DateTime.Now.ToString(), postData, msgString);
                    logBE2.Content_after_operate = "";
                    new LogBF().Insert(logBE2, ref errString2);

                    return msgString;
                }
                
                // The reply is decoded and then serialised again, so the log holds the decoded
                // envelope rather than the raw text.
                GanZhenAPIBE<List<ReportStatusOutPut>> outPut = (GanZhenAPIBE<List<ReportStatusOutPut>>)new JsonDataConvert().JsonToClass(msgString, typeof(GanZhenAPIBE<List<ReportStatusOutPut>>));
                string output = new JsonDataConvert().ClassToJson(outPut);

                string errString = string.Empty;
                Jb_logBE logBE = new Jb_logBE();
                logBE.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logBE.Operate_type_id = 1;
                logBE.Wks_id = 3;
                logBE.Worker_id = workId;
                logBE.Worker_ip = Tools.getIPAddress();
                logBE.Worker_name = string.Empty;
                logBE.Content_before_operate = string.Format("合并报表Api调用接口(GetPersonalReportStatus)日志:{0}于 {1}在界面 调用\r\n传入参数:{2}\r\n返回结果:{3}", workId, DateTime.Now.ToString(), postData, output);
                logBE.Content_after_operate = "";
                // Logging happens before rc is checked, so replies with rc 1 or with no data are
                // recorded as well.
                new LogBF().Insert(logBE, ref errString);


                // Only rc equal to 1 counts as an API failure. Any other rc, such as 0, goes on to
                // the data check.
                if (outPut.rc == 1)
                {
                    msgString = "API错误：" + outPut.msg;
                    return msgString;
                }

                if (outPut.data == null || outPut.data.Count == 0)
                {
                    msgString = "没有返回记录";
                    return msgString;
                }

                List<ReportStatusOutPut> resultList = outPut.data;
                // resultDT is assigned only here, after data is known to hold at least one entry.
                resultDT = new JsonDataConvert().ListToTable(resultList, false);

                // Clearing the raw reply text is what marks success for the caller.
                msgString = string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception, including one from an empty settings table, ends here as a 方法内错误：
                // message instead of reaching the caller.
                msgString = "方法内错误：" + ex.Message;
            }
            
            return msgString;
        }

        /// <summary>
        /// 获取个人生成的报表路径
        /// </summary>
        /// <returns></returns>
        public string GetMergedPDF(DataTable setDT,GetMergedPDFInput getMergedPDFInput,int workId)
        {
            // Unlike GetPersonalReportStatus, success also returns a non-empty string: the data
            // text prefixed with 文件流:. Callers must tell it apart from the error messages by that
            // prefix.
            string msgString = string.Empty;
            try
            {
                string ip = setDT.Rows[0]["DATA_PATH"].ToString().Trim();
                string userName = setDT.Rows[0]["DATA_USER"].ToString().Trim();
                string password = setDT.Rows[0]["DATA_PWD"].ToString().Trim();

                string apiUrl = string.Format("http://{0}/api/HealthManager/GetMergedPDF", ip);
                string postData = new JsonDataConvert().ClassToJson(getMergedPDFInput);
                msgString = WebApiHelper.HttpApiAuth(apiUrl, postData, "post", userName, password);

                // Transport failures are detected the same way as in GetPersonalReportStatus and
                // written to LogBF. Successful replies go only to the debug log below.
                if (msgString.Contains("错误"))
                {
                    msgString = "接口调用前的"+msgString;

                    string errString2 = string.Empty;
                    Jb_logBE logBE2 = new Jb_logBE();
                    logBE2.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                    logBE2.Operate_type_id = 1;
                    logBE2.Wks_id = 3;
                    logBE2.Worker_id = workId;
                    logBE2.Worker_ip = Tools.getIPAddress();
                    logBE2.Worker_name = string.Empty;
                    logBE2.Content_before_operate = string.Format("合并报表api调用接口(GetMergedPDF)错误日志:{0}于 {1} 调用\r\n传入参数:{2}\r\n返回结果:{3}", workId, DateTime.Now.ToString(), postData, msgString);
                    logBE2.Content_after_operate = "";
                    new LogBF().Insert(logBE2, ref errString2);

                    return msgString;
                }

                LogerHelper.DebugLog("\r\n*******GetMergedPDF接口调用*********");
            LogerHelper.DebugLog("\r\n GetMergedPDF传入的参数：" + new JsonDataConvert().ClassToJson(getMergedPDFInput));
                // Here the envelope's data is a single string rather than a list.
                GanZhenAPIBE<string> outPut = (GanZhenAPIBE<string>)new JsonDataConvert().JsonToClass(msgString, typeof(GanZhenAPIBE<string>));
                LogerHelper.DebugLog("\r\n*******GetMergedPDF接口返回*********");
                LogerHelper.DebugLog("\r\n GetMergedPDF返回：" + msgString);

                // rc 1 returns the API's own msg, and other rc values fall through to the data
                // check.
                if (outPut.rc == 1)
                {
                    msgString = "API错误：" + outPut.msg;
                    return msgString;
                }
                // A blank data value counts as a report not yet generated. For example, data "  "
                // trims to empty and gives the 此人报表路径未生成 message.
                if (outPut.data == null || outPut.data.ToString().Trim() == string.Empty)
                {
                    msgString = "此人报表路径未生成";
                    return msgString;
                }

                msgString = "文件流:" + outPut.data;

                
            }
            catch (Exception ex)
            {
                // Errors inside the method, such as an empty settings table, come back with a
                // 方法内错误： prefix instead of being thrown.
                msgString = "方法内错误：" + ex.Message;
            }
            return msgString;
        }

       
    }
}
