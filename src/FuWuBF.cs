/*
 * Creates notification activities for a registration. It skips people found in a group batch, then
 * collects the services, from a fixed set, that the client's class subscribes to. For each service
 * it fills a W_activity_pointer_lstBE with subject and text and passes it to the private
 * InsertFuWu. That method picks a delivery mode, either the client's own or a forced one, and
 * hands an email, short message, phone call or letter record to ServiceBF. Errors come back
 * through the ref errString that every call passes along.
 */
#region 命名空间

using CheckUpBE;
using System;
using System.Data;
using System.Linq;
using Common;

#endregion

namespace CheckUpBF
{
    public class FuWuBF
    {
        private QueryBF query;

        private ErrorBF errBF;

        private ServiceBF serviceBF;

        /// <summary>
        /// Replaced for each service, but within the recheck loop the same object is passed
        /// repeatedly with only Description changed.
        /// </summary>
        private W_activity_pointer_lstBE activiBE;

        private Tools tool;

        /// <summary>
        /// Passed to ServiceBF.InsertMail. The short message, phone and letter inserts pass 6 in
        /// that position instead.
        /// </summary>
        int workID;

        public FuWuBF(int workID)
        {
            query = new QueryBF();
            errBF = new ErrorBF();
            serviceBF = new ServiceBF();
            tool = new Tools();
            this.workID = workID;
        }
        //主检后体检完成通知
        public void ZhuJianHou(int regID, bool isFuCha, ref string errString)
        {
            // The value 2 is set only for batch members, who get no activity, so every activity
            // created here carries 1.
            int objectType = 1;//BUS_INSERT_OBJECT_REGEST
            //判断：这个人是不是集体中的，如果是，就不发短信
            int count = query.GetInt("select count(*) from tt_gr_batchl_reg where reg_id = " + regID);
            if (count != 0)
            {
                objectType = 2;
            }
            else //不是集体的
            {
                //得到cid  name
                int cid = query.GetInt("select cid from tj_regist where reg_id = " + regID);
                string cname = query.GetScalar("select name from kh_client where cid = " + cid);
                //取出这个人  要执行的服务 （只执行指定的两个服务）
                string strs = "select service_id from w_client_class_service where client_class_id = (select client_class_id from kh_client where cid = " + cid + ") and service_id in(1,4)";
                DataTable tableSrv = query.GetTable(strs);
                for (int j = 0; j < tableSrv.Rows.Count; j++)
                {
                    int serviceID = Convert.ToInt32(tableSrv.Rows[j]["service_id"]);
                    activiBE = new W_activity_pointer_lstBE();
                    activiBE.Service_id = serviceID;
                    // The server's date, not the local clock, is used, and the start and end are
                    // set to the same day.
                    DateTime date = Convert.ToDateTime(query.GetServerDateShortString());
                    activiBE.Scheduled_start = date;
                    activiBE.Scheduled_end = date;
                    activiBE.Regarding_objectid = cid;
                    activiBE.Regarding_object_id_name = cname;
                    activiBE.Regarding_object_type_code = objectType;
                    activiBE.Actual_duration_minutes = 1;
                    activiBE.Priority_code = 5;
                    if (serviceID == 1)
                    {
                        activiBE.Subject = "体检完成通知";
                        activiBE.Description = "你可以领取体检报告了";
                        // Passing 0 means the client's own service mode decides how it is
                        // delivered.
                        InsertFuWu(cid, cname, activiBE, ref errString, 0);
                    }
                    if (serviceID == 4)
                    {
                        //如果要复查
                        if (isFuCha)
                        {
                            activiBE.Subject = "复查通知";
                            //查询这个人要不要复查-->把这个人查出来
                            string sqlcc = "select * from v_zj_mc_diagnose where IS_COUNTERCHECK = 1 and reg_id = " + regID;
                            DataTable tableR = query.GetTable(sqlcc);
                            //对这些人进行循环：获得诊断结果及要复查的时间
                            for (int i = 0; i < tableR.Rows.Count; i++)
                            {
                                string resultName = tableR.Rows[i]["DIAGNOSE_RESULT"].ToString();
                                string days = tableR.Rows[i]["countercheck_days"].ToString();
                                activiBE.Description = "诊断：" + resultName + "您需要" + days + "天后复查";
                                InsertFuWu(cid, cname, activiBE, ref errString, 0);
                            }
                        }
                    }
                }
            }
        }

