/*
 * Builds the DataSet that a single-examinee medical examination report prints from, covering the
 * hospital header, one client row per examinee and linked tables of department sections, result
 * items and attached images. CreateTjZjTable writes the hospital row, then for each parameter row
 * adjusts the report type and drops examinees whose type becomes 0. For the rest it runs, in
 * order, client info, department sections with their items, examination summary, main-check
 * advice, diagnosis and images. Each section builder raises the shared autoKsID counter and adds a
 * dtKs row, and item rows take the counter's current value as KsTypeID, so items must be written
 * right after their section row. The isHasJCZS flag and the zjXuhao numbering carry state from one
 * builder to the next within one examinee.
 */
using System;
using System.Data;
using System.Linq;
using Common;
using CommonAccess;
using System.Data.OracleClient;

namespace CheckUpBF
{
    //体检单条打印打印拼接
    public class Tj_Report_TJ_ZJ_ZYB
    {

        /// <summary>
        /// Shared query helper used by most lookups; several methods create a fresh QueryBF per
        /// query instead, and both kinds return DataTables or scalar strings that the code reads by
        /// column name.
        /// </summary>
        QueryBF query = new QueryBF();//从数据库查询数据

        Tj_ClientCheckBF tjBF = new Tj_ClientCheckBF();//体检登记报表公用类

        /// <summary>
        /// Supplies the number conversion for advice numbering, the ':' splitter for image memo
        /// text and the numbered join used when a department summary has several rows.
        /// </summary>
        Tools tools = new Tools();

        /// <summary>
        /// Each build creates a new DataSet here but adds the same five table objects to it, and
        /// ADO.NET lets a DataTable belong to only one DataSet at a time, so one instance serves
        /// one build.
        /// </summary>
        DataSet dsTjZj = null;  //存储最终返回的DataSet
        /// <summary>
        /// Receives one row per SetZyd_Hospital_Info call, so one per build, added before any
        /// examinee data.
        /// </summary>
        DataTable dtHospital = null;  //用于存储体检单机构信息
        /// <summary>
        /// One row per examinee that survives the report-type check; a cid with no base-info record
        /// still gets a row, but with UserID and HospitalID left null.
        /// </summary>
        DataTable dtClient = null;     //用于存储体检单个人信息
        /// <summary>
        /// Item rows point at their section through KsTypeID, the autoKsID value current when they
        /// were added; no other key links the two tables.
        /// </summary>
        DataTable dtItem = null;  //用于存储体检单检查项相关信息
        /// <summary>
        /// Section rows from SetTjKs, setjczsKs, setZjjyKs2 and setZjzdKs; KsTypeID is unique
        /// within one build because the counter rises before each row is built.
        /// </summary>
        DataTable dtKs = null;    //用于存储体检单科室相关信息
        /// <summary>
        /// Three rows per image type per examinee, linked to the client by UserID rather than by
        /// KsTypeID.
        /// </summary>
        DataTable dtPicture = null;  //用于储存体检单的附加表

        /// <summary>
        /// Runs the raw SQL in SetZyd_Hospital_Info and SetZyd_User_Info; only the first table of
        /// each returned DataSet is read.
        /// </summary>
        Websharp.Data.OracleDataAccess oda = new Websharp.Data.OracleDataAccess();//访问数据库方法
        /// <summary>
        /// Used in the hospital query and copied into client rows that have a base-info record.
        /// </summary>
        int hospitalID;//机构ID
        /// <summary>
        /// Each row must supply cid, regid and reportType columns, all read through
        /// StaticTool.ToInt.
        /// </summary>
        DataTable dtPara = null;//存储登记ID、用户ID、类型等参数
        int reportType;//报表类型
        /// <summary>
        /// Running number for advice lines; CreateTjZjTable resets it per examinee, so numbering
        /// continues across all SetZjjyItem and SetZjjyItem2 calls for one examinee.
        /// </summary>
        int zjXuhao = 0;//主检序号初始化
        /// <summary>
        /// Reset to 0 only at the start of a build, so KsTypeID keeps rising across all examinees
        /// in one DataSet; item builders read it to attach rows to the last section added.
        /// </summary>
        int autoKsID = 0;//科室Number列
        int autoItemID = 0;//项目Number列
        /// <summary>
        /// Item IDs of the clinical, physical and laboratory categories, looked up by name at the
        /// start of each SetTjKs call before any department row is classified.
        /// </summary>
        int lcID=0;//临床ID
        /// <summary>
        /// Compared with each department's kstypeid to choose KsClassID, KsType and page placement.
        /// </summary>
        int fzID=0;//辅助ID
        int sysID=0;//实验ID
        /// <summary>
        /// Copied unchanged into the hospital row's Dayinzhuangtai column.
        /// </summary>
        int printType;//打印状态
        /// <summary>
        /// Set by setjczsKs when it adds any summary row. CreateTjZjTable sets it back to false
        /// before each examinee's summary section.
        /// </summary>
        bool isHasJCZS = false;//是否已经产生的检查综述
        /// <summary>
        /// CreateTjZjTable does not reset this, so FuJiaBiaoID values keep rising across builds on
        /// the same instance.
        /// </summary>
        int autoFuJiaBiaoID = 0;//附加表号
        /// <summary>
        /// Set only by the four-argument constructor; when true, client rows flag a previous visit
        /// in UserRemark and item rows carry the prior result in ItemCol5.
        /// </summary>
        bool isNeedLastResult = false; //是否需要体检检查结果

        /// <summary>
        /// 构造专用打印体检类
        /// </summary>
        /// <param name="dtPara">存储登记ID、用户ID、类型等参数</param>
        /// <param name="hospitalID">机构ID</param>
        /// <param name="printType">打印状态</param>
        public Tj_Report_TJ_ZJ_ZYB(DataTable dtPara, int hospitalID,int printType)
        {
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;
            this.reportType = reportType;
            this.printType = printType;
            // Each table gets its name and columns here, so the Build methods have run before any
            // Set method adds rows by column name.
            this.dtHospital = new DataTable("Hospital");
            BuildHospitalInfoTable();
            this.dtClient = new DataTable("UserInfo");
            BuildUserInfoTable();
            this.dtItem = new DataTable("Item");
            BuildItemTable();
            this.dtKs = new DataTable("KsType");
            BuildKsTable();
            this.dtPicture = new DataTable("FuJiaBiao");
            BuildPictureTable();
        }
        /// <summary>
        /// Same setup as the three-argument constructor plus the switch for previous-visit results;
        /// the other overload leaves that switch false.
        /// </summary>
        public Tj_Report_TJ_ZJ_ZYB(DataTable dtPara, int hospitalID, int printType,bool isNeedLastResult)
        {
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;
            this.reportType = reportType;
            this.printType = printType;
            this.dtHospital = new DataTable("Hospital");
            BuildHospitalInfoTable();
            this.dtClient = new DataTable("UserInfo");
            BuildUserInfoTable();
            this.dtItem = new DataTable("Item");
            BuildItemTable();
            this.dtKs = new DataTable("KsType");
            BuildKsTable();
            this.dtPicture = new DataTable("FuJiaBiao");
            BuildPictureTable();
            this.isNeedLastResult = isNeedLastResult;
        }
        /// <summary>
        /// 创建体检单的DataSet，包含5个基础数据表
        /// </summary>
        /// <returns></returns>
        public DataSet CreateTjZjTable()
        {
            // Restarting the section counter makes KsTypeID begin at 1 in this build; the item and
            // image counters are not reset here.
            this.autoKsID = 0;
            // The hospital row is written once per build, before any examinee row.
            SetZyd_Hospital_Info();//调用方法构建指引单的医院信息
            for (int i = 0; i < dtPara.Rows.Count; i++)//循环查询参数表中的每一行数据
            {
                int userid = StaticTool.ToInt(dtPara.Rows[i]["cid"]);
                int regid= StaticTool.ToInt(dtPara.Rows[i]["regid"]);
                int type = StaticTool.ToInt(dtPara.Rows[i]["reportType"]);
                // Adjusts the requested type by whether the registration has a finished main check
                // and attached photos; 0 means nothing to print, so the examinee gets no rows in
                // any table. Example: requested type 2 on a registration without a main check
                // becomes 0 and is skipped.
                int rType = this.GetReportTypeByRegIDAndInType(regid, type);
                if(rType==0)
                {
                    continue;
                }
                // The adjusted type, not the requested one, is what lands in the client row's
                // UserIsShow column.
                SetZyd_User_Info(userid,regid,rType);//调用方法构建指引单的基础信息
                // Department sections come first so their KsTypeID values precede the summary,
                // advice and diagnosis sections of the same examinee.
                SetTjKs(userid, regid);//调用方法构建体检单的科室信息表
                // Cleared right before setjczsKs so that setZjjyKs2 sees only whether this
                // examinee produced summary rows, not an earlier examinee.
                this.isHasJCZS = false;
                setjczsKs(userid, regid);//调用方法构建体检单的检查综述科室相关数据
                // Advice numbering restarts at 1 for each examinee.
                zjXuhao = 0;//主检序号重置
                // setZjjyKs2 reads the isHasJCZS flag, so it has to run after setjczsKs; it adds
                // exactly one advice section per examinee.
                setZjjyKs2(userid, regid);
                setZjzdKs(userid, regid);//调用方法构建体检单的主检诊断科室相关数据
                // Images go to dtPicture, keyed by UserID rather than KsTypeID, so their position
                // in the call order does not affect section numbering.
                SetPicture(userid, regid);//调用方法构建体检单附加表
            }
            // Tables are added in a fixed order, so index-based access sees hospital, client,
            // department, item and picture tables at positions 0 to 4.
            this.dsTjZj = new DataSet();
            this.dsTjZj.Tables.Add(dtHospital);//将机构信息表放入DataSet
            this.dsTjZj.Tables.Add(dtClient);//将个人信息表放入DataSet
            this.dsTjZj.Tables.Add(dtKs);//将科室信息表放入DataSet
            this.dsTjZj.Tables.Add(dtItem);//将检查项信息表放入DataSet
            this.dsTjZj.Tables.Add(dtPicture);//将附加表DataTable放入DataSet

            return dsTjZj;
        }

