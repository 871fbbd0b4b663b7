/*
 * Builds the in-memory tables behind one client's report from Oracle views, using concatenated
 * SQL. The tables are a hospital header, a client profile, a KsType table of report sections, an
 * Item table of report lines and a FuJiaBiao table of image sheets. The constructor only creates
 * the empty schemas; CreateTjZjTable fills the hospital and client rows, turns the rows of
 * v_tj_gybjfx into sections and lines, and returns four of the tables in a new DataSet. The public
 * set* methods append more sections to the same shared tables: each bumps autoKsID, adds a KsType
 * row, then calls a helper that stamps that same value on its Item rows. zjXuhao numbers advice
 * lines across every advice call on one instance, and setjczsKs sets isHasJCZS, which setZjjyKs2
 * reads afterwards.
 */
using System;
using System.Linq;
using System.Data;
using Common;
using CheckUpBF;
using CommonAccess;
using Websharp.Data;
namespace CheckUpBF
{
    /// <summary>
    /// One instance carries the counters and tables for a single client's report. The tables are
    /// created once in the constructor and only appended to, never cleared, so rows from every fill
    /// call made on the instance accumulate.
    /// </summary>
    public class Tj_Report_QSFX
    {
        /// <summary>
        /// Each Create method replaces this with a new DataSet, but the DataTables stay fields. A
        /// DataTable can belong to only one DataSet at a time, so they can join only the first
        /// DataSet built on this instance; a second Tables.Add of the same table throws
        /// ArgumentException.
        /// </summary>
        private DataSet dsTjZj;
        private DataTable dtHospital;
        private DataTable dtClient;
        private DataTable dtItem;
        private DataTable dtKs;
        private DataTable dtPicture;
        /// <summary>
        /// Shared query helper for most single-table reads and scalar lookups. Several methods
        /// still create a fresh QueryBF per query. Some declare a local named query that hides this
        /// field, which is why they write this.query for the data read.
        /// </summary>
        private QueryBF query;
        private Tj_ClientCheckBF tjBF;
        /// <summary>
        /// Used where a whole DataSet comes back from ExecuteDataset with CommandType.Text. Callers
        /// read only its first table and treat zero rows as "not found".
        /// </summary>
        private OracleDataAccess oda;
        private int hospitalID;
        private DataTable dtPara;
        private int reportType;
        /// <summary>
        /// Section key counter. Each section method increments it before adding its KsType row, and
        /// the Item helpers write its current value into KsTypeID; that is how lines are joined to
        /// their section. CreateTaoDaDataSet resets it to 0. CreateTjZjTable numbers its own
        /// sections from 1 by loop position without touching it.
        /// </summary>
        private int autoKsID;
        /// <summary>
        /// Incremented once per Item row that SetTjItem adds, including its placeholder row.
        /// </summary>
        private int autoItemID;
        private Tools tools;//工具类
        private int cid;//顾客的ID
        private int lcID;
        private int fzID;
        private int sysID;
        private int printType;
        /// <summary>
        /// Running id for FuJiaBiao rows. Both SetPicture overloads increment it before each row,
        /// so ids stay distinct across image labels and repeated calls.
        /// </summary>
        private int autoFuJiaBiaoID;
        /// <summary>
        /// Running number for advice lines in SetZjjyItem(regID, ...) and SetZjjyItem2. It is never
        /// reset, so if two advice groups of 2 and 3 lines are filled in turn, their lines are
        /// numbered 1–2 and 3–5.
        /// </summary>
        private int zjXuhao = 0;
        /// <summary>
        /// Set to true by setjczsKs as soon as it adds any section row. setZjjyKs2 reads it to
        /// choose KsIsNewPage, so setjczsKs has to run first for that choice to reflect the
        /// sections actually added.
        /// </summary>
        private bool isHasJCZS = false;
        /// <summary>
        /// 创建检查分析的数据集
        /// </summary>
        /// <param name="cid">顾客的ID</param>
        /// <param name="hospitalID">医院ID</param>
        /// <param name="printType">打印类型</param>
        public Tj_Report_QSFX(int cid,int hospitalID,int printType)
        {
            // Helpers are created first because nothing else assigns them, and every later query
            // goes through query, oda or a fresh QueryBF.
            query = new QueryBF();
            tjBF = new Tj_ClientCheckBF();
            tools = new Tools();
            oda = new OracleDataAccess();
            this.reportType = reportType;
            this.cid = cid;
            this.hospitalID = hospitalID;
            this.printType = printType;
            // Each table is created with its name and then given its columns by the matching Build
            // method. These names become the TableName values seen in the returned DataSet. Each
            // Build call must follow its table's creation because it adds columns to that field.
            dtHospital = new DataTable("Hospital");
            BuildHospitalInfoTable();
            dtClient = new DataTable("UserInfo");
            BuildUserInfoTable();
            dtItem = new DataTable("Item");
            BuildItemTable();
            dtKs = new DataTable("KsType");
            BuildKsTable();
            dtPicture = new DataTable("FuJiaBiao");
            BuildPictureTable();
        }
        /// <summary>
        /// 创建并填充体检的DataSet
        /// </summary>
        /// <returns></returns>
        public DataSet CreateTjZjTable()
        {
            // Each lookup asks the database function Get_ItemID_By_ItemName for the id of a fixed
            // name and reads Rows[0] with no row check. All three must return a row, or
            // IndexOutOfRangeException ends the build. The ids are later compared with each
            // group's kstypeid to set KsClassID.
            string sql = "select Get_ItemID_By_ItemName('临床')as itemid from dual";
            DataTable dtlc = new QueryBF().GetTable(sql);
            lcID = StaticTool.ToInt(dtlc.Rows[0]["ITEMID"]);
            sql = "select Get_ItemID_By_ItemName('物理')as itemid from dual";

            dtlc = new QueryBF().GetTable(sql);
            fzID = StaticTool.ToInt(dtlc.Rows[0]["ITEMID"]);

            sql = "select Get_ItemID_By_ItemName('实验室')as itemid from dual";
            dtlc = new QueryBF().GetTable(sql);
            sysID = StaticTool.ToInt(dtlc.Rows[0]["ITEMID"]);
            // The hospital and client rows are filled before the sections. SetZyd_User_Info
            // receives 1 as its report type, which lands in UserIsShow.
            SetZyd_Hospital_Info();
            SetZyd_User_Info(cid, 1);    
             // check_time is aliased as time and read back under that name for Ietminfo5. The
             // ORDER BY on the report-place columns sets the order in which groups are found
             // below, since the distinct pass keeps first-occurrence order.
             DataTable dt = new QueryBF().GetTable("select t.barcode,t.reg_id,t.check_times,t.regtime,t.kstypeid,t.kstypename,t.ksname,t.item_id,"
             + "t.item_name,t.check_rusult,t.check_time time,memo,unit from v_tj_gybjfx t where cid="
            + cid+ " order by t.kstype_Report_place,t.ks_report_place,t.window_place,t.reg_id ");
            DataView dv = dt.DefaultView;
            // ToTable(true, ...) keeps one row per distinct kstypeid, kstypename and ksname
            // combination, in first-seen order. For input rows (T1,A), (T1,A), (T2,B) it yields
            // two groups, whose positions 0 and 1 become KsTypeID 1 and 2.
            DataTable dtKsTp = dv.ToTable(true, new string[] { "kstypeid", "kstypename", "ksname" });
            for (int a = 0; a < dtKsTp.Rows.Count; a++)
            {
                DataRow drKstj = dtKs.NewRow();
                drKstj["UserID"] = cid;
                // The 1-based group position is the only link between this section row and its
                // lines, which copy the same a + 1 into their KsTypeID.
                drKstj["KsTypeID"] = a + 1;
                drKstj["KsClassName"] = dtKsTp.Rows[a]["kstypename"].ToString();
                // Lines default to flag "1". Only the group whose kstypeid equals sysID switches
                // to "2", which turns on the numeric screening below and is copied into Ietminfo1.
                // The three tests are independent: a group matching none of the ids leaves
                // KsClassID null, and if two looked-up ids were equal the later assignment would
                // stand.
                string ISshowIndictorYCjg="1";
                if (StaticTool.ToInt(dtKsTp.Rows[a]["kstypeid"])== lcID)
                {
                    drKstj["KsClassID"] = 2;
                }
                if (StaticTool.ToInt(dtKsTp.Rows[a]["kstypeid"])== fzID)
                {
                    drKstj["KsClassID"] = 3;
                }
                if (StaticTool.ToInt(dtKsTp.Rows[a]["kstypeid"])== sysID)
                {
                    drKstj["KsClassID"] = 4;
                    ISshowIndictorYCjg = "2";
                }
                drKstj["KsName"] = dtKsTp.Rows[a]["ksname"].ToString();
                drKstj["KsIsCheck"] = 1;
                drKstj["KsIsShow"] = 1;
                dtKs.Rows.Add(drKstj);
                // Lines are matched back to their group by kstypename and ksname text through
                // DataTable.Select on the full query result.
                DataRow[] drs = dt.Select("kstypename='" +dtKsTp.Rows[a]["kstypename"].ToString()+"' and ksname='"+dtKsTp.Rows[a]["ksname"].ToString()+"'");
                for (int b = 0; b < drs.Length; b++)
                {
                    DataRow drItem = dtItem.NewRow();
                    drItem["ItemID"] = drs[b]["item_id"];
                    drItem["KsTypeID"] = a + 1;
                    drItem["ItemName"] = drs[b]["item_name"];
                    drItem["ItemCol1"] = drs[b]["check_rusult"].ToString();
                    drItem["ItemCol3"] = drs[b]["memo"].ToString();
                    drItem["ItemCol2"] = drs[b]["unit"].ToString();
                    // ItemCol1 always keeps the raw result text. Only when Tools.checkZhengDecimal
                    // accepts that text is the value also stored in the decimal column ItemCol6;
                    // otherwise ItemCol6 stays null.
                    if (new Tools().checkZhengDecimal(drs[b]["check_rusult"].ToString()))
                    {
                        drItem["ItemCol6"] = StaticTool.ToDecimal(drs[b]["check_rusult"]);
                    }
                    drItem["ItemIsAbnormity"] = "1";
                    drItem["ItemIsShow"] = "1";
                    // For flag-"2" groups, a line is kept only if every row of the same group and
                    // item_name passes checkZhengDecimal. With three rows for one item where one
                    // is rejected, iss turns false for each of the three, and none of them is
                    // added.
                    bool iss = true;
                    //灰度值 数值才显示
                    if (ISshowIndictorYCjg == "2")
                    {
                        DataRow[] showitem = dt.Select("kstypename='" + dtKsTp.Rows[a]["kstypename"].ToString() + "' and ksname='" + dtKsTp.Rows[a]["ksname"].ToString() + "' and item_name='" + drs[b]["item_name"].ToString() + "'");
                        for (int c = 0; c < showitem.Length; c++)
                        {
                            if (!new Tools().checkZhengDecimal(showitem[c]["check_rusult"].ToString()))
                            {
                                iss = false; 
                            }
                        }

                    }


                    drItem["Ietminfo1"] = ISshowIndictorYCjg;
                    drItem["Ietminfo2"] = drs[b]["check_times"].ToString();
                    // Both dates go through StaticTool.ToDataTime and then ToShortDateString,
                    // whose format follows the current culture.
                    drItem["Ietminfo3"] = StaticTool.ToDataTime(drs[b]["regtime"]).ToShortDateString();
                    drItem["Ietminfo4"] = drs[b]["barcode"].ToString();
                    drItem["Ietminfo5"] = StaticTool.ToDataTime(drs[b]["time"]).ToShortDateString();
                    // The flag is only ever "1" or "2". "1" lines are always added; "2" lines only
                    // when iss survived the screening.
                    if (ISshowIndictorYCjg == "2" && iss)
                    {
                        dtItem.Rows.Add(drItem);
                    }
                    else
                        if (ISshowIndictorYCjg == "1") 
                        {
                            dtItem.Rows.Add(drItem);
                        }  

                }
            }
            // dtPicture is not part of this DataSet. Because the tables go into a new DataSet on
            // each call, a second call on one instance fails when adding them.
            dsTjZj = new DataSet();
            dsTjZj.Tables.Add(dtHospital);
            dsTjZj.Tables.Add(dtClient);
            dsTjZj.Tables.Add(dtKs);
            dsTjZj.Tables.Add(dtItem);
            return dsTjZj;
        }
        #region 资料表的构建
        /// <summary>
        /// 构建医院信息表
        /// </summary>
        private void BuildHospitalInfoTable()
        {
            // Every column is text except the logo image (byte[]) and the print-state int.
            // SetZyd_Hospital_Info fills only some of them, and the unfilled columns stay null.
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
            dtHospital.Columns.Add("HospitalTJHeaderName1", typeof(string));
            dtHospital.Columns.Add("HospitalTJHeaderName2", typeof(string));
            dtHospital.Columns.Add("HospitalTJFooterName1", typeof(string));
            dtHospital.Columns.Add("HospitalTJFooterName2", typeof(string));
            dtHospital.Columns.Add("HospitalZJHeaderName1", typeof(string));
            dtHospital.Columns.Add("HospitalZJHeaderName2", typeof(string));
            dtHospital.Columns.Add("HospitalZjFooterName1", typeof(string));
            dtHospital.Columns.Add("HospitalZjFooterName2", typeof(string));
            dtHospital.Columns.Add("DrawDate", typeof(string));
            dtHospital.Columns.Add("HospitalTJElseInfo1", typeof(string));
            dtHospital.Columns.Add("HospitalTJElseInfo2", typeof(string));
            dtHospital.Columns.Add("TJAdvert", typeof(string));
            dtHospital.Columns.Add("HospitalMemo", typeof(string));
            dtHospital.Columns.Add("HospitalElsePhoto1", typeof(byte[]));
            dtHospital.Columns.Add("Info1", typeof(string));
            dtHospital.Columns.Add("Info2", typeof(string));
            dtHospital.Columns.Add("Info3", typeof(string));
            dtHospital.Columns.Add("Dayinzhuangtai", typeof(int));//打印状态
        }
        /// <summary>
        ///  构建体检人信息表
        /// </summary>
        private void BuildUserInfoTable()
        {
            // UserID is the only int column and UserPhoto the only byte[] column. SetZyd_User_Info
            // fills a subset, chiefly from v_client_base_info and the contact, certificate and
            // extra-info views.
            dtClient.Columns.Add("UserID", typeof(int));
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

            dtClient.Columns.Add("UserPhoto", typeof(byte[]));
            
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
            dtClient.Columns.Add("UserRemark", typeof(string));
            dtClient.Columns.Add("UserZJDate", typeof(string));
            dtClient.Columns.Add("UserZJDoctor", typeof(string));
            dtClient.Columns.Add("UserIsShow", typeof(string));

            dtClient.Columns.Add("Chushenyisheng", typeof(string));
            dtClient.Columns.Add("Zhongjianjielun", typeof(string));
            dtClient.Columns.Add("Jiankangjianyi", typeof(string));
        }
        /// <summary>
        /// 构建检查项目信息表
        /// </summary>
        private void BuildItemTable()
        {
            // ItemCol6 through ItemCol10 are decimal so numeric results can be stored as numbers.
            // Every other column, KsTypeID included, is text, so the int counters written there
            // are stored in string form and compare equal to KsType.KsTypeID, which is also text.
            dtItem.Columns.Add("ItemID", typeof(string));
            dtItem.Columns.Add("KsTypeID", typeof(string));
            dtItem.Columns.Add("ItemName", typeof(string));
            dtItem.Columns.Add("ItemCol1", typeof(string));
            dtItem.Columns.Add("ItemCol2", typeof(string));
            dtItem.Columns.Add("ItemCol3", typeof(string));
            dtItem.Columns.Add("ItemCol4", typeof(string));
            dtItem.Columns.Add("ItemCol5", typeof(string));
            dtItem.Columns.Add("ItemCol6", typeof(decimal));
            dtItem.Columns.Add("ItemCol7", typeof(decimal));
            dtItem.Columns.Add("ItemCol8", typeof(decimal));
            dtItem.Columns.Add("ItemCol9", typeof(decimal));
            dtItem.Columns.Add("ItemCol10",typeof(decimal));
            dtItem.Columns.Add("ItemIsAbnormity", typeof(string));
            dtItem.Columns.Add("UserAssociatorGrade", typeof(string));
            dtItem.Columns.Add("ItemIsShow", typeof(string));
            dtItem.Columns.Add("Ietminfo1", typeof(string));
            dtItem.Columns.Add("Ietminfo2", typeof(string));
            dtItem.Columns.Add("Ietminfo3", typeof(string));
            dtItem.Columns.Add("Ietminfo4", typeof(string));
            dtItem.Columns.Add("Ietminfo5", typeof(string));
        }
        /// <summary>
        /// 构建科室信息表
        /// </summary>
        private void BuildKsTable()
        {
            // KsIsNewPage, KsType and KsClassID are text columns that receive int literals from
            // the section methods; the DataColumn converts them to strings on assignment.
            dtKs.Columns.Add("KsTypeID", typeof(string));
            dtKs.Columns.Add("UserID", typeof(int));
            dtKs.Columns.Add("KsClassName", typeof(string));
            dtKs.Columns.Add("KsClassID", typeof(string));
            dtKs.Columns.Add("KsIsNewPage", typeof(string));
            dtKs.Columns.Add("KsName", typeof(string));
            dtKs.Columns.Add("KsType", typeof(string));
            dtKs.Columns.Add("KsCheckDoc", typeof(string));
            dtKs.Columns.Add("KsAuditingDoc", typeof(string));
            dtKs.Columns.Add("KsCheckDate", typeof(string));
            dtKs.Columns.Add("KsIsCheck", typeof(string));
            dtKs.Columns.Add("KsIsShow", typeof(string));
            dtKs.Columns.Add("KsNodule", typeof(string));
            dtKs.Columns.Add("Ksinfo1", typeof(string));
        }
        private void BuildPictureTable()
        {
            // Picture1 to Picture9 match the cap of nine images per row in SetPicture, and Number
            // records how many of them are filled.
            dtPicture.Columns.Add("FuJiaBiaoID", typeof(int));
            dtPicture.Columns.Add("UserID", typeof(int));
            dtPicture.Columns.Add("IsShow", typeof(int));
            dtPicture.Columns.Add("BiaoName", typeof(string));
            dtPicture.Columns.Add("Name", typeof(string));
            dtPicture.Columns.Add("ItemCol1", typeof(string));
            dtPicture.Columns.Add("ItemCol2", typeof(string));
            dtPicture.Columns.Add("ItemCol3", typeof(string));
            dtPicture.Columns.Add("ItemCol4", typeof(string));
            dtPicture.Columns.Add("ItemCol5", typeof(string));
            dtPicture.Columns.Add("ItemCol6", typeof(string));
            dtPicture.Columns.Add("Number", typeof(int));
            dtPicture.Columns.Add("Picture1", typeof(byte[]));
            dtPicture.Columns.Add("Picture2", typeof(byte[]));
            dtPicture.Columns.Add("Picture3", typeof(byte[]));
            dtPicture.Columns.Add("Picture4", typeof(byte[]));
            dtPicture.Columns.Add("Picture5", typeof(byte[]));
            dtPicture.Columns.Add("Picture6", typeof(byte[]));
            dtPicture.Columns.Add("Picture7", typeof(byte[]));
            dtPicture.Columns.Add("Picture8", typeof(byte[]));
            dtPicture.Columns.Add("Picture9", typeof(byte[]));
            dtPicture.Columns.Add("Info1", typeof(string));
            dtPicture.Columns.Add("Info2", typeof(string));
            dtPicture.Columns.Add("Info3", typeof(string));
            dtPicture.Columns.Add("Info4", typeof(string));
            dtPicture.Columns.Add("Info5", typeof(string));

        }
        #endregion
        #region 信息的填充
        /// <summary>
        /// 填充报告封面
        /// </summary>
        private void SetZyd_Hospital_Info()
        {
            // psql supplies the header, footer and Info texts from the system parameter helper.
            // The view query supplies the name, address, phones, fax and memo.
            Query_sys_para_lstBF psql = new Query_sys_para_lstBF();
            string sql = "select  HOSPITAL_ID , HOSPITAL_NAME , PYM , ADDRESS , CITY_CODE , CITY_NAME , AREA_NAME , "
               +"AREA_CODE , CITY_ID , AREA_ID , TJPHONE , ZJPHONE , HEALPHONE , FAX , MEMO from v_hospital_info where HOSPITAL_ID = "+ hospitalID;//医院基本信息
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataRow dr = dtHospital.NewRow();
            dr["HospitalID"] = hospitalID;
            // Only the first matching row is used. When hospitalID matches nothing, the text
            // fields are set to empty strings rather than left null, while HospitalID still
            // carries the requested id.
            if (ds.Tables[0].Rows.Count > 0)
            {
                dr["HospitalName"] = ds.Tables[0].Rows[0]["HOSPITAL_NAME"].ToString();
                dr["HospitalAddress"] = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
                dr["HospitalPhone1"] = ds.Tables[0].Rows[0]["TJPHONE"].ToString();
                dr["HospitalPhone2"] = ds.Tables[0].Rows[0]["ZJPHONE"].ToString();
                dr["HospitalPhone3"] = ds.Tables[0].Rows[0]["HEALPHONE"].ToString();
                dr["HospitalFax1"] = ds.Tables[0].Rows[0]["FAX"].ToString();
                dr["HospitalMemo"] = ds.Tables[0].Rows[0]["MEMO"].ToString();
            }
            else
            {
                dr["HospitalName"] = "";
                dr["HospitalAddress"] ="";
                dr["HospitalPhone1"] = "";
                dr["HospitalPhone2"] = "";
                dr["HospitalPhone3"] = "";
                dr["HospitalFax1"] = "";
                dr["HospitalMemo"] = "";
            }
            // The logo is read from hospital 1 regardless of hospitalID. A missing row or null
            // logo leaves the logo column empty.
            DataTable dt = query.GetTable("select logo from kh_hospital where hospital_id=1");
            if (dt.Rows.Count > 0 && !Convert.IsDBNull(dt.Rows[0]["logo"]))
            {
                dr["HospitalElsePhoto1"] = (byte[])dt.Rows[0]["logo"];
            }
             // Header and footer texts come one per getter and are written exactly as returned.
             dr["HospitalTJHeaderName1"] = psql.Get_YGTJWJTXX();
             dr["HospitalTJHeaderName2"] = psql.Get_YGTJWJTXXFu();
             dr["HospitalTJFooterName1"] = psql.Get_YGTJWJWXX();
             dr["HospitalTJFooterName2"] = psql.Get_YGTJWJWXXF();
             dr["HospitalZJHeaderName1"] = psql.Get_YGZJWJTXX();
             dr["HospitalZJHeaderName2"] =psql.Get_YGZJWJTXXF();
             dr["HospitalZjFooterName1"] = psql.Get_YGZJWJWXXX();
             dr["HospitalZjFooterName2"] = psql.Get_YGZJWJWXXXF();

             dr["Info1"] = psql.GET_ZhuJian_ShowVenerability();
             dr["Info2"] = psql.GET_ZhuJian_ShowSalute();
             dr["Info3"] = psql.GET_ZhuJian_ShowNarrate();
             dr["Dayinzhuangtai"] = printType;
            // Each call appends one more hospital row, so the table holds one row per call made on
            // this instance.
            dtHospital.Rows.Add(dr);
        }

