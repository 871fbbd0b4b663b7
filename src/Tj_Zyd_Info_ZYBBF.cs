/*
 * Assembles the DataSet behind a printed check-up barcode slip, with three related tables:
 * Hospital, UserInfo and Combination. The constructors build the empty table schemas and link
 * them: Hospital.HospitalID to UserInfo.HospitalID, and UserInfo.UserID to Combination.UserID.
 * CreateZYDDataTable first adds one hospital row from v_hospital_info and the system parameters.
 * For each client and registration pair it then adds a user row assembled from many client views.
 * It then calls SetZyd_Group_Info, which adds that registration's combination rows, folds
 * blood-draw and one further combination type into summary rows, and tags rows with meal and
 * category ordering. Check states come from GetComState, or from GetXgState when several
 * combinations are merged.
 */
using System.Collections;
using System.Data;
using CheckUpBF;
using CommonAccess;
using Websharp.Data;
using System;

namespace CheckUpBF
{
    // 条码单基本信息封装
    public class Tj_Zyd_Info_ZYBBF
    {
        /// <summary>
        /// Helper used for single-value lookups (GetScalar, GetInt), table reads and the server
        /// date; the oda field runs the larger view queries.
        /// </summary>
        private QueryBF query;
        /// <summary>
        /// The DataSet both CreateZYDDataTable overloads return. It is the same object on every
        /// call, so rows accumulate across calls on one instance.
        /// </summary>
        private DataSet zydInfo;
        private DataTable dtHospital;
        private DataTable dtClient;
        private DataTable dtGroup;

        /// <summary>
        /// Input rows, each with "cid" (client ID) and "regid" (registration ID) columns, read by
        /// the no-argument CreateZYDDataTable. It stays null when the parameterless constructor is
        /// used.
        /// </summary>
        private DataTable dtPara;

        /// <summary>
        /// Written into the Hospital row and into every UserInfo row, so that user rows attach to
        /// the hospital row through the hospital_User relation.
        /// </summary>
        private int hospitalID;
        private int khID;
        private int regID;

        //查询ToolBll
        private OracleDataAccess oda;

        /// <summary>
        /// Supplies the slip's header and footer file names and the notice text placed in the
        /// Hospital row.
        /// </summary>
        Query_sys_para_lstBF paraBF;
        /// <summary>
        /// Item IDs looked up by name in the parameterized constructor and compared against a
        /// combination's kstypeid to pick the Order3 category. Under the parameterless constructor
        /// all three stay 0, so a kstypeid of 0 matches the first branch.
        /// </summary>
        int lincuang = 0;
        int wuli = 0;
        int shiyanshi = 0;

        /// <summary>
        /// The table schemas must be built before the tables go into the DataSet, and the relations
        /// need those columns to exist, so the order of these steps matters.
        /// </summary>
        public Tj_Zyd_Info_ZYBBF(DataTable dtPara, int hospitalID)
        {
            query = new QueryBF();
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;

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
            // DataRelation created this way also adds a unique constraint on the parent column and
            // a foreign-key constraint on the child column. HospitalID must therefore be unique in
            // Hospital, and UserID must be unique in UserInfo.
            CreateRelation(ref zydInfo, "hospital_User", "Hospital", "HospitalID", "UserInfo", "HospitalID");
            CreateRelation(ref zydInfo, "user_Group", "UserInfo", "UserID", "Combination", "UserID");

            oda = new OracleDataAccess();
            paraBF = new Query_sys_para_lstBF();
            // Three separate lookups, one per category name; the IDs are compared in
            // SetZyd_Group_Info and SetZyd_Group_Info1.
            lincuang = new Tj_Query_QT().GetItemIDByItemName("临床");
            wuli = new Tj_Query_QT().GetItemIDByItemName("物理");
            shiyanshi = new Tj_Query_QT().GetItemIDByItemName("实验室");
        }

        /// <summary>
        /// Same setup as the other constructor, but with hospital 1, no dtPara and category IDs
        /// left at 0. Only the CreateZYDDataTable(int, int) overload works with it, because the
        /// no-argument overload reads dtPara.
        /// </summary>
        public Tj_Zyd_Info_ZYBBF()
        {
            query = new QueryBF();
            hospitalID = 1;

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

            oda = new OracleDataAccess();
            paraBF = new Query_sys_para_lstBF();
        }

        /// <summary>
        /// 创建一个含有员工体检单的DataSet
        /// </summary>
        public DataSet CreateZYDDataTable()
        {
            // The hospital row is added once per call. A second call on the same instance would
            // add another row with the same HospitalID and break the unique constraint, so each
            // instance builds one slip set. Repeating a cid across dtPara rows breaks the UserInfo
            // constraint in the same way.
            SetZyd_Hospital_Info();
            for (int a = 0; a < dtPara.Rows.Count; a++)
            {
                SetZyd_User_Info(StaticTool.ToInt(dtPara.Rows[a]["cid"]), StaticTool.ToInt(dtPara.Rows[a]["regid"]));
            }
            return zydInfo;
        }

        /// <summary>
        /// Builds the slip for one client: a is passed as the client ID (cid) and b as the
        /// registration ID. As with the other overload, the hospital row is added again on each
        /// call.
        /// </summary>
        public DataSet CreateZYDDataTable(int a, int b)
        {
            SetZyd_Hospital_Info();

            SetZyd_User_Info(a, b);

            return zydInfo;
        }