        /// <summary>
        /// 创建机构信息表结构
        /// </summary>
        private void BuildHospitalInfoTable()
        {
            // All columns except the logo and Dayinzhuangtai are strings; SetZyd_Hospital_Info
            // fills only some of them, and the photo, alias, extra phone and fax, DrawDate,
            // ElseInfo and TJAdvert columns stay DBNull.
            this.dtHospital.Columns.Add("HospitalID", typeof(string));
            this.dtHospital.Columns.Add("HospitalName", typeof(string));
            this.dtHospital.Columns.Add("HospitalPhoto1", typeof(string));
            this.dtHospital.Columns.Add("HospitalPhoto2", typeof(string));
            this.dtHospital.Columns.Add("HospitalAlias1", typeof(string));         //从数据库xml获取体检单机构别名拼接的一部分
            this.dtHospital.Columns.Add("HospitalAlias2", typeof(string));
            this.dtHospital.Columns.Add("HospitalAlias3", typeof(string));
            this.dtHospital.Columns.Add("HospitalAddress", typeof(string));        //从数据库获取体检单机构地址
            this.dtHospital.Columns.Add("HospitalPhone1", typeof(string));         //从数据库获取固定电话
            this.dtHospital.Columns.Add("HospitalPhone2", typeof(string));
            this.dtHospital.Columns.Add("HospitalPhone3", typeof(string));
            this.dtHospital.Columns.Add("HospitalPhone4", typeof(string));
            this.dtHospital.Columns.Add("HospitalFax1", typeof(string));           //从数据库获取体检单机构传真
            this.dtHospital.Columns.Add("HospitalFax2", typeof(string));
            this.dtHospital.Columns.Add("HospitalFax3", typeof(string));
            this.dtHospital.Columns.Add("HospitalFax4", typeof(string));
            this.dtHospital.Columns.Add("HospitalTJHeaderName1", typeof(string));  //从数据库获取xml体检单抬头头尾
            this.dtHospital.Columns.Add("HospitalTJHeaderName2", typeof(string));
            this.dtHospital.Columns.Add("HospitalTJFooterName1", typeof(string));  //从数据库获取xml体检单抬头尾尾
            this.dtHospital.Columns.Add("HospitalTJFooterName2", typeof(string));
            this.dtHospital.Columns.Add("HospitalZJHeaderName1", typeof(string));  //从数据库获取xml主检单抬头头尾
            this.dtHospital.Columns.Add("HospitalZJHeaderName2", typeof(string));
            this.dtHospital.Columns.Add("HospitalZjFooterName1", typeof(string));  //从数据库获取xml主检单抬头尾尾
            this.dtHospital.Columns.Add("HospitalZjFooterName2", typeof(string));
            this.dtHospital.Columns.Add("DrawDate", typeof(string));
            this.dtHospital.Columns.Add("HospitalTJElseInfo1", typeof(string));
            this.dtHospital.Columns.Add("HospitalTJElseInfo2", typeof(string));
            this.dtHospital.Columns.Add("TJAdvert", typeof(string));
            this.dtHospital.Columns.Add("HospitalMemo", typeof(string));
            this.dtHospital.Columns.Add("HospitalElsePhoto1", typeof(Byte[]));                  //机构标志
            this.dtHospital.Columns.Add("Info1", typeof(string));
            this.dtHospital.Columns.Add("Info2", typeof(string));
            this.dtHospital.Columns.Add("Info3", typeof(string));
            this.dtHospital.Columns.Add("Dayinzhuangtai", typeof(int));
        }
        /// <summary>
        /// 创建用户信息表结构
        /// </summary>
        private void BuildUserInfoTable()
        {
            //体检单用户基础信息
            this.dtClient.Columns.Add("UserID", typeof(int));                    //UserID
            // Several columns hold data other than their names suggest: SetZyd_User_Info writes
            // the trade type into UserAlias, working age or arrangement date into
            // UserPrecontractDate, suspected diseases into UserTJType and the appraising doctor
            // and time into UserElseContact1 and UserElseContact2.
            this.dtClient.Columns.Add("HospitalID", typeof(string));             //HospitalID
            this.dtClient.Columns.Add("UserName", typeof(string));               //UserName
            this.dtClient.Columns.Add("UserAlias", typeof(string));              //UserAlias
            this.dtClient.Columns.Add("UserSex", typeof(string));                //UserSex
            this.dtClient.Columns.Add("UserAge", typeof(string));                //UserAge
            this.dtClient.Columns.Add("UserBirthDate", typeof(string));          //UserBirthDate
            this.dtClient.Columns.Add("UserMarriage", typeof(string));           //UserMarriage
            this.dtClient.Columns.Add("UserFolk", typeof(string));               //UserFolk
            this.dtClient.Columns.Add("UserNative", typeof(string));             //UserNative
            this.dtClient.Columns.Add("UserSSCountry", typeof(string));          //UserSSCountry
            this.dtClient.Columns.Add("UserCard", typeof(string));               //UserCard
            this.dtClient.Columns.Add("UserAssociatorID", typeof(string));       //UserAssociatorID
            this.dtClient.Columns.Add("UserAssociatorGrade", typeof(string));    //UserAssociatorGrade
            this.dtClient.Columns.Add("UserPhoto", typeof(Byte[]));              //UserPhoto
            this.dtClient.Columns.Add("UserPhone1", typeof(string));             //UserPhone1
            this.dtClient.Columns.Add("UserPhone2", typeof(string));             //UserPhone2
            this.dtClient.Columns.Add("UserMovePhone1", typeof(string));         //UserMovePhone1
            this.dtClient.Columns.Add("UserMovePhone2", typeof(string));         //UserMovePhone2
            this.dtClient.Columns.Add("UserAddress1", typeof(string));           //UserAddress1
            this.dtClient.Columns.Add("UserAddress2", typeof(string));           //UserAddress2
            this.dtClient.Columns.Add("UserPostcode", typeof(string));           //UserPostcode
            this.dtClient.Columns.Add("UserEMail", typeof(string));              //UserEMail
            this.dtClient.Columns.Add("UserElseContact1", typeof(string));       //UserElseContact1
            this.dtClient.Columns.Add("UserElseContact2", typeof(string));       //UserElseContact2
            this.dtClient.Columns.Add("UserSSGroupName", typeof(string));        //UserSSGroupName
            this.dtClient.Columns.Add("UserSSGroupAddress", typeof(string));     //UserSSGroupAddress
            this.dtClient.Columns.Add("UserSSGroupPhone", typeof(string));       //UserSSGroupPhone
            this.dtClient.Columns.Add("UserLabourUnionID", typeof(string));      //UserLabourUnionID
            this.dtClient.Columns.Add("UserHeadship", typeof(string));           //UserHeadship
            this.dtClient.Columns.Add("UserPrecontractDate", typeof(string));    //UserPrecontractDate
            this.dtClient.Columns.Add("UserEnregisterDate", typeof(string));     //UserEnregisterDate
            this.dtClient.Columns.Add("UserBarCode", typeof(string));            //UserBarCode
            this.dtClient.Columns.Add("UserTJID", typeof(string));               //UserTJID
            this.dtClient.Columns.Add("UserTJDegree", typeof(string));           //UserTJDegree
            this.dtClient.Columns.Add("UserTJType", typeof(string));             //UserTJType
            this.dtClient.Columns.Add("UserTCType", typeof(string));             //UserTCType
            this.dtClient.Columns.Add("UserTCPrice", typeof(string));            //UserTCPrice
            this.dtClient.Columns.Add("UserFactOutlay", typeof(string));         //UserFactOutlay
            this.dtClient.Columns.Add("UserDiscount", typeof(string));           //UserDiscount
            this.dtClient.Columns.Add("UserOperation", typeof(string));          //UserOperation
            this.dtClient.Columns.Add("UserOperation_Code", typeof(string));          //UserOperation_Code
            this.dtClient.Columns.Add("UserEvaluateType", typeof(string));       //UserEvaluateType
            this.dtClient.Columns.Add("UserTJDateExtension", typeof(string));    //UserTJDateExtension
            this.dtClient.Columns.Add("UserIsAuditing", typeof(string));         //UserIsAuditing
            this.dtClient.Columns.Add("UserQueue", typeof(string));              //UserQueue
            this.dtClient.Columns.Add("UserRemark", typeof(string));             //UserRemark
            this.dtClient.Columns.Add("UserZJDate", typeof(string));             //UserZJDate
            this.dtClient.Columns.Add("UserZJDoctor", typeof(string));           //UserZJDoctor
            this.dtClient.Columns.Add("UserIsShow", typeof(string));           //UserIsShow
            this.dtClient.Columns.Add("Chushenyisheng", typeof(string));           //初审医生
            this.dtClient.Columns.Add("Zhongjianjielun", typeof(string));           //职业禁忌症
            this.dtClient.Columns.Add("Jiankangjianyi", typeof(string));           //职业病
        }
        /// <summary>
        /// 创建体检单检查项目数据表结构
        /// </summary>
        private void BuildItemTable()
        {
            // SetTjItem fills the result columns; summary, advice, diagnosis and blood rows use
            // only KsTypeID, ItemName, ItemCol1 and sometimes ItemCol2, leaving the rest DBNull.
            this.dtItem.Columns.Add("ItemID", typeof(string));                   //检查项ID
            this.dtItem.Columns.Add("KsTypeID", typeof(string));                 //对应科室ID
            this.dtItem.Columns.Add("ItemName", typeof(string));                 //检查项名称
            this.dtItem.Columns.Add("ItemCol1", typeof(string));                 //检查结果
            this.dtItem.Columns.Add("ItemCol2", typeof(string));                 //检查结果单位
            this.dtItem.Columns.Add("ItemCol3", typeof(string));                 //正常值范围
            this.dtItem.Columns.Add("ItemCol4", typeof(string));                 //结果标识
            this.dtItem.Columns.Add("ItemCol5", typeof(string));                 //辅助列
            this.dtItem.Columns.Add("ItemCol6", typeof(string));                 //辅助列
            this.dtItem.Columns.Add("ItemCol7", typeof(string));                 //辅助列
            this.dtItem.Columns.Add("ItemCol8", typeof(string));                 //辅助列
            this.dtItem.Columns.Add("ItemCol9", typeof(string));                 //辅助列
            this.dtItem.Columns.Add("ItemCol10", typeof(string));                 //辅助列
            this.dtItem.Columns.Add("ItemIsAbnormity", typeof(string));          //是否是异常值
            this.dtItem.Columns.Add("UserAssociatorGrade", typeof(string));      //体检者会员卡级别
            this.dtItem.Columns.Add("ItemIsShow", typeof(string));           //是否显示
            // Integer column; SetTjItem assigns string item IDs, which the DataRow converts to int
            // on assignment.
            this.dtItem.Columns.Add("Ietminfo1", typeof(int));           //顺序列
        }
        /// <summary>
        /// 创建体检单科室数据表结构
        /// </summary>
        private void BuildKsTable()
        {
            // String column that receives the integer autoKsID; dtItem.KsTypeID holds the same
            // value and serves as the join key.
            this.dtKs.Columns.Add("KsTypeID", typeof(string));                   //科室ID
            this.dtKs.Columns.Add("UserID", typeof(int));                        //体检者tjid
            this.dtKs.Columns.Add("KsClassName", typeof(string));                //科室所属类的名称
            this.dtKs.Columns.Add("KsClassID", typeof(string));                  //科室所属类的ID
            // Builders below write placement codes 0, 1, 2, 99, 100 or 101 here.
            this.dtKs.Columns.Add("KsIsNewPage", typeof(string));                //新页科室
            this.dtKs.Columns.Add("KsName", typeof(string));                     //科室名称
            // Builders here write 0, 1 or 2 for department sections and 3 for summary, advice and
            // diagnosis sections.
            this.dtKs.Columns.Add("KsType", typeof(string));                     //科室类型，01,02,03
            this.dtKs.Columns.Add("KsCheckDoc", typeof(string));                 //检查医生
            this.dtKs.Columns.Add("KsAuditingDoc", typeof(string));              //审核医生
            this.dtKs.Columns.Add("KsCheckDate", typeof(string));                //检查日期
            this.dtKs.Columns.Add("KsIsCheck", typeof(string));                  //是否检查
            this.dtKs.Columns.Add("KsIsShow", typeof(string));                  //是否显示
            this.dtKs.Columns.Add("KsNodule", typeof(string));                   //诊断内容
            // Only department sections from SetTjKs fill this, with the department's ksnameid.
            this.dtKs.Columns.Add("Ksinfo1", typeof(string));                   //辅助列
        }
        /// <summary>
        /// 创建体检单附加表数据表结构
        /// </summary>
        private void BuildPictureTable()
        {
            // Per image type, the row named 检查图像 carries up to nine pictures with their count in
            // Number, and the other two rows carry text in ItemCol1 with Number 0.
            this.dtPicture.Columns.Add("FuJiaBiaoID", typeof(int));              //附加表ID
            this.dtPicture.Columns.Add("UserID", typeof(int));                   //体检者ID
            this.dtPicture.Columns.Add("IsShow", typeof(int));                   //是否显示
            this.dtPicture.Columns.Add("BiaoName", typeof(string));                //附加表名称
            this.dtPicture.Columns.Add("Name", typeof(string));                  //检查记录名称
            this.dtPicture.Columns.Add("ItemCol1", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("ItemCol2", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("ItemCol3", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("ItemCol4", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("ItemCol5", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("ItemCol6", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("Number", typeof(int));                   //存储附加表中存储的图片数量
            this.dtPicture.Columns.Add("Picture1", typeof(Byte[]));              //存储图片1
            this.dtPicture.Columns.Add("Picture2", typeof(Byte[]));
            this.dtPicture.Columns.Add("Picture3", typeof(Byte[]));
            this.dtPicture.Columns.Add("Picture4", typeof(Byte[]));
            this.dtPicture.Columns.Add("Picture5", typeof(Byte[]));
            this.dtPicture.Columns.Add("Picture6", typeof(Byte[]));
            this.dtPicture.Columns.Add("Picture7", typeof(Byte[]));              //存储图片7
            this.dtPicture.Columns.Add("Picture8", typeof(Byte[]));
            this.dtPicture.Columns.Add("Picture9", typeof(Byte[]));//固定9张，用户在打印时可以选择多张还是单张打印    //存储图片9
            this.dtPicture.Columns.Add("Info1", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("Info2", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("Info3", typeof(string));              //辅助列
            this.dtPicture.Columns.Add("Info4", typeof(string));              //辅助列  存储生成时间
            this.dtPicture.Columns.Add("Info5", typeof(string));              //辅助列   存储操作人
        }

        /// <summary>
        /// 构造体检单的机构信息表，包含体检单抬头、体检单尾部，xml、备注信息，包括抬头固定信息
        /// </summary>
        private void SetZyd_Hospital_Info()
        {
            // Settings object supplying the header, footer and display texts written below.
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            string sqlGetHospitalInfo = "select  HOSPITAL_ID , HOSPITAL_NAME , PYM , ADDRESS , CITY_CODE , CITY_NAME , AREA_NAME , AREA_CODE , CITY_ID , AREA_ID , TJPHONE , ZJPHONE , HEALPHONE , FAX , MEMO from v_hospital_info where HOSPITAL_ID = " + hospitalID + "";
            DataSet dsHospital = new DataSet();
            // Only the first matching hospital row is used.
            dsHospital = oda.ExecuteDataset(CommandType.Text, sqlGetHospitalInfo);
            DataRow drHospitalInfo = dtHospital.NewRow();//在机构信息表中创建一行
            drHospitalInfo["HospitalID"] = hospitalID;
            if (dsHospital.Tables[0].Rows.Count > 0)//判断是否查询到机构数据
            {
                drHospitalInfo["HospitalName"] = dsHospital.Tables[0].Rows[0]["HOSPITAL_NAME"].ToString();
                drHospitalInfo["HospitalAddress"] = dsHospital.Tables[0].Rows[0]["ADDRESS"].ToString();
                drHospitalInfo["HospitalPhone1"] = dsHospital.Tables[0].Rows[0]["TJPHONE"].ToString();
                drHospitalInfo["HospitalPhone2"] = dsHospital.Tables[0].Rows[0]["ZJPHONE"].ToString();
                drHospitalInfo["HospitalPhone3"] = dsHospital.Tables[0].Rows[0]["HEALPHONE"].ToString();
                drHospitalInfo["HospitalFax1"] = dsHospital.Tables[0].Rows[0]["FAX"].ToString();
                drHospitalInfo["HospitalMemo"] = dsHospital.Tables[0].Rows[0]["MEMO"].ToString();
            }
            else//如果未查询到机构数据
            {
                // Blank strings rather than DBNull are written when the hospital row is missing,
                // so the report sees empty text in these columns.
                drHospitalInfo["HospitalName"] = "";
                drHospitalInfo["HospitalAddress"] = "";
                drHospitalInfo["HospitalPhone1"] = "";
                drHospitalInfo["HospitalPhone2"] = "";
                drHospitalInfo["HospitalPhone3"] = "";
                drHospitalInfo["HospitalFax1"] = "";
                drHospitalInfo["HospitalMemo"] = "";
            }
            // This reads the logo from the row with hospital_id 1, whatever hospitalID is set to.
            // A missing row or a null logo leaves the logo column empty.
            string sqlHospitalLogo = "select logo from kh_hospital where hospital_id=1";
            DataTable dtLogo = query.GetTable(sqlHospitalLogo);
            if (dtLogo.Rows.Count > 0 && !Convert.IsDBNull(dtLogo.Rows[0]["logo"]))
            {
                drHospitalInfo["HospitalElsePhoto1"] = (Byte[])dtLogo.Rows[0]["logo"];
            }
            // Header, footer and display texts come from settings whether or not the hospital row
            // was found.
            drHospitalInfo["HospitalTJHeaderName1"] = bf.Get_YGTJWJTXX();//从数据库获取体检单抬头头尾
            drHospitalInfo["HospitalTJHeaderName2"] =  bf.Get_YGTJWJTXXFu();
            drHospitalInfo["HospitalTJFooterName1"] = bf.Get_YGTJWJWXX();//从数据库获取体检单抬头尾尾
            drHospitalInfo["HospitalTJFooterName2"] = bf.Get_YGTJWJWXXF();
            drHospitalInfo["HospitalZJHeaderName1"] = bf.Get_YGZJWJTXX();//从数据库获取主检单抬头头尾
            drHospitalInfo["HospitalZJHeaderName2"] = bf.Get_YGZJWJTXXF();
            drHospitalInfo["HospitalZjFooterName1"] = bf.Get_YGZJWJWXXX();//从数据库获取主检单抬头尾尾
            drHospitalInfo["HospitalZjFooterName2"] = bf.Get_YGZJWJWXXXF();
            drHospitalInfo["Info1"] = bf.GET_ZhuJian_ShowVenerability();
            drHospitalInfo["Info2"] = bf.GET_ZhuJian_ShowSalute();
            drHospitalInfo["Info3"] = bf.GET_ZhuJian_ShowNarrate();
            drHospitalInfo["Dayinzhuangtai"] = printType;

            this.dtHospital.Rows.Add(drHospitalInfo);
        }
        /// <summary>
        /// 构造体检单个人信息表
        /// </summary>
        /// <param name="userid">体检者ID</param>
        /// <param name="regid">体检登记ID</param>
        /// <param name="reportType">体检报表类型</param>
        private void SetZyd_User_Info(int userid, int regid, int reportType)
        {
            //查询个人基础信息
            string sql = "select CID,CCODE,NAME,BIRTHDAY,SEX_NAME,CLIENT_USE_STATE_NAME,MARRIAGE_TYPE_NAME,COUNTRY_TYPE_NAME,NATION_TYPE_NAME,ADDRESS,IDENTITY_CARD,CLASS_NAME,GROUP_NAME,group_id from v_client_base_info t where cid = " + userid + "";
            // One DataSet variable is reused for every query below; each query replaces it and
            // only its first table is read.
            DataSet dsClientBaseInfo = new DataSet();
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);

            // The row is filled across all the queries and added to dtClient only at the end, so a
            // later query overwrites any column an earlier one set.
            DataRow drClientBaseInfo = dtClient.NewRow();
            // Set before the base-info check, so UserIsShow is filled even when the client record
            // is missing.
            drClientBaseInfo["UserIsShow"] = reportType;
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                // UserID and HospitalID are written only inside this branch, so a missing base
                // record leaves both null.
                drClientBaseInfo["UserID"] = userid;
                // The column name differs in case from the declared HospitalID; the
                // DataColumnCollection lookup falls back to a case-insensitive match, so this
                // fills HospitalID.
                drClientBaseInfo["HosPitalID"] = hospitalID;
                drClientBaseInfo["UserName"] = dsClientBaseInfo.Tables[0].Rows[0]["NAME"].ToString();
                drClientBaseInfo["UserSex"] = dsClientBaseInfo.Tables[0].Rows[0]["SEX_NAME"].ToString();
                // Holds the birthday only until the registration query below replaces it with
                // REG_AGE when that row exists.
                drClientBaseInfo["UserAge"] = dsClientBaseInfo.Tables[0].Rows[0]["BIRTHDAY"].ToString();
                drClientBaseInfo["UserMarriage"] = dsClientBaseInfo.Tables[0].Rows[0]["MARRIAGE_TYPE_NAME"].ToString();
                drClientBaseInfo["UserFolk"] = dsClientBaseInfo.Tables[0].Rows[0]["NATION_TYPE_NAME"].ToString();
                drClientBaseInfo["UserSSCountry"] = dsClientBaseInfo.Tables[0].Rows[0]["COUNTRY_TYPE_NAME"].ToString();
                drClientBaseInfo["UserAddress1"] = dsClientBaseInfo.Tables[0].Rows[0]["ADDRESS"].ToString();
                drClientBaseInfo["UserCard"] = dsClientBaseInfo.Tables[0].Rows[0]["IDENTITY_CARD"].ToString();
                drClientBaseInfo["UserTJID"] = dsClientBaseInfo.Tables[0].Rows[0]["CCODE"].ToString();
                drClientBaseInfo["UserAssociatorGrade"] = dsClientBaseInfo.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                // A null group_id leaves UserSSGroupName empty; otherwise a database function
                // supplies the group's full name for it.
                if (dsClientBaseInfo.Tables[0].Rows[0]["group_id"] != DBNull.Value)
                {
                    int groupId = System.Convert.ToInt32(dsClientBaseInfo.Tables[0].Rows[0]["group_id"]);
                    string groupName = query.GetScalar("select get_group_all_name_by_id(" + groupId + ") as group_all_name from dual");
                    drClientBaseInfo["UserSSGroupName"] = groupName;
                }
            }

            //查询个人联系方式，获取手机与座机号码
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 1";
            // Contact type 1 fills the two mobile columns and type 2 the two landline columns;
            // only the first two rows of each type are used and further rows are ignored.
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserMovePhone1"] = dsClientBaseInfo.Tables[0].Rows[0]["CONTENT"].ToString();
                if (dsClientBaseInfo.Tables[0].Rows.Count > 1)
                {
                    drClientBaseInfo["UserMovePhone2"] = dsClientBaseInfo.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 2";
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserPhone1"] = dsClientBaseInfo.Tables[0].Rows[0]["CONTENT"].ToString();
                if (dsClientBaseInfo.Tables[0].Rows.Count > 1)
                {
                    drClientBaseInfo["UserPhone2"] = dsClientBaseInfo.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            //查询个人email
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 3";
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserEMail"] = dsClientBaseInfo.Tables[0].Rows[0]["CONTENT"].ToString();
            }

            //查询Postcode
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 4";
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserPostcode"] = dsClientBaseInfo.Tables[0].Rows[0]["CONTENT"].ToString();
            }


            //查询工会信息
            sql = "select CID,CCODE,CLIENT_CERTIFICATE_TYPE_ID,CLIENT_CERTIFICATE_TYPE_NAME,CERTIFICATE_CODE from v_client_certificate_info t where cid = " + userid + " and CLIENT_CERTIFICATE_TYPE_ID= 2";
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserLabourUnionID"] = dsClientBaseInfo.Tables[0].Rows[0]["CERTIFICATE_CODE"].ToString();
            }

            //查询职务
            sql = "select CID,CCODE,INFO_TYPE_ID,INFO_TYPE_NAME,EXT_INFO_CONTENT from v_client_ext_info_info t where cid = " + userid + " and INFO_TYPE_ID= 2";
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserHeadship"] = dsClientBaseInfo.Tables[0].Rows[0]["EXT_INFO_CONTENT"].ToString();
            }
            //查询体检者登记信息
            sql = "select CID,CCODE,NAME,BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES,REG_AGE,AUDITING_STATE_NAME,create_time,trade_type_name,check_type,working_age from V_CLIENT_TJ_REGIST_INFO_ZYB t where cid = " + userid + " and REG_ID= " + regid + "";
            // The registration row for this cid and regid overrides UserAge with the age at
            // registration and puts the working age into UserPrecontractDate, which the check-main
            // query below can overwrite again.
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserBarCode"] = dsClientBaseInfo.Tables[0].Rows[0]["BARCODE"].ToString();
                drClientBaseInfo["UserAge"] = dsClientBaseInfo.Tables[0].Rows[0]["REG_AGE"].ToString();
                drClientBaseInfo["UserTJDegree"] = dsClientBaseInfo.Tables[0].Rows[0]["CHECK_TIMES"].ToString();
                drClientBaseInfo["UserDiscount"] = dsClientBaseInfo.Tables[0].Rows[0]["DISCOUNT"].ToString();
                drClientBaseInfo["UserIsAuditing"] = dsClientBaseInfo.Tables[0].Rows[0]["AUDITING_STATE_NAME"].ToString();
                drClientBaseInfo["UserEnregisterDate"] = dsClientBaseInfo.Tables[0].Rows[0]["create_time"].ToString();// create_time
                drClientBaseInfo["UserPrecontractDate"] = dsClientBaseInfo.Tables[0].Rows[0]["WORKING_AGE"].ToString();
                drClientBaseInfo["UserEvaluateType"] = dsClientBaseInfo.Tables[0].Rows[0]["CHECK_TYPE"].ToString();
                drClientBaseInfo["UserAlias"] = dsClientBaseInfo.Tables[0].Rows[0]["trade_type_name"].ToString();
            }
            //查询体检登记办理人
            sql = "select * from tj_reg_clerk where reg_id="+regid;
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserOperation"] = dsClientBaseInfo.Tables[0].Rows[0]["CLERK_NAME"].ToString();
                drClientBaseInfo["UserOperation_Code"] = dsClientBaseInfo.Tables[0].Rows[0]["CLERK_CODE"].ToString();
            }

            //查询体检时间
            sql = "select to_char(state_time,'yyyy-mm-dd')as state_time,to_char(end_time,'yyyy-mm-dd') as end_time from v_tj_date_range t  where reg_id=" + regid;
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                // Start and end are joined with no separator, so two yyyy-mm-dd values give one
                // 20-character string.
                drClientBaseInfo["UserTJDateExtension"] = dsClientBaseInfo.Tables[0].Rows[0]["STATE_TIME"].ToString() + dsClientBaseInfo.Tables[0].Rows[0]["END_TIME"].ToString();
            }

            //查询分检信息
            sql = "select * from v_reg_check_main_base_info_zs t where reg_id=" + regid;
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["UserZJDate"] = dsClientBaseInfo.Tables[0].Rows[0]["mc_date"].ToString();
                drClientBaseInfo["UserZJDoctor"] = dsClientBaseInfo.Tables[0].Rows[0]["worker_name"].ToString();
                // Replaces the working age set from the registration view whenever this view
                // returns a row.
                drClientBaseInfo["UserPrecontractDate"] = dsClientBaseInfo.Tables[0].Rows[0]["arrangeDate"].ToString();//预约告知地点
            }

            //查询套餐名称
            drClientBaseInfo["UserTCType"] = query.GetScalar("select meal_name from v_fendavio_tj_reg where reg_id = " + regid);

            //查询初审医生
            sql = "select real_name from ZJ_MAIN_CHECK,jb_worker_lst where ZJ_MAIN_CHECK.CHUSHEN_BY=jb_worker_lst.worker_id and reg_id="+regid;
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if(dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                drClientBaseInfo["Chushenyisheng"] = dsClientBaseInfo.Tables[0].Rows[0]["real_name"].ToString();
            }
            else
            {
                // An empty string rather than DBNull is written when no first reviewer is found.
                drClientBaseInfo["Chushenyisheng"] = "";
            }
            //查询职业病结论
            sql = "select 鉴定医生,create_time,职业病名称 from v_zyb_whys_zyb where reg_id="+regid;
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                string Jiankangjianyi = "";
                // Doctor and time come from the first row only; disease names from all rows are
                // joined with a trailing space each, so rows A and B give "A B ".
                drClientBaseInfo["UserElseContact1"] = dsClientBaseInfo.Tables[0].Rows[0]["鉴定医生"].ToString();
                drClientBaseInfo["UserElseContact2"] = dsClientBaseInfo.Tables[0].Rows[0]["CREATE_TIME"].ToString();
                for (int i = 0; i < dsClientBaseInfo.Tables[0].Rows.Count; i++)
                {
                    Jiankangjianyi = Jiankangjianyi + dsClientBaseInfo.Tables[0].Rows[i]["职业病名称"].ToString() + " ";
                }
                drClientBaseInfo["Jiankangjianyi"] = Jiankangjianyi;
            }
            //查询疑似职业病
            sql = "select 疑似职业病名称 from v_zyb_whys_yszyb where reg_id="+ regid;
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                // Same trailing-space join as above, here for the suspected disease names.
                string UserTJType = "" ;
                for(int i = 0; i < dsClientBaseInfo.Tables[0].Rows.Count; i++)
                {
                    UserTJType = UserTJType + dsClientBaseInfo.Tables[0].Rows[i]["疑似职业病名称"].ToString() + " ";
                }
                drClientBaseInfo["UserTJType"] = UserTJType;
            }
            //查询职业禁忌症
            sql = "select 职业禁忌症 from v_zyb_zyjj_zyjjz t where reg_id="+regid;
            dsClientBaseInfo = oda.ExecuteDataset(CommandType.Text, sql);
            if (dsClientBaseInfo.Tables[0].Rows.Count > 0)
            {
                // Same trailing-space join, here for the contraindications.
                string Zhongjianjielun = "";
                for(int i = 0;i< dsClientBaseInfo.Tables[0].Rows.Count; i++)
                {
                    Zhongjianjielun = Zhongjianjielun + dsClientBaseInfo.Tables[0].Rows[i]["职业禁忌症"].ToString() + " ";
                }
                drClientBaseInfo["Zhongjianjielun"] = Zhongjianjielun;
            }



