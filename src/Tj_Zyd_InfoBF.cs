/*
 * Assembles a DataSet of three linked tables, Hospital, UserInfo and Combination, holding the data
 * for guide sheets and labels of health-check registrations, read from Oracle views through
 * OracleDataAccess and QueryBF. Every Create method first adds one hospital row, then one client
 * row per cid and regid pair, filled by a chain of single-row queries. Only the guide-sheet path
 * also adds combination rows for each registration. The tables are made once per instance and
 * kept, so each further Create call appends to the same set.
 */
using System;
using System.Linq;
using CheckUpBE;
using CheckUpInterFace;
using Common;
using System.Data;
using CommonAccess;
using System.Collections;
using Websharp.Data;
namespace CheckUpBF
{
    /// <summary>
    /// 指引单信息表
    /// </summary>
    public class Tj_Zyd_InfoBF
    {
        /// <summary>
        /// Runs the single-value and single-table lookups (GetScalar, GetInt, GetTable, server
        /// date), while oda runs the multi-column dataset queries.
        /// </summary>
        QueryBF query;
        /// <summary>
        /// The set returned by every Create method; it holds dtHospital, dtClient and dtGroup, so
        /// rows added through those fields show up in it.
        /// </summary>
        private DataSet zydInfo;
        private DataTable dtHospital;
        private DataTable dtClient;
        private DataTable dtGroup;
        /// <summary>
        /// Input rows for the dtPara-driven Create methods; each row needs cid and regid, and the
        /// guide-sheet build also reads workName. It stays null with the parameterless constructor.
        /// </summary>
        private DataTable dtPara;
        /// <summary>
        /// Used as the filter on v_hospital_info and written into the hospital row and every client
        /// row that has base info.
        /// </summary>
        private int hospitalID;
        private int khID;
        private int regID;
        /// <summary>
        /// Item ids for the three section names, set in the two parameterised constructors and
        /// compared against each combination's kstypeid; with the parameterless constructor all
        /// three stay 0.
        /// </summary>
        private int lincuang = 0;
        private int wuli = 0;
        private int shiyanshi = 0;
        OracleDataAccess oda;
        /// <summary>
        /// Supplies the header, footer and notice texts placed on the hospital row.
        /// </summary>
        private Query_sys_para_lstBF paraBF;