        /// <summary>
        /// 向DataSet中加入医院基本信息
        /// </summary>
        private void SetZyd_Hospital_Info()
        {
            // At most the first returned row is used. When the view has no row for hospitalID, the
            // else branch below fills the text columns with empty strings, so the Hospital row is
            // always added.
            string sql = "select  HOSPITAL_ID , HOSPITAL_NAME , PYM , ADDRESS , CITY_CODE , CITY_NAME , AREA_NAME , AREA_CODE , CITY_ID , AREA_ID , TJPHONE , ZJPHONE , HEALPHONE , FAX , MEMO " +
                         "from v_hospital_info " +
                         "where HOSPITAL_ID = " + hospitalID;

            DataSet dt = new DataSet();
            dt = oda.ExecuteDataset(CommandType.Text, sql);

            //使用新的Table插入相关信息
            DataRow _newRow = dtHospital.NewRow();
            // hospitalID is an int but the column is typed string, so DataRow converts it on
            // assignment, and UserInfo rows receive the same converted text.
            _newRow["HospitalID"] = hospitalID;//医院编号
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["HospitalName"] = dt.Tables[0].Rows[0]["HOSPITAL_NAME"].ToString();       //医院名称
                _newRow["HospitalAddress"] = dt.Tables[0].Rows[0]["ADDRESS"].ToString(); ;        //医院地址
                _newRow["HospitalPhone1"] = dt.Tables[0].Rows[0]["TJPHONE"].ToString();//体检电话
                _newRow["HospitalPhone2"] = dt.Tables[0].Rows[0]["ZJPHONE"].ToString();//专家电话
                _newRow["HospitalPhone3"] = dt.Tables[0].Rows[0]["HEALPHONE"].ToString();//医联电话
                _newRow["HospitalFax1"] = dt.Tables[0].Rows[0]["FAX"].ToString();//传真
                _newRow["HospitalMemo"] = dt.Tables[0].Rows[0]["MEMO"].ToString();        //医院备注
            }
            else
            {
                _newRow["HospitalName"] = "";       //医院名称
                _newRow["HospitalAddress"] = ""; ;        //医院地址
                _newRow["HospitalPhone1"] = "";//体检电话
                _newRow["HospitalPhone2"] = "";//专家电话
                _newRow["HospitalPhone3"] = "";//医联电话
                _newRow["HospitalFax1"] = "";//传真
                _newRow["HospitalMemo"] = "";        //医院备注
            }
            // The header, footer and notice values come from system parameters whether or not the
            // hospital lookup found a row.
            _newRow["HospitalHeaderName1"] = paraBF.Get_ZhiYDZhiYinDanWenJianTouZhu();//条码单头部文件主
            _newRow["HospitalHeaderName2"] = paraBF.Get_ZhiYDZhiYinDanWenJianTouFu();//条码单头部文件辅
            _newRow["HospitalFooterName1"] = paraBF.Get_ZhiYDZhiYinDanWenJianWeiZhu();//条码单尾部文件主
            _newRow["HospitalFooterName2"] = paraBF.Get_ZhiYDZhiYinDanWenJianWeiFu();//条码单尾部文件辅
            _newRow["Advert"] = paraBF.Get_TJZX_ZhuYiShiXiang();//注意事项
            dtHospital.Rows.Add(_newRow);
        }

