/*
 * Serves the client's check-up screens in two ways. The reading methods run SQL through one
 * OracleDataAccess and return the first DataTable. The Web API methods serialize a request object
 * to JSON and post it with WebApiHelper.HttpApiAuth, using the caller's name and password, to an
 * api path on the host strWebApiIp; they then deserialize the reply text. A reply that contains
 * "错误" is not parsed. Instead it is answered locally with result "false", rtnCode "-1" and the raw
 * text in retDesc. GetKsState is the one reader that applies rules: it uses two system parameters,
 * the barcode's group status and the client class memo to choose its SQL before binding reg_id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using CommonAccess;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;
using Newtonsoft.Json.Converters;

namespace CheckUpBF
{
    public class WebBF
    {
        /// <summary>
        /// Used by every SQL method here. Only GetKsState opens and closes it explicitly.
        /// </summary>
        private OracleDataAccess oda;
        public WebBF()
        {
            oda = new OracleDataAccess();
        }
        
        /// <summary>
        /// Returns all rows of jb_academic_level_lst with id, name, order_id and use_flag, in no
        /// set order.
        /// </summary>
        public DataTable GetAll()
        {
            string sql = @"select  academic_level_id , academic_level_name , order_id , use_flag from jb_academic_level_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据体检号获取影像数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetImageInfoByRegId(int Reg_Id)
        {
            // The left join keeps photos whose modify_by matches no worker; for those rows
            // worker_name and real_name come back null. Reg_Id is appended to the text as an int.
            string sql = @" select PHOTO,MEMO,MEMO_SJ,MEMO_JG,PACS_HIT,FILE_NAME,FTPUSERID,FTPPASSWORD,p.createtime,t.worker_name,t.real_name from tj_clientphoto p
                            left join jb_worker_lst t on p.modify_by= t.worker_id   
                            where reg_id=" + Reg_Id;
            DataTable nj = oda.ExecuteDataset(sql).Tables[0];
            return nj;
        }
        /// <summary>
        /// 得到本地机构名称
        /// </summary>
        /// <returns></returns>
        public DataTable GetLocalHospital()
        {
            // The local institution is taken to be the kh_hospital row with hospital_id 1. If that
            // row is missing, an empty table is returned.
            string sql = @" select HOSPITAL_CODE,HOSPITAL_NAME from kh_hospital where hospital_id=1 ";
            DataTable nj = oda.ExecuteDataset(sql).Tables[0];
            return nj;
        }

        /// <summary>
        /// 体检项目信息
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <returns></returns>
        public DataTable GetCheckItemInfo(int reg_Id)
        {
            // Keeps only items whose ks_id is a node of meaning type 1 with item_type_id 1 or 2.
            // Rows are sorted by ks_place first and then by xm_place within each ks.
            string sql = @"select w.* from V_YL_CHECK_ITEMS_FOR_WEBAPI w 
                            inner join  xm_item_node_type on w.ks_id = xm_item_node_type.item_id 
                            and xm_item_node_type.note_meaning_type_id = 1 and(item_type_id = 1 or item_type_id = 2) 
                            and w.reg_id = " + reg_Id + " order by ks_place,xm_place";
            DataTable nj = oda.ExecuteDataset(sql).Tables[0];
            return nj;
        }

        /// <summary>
        /// 获取科小结
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <returns></returns>
        public DataTable GetKsSummaryInfo(int reg_Id)
        {
            // reg_Id is formatted into the text, so 1024 gives "where reg_id=1024".
            string sql = string.Format(@" select * from v_ks_summary_web where reg_id={0} ",reg_Id);
            DataTable nj = oda.ExecuteDataset(sql).Tables[0];
            return nj;
        }

        /// <summary>
        /// 获取采血异常
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <returns></returns>
        public DataTable GetErorBloodInfo(int reg_Id)
        {
            // The aliases rename com_names and bz to the two Chinese headers, so callers must read
            // the columns by those names. Rows with a null bz are left out, so only bar groups
            // that have a note come back.
            string sql = string.Format(@" select com_names 样本号,bz 异常情况 from cx_reg_bar_group  where reg_id={0} and bz is not null ", reg_Id);
            DataTable nj = oda.ExecuteDataset(sql).Tables[0];
            return nj;
        }

        /// <summary>
        /// Returns one row per distinct ks with the state that GetKsCheckState_GZL gives for this
        /// registration, sorted by state descending and then by ks_place. Type 2 items may be
        /// limited to paid ones, depending on the rules below.
        /// </summary>
        public DataTable GetKsState(int reg_id,string barcode)
        {
            Query_sys_para_lstBF querysys = new Query_sys_para_lstBF();
            // If this parameter is off, the default text below is used as is and barcode is never
            // read.
            bool is_checkby_pay = querysys.TiJLR_IsPayCanCheck();
            // Default text: items of type 1 and type 2 both count, whether or not they are paid.
            // :reg_id appears twice but is bound once by name.
            string sql = @" select distinct ks_code, ks_name,GetKsCheckState_GZL(:reg_id,ks_id) state ,ks_place,ks_id  from V_YL_CHECK_ITEMS_FOR_WEBAPI w 
                             INNER JOIN  xm_item_node_type  on w.ks_id =xm_item_node_type.item_id 
                             where w.reg_id=:reg_id and xm_item_node_type.note_meaning_type_id=1 
                             and (item_type_id=1 or item_type_id=2 ) order by state desc,ks_place ";
            if (is_checkby_pay)
            {
                // Two facts used to decide whether paid-only filtering applies: whether this
                // barcode's registration is a group one, and whether the group-payment parameter
                // is on.
                bool is_groupReg = new AccountBF().IsGroupReg(barcode);
                bool is_groupReg_shoufyj = querysys.Get_ShouF_IsTjByPaywithGroup();
                //判断是否为免费预约体检，免费预约体检，可以在收费界面取消预约，但检验报告、检查报告、采血等体检报告均无影响
                bool is_freeReceive = false;
                // Reads the client class memo of the registration with this barcode. A null
                // barcode becomes an empty string, and single quotes are doubled before the value
                // goes into the literal.
                string memo =new QueryBF().GetScalar("select k.memo from ka_client_class k,kh_client c,tj_regist t where k.client_class_id=c.client_class_id and c.cid=t.cid and barcode= '" + (barcode ?? string.Empty).Replace("'", "''") + "'");
                // Only an exact memo of "免费" marks a free booking; any other text, or no row,
                // leaves is_freeReceive false.
                if (memo == "免费")
                {
                    is_freeReceive = true;
                }

                // Free bookings go through this empty branch and keep the default text, so their
                // unpaid type 2 items are still listed.
                if (is_freeReceive)
                {

                }
                else if (!is_groupReg || is_groupReg_shoufyj)
                {
                    // Paid-only filtering applies to individual registrations, and to group ones
                    // when Get_ShouF_IsTjByPaywithGroup is on; type 2 items then count only with
                    // is_pay=1. Example: a group registration with that parameter off keeps the
                    // default text.
                    sql = @" select distinct ks_code,ks_name,GetKsCheckState_GZL(:reg_id,ks_id) state ,ks_place,ks_id  from V_YL_CHECK_ITEMS_FOR_WEBAPI w 
                             INNER JOIN  xm_item_node_type  on w.ks_id =xm_item_node_type.item_id 
                             where w.reg_id=:reg_id and xm_item_node_type.note_meaning_type_id=1 
                             and (item_type_id=1 or(item_type_id=2 and is_pay=1)) order by state desc,ks_place ";
                }
            }

            // One parameter is always added here, so the Count check below always takes the
            // parameterized branch.
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            // Opened and closed around this one query, unlike the other readers in this class.
            oda.Open();
            if (paras.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, paras);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            return ds.Tables[0];

        }

        /// <summary>
        /// ks_code变ks_id或ks_id变ks_code
        /// </summary>
        /// <param name="ksxmCode"></param>
        /// <returns></returns>
        public string GetKsXmIdByCode(string ksxmCode)
        {

            // A blank or whitespace-only code returns "0" without a query. A null code throws on
            // Trim.
            if (ksxmCode.Trim()==string.Empty)
            {
                return "0";
            }

            // The code is trimmed and its quotes are doubled, so O'B is written into the literal
            // as 'O''B'.
            string sql = string.Format(@" select item_id from xm_item where item_code='{0}' ", ksxmCode.Trim().Replace("'", "''"));
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];
            // An unknown code also returns "0", the same as a blank one. If several rows match,
            // the first row's item_id is used.
            if (dt.Rows.Count == 0)
            {
                return "0";
            }
            else
            {
                return dt.Rows[0][0].ToString();
            }
        }
        /// <summary>
        /// ks_code变ks_id或ks_id变ks_code
        /// </summary>
        /// <param name="ksId"></param>
        /// <returns></returns>
        public string GetKsXmCodeById(int ksId)
        {
            // An id of 0 returns an empty string without a query, the same as an id that matches
            // no row.
            if (ksId == 0)
            {
                return string.Empty;
            }

            string sql = string.Format(@" select item_code  from xm_item where item_id={0} ", ksId);
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                return dt.Rows[0][0].ToString();
            }
        }


      
    

        /// <summary>
        /// 获取体检数据
        /// </summary>
        /// <param name="check_Out_CheckDateBE"></param>
        /// <returns></returns>
        public BaseBody<CheckMainInputParameterBE> GetWeb_CheckDate(Chcek_Out_CheckDateBE check_Out_CheckDateBE, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            // strWebApiIp sits between the scheme and the path, so it must be a host name or
            // address, optionally followed by a port.
            string nowUrl = string.Format("http://{0}/api/CheckMain/GetCheckDate", strWebApiIp);
            string postDataStr = objConvert.ClassToJson(check_Out_CheckDateBE);
            // Sends the serialized object with the given credentials. The reply comes back as
            // plain text, and that text decides which branch runs.
            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            BaseBody<CheckMainInputParameterBE> ret = new BaseBody<CheckMainInputParameterBE>();
            // The whole reply is searched, so any reply that contains this text anywhere is
            // handled as a failure. The fresh ret above is then filled in and returned instead of
            // a parsed one.
            if (strReturn.Contains("错误"))
            {
                ret.operationResult.result = "false";
                ret.operationResult.rtnCode = "-1";
                ret.operationResult.retDesc = strReturn;
            }
            else
            {
                // On success the whole reply is deserialized as
                // BaseBody<CheckMainInputParameterBE> and replaces the empty ret.
                object is_ret = objConvert.JsonToClass(strReturn, typeof(BaseBody<CheckMainInputParameterBE>));

                ret = (BaseBody<CheckMainInputParameterBE>)is_ret;
            }
            return ret;
        }

        /// <summary>
        /// 保存体检数据
        /// </summary>
        /// <param name="save_CheckMainBE"></param>
        /// <returns></returns>
        public OperationResult SetWeb_MainChecData(Check_Main_SaveBE save_CheckMainBE, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            // Same flow as GetWeb_CheckDate, except that the reply is a bare OperationResult
            // rather than one wrapped in BaseBody.
            string nowUrl = string.Format("http://{0}/api/CheckMain/SaveCheckMainDate", strWebApiIp);
            string postDataStr = objConvert.ClassToJson(save_CheckMainBE);
            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            OperationResult ret = new OperationResult();
            if (strReturn.Contains("错误"))
            {
                ret.result = "false";
                ret.rtnCode = "-1";
                ret.retDesc = strReturn;
            }
            else
            {
                ret = (OperationResult)objConvert.JsonToClass(strReturn, typeof(OperationResult));
            }
            return ret;
        }

        /// <summary>
        /// 获取图片数据
        /// </summary>
        /// <param name="fileServiceBE"></param>
        /// <returns></returns>
        public BaseBody<FileServiceBE> GetWeb_PhotoData(FileServiceReturnBE fileServiceBE, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            // Same flow as the other calls, but posts to the CheckImage controller and reads the
            // reply as BaseBody<FileServiceBE>.
            string nowUrl = string.Format("http://{0}/api/CheckImage/GetImages", strWebApiIp);
            string postDataStr = objConvert.ClassToJson(fileServiceBE);
            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            BaseBody<FileServiceBE> ret = new BaseBody<FileServiceBE>();
            if (strReturn.Contains("错误"))
            {
                ret.operationResult.result = "false";
                ret.operationResult.rtnCode = "-1";
                ret.operationResult.retDesc = strReturn;
            }
            else
            {
                object is_ret = objConvert.JsonToClass(strReturn, typeof(BaseBody<FileServiceBE>));

                ret = (BaseBody<FileServiceBE>)is_ret;
            }
            return ret;
        }

        /// <summary>
        /// 查询科室工作量
        /// </summary>
        /// <param name="query_Workload_BE"></param>
        /// <param name="strWebApiIp"></param>
        public List<WorkNumBE> GetWorkNum(Query_Workload_BE query_Workload_BE, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            string nowUrl = string.Format("http://{0}/api/CheckMain/QueryWorkload", strWebApiIp);
            string postDataStr = objConvert.ClassToJson(query_Workload_BE);
            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            BaseBody<WorkNumBE> ret = new BaseBody<WorkNumBE>();
            // A failure reply is not recorded anywhere. The method still returns data.list of the
            // freshly made ret, so the caller gets that default instead of an error message.
            if (strReturn.Contains("错误"))
            {
            }
            else
            {
                ret = (BaseBody<WorkNumBE>)objConvert.JsonToClass(strReturn, typeof(BaseBody<WorkNumBE>));
            }
            // Only the list is handed back; any operationResult in a parsed reply is dropped.
            return ret.data.list;
        }


        /// <summary>
        ///根据EnterID获取体检数据
        /// </summary>
        /// <param name="check_Main_SaveBE"></param>
        /// <returns></returns>
        public BaseBody<CheckMainInputParameterBE> GetWorkInfoByFid(Check_Main_SaveBE check_Main_SaveBE, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            // Same request and reply handling as GetWeb_CheckDate, but posts a Check_Main_SaveBE
            // to the GetCheckDateByFid path.
            string nowUrl = string.Format("http://{0}/api/CheckMain/GetCheckDateByFid", strWebApiIp);
            string postDataStr = objConvert.ClassToJson(check_Main_SaveBE);
            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            BaseBody<CheckMainInputParameterBE> ret = new BaseBody<CheckMainInputParameterBE>();
            if (strReturn.Contains("错误"))
            {
                ret.operationResult.result = "false";
                ret.operationResult.rtnCode = "-1";
                ret.operationResult.retDesc = strReturn;
            }
            else
            {
                object is_ret = objConvert.JsonToClass(strReturn, typeof(BaseBody<CheckMainInputParameterBE>));

                ret = (BaseBody<CheckMainInputParameterBE>)is_ret;
            }
            return ret;
        }

        /// <summary>
        /// 改变体检状态
        /// </summary>
        /// <param name="check_Main_SaveBE"></param>
        /// <returns></returns>
        public OperationResult ChangeCheckMainState(Check_Main_SaveBE check_Main_SaveBE, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            // The path text is sent exactly as written and must match the server's route.
            string nowUrl = string.Format("http://{0}/api/CheckMain/ChanageCheckMainState", strWebApiIp);
            string postDataStr = objConvert.ClassToJson(check_Main_SaveBE);
            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            OperationResult ret = new OperationResult();
            if (strReturn.Contains("错误"))
            {
                ret.result = "false";
                ret.rtnCode = "-1";
                ret.retDesc = strReturn;
            }
            else
            {
                ret = (OperationResult)objConvert.JsonToClass(strReturn, typeof(OperationResult));
            }
            return ret;
        }
        /// <summary>
        /// 获取复查记录
        /// </summary>
        /// <param name="fid"></param>
        /// <param name="customer_fid"></param>
        /// <param name="strWebApiIp"></param>
        /// <param name="strCheckName"></param>
        /// <param name="strCheckPwd"></param>
        /// <returns></returns>
        public BaseBody<GetMainCheckHistoryReturn> GetCheckHistory(int fid, int customer_fid, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            string nowUrl = string.Format("http://{0}/api/CheckMain/GetCheckHistory", strWebApiIp);
            // The body is built by hand: fid 12 and customer_fid 34 give "fid":12,
            // "customer_fid":34. Both values are ints, so no escaping is needed.
            string postDataStr = string.Format("\"fid\":{0}, \"customer_fid\":{1}", fid, customer_fid);
            // Adds the outer braces, giving {"fid":12, "customer_fid":34}.
            postDataStr = "{" + postDataStr + "}";

            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            BaseBody<GetMainCheckHistoryReturn> ret = new BaseBody<GetMainCheckHistoryReturn>();
            if (strReturn.Contains("错误"))
            {
                ret.operationResult.result = "false";
                ret.operationResult.rtnCode = "-1";
                ret.operationResult.retDesc = strReturn;
            }
            else
            {
                ret = (BaseBody<GetMainCheckHistoryReturn>)objConvert.JsonToClass(strReturn, typeof(BaseBody<GetMainCheckHistoryReturn>));
            }
            return ret;

        }


        /// <summary>
        /// 获取体检记录
        /// </summary>
        /// <param name="fid"></param>
        /// <param name="strWebApiIp"></param>
        /// <param name="strCheckName"></param>
        /// <param name="strCheckPwd"></param>
        /// <returns></returns>
        public BaseBody<GetMainCheckHistoryReturn> GetMainCheckHistory(int fid, int customer_fid, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            string nowUrl = string.Format("http://{0}/api/CheckMain/GetMainCheckHistory", strWebApiIp);
            // Same two-field body as GetCheckHistory; only the endpoint path differs.
            string postDataStr = string.Format("\"fid\":{0}, \"customer_fid\":{1}", fid, customer_fid);
            postDataStr = "{" + postDataStr + "}";

            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            BaseBody<GetMainCheckHistoryReturn> ret = new BaseBody<GetMainCheckHistoryReturn>();
            if (strReturn.Contains("错误"))
            {
                ret.operationResult.result = "false";
                ret.operationResult.rtnCode = "-1";
                ret.operationResult.retDesc = strReturn;
            }
            else
            {
                object is_ret = objConvert.JsonToClass(strReturn, typeof(BaseBody<GetMainCheckHistoryReturn>));

                ret = (BaseBody<GetMainCheckHistoryReturn>)is_ret;
            }
            return ret;

        }

        /// <summary>
        /// 获取体检影像记录
        /// </summary>
        /// <param name="fid"></param>
        /// <param name="strWebApiIp"></param>
        /// <param name="strCheckName"></param>
        /// <param name="strCheckPwd"></param>
        /// <returns></returns>
        public BaseBody<GetMainCheckHistoryReturn> GetCheckPhysicalImagesHistory(int fid, int customer_fid, string strWebApiIp, string strCheckName, string strCheckPwd)
        {
            JsonDataConvert objConvert = new JsonDataConvert();
            string nowUrl = string.Format("http://{0}/api/CheckMain/GetCheckPhysicalImagesHistory", strWebApiIp);
            // Same hand-built body. The reply is read into the same GetMainCheckHistoryReturn type
            // as the other two history calls.
            string postDataStr = string.Format("\"fid\":{0}, \"customer_fid\":{1}", fid, customer_fid);
            postDataStr = "{" + postDataStr + "}";

            string strReturn = WebApiHelper.HttpApiAuth(nowUrl, postDataStr, "post", strCheckName, strCheckPwd);
            BaseBody<GetMainCheckHistoryReturn> ret = new BaseBody<GetMainCheckHistoryReturn>();
            if (strReturn.Contains("错误"))
            {
                ret.operationResult.result = "false";
                ret.operationResult.rtnCode = "-1";
                ret.operationResult.retDesc = strReturn;
            }
            else
            {
                object is_ret = objConvert.JsonToClass(strReturn, typeof(BaseBody<GetMainCheckHistoryReturn>));

                ret = (BaseBody<GetMainCheckHistoryReturn>)is_ret;
            }
            return ret;

        }
        
    }
}