        /// <summary>
        /// 构造
        /// </summary>
        public Tj_Zyd_InfoBF(DataTable dtPara, int hospitalID)
        {
            // Only builds the empty schema and relations; no data query runs until a Create method
            // is called.
            query = new QueryBF();
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;
            //每次执行一次
            dtHospital = new DataTable("Hospital");
            // Each table gets its columns before it joins the set, because CreateRelation looks
            // the key columns up by name.
            BuildHospitalInfoTable();
            dtClient = new DataTable("UserInfo");
            BuildUserInfoTable();
            dtGroup = new DataTable("Combination");
            BuildGroupInfoTable();
            zydInfo = new DataSet();
            zydInfo.Tables.Add(dtHospital);
            zydInfo.Tables.Add(dtClient);
            zydInfo.Tables.Add(dtGroup);
            // The DataRelation constructor used here also adds unique constraints on
            // Hospital.HospitalID and UserInfo.UserID and foreign keys on the child columns. A
            // second hospital row or a repeated cid therefore throws ConstraintException, and a
            // client row must point at an existing hospital id.
            CreateRelation(ref zydInfo, "hospital_User", "Hospital", "HospitalID", "UserInfo", "HospitalID");
            CreateRelation(ref zydInfo, "user_Group", "UserInfo", "UserID", "Combination", "UserID");

            oda = new OracleDataAccess();
            paraBF = new Query_sys_para_lstBF();
            // Looked up once per instance, so the per-combination section check in the group
            // builders needs no further queries for these ids.
            lincuang = new Tj_Query_QT().GetItemIDByItemName("临床");
            wuli = new Tj_Query_QT().GetItemIDByItemName("物理");
            shiyanshi = new Tj_Query_QT().GetItemIDByItemName("实验室");


        }
        /// <summary>
        /// Set only by the three-argument constructor; when true the hospital row is marked EN and
        /// item lists use the PRO_NAME column instead of ITEM_NAME.
        /// </summary>
        private bool isEN = false;
 /// <summary>
        /// 构造
        /// </summary>
        public Tj_Zyd_InfoBF(DataTable dtPara, int hospitalID,bool isEN)
        {
            // Same setup as the first constructor except that no relations are created, so this
            // set has no unique or foreign-key constraints and repeated cids or hospital rows are
            // accepted.
            query = new QueryBF();
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;
            //每次执行一次
            dtHospital = new DataTable("Hospital");
            BuildHospitalInfoTable();
            dtClient = new DataTable("UserInfo");
            BuildUserInfoTable();
            dtGroup = new DataTable("Combination");
            BuildGroupInfoTable();
            zydInfo = new DataSet();
            zydInfo.Tables.Add(dtHospital);
            zydInfo.Tables.Add(dtClient);
            zydInfo.Tables.Add(dtGroup);
            oda = new OracleDataAccess();
            paraBF = new Query_sys_para_lstBF();
            lincuang = new Tj_Query_QT().GetItemIDByItemName("临床");
            wuli = new Tj_Query_QT().GetItemIDByItemName("物理");
            shiyanshi = new Tj_Query_QT().GetItemIDByItemName("实验室");
            this.isEN = isEN;
        }
        /// <summary>
        /// Uses hospital 1 and leaves dtPara null, isEN false and the section ids 0. Of the Create
        /// methods, only CreateJKZDataTable, which takes its own input table, runs without dtPara.
        /// Relations are created here, so the constraints apply.
        /// </summary>
        public Tj_Zyd_InfoBF()
        {
            query = new QueryBF();
            hospitalID = 1;
            //每次执行一次
            dtHospital = new DataTable("Hospital");
            BuildHospitalInfoTable();
            dtClient = new DataTable("UserInfo");
            BuildUserInfoTable();
            dtGroup = new DataTable("Combination");
            BuildGroupInfoTable();
            zydInfo = new DataSet();
            zydInfo.Tables.Add(dtHospital);
            zydInfo.Tables.Add(dtClient);
            zydInfo.Tables.Add(dtGroup);
            CreateRelation(ref zydInfo, "hospital_User", "Hospital", "HospitalID", "UserInfo", "HospitalID");
            CreateRelation(ref zydInfo, "user_Group", "UserInfo", "UserID", "Combination", "UserID");
            paraBF = new Query_sys_para_lstBF();
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Guide-sheet build: one hospital row, then for each dtPara row a full client row followed
        /// by its combination rows.
        /// </summary>
        public DataSet CreateZYDDataTable()
        {
            // The hospital row goes in first because, under the hospital_User relation, each
            // client row's HospitalID needs a parent row to exist already.
            SetZyd_Hospital_Info();
            for (int i = 0; i < dtPara.Rows.Count; i++)
            {
                // StaticTool.ToInt converts the cid and regid cells; workName is trimmed and ends
                // up as Userinfo8 on the client row.
                SetZyd_User_Info(StaticTool.ToInt(dtPara.Rows[i]["cid"]), StaticTool.ToInt(dtPara.Rows[i]["regid"]), dtPara.Rows[i]["workName"].ToString().Trim());
            }
            return zydInfo;
        }
        /// <summary>
        /// Label build: same loop as the guide sheet, but SetBQ_User_Info adds only a client row
        /// and no combination rows.
        /// </summary>
        public DataSet CreateBQDataTable()
        {
            SetZyd_Hospital_Info();
            for (int i = 0; i < dtPara.Rows.Count; i++)
            {
                SetBQ_User_Info(StaticTool.ToInt(dtPara.Rows[i]["cid"]), StaticTool.ToInt(dtPara.Rows[i]["regid"]));
            }
            return zydInfo;
        }
        /// <summary>
        /// 获取 修改姓名标签 的数据
        /// </summary>
        /// <returns></returns>
        public DataSet CreateNameBQDataTable()
        {
            // Name-label build through SetNameBQ_User_Info, which stores check_in_sn as UserAlias
            // and the package name as UserTCType; no combination rows are added.
            SetZyd_Hospital_Info();
            for (int i = 0; i < dtPara.Rows.Count; i++)
            {
                SetNameBQ_User_Info(StaticTool.ToInt(dtPara.Rows[i]["cid"]), StaticTool.ToInt(dtPara.Rows[i]["regid"]));
            }
            return zydInfo;
        }
        /// <summary>
        /// Takes its own table instead of dtPara. Each row needs regid and the four jkz_ columns,
        /// and the client id is looked up from tj_regist for each registration.
        /// </summary>
        public DataSet CreateJKZDataTable(DataTable dt)
        {
            SetZyd_Hospital_Info();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // regid goes through StaticTool.ToInt, while the four jkz_ cells are passed on as
                // their ToString text, so date cells arrive in whatever format that produces.
                SetJKZBQ_User_Info(StaticTool.ToInt(dt.Rows[i]["regid"]), dt.Rows[i]["jkz_code"].ToString().Trim(), dt.Rows[i]["jkz_pxrq"].ToString(), dt.Rows[i]["jkz_fzrq"].ToString(), dt.Rows[i]["jkz_sxrq"].ToString());
            }
            return zydInfo;
        }
        /// <summary>
        /// a is the client id (cid) and b is the registration id (regid); the work name is taken
        /// from the dtPara row of that regid, so the client is added once.
        /// </summary>
        public DataSet CreateZYDDataTable(int a, int b)
        {
            SetZyd_Hospital_Info();
            for (int i = 0; i < dtPara.Rows.Count; i++)
            {
                // Matches on regid only, and the a argument is what gets stored as the client id.
                // Every dtPara row whose regid equals b adds a client. When no row matches, no
                // client is added, but the hospital row still is.
                if (StaticTool.ToInt(dtPara.Rows[i]["regid"]) == b)
                    SetZyd_User_Info(a, b, dtPara.Rows[i]["workName"].ToString().Trim());
            }
            return zydInfo;
        }
        /// <summary>
        /// Adds exactly one hospital row per call. Address, phone, fax and memo come from the first
        /// v_hospital_info row for hospitalID, or are empty strings when none exists. Header,
        /// footer and notice texts come from system parameters either way.
        /// </summary>
        private void SetZyd_Hospital_Info()
        {
            string sql = "select  HOSPITAL_ID " +
            ", HOSPITAL_NAME " +
            ", PYM " +
            ", ADDRESS " +
            ", CITY_CODE " +
            ", CITY_NAME " +
            ", AREA_NAME " +
            ", AREA_CODE " +
            ", CITY_ID " +
            ", AREA_ID " +
            ", TJPHONE " +
            ", ZJPHONE " +
            ", HEALPHONE " +
            ", FAX " +
            ", MEMO " +
            " from v_hospital_info where HOSPITAL_ID = " + hospitalID;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataRow drHospital = dtHospital.NewRow();
            // Set before the lookup so the row keeps its key even when the hospital is missing
            // from the view.
            drHospital["HospitalID"] = hospitalID;
            if (ds.Tables[0].Rows.Count > 0)
            {
                drHospital["HospitalName"] = ds.Tables[0].Rows[0]["HOSPITAL_NAME"].ToString();
                drHospital["HospitalAddress"] = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
                drHospital["HospitalPhone1"] = ds.Tables[0].Rows[0]["TJPHONE"].ToString();
                drHospital["HospitalPhone2"] = ds.Tables[0].Rows[0]["ZJPHONE"].ToString();
                drHospital["HospitalPhone3"] = ds.Tables[0].Rows[0]["HEALPHONE"].ToString();
                drHospital["HospitalFax1"] = ds.Tables[0].Rows[0]["FAX"].ToString();
                drHospital["HospitalMemo"] = ds.Tables[0].Rows[0]["MEMO"].ToString();
            }
            else
            {
                drHospital["HospitalName"] = "";
                drHospital["HospitalAddress"] = "";
                drHospital["HospitalPhone1"] = "";
                drHospital["HospitalPhone2"] = "";
                drHospital["HospitalPhone3"] = "";
                drHospital["HospitalFax1"] = "";
                drHospital["HospitalMemo"] = "";
            }
            // These parameter texts do not depend on the hospital view, so they are filled even
            // when the hospital lookup returned nothing.
            drHospital["HospitalHeaderName1"] = paraBF.Get_ZhiYDZhiYinDanWenJianTouZhu();
            drHospital["HospitalHeaderName2"] = paraBF.Get_ZhiYDZhiYinDanWenJianTouFu();
            drHospital["HospitalFooterName1"] = paraBF.Get_ZhiYDZhiYinDanWenJianWeiZhu();
            drHospital["HospitalFooterName2"] = paraBF.Get_ZhiYDZhiYinDanWenJianWeiFu();
            // CNOREN tells the layout which language is in use; it is EN only for instances built
            // with isEN true.
            if (isEN)
            {
                drHospital["CNOREN"] = "EN";

            }
            else
            {
                drHospital["CNOREN"] = "CN";
            }
            // Advert carries the notice-text parameter for the printed sheet.
            drHospital["Advert"] = paraBF.Get_TJZX_ZhuYiShiXiang();
            dtHospital.Rows.Add(drHospital);
        }
        /// <summary>
        /// Builds one full guide-sheet client row from a series of queries keyed by userid (the
        /// cid) or regid, appends it, then adds its combination rows. Each lookup writes its
        /// columns only when a row comes back, so missing data leaves those columns null instead of
        /// failing.
        /// </summary>
        private void SetZyd_User_Info(int userid, int regid, string accessName)
        {
            //获取客户基本信息
            string sql = "select CID,CCODE,NAME,BIRTHDAY,SEX_NAME,CLIENT_USE_STATE_NAME,MARRIAGE_TYPE_NAME,COUNTRY_TYPE_NAME,NATION_TYPE_NAME,ADDRESS,IDENTITY_CARD,CLASS_NAME,GROUP_NAME,group_id,OUTPATIENTNO from v_client_base_info t where cid = " + userid;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // NewRow only creates a detached row; nothing is visible in dtClient until Rows.Add
            // near the end of the method.
            DataRow drUser = dtClient.NewRow();
            // With no base-info row, UserID and HospitalID also stay null, but the later queries
            // still run with the given ids.
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserID"] = userid;
                // Column lookup falls back to a case-insensitive match, so HosPitalID resolves to
                // the HospitalID column.
                drUser["HosPitalID"] = hospitalID;
                drUser["UserName"] = ds.Tables[0].Rows[0]["NAME"].ToString();
                drUser["UserSex"] = ds.Tables[0].Rows[0]["SEX_NAME"].ToString();
                drUser["UserBirthDate"] = ds.Tables[0].Rows[0]["BIRTHDAY"].ToString();
                drUser["UserMarriage"] = ds.Tables[0].Rows[0]["MARRIAGE_TYPE_NAME"].ToString();
                drUser["UserFolk"] = ds.Tables[0].Rows[0]["NATION_TYPE_NAME"].ToString();
                drUser["UserSSCountry"] = ds.Tables[0].Rows[0]["COUNTRY_TYPE_NAME"].ToString();
                drUser["UserAddress1"] = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
                drUser["UserCard"] = ds.Tables[0].Rows[0]["IDENTITY_CARD"].ToString();
                drUser["UserTJID"] = ds.Tables[0].Rows[0]["CCODE"].ToString();//非常重要
                drUser["UserAssociatorGrade"] = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                // Convert.ToInt32 throws on a DBNull group_id, so a client without a group stops
                // the whole build at this point.
                int group_id = Convert.ToInt32(ds.Tables[0].Rows[0]["group_id"]);
                // A database function turns the group id into the full group name stored as
                // UserSSGroupName, costing one extra round trip per client.
                string group_all_name = query.GetScalar("select get_group_all_name_by_id(" + group_id + ") as group_all_name from dual");
                drUser["UserSSGroupName"] = group_all_name;
                // OUTPATIENTNO is read only in this builder; the label builders leave Userinfo11
                // null.
                drUser["Userinfo11"] = ds.Tables[0].Rows[0]["OUTPATIENTNO"].ToString();
            }
            //联系方式
            //移动电话
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 1";
            // Only the first two mobile entries are kept, in the order the view returns them. A
            // third is ignored, and a single entry leaves UserMovePhone2 null.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserMovePhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drUser["UserMovePhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            //固定电话
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 2";
            // Landline entries (contact type 2) follow the same first-two rule into UserPhone1 and
            // UserPhone2.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserPhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drUser["UserPhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            //email
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 3";
            // Email (type 3) and postcode (type 4) keep only the first entry each.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserEMail"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            //邮编
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 4";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserPostcode"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            //获取紧急联系人姓名
            sql = "select m.real_name,n.info_content from jb_worker_lst m ,JB_WK_EXTEND_INFO_LST n  where (n.info_type_id = 1 and rownum = 1) and m.worker_id = n.worker_id and  m.worker_name =  (select clerk_code from v_zzd_TJ_REG_CLERK t  where t.reg_id = " + regid + " and rownum = 1)";
            // Finds the worker whose worker_name equals the clerk code recorded for this
            // registration and takes an info_type_id 1 entry. real_name goes to UserElseContact1
            // and the info content to UserElseContact2.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserElseContact1"] = ds.Tables[0].Rows[0]["REAL_NAME"].ToString();
                drUser["UserElseContact2"] = ds.Tables[0].Rows[0]["INFO_CONTENT"].ToString();
            }
            //获取紧急联系人电话
            sql = "select m.real_name,n.info_content from jb_worker_lst m ,JB_WK_EXTEND_INFO_LST n  where (n.info_type_id = 2 and rownum = 1) and m.worker_id = n.worker_id and  m.worker_name =  (select clerk_code from v_zzd_TJ_REG_CLERK t  where t.reg_id = " + regid + " and rownum = 1)";
            // Same worker lookup with info_type_id 2; only the content is kept, in Userinfo5.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["Userinfo5"] = ds.Tables[0].Rows[0]["info_content"].ToString();
            }
            //到检时间 安排的时间 
            sql = @" select to_char(ta.state_time,'yyyy-MM-dd') as ArrangDate from tj_regist t left join tj_arrange ta on t.arrange_id = ta.arrange_id where t.reg_id="+regid;
            // Arrangement start date as text through the registration's arrange_id. With no
            // arrangement, the left join still returns the registration row, and its null date
            // becomes an empty string.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["Userinfo7"] = ds.Tables[0].Rows[0]["ArrangDate"].ToString();
            }
            // Userinfo8 always receives the caller's trimmed workName, whether or not the other
            // lookups found anything.
            drUser["Userinfo8"] = accessName;
            //处置台信息 队列
            sql = " select DEPA_NAME,DEPA_ID,DISPOSE_NUM from wv_depa_dispose_kh_fendavio where reg_id="+regid;
            // Only the first dispose row is used: DISPOSE_NUM becomes the queue number and DEPA_ID
            // decides the Userinfo9 text. With no row, UserQueue stays null and Userinfo9 is
            // empty.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserQueue"] = ds.Tables[0].Rows[0]["DISPOSE_NUM"].ToString();
                //处置台  CT
                int depaId = int.Parse(ds.Tables[0].Rows[0]["DEPA_ID"].ToString());
                // The four listed DEPA_ID values all show as CT; any other id shows column 0 of
                // the query, which is DEPA_NAME. int.Parse throws if DEPA_ID comes back empty.
                if (depaId == 6366
                    || depaId == 7806
                    || depaId == 7807
                    || depaId == 7808)
                {
                    drUser["Userinfo9"] = "CT";
                }
                else
                {
                    //其它处置台
                    drUser["Userinfo9"] = ds.Tables[0].Rows[0][0].ToString();
                }
            }
            else
            {
                //没有处置台
                drUser["Userinfo9"] = string.Empty;
            }
            //叫号，如果启用了排队插件，则获取提醒排队语
            if (new PaiDuiBF().usePaidui())
            {
                //获取是否启用了特殊提醒功能
                bool isEnableSpecailTip = new Query_sys_para_lstBF().IsEnableSpacailTip();
                // Runs only when the queue plug-in is enabled, and a system parameter chooses
                // between the two tip builders. When the plug-in is off, Userinfo10 stays null.
                if (isEnableSpecailTip)
                    drUser["Userinfo10"] = new PaiDuiBF().GetSpecailTip(regid);
                else
                    drUser["Userinfo10"] = new PaiDuiBF().GetSpecailTip_CC(regid);
            }
            //其他证件信息
            //工会证件号 
            sql = "select CID,CCODE,CLIENT_CERTIFICATE_TYPE_ID,CLIENT_CERTIFICATE_TYPE_NAME,CERTIFICATE_CODE from v_client_certificate_info t where cid = " + userid + " and CLIENT_CERTIFICATE_TYPE_ID= 2";
            // Certificate type 2 code, first row only, into UserLabourUnionID.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserLabourUnionID"] = ds.Tables[0].Rows[0]["CERTIFICATE_CODE"].ToString();
            }
            //其他扩展信息
            //职务
            sql = "select CID,CCODE,INFO_TYPE_ID,INFO_TYPE_NAME,EXT_INFO_CONTENT from v_client_ext_info_info t where cid = " + userid + " and INFO_TYPE_ID= 2";
            // Extension info type 2, first row only, into UserHeadship.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserHeadship"] = ds.Tables[0].Rows[0]["EXT_INFO_CONTENT"].ToString();
            }
            //客户体检信息
            sql = "select CID,CCODE,NAME,BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,create_time,trade_type_name,CHECK_IN_NO,memo,check_in_date,doctor_name,doctor_phone,baoxiao_type from v_client_tj_regist_info t where cid = " + userid + " and REG_ID= " + regid;
            // Registration details for this exact cid and regid pair. UserEnregisterDate here is
            // check_in_date, while the label builders use create_time; memo and doctor phone are
            // trimmed.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserBarCode"] = ds.Tables[0].Rows[0]["BARCODE"].ToString();
                drUser["UserAge"] = ds.Tables[0].Rows[0]["REG_AGE"].ToString();
                drUser["UserTJDegree"] = ds.Tables[0].Rows[0]["CHECK_TIMES"].ToString();
                drUser["UserDiscount"] = ds.Tables[0].Rows[0]["DISCOUNT"].ToString();
                drUser["UserTJNO"] = ds.Tables[0].Rows[0]["CHECK_IN_NO"].ToString();
                drUser["UserEnregisterDate"] = ds.Tables[0].Rows[0]["check_in_date"].ToString();
                drUser["UserAlias"] = ds.Tables[0].Rows[0]["trade_type_name"].ToString();
                drUser["UserRemark"] = ds.Tables[0].Rows[0]["memo"].ToString().Trim();
                drUser["DoctorPhone"] = ds.Tables[0].Rows[0]["DOCTOR_PHONE"].ToString().Trim();
            }
            //登记人员
            sql = "select * from tj_reg_clerk where REG_ID=" + regid;
            // Registering clerk name and code from the first tj_reg_clerk row of the registration.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserOperation"] = ds.Tables[0].Rows[0]["CLERK_NAME"].ToString();
                drUser["UserOperation_Code"] = ds.Tables[0].Rows[0]["CLERK_CODE"].ToString();
            }
            //预约时间
            sql = "select to_char(state_time,'yyyy-mm-dd') as state_time,to_char(end_time,'yyyy-mm-dd') as end_time from v_tj_date_range t  where reg_id=" + regid;
            // Only state_time is kept. With no date range the server's short date string is used,
            // so UserTJDateExtension is never left null.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserTJDateExtension"] = ds.Tables[0].Rows[0]["STATE_TIME"].ToString();
            }
            else
            {
                //若没有预约时间，则显示当前系统时间
                drUser["UserTJDateExtension"] = query.GetServerDateShortString();
            }
            //体检类型
            drUser["UserTCType"] = query.GetScalar("select meal_name from v_fendavio_tj_reg where reg_id = " + regid + "");
            // Package name and booked discounted price each come back as one scalar value for the
            // registration.
            drUser["UserTCPrice"] = query.GetScalar("select book_discont_price from tj_regist where reg_id = " + regid + "");
            sql = "select PHOTO from KH_PHOTO where cid=" + userid;
            // The photo is read through GetTable rather than oda. The cast to byte[] throws if
            // PHOTO is DBNull, so any KH_PHOTO row for the client must hold data.
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                drUser["UserPhoto"] = (byte[])dt.Rows[0]["PHOTO"];
            }
            // The client row is added before its combinations so that, under the user_Group
            // relation, each combination's UserID already has a parent row.
            dtClient.Rows.Add(drUser);
            //获取体检组合信息
            SetZyd_Group_Info(regid);
        }
        /// <summary>
        /// Lighter client row for labels: base info, mobile phones, email, postcode, registration
        /// details and the appointment window. It skips landlines, worker, queue, photo and
        /// combination lookups.
        /// </summary>
        private void SetBQ_User_Info(int userid, int regid)
        {
            //获取客户基本信息
            string sql = "select CID,CCODE,NAME,BIRTHDAY,SEX_NAME,CLIENT_USE_STATE_NAME,MARRIAGE_TYPE_NAME,COUNTRY_TYPE_NAME,NATION_TYPE_NAME,ADDRESS,IDENTITY_CARD,CLASS_NAME,GROUP_NAME,group_id from v_client_base_info t where cid = " + userid;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataRow drUser = dtClient.NewRow();
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserID"] = userid;
                drUser["HosPitalID"] = hospitalID;
                drUser["UserName"] = ds.Tables[0].Rows[0]["NAME"].ToString();
                drUser["UserSex"] = ds.Tables[0].Rows[0]["SEX_NAME"].ToString();
                drUser["UserBirthDate"] = ds.Tables[0].Rows[0]["BIRTHDAY"].ToString();
                drUser["UserMarriage"] = ds.Tables[0].Rows[0]["MARRIAGE_TYPE_NAME"].ToString();
                drUser["UserFolk"] = ds.Tables[0].Rows[0]["NATION_TYPE_NAME"].ToString();
                drUser["UserSSCountry"] = ds.Tables[0].Rows[0]["COUNTRY_TYPE_NAME"].ToString();
                drUser["UserAddress1"] = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
                drUser["UserCard"] = ds.Tables[0].Rows[0]["IDENTITY_CARD"].ToString();
                drUser["UserTJID"] = ds.Tables[0].Rows[0]["CCODE"].ToString();//非常重要
                drUser["UserAssociatorGrade"] = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                int group_id = Convert.ToInt32(ds.Tables[0].Rows[0]["group_id"]);
                string group_all_name = query.GetScalar("select get_group_all_name_by_id(" + group_id + ") as group_all_name from dual");
                drUser["UserSSGroupName"] = group_all_name;
            }
            //联系方式
            //移动电话
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 1";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserMovePhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drUser["UserMovePhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            //email
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 3";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserEMail"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            //邮编
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 4";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserPostcode"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            //客户体检信息
            sql = "select CID,CCODE,NAME,BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,create_time,trade_type_name,CHECK_IN_NO from v_client_tj_regist_info t where cid = " + userid + " and REG_ID= " + regid;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserBarCode"] = ds.Tables[0].Rows[0]["BARCODE"].ToString();
                drUser["UserAge"] = ds.Tables[0].Rows[0]["REG_AGE"].ToString();
                drUser["UserTJDegree"] = ds.Tables[0].Rows[0]["CHECK_TIMES"].ToString();
                drUser["UserDiscount"] = ds.Tables[0].Rows[0]["DISCOUNT"].ToString();
                drUser["UserTJNO"] = ds.Tables[0].Rows[0]["CHECK_IN_NO"].ToString();
                // This builder takes the registration date from create_time.
                drUser["UserEnregisterDate"] = ds.Tables[0].Rows[0]["create_time"].ToString();
                drUser["UserAlias"] = ds.Tables[0].Rows[0]["trade_type_name"].ToString();
            }
            //预约时间
            sql = "select to_char(state_time,'yyyy-mm-dd hh24:mi:ss') ||'-'||to_char(end_time,'hh24:mi:ss') as state_time from v_tj_date_range t  where reg_id=" + regid;
            // The window is formatted as the start date and time, a hyphen, then the end time
            // only, unlike the date-only value of the guide sheet. It falls back to the server
            // short date when no range exists.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserTJDateExtension"] = ds.Tables[0].Rows[0]["STATE_TIME"].ToString();
            }
            else
            {
                //若没有预约时间，则显示当前系统时间
                drUser["UserTJDateExtension"] = query.GetServerDateShortString();
            }
            // Appends the row; no combination rows are built on the label path.
            dtClient.Rows.Add(drUser);
        }
        /// <summary>
        /// Client row for the name label: like SetBQ_User_Info, but it also reads landlines, uses
        /// check_in_sn as UserAlias, keeps a date-only appointment and adds the package name.
        /// </summary>
        private void SetNameBQ_User_Info(int userid, int regid)
        {
            //获取客户基本信息
            string sql = "select CID,CCODE,NAME,BIRTHDAY,SEX_NAME,CLIENT_USE_STATE_NAME,MARRIAGE_TYPE_NAME,COUNTRY_TYPE_NAME,NATION_TYPE_NAME,ADDRESS,IDENTITY_CARD,CLASS_NAME,GROUP_NAME,group_id from v_client_base_info t where cid = " + userid;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataRow drUser = dtClient.NewRow();
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserID"] = userid;
                drUser["HosPitalID"] = hospitalID;
                drUser["UserName"] = ds.Tables[0].Rows[0]["NAME"].ToString();
                drUser["UserSex"] = ds.Tables[0].Rows[0]["SEX_NAME"].ToString();
                drUser["UserBirthDate"] = ds.Tables[0].Rows[0]["BIRTHDAY"].ToString();
                drUser["UserMarriage"] = ds.Tables[0].Rows[0]["MARRIAGE_TYPE_NAME"].ToString();
                drUser["UserFolk"] = ds.Tables[0].Rows[0]["NATION_TYPE_NAME"].ToString();
                drUser["UserSSCountry"] = ds.Tables[0].Rows[0]["COUNTRY_TYPE_NAME"].ToString();
                drUser["UserAddress1"] = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
                drUser["UserCard"] = ds.Tables[0].Rows[0]["IDENTITY_CARD"].ToString();
                drUser["UserTJID"] = ds.Tables[0].Rows[0]["CCODE"].ToString();//非常重要
                drUser["UserAssociatorGrade"] = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                int group_id = Convert.ToInt32(ds.Tables[0].Rows[0]["group_id"]);

                string group_all_name = query.GetScalar("select get_group_all_name_by_id(" + group_id + ") as group_all_name from dual");
                drUser["UserSSGroupName"] = group_all_name;
            }
            //联系方式
            //移动电话
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 1";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserMovePhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drUser["UserMovePhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            //固定电话
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 2";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserPhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drUser["UserPhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            //email
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 3";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserEMail"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            //邮编
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 4";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserPostcode"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            //客户体检信息
            sql = "select CID,CCODE,NAME,BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,create_time,trade_type_name,check_in_sn,CHECK_IN_NO from v_client_tj_regist_info t where cid = " + userid + " and REG_ID= " + regid;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserBarCode"] = ds.Tables[0].Rows[0]["BARCODE"].ToString();
                drUser["UserAge"] = ds.Tables[0].Rows[0]["REG_AGE"].ToString();
                drUser["UserTJDegree"] = ds.Tables[0].Rows[0]["CHECK_TIMES"].ToString();
                drUser["UserDiscount"] = ds.Tables[0].Rows[0]["DISCOUNT"].ToString();
                drUser["UserTJNO"] = ds.Tables[0].Rows[0]["CHECK_IN_NO"].ToString();
                drUser["UserEnregisterDate"] = ds.Tables[0].Rows[0]["create_time"].ToString();
                // UserAlias holds check_in_sn here instead of trade_type_name.
                drUser["UserAlias"] = ds.Tables[0].Rows[0]["check_in_sn"].ToString();
            }
            //预约时间
            sql = "select to_char(state_time,'yyyy-mm-dd') as state_time from v_tj_date_range t  where reg_id=" + regid;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserTJDateExtension"] = ds.Tables[0].Rows[0]["STATE_TIME"].ToString();
            }
            else
            {
                //若没有预约时间，则显示当前系统时间
                drUser["UserTJDateExtension"] = query.GetServerDateShortString();
            }
            //体检类型
            drUser["UserTCType"] = query.GetScalar("select meal_name from v_fendavio_tj_reg where reg_id = " + regid + "");
            dtClient.Rows.Add(drUser);
        }