        //type: 1 预约通知; 2 体检完成通知; 3 来体检提示
        public void InsertFuWu(int regID, ref string errString, int type)
        {
            // Same batch-member skip as ZhuJianHou. The type picks which services to look for, for
            // example type 2 gives "1,4".
            int objectType = 1;
            //判断：这个人是不是集体中的，如果是，就不发短信
            int count = query.GetInt("select count(*) from tt_gr_batchl_reg where reg_id = " + regID);
            if (count != 0)
            {
                objectType = 2;
            }
            else //不是集体的
            {
                //得到cid  name
                int cid = query.GetInt("select cid from tj_regist where reg_id = " + regID);
                string cname = query.GetScalar("select name from kh_client where cid = " + cid);

                string gids = "";
                // A type other than 1, 2 or 3 leaves gids empty.
                switch (type)
                {
                    case 1://服务ID是2       //如果是"预约通知"的话，
                        gids = "2";
                        break;
                    case 2://服务ID是1和4         //体检完成通知--->已经体检
                        gids = "1,4";
                        break;
                    case 3://服务ID是5和6       //要来体检口头提示，  --->没有体检
                        gids = "5,6";
                        break;
                }
                //取出这个人  要执行的服务
                string strs = "select service_id from w_client_class_service where client_class_id = (select client_class_id from kh_client where cid = " + cid + ") and service_id in(" + gids + ")";
                DataTable tableSrv = query.GetTable(strs);
                for (int j = 0; j < tableSrv.Rows.Count; j++)
                {
                    int serviceID = Convert.ToInt32(tableSrv.Rows[j]["service_id"]);
                    activiBE = new W_activity_pointer_lstBE();
                    activiBE.Service_id = serviceID;
                    DateTime date = Convert.ToDateTime(query.GetServerDateShortString());
                    activiBE.Scheduled_start = date;
                    activiBE.Scheduled_end = date;
                    activiBE.Regarding_objectid = cid;
                    activiBE.Regarding_object_id_name = cname;
                    activiBE.Regarding_object_type_code = objectType;
                    activiBE.Actual_duration_minutes = 1;
                    activiBE.Priority_code = 5;
                    //  "发送(新邮件、短信、语音、电传等)"
                    switch (serviceID)//按服务获取内容，部分服务强制服务方式
                    {
                        case 1:
                            activiBE.Subject = "体检完成通知";
                            activiBE.Description = "你可以领取体检报告了";
                            InsertFuWu(cid, cname, activiBE, ref errString, 0);
                            break;
                        case 4:
                            // Unlike ZhuJianHou, this path has no isFuCha check, and its text
                            // gives only the day count, without the diagnosis name.
                            activiBE.Subject = "复查通知";
                            //查询这个人要不要复查-->把这个人查出来
                            string sqlcc = "select * from v_zj_mc_diagnose where IS_COUNTERCHECK = 1 and reg_id = " + regID;
                            DataTable tableR = query.GetTable(sqlcc);
                            //对这些人进行循环：获得诊断结果及要复查的时间
                            for (int i = 0; i < tableR.Rows.Count; i++)
                            {
                                string resultName = tableR.Rows[i]["DIAGNOSE_RESULT"].ToString();
                                string days = tableR.Rows[i]["countercheck_days"].ToString();
                                activiBE.Description = "您需要" + days + "天后复查";
                                InsertFuWu(cid, cname, activiBE, ref errString, 0);
                            }
                            break;

                        case 2:
                            activiBE.Subject = "预约确认";
                            activiBE.Description = "预约成功";
                            InsertFuWu(cid, cname, activiBE, ref errString, 0);
                            break;
                        case 5:
                            activiBE.Subject = "优惠方案短信提示";
                            activiBE.Description = "优惠方案短信提示";
                            InsertFuWu(cid, cname, activiBE, ref errString, 12);
                            break;
                        case 6:
                            activiBE.Subject = "优惠方案邮件提示";
                            activiBE.Description = "优惠邮件短信提示";
                            InsertFuWu(cid, cname, activiBE, ref errString,11);
                            break;
                    }
                }
            }
 
        }