        /// <summary>
        /// 检查人基本的信息表
        /// </summary>
        /// <param name="userid">顾客ID</param>
        /// <param name="reportType">报告打印类型</param>
        private void SetZyd_User_Info(int userid, int reportType)
        {

            // The age is computed in SQL as current year minus birth year plus one and returned
            // under the alias BIRTHDAY, which is what UserAge receives. For a client born in year
            // Y and read in year Y + 34, it gives 35. A null birthday gives a null age.
            string sql = "select CID,CCODE,NAME,  (to_char(sysdate,'yyyy')-to_char(BIRTHDAY,'yyyy')+1 ) BIRTHDAY,SEX_NAME,CLIENT_USE_STATE_NAME,MARRIAGE_TYPE_NAME,COUNTRY_TYPE_NAME,NATION_TYPE_NAME,ADDRESS,IDENTITY_CARD,CLASS_NAME,GROUP_NAME,group_id from v_client_base_info t where cid = "+ userid;//客户基本信息
              DataSet ds = new DataSet();
              ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataRow drZyd = dtClient.NewRow();
            // UserIsShow is written before the existence check. So even when no base row exists,
            // the added row carries the report type while UserID and the base fields stay null;
            // the contact and photo lookups still run.
            drZyd["UserIsShow"] = reportType;//不为1则为非正常
            if (ds.Tables[0].Rows.Count > 0)
            {
                drZyd["UserID"] = userid;
                // "HosPitalID" differs in case from the column HospitalID. DataRow lookup by name
                // falls back to a case-insensitive match, so this writes the HospitalID column.
                drZyd["HosPitalID"] = hospitalID;
                drZyd["UserName"] = ds.Tables[0].Rows[0]["NAME"].ToString();
                drZyd["UserSex"] = ds.Tables[0].Rows[0]["SEX_NAME"].ToString();
                drZyd["UserAge"] = ds.Tables[0].Rows[0]["BIRTHDAY"].ToString();
                drZyd["UserMarriage"] = ds.Tables[0].Rows[0]["MARRIAGE_TYPE_NAME"].ToString();
                drZyd["UserFolk"] = ds.Tables[0].Rows[0]["NATION_TYPE_NAME"].ToString();
                drZyd["UserSSCountry"] = ds.Tables[0].Rows[0]["COUNTRY_TYPE_NAME"].ToString();
                drZyd["UserAddress1"] = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
                drZyd["UserCard"] = ds.Tables[0].Rows[0]["IDENTITY_CARD"].ToString();
                drZyd["UserTJID"] = ds.Tables[0].Rows[0]["CCODE"].ToString();
                drZyd["UserAssociatorGrade"] = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                // A client of no group gets no group name. The full group path from
                // the database function replaces the plain group name.
                if (ds.Tables[0].Rows[0]["group_id"] != DBNull.Value)
                {
                    int teamid = System.Convert.ToInt32(ds.Tables[0].Rows[0]["group_id"]);
                    // The group id is read as Int32 and embedded in the call to
                    // get_group_all_name_by_id; the returned string is stored as the group name.
                    string groupTreeName = query.GetScalar("select get_group_all_name_by_id(" + teamid + ") as group_all_name from dual");
                    drZyd["UserSSGroupName"] = groupTreeName;
                }
            }

            // Contact types 1 to 5 are read with one query each. Where two slots exist, the first
            // two rows fill them and further rows are dropped. The queries have no ORDER BY, so
            // which contact lands in slot 1 follows the order the database returns.
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid+" and CONTACT_TYPE_ID= 1";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drZyd["UserMovePhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drZyd["UserMovePhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }

            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 2";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drZyd["UserPhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drZyd["UserPhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            // Types 3 and 4 each have a single slot, so only the first row is kept.
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 3";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drZyd["UserEMail"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 4";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drZyd["UserPostcode"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
            }
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 5";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drZyd["UserElseContact1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
                if (ds.Tables[0].Rows.Count > 1)
                {
                    drZyd["UserElseContact2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
                }
            }
            // Only certificate type 2 and extra-info type 2 are read, each from its first row into
            // one column.
            sql = "select CID,CCODE,CLIENT_CERTIFICATE_TYPE_ID,CLIENT_CERTIFICATE_TYPE_NAME,CERTIFICATE_CODE from v_client_certificate_info t where cid = " + userid + " and CLIENT_CERTIFICATE_TYPE_ID= 2";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drZyd["UserLabourUnionID"] = ds.Tables[0].Rows[0]["CERTIFICATE_CODE"].ToString();
            }
            sql = "select CID,CCODE,INFO_TYPE_ID,INFO_TYPE_NAME,EXT_INFO_CONTENT from v_client_ext_info_info t where cid = " + userid + " and INFO_TYPE_ID= 2"; ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                
                    drZyd["UserHeadship"] = ds.Tables[0].Rows[0]["EXT_INFO_CONTENT"].ToString();
               
            }
            // Only the first photo row is used, and its value is cast directly to byte[].
            sql = "select PHOTO from KH_PHOTO where cid=" + userid;