/// <summary>
        /// 设置人员简单表，设置部份信息
        /// </summary>
        /// <param name="regid"></param>
        /// <param name="jkz_code"></param>
        /// <param name="jkz_pxrq"></param>
        /// <param name="jkz_fzrq"></param>
        /// <param name="jkz_sxrq"></param>
        private void SetJKZBQ_User_Info(int regid,string jkz_code,string jkz_pxrq,string jkz_fzrq,string jkz_sxrq)
        {
            // The client id comes back from tj_regist as text. It is spliced into every later
            // query and stored as UserID as it is.
            string userid = new QueryBF().GetScalar("select cid from tj_regist where reg_id = " + regid);
            //获取客户基本信息
            string sql = "select CID,CCODE,NAME,BIRTHDAY,SEX_NAME,CLIENT_USE_STATE_NAME,MARRIAGE_TYPE_NAME,COUNTRY_TYPE_NAME,NATION_TYPE_NAME,ADDRESS,IDENTITY_CARD,CLASS_NAME,GROUP_NAME,group_id from v_client_base_info t where cid = " + userid;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataRow drUser = dtClient.NewRow();
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserID"] = userid;
                drUser["HosPitalID"] = hospitalID;
                drUser["UserName"] = ds.Tables[0].Rows[0]["NAME"].ToString();
                drUser["UserSex"] = ds.Tables[0].Rows[0]["SEX_NAME"].ToString();
                drUser["UserBirthDate"] = ds.Tables[0].Rows[0]["BIRTHDAY"].ToString();
                drUser["UserMarriage"] = ds.Tables[0].Rows[0]["MARRIAGE_TYPE_NAME"].ToString();
                drUser["UserFolk"] = ds.Tables[0].Rows[0]["NATION_TYPE_NAME"].ToString();
                drUser["UserSSCountry"] = ds.Tables[0].Rows[0]["COUNTRY_TYPE_NAME"].ToString();
                drUser["UserAddress1"] = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
                drUser["UserCard"] = ds.Tables[0].Rows[0]["IDENTITY_CARD"].ToString();
                drUser["UserTJID"] = ds.Tables[0].Rows[0]["CCODE"].ToString();//非常重要
                drUser["UserAssociatorGrade"] = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                int group_id = Convert.ToInt32(ds.Tables[0].Rows[0]["group_id"]);

                string group_all_name = query.GetScalar("select get_group_all_name_by_id(" + group_id + ") as group_all_name from dual");
                drUser["UserSSGroupName"] = group_all_name;

                // The caller's four values go into otherwise unused client columns: fzrq as
                // UserPrecontractDate, sxrq as UserEnregisterDate, pxrq as UserTJDateExtension and
                // the code as UserAssociatorID. Like the rest of this block, they are written only
                // when the base-info query returns a row.
                drUser["UserPrecontractDate"] = jkz_fzrq;
                drUser["UserEnregisterDate"] = jkz_sxrq;
                drUser["UserTJDateExtension"] = jkz_pxrq;
                drUser["UserAssociatorID"] = jkz_code;
            }
            //联系方式
            //移动电话
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 1";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserMovePhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drUser["UserMovePhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            //固定电话
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 2";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserPhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drUser["UserPhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            //email
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 3";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserEMail"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            //邮编
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 4";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserPostcode"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            //客户体检信息
            sql = "select CID,CCODE,NAME,BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,create_time,trade_type_name,check_in_sn,CHECK_IN_NO from v_client_tj_regist_info t where cid = " + userid + " and REG_ID= " + regid;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserBarCode"] = ds.Tables[0].Rows[0]["BARCODE"].ToString();
                drUser["UserAge"] = ds.Tables[0].Rows[0]["REG_AGE"].ToString();
                drUser["UserTJDegree"] = ds.Tables[0].Rows[0]["CHECK_TIMES"].ToString();
                drUser["UserDiscount"] = ds.Tables[0].Rows[0]["DISCOUNT"].ToString();
                drUser["UserTJNO"] = ds.Tables[0].Rows[0]["CHECK_IN_NO"].ToString();
                // UserEnregisterDate is not taken from the registration in this builder, so the
                // caller's jkz_sxrq value stays in place.
                drUser["UserAlias"] = ds.Tables[0].Rows[0]["check_in_sn"].ToString();
            }
            //预约时间
            sql = "select to_char(state_time,'yyyy-mm-dd') as state_time from v_tj_date_range t  where reg_id=" + regid;
            // The date-range lookup below writes UserTJDateExtension again, from state_time or the
            // server date, replacing the jkz_pxrq value set earlier.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drUser["UserTJDateExtension"] = ds.Tables[0].Rows[0]["STATE_TIME"].ToString();
            }
            else
            {
                //若没有预约时间，则显示当前系统时间
                drUser["UserTJDateExtension"] = query.GetServerDateShortString();
            }
            //体检类型
            drUser["UserTCType"] = query.GetScalar("select meal_name from v_fendavio_tj_reg where reg_id = " + regid + "");
            dtClient.Rows.Add(drUser);
        }
        /// <summary>
        /// Combination builder for one registration. It adds a row per paid combination with
        /// faculty, item list, meal group and section. It has no special grouping, no Order2
        /// sequence and no English names, and its item list has no parentheses.
        /// </summary>
        private void SetZyd_Group_Info1(int regid)
        {
            string sql = "select BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,CID,CCODE,COM_NAME,COM_PRICE,PAY_PRICE,IS_BEFORE_EAT,MEMO,COM_ID from v_client_pay_com_detail t where REG_ID = " + regid;
            //餐前标记 ,默认为 false
            Boolean is_before_eat = false;
            Boolean  is_before_eat2=false;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // Each row of v_client_pay_com_detail yields at most one combination row.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow drGroup = dtGroup.NewRow();
                drGroup["CombinationBarcode"] = ds.Tables[0].Rows[i]["BARCODE"].ToString();
                drGroup["CombinationID"] = ds.Tables[0].Rows[i]["COM_ID"].ToString();
                drGroup["UserID"] = ds.Tables[0].Rows[i]["CID"].ToString();
                drGroup["CombinationName"] = ds.Tables[0].Rows[i]["COM_NAME"].ToString();
                drGroup["CombinationPrice"] = ds.Tables[0].Rows[i]["PAY_PRICE"].ToString();
                drGroup["CombinationClinicMeaning"] = ds.Tables[0].Rows[i]["MEMO"].ToString();
                drGroup["CombinationJerqueCue"] = GetComState(regid, Convert.ToInt32(ds.Tables[0].Rows[i]["COM_ID"]));
                drGroup["CombinationIsBeforeEat"] = ds.Tables[0].Rows[i]["IS_BEFORE_EAT"].ToString();
                /////////////////////////////组合科室信息 检查师 项目信息///////////////////////////////////////
                sql = "select COM_ID,COM_NAME,ITEM_NAME,ITEM_ID,KSNAME,POSITION,kstypeid,father from V_TC_COM_DETAIL_KSNAME_XZ t WHERE COM_ID= " + StaticTool.ToInt(ds.Tables[0].Rows[i]["COM_ID"]);
                DataSet dtItem = oda.ExecuteDataset(CommandType.Text, sql);
                // A combination with no detail rows is still added, just without faculty, items or
                // section.
                if (dtItem.Tables[0].Rows.Count > 0)
                {
                    // The first detail row's father id, checked with flag 5, decides whether the
                    // combination appears at all; when false, the continue in the else branch
                    // skips adding the row.
                    is_before_eat = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(dtItem.Tables[0].Rows[0]["father"]), 5);
                        if (is_before_eat == true)
                        {
                            drGroup["CombinationSSFaculty"] =dtItem.Tables[0].Rows[0]["KSNAME"].ToString();//
                            drGroup["CombinationSSFacultyPlace"] = dtItem.Tables[0].Rows[0]["POSITION"].ToString();//
                            string strItems = "";
                            for (int j = 0; j < dtItem.Tables[0].Rows.Count; j++)
                            {
                                is_before_eat2 = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(dtItem.Tables[0].Rows[j]["ITEM_ID"]), 6);
                                if (is_before_eat2)
                                {
                                    // Names are joined with a trailing separator, so items A and B
                                    // give A、B、, and no qualifying item gives an empty string.
                                    strItems += dtItem.Tables[0].Rows[j]["ITEM_NAME"].ToString() + "、";
                                }
                            }
                            drGroup["CombinationBHItem"] = strItems;//
                            if (StaticTool.ToInt(ds.Tables[0].Rows[i]["IS_BEFORE_EAT"]) == 1)
                            {
                                drGroup["CombinationTypeName1"] = "餐前项目";
                                drGroup["Order1"] = 1;//必须加上 不然报表显示出问题
                            }
                            else
                            {
                                drGroup["CombinationTypeName1"] = "餐后项目";
                                drGroup["Order1"] = 2;//必须加上 不然报表显示出问题
                            }
                            //计算大科室类型  临床 物理 实验室
                            int ksTypeId = 0;
                            ksTypeId = StaticTool.ToInt(dtItem.Tables[0].Rows[0]["kstypeid"]);
                            // A kstypeid that matches none of the three section ids leaves
                            // CombinationTypeName3 and Order3 null.
                            if (lincuang == ksTypeId)
                            {
                                drGroup["CombinationTypeName3"] = "临床检查";
                                drGroup["Order3"] = 1;
                            }
                            else if (wuli == ksTypeId)
                            {
                                drGroup["CombinationTypeName3"] = "物理检查";
                                drGroup["Order3"] = 2;//必须加上 不然报表显示出问题
                            }
                            else if (shiyanshi == ksTypeId)
                            {
                                drGroup["CombinationTypeName3"] = "实验室检查";
                                drGroup["Order3"] = 3;//必须加上 不然报表显示出问题
                            }
                        }
                        else
                        {
                            continue;
                        }
                    /////////////////////////////组合科室信息///////////////////////////////////////
                }
                dtGroup.Rows.Add(drGroup);
            }//循环结束
        }
        /// <summary>
        /// Builds the combination rows for one registration in com_type_place, com_place order.
        /// Ordinary combinations become one row each. Non-private combinations of the
        /// GetChouXueTypeID type are folded into one summary row added after the loop. The
        /// combination whose id equals GetCxGroupID never gets its own row. Rows whose first item
        /// fails the flag-5 check are dropped.
        /// </summary>
        private void SetZyd_Group_Info(int regid)
        {
            string sql = "select BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,CID,CCODE,COM_NAME,COM_PRICE,PAY_PRICE,IS_BEFORE_EAT,MEMO,COM_ID,COM_TYPE_ID,COM_TYPE_NAME,is_checked,Pro_Name,nvl(t.is_private,0)  is_private from V_CLIENT_PAY_COM_DETAIL_YL t where REG_ID = " + regid + " order by  com_type_place,com_place";
            //餐前标记 ,默认为 false
            bool is_before_eat = false;
            bool  is_before_eat2=false;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // An empty result adds nothing, not even the summary row.
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sFTmpSpriName = "";
                string sFTmpName = "";//配血组合名
                string sName = "";//其它组合名
                int comTypeID = 0;//单项加强组合类型ID
                string comTypeName = "";//单项加强组合类型名称
                int isJSCOM = 0;//是否急诊组合 0否 1是
                ArrayList com_types = new ArrayList();
                ArrayList com_namesEN = new ArrayList();
                //创建配血组合
                isJSCOM = StaticTool.ToInt(query.GetScalar("select GetCxGroupID() from dual"));
                comTypeID = StaticTool.ToInt(query.GetScalar("select GetChouXueTypeID() from dual"));
                comTypeName = query.GetScalar("select GetChouXueTypeName() from dual").ToString();
                // The barcode and CID of the first result row are reused for the summary row,
                // which has no source row of its own.
                string barcode = ds.Tables[0].Rows[0]["BARCODE"].ToString();
                string comID = ds.Tables[0].Rows[0]["COM_ID"].ToString();
                string userID = ds.Tables[0].Rows[0]["CID"].ToString();
                //配血占位组合结束
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow drGroup = dtGroup.NewRow();
                    // Order2 is the query position plus 10, so the third row gets 12. The int
                    // column converts the string, and skipped rows leave gaps in the sequence.
                    drGroup["Order2"] = (i + 10).ToString();
                    drGroup["CombinationBarcode"] = ds.Tables[0].Rows[i]["BARCODE"].ToString();
                    drGroup["CombinationID"] = ds.Tables[0].Rows[i]["COM_ID"].ToString();
                    drGroup["UserID"] = ds.Tables[0].Rows[i]["CID"].ToString();
                    drGroup["CombinationName"] = ds.Tables[0].Rows[i]["COM_NAME"].ToString();
                    drGroup["CombinationPrice"] = ds.Tables[0].Rows[i]["PAY_PRICE"].ToString();
                    // CombinationTypeName2 carries the row's REG_ID.
                    drGroup["CombinationTypeName2"] = ds.Tables[0].Rows[i]["REG_ID"].ToString();
                    drGroup["CombinationClinicMeaning"] = ds.Tables[0].Rows[i]["MEMO"].ToString();
                    drGroup["CombinationJerqueCue"] = GetComState(regid, Convert.ToInt32(ds.Tables[0].Rows[i]["COM_ID"]));
                    drGroup["CombinationIsBeforeEat"] = ds.Tables[0].Rows[i]["IS_BEFORE_EAT"].ToString();
                    //组合的英文名
                    drGroup["CombinationNameEN"] = ds.Tables[0].Rows[i]["PRO_NAME"].ToString();
                    //为了生成单标签
                    sName = ds.Tables[0].Rows[i]["COM_NAME"].ToString();
                    // This combination is never added as its own row; its name only serves to
                    // trigger the summary row after the loop.
                    if (StaticTool.ToInt(ds.Tables[0].Rows[i]["COM_ID"]) == isJSCOM)//急诊组合生成后面提示信息用的
                    {
                        sFTmpSpriName = sName;
                        //配血组合不显示在条码标签上
                    }
                    else
                    {
                        //加强的显示在标签上
                        if (comTypeID == StaticTool.ToInt(ds.Tables[0].Rows[i]["COM_TYPE_ID"]))
                        {
                                // Non-private combinations of the grouping type add their name
                                // plus a space to the summary text and are skipped. Private ones
                                // fall through and get their own row.
                                if (StaticTool.ToInt(ds.Tables[0].Rows[i]["IS_PRIVATE"]) == 0)
                                {
                                    sFTmpName += sName + " ";
                                    continue;
                                }
                        }
                        //往标签上面写组合名称 ，不是加强检查组合的时候才写进标签
                        if (StaticTool.ToInt(ds.Tables[0].Rows[i]["IS_BEFORE_EAT"]) == 1)
                        {
                            drGroup["CombinationTypeName1"] = "餐前项目";
                            drGroup["Order1"] = 1;//必须加上 不然报表显示出问题
                        }
                        else
                        {
                            drGroup["CombinationTypeName1"] = "餐后项目";
                            drGroup["Order1"] = 2;//必须加上 不然报表显示出问题
                        }
                        // A private combination keeps the Order1 value from the meal check, but
                        // its CombinationTypeName1 is replaced by private.
                        if (StaticTool.ToInt(ds.Tables[0].Rows[i]["IS_PRIVATE"]) == 1)
                        {
                             drGroup["CombinationTypeName1"] = "private";
                        }

                        //////////////////////////////组合科室信息 检查师 项目信息///////////////////////////////////////
                        sql = "select COM_ID,COM_NAME,ITEM_NAME,ITEM_ID,KSNAME,POSITION,kstypeid,father,pro_name from V_TC_COM_DETAIL_KSNAME_XZ t WHERE COM_ID= " + StaticTool.ToInt(ds.Tables[0].Rows[i]["COM_ID"]);
                        DataSet dtItem = oda.ExecuteDataset(CommandType.Text, sql);
                        if (dtItem.Tables[0].Rows.Count > 0)
                        {
                            // Same visibility rule as the simpler builder: the first detail row's
                            // father id, checked with flag 5, decides whether the row is kept, and
                            // the continue in the else leaves it unadded.
                            is_before_eat = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(dtItem.Tables[0].Rows[0]["father"]), 5);
                            if (is_before_eat == true)
                            {
                                drGroup["CombinationSSFaculty"] = dtItem.Tables[0].Rows[0]["KSNAME"].ToString();//
                                drGroup["CombinationSSFacultyPlace"] = dtItem.Tables[0].Rows[0]["POSITION"].ToString();//
                                string strItems = "";
                                for (int j = 0; j < dtItem.Tables[0].Rows.Count; j++)
                                {
                                    // Each item is listed only if its ITEM_ID passes the flag-6
                                    // check; isEN chooses PRO_NAME over ITEM_NAME.
                                    is_before_eat2 = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(dtItem.Tables[0].Rows[j]["ITEM_ID"]), 6);
                                    if (is_before_eat2)
                                    {
                                        if (isEN)
                                        {
                                            strItems += dtItem.Tables[0].Rows[j]["PRO_NAME"].ToString() + "、";
                                        }
                                        else {
                                            strItems += dtItem.Tables[0].Rows[j]["ITEM_NAME"].ToString() + "、";
                                        }
                                    }
                                   
                                }
                                // The list is wrapped in parentheses with its trailing separator
                                // kept, so items A and B give (A、B、), and no qualifying item gives
                                // ().
                                drGroup["CombinationBHItem"] = "("+strItems+")";//
                                //计算大科室类型  临床 物理 实验室
                                int ksTypeId = 0;
                                // The section comes from the first detail row's kstypeid; a match
                                // on none of the three ids leaves CombinationTypeName3 and Order3
                                // null.
                                ksTypeId = StaticTool.ToInt(dtItem.Tables[0].Rows[0]["kstypeid"]);
                                if (lincuang == ksTypeId)
                                {
                                    drGroup["CombinationTypeName3"] = "临床检查";
                                    drGroup["Order3"] = 1;
                                }
                                else if (wuli == ksTypeId)
                                {
                                    drGroup["CombinationTypeName3"] = "物理检查";
                                    drGroup["Order3"] = 2;//必须加上 不然报表显示出问题
                                }
                                else if (shiyanshi == ksTypeId)
                                {
                                    drGroup["CombinationTypeName3"] = "实验室检查";
                                    drGroup["Order3"] = 3;//必须加上 不然报表显示出问题
                                }
                            }
                            else
                            {
                                continue;
                            }
                            /////////////////////////////组合科室信息///////////////////////////////////////
                        }
                        // A combination with no detail rows still reaches this point and is added
                        // without faculty, items or section.
                        dtGroup.Rows.Add(drGroup);
                    }
                }
                //往标签上面写组合名称补上配血组合
                if (sFTmpName != "" || sFTmpSpriName != "")
                {
                    // The summary row is added when any grouped combination was collected or the
                    // GetCxGroupID combination was present. With only the latter, the name becomes
                    // the type name around an empty list.
                    DataRow drGroup = dtGroup.NewRow();
                    // With type name T and grouped names A and B, the result is T( A B  ), since
                    // each collected name keeps its trailing space.
                    sFTmpName = comTypeName + "( " + sFTmpName + " )";
                    drGroup["CombinationBarcode"] = barcode;
                    // CombinationID holds the client id here because the summary row stands for no
                    // single combination; its status comes from GetComState with the GetCxGroupID
                    // value.
                    drGroup["CombinationID"] = userID;
                    drGroup["UserID"] = userID;
                    drGroup["CombinationName"] = sFTmpName;
                    drGroup["CombinationPrice"] = "";
                    drGroup["CombinationClinicMeaning"] = "请空腹，到抽血处抽血";
                    drGroup["CombinationJerqueCue"] = GetComState(regid, isJSCOM);
                    // Fixed values place the summary row in the before-meal group (Order1 1) and
                    // the laboratory section (Order3 3); Order2 is left null.
                    drGroup["CombinationIsBeforeEat"] = 1;
                    //组合的检查科室是采血处
                    drGroup["CombinationSSFaculty"] = "";
                    drGroup["CombinationSSFacultyPlace"] = "采血处";
                    drGroup["CombinationBHItem"] = "";

                    drGroup["CombinationTypeName1"] = "餐前项目";
                    drGroup["Order1"] = 1;

                    //下面是检查科室类型===========
                    //因为采血必须采血  所以写死 实验室检查
                    drGroup["CombinationTypeName3"] = "实验室检查";
                    drGroup["Order3"] = 3;//必须加上 不然报表显示出问题

                    dtGroup.Rows.Add(drGroup);
                }
            }//IF判断结束
        }
        /// <summary>
        /// Adds a named parent-child relation between two columns of tables already in the set, and
        /// the DataRelation constructor also creates the matching unique and foreign-key
        /// constraints. An unknown table or column name makes this fail.
        /// </summary>
        private void CreateRelation(ref DataSet dst, string relationName, string parentTableName, string parentColumn, string childTableName, string childColumn)
        {
            DataColumn parentDC = dst.Tables[parentTableName].Columns[parentColumn];
            DataColumn childDC = dst.Tables[childTableName].Columns[childColumn];
            DataRelation relation = new DataRelation(relationName, parentDC, childDC);
            dst.Relations.Add(relation);
        }
        /// <summary>
        /// Hospital schema, all text. Only the columns set in SetZyd_Hospital_Info get values;
        /// DrawDate and the photo, alias, fourth phone, extra fax and else-info columns stay null.
        /// </summary>
        private void BuildHospitalInfoTable()
        {
            dtHospital.Columns.Add("HospitalID", typeof(string));
            dtHospital.Columns.Add("HospitalName", typeof(string));
            dtHospital.Columns.Add("HospitalPhoto1", typeof(string));
            dtHospital.Columns.Add("HospitalPhoto2", typeof(string));
            dtHospital.Columns.Add("HospitalAlias1", typeof(string));
            dtHospital.Columns.Add("HospitalAlias2", typeof(string));
            dtHospital.Columns.Add("HospitalAlias3", typeof(string));
            dtHospital.Columns.Add("HospitalAddress", typeof(string));
            dtHospital.Columns.Add("HospitalPhone1", typeof(string));
            dtHospital.Columns.Add("HospitalPhone2", typeof(string));
            dtHospital.Columns.Add("HospitalPhone3", typeof(string));
            dtHospital.Columns.Add("HospitalPhone4", typeof(string));
            dtHospital.Columns.Add("HospitalFax1", typeof(string));
            dtHospital.Columns.Add("HospitalFax2", typeof(string));
            dtHospital.Columns.Add("HospitalFax3", typeof(string));
            dtHospital.Columns.Add("HospitalFax4", typeof(string));
            dtHospital.Columns.Add("HospitalHeaderName1", typeof(string));
            dtHospital.Columns.Add("HospitalHeaderName2", typeof(string));
            dtHospital.Columns.Add("HospitalFooterName1", typeof(string));
            dtHospital.Columns.Add("HospitalFooterName2", typeof(string));
            //DrawDate--打印时间
            dtHospital.Columns.Add("DrawDate", typeof(string));
            dtHospital.Columns.Add("HospitalElseInfo1", typeof(string));
            dtHospital.Columns.Add("HospitalElseInfo2", typeof(string));
            //备注 -- 体检须知 使用对象为CS和BS
            dtHospital.Columns.Add("Advert", typeof(string));
            dtHospital.Columns.Add("HospitalMemo", typeof(string));
            dtHospital.Columns.Add("CNOREN", typeof(string));
        }
        /// <summary>
        /// Client schema, all text except UserPhoto, which holds the raw photo bytes. Each builder
        /// fills a different subset, so a layout reading a column its builder does not fill sees
        /// null.
        /// </summary>
        private void BuildUserInfoTable()
        {
            dtClient.Columns.Add("UserID", typeof(string));
            dtClient.Columns.Add("HospitalID", typeof(string));
            dtClient.Columns.Add("UserName", typeof(string));
            dtClient.Columns.Add("UserAlias", typeof(string));
            dtClient.Columns.Add("UserSex", typeof(string));
            dtClient.Columns.Add("UserAge", typeof(string));
            dtClient.Columns.Add("UserBirthDate", typeof(string));
            dtClient.Columns.Add("UserMarriage", typeof(string));
            dtClient.Columns.Add("UserFolk", typeof(string));
            dtClient.Columns.Add("UserNative", typeof(string));
            dtClient.Columns.Add("UserSSCountry", typeof(string));
            dtClient.Columns.Add("UserCard", typeof(string));
            dtClient.Columns.Add("UserAssociatorID", typeof(string));
            dtClient.Columns.Add("UserAssociatorGrade", typeof(string));
            dtClient.Columns.Add("UserPhoto", typeof(Byte[]));
            dtClient.Columns.Add("UserPhone1", typeof(string));
            dtClient.Columns.Add("UserPhone2", typeof(string));
            dtClient.Columns.Add("UserMovePhone1", typeof(string));
            dtClient.Columns.Add("UserMovePhone2", typeof(string));
            dtClient.Columns.Add("UserAddress1", typeof(string));
            dtClient.Columns.Add("UserAddress2", typeof(string));
            dtClient.Columns.Add("UserPostcode", typeof(string));
            dtClient.Columns.Add("UserEMail", typeof(string));
            dtClient.Columns.Add("UserElseContact1", typeof(string));
            dtClient.Columns.Add("UserElseContact2", typeof(string));
            dtClient.Columns.Add("UserSSGroupName", typeof(string));
            dtClient.Columns.Add("UserSSGroupAddress", typeof(string));
            dtClient.Columns.Add("UserSSGroupPhone", typeof(string));
            dtClient.Columns.Add("UserLabourUnionID", typeof(string));
            dtClient.Columns.Add("UserHeadship", typeof(string));
            dtClient.Columns.Add("UserPrecontractDate", typeof(string));
            dtClient.Columns.Add("UserEnregisterDate", typeof(string));
            dtClient.Columns.Add("UserBarCode", typeof(string));
            dtClient.Columns.Add("UserTJID", typeof(string));
            dtClient.Columns.Add("UserTJDegree", typeof(string));
            //体检类型-合同体检-等----应当在体检人员信息导入时填入
            dtClient.Columns.Add("UserTJType", typeof(string));
            dtClient.Columns.Add("UserTCType", typeof(string));
            dtClient.Columns.Add("UserTCPrice", typeof(string));
            dtClient.Columns.Add("UserFactOutlay", typeof(string));
            dtClient.Columns.Add("UserDiscount", typeof(string));
            dtClient.Columns.Add("UserOperation", typeof(string));
            dtClient.Columns.Add("UserOperation_Code", typeof(string));
            dtClient.Columns.Add("UserEvaluateType", typeof(string));
            dtClient.Columns.Add("UserTJDateExtension", typeof(string));
            dtClient.Columns.Add("UserIsAuditing", typeof(string));
            dtClient.Columns.Add("UserQueue", typeof(string));
            dtClient.Columns.Add("UserIsShow", typeof(string));
            //人员体检备注、体检号
            dtClient.Columns.Add("UserRemark", typeof(string));
            dtClient.Columns.Add("UserTJNO", typeof(string));
            dtClient.Columns.Add("Userinfo5", typeof(string));
            dtClient.Columns.Add("Userinfo7", typeof(string));
            dtClient.Columns.Add("Userinfo8", typeof(string));
            dtClient.Columns.Add("Userinfo9", typeof(string));
            dtClient.Columns.Add("Userinfo10", typeof(string));
            dtClient.Columns.Add("Userinfo11", typeof(string));
            //医生联系电话
            dtClient.Columns.Add("DoctorPhone", typeof(string));
        }
        /// <summary>
        /// Combination schema: Order1 to Order3 are integers so the report can sort by meal group,
        /// query position and section, and the rest is text. UserID links each row to its client
        /// through the user_Group relation.
        /// </summary>
        private void BuildGroupInfoTable()
        {
            dtGroup.Columns.Add("CombinationID", typeof(string));
            dtGroup.Columns.Add("UserID", typeof(string));
            dtGroup.Columns.Add("CombinationTypeName1", typeof(string));//现体检类型
            dtGroup.Columns.Add("CombinationTypeName2", typeof(string));
            dtGroup.Columns.Add("CombinationTypeName3", typeof(string));//检查类型 临床、物理、实验室
            dtGroup.Columns.Add("Order1", typeof(int));
            dtGroup.Columns.Add("Order2", typeof(int));
            dtGroup.Columns.Add("Order3", typeof(int));
            dtGroup.Columns.Add("CombinationName", typeof(string));
            dtGroup.Columns.Add("CombinationPrice", typeof(string));
            //检查科室
            dtGroup.Columns.Add("CombinationSSFaculty", typeof(string));
            //科室位置
            dtGroup.Columns.Add("CombinationSSFacultyPlace", typeof(string));
            dtGroup.Columns.Add("CombinationClinicMeaning", typeof(string));
            dtGroup.Columns.Add("CombinationJerqueCue", typeof(string));
            dtGroup.Columns.Add("CombinationIsShow", typeof(string));
            //组合包含的主要项目
            dtGroup.Columns.Add("CombinationBHItem", typeof(string));
            dtGroup.Columns.Add("CombinationIsBeforeEat", typeof(string));
            dtGroup.Columns.Add("CombinationBarcode", typeof(string));
            //组合的英文名
            dtGroup.Columns.Add("CombinationNameEN", typeof(string));
        }

        /// <summary>
        /// 通过reg通过comid获取组合现状
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="comID"></param>
        /// <returns></returns>
        public string GetComState(int regID, int comID)
        {
            // Maps is_checked for this registration and combination to display text: 0 gives an
            // empty string, 1 gives 已检, 2 gives 检中 and 3 gives 放弃. Any other value also yields an
            // empty string.
            string sql = "select is_checked from v_tj_person_meal where reg_id =" + regID + " and com_id = " + comID;
            int istate = query.GetInt(sql);
            string returnString = "";
            switch (istate)
            {
                case 3:
                    returnString = "放弃";
                    break;
                case 0:
                    returnString = "";
                    break;
                case 2:
                    returnString = "检中";
                    break;
                case 1:
                    returnString = "已检";
                    break;
            }
            return returnString;
        }
        /// <summary>
        /// Folds the item states in arrIsChecked into one status. Any 2 gives 检中. Otherwise, with
        /// no 1 the result is empty; with 1 and no 0 it is 已检; with both 0 and 1 it is 检中. For
        /// example, {1,3} gives 已检, {0,1} gives 检中 and {0,3} gives empty. ArrayList.Contains
        /// compares with Equals, so the states must be boxed int values.
        /// </summary>
        public string GetXgState(ArrayList arrIsChecked, ArrayList comIDs)
        {
            //组合现状=终检组合现状（组合中项现状为已检、已打可不检、已打未检则组合现状为已检 只要组合中项有检中，组合现状就为检中）
            if (arrIsChecked.Contains(2))
            { //只要组合中有检中 组合现状就为检中
                return "检中";
            }
            else if (!arrIsChecked.Contains(1) && !arrIsChecked.Contains(2))
            {//没有已检和检中

                return "";
            }
            else if (!arrIsChecked.Contains(0) && !arrIsChecked.Contains(2))
            {//没有未检和检中
                return "已检";
            }
            else if (arrIsChecked.Contains(0) && arrIsChecked.Contains(1))
            {//有已检和未检
                return "检中";
            }
            else
                return "";
        }
    }
}