            //查询用户照片
            sql = "select PHOTO from KH_PHOTO where cid="+userid;
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                // The first row's PHOTO is cast straight to a byte array, so that column has to
                // hold binary data for the cast to succeed.
                drClientBaseInfo["UserPhoto"] = (Byte[])dt.Rows[0]["PHOTO"];
            }

            //检查结果对比
            drClientBaseInfo["UserRemark"] = "0";
            if (this.isNeedLastResult)
            {
                // For a registration with check_times 3, the subquery picks the same cid's
                // registration with check_times 2; the first visit has no match and leaves "0".
                string sqlCX = @" select reg_id,item_id,check_rusult from tj_check_item where reg_id = (select  b.reg_id from tj_regist a, tj_regist b where a.cid = b.cid and a.reg_id = " + regid + "  and b.check_times = a.check_times-1) ";
                DataTable dtCX = this.query.GetTable(sqlCX);
                if (dtCX.Rows.Count > 0)
                {
                    drClientBaseInfo["UserRemark"] = "1";
                }
            }
            this.dtClient.Rows.Add(drClientBaseInfo);
        }
        /// <summary>
        /// 构造体检单科室数据表
        /// </summary>
        /// <param name="userid">体检者ID</param>
        /// <param name="regID">体检登记ID</param>
        public void SetTjKs(int userid, int regID)
        {
            // The three category IDs are looked up by name on every call, and each query has to
            // return a row because Rows[0] is read without a check.
            string sqlitem = "select Get_ItemID_By_ItemName('临床')as itemid from dual";
            DataTable dt = new QueryBF().GetTable(sqlitem);
            this.lcID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            sqlitem = "select Get_ItemID_By_ItemName('物理')as itemid from dual";
            dt = new QueryBF().GetTable(sqlitem);
            this.fzID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            sqlitem = "select Get_ItemID_By_ItemName('实验室')as itemid from dual";
            dt = new QueryBF().GetTable(sqlitem);
            this.sysID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            // Departments of this registration in report-place order; each becomes one or more
            // sections, one per doctor found below.
            string sql = "select distinct ksnameid, ksname,kstypeid,ksreport_place  from V_KH_CHECK_SUMMARY_FOR_BAOBIAO   where reg_id = " + regID + "order by ksreport_place";
            DataTable dtItem = new QueryBF().GetTable(sql);
            // dtType's row count decides page placement below, and its rows are in ascending
            // kstypeid order, which the two-category rule relies on.
            string sqlType = "select distinct kstypeid from V_KH_CHECK_SUMMARY_FOR_BAOBIAO  where reg_id = " + regID + " order by kstypeid";
            DataTable dtType = this.query.GetTable(sqlType);
            for (int j = 0; j < dtItem.Rows.Count; j++)
            {
                //判断是否打印申请单
                bool isPrint = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(dtItem.Rows[j]["ksnameid"]), 3);
                if (!isPrint)
                {
                    continue;
                }
                int ksnameid = StaticTool.ToInt(dtItem.Rows[j]["ksnameid"]);

                // Doctors who modified this department's item results; when none exist, the
                // summary view supplies the doctors instead.
                string sqlKsSummary = "select distinct modify_by_id,modify_by,create_by from V_KH_CHECK_ITEMS_FOR_BAOBIAO  where reg_id = " + regID + " and ksnameid = " + ksnameid + "";
                DataTable dtKsSummary = this.query.GetTable(sqlKsSummary);
                if (dtKsSummary.Rows.Count <= 0)//如果科室综述表中没有信息，则通过检查项现场表查找，查可能有多个审核医生的id，依次构建数据插入
                {
                    string sqlKsSummary2 = "select distinct modify_by,modify_by_name,create_by_name from V_TJ_KS_SUMMARY_BaoBiao where reg_id = " + regID + " and ksnameid = " + ksnameid + "";
                    DataTable dtKsSummary2 = this.query.GetTable(sqlKsSummary2);
                    for (int i = 0; i < dtKsSummary2.Rows.Count; i++)
                    {
                        // In the summary view modify_by is the worker ID and the names sit in
                        // separate columns, unlike the item view where modify_by is the name.
                        int modify_by = System.Convert.ToInt32(dtKsSummary2.Rows[i]["modify_by"]);
                        string modifyName = dtKsSummary2.Rows[i]["modify_by_name"].ToString();
                        string createName = dtKsSummary2.Rows[i]["create_by_name"].ToString();
                        // The worker's depa_id comes back as a string from GetScalar and is
                        // compared with "6" when the doctor columns are filled.
                        string sqlDepaID = @"select depa_id from jb_worker_lst t where worker_id =" + System.Convert.ToInt32(dtKsSummary2.Rows[i]["modify_by"].ToString().Trim());
                        //根据科室编号获得医生所属科室如果该科室系统科室库编号位6则不需要医生审核，审核者姓名字段，将创建者姓名传给审核者，审核者传空串
                        string depaID = this.query.GetScalar(sqlDepaID);
                        DataRow dr = this.dtKs.NewRow();
                        // The counter rises before the row is built and SetTjItem reads it after
                        // the row is added, so the section's items carry this KsTypeID.
                        this.autoKsID = this.autoKsID + 1;
                        dr["KsTypeID"] = autoKsID;
                        dr["Ksinfo1"] = ksnameid;
                        dr["UserID"] = userid.ToString();
                        int kstypeid = System.Convert.ToInt32(dtItem.Rows[j]["kstypeid"]);
                        dr["KsClassName"] = this.query.GetScalar("select item_name from xm_item where item_id = " + kstypeid);
                        // temp starts as the category code, 2 clinical, 3 physical, 4 laboratory
                        // or 0 for any other kstypeid, and is written to KsClassID before the note
                        // check can change it.
                        int temp = 0;
                        if (kstypeid == lcID)
                        {
                            temp = 2;
                        }
                        else if (kstypeid == fzID)
                        {
                            temp = 3;
                        }
                        else if (kstypeid == sysID)
                        {
                            temp = 4;
                        }
                        dr["KsClassID"] = temp;
                        // Placement: one category gives 100; two categories put clinical at 1,
                        // physical at 1 when its ID is the smaller of the two and 99 otherwise,
                        // laboratory at 99; three give clinical 1, physical 0, laboratory 99;
                        // other cases keep 1. Example: with only physical ID 3 and laboratory ID 8
                        // present, physical sorts first and gets 1.
                        int place = 1;
                        if (dtType.Rows.Count == 1)//类型只有一种，放在10页
                        {
                            place = 100;
                        }
                        if (dtType.Rows.Count == 2)//类型有两种，临床放在一页，其他放在一起，或者大类ID和其中显示分类名称一列相同放在一起
                        {
                            if (kstypeid == lcID)
                            {
                                place = 1;
                            }
                            else
                            {
                                if (kstypeid == fzID)
                                {
                                    if (System.Convert.ToInt32(dtType.Rows[0][0]) == fzID)
                                    {
                                        place = 1;
                                    }
                                    else
                                    {
                                        place = 99;
                                    }
                                }
                                else if (kstypeid == sysID)
                                {
                                    place = 99;
                                }
                            }
                        }
                        if (dtType.Rows.Count == 3)//类型有3种，分别对应放置
                        {
                            if (kstypeid == lcID)
                            {
                                place = 1;
                            }
                            else
                            {
                                if (kstypeid == fzID)
                                {
                                    place = 0;
                                }
                                else if (kstypeid == sysID)
                                {
                                    place = 99;
                                }
                            }
                        }
                        dr["KsIsNewPage"] = place;
                        dr["KsName"] = (dtItem.Rows[j]["ksname"]).ToString();

                        int temp2 = 0;
                        // A type 7 note on the department switches temp to 1 after KsClassID was
                        // already written, so it changes KsType but leaves KsClassID at the
                        // category code.
                        DataTable dtNode = this.query.GetTable("select * from xm_item_node_type where item_id = " + ksnameid + "and note_meaning_type_id = 7");
                        if (dtNode.Rows.Count > 0)
                        {
                            temp = 1;
                        }
                        // KsType becomes 1 for temp 1 or 4, 2 for temp 2 or 3, and stays 0
                        // otherwise.
                        switch (temp)
                        {
                            case 1:     //室属
                                {
                                    temp2 = 1;
                                    break;
                                }
                            case 2:     //临床
                            case 3:     //辅助
                                {
                                    temp2 = 2;
                                    break;
                                }
                            case 4:     //实验室
                                {
                                    temp2 = 1;
                                    break;
                                }
                            default:
                                break;
                        }
                        dr["KsType"] = temp2;
                        // On this path all branches assign doctors alike: depa_id "6" puts the
                        // modifier in KsCheckDoc and the creator in KsAuditingDoc, any other value
                        // leaves KsCheckDoc empty and puts the modifier in KsAuditingDoc.
                        if (temp2 == 1)
                        {
                            if (kstypeid == lcID)
                            {
                                if (depaID.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modifyName;
                                    dr["KsAuditingDoc"] = createName;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modifyName;
                                }
                            }
                            else
                            {
                                if (depaID.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modifyName;
                                    dr["KsAuditingDoc"] = createName;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modifyName;
                                }
                            }
                        }
                        else
                        {
                            if (depaID.Equals("6"))
                            {
                                dr["KsCheckDoc"] = modifyName;
                                dr["KsAuditingDoc"] = createName;
                            }
                            else
                            {
                                dr["KsCheckDoc"] = "";
                                dr["KsAuditingDoc"] = modifyName;
                            }
                        }
                        // Earliest modification time of the department's summary rows, stored as
                        // the string GetScalar returns.
                        string temp3 = query.GetScalar("select min(modify_time)  from v_tj_ks_summary_baobiao where ksnameid = " + ksnameid + " and reg_id = " + regID);
                        dr["KsCheckDate"] = temp3;
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        // The summary text is limited to rows of this department written by this
                        // doctor.
                        dr["KsNodule"] = GetKsSumByKsAndDoc(regID, ksnameid, modify_by);
                        this.dtKs.Rows.Add(dr);
                        //构造体检report_item表
                        SetTjItem(regID, ksnameid, modify_by);
                    }
                }
                else//如果有科室综述信息，依次构建
                {
                    // Main path: one section per distinct doctor row on the item view, then
                    // summary-only doctors in the loop after it.
                    for (int i = 0; i < dtKsSummary.Rows.Count; i++)
                    {
                        int modify_by = System.Convert.ToInt32(dtKsSummary.Rows[i]["modify_by_id"]);
                        string modifyName = dtKsSummary.Rows[i]["modify_by"].ToString();
                        string createName = dtKsSummary.Rows[i]["create_by"].ToString();
                        string sqlDepaID = @"select depa_id from jb_worker_lst t where worker_id =" + System.Convert.ToInt32(dtKsSummary.Rows[i]["modify_by_id"].ToString().Trim());
                        //根据科室编号获得医生所属科室如果该科室系统科室库编号位6则不需要医生审核，审核者姓名字段，将创建者姓名传给审核者，审核者传空串
                        string depaID = this.query.GetScalar(sqlDepaID);
                        DataRow dr = this.dtKs.NewRow();
                        this.autoKsID = this.autoKsID + 1;
                        dr["KsTypeID"] = autoKsID;
                        dr["Ksinfo1"] = ksnameid;
                        dr["UserID"] = userid.ToString();
                        int kstypeid = System.Convert.ToInt32(dtItem.Rows[j]["kstypeid"]);
                        dr["KsClassName"] = this.query.GetScalar("select item_name from xm_item where item_id = " + kstypeid);
                        // Same category code, placement and KsType rules as the fallback loop
                        // above.
                        int temp = 0;
                        if (kstypeid == lcID)
                        {
                            temp = 2;
                        }
                        else if (kstypeid == fzID)
                        {
                            temp = 3;
                        }
                        else if (kstypeid == sysID)
                        {
                            temp = 4;
                        }
                        dr["KsClassID"] = temp;
                        int place = 1;
                        if (dtType.Rows.Count == 1)//类型只有一种，放在10页
                        {
                            place = 100;
                        }
                        if (dtType.Rows.Count == 2)//类型有两种，临床放在一页，其他放在一起，或者大类ID和其中显示分类名称一列相同放在一起
                        {
                            if (kstypeid == lcID)
                            {
                                place = 1;
                            }
                            else
                            {
                                if (kstypeid == fzID)
                                {
                                    if (System.Convert.ToInt32(dtType.Rows[0][0]) == fzID)
                                    {
                                        place = 1;
                                    }
                                    else
                                    {
                                        place = 99;
                                    }
                                }
                                else if (kstypeid == sysID)
                                {
                                    place = 99;
                                }
                            }
                        }
                        if (dtType.Rows.Count == 3)//类型有3种，分别对应放置
                        {
                            if (kstypeid == lcID)
                            {
                                place = 1;
                            }
                            else
                            {
                                if (kstypeid == fzID)
                                {
                                    place = 0;
                                }
                                else if (kstypeid == sysID)
                                {
                                    place = 99;
                                }
                            }
                        }
                        dr["KsIsNewPage"] = place;
                        dr["KsName"] = (dtItem.Rows[j]["ksname"]).ToString();

                        int temp2 = 0;
                        DataTable dtNode = this.query.GetTable("select * from xm_item_node_type where item_id = " + ksnameid + "and note_meaning_type_id = 7");
                        if (dtNode.Rows.Count > 0)
                        {
                            temp = 1;
                        }
                        switch (temp)
                        {
                            case 1:     //室属
                                {
                                    temp2 = 1;
                                    break;
                                }
                            case 2:     //临床
                            case 3:     //辅助
                                {
                                    temp2 = 2;
                                    break;
                                }
                            case 4:     //实验室
                                {
                                    temp2 = 1;
                                    break;
                                }
                            default:
                                break;
                        }
                        dr["KsType"] = temp2;
                        if (temp2 == 1)
                        {
                            if (kstypeid == lcID)
                            {
                                if (depaID.Equals("6") )
                                {
                                    dr["KsCheckDoc"] = modifyName;
                                    dr["KsAuditingDoc"] = createName;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modifyName;
                                }
                            }
                            else
                            {
                                // Only on this path does a KsType 1 non-clinical department at
                                // depa_id "6" take KsCheckDoc from the item rows' creator for this
                                // doctor and put the modifier in KsAuditingDoc.
                                if (depaID.Equals("6"))
                                {
                                    string sqlCaonCHeck = "select create_by from V_KH_CHECK_ITEMS_FOR_BAOBIAO where  reg_id = " + regID + " and ksnameid = " + ksnameid + "and modify_by_id = " + modify_by;
                                    string name = query.GetScalar(sqlCaonCHeck);
                                    dr["KsCheckDoc"] = name;
                                    dr["KsAuditingDoc"] = modifyName;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modifyName;
                                }
                            }
                        }
                        else
                        {
                            if (depaID.Equals("6"))
                            {
                                dr["KsCheckDoc"] = modifyName;
                                dr["KsAuditingDoc"] = createName;
                            }
                            else
                            {
                                dr["KsCheckDoc"] = "";
                                dr["KsAuditingDoc"] = modifyName;
                            }
                        }
                        // On this path the check date comes from v_kh_check_items_report instead
                        // of the summary view.
                        string temp3 = query.GetScalar("select min(modify_time)  from v_kh_check_items_report where ksnameid = " + ksnameid + " and reg_id = " + regID);
                        dr["KsCheckDate"] = temp3;
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dr["KsNodule"] = GetKsSumByKsAndDoc(regID, ksnameid, modify_by);
                        this.dtKs.Rows.Add(dr);
                        // Items for this doctor follow their section directly, before the next
                        // doctor raises autoKsID.
                        SetTjItem(regID, ksnameid, modify_by);
                    }
                    //放入科室综述中脱审核的医生
                    string sqlKsSummary2 = "select distinct modify_by,modify_by_name,create_by_name from V_TJ_KS_SUMMARY_BaoBiao where reg_id = " + regID + " and ksnameid = " + ksnameid + "";
                    DataTable dtKsSummary2 = this.query.GetTable(sqlKsSummary2);
                    for (int i = 0; i < dtKsSummary2.Rows.Count; i++)
                    {
                        int modify_by = System.Convert.ToInt32(dtKsSummary2.Rows[i]["modify_by"]);
                        // Doctors already covered by the item-view loop are skipped, so a doctor
                        // present in both views is not given an extra summary-only section.
                        string checkSql = "select distinct modify_by_id,modify_by from V_KH_CHECK_ITEMS_FOR_BAOBIAO  where reg_id = " + regID + " and ksnameid = " + ksnameid + " and modify_by_id="+modify_by;
                        DataTable dtCheck = this.query.GetTable(checkSql);
                        if (dtCheck.Rows.Count > 0)
                        {
                            continue;
                        }
                        string modifyName = dtKsSummary2.Rows[i]["modify_by_name"].ToString();
                        string createName = dtKsSummary2.Rows[i]["create_by_name"].ToString();
                        string sqlDepaID = @"select depa_id from jb_worker_lst t where worker_id =" + System.Convert.ToInt32(dtKsSummary2.Rows[i]["modify_by"].ToString().Trim());
                        //根据科室编号获得医生所属科室如果该科室系统科室库编号位6则不需要医生审核，审核者姓名字段，将创建者姓名传给审核者，审核者传空串
                        string depaID = this.query.GetScalar(sqlDepaID);
                        DataRow dr = this.dtKs.NewRow();
                        this.autoKsID = this.autoKsID + 1;
                        dr["KsTypeID"] = autoKsID;
                        dr["Ksinfo1"] = ksnameid;
                        dr["UserID"] = userid.ToString();
                        int kstypeid = System.Convert.ToInt32(dtItem.Rows[j]["kstypeid"]);
                        dr["KsClassName"] = this.query.GetScalar("select item_name from xm_item where item_id = " + kstypeid);
                        // Same category code, placement, KsType and doctor rules as the fallback
                        // loop; only the set of doctors differs.
                        int temp = 0;
                        if (kstypeid == lcID)
                        {
                            temp = 2;
                        }
                        else if (kstypeid == fzID)
                        {
                            temp = 3;
                        }
                        else if (kstypeid == sysID)
                        {
                            temp = 4;
                        }
                        dr["KsClassID"] = temp;
                        int place = 1;
                        if (dtType.Rows.Count == 1)//类型只有一种，放在10页
                        {
                            place = 100;
                        }
                        if (dtType.Rows.Count == 2)//类型有两种，临床放在一页，其他放在一起，或者大类ID和其中显示分类名称一列相同放在一起
                        {
                            if (kstypeid == lcID)
                            {
                                place = 1;
                            }
                            else
                            {
                                if (kstypeid == fzID)
                                {
                                    if (System.Convert.ToInt32(dtType.Rows[0][0]) == fzID)
                                    {
                                        place = 1;
                                    }
                                    else
                                    {
                                        place = 99;
                                    }
                                }
                                else if (kstypeid == sysID)
                                {
                                    place = 99;
                                }
                            }
                        }
                        if (dtType.Rows.Count == 3)//类型有3种，分别对应放置
                        {
                            if (kstypeid == lcID)
                            {
                                place = 1;
                            }
                            else
                            {
                                if (kstypeid == fzID)
                                {
                                    place = 0;
                                }
                                else if (kstypeid == sysID)
                                {
                                    place = 99;
                                }
                            }
                        }
                        dr["KsIsNewPage"] = place;
                        dr["KsName"] = (dtItem.Rows[j]["ksname"]).ToString();

                        int temp2 = 0;
                        DataTable dtNode = this.query.GetTable("select * from xm_item_node_type where item_id = " + ksnameid + "and note_meaning_type_id = 7");
                        if (dtNode.Rows.Count > 0)
                        {
                            temp = 1;
                        }
                        switch (temp)
                        {
                            case 1:     //室属
                                {
                                    temp2 = 1;
                                    break;
                                }
                            case 2:     //临床
                            case 3:     //辅助
                                {
                                    temp2 = 2;
                                    break;
                                }
                            case 4:     //实验室
                                {
                                    temp2 = 1;
                                    break;
                                }
                            default:
                                break;
                        }
                        dr["KsType"] = temp2;
                        if (temp2 == 1)
                        {
                            if (kstypeid == lcID)
                            {
                                if (depaID.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modifyName;
                                    dr["KsAuditingDoc"] = createName;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modifyName;
                                }
                            }
                            else
                            {
                                if (depaID.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modifyName;
                                    dr["KsAuditingDoc"] = createName;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modifyName;
                                }
                            }
                        }
                        else
                        {
                            if (depaID.Equals("6"))
                            {
                                dr["KsCheckDoc"] = modifyName;
                                dr["KsAuditingDoc"] = createName;
                            }
                            else
                            {
                                dr["KsCheckDoc"] = "";
                                dr["KsAuditingDoc"] = modifyName;
                            }
                        }
                        // Summary-only doctors take their check date from the summary view, like
                        // the fallback loop.
                        string temp3 = query.GetScalar("select min(modify_time)  from v_tj_ks_summary_baobiao where ksnameid = " + ksnameid + " and reg_id = " + regID);
                        dr["KsCheckDate"] = temp3;
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dr["KsNodule"] = GetKsSumByKsAndDoc(regID, ksnameid, modify_by);
                        this.dtKs.Rows.Add(dr);
                        //构造体检report_item表
                        SetTjItem(regID, ksnameid, modify_by);
                    }
                }
            }
        }

        /// <summary>
        /// 构造体检单检查项数据表
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="ksNameID">科室名称ID，类似B超科等</param>
        /// <param name="modifyByID">医师ID</param>
        private void SetTjItem(int regID,int ksNameID,int modifyByID)
        {
            // Results of the same client's registration with check_times one lower; fetched on
            // each call, and used only when isNeedLastResult is set.
            string sqlCX = @" select reg_id,item_id,check_rusult from tj_check_item where reg_id = (select  b.reg_id from tj_regist a, tj_regist b where a.cid = b.cid and a.reg_id = " + regID + "  and b.check_times = a.check_times-1) ";
            DataTable dtCX = this.query.GetTable(sqlCX);
            bool isCX = false;
            if(dtCX.Rows.Count > 0)
            {
                isCX = true;
            }
            // Only checked items of this department entered by this doctor.
            string sqlitem = "select item_id,item_name,check_rusult,unit,ckfv,result_state,check_result_flag_id from V_KH_CHECK_ITEMS_FOR_BAOBIAO where reg_id = " + regID +"and ksnameid = " + ksNameID +"and is_checked = 1 and modify_by_id = " + modifyByID + "";
            DataTable dtItem = this.query.GetTable(sqlitem);
            if (dtItem.Rows.Count <= 0)      //如果检查项中无内容则，科室名称
            {
                autoItemID = autoItemID + 1;
                DataRow drItem = this.dtItem.NewRow();
                // With no items the section still gets one placeholder row: ItemID and Ietminfo1
                // 99999, blank texts and ItemIsAbnormity "1".
                drItem["ItemID"] = "99999";
                // autoKsID here is the ID just given to the caller's section row, since SetTjKs
                // calls this right after adding it.
                drItem["KsTypeID"] = autoKsID;
                drItem["ItemName"] = "";
                drItem["ItemCol1"] = "";
                drItem["ItemCol2"] = "";
                drItem["ItemCol3"] = "";
                drItem["ItemCol4"] = "";
                drItem["ItemIsAbnormity"] = "1";
                drItem["ItemIsShow"] = 1;
                drItem["Ietminfo1"] = "99999";

                this.dtItem.Rows.Add(drItem);
            }
            else                             //若不为空，则查询科室名称以及对应的科室ID，构建入检查项数据表
            {
                for (int j = 0; j < dtItem.Rows.Count; j++)
                {
                    //判断是否打印申请单
                    bool isPrint = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(dtItem.Rows[j]["item_id"]), 4);
                    // Rows are added only when the type 4 check returns false; if it returns true
                    // for all items, the section ends with no item rows and no placeholder.
                    if (!isPrint)
                    {
                        autoItemID = autoItemID + 1;
                        DataRow drItem = this.dtItem.NewRow();
                        drItem["ItemID"] = dtItem.Rows[j]["item_id"].ToString();
                        drItem["KsTypeID"] = autoKsID;
                        drItem["ItemName"] = dtItem.Rows[j]["item_name"].ToString();
                        drItem["ItemCol1"] = dtItem.Rows[j]["check_rusult"].ToString();
                        drItem["ItemCol2"] = dtItem.Rows[j]["unit"].ToString();
                        drItem["ItemCol3"] = dtItem.Rows[j]["ckfv"].ToString();
                        drItem["ItemCol4"] = dtItem.Rows[j]["result_state"].ToString();
                        drItem["ItemIsAbnormity"] = dtItem.Rows[j]["check_result_flag_id"].ToString();
                        drItem["ItemIsShow"] = 1;
                        drItem["Ietminfo1"] = dtItem.Rows[j]["item_id"].ToString();
                        // The prior result is found by item_id inside dtCX; ItemCol5 stays empty
                        // when previous results are off or the prior visit has none.
                        if (isNeedLastResult & isCX)
                        {
                            int itemid = System.Convert.ToInt32(dtItem.Rows[j]["item_id"]);
                            string value = query.GetConditionScalar(dtCX, "check_rusult", " item_id = " + itemid);
                            drItem["ItemCol5"] = value;
                        }
                        this.dtItem.Rows.Add(drItem);
                    }
                }
            }
        }
        /// <summary>
        /// 构造体检单科室数据表，主要构造检查综述，写入检查综述所有科室
        /// </summary>
        /// <param name="userid">体检者id</param>
        /// <param name="regID">体检登记ID</param>
        public void setjczsKs(int userid, int regID)
        {
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            // Which summary variant runs depends on two settings: the second one read below
            // selects the three-part summary, and otherwise the first chooses between main-check
            // departments and abnormal-result departments.
            bool isCehckOvewrCanPrint = bf.Get_BaoB_IsCehckOvewrCanPrintReport(); //终检终审是否才能打印报告
            bool isAuditOvewrCanPrint = bf.Get_BaoB_IsPalAllCanPrintReport(); //初检终审是否才能打印报告
            if (isAuditOvewrCanPrint)
            {
                //描述一般检查科室的检验检查数据
                string sql = "select reg_id, ksname,ksnameid,item_name,check_rusult,result_state,modify_by,check_time,ksreport_place from v_fendavio_check_item_result t where reg_id=" + regID + " and  ksnameid=Get_YiBanJianChaKs_ID() order by ksreport_place";
                DataTable dt = new QueryBF().GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    this.isHasJCZS = true;
                    DataRow dr = this.dtKs.NewRow();
                    this.autoKsID = this.autoKsID + 1;
                    dr["KsTypeID"] = autoKsID;
                    dr["UserID"] = userid.ToString();
                    dr["KsClassName"] = "检查综述";
                    // Summary sections built in this method all use KsClassID 6, KsIsNewPage 2 and
                    // KsType 3.
                    dr["KsClassID"] = 6;
                    dr["KsIsNewPage"] = 2;
                    dr["KsType"] = 3;
                    dr["KsName"] = dt.Rows[0]["ksname"].ToString();
                    dr["KsCheckDoc"] = dt.Rows[0]["modify_by"].ToString();
                    dr["KsCheckDate"] = dt.Rows[0]["check_time"].ToString();
                    dr["KsIsCheck"] = 1;
                    dr["KsIsShow"] = 1;
                    dr["KsNodule"] = "";
                    this.dtKs.Rows.Add(dr);
                    //查询ks科室名称，选取一组数据格式，结果，检查医生，初审终审医生身份，检查时间
                    this.SetJczsYcksItemAndKsSummary(regID, StaticTool.ToInt(dt.Rows[0]["ksnameid"]), dt.Rows[0]["ksname"].ToString());
                }

                // Departments with summary-view rows in ksplace order; a row is added only when
                // its name differs from the previous row's, but autoKsID rises for each row.
                // Example: names A, A, B give sections with IDs n and n+2, leaving a gap.
                string sql4 = "select distinct modify_by,modify_by_name,create_by_name,ksname,ksnameid,to_char(modify_time,'yyyy-mm-dd') modify_time from V_TJ_KS_SUMMARY_BaoBiao where reg_id = " + regID + "  order by ksplace";
                DataTable dt4 = new QueryBF().GetTable(sql4);
                string oKsname = "";
                for(int i = 0; i <dt4.Rows.Count; i++)
                {
                    this.isHasJCZS = true;
                    DataRow dr = this.dtKs.NewRow();
                    this.autoKsID = this.autoKsID + 1;
                    dr["KsTypeID"] = autoKsID;
                    dr["UserID"] = userid.ToString();
                    dr["KsClassName"] = "检查综述";
                    dr["KsClassID"] = 6;
                    dr["KsIsNewPage"] = 2;
                    dr["KsType"] = 3;
                    dr["KsName"] = dt4.Rows[i]["ksname"].ToString();
                    dr["KsCheckDoc"] = dt4.Rows[i]["modify_by_name"].ToString();
                    dr["KsCheckDate"] = dt4.Rows[i]["modify_time"].ToString();
                    dr["KsIsCheck"] = 1;
                    dr["KsIsShow"] = 1;
                    dr["KsNodule"] = "";
                    // Only adjacent repeats are caught: names A, B, A produce three sections.
                    if (!dt4.Rows[i]["ksname"].ToString().Equals(oKsname))
                    {
                        this.dtKs.Rows.Add(dr);
                        SetJczsItemSummary(regID, StaticTool.ToInt(dt4.Rows[i]["ksnameid"]), dt4.Rows[i]["ksname"].ToString());
                    }
                    oKsname = dt4.Rows[i]["ksname"].ToString();
                }

                //描述异常值的检验数据
                sql = "select reg_id, ksname,ksnameid,item_name,check_rusult,result_state,modify_by,check_time,ksreport_place from v_fendavio_check_item_result_Lis t where reg_id=" + regID + " and check_result_flag_name='异常' order by ksreport_place";
                DataTable dt2 = new QueryBF().GetTable(sql);
                string oKsname2 = "";
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    this.isHasJCZS = true;
                    DataRow dr = this.dtKs.NewRow();
                    this.autoKsID = this.autoKsID + 1;
                    dr["KsTypeID"] = autoKsID;
                    dr["UserID"] = userid.ToString();
                    dr["KsClassName"] = "检查综述";
                    dr["KsClassID"] = 6;
                    dr["KsIsNewPage"] = 2;
                    dr["KsType"] = 3;
                    dr["KsName"] = dt2.Rows[i]["ksname"].ToString();
                    dr["KsCheckDoc"] = dt2.Rows[i]["modify_by"].ToString();
                    dr["KsCheckDate"] = dt2.Rows[i]["check_time"].ToString();
                    dr["KsIsCheck"] = 1;
                    dr["KsIsShow"] = 1;
                    dr["KsNodule"] = "";
                    if (!dt2.Rows[i]["ksname"].ToString().Equals(oKsname2))
                    {
                        this.dtKs.Rows.Add(dr);
                        // The item lines are read from v_fendavio_check_item_result, not the _Lis
                        // view used to list the departments.
                        SetJczsYcksLISItem(regID, StaticTool.ToInt(dt2.Rows[i]["ksnameid"]), dt2.Rows[i]["ksname"].ToString());
                    }
                    oKsname2 = dt2.Rows[i]["ksname"].ToString();
                }
            }
            else
            {
                //如果已经初终审，不能打印检查综述
                if (!isCehckOvewrCanPrint)
                {
                    // One section per main-check department, each followed by its item texts from
                    // SetJczsItem.
                    string sql = "select distinct ksnameid,ksreportplace,ksname,mc_date,worker_name from V_zj_check_main where reg_id = " + regID + " order by ksreportplace";
                    DataTable dt = new QueryBF().GetTable(sql);
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        this.isHasJCZS = true;
                        DataRow dr = this.dtKs.NewRow();
                        this.autoKsID = this.autoKsID + 1;
                        dr["KsTypeID"] = autoKsID;
                        dr["UserID"] = userid.ToString();
                        dr["KsClassName"] = "检查综述";
                        dr["KsClassID"] = 6;
                        dr["KsIsNewPage"] = 2;
                        dr["KsType"] = 3;
                        dr["KsName"] = dt.Rows[j]["ksname"].ToString();
                        dr["KsCheckDoc"] = dt.Rows[j]["worker_name"].ToString();
                        dr["KsCheckDate"] = dt.Rows[j]["mc_date"].ToString();
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dr["KsNodule"] = "";
                        this.dtKs.Rows.Add(dr);
                    
                        SetJczsItem(regID, StaticTool.ToInt(dt.Rows[j]["ksnameid"]), dt.Rows[j]["ksname"].ToString());
                    }
                }
                
                else
                {
                    // Departments with any result not flagged 正常; the distinct also spans
                    // modify_by and the year of check_time, so one department can return several
                    // rows, and the name check below collapses them when adjacent.
                    string sql = "select ksname,ksreport_place,modify_by,check_time,ksnameid from (select distinct ksname as ksname,ksreport_place,modify_by,To_char(check_time,'yyyy') as check_time,ksnameid\r\n from (select reg_id, ksname,ksnameid,item_name,check_rusult,result_state,modify_by,check_time,ksreport_place\r\nfrom v_fendavio_check_item_result t where reg_id=" + regID + " and check_result_flag_name<>'正常' )\r\n)order by ksreport_place";
                    DataTable dt2 = new QueryBF().GetTable(sql);
                    string oKsname = "";
                    for (int i = 0; i < dt2.Rows.Count; i++)
                    {
                        this.isHasJCZS = true;
                        DataRow dr = this.dtKs.NewRow();
                        this.autoKsID = this.autoKsID + 1;
                        dr["KsTypeID"] = autoKsID;
                        dr["UserID"] = userid.ToString();
                        dr["KsClassName"] = "检查综述";
                        dr["KsClassID"] = 6;
                        dr["KsIsNewPage"] = 2;
                        dr["KsType"] = 3;
                        dr["KsName"] = dt2.Rows[i]["ksname"].ToString();
                        dr["KsCheckDoc"] = dt2.Rows[i]["modify_by"].ToString();
                        // check_time here is only the four-digit year.
                        dr["KsCheckDate"] = dt2.Rows[i]["check_time"].ToString();
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dr["KsNodule"] = "";
                        if (!dt2.Rows[i]["ksname"].ToString().Equals(oKsname))
                        {
                            this.dtKs.Rows.Add(dr);
                            SetJczsYcksItem(regID, StaticTool.ToInt(dt2.Rows[i]["ksnameid"]), dt2.Rows[i]["ksname"].ToString());
                        }
                        oKsname = dt2.Rows[i]["ksname"].ToString();
                    }
                }
                Query_sys_para_lstBF phrbf = new Query_sys_para_lstBF();
                // Only on this branch: blood-sample remarks are appended to whatever section
                // autoKsID points to, which is the last summary section added or, when none was
                // added, an earlier section.
                if (phrbf.Get_ShiFouZiDongZhuiJiaBiaoBenZhuanTai())
                {
                    //获得血样情况，然后显示到指引单页面上
                    DataTable dtblood = GetErorCX_reg(regID);
                    for(int i = 0; i < dtblood.Rows.Count; i++)
                    {
                        string bloodStr = dtblood.Rows[i]["血样情况"].ToString();
                        DataRow drItem = this.dtItem.NewRow();
                        drItem["KsTypeID"] = autoKsID;
                        drItem["ItemCol1"] = bloodStr;
                        // Blood rows carry only KsTypeID, the fixed name and the remark text.
                        drItem["ItemName"] = "血液状态";
                        this.dtItem.Rows.Add(drItem);
                    }
                }

            }
        }
        /// <summary>
        /// 创建体检单导检科室内容
        /// </summary>
        /// <param name="userid">体检者id</param>
        /// <param name="regID">体检登记ID</param>
        public void setZjjyKs(int userid, int regID)
        {
            //添加检建议，主检建议的开始只能从有检建议的科室开始
            string spllkm = "select  ksnameid,ksname,mc_date,worker_name,modify_by from V_zj_check_main where reg_id = " + regID + "and advice is not null group by ksnameid,modify_by,ksname,mc_date,worker_name";
            // Builds one advice section per department and doctor with advice; CreateTjZjTable
            // calls setZjjyKs2 instead.
            DataTable dtzjjy = new QueryBF().GetTable(spllkm);
            //如果全都正常某个科室一种异常都没有添加一个空科室主检建议
            if (dtzjjy.Rows.Count == 0)
            {
                // With no advice at all, a single main-check row stands in with ksnameid 99999,
                // which SetZjjyItem turns into the configured no-abnormality text; zero or several
                // main-check rows add no section.
                string sqlzj = "select mc_date,worker_name,modify_by, 99999 as ksnameid, '' as ksname from v_fendavio_zj_main_check where reg_id = " + regID + "";
                DataTable dtzj = this.query.GetTable(sqlzj);
                if (dtzj.Rows.Count == 1)
                {
                    dtzjjy = dtzj;
                }
            }
            for (int i = 0; i < dtzjjy.Rows.Count; i++)
            {
                DataRow dr = this.dtKs.NewRow();
                this.autoKsID = this.autoKsID + 1;
                dr["KsTypeID"] = autoKsID;
                dr["UserID"] = userid.ToString();
                dr["KsClassName"] = "主检建议";
                dr["KsClassID"] = 7;
                dr["KsIsNewPage"] = 0;
                // isHasJczs queries V_zj_check_main rather than reading the isHasJCZS flag; no
                // summary gives 2, and no summary together with no diagnosis gives 101.
                if (!isHasJczs(regID))
                {
                    dr["KsIsNewPage"] = 2;
                }
                if(!isHasJczs(regID)&&!hasZjzd(regID))
                {
                    dr["KsIsNewPage"] = 101;
                }
                dr["KsType"] = 3;
                dr["KsName"] = dtzjjy.Rows[i]["ksname"].ToString();
                dr["KsCheckDoc"] = dtzjjy.Rows[i]["worker_name"].ToString();
                dr["KsCheckDate"] = dtzjjy.Rows[i]["mc_date"].ToString();
                dr["KsIsCheck"] = 1;
                dr["KsIsShow"] = 1;
                dr["KsNodule"] = "";
                this.dtKs.Rows.Add(dr);
                SetZjjyItem(regID, StaticTool.ToInt(dtzjjy.Rows[i]["ksnameid"]), dtzjjy.Rows[i]["ksname"].ToString(), StaticTool.ToInt(dtzjjy.Rows[i]["modify_by"]));
            }

        }
        /// <summary>
        /// 创建体检单导检科室内容
        /// </summary>
        /// <param name="userid">体检者id</param>
        /// <param name="regID">体检登记ID</param>
        public void setZjjyKs2(int userid, int regID)
        {
            //添加检建议，主检建议的开始只能从有检建议的科室开始
            int nullType = 1;
            // Same advice lookup as setZjjyKs, but here it only decides the placeholder case and
            // which doctor and date are shown.
            string spllkm = "select  ksnameid,ksname,mc_date,worker_name,modify_by from V_zj_check_main where reg_id = " + regID + "and advice is not null group by ksnameid,modify_by,ksname,mc_date,worker_name";
            DataTable dtzjjy = new QueryBF().GetTable(spllkm);
            //如果全都正常某个科室一种异常都没有添加一个空科室主检建议
            if (dtzjjy.Rows.Count == 0)
            {
                string sqlzj = "select mc_date,worker_name,modify_by, 99999 as ksnameid, '' as ksname from v_fendavio_zj_main_check where reg_id = " + regID + "";
                DataTable dtzj = this.query.GetTable(sqlzj);
                if (dtzj.Rows.Count == 1)
                {
                    dtzjjy = dtzj;
                    // nullType 0 tells SetZjjyItem2 to write the no-abnormality text instead of
                    // advice lines.
                    nullType = 0;
                }
            }
            // One advice section is added per examinee whatever the data; with no advice and no
            // single main-check row it ends up with blank doctor and date and no item rows.
            DataRow dr = this.dtKs.NewRow();
            this.autoKsID = this.autoKsID + 1;
            dr["KsTypeID"] = autoKsID;
            dr["UserID"] = userid.ToString();
            dr["KsClassName"] = "主检建议";
            dr["KsClassID"] = 7;
            // Placement is 0 by default, 2 without summary rows, 99 without a diagnosis and 101
            // without both, with later checks overriding earlier ones. Example: summary rows
            // present and no diagnosis gives 99; no summary but a diagnosis gives 2.
            dr["KsIsNewPage"] = 0;
            // Reads the flag setjczsKs just set, which is why setjczsKs has to run first for the
            // same examinee.
            if (!this.isHasJCZS)
            {
                dr["KsIsNewPage"] = 2;
            }
            if ( !hasZjzd(regID))
            {
                dr["KsIsNewPage"] = 99;
            }
            if (!this.isHasJCZS && !hasZjzd(regID))
            {
                dr["KsIsNewPage"] = 101;
            }
            
            dr["KsType"] = 3;
            dr["KsName"] = "";
            if (dtzjjy.Rows.Count > 0)
            {
                // Doctor and date come from the first advice row, or from the placeholder row in
                // the no-advice case.
                dr["KsCheckDoc"] = dtzjjy.Rows[0]["worker_name"].ToString();
                dr["KsCheckDate"] = dtzjjy.Rows[0]["mc_date"].ToString();
            }
            else
            {
                dr["KsCheckDoc"] = "";
                dr["KsCheckDate"] = "";
            }
            dr["KsIsCheck"] = 1;
            dr["KsIsShow"] = 1;
            dr["KsNodule"] = "";
            this.dtKs.Rows.Add(dr);
            SetZjjyItem2(regID, nullType);
        }
        /// <summary>
        /// 构造体检单主检诊断科室
        /// </summary>
        /// <param name="userid">体检者id</param>
        /// <param name="regID">体检登记ID</param>
        public void setZjzdKs(int userid, int regID)
        {
            // Without a diagnosis neither a section row is added nor autoKsID raised.
            if (!hasZjzd(regID))
            {
                return;
            }
            //添加体检单检查项诊断
            DataRow dr = this.dtKs.NewRow();
            this.autoKsID = this.autoKsID + 1;
            dr["KsTypeID"] = autoKsID;
            dr["UserID"] = userid.ToString();
            dr["KsClassName"] = "主检诊断";
            dr["KsClassID"] = 8;
            dr["KsType"] = 3;
            dr["KsIsNewPage"] = 99;
            dr["KsIsCheck"] = 1;
            dr["KsIsShow"] = 1;
            dr["KsNodule"] = "";
            dr["KsName"] = "诊断";
            this.dtKs.Rows.Add(dr);
            // The one-argument SetZjjyItem overload writes the diagnosis lines under this section.
            SetZjjyItem(regID);
        }

        /// <summary>
        /// 向检查项数据表添加一行检查综述内容
        /// </summary>
        /// <param name="content">综述内容</param>
        /// <param name="ksName">科室名称</param>
        private void AddJczsItemRow(string content, string ksName)
        {
            // Uses the current autoKsID, so it has to be called after the summary section row is
            // added and before another section raises the counter.
            DataRow drItem = this.dtItem.NewRow();
            drItem["KsTypeID"] = autoKsID;
            drItem["ItemCol1"] = content;
            drItem["ItemName"] = ksName;
            this.dtItem.Rows.Add(drItem);
        }

        /// <summary>
        /// 构造检查综述科室的检查结果
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="ksNameID">科室名称ID</param>
        /// <param name="ksName">科室名称</param>
        private void SetJczsItem(int regID, int ksNameID, string ksName)
        {
            // Reads the same view as the main-check department list in setjczsKs, limited to one
            // department.
            string sql = "select item_name,check_result  from V_zj_check_main where reg_id = " + regID + "and ksnameid =" + ksNameID;
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            DataTable dt = this.query.GetTable(sql);
            bool isShowItemName = bf.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();//是否显示组合名称
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string itemName = dt.Rows[i]["item_name"].ToString();
                string result = dt.Rows[i]["check_result"].ToString();
                // With item names enabled and a non-empty name, a row reads name：result with a
                // full-width colon; otherwise it holds only the result.
                if (isShowItemName && !itemName.Equals(""))
                {
                    AddJczsItemRow(itemName + "：" + result, ksName);
                }
                else
                {
                    AddJczsItemRow(result, ksName);
                }
            }
        }

        /// <summary>
        /// 构造检查综述科室的异常结果（取科室综述的异常描述）
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="ksNameID">科室名称ID</param>
        /// <param name="ksName">科室名称</param>
        private void SetJczsItemSummary(int regID, int ksNameID, string ksName)
        {
            // Only abnormal items of this department in place order; the text comes from errreslut
            // rather than check_rusult.
            string sql = "select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,errreslut,result_state,modify_by,check_time,ksreport_place,unit,place\r\nfrom v_fendavio_check_item_result t where reg_id=" + regID + "  and check_result_flag_name='异常' and ksnameid=" + ksNameID + " order by place";
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            DataTable dt = this.query.GetTable(sql);
            bool isShowItemName = bf.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();//是否显示组合名称
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string itemName = dt.Rows[i]["item_name"].ToString();
                string errResult = dt.Rows[i]["errreslut"].ToString();
                if (isShowItemName && !itemName.Equals(""))
                {
                    AddJczsItemRow(itemName + "：" + errResult, ksName);
                }
                else
                {
                    AddJczsItemRow(errResult, ksName);
                }
            }
        }

        /// <summary>
        /// 构造检查综述科室的异常检查项，一般检查科室的血压合并显示
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="ksNameID">科室名称ID</param>
        /// <param name="ksName">科室名称</param>
        private void SetJczsYcksItem(int regID, int ksNameID, string ksName)
        {
            string sql = "select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,result_state,modify_by,check_time,ksreport_place,unit,place\r\nfrom v_fendavio_check_item_result t where reg_id=" + regID + "  and check_result_flag_name='异常' and ksnameid=" + ksNameID + " order by place";
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            DataTable dt = this.query.GetTable(sql);
            bool isShowItemName = bf.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();//是否显示组合名称
            // The general-examination department and the two blood-pressure item IDs come from
            // database functions on each call.
            int yiBanKsID = System.Convert.ToInt32(this.query.GetScalar("select Get_YiBanJianChaKs_ID() from dual"));
            int sbpID = System.Convert.ToInt32(this.query.GetScalar("select Get_TJ_SgTzSbpDbp_ID('sbp') from dual"));
            int dbpID = System.Convert.ToInt32(this.query.GetScalar("select Get_TJ_SgTzSbpDbp_ID('dbp') from dual"));
            // For the general-examination department, systolic and diastolic readings merge into
            // one row and are left out of the per-item rows.
            if (yiBanKsID == ksNameID)
            {
                string sbp = "";
                string sbpState = "";
                string dbp = "";
                string dbpState = "";
                // If several rows carry the same blood-pressure ID, the last one read supplies the
                // value and state.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int itemID = System.Convert.ToInt32(dt.Rows[i]["item_id"].ToString());
                    if (itemID == sbpID)
                    {
                        sbp = dt.Rows[i]["check_rusult"].ToString();
                        sbpState = dt.Rows[i]["result_state"].ToString();
                    }
                    else if (itemID == dbpID)
                    {
                        dbp = dt.Rows[i]["check_rusult"].ToString();
                        dbpState = dt.Rows[i]["result_state"].ToString();
                    }
                }
                //收缩压与舒张压合并为一行
                if (!sbp.Equals("") && !dbp.Equals(""))
                {
                    // Example with names enabled: sbp 150 and dbp 95 give 血压： 150/95 with both
                    // states dropped; sbp 150 alone with state S gives 血压sbp： 150 S.
                    AddJczsItemRow((isShowItemName ? "血压： " : "") + sbp + "/" + dbp, ksName);
                }
                else if (!sbp.Equals(""))
                {
                    AddJczsItemRow((isShowItemName ? "血压sbp： " : "") + sbp + " " + sbpState, ksName);
                }
                else if (!dbp.Equals(""))
                {
                    AddJczsItemRow((isShowItemName ? "血压dbp： " : "") + dbp + " " + dbpState, ksName);
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int itemID = System.Convert.ToInt32(dt.Rows[i]["item_id"].ToString());
                    if (itemID == sbpID || itemID == dbpID)
                    {
                        continue;
                    }
                    // Each other abnormal item reads result, unit and state separated by single
                    // spaces, so empty parts leave extra spaces.
                    string content = dt.Rows[i]["check_rusult"].ToString() + " " + dt.Rows[i]["unit"].ToString() + " " + dt.Rows[i]["result_state"].ToString();
                    string itemName = dt.Rows[i]["item_name"].ToString();
                    if (isShowItemName && !itemName.Equals(""))
                    {
                        content = itemName + "： " + content;
                    }
                    AddJczsItemRow(content, ksName);
                }
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string state = dt.Rows[i]["result_state"].ToString();
                    // A 阳性 state is blanked, so such an item shows result and unit followed by
                    // trailing spaces.
                    if (state.Equals("阳性"))
                    {
                        state = "";
                    }
                    string content = dt.Rows[i]["check_rusult"].ToString() + " " + dt.Rows[i]["unit"].ToString() + " " + state;
                    string itemName = dt.Rows[i]["item_name"].ToString();
                    if (isShowItemName && !itemName.Equals(""))
                    {
                        content = itemName + "： " + content;
                    }
                    AddJczsItemRow(content, ksName);
                }
            }
        }

        /// <summary>
        /// 获得登记的血样情况
        /// </summary>
        /// <param name="regid">体检登记ID</param>
        /// <returns>血样名称与血样情况</returns>
        public DataTable GetErorCX_reg(int regid)
        {
            // Columns are aliased to 血样名称 and 血样情况, and setjczsKs reads the latter by that name;
            // rows with a null bz are left out.
            string sql = "select com_names 血样名称,bz 血样情况 from cx_reg_bar_group  where reg_id=" + regid + " and bz is not null";
            return new QueryBF().GetTable(sql);
        }

        /// <summary>
        /// 构造一般检查科室的检查综述，血压合并显示，其余显示异常项
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="ksNameID">科室名称ID</param>
        /// <param name="ksName">科室名称</param>
        private void SetJczsYcksItemAndKsSummary(int regID, int ksNameID, string ksName)
        {
            // Unlike the other summary builders, this reads all items of the department, normal
            // ones included, and filters in the loops below.
            string sql = "select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,check_result_flag_name,result_state,modify_by,check_time,ksreport_place,unit,place\r\nfrom v_fendavio_check_item_result t where reg_id=" + regID + "  and ksnameid=" + ksNameID + " order by place";
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            DataTable dt = this.query.GetTable(sql);
            bool isShowItemName = bf.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();//是否显示组合名称
            int yiBanKsID = System.Convert.ToInt32(this.query.GetScalar("select Get_YiBanJianChaKs_ID() from dual"));
            int sbpID = System.Convert.ToInt32(this.query.GetScalar("select Get_TJ_SgTzSbpDbp_ID('sbp') from dual"));
            int dbpID = System.Convert.ToInt32(this.query.GetScalar("select Get_TJ_SgTzSbpDbp_ID('dbp') from dual"));
            // Any department other than the general-examination one gets no rows, after the four
            // lookups have already run.
            if (yiBanKsID != ksNameID)
            {
                return;
            }
            string sbp = "";
            string sbpUnit = "";
            string sbpState = "";
            string dbp = "";
            string dbpUnit = "";
            string dbpState = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int itemID = System.Convert.ToInt32(dt.Rows[i]["item_id"].ToString());
                if (itemID == sbpID)
                {
                    sbp = dt.Rows[i]["check_rusult"].ToString();
                    sbpUnit = dt.Rows[i]["unit"].ToString();
                    sbpState = dt.Rows[i]["result_state"].ToString();
                }
                else if (itemID == dbpID)
                {
                    dbp = dt.Rows[i]["check_rusult"].ToString();
                    dbpUnit = dt.Rows[i]["unit"].ToString();
                    dbpState = dt.Rows[i]["result_state"].ToString();
                }
            }
            if (isShowItemName)
            {
                //血压有异常状态时才显示
                if (!sbpState.Equals("") || !dbpState.Equals(""))
                {
                    if (!sbp.Equals("") && !dbp.Equals(""))
                    {
                        // Unit and state come from sbp when it has a state, else from dbp, and
                        // follow the numbers with no space. Example: 150, 95, unit mmHg and sbp
                        // state S give 血压： 150/95mmHg S.
                        string stateText = !sbpState.Equals("") ? sbpUnit + " " + sbpState : dbpUnit + " " + dbpState;
                        AddJczsItemRow("血压： " + sbp + "/" + dbp + stateText, ksName);
                    }
                    else if (!sbp.Equals(""))
                    {
                        AddJczsItemRow("血压sbp： " + sbp + " " + sbpState, ksName);
                    }
                    else if (!dbp.Equals(""))
                    {
                        AddJczsItemRow("血压dbp： " + dbp + " " + dbpState, ksName);
                    }
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int itemID = System.Convert.ToInt32(dt.Rows[i]["item_id"].ToString());
                    // With names enabled, only other items flagged 异常 are listed, each prefixed by
                    // its name when the name is non-empty.
                    if (itemID == sbpID || itemID == dbpID || !dt.Rows[i]["check_result_flag_name"].ToString().Equals("异常"))
                    {
                        continue;
                    }
                    string content = dt.Rows[i]["check_rusult"].ToString() + " " + dt.Rows[i]["unit"].ToString() + " " + dt.Rows[i]["result_state"].ToString();
                    string itemName = dt.Rows[i]["item_name"].ToString();
                    if (!itemName.Equals(""))
                    {
                        content = itemName + "： " + content;
                    }
                    AddJczsItemRow(content, ksName);
                }
            }
            else
            {
                // With names disabled, blood pressure is listed whenever a reading exists whatever
                // its state, and all other items of the department follow, normal or not. Example:
                // 120 and 80 give 120/80.
                if (!sbp.Equals("") && !dbp.Equals(""))
                {
                    AddJczsItemRow(sbp + "/" + dbp, ksName);
                }
                else if (!sbp.Equals(""))
                {
                    AddJczsItemRow(sbp + " " + sbpState, ksName);
                }
                else if (!dbp.Equals(""))
                {
                    AddJczsItemRow(dbp + " " + dbpState, ksName);
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int itemID = System.Convert.ToInt32(dt.Rows[i]["item_id"].ToString());
                    if (itemID == sbpID || itemID == dbpID)
                    {
                        continue;
                    }
                    AddJczsItemRow(dt.Rows[i]["check_rusult"].ToString() + " " + dt.Rows[i]["unit"].ToString() + " " + dt.Rows[i]["result_state"].ToString(), ksName);
                }
            }
        }

        /// <summary>
        /// 构造检查综述中检验科室的异常检查项
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="ksNameID">科室名称ID</param>
        /// <param name="ksName">科室名称</param>
        private void SetJczsYcksLISItem(int regID, int ksNameID, string ksName)
        {
            // Same formatting as the non-general branch of SetJczsYcksItem: abnormal items only,
            // 阳性 state blanked, name prefix when enabled.
            string sql = "select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,result_state,modify_by,check_time,ksreport_place,unit,place\r\nfrom v_fendavio_check_item_result t where reg_id=" + regID + "  and check_result_flag_name='异常' and ksnameid=" + ksNameID + " order by place";
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            DataTable dt = this.query.GetTable(sql);
            bool isShowItemName = bf.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();//是否显示组合名称
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string state = dt.Rows[i]["result_state"].ToString();
                if (state.Equals("阳性"))
                {
                    state = "";
                }
                string content = dt.Rows[i]["check_rusult"].ToString() + " " + dt.Rows[i]["unit"].ToString() + " " + state;
                string itemName = dt.Rows[i]["item_name"].ToString();
                if (isShowItemName && !itemName.Equals(""))
                {
                    content = itemName + "： " + content;
                }
                AddJczsItemRow(content, ksName);
            }
        }

        /// <summary>
        /// 构造某科室某医生的主检建议检查项
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="ksNameID">科室名称ID，99999表示无异常</param>
        /// <param name="ksname">科室名称</param>
        /// <param name="modifyBy">主检医生ID</param>
        private void SetZjjyItem(int regID, int ksNameID, string ksname, int modifyBy)
        {
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            // Settings for prefixing the department name and for including the item name in each
            // advice line.
            bool isShowKsName = bf.Get_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo();
            bool isShowXiaoJie = bf.Get_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie();
            // Advice rows of one department and one doctor in mc_detail_id order.
            string sql = "select ksname,item_name,check_result,advice, class  from V_zj_check_main where reg_id = " + regID + "and ksnameid =" + ksNameID + "and modify_by = " + modifyBy + "and advice is not null order by mc_detail_id";
            DataTable dt = this.query.GetTable(sql);
            // 99999 is the placeholder department from setZjjyKs; it gets one row with the
            // configured no-abnormality text and no number.
            if (ksNameID == 99999)
            {
                DataRow drEmpty = this.dtItem.NewRow();
                drEmpty["KsTypeID"] = autoKsID;
                drEmpty["ItemCol1"] = bf.GET_ZhuJian_NotYcResultShowContext();
                drEmpty["ItemName"] = ksname;
                this.dtItem.Rows.Add(drEmpty);
                return;
            }
            bool isDaXieXuhao = new Query_sys_para_lstBF().Get_TiJLR_IsDocCanGetBlackZhiYinDan();//序号是否用大写数字
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // zjXuhao is shared across calls, so numbering continues across departments of one
                // examinee.
                zjXuhao = zjXuhao + 1;
                // Example: with bracket numbering the third line starts 【3】, then optional
                // ksname:, optional item_name:, then check_result: and the advice, giving
                // 【3】result:advice when both options are off.
                string content = isDaXieXuhao ? this.tools.ConvertDXSZ(zjXuhao) + "、" : "【" + zjXuhao + "】";
                if (isShowKsName)
                {
                    content = content + dt.Rows[i]["ksname"].ToString() + ":";
                }
                string itemName = dt.Rows[i]["item_name"].ToString();
                if (isShowXiaoJie && itemName != "")
                {
                    content = content + itemName + ":";
                }
                content = content + dt.Rows[i]["check_result"].ToString() + ":";
                content = content + dt.Rows[i]["advice"].ToString();
                DataRow drItem = this.dtItem.NewRow();
                drItem["KsTypeID"] = autoKsID;
                drItem["ItemCol1"] = content;
                // class goes to ItemCol2 only when uppercase numbering is on.
                if (isDaXieXuhao)
                {
                    drItem["ItemCol2"] = dt.Rows[i]["class"].ToString();
                }
                drItem["ItemName"] = ksname;
                this.dtItem.Rows.Add(drItem);
            }
        }

        /// <summary>
        /// 构造整个登记的主检建议检查项
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="type">0表示无异常结果</param>
        private void SetZjjyItem2(int regID, int type)
        {
            Query_sys_para_lstBF bf = new Query_sys_para_lstBF();
            bool isShowKsName = bf.Get_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo();
            bool isShowXiaoJie = bf.Get_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie();
            // All advice of the registration in mc_detail_id order, placed under the single
            // section from setZjjyKs2.
            string sql = "select ksname,item_name,check_result,advice,class from V_zj_check_main where reg_id = " + regID + "and advice is not null order by mc_detail_id";
            DataTable dt = this.query.GetTable(sql);
            // type 0 comes from setZjjyKs2's placeholder case and gives one row with the
            // configured text and an empty ItemName.
            if (type == 0)
            {
                DataRow drEmpty = this.dtItem.NewRow();
                drEmpty["KsTypeID"] = autoKsID;
                drEmpty["ItemCol1"] = bf.GET_ZhuJian_NotYcResultShowContext();
                drEmpty["ItemName"] = "";
                this.dtItem.Rows.Add(drEmpty);
                return;
            }
            bool isDaXieXuhao = new Query_sys_para_lstBF().Get_TiJLR_IsDocCanGetBlackZhiYinDan();//序号是否用大写数字
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                zjXuhao = zjXuhao + 1;
                string content = isDaXieXuhao ? this.tools.ConvertDXSZ(zjXuhao) + "、" : "【" + zjXuhao + "】";
                if (isShowKsName)
                {
                    content = content + dt.Rows[i]["ksname"].ToString() + ":";
                }
                string itemName = dt.Rows[i]["item_name"].ToString();
                if (isShowXiaoJie && itemName != "")
                {
                    content = content + itemName + ":";
                }
                content = content + dt.Rows[i]["check_result"].ToString() + ":";
                // With uppercase numbering the advice starts on a new line after the result.
                if (isDaXieXuhao)
                {
                    content = content + "\r\n";
                }
                content = content + dt.Rows[i]["advice"].ToString();
                DataRow drItem = this.dtItem.NewRow();
                drItem["KsTypeID"] = autoKsID;
                drItem["ItemCol1"] = content;
                // Unlike the per-department overload, class is copied whatever the numbering
                // style.
                drItem["ItemCol2"] = dt.Rows[i]["class"].ToString();
                drItem["ItemName"] = "";
                this.dtItem.Rows.Add(drItem);
            }
        }

        /// <summary>
        /// 构造主检诊断检查项
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        private void SetZjjyItem(int regID)
        {
            // Each diagnosis row becomes one item line under the diagnosis section.
            string sql = "select diagnose_result,is_countercheck,countercheck_days,direction_medicine,countercheck_content from V_ZJ_Check_Man_Diagnose\u3000where  reg_id = " + regID;
            DataTable dt = this.query.GetTable(sql);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string content = dt.Rows[i]["diagnose_result"].ToString();
                // Example: result R, is_countercheck "1", 30 days, content C and medicine M give R
                // 复查天数:30  复查内容:C  温馨提示:M; without a countercheck only the medicine part is added
                // when it is non-empty.
                if (dt.Rows[i]["is_countercheck"].ToString() == "1")
                {
                    content = content + "  复查天数:" + dt.Rows[i]["countercheck_days"].ToString();
                    string checkContent = dt.Rows[i]["countercheck_content"].ToString();
                    if (checkContent != "")
                    {
                        content = content + "  复查内容:" + checkContent;
                    }
                }
                string medicine = dt.Rows[i]["direction_medicine"].ToString();
                if (medicine != "")
                {
                    content = content + "  温馨提示:" + medicine;
                }
                DataRow drItem = this.dtItem.NewRow();
                drItem["ItemName"] = "主检诊断";
                drItem["KsTypeID"] = autoKsID;
                drItem["ItemCol1"] = content;
                this.dtItem.Rows.Add(drItem);
            }
        }

        /// <summary>
        /// 判断是否有主检诊断
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <returns>有返回true，无返回false</returns>
        private bool hasZjzd(int regID)
        {
            // rownum = 1 limits the fetch to one row, since only existence decides the result.
            string sql = "select diagnose_result from V_ZJ_Check_Man_Diagnose\u3000where  reg_id = " + regID + "and rownum = 1";
            DataTable dt = this.query.GetTable(sql);
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// 判断是否有检查综述
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <returns>有返回true，无返回false</returns>
        public bool isHasJczs(int regID)
        {
            // Checks the main-check view for this registration, which can differ from the
            // isHasJCZS flag that records rows actually added by setjczsKs.
            string sql = "select distinct ksnameid,ksname,mc_date,worker_name from V_zj_check_main where reg_id = " + regID;
            DataTable dt = new QueryBF().GetTable(sql);
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// Returns the summary text of one department by one doctor: a single row comes back as is,
        /// while zero or several rows go to tools.GetTableToStringWithXuHao with column 0 and "("
        /// and ")" as arguments.
        /// </summary>
        public string GetKsSumByKsAndDoc(int regID, int ksnameid, int docID)
        {
            string sql = "select sum_content from v_fendavio_ks_sum where reg_id = " + regID + " and ksnameid = " + ksnameid + " and modify_by = " + docID + "order by place";
            DataTable dt = this.query.GetTable(sql);
            if (dt.Rows.Count == 1)
            {
                return dt.Rows[0][0].ToString();
            }
            else
            {
                return this.tools.GetTableToStringWithXuHao(dt, 0, "(", ")");
            }

        }
        /// <summary>
        /// 构造套打使用的datatable
        /// </summary>
        /// <returns>返回套打使用的dataset</returns>
        public DataSet CreateTaoDaDataSet()
        {
            // Builds only the hospital and client tables; the requested reportType goes into
            // UserIsShow unadjusted and no examinee is skipped.
            this.autoKsID = 0;
            SetZyd_Hospital_Info();//调用方法构建套打的医院信息
            for (int i = 0; i < dtPara.Rows.Count; i++)//循环查询参数表中的每一行数据
            {
               SetZyd_User_Info(StaticTool.ToInt(dtPara.Rows[i]["cid"]),StaticTool.ToInt(dtPara.Rows[i]["regid"]), StaticTool.ToInt(dtPara.Rows[i]["reportType"]));//调用方法构建套打的基础信息
            }
            // This and CreateTjZjTable add rows to the same tables and put them into a new
            // DataSet, so one instance serves one build.
            this.dsTjZj = new DataSet();
            this.dsTjZj.Tables.Add(dtHospital);//将机构信息表放入DataSet
            this.dsTjZj.Tables.Add(dtClient);//将个人信息表放入DataSet

            return dsTjZj;
        }

        /// <summary>
        /// Variant of the two-argument SetPicture that lists photos oldest first, credits only the
        /// first photo's worker and catches FTP errors; CreateTjZjTable calls the two-argument
        /// overload.
        /// </summary>
        public void SetPicture(int userid, int regID, int mmm)
        {
            //查询图片类型
           string sqlpictureType = "select distinct memo from tj_clientphoto  where reg_id = " + regID + "";
            DataTable dtPhotoType = this.query.GetTable(sqlpictureType);
            for (int i = 0; i < dtPhotoType.Rows.Count; i++)//按影像类型循环
            {
                string type = dtPhotoType.Rows[i]["memo"].ToString();
                //查询相同类型的图像，查询条件是影像类型，即memo
                string sqlphoto = "select a.createtime, a.memo_sj,a.memo_jg , b.real_name from tj_clientphoto  a,jb_worker_lst  b where a.create_by = b.worker_id  and reg_id = " + regID + " and a.memo = '" + type.Replace("'", "''") + "' order by createtime";
                DataTable dtPhoto = this.query.GetTable(sqlphoto);
                // A type with no photo joined to a worker record is left out.
                if (dtPhoto.Rows.Count == 0)
                {
                    continue;
                }
                string dateFuJiaBiao = dtPhoto.Rows[0]["createtime"].ToString();//生成时间
                string nameFuJiaBiao = dtPhoto.Rows[0]["real_name"].ToString();//操作人
                // The memo is split on ':' and parts 0, 1 and 2 are read, so each memo needs at
                // least three parts. Example: memo X:Y:Z gives BiaoName X, Info2 Y and Info3 Z.
                string[] strings = this.tools.GetSplitString(":", type);
                string fubiaoName = strings[0];
                string showJieLun = strings[2];
                string showName = strings[1];
                //每种影像类型插入3行数据：检查图像、检查所见、诊断提示
                for (int m = 0; m < 3; m++)
                {
                    // Three rows per image type, each with its own FuJiaBiaoID.
                    autoFuJiaBiaoID = autoFuJiaBiaoID + 1;
                    DataRow dr = this.dtPicture.NewRow();
                    dr["FuJiaBiaoID"] = this.autoFuJiaBiaoID;
                    dr["UserID"] = userid;
                    dr["IsShow"] = 1;
                    dr["BiaoName"] = fubiaoName;
                    dr["Info1"] = "";
                    dr["Info2"] = showName;
                    dr["Info3"] = showJieLun;
                    dr["Info4"] = dateFuJiaBiao;
                    dr["Info5"] = nameFuJiaBiao;
                    switch (m)
                    {
                        case 1:
                            dr["Name"] = "检查所见";
                            dr["ItemCol1"] = dtPhoto.Rows[0]["memo_sj"].ToString();
                            dr["Number"] = 0;
                            break;
                        case 2:
                            dr["Name"] = "诊断提示";
                            dr["ItemCol1"] = dtPhoto.Rows[0]["memo_jg"].ToString();
                            dr["Number"] = 0;
                            break;
                        case 0:
                            dr["Name"] = "检查图像";
                            string useftp = new xmlBF().GetNodeValue("Config/ftp/useftp").ToString();
                            string sqlPhoto = "select photo,file_name,FTPUSERID,FTPPASSWORD from  tj_clientphoto where reg_id = " + regID + " and memo = '" + type.Replace("'", "''") + "'" + "order by createtime";
                            DataTable dtphoto2 = this.query.GetTable(sqlPhoto);
                            // Capped at nine to match the Picture1 to Picture9 columns; with 12
                            // photos only the first nine in query order are placed.
                            int number = dtphoto2.Rows.Count;//设定不论非本地存储还是本地定格9张，不够9张就显示else
                            if (number > 9)
                            {
                                number = 9;
                            }
                            dr["Number"] = number;
                            for (int n = 0; n < number; n++)
                            {
                                string inputName = "Picture" + (n + 1);
                                // useftp is read from the config file for each type; "1" loads
                                // each picture from FTP by file name and credentials, any other
                                // value casts the photo column to bytes.
                                if (useftp == "1")
                                {
                                    string fileName = dtphoto2.Rows[n]["file_name"].ToString();
                                    string userName = dtphoto2.Rows[n]["FTPUSERID"].ToString();
                                    string ftppwd = dtphoto2.Rows[n]["FTPPASSWORD"].ToString();
                                    try
                                    {
                                        dr[inputName] = new FtpBF().getPhoto(fileName, userName, ftppwd);
                                    }
                                    catch (Exception)
                                    {
                                        //出错后不能让体检单打印出来无影响后面体检单生成出错，所以这里用try，失败了就放空吧
                                    }
                                }
                                else
                                {
                                    dr[inputName] = (Byte[])dtphoto2.Rows[n]["photo"];
                                }
                            }
                            break;
                    }
                    this.dtPicture.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Adds the attached-image rows for one examinee: for each distinct photo memo it writes an
        /// image row, a findings row and a conclusion row to dtPicture.
        /// </summary>
        public void SetPicture(int userid, int regID)
        {
            //查询图片类型
            string sqlpictureType = "select distinct memo from tj_clientphoto  where reg_id = " + regID + "";
            DataTable dtPhotoType = this.query.GetTable(sqlpictureType);
            for (int i = 0; i < dtPhotoType.Rows.Count; i++)//按影像类型循环
            {
                string type = dtPhotoType.Rows[i]["memo"].ToString();
                //查询相同类型的图像，查询条件是影像类型，即memo
                string sqlphoto = "select a.createtime, a.memo_sj,a.memo_jg , b.real_name from tj_clientphoto  a,jb_worker_lst  b where a.create_by = b.worker_id  and reg_id = " + regID + " and a.memo = '" + type.Replace("'", "''") + "' order by createtime desc";
                DataTable dtPhoto = this.query.GetTable(sqlphoto);
                // A memo whose photos have no matching worker record yields no rows here.
                if (dtPhoto.Rows.Count == 0)
                {
                    continue;
                }
                // Photos are newest first, so the time and the findings and conclusion texts come
                // from the latest photo.
                string dateFuJiaBiao = dtPhoto.Rows[0]["createtime"].ToString();//生成时间
                string nameFuJiaBiao = "";
                DataView dataView = new DataView(dtPhoto);
                // Distinct worker names, each followed by a space: workers A and B give "A B ".
                DataTable dtName = dataView.ToTable(true, new string[] { "real_name" });
                for (int m = 0; m <= dtName.Rows.Count - 1; m++)
                {
                    nameFuJiaBiao = nameFuJiaBiao + dtName.Rows[m]["real_name"].ToString() + " ";//操作人
                }
                // Same memo split as in the three-argument overload; parts 0, 1 and 2 become
                // BiaoName, Info2 and Info3.
                string[] strings = this.tools.GetSplitString(":", type);
                string fubiaoName = strings[0];
                string showJieLun = strings[2];
                string showName = strings[1];
                //每种影像类型插入3行数据：检查图像、检查所见、诊断提示
                for (int m = 0; m < 3; m++)
                {
                    autoFuJiaBiaoID = autoFuJiaBiaoID + 1;
                    DataRow dr = this.dtPicture.NewRow();
                    dr["FuJiaBiaoID"] = this.autoFuJiaBiaoID;
                    dr["UserID"] = userid;
                    dr["IsShow"] = 1;
                    dr["BiaoName"] = fubiaoName;
                    dr["Info1"] = "";
                    dr["Info2"] = showName;
                    dr["Info3"] = showJieLun;
                    dr["Info4"] = dateFuJiaBiao;
                    dr["Info5"] = nameFuJiaBiao;
                    switch (m)
                    {
                        case 1:
                            dr["Name"] = "检查所见";
                            dr["ItemCol1"] = dtPhoto.Rows[0]["memo_sj"].ToString();
                            dr["Number"] = 0;
                            break;
                        case 2:
                            dr["Name"] = "诊断提示";
                            dr["ItemCol1"] = dtPhoto.Rows[0]["memo_jg"].ToString();
                            dr["Number"] = 0;
                            break;
                        case 0:
                            dr["Name"] = "检查图像";
                            string useftp = new xmlBF().GetNodeValue("Config/ftp/useftp").ToString();
                            // This query has no worker join, so photos without a worker record
                            // still count toward Number here.
                            string sqlPhoto = "select photo,file_name,FTPUSERID,FTPPASSWORD from  tj_clientphoto where reg_id = " + regID + " and memo = '" + type.Replace("'", "''") + "'" + "order by createtime desc";
                            DataTable dtphoto2 = this.query.GetTable(sqlPhoto);
                            int number = dtphoto2.Rows.Count;//设定不论非本地存储还是本地定格9张，不够9张就显示else
                            if (number > 9)
                            {
                                number = 9;
                            }
                            // Capped at nine as in the other overload; with newest first, the nine
                            // latest photos are kept.
                            dr["Number"] = number;
                            for (int n = 0; n < number; n++)
                            {
                                string inputName = "Picture" + (n + 1);
                                if (useftp == "1")
                                {
                                    string fileName = dtphoto2.Rows[n]["file_name"].ToString();
                                    string userName = dtphoto2.Rows[n]["FTPUSERID"].ToString();
                                    string ftppwd = dtphoto2.Rows[n]["FTPPASSWORD"].ToString();
                                    // An exception from getPhoto is not caught here and ends the
                                    // whole CreateTjZjTable call, unlike in the three-argument
                                    // overload.
                                    dr[inputName] = new FtpBF().getPhoto(fileName, userName, ftppwd);//从ftp取出图片，给字段赋值
                                }
                                else//从数据库取出图片，给字段赋值
                                {
                                    dr[inputName] = (Byte[])dtphoto2.Rows[n]["photo"];
                                }
                            }
                            break;
                    }
                    this.dtPicture.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// 获得报表的类型，（即原先打印体检报告哪个报告，这里是基于原本体检报告的扩展，原先一般是三种）
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <param name="inType">普通指引1、领导2、专家4、团体指引5、领导专家6、团体领导指引7、3有记录的、0无记录</param>
        /// <returns>返回报表的类型</returns>
        private int GetReportTypeByRegIDAndInType(int regID, int inType)
        {
            // Types not listed in the switch pass through unchanged.
            int returnType = inType;
            switch (inType)
            {
                // Type 1 by main check and photos: neither gives 3, photos only gives 5, main
                // check only gives 6, and both keep 1.
                case 1:
                    if (!isHasMainCheck(regID))
                    {
                        if(!isHasPictur(regID))
                        {
                            returnType = 3;
                        }
                        else
                        {
                            returnType = 5;
                        }
                    }
                    else
                    {
                        if(!isHasPictur(regID))
                        {
                            returnType = 6;
                        }
                    }                    
                    break;
                // Type 2 needs a main check; without one it becomes 0 and the examinee is skipped.
                case 2:
                    if (!isHasMainCheck(regID))
                    {
                        returnType = 0;
                    }
                    break;
                // Type 4: neither gives 0, photos only gives 7, main check only gives 2, and both
                // keep 4.
                case 4:
                    if (!isHasMainCheck(regID))
                    {
                        if(!isHasPictur(regID))
                        {
                            returnType = 0;
                        }
                        else
                        {
                            returnType = 7;
                        }
                    }
                    else
                    {
                        if (!isHasPictur(regID))
                        {
                            returnType = 2;
                        }
                    }
                    break;
                // Type 5 without photos falls back to 3.
                case 5:
                    if (!isHasPictur(regID))
                    {
                        returnType = 3;
                    }
                    break;
                // Type 6 without a main check falls back to 3.
                case 6:
                    if (!isHasMainCheck(regID))
                    {
                        returnType = 3;
                    }
                    break;
                // Type 7 without photos becomes 0, so the examinee is skipped.
                case 7:
                    if (!isHasPictur(regID))
                    {
                        returnType = 0;
                    }
                    break;
                default:
                    break;
            }
            return returnType;
        }
        /// <summary>
        /// 判断主检是否存在
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <returns>存在返回true,不存在返回false</returns>
        private bool isHasMainCheck(int regID)
        {
            // True only when the registration's check_state_id equals 48; any other value gives
            // false.
            int checkStateId = this.query.GetInt(@"select check_state_id from tj_regist where reg_id = " + regID + "");
            if (checkStateId == 48)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 判断是否有附加表
        /// </summary>
        /// <param name="regID">体检登记ID</param>
        /// <returns>有返回ture，无返回false</returns>
        private bool isHasPictur(int regID)
        {
            // Any tj_clientphoto row for the registration counts, with or without a worker record.
            int num = this.query.GetInt("select count(reg_id) from tj_clientphoto where reg_id = " + regID + " ");
            if (num > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