        /// <summary>
        /// 向DataSet中加入员工基本信息
        /// </summary>
        private void SetZyd_User_Info(int userid, int regid)
        {
            // The base query decides whether the key columns get filled. If no client row is
            // found, UserID and HospitalID stay DBNull, yet the row is still filled from the later
            // queries and added.
            string sql = "select CID,CCODE,NAME,BIRTHDAY,SEX_NAME,CLIENT_USE_STATE_NAME,MARRIAGE_TYPE_NAME,COUNTRY_TYPE_NAME,NATION_TYPE_NAME,ADDRESS,IDENTITY_CARD,CLASS_NAME,GROUP_NAME,group_id " +
                         "from v_client_base_info t where cid = " + userid;
            DataSet dt = new DataSet();
            dt = oda.ExecuteDataset(CommandType.Text, sql);

            //使用新的Table插入相关信息
            DataRow _newRow = dtClient.NewRow();
            if (dt.Tables[0].Rows.Count > 0)
            {
                // The indexer uses "HosPitalID" while the column is "HospitalID". DataTable column
                // lookup falls back to a case-insensitive match, so this resolves to the same
                // column.
                _newRow["UserID"] = userid;//员工编号
                _newRow["HosPitalID"] = hospitalID;//医院编号
                _newRow["UserName"] = dt.Tables[0].Rows[0]["NAME"].ToString();//姓名
                _newRow["UserSex"] = dt.Tables[0].Rows[0]["SEX_NAME"].ToString();//性别
                // Provisional value taken from BIRTHDAY. It is overwritten with REG_AGE further
                // down whenever the registration row is found.
                _newRow["UserAge"] = dt.Tables[0].Rows[0]["BIRTHDAY"].ToString();//年龄
                _newRow["UserMarriage"] = dt.Tables[0].Rows[0]["MARRIAGE_TYPE_NAME"].ToString();//婚姻
                _newRow["UserFolk"] = dt.Tables[0].Rows[0]["NATION_TYPE_NAME"].ToString();//民族
                _newRow["UserSSCountry"] = dt.Tables[0].Rows[0]["COUNTRY_TYPE_NAME"].ToString();//所属国家
                _newRow["UserAddress1"] = dt.Tables[0].Rows[0]["ADDRESS"].ToString();//联系地址
                _newRow["UserCard"] = dt.Tables[0].Rows[0]["IDENTITY_CARD"].ToString();//身份证号
                _newRow["UserTJID"] = dt.Tables[0].Rows[0]["CCODE"].ToString();//体检号
                _newRow["UserAssociatorGrade"] = dt.Tables[0].Rows[0]["CLASS_NAME"].ToString();//会员等级
                // Convert.ToInt32 throws on DBNull, so the client must belong to a group. The
                // group's full name then comes from the database function
                // get_group_all_name_by_id.
                int g_id = Convert.ToInt32(dt.Tables[0].Rows[0]["group_id"]);
                string isgroup = query.GetScalar("select get_group_all_name_by_id(" + g_id + ") as group_all_name from dual" ).ToString();
                _newRow["UserSSGroupName"] = isgroup;// 所属团体
            }
            // Contact type IDs 1 to 5 are read one query at a time: mobile phones, fixed phones,
            // e-mail, postcode and other contacts. Phones and other contacts keep up to two values
            // (rows 0 and 1); further rows are ignored.
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 1";
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserMovePhone1"] = dt.Tables[0].Rows[0]["CONTENT"].ToString();//移动电话1
                if (dt.Tables[0].Rows.Count > 1)
                {
                    _newRow["UserMovePhone2"] = dt.Tables[0].Rows[1]["CONTENT"].ToString();//移动电话2
                }
            }

            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 2";
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserPhone1"] = dt.Tables[0].Rows[0]["CONTENT"].ToString();//固定电话1
                if (dt.Tables[0].Rows.Count > 1)
                {
                    _newRow["UserPhone2"] = dt.Tables[0].Rows[1]["CONTENT"].ToString();//固定电话2
                }
            }

            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 3";
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserEMail"] = dt.Tables[0].Rows[0]["CONTENT"].ToString();//电子邮箱
            }

            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 4";
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserPostcode"] = dt.Tables[0].Rows[0]["CONTENT"].ToString();//邮编
            }

            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 5";
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserElseContact1"] = dt.Tables[0].Rows[0]["CONTENT"].ToString();//其他联系方式1
                if (dt.Tables[0].Rows.Count > 1)
                {
                    _newRow["UserElseContact2"] = dt.Tables[0].Rows[1]["CONTENT"].ToString();//其他联系方式2
                }
            }

            // Only certificate type 2 is read, as the union card number; ext-info type 2 below
            // supplies the headship.
            sql = "select CID,CCODE,CLIENT_CERTIFICATE_TYPE_ID,CLIENT_CERTIFICATE_TYPE_NAME,CERTIFICATE_CODE from v_client_certificate_info t where cid = " + userid + " and CLIENT_CERTIFICATE_TYPE_ID= 2";
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserLabourUnionID"] = dt.Tables[0].Rows[0]["CERTIFICATE_CODE"].ToString();//工会证号
            }

            sql = "select CID,CCODE,INFO_TYPE_ID,INFO_TYPE_NAME,EXT_INFO_CONTENT from v_client_ext_info_info t where cid = " + userid + " and INFO_TYPE_ID= 2";
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserHeadship"] = dt.Tables[0].Rows[0]["EXT_INFO_CONTENT"].ToString();//职务
            }

            // Registration details come from the view keyed on both cid and REG_ID, so regid must
            // belong to this client for these columns to fill.
            sql = "select CID,CCODE,NAME,BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,create_time,trade_type_name,check_type,working_age from V_CLIENT_TJ_REGIST_INFO_ZYB t where cid = " + userid + " and REG_ID= " + regid;
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserBarCode"] = dt.Tables[0].Rows[0]["BARCODE"].ToString();//条码
                _newRow["UserAge"] = dt.Tables[0].Rows[0]["REG_AGE"].ToString();             //年龄
                _newRow["UserTJDegree"] = dt.Tables[0].Rows[0]["CHECK_TIMES"].ToString();    //当年体检次数
                _newRow["UserDiscount"] = dt.Tables[0].Rows[0]["DISCOUNT"].ToString();//折扣
                _newRow["UserEnregisterDate"] = dt.Tables[0].Rows[0]["create_time"].ToString();      //登记日期
                _newRow["UserAlias"] = dt.Tables[0].Rows[0]["trade_type_name"].ToString();///员工类型
                _newRow["UserPrecontractDate"] = dt.Tables[0].Rows[0]["WORKING_AGE"].ToString();//工龄
                _newRow["UserEvaluateType"] = dt.Tables[0].Rows[0]["CHECK_TYPE"].ToString();//体检类型
            }

            // Only the first clerk row for the registration is used, supplying the name and code.
            sql = "select * from tj_reg_clerk where REG_ID=" + regid;
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserOperation"] = dt.Tables[0].Rows[0]["CLERK_NAME"].ToString();//操作员
                _newRow["UserOperation_Code"] = dt.Tables[0].Rows[0]["CLERK_CODE"].ToString();//操作员
            }

            // Only state_time is copied. If the registration has no date range, the server's short
            // date string is used instead, so this column is never left empty by the lookup
            // itself.
            sql = "select to_char(state_time,'yyyy-mm-dd') as state_time,to_char(end_time,'yyyy-mm-dd') as end_time from v_tj_date_range t  where reg_id=" + regid;
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                _newRow["UserTJDateExtension"] = dt.Tables[0].Rows[0]["STATE_TIME"].ToString();//体检期限
            }
            else
            {
                _newRow["UserTJDateExtension"] = query.GetServerDateShortString();//体检期限 
            }

            // The package name is assigned straight from GetScalar for this registration.
            _newRow["UserTCType"] = query.GetScalar("select meal_name from v_fendavio_tj_reg where reg_id = " + regid);//套餐

            // The first photo row is cast to byte[] to match the column type. The cast throws if
            // PHOTO holds DBNull.
            sql = "select PHOTO from KH_PHOTO where cid=" + userid;
            DataTable dttp = query.GetTable(sql);
            if (dttp.Rows.Count > 0)
            {
                _newRow["UserPhoto"] = (byte[])dttp.Rows[0]["PHOTO"];
            }

            // The user row must be in the table before its combination rows are added, because the
            // user_Group foreign key checks each child's UserID against UserInfo.
            dtClient.Rows.Add(_newRow);

            // Combination rows carry the CID from the pay-detail view as their UserID. That only
            // satisfies the relation when it matches this row's UserID.
            SetZyd_Group_Info(regid);
        }

        /// <summary>
        /// Simpler variant of SetZyd_Group_Info: one Combination row per paid combination, with no
        /// merging of blood-draw or other types and no ordering in the query.
        /// </summary>
        private void SetZyd_Group_Info1(int regid)
        {

            // Rows come back in whatever order the view returns them.
            string sql = "select BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,CID,CCODE,COM_NAME,COM_PRICE,PAY_PRICE,IS_BEFORE_EAT,MEMO,COM_ID from v_client_pay_com_detail t where REG_ID = " + regid;
            bool isshow = false;
            bool isshow1 = false;
            DataSet dt = new DataSet();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
            {
                // Base columns are filled first; the row can still be dropped by the visibility
                // check below before it is added.
                DataRow _newRow = dtGroup.NewRow();
                _newRow["CombinationBarcode"] = dt.Tables[0].Rows[i]["BARCODE"].ToString();//成员体检条码
                _newRow["CombinationID"] = dt.Tables[0].Rows[i]["COM_ID"].ToString();      //套餐号
                _newRow["UserID"] = dt.Tables[0].Rows[i]["CID"].ToString();                //客户编码
                _newRow["CombinationName"] = dt.Tables[0].Rows[i]["COM_NAME"].ToString();  //套餐名
                _newRow["CombinationPrice"] = dt.Tables[0].Rows[i]["PAY_PRICE"].ToString();//套餐价格
                _newRow["CombinationClinicMeaning"] = dt.Tables[0].Rows[i]["MEMO"].ToString();//套餐临床意义
                _newRow["CombinationJerqueCue"] = GetComState(regid, Convert.ToInt32(dt.Tables[0].Rows[i]["COM_ID"]));//判断取何套餐是否被检                
                _newRow["CombinationIsBeforeEat"] = dt.Tables[0].Rows[i]["IS_BEFORE_EAT"].ToString();//是否为餐前项目

                sql = "select COM_ID,COM_NAME,ITEM_NAME,ITEM_ID,KSNAME,POSITION,kstypeid,father from V_TC_COM_DETAIL_KSNAME_XZ t WHERE COM_ID= " + StaticTool.ToInt(dt.Tables[0].Rows[i]["COM_ID"]);

                DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The visibility check uses the "father" value of the first detail row with
                    // flag 5. A false result skips Add, so the whole combination is left off the
                    // slip.
                    isshow = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(ds.Tables[0].Rows[0]["father"]), 5);//检查大科名称可控座位置
                    if (!isshow)
                    {
                        continue;
                    }
                    _newRow["CombinationSSFaculty"] = ds.Tables[0].Rows[0]["KSNAME"].ToString();
                    _newRow["CombinationSSFacultyPlace"] = ds.Tables[0].Rows[0]["POSITION"].ToString();
                    string itemname = "";
                    for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        isshow1 = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(ds.Tables[0].Rows[j]["ITEM_ID"]), 6); //单检查项目可控制组合中项目位置
                        if (isshow1)
                        {
                            // Visible item names are each followed by "、", so two items A and B
                            // give "A、B、", with the separator kept at the end.
                            itemname = itemname + ds.Tables[0].Rows[j]["ITEM_NAME"].ToString() + "、";
                        }
                    }
                    _newRow["CombinationBHItem"] = itemname;
                    // IS_BEFORE_EAT equal to 1 gives Order1 = 1; any other value gives Order1 = 2,
                    // which sorts the before-meal items first.
                    if (StaticTool.ToInt(dt.Tables[0].Rows[i]["IS_BEFORE_EAT"]) == 1)
                    {
                        _newRow["CombinationTypeName1"] = "餐前项目";
                        _newRow["Order1"] = 1;
                    }
                    else
                    {
                        _newRow["CombinationTypeName1"] = "餐后项目";
                        _newRow["Order1"] = 2;
                    }
                    // Order3 follows the lincuang/wuli/shiyanshi IDs as 1/2/3. A kstypeid matching
                    // none of them leaves both category columns DBNull.
                    int kstypeid = 0;
                    kstypeid = StaticTool.ToInt(ds.Tables[0].Rows[0]["kstypeid"]);
                    if (lincuang == kstypeid)
                    {
                        _newRow["CombinationTypeName3"] = "临床检查";
                        _newRow["Order3"] = 1;
                    }
                    else if (wuli == kstypeid)
                    {
                        _newRow["CombinationTypeName3"] = "物理检查";
                        _newRow["Order3"] = 2;
                    }
                    else if (shiyanshi == kstypeid)
                    {
                        _newRow["CombinationTypeName3"] = "实验室检查";
                        _newRow["Order3"] = 3;
                    }
                }
                // A combination with no detail rows is still added, but only with its base
                // columns; the meal and category columns stay DBNull.
                dtGroup.Rows.Add(_newRow);
            }
        }

        private void SetZyd_Group_Info(int regid)
        {

            // Sorted by com_type_place then com_place, so ordinary rows are added in that order.
            // When several rows fall into a merged type, the per-type values taken from the last
            // such row come from this order.
            string sql = "select BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,CID,CCODE,COM_NAME,COM_PRICE,PAY_PRICE,IS_BEFORE_EAT,MEMO,COM_ID,COM_TYPE_ID,COM_TYPE_NAME,is_checked from v_client_pay_com_detail t where REG_ID = " + regid + " order by com_type_place,com_place";
            bool isshow = false;
            bool isshow1 = false;
            DataSet dt = new DataSet();
            dt = oda.ExecuteDataset(CommandType.Text, sql);
            // An empty registration adds no Combination rows at all, including no summary rows.
            // This guard also protects the reads of row 0 below.
            if (dt.Tables[0].Rows.Count > 0)
            {
                // xg collects names of blood-draw type combinations and cx the name of the
                // blood-draw group combination. keshi collects names of the XGTypeID type; its
                // check states go to isCheckList and its IDs to comIdList.
                string xg = "";                             //1
                string cx = "";                             //2
                string COM_NAME = "";                       //3
                int tyid = 0;                               //4
                string tyname = "";                         //5
                int cxGroupID = 0;
                string keshiTypeName = "";
                string keshi = "";

                int XGTypeID = 0;
                string XGTypeName = "";
                // Starts at 2 (after meal) and is overwritten by each XGTypeID row; it only
                // matters when keshi ends up non-empty.
                int IsBeforeEat = 2;
                ArrayList isCheckList = new ArrayList();
                ArrayList comIdList = new ArrayList();
                // The four IDs and names come from database functions and decide which
                // combinations are merged rather than printed one per row.
                cxGroupID = StaticTool.ToInt(query.GetScalar("select GetCxGroupID() from dual"));
                tyid = StaticTool.ToInt(query.GetScalar("select GetChouXueTypeID() from dual"));
                tyname = query.GetScalar("select GetChouXueTypeName() from dual").ToString();
                XGTypeID = StaticTool.ToInt(query.GetScalar("select GetXGTypeID() from dual"));
                // The barcode, combination ID and CID of the first row are reused for the summary
                // rows added after the loop.
                string bcode = dt.Tables[0].Rows[0]["BARCODE"].ToString();
                string comid = dt.Tables[0].Rows[0]["COM_ID"].ToString();
                string cid = dt.Tables[0].Rows[0]["CID"].ToString();
                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    // The row is created for every pay-detail row, but Add is reached only in the
                    // else branch for ordinary combinations.
                    DataRow _newRow = dtGroup.NewRow();
                    _newRow["CombinationBarcode"] = dt.Tables[0].Rows[i]["BARCODE"].ToString();//成员体检条码
                    _newRow["CombinationID"] = dt.Tables[0].Rows[i]["COM_ID"].ToString();      //套餐号
                    _newRow["UserID"] = dt.Tables[0].Rows[i]["CID"].ToString();                //员工编码
                    _newRow["CombinationName"] = dt.Tables[0].Rows[i]["COM_NAME"].ToString();  //套餐名
                    _newRow["CombinationPrice"] = dt.Tables[0].Rows[i]["PAY_PRICE"].ToString();//套餐价格
                    _newRow["CombinationClinicMeaning"] = dt.Tables[0].Rows[i]["MEMO"].ToString();//套餐临床意义
                    _newRow["CombinationJerqueCue"] = GetComState(regid, Convert.ToInt32(dt.Tables[0].Rows[i]["COM_ID"]));//判断取何套餐是否被检                
                    _newRow["CombinationIsBeforeEat"] = dt.Tables[0].Rows[i]["IS_BEFORE_EAT"].ToString();//是否为餐前项目
                    COM_NAME = dt.Tables[0].Rows[i]["COM_NAME"].ToString(); //3

                    // The blood-draw group combination is not printed itself. It only marks that a
                    // blood-draw summary row is needed; if several match, the last name wins.
                    if (StaticTool.ToInt(dt.Tables[0].Rows[i]["COM_ID"]) == cxGroupID)
                    {
                        cx = COM_NAME;
                        continue;
                    }
                    // Each blood-draw type combination is appended with a trailing space, e.g. "A
                    // " then "A B ", and later printed inside the summary row.
                    if (tyid == StaticTool.ToInt(dt.Tables[0].Rows[i]["COM_TYPE_ID"]))//判断是否为抽血项目
                    {
                        xg = xg + COM_NAME + " ";
                        continue;
                    }

                    DataSet ds;
                    // Combinations of type XGTypeID are merged into one summary row. Its type
                    // name, meal label and IsBeforeEat come from the last matching row in query
                    // order.
                    if (XGTypeID == StaticTool.ToInt(dt.Tables[0].Rows[i]["COM_TYPE_ID"]))
                    {
                        if (StaticTool.ToInt(dt.Tables[0].Rows[i]["IS_BEFORE_EAT"]) == 1)
                        {
                            XGTypeName = "餐前项目";
                        }
                        else
                        {
                            XGTypeName = "餐后项目";
                        }
                        keshiTypeName = dt.Tables[0].Rows[i]["COM_TYPE_NAME"].ToString();
                        IsBeforeEat = StaticTool.ToInt(dt.Tables[0].Rows[i]["IS_BEFORE_EAT"]);
                        keshi = keshi + COM_NAME + " ";
                        int comindex = Convert.ToInt32(dt.Tables[0].Rows[i]["COM_ID"]);
                        // Convert.ToInt32 throws on a DBNull is_checked, so every merged
                        // combination needs a check state.
                        int isindex = Convert.ToInt32(dt.Tables[0].Rows[i]["is_checked"]);
                        comIdList.Add(comindex);
                        isCheckList.Add(isindex);
                        continue;
                    }
                    else
                    {
                        // Ordinary combinations get their own row, ordered by meal (Order1) and
                        // category (Order3) as in SetZyd_Group_Info1.
                        if (StaticTool.ToInt(dt.Tables[0].Rows[i]["IS_BEFORE_EAT"]) == 1)
                        {
                            _newRow["CombinationTypeName1"] = "餐前项目";
                            _newRow["Order1"] = 1;
                        }
                        else
                        {
                            _newRow["CombinationTypeName1"] = "餐后项目";
                            _newRow["Order1"] = 2;
                        }
                        sql = "select COM_ID,COM_NAME,ITEM_NAME,ITEM_ID,KSNAME,POSITION,kstypeid,father from V_TC_COM_DETAIL_KSNAME_XZ t WHERE COM_ID= " + StaticTool.ToInt(dt.Tables[0].Rows[i]["COM_ID"]);
                        ds = oda.ExecuteDataset(CommandType.Text, sql);

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // A hidden department (flag 5 on the first detail row's father) drops
                            // the combination. The continue skips the Add further down.
                            isshow = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(ds.Tables[0].Rows[0]["father"]), 5);//检查大科名称可控座位置
                            if (!isshow)
                            {
                                continue;
                            }
                            _newRow["CombinationSSFaculty"] = ds.Tables[0].Rows[0]["KSNAME"].ToString();
                            _newRow["CombinationSSFacultyPlace"] = ds.Tables[0].Rows[0]["POSITION"].ToString();
                            string itemname = "";
                            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                            {
                                isshow1 = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(ds.Tables[0].Rows[j]["ITEM_ID"]), 6); //单检查项目可控制组合中项目位置
                                if (isshow1)
                                {
                                    itemname = itemname + ds.Tables[0].Rows[j]["ITEM_NAME"].ToString() + "、";
                                }
                            }
                            // Here the item list is wrapped in parentheses, e.g. items A and B
                            // give "(A、B、)"; with no visible items it is "()".
                            _newRow["CombinationBHItem"] = "(" + itemname + ")";
                            int kstypeid = 0;
                            kstypeid = StaticTool.ToInt(ds.Tables[0].Rows[0]["kstypeid"]);
                            // kstypeid is taken from the first detail row only; an unmatched value
                            // leaves Order3 DBNull.
                            if (lincuang == kstypeid)
                            {
                                _newRow["CombinationTypeName3"] = "临床检查";
                                _newRow["Order3"] = 1;
                            }
                            else if (wuli == kstypeid)
                            {
                                _newRow["CombinationTypeName3"] = "物理检查";
                                _newRow["Order3"] = 2;
                            }
                            else if (shiyanshi == kstypeid)
                            {
                                _newRow["CombinationTypeName3"] = "实验室检查";
                                _newRow["Order3"] = 3;
                            }
                        }
                        // Reached also when the combination has no detail rows, in which case the
                        // faculty, item and category columns stay unset.
                        dtGroup.Rows.Add(_newRow);
                    }
                }
                // One blood-draw summary row is added when either the group combination or any
                // blood-draw type combination was seen. Its name lists only the xg names; cx is
                // not part of the text.
                if (!cx.Equals("") || !xg.Equals(""))
                {
                    DataRow _newRow = dtGroup.NewRow();
                    // With tyname T and xg "A B ", the name becomes "T( A B  )". With only cx
                    // present it is "T(  )".
                    xg = tyname + "( " + xg + " )";
                    _newRow["CombinationBarcode"] = bcode;
                    // CombinationID holds the client's CID rather than a combination ID, just as
                    // in the row below.
                    _newRow["CombinationID"] = cid;
                    _newRow["UserID"] = cid;
                    _newRow["CombinationName"] = xg;
                    _newRow["CombinationPrice"] = "";
                    _newRow["CombinationClinicMeaning"] = "请空腹，到抽血处抽血";
                    // The row's state comes from the group combination's own check state, even
                    // when that combination was not among the paid rows.
                    _newRow["CombinationJerqueCue"] = GetComState(regid, cxGroupID);
                    // Fixed as before-meal (Order1 = 1) and laboratory (Order3 = 3), so it sorts
                    // with fasting lab work.
                    _newRow["CombinationIsBeforeEat"] = 1;
                    _newRow["CombinationSSFaculty"] = "";
                    _newRow["CombinationSSFacultyPlace"] = "采血处";
                    _newRow["CombinationBHItem"] = "";
                    _newRow["CombinationTypeName1"] = "餐前项目";
                    _newRow["Order1"] = 1;
                    _newRow["CombinationTypeName3"] = "实验室检查";
                    _newRow["Order3"] = 3;
                    dtGroup.Rows.Add(_newRow);
                }

                // One summary row for all XGTypeID combinations, named like "TypeName( A B  )"
                // after the last matching row's COM_TYPE_NAME.
                if (!keshi.Equals(""))
                {
                    DataRow _newRow = dtGroup.NewRow();
                    keshi = keshiTypeName + "( " + keshi + " )";
                    _newRow["CombinationBarcode"] = bcode;
                    _newRow["CombinationID"] = cid;
                    _newRow["UserID"] = cid;
                    _newRow["CombinationName"] = keshi;
                    _newRow["CombinationPrice"] = "";
                    _newRow["CombinationClinicMeaning"] = "";
                    // The merged check state is derived from every collected is_checked value; see
                    // GetXgState.
                    _newRow["CombinationJerqueCue"] = GetXgState(isCheckList, comIdList);
                    _newRow["CombinationSSFaculty"] = ""; ;
                    _newRow["CombinationSSFacultyPlace"] = "";
                    _newRow["CombinationBHItem"] = "";
                    // Order1 follows the last merged combination's IS_BEFORE_EAT.
                    // CombinationIsBeforeEat is left DBNull in this row.
                    if (IsBeforeEat == 1)
                    {
                        _newRow["Order1"] = 1;
                    }
                    else
                    {
                        _newRow["Order1"] = 2;
                    }
                    _newRow["CombinationTypeName1"] = XGTypeName;
                    _newRow["CombinationTypeName3"] = "实验室检查";
                    _newRow["Order3"] = 3;
                    dtGroup.Rows.Add(_newRow);
                }
            }
        }
        /// <summary>
        /// Both columns are looked up by table and column name. A misspelt name yields null
        /// columns, and the DataRelation constructor then throws.
        /// </summary>
        private void CreateRelation(ref DataSet dst, string relationName, string parentTableName, string parentColumn,
                                    string childTableName,
                                    string childColumn)
        {
            DataColumn dcParent = dst.Tables[parentTableName].Columns[parentColumn];
            DataColumn dcChild = dst.Tables[childTableName].Columns[childColumn];
            DataRelation dlrCustAuthor = new DataRelation(relationName, dcParent, dcChild);
            dst.Relations.Add(dlrCustAuthor);
        }

        /// <summary>
        /// 为医院基本信息表添加列
        /// </summary>
        private void BuildHospitalInfoTable()
        {
            // Every column is a string, so numeric IDs assigned later are stored as their text
            // form.
            dtHospital.Columns.Add("HospitalID", typeof(string));           //医院编号
            dtHospital.Columns.Add("HospitalName", typeof(string));         //医院名称
            dtHospital.Columns.Add("HospitalPhoto1", typeof(string));       //医院图片1
            dtHospital.Columns.Add("HospitalPhoto2", typeof(string));       //医院图片2
            dtHospital.Columns.Add("HospitalAlias1", typeof(string));       //医院别名1
            dtHospital.Columns.Add("HospitalAlias2", typeof(string));       //医院别名2
            dtHospital.Columns.Add("HospitalAlias3", typeof(string));       //医院别名3
            dtHospital.Columns.Add("HospitalAddress", typeof(string));      //医院地址
            dtHospital.Columns.Add("HospitalPhone1", typeof(string));       //医院体检电话
            dtHospital.Columns.Add("HospitalPhone2", typeof(string));       //医院专家电话
            dtHospital.Columns.Add("HospitalPhone3", typeof(string));       //医院医联电话
            dtHospital.Columns.Add("HospitalPhone4", typeof(string));       //医院电话4
            dtHospital.Columns.Add("HospitalFax1", typeof(string));         //传真1
            dtHospital.Columns.Add("HospitalFax2", typeof(string));         //传真2
            dtHospital.Columns.Add("HospitalFax3", typeof(string));         //传真3
            dtHospital.Columns.Add("HospitalFax4", typeof(string));         //传真4
            dtHospital.Columns.Add("HospitalHeaderName1", typeof(string));  //条码单头部文件主
            dtHospital.Columns.Add("HospitalHeaderName2", typeof(string));  //条码单头部文件辅
            dtHospital.Columns.Add("HospitalFooterName1", typeof(string));  //条码单尾部文件主
            dtHospital.Columns.Add("HospitalFooterName2", typeof(string));  //条码单尾部文件辅
            dtHospital.Columns.Add("DrawDate", typeof(string));             //制单日期
            dtHospital.Columns.Add("HospitalElseInfo1", typeof(string));    //其它信息1
            dtHospital.Columns.Add("HospitalElseInfo2", typeof(string));    //其它信息2
            dtHospital.Columns.Add("Advert", typeof(string));               //广告            
            dtHospital.Columns.Add("HospitalMemo", typeof(string));         //医院备注
        }

        /// <summary>
        /// 为员工信息表添加列
        /// </summary>
        private void BuildUserInfoTable()
        {
            // UserID is the parent key for Combination rows and HospitalID the child key to
            // Hospital; both are strings, like the values assigned in SetZyd_User_Info.
            dtClient.Columns.Add("UserID", typeof(string));                 //员工编号
            dtClient.Columns.Add("HospitalID", typeof(string));             //医院编号
            dtClient.Columns.Add("UserName", typeof(string));               //姓名
            dtClient.Columns.Add("UserAlias", typeof(string));              //别名
            dtClient.Columns.Add("UserSex", typeof(string));                //性别
            dtClient.Columns.Add("UserAge", typeof(string));                //年龄
            dtClient.Columns.Add("UserBirthDate", typeof(string));          //出生年月
            dtClient.Columns.Add("UserMarriage", typeof(string));           //婚姻
            dtClient.Columns.Add("UserFolk", typeof(string));               //民族
            dtClient.Columns.Add("UserNative", typeof(string));             //籍贯
            dtClient.Columns.Add("UserSSCountry", typeof(string));          //所属国家
            dtClient.Columns.Add("UserCard", typeof(string));               //身份证号
            dtClient.Columns.Add("UserAssociatorID", typeof(string));       //会员号
            dtClient.Columns.Add("UserAssociatorGrade", typeof(string));    //会员等级
            // The only binary column; SetZyd_User_Info fills it from KH_PHOTO.
            dtClient.Columns.Add("UserPhoto", typeof(byte[]));               //照片
            dtClient.Columns.Add("UserPhone1", typeof(string));             //电话1
            dtClient.Columns.Add("UserPhone2", typeof(string));             //电话2
            dtClient.Columns.Add("UserMovePhone1", typeof(string));         //移动电话1
            dtClient.Columns.Add("UserMovePhone2", typeof(string));         //移动电话2
            dtClient.Columns.Add("UserAddress1", typeof(string));           //地址1
            dtClient.Columns.Add("UserAddress2", typeof(string));           //地址2
            dtClient.Columns.Add("UserPostcode", typeof(string));           //邮编
            dtClient.Columns.Add("UserEMail", typeof(string));              //E-mail
            dtClient.Columns.Add("UserElseContact1", typeof(string));       //其它联系方式1
            dtClient.Columns.Add("UserElseContact2", typeof(string));       //其它联系方式2
            dtClient.Columns.Add("UserSSGroupName", typeof(string));        //所属团体名称
            dtClient.Columns.Add("UserSSGroupAddress", typeof(string));     //所属团体地址
            dtClient.Columns.Add("UserSSGroupPhone", typeof(string));       //所属团体电话
            dtClient.Columns.Add("UserLabourUnionID", typeof(string));      //工会证号
            dtClient.Columns.Add("UserHeadship", typeof(string));           //职务
            dtClient.Columns.Add("UserPrecontractDate", typeof(string));    //工龄
            dtClient.Columns.Add("UserEnregisterDate", typeof(string));     //登记日期
            dtClient.Columns.Add("UserBarCode", typeof(string));            //条码
            dtClient.Columns.Add("UserTJID", typeof(string));               //体检号
            dtClient.Columns.Add("UserTJDegree", typeof(string));           //当年体检次数
            dtClient.Columns.Add("UserTJType", typeof(string));             //体检种类
            dtClient.Columns.Add("UserTCType", typeof(string));             //套餐
            dtClient.Columns.Add("UserTCPrice", typeof(string));            //套餐价格
            dtClient.Columns.Add("UserFactOutlay", typeof(string));         //实际支出
            dtClient.Columns.Add("UserDiscount", typeof(string));           //折扣
            dtClient.Columns.Add("UserOperation", typeof(string));          //操作员
            dtClient.Columns.Add("UserOperation_Code", typeof(string));          //操作员
            dtClient.Columns.Add("UserEvaluateType", typeof(string));       //检查类别
            dtClient.Columns.Add("UserTJDateExtension", typeof(string));    //体检期限
            dtClient.Columns.Add("UserIsAuditing", typeof(string));         //是否审核过
            dtClient.Columns.Add("UserQueue", typeof(string));              //排队信息
            dtClient.Columns.Add("UserIsShow", typeof(string));             //能否显示
            dtClient.Columns.Add("UserRemark", typeof(string));             //备注
        }

        /// <summary>
        /// 为体检组合信息表添加列
        /// </summary>
        private void BuildGroupInfoTable()
        {
            // For summary rows this column holds the client CID rather than a combination ID.
            dtGroup.Columns.Add("CombinationID", typeof(string)); //套餐编号（团体登记时用到，按团体排项目顺序需求）
            dtGroup.Columns.Add("UserID", typeof(string));        //员工编号
            dtGroup.Columns.Add("CombinationTypeName1", typeof(string)); //餐前餐后
            dtGroup.Columns.Add("CombinationTypeName2", typeof(string)); //所属分院
            dtGroup.Columns.Add("CombinationTypeName3", typeof(string));//检查类别(临床，物理，实验室）
            // Order1 to Order3 are int columns meant for sorting: Order1 sets before-meal 1 and
            // after-meal 2, and Order3 sets the three categories 1 to 3. Order2 is never set here.
            dtGroup.Columns.Add("Order1", typeof(int)); //餐前先
            dtGroup.Columns.Add("Order2", typeof(int)); //分院排列
            dtGroup.Columns.Add("Order3", typeof(int)); //按物理、临床、实验室排列
            dtGroup.Columns.Add("CombinationName", typeof(string));//套餐名称
            dtGroup.Columns.Add("CombinationPrice", typeof(string));//套餐价格
            dtGroup.Columns.Add("CombinationSSFaculty", typeof(string));//所属科室
            dtGroup.Columns.Add("CombinationSSFacultyPlace", typeof(string));//检查科室位置
            dtGroup.Columns.Add("CombinationClinicMeaning", typeof(string));//套餐临床意义
            dtGroup.Columns.Add("CombinationJerqueCue", typeof(string));//判取提示
            dtGroup.Columns.Add("CombinationIsShow", typeof(string));//能否显示            
            dtGroup.Columns.Add("CombinationBHItem", typeof(string)); //套餐包含的检查项目(体检条码单使用)
            dtGroup.Columns.Add("CombinationIsBeforeEat", typeof(string)); //是否为餐前项目
            dtGroup.Columns.Add("CombinationBarcode", typeof(string)); //成员体检条码
        }

        /// <summary>
        /// Maps the is_checked value of one combination in one registration to a status label. A
        /// value outside 0 to 3 falls through the switch and returns the same empty string as 0.
        /// </summary>
        public string GetComState(int regID, int comID)
        {
            // The result is read with query.GetInt, so the view is expected to yield one integer
            // for a registration and combination pair.
            string sqlIsChecked = "select is_checked from v_tj_person_meal where reg_id =" + regID + " and com_id = " + comID;
            int isChecked = query.GetInt(sqlIsChecked);
            string strMemo = "";
            switch (isChecked)
            {
                case 3:
                    strMemo = "放弃";
                    break;
                case 0:
                    strMemo = "";
                    break;
                case 2:
                    strMemo = "检中";
                    break;
                case 1:
                    strMemo = "已检";
                    break;
            }
            return strMemo;
        }

        /// <summary>
        /// Merges the check states of several combinations into one label; comIDs is accepted but
        /// not read. The list holds boxed ints, and ArrayList.Contains compares with Equals, so
        /// Contains(2) matches a stored 2.
        /// </summary>
        public string GetXgState(ArrayList arrIsChecked, ArrayList comIDs)
        {
            // Any combination in progress (2) makes the whole group in progress; e.g. [1, 2, 0]
            // gives "检中".
            if (arrIsChecked.Contains(2))
            {
                return "检中";
            }
            else if (!arrIsChecked.Contains(1) && !arrIsChecked.Contains(2))
            {
                return "";
            }
            else if (!arrIsChecked.Contains(0) && !arrIsChecked.Contains(2))
            {
                return "已检";
            }
            else if (arrIsChecked.Contains(0) && arrIsChecked.Contains(1))
            {
                return "检中";
            }

            return "";
        }
    }
}