            DataTable dt = query.GetTable(sql);

            if (dt.Rows.Count > 0)
            {
                drZyd["UserPhoto"] = (byte[])dt.Rows[0]["PHOTO"];
            }

            // One client row is appended per call, with every unset column left null.
            dtClient.Rows.Add(drZyd);
        }
        /// <summary>
        /// 填充检查科室
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <param name="regID">挂号ID</param>
        public void SetTjKs(int userid,int regID)
        {
        }

        /// <summary>
        /// 填充检查科室的项目
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="ksNameID"></param>
        /// <param name="modifyByID"></param>
        private void SetTjItem(int regID, int ksNameID, int modifyByID)
        {
            // Reads the checked results for one registration, section id and modifier, and writes
            // them under the current autoKsID, so the caller must add the section row first. With
            // no rows, a single placeholder line with ItemID and Ietminfo1 set to "99999" and
            // empty text is added, so the section still gets one line.
            string sql = "select item_id,item_name,check_rusult,unit,ckfv,result_state,check_result_flag_id from V_KH_CHECK_ITEMS_FOR_BAOBIAO where reg_id = " + regID + "and ksnameid = " + ksNameID + "and is_checked = 1 and modify_by_id = " + modifyByID;
            DataTable dtData = query.GetTable(sql);//体检所有检查的结果
            if (dtData.Rows.Count <= 0)
            {
                autoItemID++;
                DataRow drItem = dtItem.NewRow();
                drItem["ItemID"] = "99999";
                drItem["KsTypeID"] = autoKsID;
                drItem["ItemName"] = "";
                drItem["ItemCol1"] = "";
                drItem["ItemCol2"] = "";
                drItem["ItemCol3"] = "";
                drItem["ItemCol4"] = "";
                drItem["ItemIsAbnormity"] = "1";
                drItem["ItemIsShow"] = 1;
                drItem["Ietminfo1"] = "99999";
                dtItem.Rows.Add(drItem);
            }
            else
            {
                for (int b = 0; b < dtData.Rows.Count; b++)
                {
                    // Items for which Tj_Query_QT.isShowItemNoteMeaning returns true for argument
                    // 4 are left out; a new Tj_Query_QT is created per row. Kept lines take
                    // ItemIsAbnormity from check_result_flag_id and repeat item_id in Ietminfo1.
                    bool isNoteMeaning = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(dtData.Rows[b]["item_id"]), 4);
                    if (!isNoteMeaning)
                    {
                        autoItemID++;
                        DataRow drItem = dtItem.NewRow();
                        drItem["ItemID"] = dtData.Rows[b]["item_id"].ToString();
                        drItem["KsTypeID"] = autoKsID;
                        drItem["ItemName"] = dtData.Rows[b]["item_name"].ToString();
                        drItem["ItemCol1"] = dtData.Rows[b]["check_rusult"].ToString();
                        drItem["ItemCol2"] = dtData.Rows[b]["unit"].ToString();
                        drItem["ItemCol3"] = dtData.Rows[b]["ckfv"].ToString();
                        drItem["ItemCol4"] = dtData.Rows[b]["result_state"].ToString();
                        drItem["ItemIsAbnormity"] = dtData.Rows[b]["check_result_flag_id"].ToString();
                        drItem["ItemIsShow"] = 1;
                        drItem["Ietminfo1"] = dtData.Rows[b]["item_id"].ToString();
                        dtItem.Rows.Add(drItem);
                    }
                }
            }
        }
        /// <summary>
        /// 填充检查结论科室
        /// </summary>
        /// <param name="regID">挂号ID</param>
        public void setjczsKs(int userid,int regID)
        {
            // The local query holds the parameter helper and hides the field of the same name.
            // Get_BaoB_IsCehckOvewrCanPrintReport picks the source: false reads V_zj_check_main,
            // true reads v_fendavio_check_item_result. Both paths add sections with KsClassID 6,
            // KsIsNewPage 2 and KsType 3, and set isHasJCZS once any row exists.
            Query_sys_para_lstBF query = new Query_sys_para_lstBF();
            bool isCheckOver = query.Get_BaoB_IsCehckOvewrCanPrintReport();
            if (!isCheckOver)
            {
                // One section is added per distinct row of ksnameid, place, name, date and worker,
                // in ksreportplace order. The same ksnameid with two workers or dates yields two
                // sections. Each section's lines are read by SetJczsItem using only the
                // registration and ksnameid.
                string sql = "select distinct ksnameid,ksreportplace,ksname,mc_date,worker_name from V_zj_check_main where reg_id = " + regID + " order by ksreportplace";
                DataTable dt = new QueryBF().GetTable(sql);
                for (int a = 0; a < dt.Rows.Count; a++)
                {
                    isHasJCZS = true;
                    DataRow drKs = dtKs.NewRow();
                    autoKsID++;
                    drKs["KsTypeID"] =autoKsID;
                    drKs["UserID"] = userid.ToString();
                    drKs["KsClassName"] = "检查综述";
                    drKs["KsClassID"] = 6;
                    drKs["KsIsNewPage"] =2;
                    drKs["KsType"] = 3;
                    drKs["KsName"] = dt.Rows[a]["ksname"].ToString();
                    drKs["KsCheckDoc"] = dt.Rows[a]["worker_name"].ToString();
                    drKs["KsCheckDate"] = dt.Rows[a]["mc_date"].ToString();
                    drKs["KsIsCheck"] = 1;
                    drKs["KsIsShow"] = 1;
                    drKs["KsNodule"] = "";
                    dtKs.Rows.Add(drKs);
                    SetJczsItem(regID,StaticTool.ToInt(dt.Rows[a]["ksnameid"]),dt.Rows[a]["ksname"].ToString());
                }
            }
            else
            {

                // Only results whose flag name is not '正常' qualify, and check_time is cut to its
                // year. The distinct rows are therefore per name, place, modifier, year and
                // ksnameid, and they come out in ksreport_place order.
                string sql = "select ksname,ksreport_place,modify_by,check_time,ksnameid from (select distinct ksname as ksname,ksreport_place,modify_by,To_char(check_time,'yyyy') as check_time,ksnameid\r\n from (select reg_id, ksname,ksnameid,item_name,check_rusult,result_state,modify_by,check_time,ksreport_place\r\nfrom v_fendavio_check_item_result t where reg_id=" + regID + " and check_result_flag_name<>'正常' )\r\n)order by ksreport_place";
                DataTable dt = new QueryBF().GetTable(sql);
                string tempname = "";
                for (int a = 0; a < dt.Rows.Count; a++)
                {
                    isHasJCZS = true;
                    DataRow drKs = dtKs.NewRow();
                    // autoKsID is bumped for every row, including rows skipped below, so section
                    // ids can have gaps: for rows A, A, B the ids 1 and 3 are used and 2 is
                    // skipped. The helper reads the value just set, so its lines match the row
                    // added.
                    autoKsID++;
                    drKs["KsTypeID"] = autoKsID;
                    drKs["UserID"] = userid.ToString();
                    drKs["KsClassName"] = "检查综述";
                    drKs["KsClassID"] = 6;
                    drKs["KsIsNewPage"] = 2;
                    drKs["KsType"] = 3;
                    drKs["KsName"] = dt.Rows[a]["ksname"].ToString();
                    drKs["KsCheckDoc"] = dt.Rows[a]["modify_by"].ToString();
                    drKs["KsCheckDate"] = dt.Rows[a]["check_time"].ToString();
                    drKs["KsIsCheck"] = 1;
                    drKs["KsIsShow"] = 1;
                    drKs["KsNodule"] = "";
                    // A row is added only when its ksname differs from the previous row's, so
                    // consecutive repeats of one name collapse into the first. tempname starts
                    // empty, so a first row with an empty ksname is skipped too.
                    if (!dt.Rows[a]["ksname"].ToString().Equals(tempname))
                    {
                        dtKs.Rows.Add(drKs);
                        SetJczsYcksItem(regID, StaticTool.ToInt(dt.Rows[a]["ksnameid"]), dt.Rows[a]["ksname"].ToString());
                    }
                    tempname = dt.Rows[a]["ksname"].ToString();
                }
            }
        }
        public void setZjjyKs(int userid,int regID)
        {
            // Groups the rows that carry advice by section, modifier, name, date and worker,
            // giving one section per combination. Each section is filled by SetZjjyItem for that
            // section and modifier.
            string sql = "select  ksnameid,ksname,mc_date,worker_name,modify_by from V_zj_check_main where reg_id = " + regID+ "and advice is not null group by ksnameid,modify_by,ksname,mc_date,worker_name";

            DataTable dt = new QueryBF().GetTable(sql);//结论
            // When no advice rows exist, the registration's row in v_fendavio_zj_main_check is
            // used instead, but only if exactly one exists. That row carries ksnameid 99999 and an
            // empty ksname. With zero or several such rows, the method adds nothing.
            if (dt.Rows.Count == 0)
            {
                string sql_tl_jl = "select mc_date,worker_name,modify_by, 99999 as ksnameid, '' as ksname from v_fendavio_zj_main_check where reg_id = "+regID;
                DataTable dt1 = query.GetTable(sql_tl_jl);
                if (dt1.Rows.Count == 1)
                {//取的团里的综述数据
                    dt = dt1;
                }
            }
            for (int a = 0; a < dt.Rows.Count; a++)
            {
                DataRow drKs = dtKs.NewRow();
                autoKsID++;
                drKs["KsTypeID"] =autoKsID;
                drKs["UserID"] = userid.ToString();
                drKs["KsClassName"] ="主检建议";
                drKs["KsClassID"] = 7;
                drKs["KsIsNewPage"] = 0;
                // isHasJczs reads the same view with a wider filter, so when the first query
                // returned rows it is true and KsIsNewPage stays 0. The values 2 and 101 can arise
                // only on the fallback row, 101 when no diagnosis exists either. Both checks query
                // the database on every iteration.
                if (!isHasJczs(regID))
                {
                    drKs["KsIsNewPage"] = 2;
                }
                if (!isHasJczs(regID) && !hasZjzd(regID))
                {
                    drKs["KsIsNewPage"] = 101;
                }
                drKs["KsType"] = 3;
                drKs["KsName"] = dt.Rows[a]["ksname"].ToString();
                drKs["KsCheckDoc"] = dt.Rows[a]["worker_name"].ToString();
                drKs["KsCheckDate"] = dt.Rows[a]["mc_date"].ToString();
                drKs["KsIsCheck"] = 1;
                drKs["KsIsShow"] = 1;
                drKs["KsNodule"] = "";
                dtKs.Rows.Add(drKs);
                SetZjjyItem(regID, StaticTool.ToInt(dt.Rows[a]["ksnameid"]), dt.Rows[a]["ksname"].ToString(),StaticTool.ToInt(dt.Rows[a]["modify_by"]));
            }
        }

        public void setZjjyKs2(int userid, int regID)
        {
            // Unlike setZjjyKs, this always adds exactly one section for the whole registration.
            // flag drops to 0 only when the single fallback row is taken, and SetZjjyItem2 then
            // writes the fixed text instead of advice lines.
            int flag = 1;
            string sql = "select  ksnameid,ksname,mc_date,worker_name,modify_by from V_zj_check_main where reg_id = " + regID + "and advice is not null group by ksnameid,modify_by,ksname,mc_date,worker_name";

            DataTable dt = new QueryBF().GetTable(sql);//结论
            if (dt.Rows.Count == 0)
            {
                string sql_tl_jl = "select mc_date,worker_name,modify_by, 99999 as ksnameid, '' as ksname from v_fendavio_zj_main_check where reg_id = " + regID;
                DataTable dt1 = query.GetTable(sql_tl_jl);
                if (dt1.Rows.Count == 1)
                {//取的团里的综述数据
                    dt = dt1;
                    flag = 0;
                }
            }
            DataRow drKs = dtKs.NewRow();
                autoKsID++;
                drKs["KsTypeID"] = autoKsID;
                drKs["UserID"] = userid.ToString();
                drKs["KsClassName"] = "主检建议";
                drKs["KsClassID"] = 7;
                // Later tests override earlier ones. With sections and a diagnosis the value stays
                // 0; no sections but a diagnosis gives 2; sections but no diagnosis gives 99;
                // neither gives 101. isHasJCZS here is the flag left by setjczsKs, not a fresh
                // query.
                drKs["KsIsNewPage"] = 0;
                if (!isHasJCZS)
                {
                    drKs["KsIsNewPage"] = 2;
                }
                if (!hasZjzd(regID))
                {
                    drKs["KsIsNewPage"] = 99;
                }
                if (!isHasJCZS && !hasZjzd(regID))
                { drKs["KsIsNewPage"] = 101; }
                drKs["KsType"] = 3;
                drKs["KsName"] = "";
                // The doctor and date come from the first row. If neither the advice query nor the
                // fallback found a usable row, they are empty and flag stays 1. SetZjjyItem2's
                // advice query uses the same filter, finds nothing, and the section gets no lines.
                if (dt.Rows.Count > 0)
                {
                    drKs["KsCheckDoc"] = dt.Rows[0]["worker_name"].ToString();
                    drKs["KsCheckDate"] = dt.Rows[0]["mc_date"].ToString();
                }
                else
                { 
                  drKs["KsCheckDoc"] = "";
                  drKs["KsCheckDate"] = "";
                }
                drKs["KsIsCheck"] = 1;
                drKs["KsIsShow"] = 1;
                drKs["KsNodule"] = "";
                dtKs.Rows.Add(drKs);
                SetZjjyItem2(regID,flag);
        }       
        public void setZjzdKs(int userid,int regID)
        {
            // Without any diagnosis row, the method adds nothing and leaves autoKsID unchanged.
            // Otherwise it adds one section with KsIsNewPage 99 and fills it through the
            // single-argument SetZjjyItem overload, which reads diagnoses rather than advice.
            if (!hasZjzd(regID))
            {
                return;
            }
            DataRow drKs = dtKs.NewRow();
            autoKsID++;
            drKs["KsTypeID"] = autoKsID;
            drKs["UserID"] = userid.ToString();
            drKs["KsClassName"] = "主检诊断";
            drKs["KsClassID"] = 8;
            drKs["KsType"] = 3;
            drKs["KsIsNewPage"] =99;
            drKs["KsIsCheck"] = 1;
            drKs["KsIsShow"] = 1;
            drKs["KsNodule"] = "";
            drKs["KsName"] = "诊断";
            dtKs.Rows.Add(drKs);
            SetZjjyItem(regID);
        }
        private void SetJczsItem(int regID,int ksNameID,string ksName)
        {
            // Lines are read by registration and ksnameid with no ORDER BY. The parameter helper
            // decides whether item_name and a full-width colon are prefixed; an empty item_name
            // falls back to the bare result. Every line takes ksName as ItemName and the current
            // autoKsID.
            string sql = "select item_name,check_result  from V_zj_check_main where reg_id = "+regID+ "and ksnameid =" + ksNameID;
            Query_sys_para_lstBF query = new Query_sys_para_lstBF();
            DataTable dtValu =this.query.GetTable(sql);//检查结果
            bool isshowName = query.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();
            if (isshowName)
            {
                for (int a = 0; a <dtValu.Rows.Count; a++)
                {
                    DataRow drItem = dtItem.NewRow();
                    drItem["KsTypeID"] = autoKsID;
                    if (!dtValu.Rows[a]["item_name"].ToString().Equals(""))
                    {
                        drItem["ItemCol1"] = dtValu.Rows[a]["item_name"].ToString() + "：" + dtValu.Rows[a]["check_result"].ToString();
                    }
                    else
                    {
                        drItem["ItemCol1"] = dtValu.Rows[a]["check_result"].ToString();
                    }
                    drItem["ItemName"] = ksName;
                    dtItem.Rows.Add(drItem);
                }
            }
            else
            {
                for (int a = 0; a < dtValu.Rows.Count; a++)
                {
                    DataRow drItem = dtItem.NewRow();
                    drItem["KsTypeID"] = autoKsID;
                    drItem["ItemCol1"] = dtValu.Rows[a]["check_result"].ToString();
                    drItem["ItemName"] = ksName;
                    dtItem.Rows.Add(drItem);
                }
            }
        }
        /// <summary>
        /// 添加非阳性结论元素
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="ksNameID"></param>
        /// <param name="ksName"></param>
        private void SetJczsYcksItem(int regID, int ksNameID, string ksName)
        {
            // Only results flagged '异常' are read, ordered by place. Three scalar lookups per call
            // fetch the section id that gets blood-pressure merging and the item ids of the sbp
            // and dbp items.
            string sql = "select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,result_state,modify_by,check_time,ksreport_place,unit,place\r\nfrom v_fendavio_check_item_result t where reg_id="+regID+"  and check_result_flag_name='异常' and ksnameid="+ksNameID+" order by place";
            Query_sys_para_lstBF query = new Query_sys_para_lstBF();
            DataTable dtValu = this.query.GetTable(sql);//检查结果
            bool isshowName = query.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();
            string sbp_val = "";
            string sbp_unit = "";
            string sbp_result = "";
            string dbp_val = "";
            string dbp_unit = "";
            string dbp_result = "";
            sql = "select Get_YiBanJianChaKs_ID() from dual";
            int ybjcks = System.Convert.ToInt32(this.query.GetScalar(sql));
            sql = "select Get_TJ_SgTzSbpDbp_ID('sbp') from dual";
            int sbpid = System.Convert.ToInt32(this.query.GetScalar(sql));
            sql = "select Get_TJ_SgTzSbpDbp_ID('dbp') from dual";
            int dbpid = System.Convert.ToInt32(this.query.GetScalar(sql));

            if (isshowName)
            {
                // In the matching section, the sbp and dbp rows are pulled out first. If several
                // rows share one of those ids, the last one read wins.
                if (ybjcks == ksNameID)
                {
                    for (int i = 0; i < dtValu.Rows.Count; i++)
                    {
                        if (System.Convert.ToInt32(dtValu.Rows[i]["item_id"].ToString()) == sbpid)
                        {
                            sbp_val = dtValu.Rows[i]["check_rusult"].ToString();
                            sbp_unit = dtValu.Rows[i]["unit"].ToString();
                            sbp_result = dtValu.Rows[i]["result_state"].ToString();
                        }else if (System.Convert.ToInt32(dtValu.Rows[i]["item_id"].ToString()) == dbpid)
                        {
                            dbp_val = dtValu.Rows[i]["check_rusult"].ToString();
                            dbp_unit = dtValu.Rows[i]["unit"].ToString();
                            dbp_result = dtValu.Rows[i]["result_state"].ToString();
                        
                        }

                    }
                    // When both are present, they become one merged line, e.g. sbp 150 and dbp 95
                    // give "血压： 150/95" with neither unit nor state. When only one is present, its
                    // value and result_state appear under its own label; when neither is, nothing
                    // is added. The merged line comes before all other lines of the section.
                    if (!sbp_val.Equals("") && !dbp_val.Equals(""))
                    {
                        DataRow drItem = dtItem.NewRow();
                        drItem["KsTypeID"] = autoKsID;
                        
                        drItem["ItemCol1"] =  "血压： "+sbp_val + "/" + dbp_val ;
                        drItem["ItemName"] = ksName;
                        dtItem.Rows.Add(drItem);
                    }else
                        if (!sbp_val.Equals(""))
                        {
                            DataRow drItem = dtItem.NewRow();
                            drItem["KsTypeID"] = autoKsID;
                            drItem["ItemCol1"] = "血压sbp： " + sbp_val + " " + sbp_result ;
                            drItem["ItemName"] = ksName;
                            dtItem.Rows.Add(drItem);
                        }else 
                            if(!dbp_val.Equals("")){
                                DataRow drItem = dtItem.NewRow();
                                drItem["KsTypeID"] = autoKsID;
                                drItem["ItemCol1"] ="血压dbp： "+ dbp_val + " " + dbp_result;
                                drItem["ItemName"] = ksName;
                                dtItem.Rows.Add(drItem);
                            }

                    // Every other row is written as name, result, unit and state joined by spaces,
                    // or without the name when item_name is empty. An empty unit or state leaves
                    // double spaces.
                    for (int i = 0; i < dtValu.Rows.Count; i++)
                    {
                        if (System.Convert.ToInt32(dtValu.Rows[i]["item_id"].ToString()) != sbpid && System.Convert.ToInt32(dtValu.Rows[i]["item_id"].ToString()) != dbpid)
                        {
                            DataRow drItem = dtItem.NewRow();
                            drItem["KsTypeID"] = autoKsID;
                            if (!dtValu.Rows[i]["item_name"].ToString().Equals(""))
                            {
                                drItem["ItemCol1"] = dtValu.Rows[i]["item_name"].ToString() + "： " + dtValu.Rows[i]["check_rusult"].ToString() + " " + dtValu.Rows[i]["unit"].ToString() + " " + dtValu.Rows[i]["result_state"].ToString();
                            }
                            else
                            {
                                drItem["ItemCol1"] = dtValu.Rows[i]["check_rusult"].ToString() + " " + dtValu.Rows[i]["unit"].ToString() + " " + dtValu.Rows[i]["result_state"].ToString();
                            }
                            drItem["ItemName"] = ksName;
                            dtItem.Rows.Add(drItem);
                        }
                    }
                }
                else
                {
                    // In other sections, a result_state of exactly "阳性" is blanked, so the line
                    // shows name, result and unit followed by a trailing space; any other state
                    // text is kept.
                    string tem_result = "";
                    for (int i = 0; i < dtValu.Rows.Count; i++)
                    {
                        DataRow drItem = dtItem.NewRow();
                        tem_result = dtValu.Rows[i]["result_state"].ToString();
                        if (tem_result.Equals("阳性"))
                        {
                            tem_result = "";
                        }
                        drItem["KsTypeID"] = autoKsID;
                        if (!dtValu.Rows[i]["item_name"].ToString().Equals(""))
                        {
                            drItem["ItemCol1"] = dtValu.Rows[i]["item_name"].ToString() + "： " + dtValu.Rows[i]["check_rusult"].ToString() + " " + dtValu.Rows[i]["unit"].ToString() + " " + tem_result;
                        }
                        else
                        {
                            drItem["ItemCol1"] = dtValu.Rows[i]["check_rusult"].ToString() + " " + dtValu.Rows[i]["unit"].ToString() + " " + tem_result;
                        }
                        drItem["ItemName"] = ksName;
                        dtItem.Rows.Add(drItem);
                    }
                }
                
            }
            else
            {
                // Same merging and ordering as above, but without item names and blood-pressure
                // labels: "150/95", or a single value followed by its state.
                if (ybjcks == ksNameID)
                {
                    for (int i = 0; i < dtValu.Rows.Count; i++)
                    {
                        if (System.Convert.ToInt32(dtValu.Rows[i]["item_id"].ToString()) == sbpid)
                        {
                            sbp_val = dtValu.Rows[i]["check_rusult"].ToString();
                            sbp_unit = dtValu.Rows[i]["unit"].ToString();
                            sbp_result = dtValu.Rows[i]["result_state"].ToString();
                        }
                        else if (System.Convert.ToInt32(dtValu.Rows[i]["item_id"].ToString()) == dbpid)
                        {
                            dbp_val = dtValu.Rows[i]["check_rusult"].ToString();
                            dbp_unit = dtValu.Rows[i]["unit"].ToString();
                            dbp_result = dtValu.Rows[i]["result_state"].ToString();

                        }

                    }
                    if (!sbp_val.Equals("") && !dbp_val.Equals(""))
                    {
                        DataRow drItem = dtItem.NewRow();
                        drItem["KsTypeID"] = autoKsID;
                        drItem["ItemCol1"] =  sbp_val + "/" + dbp_val;
                        drItem["ItemName"] = ksName;
                        dtItem.Rows.Add(drItem);
                    }
                    else
                        if (!sbp_val.Equals(""))
                        {
                            DataRow drItem = dtItem.NewRow();
                            drItem["KsTypeID"] = autoKsID;
                            drItem["ItemCol1"] =  sbp_val + " " + sbp_result;
                            drItem["ItemName"] = ksName;
                            dtItem.Rows.Add(drItem);
                        }
                        else
                            if (!dbp_val.Equals(""))
                            {
                                DataRow drItem = dtItem.NewRow();
                                drItem["KsTypeID"] = autoKsID;
                                drItem["ItemCol1"] = dbp_val + " " + dbp_result;
                                drItem["ItemName"] = ksName;
                                dtItem.Rows.Add(drItem);
                            }

                    for (int i = 0; i < dtValu.Rows.Count; i++)
                    {
                        if (System.Convert.ToInt32(dtValu.Rows[i]["item_id"].ToString()) != sbpid && System.Convert.ToInt32(dtValu.Rows[i]["item_id"].ToString()) != dbpid)
                        {
                            DataRow drItem = dtItem.NewRow();
                            drItem["KsTypeID"] = autoKsID;
                            drItem["ItemCol1"] =  dtValu.Rows[i]["check_rusult"].ToString() + " " + dtValu.Rows[i]["unit"].ToString() + " " + dtValu.Rows[i]["result_state"].ToString();
                            
                            drItem["ItemName"] = ksName;
                            dtItem.Rows.Add(drItem);
                        }
                    }
                }
                else
                {
                    // Same "阳性" blanking as above, with only result, unit and state in the line.
                    string tem_result = "";
                    for (int i = 0; i < dtValu.Rows.Count; i++)
                    {
                        tem_result = dtValu.Rows[i]["result_state"].ToString();
                        if (tem_result.Equals("阳性"))
                        {
                            tem_result = "";
                        }
                        DataRow drItem = dtItem.NewRow();
                        drItem["KsTypeID"] = autoKsID;
                        drItem["ItemCol1"] =  dtValu.Rows[i]["check_rusult"].ToString() + " " + dtValu.Rows[i]["unit"].ToString() + " " + tem_result;
                        drItem["ItemName"] = ksName;
                        dtItem.Rows.Add(drItem);
                    }
                }

            }
        }
        private void SetZjjyItem(int regID, int ksNameID, string ksname,int modifyBy)
        {
            Query_sys_para_lstBF query = new Query_sys_para_lstBF();
            // When isNotShowksname is true, the ksname prefix is added. When isshowjcxm is true,
            // item_name goes before the result if it is not empty. Lines are read in mc_detail_id
            // order for the section and modifier; in the 99999 case this query still runs, but its
            // rows are ignored.
            bool isNotShowksname = query.Get_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo();
            bool isshowjcxm = query.Get_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie();
            string sql = "select ksname,item_name,check_result,advice  from V_zj_check_main where reg_id = " + regID + "and ksnameid =" + ksNameID + "and modify_by = " + modifyBy+"and advice is not null order by mc_detail_id";
            DataTable dt = new QueryBF().GetTable(sql);//结论
            // 99999 is the department id that setZjjyKs puts on the fallback row from
            // v_fendavio_zj_main_check. It shows the configured "no abnormal result" text instead of
            // per-item advice.
            if (ksNameID == 99999)
            {
                DataRow drItem1 = dtItem.NewRow();
                drItem1["KsTypeID"] =autoKsID;
                drItem1["ItemCol1"] = query.GET_ZhuJian_NotYcResultShowContext();
                drItem1["ItemName"] = ksname;
                dtItem.Rows.Add(drItem1);
            }
            else
            {
                Query_sys_para_lstBF zsyz = new Query_sys_para_lstBF();
                // The parameter chooses the numbering style: true uses Tools.ConvertDXSZ on the
                // running number followed by "、", false wraps the number in 【】. With running
                // number 2, both display settings on and a row K, I, R, A, the bracket style
                // yields "【3】K:I:R:A".
                bool isWhite = zsyz.Get_TiJLR_IsDocCanGetBlackZhiYinDan();
                if (isWhite)
                {
                    Tools tool = new Tools();
                    for (int a = 0; dt.Rows.Count > a; a++)
                    {
                        zjXuhao++;
                        string sssss = tool.ConvertDXSZ(zjXuhao) + "、";
                        if (isNotShowksname)
                        {
                            sssss = sssss + dt.Rows[a]["ksname"].ToString() + ":";
                        }
                        if (!isshowjcxm)
                        {
                            sssss = sssss + dt.Rows[a]["check_result"].ToString() + ":";
                        }
                        else
                        {
                            string jciss = dt.Rows[a]["item_name"].ToString();
                            if (jciss != "")
                            {
                                sssss = sssss + jciss + ":" + dt.Rows[a]["check_result"].ToString() + ":";
                            }
                            else
                            {
                                sssss = sssss + dt.Rows[a]["check_result"].ToString() + ":";
                            }
                        }

                        sssss += dt.Rows[a]["advice"].ToString();
                        DataRow drItem1 = dtItem.NewRow();
                        drItem1["KsTypeID"] = autoKsID;
                        drItem1["ItemCol1"] = sssss;
                        drItem1["ItemName"] = ksname;
                        dtItem.Rows.Add(drItem1);
                    }
                }
                else
                {
                    for (int a = 0; dt.Rows.Count > a; a++)
                    {
                        //临时唯一序号
                        zjXuhao++;
                        string sssss = "【" + zjXuhao + "】";
                        if (isNotShowksname)
                        {
                            sssss = sssss + dt.Rows[a]["ksname"].ToString() + ":";
                        }
                        if (!isshowjcxm)
                        {
                            sssss = sssss + dt.Rows[a]["check_result"].ToString() + ":";
                        }
                        else
                        {
                            string jciss = dt.Rows[a]["item_name"].ToString();
                            if (jciss != "")
                            {
                                sssss = sssss + jciss + ":" + dt.Rows[a]["check_result"].ToString() + ":";
                            }
                            else
                            {
                                sssss = sssss + dt.Rows[a]["check_result"].ToString() + ":";
                            }
                        }

                        sssss += dt.Rows[a]["advice"].ToString();
                        DataRow drItem1 = dtItem.NewRow();
                        drItem1["KsTypeID"] = autoKsID;
                        drItem1["ItemCol1"] = sssss;
                        drItem1["ItemName"] = ksname;
                        dtItem.Rows.Add(drItem1);
                    }
                }
            }
        }
        /// <summary>
        /// Reads every advice row of the registration regardless of section or modifier, so all
        /// advice lands in the one section that setZjjyKs2 added. type 0 writes only the configured
        /// fixed text.
        /// </summary>
        private void SetZjjyItem2(int regID,int type)
        {
            Query_sys_para_lstBF query = new Query_sys_para_lstBF();
            bool isNotShowksname = query.Get_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo();
            bool isshowjcxm = query.Get_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie();
            string sql = "select ksname,item_name,check_result,advice  from V_zj_check_main where reg_id = " + regID +  "and advice is not null order by mc_detail_id";
            DataTable dt = new QueryBF().GetTable(sql);//结论
            if (type==0)
            {
                DataRow drItem1 = dtItem.NewRow();
                drItem1["KsTypeID"] = autoKsID;
                drItem1["ItemCol1"] = query.GET_ZhuJian_NotYcResultShowContext();
                drItem1["ItemName"] = "";
                dtItem.Rows.Add(drItem1);
            }
            else
            {
                Query_sys_para_lstBF zsyz = new Query_sys_para_lstBF();
                bool isWhite = zsyz.Get_TiJLR_IsDocCanGetBlackZhiYinDan();
                if (isWhite)
                {
                    Tools tool = new Tools();
                    for (int a = 0; dt.Rows.Count > a; a++)
                    {
                        //获取唯一序号
                        zjXuhao++;
                        string sssss = tool.ConvertDXSZ(zjXuhao) + "、";
                        if (isNotShowksname)
                        {
                            sssss = sssss + dt.Rows[a]["ksname"].ToString() + ":";
                        }
                        if (!isshowjcxm)
                        {
                            sssss = sssss + dt.Rows[a]["check_result"].ToString() + ":";
                        }
                        else
                        {
                            string jciss = dt.Rows[a]["item_name"].ToString();
                            if (jciss != "")
                            {
                                sssss = sssss + jciss + ":" + dt.Rows[a]["check_result"].ToString() + ":";
                            }
                            else
                            {
                                sssss = sssss + dt.Rows[a]["check_result"].ToString() + ":";
                            }
                        }

                        // The ConvertDXSZ style puts the advice on a new line after the prefix,
                        // while the 【n】 style below keeps it on the same line. ItemName is empty
                        // for every line here.
                        sssss = sssss + "\r\n" + dt.Rows[a]["advice"].ToString();
                        DataRow drItem1 = dtItem.NewRow();
                        drItem1["KsTypeID"] = autoKsID;
                        drItem1["ItemCol1"] = sssss;
                        drItem1["ItemName"] = "";
                        dtItem.Rows.Add(drItem1);
                    }
                }
                else
                {
                    for (int a = 0; dt.Rows.Count > a; a++)
                    {
                        //临时唯一序号
                        zjXuhao++;
                        string sssss = "【" + zjXuhao + "】";
                        if (isNotShowksname)
                        {
                            sssss = sssss + dt.Rows[a]["ksname"].ToString() + ":";
                        }
                        if (!isshowjcxm)
                        {
                            sssss = sssss + dt.Rows[a]["check_result"].ToString() + ":";
                        }
                        else
                        {
                            string jciss = dt.Rows[a]["item_name"].ToString();
                            if (jciss != "")
                            {
                                sssss = sssss + jciss + ":" + dt.Rows[a]["check_result"].ToString() + ":";
                            }
                            else
                            {
                                sssss = sssss + dt.Rows[a]["check_result"].ToString() + ":";
                            }
                        }

                        sssss = sssss + dt.Rows[a]["advice"].ToString();
                        DataRow drItem1 = dtItem.NewRow();
                        drItem1["KsTypeID"] = autoKsID;
                        drItem1["ItemCol1"] = sssss;
                        drItem1["ItemName"] = "";
                        dtItem.Rows.Add(drItem1);
                    }
                }
            }
        }

        private void SetZjjyItem(int regID)
        {
            // One line per diagnosis row, all named "主检诊断". Recheck days appear only when
            // is_countercheck is the text "1"; recheck content and medication appear only when
            // non-empty. For example, result D, flag 1, 30 days, empty content and medication M
            // give "D  复查天数:30  指导用药:M".
            string sql = "select diagnose_result,is_countercheck,countercheck_days,direction_medicine,countercheck_content from V_ZJ_Check_Man_Diagnose　where  reg_id = " + regID;
            DataTable dt = new QueryBF().GetTable(sql);
            for (int a = 0; a < dt.Rows.Count; a++)
            {
                string sss = dt.Rows[a]["diagnose_result"].ToString();
                if (dt.Rows[a]["is_countercheck"].ToString() == "1")
                {
                    sss = sss + "  复查天数:" + dt.Rows[a]["countercheck_days"].ToString();
                    string ssff = dt.Rows[a]["countercheck_content"].ToString();
                    if (ssff != "")
                    {
                        sss = sss + "  复查内容:" + ssff;
                    }
                }
                string zdyy = dt.Rows[a]["direction_medicine"].ToString();
                if (zdyy != "")
                {
                    sss = sss + "  指导用药:" + zdyy;
                }
                DataRow drItem = dtItem.NewRow();
                drItem["ItemName"] = "主检诊断";
                drItem["KsTypeID"] = autoKsID;
                drItem["ItemCol1"] = sss;
                dtItem.Rows.Add(drItem);
            }
        }
        private bool hasZjzd(int regID)
        {
            // rownum = 1 limits the read to one row, so this only tests whether any diagnosis
            // exists for the registration.
            string sql = "select diagnose_result from V_ZJ_Check_Man_Diagnose　where  reg_id = " + regID+"and rownum = 1";
            DataTable dt = new QueryBF().GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                return true;
            }

            return false;
        }
        public bool isHasJczs(int regID)
        {
            // True when the registration has any row in V_zj_check_main. The distinct column list
            // does not change the answer, only whether some row comes back.
            string sql = "select distinct ksnameid,ksname,mc_date,worker_name from V_zj_check_main where reg_id = " + regID;
            DataTable dt1 = new QueryBF().GetTable(sql);
            if (dt1.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 根据科室获取科室综述
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="ksnameid"></param>
        /// <param name="docID"></param>
        /// <returns></returns>
        public string GetKsSumByKsAndDoc(int regID, int ksnameid, int docID)
        {
            // A single summary row is returned as its text. Zero or several rows are passed to
            // Tools.GetTableToStringWithXuHao with column 0 and "(" and ")", and that helper's
            // result is returned.
            string sql = "select sum_content from v_fendavio_ks_sum where reg_id = " + regID + " and ksnameid = " + ksnameid + " and modify_by = " + docID  + "order by place";
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count == 1)
            {
                return dt.Rows[0][0].ToString();
            }
            return tools.GetTableToStringWithXuHao(dt, 0, "(", ")");
        }
        #endregion
        #region 填充报告人当前的状态
        /// <summary>
        /// 生成带打勾的数据集
        /// </summary>
        /// <returns></returns>
        public DataSet CreateTaoDaDataSet()
        {
            // Resets the section counter and appends another hospital row; only the hospital and
            // client tables go into the new DataSet. Client rows come only from SetZyd_User_Info,
            // which CreateTjZjTable calls. Both methods add these tables to a DataSet, so the
            // second of them to run on an instance throws.
            autoKsID = 0;

            SetZyd_Hospital_Info();
            int a = 0;
            while (dtPara != null && a < dtPara.Rows.Count)
            {
                a++;
            }
            dsTjZj = new DataSet();
            dsTjZj.Tables.Add(dtHospital);
            dsTjZj.Tables.Add(dtClient);
            return dsTjZj;
        }
        /// <summary>
        /// 填充附加表的检查图像
        /// </summary>
        /// <param name="regID">挂号ID</param>
        /// <param name="userid">顾客ID</param>
        public void SetPicture(int userid,int regID ,int mmm)
        {
            // One label per distinct memo, and the label is the key for everything else. Its
            // single quotes are doubled so it can sit inside the SQL string literals below.
            string sql = "select distinct memo from tj_clientphoto  where reg_id = " + regID;
            DataTable dt = query.GetTable(sql);
            for (int a = 0; dt.Rows.Count > a; a++)
            {
                string bq = dt.Rows[a]["memo"].ToString();
                string bqSql = bq.Replace("'", "''");
                // Joins photos to workers by create_by, oldest first; the first row gives the date
                // for Info4 and the worker for Info5. If no photo of a label matches a worker, dt1
                // is empty and reading Rows[0] throws.
                string yy = "select a.createtime, a.memo_sj,a.memo_jg , b.real_name from tj_clientphoto  a,jb_worker_lst  b where a.create_by = b.worker_id  and reg_id = " + regID + " and a.memo = '" + bqSql + "' order by createtime";
                DataTable dt1 = query.GetTable(yy);
                string xx = dt1.Rows[0]["createtime"].ToString();
                string hhh = dt1.Rows[0]["real_name"].ToString();
                // The label is split on ":" and parts 0, 1 and 2 are read, going to BiaoName,
                // Info2 and Info3. A label with fewer than three parts makes the index throw.
                string[] sl = tools.GetSplitString(":", bq);
                string biaomiaochengji = sl[0];
                string chengji = sl[2];
                string biaomiao10 = sl[1];
                // Each label gets three rows with the same header values. b = 0 falls to default
                // and carries the images, b = 1 the memo_sj text and b = 2 the memo_jg text, and
                // each row gets its own new FuJiaBiaoID.
                for (int b = 0; b <3; b++)
                {
                    autoFuJiaBiaoID++;
                    DataRow drPi = dtPicture.NewRow();
                    drPi["FuJiaBiaoID"] = autoFuJiaBiaoID;
                    drPi["UserID"] = userid;
                    drPi["IsShow"] = "1";
                    drPi["BiaoName"] = biaomiaochengji;
                    drPi["Info1"] = "";
                    drPi["Info2"] = biaomiao10;
                    drPi["Info3"] = chengji;
                    drPi["Info4"] = xx;
                    drPi["Info5"] = hhh;
                    switch (b)
                    {
                        case 1:
                            {
                                drPi["Name"] = "检查所见";
                                drPi["ItemCol1"] = dt1.Rows[0]["memo_sj"].ToString();
                                drPi["Number"] = 0;
                                break;
                            };
                        case 2:
                            {
                                drPi["Name"] = "诊断提示";
                                drPi["ItemCol1"] = dt1.Rows[0]["memo_jg"].ToString();
                                drPi["Number"] = 0;
                                break;
                            };

                        default:
                            {
                                drPi["Name"] = "检查图像";
                                string s = "select photo from  tj_clientphoto where reg_id = " + regID + " and memo = '" + bqSql + "'order by createtime";
                                System.Data.DataTable sdt = query.GetTable(s);
                                int f = sdt.Rows.Count;
                                // At most nine images fit the Picture1–Picture9 columns. With 12
                                // photos, Number is 9, the first nine in createtime order fill the
                                // slots and the rest are dropped. Each photo is cast to byte[].
                                if (f>9)
                                {
                                    f = 9;
                                }
                                drPi["Number"] = f;
                                for (int idtupian = 0; f > idtupian; idtupian++)
                                {
                                    string ss = "Picture" + (idtupian + 1);
                                    drPi[ss] = (byte[])sdt.Rows[idtupian]["photo"];
                                }
                                break;
                            }

                    }
                    dtPicture.Rows.Add(drPi);
                
                }
            }
       }

        
        
      
        /// <summary>
        /// Same layout as the overload above, except that rows are read newest first. Info4 is the
        /// newest createtime, memo_sj and memo_jg come from the newest row, and the nine image
        /// slots take the newest photos.
        /// </summary>
        public void SetPicture(int userid, int regID)
        {
            string sql = "select distinct memo from tj_clientphoto  where reg_id = " + regID;
            DataTable dt = query.GetTable(sql);
            for (int a = 0; dt.Rows.Count > a; a++)
            {
                string bq = dt.Rows[a]["memo"].ToString();
                string bqSql = bq.Replace("'", "''");
                string yy = "select a.createtime, a.memo_sj,a.memo_jg , b.real_name from tj_clientphoto  a,jb_worker_lst  b where a.create_by = b.worker_id  and reg_id = " + regID + " and a.memo = '" + bqSql + "' order by createtime desc";
                DataTable dt1 = query.GetTable(yy);
                string xx = dt1.Rows[0]["createtime"].ToString();
                string hhh ="";
                DataView dvDoc = dt1.DefaultView;
                // Info5 lists each distinct real_name once in first-seen order, each followed by a
                // space; two workers W1 and W2 give "W1 W2 ".
                DataTable ht = dvDoc.ToTable(true, new string[] { "real_name"});
                for (int docnum = 0; docnum <= ht.Rows.Count - 1; docnum++)
                {
                    hhh = hhh + ht.Rows[docnum]["real_name"].ToString()+" ";
                }
                string[] sl = tools.GetSplitString(":", bq);
                string biaomiaochengji = sl[0];
                string chengji = sl[2];
                string biaomiao10 = sl[1];
                for (int b = 0; b < 3; b++)
                {
                    autoFuJiaBiaoID++;
                    DataRow drPi = dtPicture.NewRow();
                    drPi["FuJiaBiaoID"] = autoFuJiaBiaoID;
                    drPi["UserID"] = userid;
                    drPi["IsShow"] = "1";
                    drPi["BiaoName"] = biaomiaochengji;
                    drPi["Info1"] = "";
                    drPi["Info2"] = biaomiao10;
                    drPi["Info3"] = chengji;
                    drPi["Info4"] = xx;
                    drPi["Info5"] = hhh;
                    switch (b)
                    {
                        case 1:
                            {
                                drPi["Name"] = "检查所见";
                                drPi["ItemCol1"] = dt1.Rows[0]["memo_sj"].ToString();
                                drPi["Number"] = 0;
                                break;
                            };
                        case 2:
                            {
                                drPi["Name"] = "诊断提示";
                                drPi["ItemCol1"] = dt1.Rows[0]["memo_jg"].ToString();
                                drPi["Number"] = 0;
                                break;
                            };

                        default:
                            {
                                drPi["Name"] = "检查图像";
                                string s = "select photo from  tj_clientphoto where reg_id = " + regID + " and memo = '" + bqSql + "'order by createtime desc";
                                System.Data.DataTable sdt = query.GetTable(s);
                                int f = sdt.Rows.Count;
                                if (f > 9)
                                {
                                    f = 9;
                                }
                                drPi["Number"] = f;
                                for (int idtupian = 0; f > idtupian; idtupian++)
                                {
                                    string ss = "Picture" + (idtupian + 1);
                                    drPi[ss] = (byte[])sdt.Rows[idtupian]["photo"];
                                }
                                break;
                            }

                    }
                    dtPicture.Rows.Add(drPi);

                }
            }
        }
     
        /// <summary>
        /// 获取最佳打印类型
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="inType"></param>
        /// <returns></returns>
        private int GetReportTypeByRegIDAndInType(int regID,int inType)
        {
            // Adjusts the requested type by two tests, main-check state and presence of photos.
            // Traced: 1 becomes 3 (no main check, no photos), 5 (no main check, photos) or 6 (main
            // check, no photos). 2 becomes 0 without a main check. 4 becomes 0, 7 or 2 on the same
            // pattern. 5 becomes 3 without photos; 6 becomes 3 without a main check; 7 becomes 0
            // without photos. Any other input, and any case whose test passes, is returned
            // unchanged.
            int newType = inType;
            switch (inType)
            {
                case 1:
                    {//全部
                        if (!isHasMainCheck(regID))
                        {//如果在主检之前末打印过报告
                            if (!isHasPictur(regID))
                            {
                                newType = 3;
                            }
                            else
                            {
                                newType = 5;
                            }
                        }
                        else
                        {
                            if (!isHasPictur(regID))
                            {
                                newType = 6;
                            }
                        }
                        break;
                    }
                case 2:
                    {
                        if (!isHasMainCheck(regID))
                        { //如果在主检之前末打印过报告体检结论，打印体检检查分析

                            newType = 0;
                        }
                       
                        break;
                    
                    }
                case 4:
                    {//如果打印过体检检查分析的和体检的检查分析的和体检区分分析的
                        if (!isHasMainCheck(regID))
                        {//如果未主检
                            if (!isHasPictur(regID))
                            {

                                newType = 0;
                            }
                            else
                            {
                                newType = 7;
                            }
                            
                        }
                        else
                        {
                            if (!isHasPictur(regID))
                            {
                                newType = 2;
                            }
                        }
                       
                        break;
                    }
                case 5:
                    {
                        if (!isHasPictur(regID))
                        {
                                newType = 3;
                        }
                        break;
                    }
                case 6:
                    {
                        if (!isHasMainCheck(regID))
                        {
                            newType = 3;
                           
                        }
                        break;
                    }//如果未进行主检
                case 7:
                    {
                        if (!isHasPictur(regID))
                        {
                            newType = 0;

                        }
                        break;
                    }

            }
            return newType;
        }
        /// <summary>
        /// 是否已主检。
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        private bool isHasMainCheck(int regID)
        {
            // Counts as main-checked when check_state_id equals Enum_Regist_State.主检完 or the
            // literal 56; any other state is false.
            int state = query.GetInt("select check_state_id from tj_regist where reg_id = " + regID);
            if (state == (int)Enum_Regist_State.主检完 || state == 56)
            {
                return true;

            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 是否有照片。
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        private bool isHasPictur(int regID)
        {
            // Counts the registration's rows in tj_clientphoto, the same table SetPicture reads by
            // reg_id; any count above zero is true.
            int state = query.GetInt("select count(reg_id) from tj_clientphoto where reg_id = " + regID);
            if (state > 0)
            {
                return true;

            }
            else
            {
                return false;
            }
        }
        #endregion

    }
}