        /// <summary>
        /// 根据具体的值、具体的方式  执行服务
        /// </summary>
        /// <param name="cid">客户编码</param>
        /// <param name="cname">客户名称</param>
        /// <param name="activiBE">体检区的服务对象</param>
        /// <param name="guDingFangShi">强制服务方式，0为按客户设置</param>
        private void InsertFuWu(int cid, string cname, W_activity_pointer_lstBE activiBE, ref string errString, int guDingFangShi)
        {
            //判客户端服务方式
            string strFangShi = "select w_service.get_client_service_mode("+cid+") from dual";
            // The client's mode comes from the database function. A nonzero guDingFangShi
            // overrides it.
            int Fangshi = query.GetInt(strFangShi);
            //强制服务方式
            if (guDingFangShi != 0)
            {
                Fangshi = guDingFangShi;
            }
            // Handles modes 11 (email), 12 (short message), 13 (phone) and 15 (letter), and any
            // other value sends nothing. In each case nothing is inserted when the client lacks
            // the needed contact type.
            switch (Fangshi)
            {
                case 11://邮件
                    if (IsHasContact(cid, 3))
                    {
                        string email = GetContact(cid, 3);
                        W_email_lstBE email1 = new W_email_lstBE();
                        email1.Submitted_by = "aa";         //实际发送人
                        email1.Direction_code = 0;
                        email1.Category = "a";             //类别
                        email1.Subcategory = "d";          //子类
                        email1.Sender = "163.com";        //发送方
                        email1.To_recipients = email;    //收件人
                        email1.Delivery_receipt_requested = 1;//发送后需要提示确认
                        email1.Read_receipt_requested = 1;    //发送后需要阅读并提示确认
                        email1.Delivery_attempts = 1;     //已投递尝试的次数  
                        email1.Mime_type = "txt";         //由电子邮件应用程序用来正确显示该电子邮件的 MIME 消息正文类型。
                        email1.Compressed = 0;
                        email1.Tracking_token = 1;         //收到其他电子邮件应用程序返回的电子邮件后，用来跟踪并建立该电子邮件与相应消息之间的相關性。
                        // The fixed values 100000 and 1 and the worker id are passed with the
                        // filled activity and email record.
                        serviceBF.InsertMail(100000, activiBE, email1, 1, cid, cname, workID, ref errString);
                    }
                    break;
                case 12://"发送(新邮件、短信、语音、电传等)"的"短信""手机短信类""自由设置"
                    // Short messages use contact type 1.
                    if (IsHasContact(cid, 1))
                    {
                        string phone = GetContact(cid, 1);
                        W_short_message_lstBE smBE = new W_short_message_lstBE();
                        smBE.Phone_number = phone;
                        smBE.Direction_code = 0;
                        smBE.Category = "";
                        smBE.Subcategory = "";
                        smBE.Subscription = "";
                        serviceBF.InsertShortMessage(100000, activiBE, smBE, 1, cid, cname, 6, ref errString);
                    }
                    break;
                case 13://电话
                      // A phone call prefers contact type 2 and falls back to type 1. With
                      // neither, the break leaves the switch before any record is built.
                      string temp = "";
                      if (IsHasContact(cid, 2))
                      {
                          temp = GetContact(cid, 2);
                      }
                      else
                      {
                          if (IsHasContact(cid, 1))
                          {
                              temp = GetContact(cid, 1);
                          }
                          else
                          {
                              break;
                          }
                      }
                      W_phone_call_lstBE phoneBe = new W_phone_call_lstBE();
                      phoneBe.Phone_number = temp;
                      phoneBe.Category = "";
                      phoneBe.Subcategory = "";
                      phoneBe.Subscription = "";
                      serviceBF.InsertPhoneCall(100000, activiBE, phoneBe, 1, cid, cname, 6, ref errString);
                    
                    break;
                case 15://邮寄
                    // Letters use contact type 6 as the address.
                    if (IsHasContact(cid, 6))
                    {
                        string addr = GetContact(cid, 6);
                        W_letter_lstBE letBE = new W_letter_lstBE();
                        letBE.Address = addr;
                        letBE.Category = "";
                        letBE.Subcategory = "";
                        letBE.Subscription = "";
                        serviceBF.InsertLetter(100000, activiBE, letBE, 1, cid, cname, 6, ref errString);
                    }
                    break;
            }
        }
        #region 得到联系方式
        /// <summary>
        /// 判断是否有这种类型联系方式（type: 1电话;2手机;3邮箱;6邮寄）
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool IsHasContact(int cid, int type)
        {
            // Returns true when at least one contact row of this type exists for the client.
            string str = "select count(cid) from kh_client_contact where contact_type_id = " + type + " and cid = " + cid;
            int count = query.GetInt(str);
            if (count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取联系方式
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        private string GetContact(int cid, int type)
        {
            // Prefers the contact flagged is_defalt_show = 1. If that lookup gives an empty
            // string, it retries without the flag and takes whatever GetScalar returns for that
            // type.
            string sql = "select content from kh_client_contact where contact_type_id = " + type + " and is_defalt_show = 1 and cid =" + cid;
            string s = query.GetScalar(sql);
            if (s == "")
            {
                string sql2 = "select content from kh_client_contact where contact_type_id = " + type + "  and cid = " + cid;
                s = query.GetScalar(sql2);
            }
            return s;
        }
        #endregion
        #region 服务中"人群"显示
        /// <summary>
        /// 查看集体中疾病
        /// </summary>
        /// <param name="idString"></param>
        /// <param name="glassIdString"></param>
        /// <returns></returns>
        public DataTable GetRenQuByIllID(string idString, string glassIdString)
        {
            // Same query as FWZhongHeBF.GetRenQuByIllID with a class filter: one row per cid, plus
            // an illName filled by one query per person.
            string sql = "select distinct cid from v_check_result_ill where  ill_id in(" + idString + ") and cid in (select cid from kh_client where client_class_id in(" + glassIdString + "))order by cid";
            DataTable tableIll = query.GetTable(sql);
            tableIll.Columns.Add("illName", typeof(string));
            for (int i = 0; i < tableIll.Rows.Count; i++)
            {
                int cid = Convert.ToInt32(tableIll.Rows[i]["cid"]);
                string strill = "select distinct ills_name  from v_check_result_ill where ill_id in(" + idString + ") and cid = " + cid;
                DataTable tableillstr = query.GetTable(strill);
                string strillstr = tool.GetTabelToString(tableillstr);
                tableIll.Rows[i]["illName"] = strillstr;
            }
            return tableIll;
        }

        /// <summary>
        /// 查看异常
        /// </summary>
        /// <param name="idString"></param>
        /// <returns></returns>
        public DataTable GetRenQuByYiChangID(string idString)
        {
            // Reads the _mb views and returns only distinct cids, so each person appears once.
            // Their abnormality names are then gathered by cid across both views.
            string sqlYc = "select distinct cid  from v_fendavio_check_item_yc_ks_mb where yc_id in(" + idString + ")union select distinct cid  from v_fendavio_check_item_yc_item_mb where yc_id in(" + idString + ") order by cid ";
            DataTable tableYc = query.GetTable(sqlYc);
            tableYc.Columns.Add("ycName", typeof(string));
            for (int i = 0; i < tableYc.Rows.Count; i++)
            {
                int cid = Convert.ToInt32(tableYc.Rows[i]["cid"]);
                string strYc = "select distinct yc_name  from v_fendavio_check_item_yc_ks_mb where yc_id in(" + idString + ") and cid = " + cid + " union select distinct yc_name  from v_fendavio_check_item_yc_item_mb where yc_id in(" + idString + ") and cid = " + cid;
                DataTable tableycstr = query.GetTable(strYc);
                string strycstr = tool.GetTabelToString(tableycstr);
                tableYc.Rows[i]["ycName"] = strycstr;
            }
            return tableYc;
        }
        #endregion
    }
}
