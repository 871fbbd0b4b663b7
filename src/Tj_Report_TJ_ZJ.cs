/*
 * Assembles, for each registration listed in a parameter table, the in-memory tables a check-up
 * report prints from: one hospital row, client rows, department rows with item rows under them,
 * attached-image rows and combination-state rows. A constructor fixes the parameter table,
 * hospital, print type and flags and creates the empty tables. A Create* method then adjusts each
 * registration's report type, fills the tables through a fixed order of Set* calls and wraps them
 * in a DataSet. Department rows take their key from the running autoKsID counter, and every method
 * that adds item rows stamps the current counter value, so item rows must be written right after
 * their department row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Websharp.Data;
using CommonAccess;
using Common;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Keeps per-build state in fields, so one instance serves one report build. The tables are
    /// created by the constructors and handed out inside a DataSet. A DataTable can belong to only
    /// one DataSet, so calling a Create* method that adds the constructor's tables a second time on
    /// the same instance makes DataSet.Tables.Add throw.
    /// </summary>
    public class Tj_Report_TJ_ZJ
    {
        /// <summary>
        /// Running key of department rows in dtKs. Each new department row first increments it and
        /// stores it in KsTypeID, and the item methods write the same value into dtItem.KsTypeID,
        /// which is how an item row finds its department. The Create* methods reset it to 0 but do
        /// not clear the tables.
        /// </summary>
        int autoKsID = 0;
        int autoItemID = 0;
        /// <summary>
        /// Item ids of the three department types named by fixed strings. SetTjKs and SetTjKsSingle
        /// look them up again through Get_ItemID_By_ItemName on every call, then compare them with
        /// each department's kstypeid to choose KsClassID and the page-break code.
        /// </summary>
        int lcID = 0;
        int fzID = 0;
        /// <summary>
        /// Counts advice rows as the advice methods write them. The Create* methods set it to 0
        /// right before their advice section; CreateTjZjTable_TR does not.
        /// </summary>
        int zjXuhao = 0;
        int sysID = 0;
        /// <summary>
        /// Becomes true once the overview section (setjczsKs) meets at least one department or
        /// result row for the current registration. setZjjyKs2 and setZjjySinglKs read it to choose
        /// KsIsNewPage, so setjczsKs must run first for the value to describe the same
        /// registration.
        /// </summary>
        bool isHasJCZS = false;
        /// <summary>
        /// Shared query helper for scalar and table reads. Some methods create a fresh QueryBF for
        /// single queries instead of using this one.
        /// </summary>
        QueryBF query;

        Tj_ClientCheckBF tjBF;
        Tools tools;

        /// <summary>
        /// Holds the DataSet returned by the most recent Create* call.
        /// </summary>
        DataSet dsTjZj;
        /// <summary>
        /// The report tables. Their names are set in the constructors and their columns by the
        /// Build*Table methods. dtKs, dtPicture and dtKsstate rows carry the client's UserID, and
        /// dtItem rows point to dtKs through KsTypeID.
        /// </summary>
        DataTable dtHospital;
        DataTable dtClient;
        DataTable dtItem;
        DataTable dtKs;
        DataTable dtPicture;
        DataTable dtKsstate;
        /// <summary>
        /// Runs the queries read back as DataSets (ExecuteDataset) in the hospital, client and
        /// combination-state sections.
        /// </summary>
        OracleDataAccess oda;

        /// <summary>
        /// Written into the hospital row and every client row, and used to select the hospital's
        /// name, contacts and logo.
        /// </summary>
        int hospitalID;
        /// <summary>
        /// One row per report to build. Each row must have cid, regid and reportType columns, which
        /// are read with StaticTool.ToInt.
        /// </summary>
        DataTable dtPara;
        int reportType;

        /// <summary>
        /// Copied into the hospital row's Dayinzhuangtai column; nothing else in this class reads
        /// it.
        /// </summary>
        int printType;

        /// <summary>
        /// Running FuJiaBiaoID for attached-table rows written by SetPicture(userid, regID, mmm),
        /// SetPictureold and the fallback branch of SetPicture(userid, regID). It is never reset,
        /// so ids keep rising across the registrations of one build.
        /// </summary>
        int autoFuJiaBiaoID = 0;
        /// <summary>
        /// When true, department item rows get the previous visit's result in ItemCol5, and the
        /// client row's UserRemark shows whether that visit had any results.
        /// </summary>
        bool isNeedLastResult = false;
        /// <summary>
        /// Only changes the hospital row's CNOREN value from CN to EN.
        /// </summary>
        bool isEN = false;
        /// <summary>
        /// Makes department and item queries keep only rows with aftercheck = 1. In the Create*
        /// methods it also limits each registration to client info and department results.
        /// </summary>
        bool isBJ = false;
        /// <summary>
        /// Copied as "1" or "0" into the client row's UserIsDouble column.
        /// </summary>
        bool userIsDouble = false;

        /// <summary>
        /// Creates the six empty tables and their columns. Each Build*Table call must follow its
        /// new DataTable, because it adds columns to the field that was just assigned.
        /// isNeedLastResult, isEN, isBJ and userIsDouble keep their false defaults with this
        /// overload.
        /// </summary>
        public Tj_Report_TJ_ZJ(DataTable dtPara, int hospitalID, int printType)
        {
            query = new QueryBF();
            tjBF = new Tj_ClientCheckBF();
            tools = new Tools();
            oda = new OracleDataAccess();

            this.reportType = reportType;
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;
            this.printType = printType;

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

            dtKsstate = new DataTable("ksstate");
            BuildKsstateTable();
        }

        /// <summary>
        /// Same setup as the three-argument constructor, plus the previous-result and English
        /// flags.
        /// </summary>
        public Tj_Report_TJ_ZJ(DataTable dtPara, int hospitalID, int printType, bool isNeedLastResult, bool isEN)
        {
            this.isEN = isEN;

            query = new QueryBF();
            tjBF = new Tj_ClientCheckBF();
            tools = new Tools();
            oda = new OracleDataAccess();

            this.reportType = reportType;
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;
            this.printType = printType;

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

            this.isNeedLastResult = isNeedLastResult;

            dtKsstate = new DataTable("ksstate");
            BuildKsstateTable();
        }

        /// <summary>
        /// Adds the isBJ flag to the five-argument setup.
        /// </summary>
        public Tj_Report_TJ_ZJ(DataTable dtPara, int hospitalID, int printType, bool isNeedLastResult, bool isEN, bool isBJ)
        {
            this.isEN = isEN;
            this.isBJ = isBJ;

            query = new QueryBF();
            tjBF = new Tj_ClientCheckBF();
            tools = new Tools();
            oda = new OracleDataAccess();

            this.reportType = reportType;
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;
            this.printType = printType;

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

            this.isNeedLastResult = isNeedLastResult;

            dtKsstate = new DataTable("ksstate");
            BuildKsstateTable();
        }

        /// <summary>
        /// Adds userIsDouble. This is the only overload that can make UserIsDouble "1".
        /// </summary>
        public Tj_Report_TJ_ZJ(DataTable dtPara, int hospitalID, int printType, bool isNeedLastResult, bool isEN, bool isBJ, bool userIsDouble)
        {
            this.isEN = isEN;
            this.isBJ = isBJ;
            this.userIsDouble = userIsDouble;

            query = new QueryBF();
            tjBF = new Tj_ClientCheckBF();
            tools = new Tools();
            oda = new OracleDataAccess();

            this.reportType = reportType;
            this.dtPara = dtPara;
            this.hospitalID = hospitalID;
            this.printType = printType;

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

            this.isNeedLastResult = isNeedLastResult;

            dtKsstate = new DataTable("ksstate");
            BuildKsstateTable();
        }

        /// <summary>
        /// Creates only the helpers. dtPara and every report table stay null, so an instance made
        /// this way cannot run any Set* method that writes to dtHospital, dtClient, dtPicture or
        /// dtKsstate. CreateTjZjTable_TR works because it creates its own dtKs and dtItem, and
        /// GetZhuRenBoard, GetErorCX_reg and isHasJczs need no table.
        /// </summary>
        public Tj_Report_TJ_ZJ()
        {
            query = new QueryBF();
            tjBF = new Tj_ClientCheckBF();
            tools = new Tools();
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Builds the full report. For each dtPara row it adjusts the requested report type and
        /// skips the row when the result is 0. Otherwise it writes client info and department
        /// results and, outside isBJ mode, the overview, advice, diagnosis, attachments and
        /// combination states, in that order. The order matters: each section appends department
        /// rows with the shared autoKsID, and the advice section reads the isHasJCZS value the
        /// overview section just set.
        /// </summary>
        public DataSet CreateTjZjTable()
        {
            // Department keys restart at 1 for this build, but the tables are not cleared, so rows
            // from an earlier build on the same instance stay in place.
            autoKsID = 0;

            // One hospital row is written per build, before any client rows.
            SetZyd_Hospital_Info();

            for (int i = 0; i < dtPara.Rows.Count; i++)
            {
                int cid = StaticTool.ToInt(dtPara.Rows[i]["cid"]);
                int regID = StaticTool.ToInt(dtPara.Rows[i]["regid"]);
                int reportType = StaticTool.ToInt(dtPara.Rows[i]["reportType"]);

                // Reduces the requested type to what this registration can print. For example, a
                // full report (1) for a registration with no main check and no photos becomes 3.
                int infoReportType = GetReportTypeByRegIDAndInType(regID, reportType);

                //if 如果信息类型为 空 则不打印
                if (infoReportType.Equals(0))
                {
                    continue;
                }
                else
                {
                    // In isBJ mode only the client row and the department results are written. No
                    // overview, advice, diagnosis, attachment or state rows are added.
                    if (isBJ)
                    {
                        SetZyd_User_Info(cid, regID, infoReportType);

                        //设置指标的科室
                        SetTjKs(cid, regID);
                    }
                    else
                    {
                        //设置基本信息
                        SetZyd_User_Info(cid, regID, infoReportType);

                        //设置指标的科室
                        SetTjKs(cid, regID);

                        //设置检查综述的科室
                        isHasJCZS = false;
                        // The flag is cleared first so that an earlier registration's overview
                        // cannot affect this registration's advice page breaks.
                        setjczsKs(cid, regID);

                        // Restarted for each registration before its advice rows are counted.
                        zjXuhao = 0;
                        //设置主检建议
                        setZjjyKs2(cid, regID);

                        //设置主检诊断
                        setZjzdKs(cid, regID);

                        //设置附加表
                        SetPicture(cid, regID);

                        //设置科室间的状态信息
                        SetKs_state_Info(cid, regID);
                    }
                }
            }
            // The six tables are added in this order. A table that already belongs to a DataSet
            // cannot be added again, so this instance can complete only one such build.
            dsTjZj = new DataSet();
            dsTjZj.Tables.Add(dtHospital);
            dsTjZj.Tables.Add(dtClient);
            dsTjZj.Tables.Add(dtKs);
            dsTjZj.Tables.Add(dtItem);
            dsTjZj.Tables.Add(dtPicture);
            dsTjZj.Tables.Add(dtKsstate);

            return dsTjZj;
        }

        /// <summary>
        /// Fills only the client table, for the first dtPara row. An empty dtPara throws at
        /// Rows[0], and each further call appends another row to the same client table.
        /// </summary>
        public DataTable CreateUserInfo()
        {

            int cid = StaticTool.ToInt(dtPara.Rows[0]["cid"]);
            int regID = StaticTool.ToInt(dtPara.Rows[0]["regid"]);
            int reportType = StaticTool.ToInt(dtPara.Rows[0]["reportType"]);

            int infoReportType = GetReportTypeByRegIDAndInType(regID, reportType);

            //设置基本信息
            SetZyd_User_Info(cid, regID, infoReportType);

            return dtClient;
        }

        /// <summary>
        /// Like CreateTjZjTable, but outside isBJ mode the department results are limited to the
        /// combinations in comids (a comma-separated id list), and no overview, advice, diagnosis,
        /// attachment or state rows are written. In isBJ mode comids is ignored.
        /// </summary>
        public DataSet CreateTjSingleTable(string comids)
        {
            autoKsID = 0;

            SetZyd_Hospital_Info();

            for (int i = 0; i < dtPara.Rows.Count; i++)
            {
                int cid = StaticTool.ToInt(dtPara.Rows[i]["cid"]);
                int regID = StaticTool.ToInt(dtPara.Rows[i]["regid"]);
                int reportType = StaticTool.ToInt(dtPara.Rows[i]["reportType"]);

                int infoReportType = GetReportTypeByRegIDAndInType(regID, reportType);

                //if 如果信息类型为 空 则不打印
                if (infoReportType.Equals(0))
                {
                    continue;
                }
                else
                {
                    if (isBJ)
                    {
                        //设置基本信息
                        SetZyd_User_Info(cid, regID, infoReportType);

                        //设置指标的科室
                        SetTjKs(cid, regID);
                    }
                    else
                    {
                        //设置基本信息
                        SetZyd_User_Info(cid, regID, infoReportType);

                        //设置指标的科室
                        SetTjKsSingle(cid, regID, comids);

                    }
                }


            }
            // dtPicture is included although nothing in this method fills it, and dtKsstate is
            // left out of this DataSet.
            dsTjZj = new DataSet();
            dsTjZj.Tables.Add(dtHospital);
            dsTjZj.Tables.Add(dtClient);
            dsTjZj.Tables.Add(dtKs);
            dsTjZj.Tables.Add(dtItem);
            dsTjZj.Tables.Add(dtPicture);

            return dsTjZj;
        }

        /// <summary>
        /// Adds an advice section after the comids-limited department results. Its rows come from
        /// the caller's zjDt, filtered by the zjDt regid column for each registration, not from the
        /// advice view.
        /// </summary>
        public DataSet CreateZjSingleTable(string comids, DataTable zjDt)
        {
            autoKsID = 0;

            SetZyd_Hospital_Info();

            for (int i = 0; i < dtPara.Rows.Count; i++)
            {
                int cid = StaticTool.ToInt(dtPara.Rows[i]["cid"]);
                int regID = StaticTool.ToInt(dtPara.Rows[i]["regid"]);
                int reportType = StaticTool.ToInt(dtPara.Rows[i]["reportType"]);

                int infoReportType = GetReportTypeByRegIDAndInType(regID, reportType);

                //if 如果信息类型为 空 则不打印
                if (infoReportType.Equals(0))
                {
                    continue;
                }
                else
                {
                    if (isBJ)
                    {
                        //设置基本信息
                        SetZyd_User_Info(cid, regID, infoReportType);

                        //设置指标的科室
                        SetTjKs(cid, regID);
                    }
                    else
                    {
                        //设置基本信息
                        SetZyd_User_Info(cid, regID, infoReportType);

                        //设置指标的科室
                        SetTjKsSingle(cid, regID, comids);

                        // isHasJCZS is neither cleared nor recomputed in this method, so
                        // setZjjySinglKs reads whatever value the field already holds.
                        zjXuhao = 0;
                        //设置主检建议
                        setZjjySinglKs(cid, regID, zjDt);
                    }
                }
            }
            dsTjZj = new DataSet();
            dsTjZj.Tables.Add(dtHospital);
            dsTjZj.Tables.Add(dtClient);
            dsTjZj.Tables.Add(dtKs);
            dsTjZj.Tables.Add(dtItem);
            dsTjZj.Tables.Add(dtPicture);

            return dsTjZj;
        }

        #region 专供主检报表使用

        /// <summary>
        /// Builds only the department and item tables for one registration: the overview section
        /// followed by the advice section. It creates fresh dtKs and dtItem tables, so repeated
        /// calls can each return a new DataSet. It does not reset autoKsID, isHasJCZS or zjXuhao,
        /// so KsTypeID values continue from earlier calls and isHasJCZS stays true once set. It
        /// works with the parameterless constructor.
        /// </summary>
        public DataSet CreateTjZjTable_TR(int cid, int regID)
        {
            dtItem = new DataTable("Item");
            BuildItemTable();

            dtKs = new DataTable("KsType");
            BuildKsTable();

            setjczsKs(cid, regID);

            //设置主检建议
            setZjjyKs2(cid, regID);

            //数据集
            dsTjZj = new DataSet();
            dsTjZj.Tables.Add(dtKs);
            dsTjZj.Tables.Add(dtItem);

            return dsTjZj;

        }

        /// <summary>
        /// Flattens three optional source tables into one seven-column string table. Each person
        /// row, then each group row, then each department-workload row becomes one output row, with
        /// v1–v3 taken from the source's name, count and amount columns. Both date columns get the
        /// same strDate. A null table is skipped, and a non-null table must contain the columns
        /// named below or the lookup throws.
        /// </summary>
        public DataTable GetZhuRenBoard(DataTable personDT, DataTable groupDT, DataTable ksDT, string strDate)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("type1", typeof(string));
            dt.Columns.Add("type2", typeof(string));
            dt.Columns.Add("v1", typeof(string));
            dt.Columns.Add("v2", typeof(string));
            dt.Columns.Add("v3", typeof(string));
            dt.Columns.Add("datetimestart", typeof(string));
            dt.Columns.Add("datetimeend", typeof(string));

            DataRow dr = null;
            if (personDT != null)
            {

                for (int i = 0; i < personDT.Rows.Count; i++)
                {
                    dr = dt.NewRow();
                    dr["type1"] = "收益数据";
                    dr["type2"] = "个人";
                    dr["v1"] = personDT.Rows[i]["trade_type_name"].ToString().Trim();
                    dr["v2"] = personDT.Rows[i]["体检人次"].ToString().Trim();
                    dr["v3"] = personDT.Rows[i]["金额"].ToString().Trim();
                    dr["datetimestart"] = strDate;
                    dr["datetimeend"] = strDate;
                    dt.Rows.Add(dr);
                }
            }
            if (groupDT != null)
            {
                for (int i = 0; i < groupDT.Rows.Count; i++)
                {
                    dr = dt.NewRow();
                    dr["type1"] = "收益数据";
                    dr["type2"] = "团体";
                    dr["v1"] = groupDT.Rows[i]["团体名称"].ToString().Trim();
                    dr["v2"] = groupDT.Rows[i]["体检人次"].ToString().Trim();
                    dr["v3"] = groupDT.Rows[i]["金额"].ToString().Trim();
                    dr["datetimestart"] = strDate;
                    dr["datetimeend"] = strDate;
                    dt.Rows.Add(dr);
                }
            }

            // Department-workload rows have no amount, so type2 and v3 are empty strings.
            if (ksDT != null)
            {
                for (int i = 0; i < ksDT.Rows.Count; i++)
                {
                    dr = dt.NewRow();
                    dr["type1"] = "科室工作量";
                    dr["type2"] = string.Empty;
                    dr["v1"] = ksDT.Rows[i]["ksname"].ToString().Trim();
                    dr["v2"] = ksDT.Rows[i]["personCount"].ToString().Trim();
                    dr["v3"] = string.Empty;
                    dr["datetimestart"] = strDate;
                    dr["datetimeend"] = strDate;
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        #endregion
        #region 构建表格
        /// <summary>
        /// Schema of the single hospital row written by SetZyd_Hospital_Info. Columns it never
        /// sets, such as HospitalPhoto1/2, the alias columns, the extra phones and faxes, and
        /// DrawDate, stay DBNull.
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
            // The only binary column in this table; it receives the hospital logo from
            // kh_hospital.
            dtHospital.Columns.Add("HospitalElsePhoto1", typeof(byte[]));
            dtHospital.Columns.Add("Info1", typeof(string));
            dtHospital.Columns.Add("Info2", typeof(string));
            dtHospital.Columns.Add("Info3", typeof(string));
            // Typed int; it receives printType.
            dtHospital.Columns.Add("Dayinzhuangtai", typeof(int));
            dtHospital.Columns.Add("CNOREN", typeof(string));
        }

        /// <summary>
        /// Schema of the client rows, one per printed registration. Many columns are filled by
        /// separate queries in SetZyd_User_Info and stay DBNull when their query finds nothing.
        /// </summary>
        private void BuildUserInfoTable()
        {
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
            dtClient.Columns.Add("UserTJNO", typeof(string));
            dtClient.Columns.Add("UserIsDouble", typeof(string));
            dtClient.Columns.Add("Userinfo5", typeof(string));
            dtClient.Columns.Add("UserZJDoctorES", typeof(byte[]));
            dtClient.Columns.Add("ChushenyishengES", typeof(byte[]));
            dtClient.Columns.Add("Userinfo1", typeof(string));
            // Columns added without a type default to string.
            dtClient.Columns.Add("Userinfo9");
            dtClient.Columns.Add("Userinfo10");
            dtClient.Columns.Add("Userinfo8");
            dtClient.Columns.Add("Userinfo11");
            dtClient.Columns.Add("Userinfo12");
            dtClient.Columns.Add("Userinfo13");
            dtClient.Columns.Add("UserChuShenDate", typeof(string));
        }

        /// <summary>
        /// Schema of item rows. KsTypeID links each row to a dtKs row. The meaning of
        /// ItemCol1–ItemCol6 depends on the section that wrote the row. For department items they
        /// hold result, unit, reference value, state and previous result; for advice rows they hold
        /// the label, class and advice text, with the raw check result in ItemCol6.
        /// </summary>
        private void BuildItemTable()
        {
            dtItem.Columns.Add("ItemID", typeof(string));
            dtItem.Columns.Add("KsTypeID", typeof(string));
            dtItem.Columns.Add("ItemName", typeof(string));
            dtItem.Columns.Add("ItemCol1", typeof(string));
            dtItem.Columns.Add("ItemCol2", typeof(string));
            dtItem.Columns.Add("ItemCol3", typeof(string));
            dtItem.Columns.Add("ItemCol4", typeof(string));
            dtItem.Columns.Add("ItemCol5", typeof(string));
            dtItem.Columns.Add("ItemCol6", typeof(string));
            dtItem.Columns.Add("ItemCol7", typeof(string));
            dtItem.Columns.Add("ItemCol8", typeof(string));
            dtItem.Columns.Add("ItemCol9", typeof(string));
            dtItem.Columns.Add("ItemCol10", typeof(string));
            dtItem.Columns.Add("ItemIsAbnormity", typeof(string));
            dtItem.Columns.Add("UserAssociatorGrade", typeof(string));
            dtItem.Columns.Add("ItemIsShow", typeof(string));
            // Typed int, although the item methods assign the item id as a string. The DataRow
            // converts it, so the value must be numeric.
            dtItem.Columns.Add("Ietminfo1", typeof(int));
            dtItem.Columns.Add("ItemNameEN", typeof(string));
            dtItem.Columns.Add("COM_ID", typeof(int));
            dtItem.Columns.Add("COM_NAME", typeof(string));
        }

        /// <summary>
        /// Schema of department rows. Besides ordinary departments, the overview, advice and
        /// diagnosis sections add rows here with KsClassID 6, 7 and 8 and KsShowType 3.
        /// </summary>
        private void BuildKsTable()
        {
            dtKs.Columns.Add("KsTypeID", typeof(string));
            dtKs.Columns.Add("UserID", typeof(int));
            dtKs.Columns.Add("KsClassName", typeof(string));
            dtKs.Columns.Add("KsClassID", typeof(string));
            dtKs.Columns.Add("KsIsNewPage", typeof(string));
            dtKs.Columns.Add("KsName", typeof(string));
            dtKs.Columns.Add("KsShowType", typeof(string));
            dtKs.Columns.Add("KsCheckDoc", typeof(string));
            dtKs.Columns.Add("KsAuditingDoc", typeof(string));
            dtKs.Columns.Add("KsCheckDate", typeof(string));
            dtKs.Columns.Add("KsIsCheck", typeof(string));
            dtKs.Columns.Add("KsIsShow", typeof(string));
            dtKs.Columns.Add("KsNodule", typeof(string));
            dtKs.Columns.Add("Ksinfo1", typeof(string));
            dtKs.Columns.Add("KsNameEN", typeof(string));
            dtKs.Columns.Add("KsCheckDocES", typeof(byte[]));
            dtKs.Columns.Add("KsAuditingDocES", typeof(byte[]));
        }



        /// <summary>
        /// Schema of attached-table rows: up to nine image columns plus text columns. How they are
        /// used differs between the SetPicture variants.
        /// </summary>
        private void BuildPictureTable()
        {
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
            // Count of images in the row's group; the SetPicture methods count it differently.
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

        /// <summary>
        /// Schema of combination-state rows. SetKs_state_Info fills C01–C04 and sets the rest to
        /// empty strings.
        /// </summary>
        private void BuildKsstateTable()
        {
            dtKsstate.Columns.Add("ksstate_id", typeof(string));
            dtKsstate.Columns.Add("UserId", typeof(int));
            dtKsstate.Columns.Add("C01", typeof(string));
            dtKsstate.Columns.Add("C02", typeof(string));
            dtKsstate.Columns.Add("C03", typeof(string));
            dtKsstate.Columns.Add("C04", typeof(string));
            dtKsstate.Columns.Add("C05", typeof(string));
            dtKsstate.Columns.Add("C06", typeof(string));
            dtKsstate.Columns.Add("C07", typeof(string));
            dtKsstate.Columns.Add("C08", typeof(string));
            dtKsstate.Columns.Add("C09", typeof(string));
            dtKsstate.Columns.Add("C10", typeof(string));
        }
        #endregion

        #region 构建单张表格

        /// <summary>
        /// 取得打印类型
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="inType"></param>
        /// <returns></returns>
        private int GetReportTypeByRegIDAndInType(int regID, int inType)
        {
            // Adjusts the requested type using two facts: whether the registration counts as
            // main-checked (isHasMainCheck) and whether it has any tj_clientphoto rows. A result
            // of 0 means nothing to print and makes the caller skip the registration. Codes not
            // listed below, such as 3, are returned unchanged.
            int reportType = inType;
            switch (inType)
            {
                case 1://是否为完整报告类型
                    // For a full report, no main check gives 3, or 5 when photos exist. With a
                    // main check the code stays 1 when photos exist and becomes 6 otherwise.
                    if (!isHasMainCheck(regID))//没有主检
                    {
                        if (!isHasPictur(regID))
                        {
                            reportType = 3;//体检卡
                        }
                        else
                        {
                            reportType = 5;//体检卡+附加表
                        }
                    }
                    else
                    {
                        if (!isHasPictur(regID))
                        {
                            reportType = 6;//指标
                        }
                    }
                    break;

                case 2://是否为指标
                    // Code 2 survives only when there is a main check; otherwise it becomes 0.
                    if (!isHasMainCheck(regID))
                    {
                        reportType = 0;//打印空 不打印
                    }
                    break;
                case 4://是否为主检建议报告
                    // For code 4: no main check and no photos gives 0; no main check with photos
                    // gives 7; a main check without photos gives 2; a main check with photos stays
                    // 4.
                    if (!isHasMainCheck(regID))//体检卡
                    {
                        if (!isHasPictur(regID))
                        {
                            reportType = 0;//打印空 不打印
                        }
                        else
                        {
                            reportType = 7;//附加表
                        }
                    }
                    else
                    {
                        if (!isHasPictur(regID))
                        {
                            reportType = 2;//指标
                        }
                    }
                    break;
                case 5://是否为体检卡+附加表
                    // Code 5 falls back to 3 when there are no photos.
                    if (!isHasPictur(regID))
                    {
                        reportType = 3;//体检卡
                    }
                    break;
                case 6://完整报告无附加表
                    // Code 6 falls back to 3 when there is no main check.
                    if (!isHasMainCheck(regID))
                    {
                        reportType = 3;//体检卡
                    }
                    break;
                case 7://附加表单
                    // Code 7 needs photos; without them it becomes 0.
                    if (!isHasPictur(regID))
                    {
                        reportType = 0;//打印空 不打印
                    }
                    break;

            }

            return reportType;

        }
        /// <summary>
        /// 是否有主检
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        private bool isHasMainCheck(int regID)
        {
            // The registration counts as main-checked when check_state_id equals
            // Enum_Regist_State.主检完 or 56. Any other value returns false.
            int state = query.GetInt("select check_state_id from tj_regist where reg_id = " + regID);
            if (state == (int)Enum_Regist_State.主检完 || state == 56)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 是否有图片
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        private bool isHasPictur(int regID)
        {
            // True when the registration has at least one tj_clientphoto row.
            int rows = query.GetInt("select count(reg_id) from tj_clientphoto where reg_id = " + regID);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        #endregion


        #region 基本信息

        /// <summary>
        /// Adds exactly one hospital row per call. The logo is left empty when there is no
        /// kh_hospital row or its logo is null.
        /// </summary>
        private void SetZyd_Hospital_Info()
        {
            // Header and footer titles and the three info labels below come from system parameters
            // through this helper.
            Query_sys_para_lstBF queyBogBF = new Query_sys_para_lstBF();
            string sql = "select  HOSPITAL_ID , HOSPITAL_NAME , PYM , ADDRESS , " +
				"CITY_CODE , CITY_NAME , AREA_NAME , AREA_CODE , " +
				"CITY_ID , AREA_ID , TJPHONE , ZJPHONE , HEALPHONE , " +
				"FAX , MEMO from v_hospital_info where HOSPITAL_ID = " + hospitalID;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			DataRow dr = dtHospital.NewRow();
			dr["HospitalID"] = hospitalID;
			// When v_hospital_info has no row for the id, the text columns are set to empty
			// strings instead of DBNull, and the row is still added.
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
				dr["HospitalAddress"] = "";
				dr["HospitalPhone1"] = "";
				dr["HospitalPhone2"] = "";
				dr["HospitalPhone3"] = "";
				dr["HospitalFax1"] = "";
				dr["HospitalMemo"] = "";
			}
            #region 书写头尾部的默认值
            DataTable logodt = query.GetTable("select logo from kh_hospital where hospital_id=" + hospitalID.ToString());
            // A missing row or a DBNull logo leaves the logo column empty.
            if (logodt.Rows.Count > 0 && !Convert.IsDBNull(logodt.Rows[0]["logo"]))
            {
                dr["HospitalElsePhoto1"] = (byte[])logodt.Rows[0]["logo"];
            }
            dr["HospitalTJHeaderName1"] = queyBogBF.Get_YGTJWJTXX();//体检报告头部标题
            dr["HospitalTJHeaderName2"] = queyBogBF.Get_YGTJWJTXXFu();//体检报告头部附标
            dr["HospitalTJFooterName1"] = queyBogBF.Get_YGTJWJWXX();//体检报告尾部标题
            dr["HospitalTJFooterName2"] = queyBogBF.Get_YGTJWJWXXF();//体检报告尾部附标
            dr["HospitalZJHeaderName1"] = queyBogBF.Get_YGZJWJTXX();//主检报告头部标题
            dr["HospitalZJHeaderName2"] = queyBogBF.Get_YGZJWJTXXF();//主检报告头部附标
            dr["HospitalZjFooterName1"] = queyBogBF.Get_YGZJWJWXXX();//主检报告尾部标题
            dr["HospitalZjFooterName2"] = queyBogBF.Get_YGZJWJWXXXF();//主检报告尾部附标
            dr["Info1"] = queyBogBF.GET_ZhuJian_ShowVenerability();//医生评语名称
            dr["Info2"] = queyBogBF.GET_ZhuJian_ShowSalute();//温馨提示名称
            dr["Info3"] = queyBogBF.GET_ZhuJian_ShowNarrate();//甲方宣导名称
            #endregion
            // printType reaches the report unchanged.
            dr["Dayinzhuangtai"] = printType;
            if (isEN)
            {
                dr["CNOREN"] = "EN";
            }
            else
            {
                dr["CNOREN"] = "CN";
            }
            dtHospital.Rows.Add(dr);
        }

        /// <summary>
        /// Writes one client row for the registration. It starts from the base client view, then
        /// adds or overwrites columns from separate queries: contacts, certificate, clerk,
        /// registration data, date range, main-check doctors, package, photo, previous-visit flag
        /// and the rz summary. Each query fills its columns only when it returns a row, so a column
        /// whose source is empty stays DBNull. reportType is the code from
        /// GetReportTypeByRegIDAndInType, stored in UserIsShow.
        /// </summary>
        private void SetZyd_User_Info(int userid, int regid, int reportType)
        {
            string sql = "select CID,CCODE,NAME,BIRTHDAY,SEX_NAME," +
				"CLIENT_USE_STATE_NAME,MARRIAGE_TYPE_NAME,COUNTRY_TYPE_NAME," +
				"NATION_TYPE_NAME,ADDRESS,IDENTITY_CARD,CLASS_NAME,GROUP_NAME,group_id " +
				"from v_client_base_info t where cid = " + userid;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			DataRow dr = dtClient.NewRow();
            dr["UserIsShow"] = reportType;
            if (userIsDouble)
            {
                dr["UserIsDouble"] = "1";
            }
            else
            {
                dr["UserIsDouble"] = "0";
            }
            // When the client id has no base row, UserID, name and group name stay DBNull. The
            // later queries still run, and the row is still added.
            if (ds.Tables[0].Rows.Count > 0)
            {
            dr["UserID"] = userid;
            dr["HosPitalID"] = hospitalID;
            dr["UserName"] = ds.Tables[0].Rows[0]["NAME"].ToString();
            dr["UserSex"] = ds.Tables[0].Rows[0]["SEX_NAME"].ToString();
            // Set to the birthday here, then replaced by the age recorded at registration when the
            // registration view returns a row.
            dr["UserAge"] = ds.Tables[0].Rows[0]["BIRTHDAY"].ToString();
            dr["UserMarriage"] = ds.Tables[0].Rows[0]["MARRIAGE_TYPE_NAME"].ToString();
            dr["UserFolk"] = ds.Tables[0].Rows[0]["NATION_TYPE_NAME"].ToString();
            dr["UserSSCountry"] = ds.Tables[0].Rows[0]["COUNTRY_TYPE_NAME"].ToString();
            dr["UserAddress1"] = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
            dr["UserCard"] = ds.Tables[0].Rows[0]["IDENTITY_CARD"].ToString();
            dr["UserTJID"] = ds.Tables[0].Rows[0]["CCODE"].ToString();
            dr["UserAssociatorGrade"] = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
            int gid=0;
            // The registration's group code takes priority. The client's own group_id is used only
            // when it is blank, and a client of no group gets no group name.
            string tempS = query.GetTable("select reg_group_code from tj_regist where reg_id="+ regid).Rows[0][0].ToString().Trim();
            // The lookup above indexes Rows[0], so a reg_id with no tj_regist row throws there. A
            // non-empty code must parse as an integer.
            if (tempS != string.Empty)
            {
                gid= Convert.ToInt32(tempS);
            }
            else if (ds.Tables[0].Rows[0]["group_id"] != DBNull.Value)
            {
            gid = Convert.ToInt32( ds.Tables[0].Rows[0]["group_id"]);
            }
            // gid is 0 when the registration code is empty and the client's group_id is null, and
            // get_group_all_name_by_id is still called with 0.
            string orgName = query.GetScalar("select get_group_all_name_by_id(" + gid + ") as group_all_name from dual");
            dr["UserSSGroupName"] = orgName;//group_all_name
            }

            // Contact type 1 fills the two mobile columns from the first two rows; further rows
            // are ignored. Types 2, 3 and 4 below fill the phones, e-mail and postcode the same
            // way.
            sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 1";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["UserMovePhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
				if (ds.Tables[0].Rows.Count > 1)
				{
					dr["UserMovePhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
				}
			}

			sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 2";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["UserPhone1"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
				if (ds.Tables[0].Rows.Count > 1)
				{
					dr["UserPhone2"] = ds.Tables[0].Rows[1]["CONTENT"].ToString();
				}
			}

			sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 3";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["UserEMail"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
			}

			sql = "select CID,CCODE,CONTACT_TYPE_NAME,CONTACT_TYPE_ID,CONTENT from V_Client_Contact_Info t where cid = " + userid + " and CONTACT_TYPE_ID= 4";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["UserPostcode"] = ds.Tables[0].Rows[0]["CONTENT"].ToString();
			}

            //体检联系人为检验员，联系电话为检验员电话
            sql = "select m.real_name,n.info_content from jb_worker_lst m ,JB_WK_EXTEND_INFO_LST n  where (n.info_type_id = 1 and rownum = 1) and m.worker_id = n.worker_id and " +
                      " m.worker_name =  (select clerk_code from TJ_REG_CLERK t  where t.reg_id = " + regid + " and rownum = 1)";

            // Only the registration's first clerk and one extended-info row are used. The same
            // query text runs again below for UserOperation and UserOperation_Code, so both column
            // pairs get the same values.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
			{
                dr["UserElseContact1"] = ds.Tables[0].Rows[0]["REAL_NAME"].ToString();
                dr["UserElseContact2"] = ds.Tables[0].Rows[0]["INFO_CONTENT"].ToString();
			}
			// Only certificate type 2 is read, into UserLabourUnionID.
			sql = "select CID,CCODE,CLIENT_CERTIFICATE_TYPE_ID,CLIENT_CERTIFICATE_TYPE_NAME,CERTIFICATE_CODE from v_client_certificate_info t where cid = " + userid + " and CLIENT_CERTIFICATE_TYPE_ID= 2";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["UserLabourUnionID"] = ds.Tables[0].Rows[0]["CERTIFICATE_CODE"].ToString();
			}

			// Extended info type 2 goes to UserHeadship.
			sql = "select CID,CCODE,INFO_TYPE_ID,INFO_TYPE_NAME,EXT_INFO_CONTENT from v_client_ext_info_info t where cid = " + userid + " and INFO_TYPE_ID= 2";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["UserHeadship"] = ds.Tables[0].Rows[0]["EXT_INFO_CONTENT"].ToString();
			}

			// Registration details for this exact client and registration. UserAlias receives the
			// trade type name, and UserAge the age recorded at registration.
			sql = "select CID,CCODE,NAME,BARCODE,REG_ID,DISCOUNT,CARD_CODE,CHECK_TIMES," +
				"REG_AGE,AUDITING_STATE_NAME,create_time,trade_type_name,CHECK_IN_NO,check_in_date " +
				"from V_CLIENT_TJ_REGIST_INFO_1 t where cid = " + userid + " and REG_ID= " + regid;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["UserBarCode"] = ds.Tables[0].Rows[0]["BARCODE"].ToString();
				dr["UserAge"] = ds.Tables[0].Rows[0]["REG_AGE"].ToString();
				dr["UserTJDegree"] = ds.Tables[0].Rows[0]["CHECK_TIMES"].ToString();
				dr["UserDiscount"] = ds.Tables[0].Rows[0]["DISCOUNT"].ToString();
				dr["UserIsAuditing"] = ds.Tables[0].Rows[0]["AUDITING_STATE_NAME"].ToString();
				dr["UserEnregisterDate"] = ds.Tables[0].Rows[0]["check_in_date"].ToString();
				dr["UserAlias"] = ds.Tables[0].Rows[0]["trade_type_name"].ToString();
				dr["UserTJNO"] = ds.Tables[0].Rows[0]["CHECK_IN_NO"].ToString();
			}

			sql = "select m.real_name,n.info_content from jb_worker_lst m ,JB_WK_EXTEND_INFO_LST n  " +
				"where (n.info_type_id = 1 and rownum = 1) and m.worker_id = n.worker_id and " +
				" m.worker_name =  (select clerk_code from TJ_REG_CLERK t " +
				" where t.reg_id = " + regid + " and rownum = 1)";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["UserOperation"] = ds.Tables[0].Rows[0]["REAL_NAME"].ToString();
				dr["UserOperation_Code"] = ds.Tables[0].Rows[0]["INFO_CONTENT"].ToString();
			}
			// Same clerk lookup with info type 2; only its content is kept, in Userinfo5.
			sql = "select m.real_name,n.info_content from jb_worker_lst m ,JB_WK_EXTEND_INFO_LST n" +
				"  where (n.info_type_id = 2 and rownum = 1) and m.worker_id = n.worker_id and " +
				" m.worker_name =  (select clerk_code from TJ_REG_CLERK t " +
				" where t.reg_id = " + regid + " and rownum = 1)";
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				dr["Userinfo5"] = ds.Tables[0].Rows[0]["info_content"].ToString();
			}

			sql = "select to_char(state_time,'yyyy-mm-dd')as state_time,to_char(end_time,'yyyy-mm-dd') as end_time  from v_tj_date_range t" +
				" where reg_id=" + regid;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
			if (ds.Tables[0].Rows.Count > 0)
			{
				// The start and end strings are joined with no separator between them.
				dr["UserTJDateExtension"] = ds.Tables[0].Rows[0]["STATE_TIME"].ToString()+ds.Tables[0].Rows[0]["END_TIME"].ToString();
			}
            // Empty strings by default, so the report shows blanks when there is no main-check row
            // or when its first-review or check date is empty.
            dr["UserChuShenDate"] = string.Empty;
            dr["Chushenyisheng"] = string.Empty;
            dr["UserZJDate"] = string.Empty;
            dr["UserZJDoctor"] = string.Empty;

            // Only the first zj_main_check row of the registration is read.
            DataTable dtZj = query.GetTable(string.Format(" select * from zj_main_check t where t.reg_id={0} ", regid));
            if (dtZj.Rows.Count != 0)
            {
                #region 初审信息
                // First-review data is filled only when ChuShen_By is set. Its date is the row's
                // Create_Time, and the signature comes from GetPhotoESByWorkerID, which returns
                // null when the worker has none.
                string chushenid = dtZj.Rows[0]["ChuShen_By"].ToString().Trim();
                if (chushenid != string.Empty)
                {
                    string chushen_date = dtZj.Rows[0]["Create_Time"].ToString().Trim();
                   // The stored text is parsed back to a date and written as yyyy-MM-dd.
                   dr["UserChuShenDate"] = StaticTool.ToDataTime(chushen_date).ToString("yyyy-MM-dd");
                    dr["Chushenyisheng"] = query.GetScalar(string.Format("select t.real_name from jb_worker_lst t where t.worker_id={0}", StaticTool.ToInt(chushenid)));
                    dr["ChushenyishengES"] = this.GetPhotoESByWorkerID(StaticTool.ToInt(chushenid));
                }
                #endregion
                #region 主检信息
                // Main-check data is filled only when mc_date is set, and the doctor is the row's
                // modify_by worker.
                string mc_date = dtZj.Rows[0]["mc_date"].ToString().Trim();
                if (mc_date != string.Empty)
                {
                    string mc_doc = dtZj.Rows[0]["modify_by"].ToString().Trim();
                    dr["UserZJDate"] = StaticTool.ToDataTime(mc_date).ToString("yyyy-MM-dd");
                    dr["UserZJDoctor"] = query.GetScalar(string.Format("select t.real_name from jb_worker_lst t where t.worker_id={0}", StaticTool.ToInt(mc_doc)));
                    dr["UserZJDoctorES"] = this.GetPhotoESByWorkerID(StaticTool.ToInt(mc_doc));
                }
                #endregion
            }

            // Package name read from the registration view.
            dr["UserTCType"]= query.GetScalar("select meal_name from v_fendavio_tj_reg where reg_id = "+regid);
            dr["Zhongjianjielun"]="";
            dr["Jiankangjianyi"]="";

            // Only the first stored photo of the client is used.
            sql = "select PHOTO from KH_PHOTO where cid=" + userid;
            DataTable photoDt = query.GetTable(sql);
            if (photoDt.Rows.Count > 0)
            {
                dr["UserPhoto"] = (byte[])photoDt.Rows[0]["PHOTO"];
            }

            // Stays "0" unless previous results are requested and found. The item methods use a
            // similar previous-visit query to fill ItemCol5.
            dr["UserRemark"] ="0";
            if (isNeedLastResult)
            {

                // The previous visit is the same client's registration whose check_times is one
                // lower. For a registration with check_times 3, it reads the item results of the
                // visit with check_times 2. A first visit finds no such registration, so
                // UserRemark stays "0".
                string sql2 = @" select reg_id,item_id,check_rusult from tj_check_item where reg_id = (select  b.reg_id
                          from tj_regist a, tj_regist b
                         where a.cid = b.cid
                           and a.reg_id = " + regid + @"
                           and b.check_times = a.check_times-1) ";
                DataTable dtLastResultTable=query.GetTable(sql2);
                if(dtLastResultTable.Rows.Count > 0)
                {
                    dr["UserRemark"] = "1";
                }
            }

            // Only when the registration's trade type key is rz does Userinfo1 get a text of all
            // main-check results; otherwise Userinfo1 stays DBNull.
            bool bo = new QueryBF().GetScalar("select t.KEY from tj_regist r inner join  v_tj_trade_type t on r.trade_type_id = t.trade_type_id where  r.reg_id = " + regid).Trim() == "rz" ? true : false;
            if (bo)
            {
                DataTable dt=new QueryBF().GetTable("select t.item_name,t.check_result,t.advicename,t.advice from v_zj_check_main t where t.reg_id="+regid);

                string str=string.Empty;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string advicename = dt.Rows[i]["advicename"].ToString().Trim();
                    string cr = dt.Rows[i]["check_result"].ToString().Trim();
                    string advice=  dt.Rows[i]["advice"].ToString().Trim();
                    string itemname = dt.Rows[i]["item_name"].ToString().Trim();

                    // Each trimmed result is followed by CRLF, so results A and B build
                    // "A\r\nB\r\n".
                    str +=  cr ;
                    str += "\r\n";
                }
                // When any result is non-blank, the final CRLF is removed, giving "A\r\nB". If
                // every result is blank, the text is only line breaks; Trim makes it empty, and
                // the text is stored as built.
                if (str.Trim()!=string.Empty)
                {
                    str = str.Remove(str.Length - 2);
                }
                dr["Userinfo1"] = str;
            }

            dtClient.Rows.Add(dr);
        }

        /// <summary>
        /// Writes department rows and their items for one registration, in ksreport_place order.
        /// For each department it walks the distinct creator/modifier pairs of its qualifying
        /// items, giving each pair its own department row and item list. It then adds rows for
        /// summary authors who have no item results. When no item pair exists, it falls back to one
        /// row per summary author. Each row gets class, page-break code, show type and doctor names
        /// and signatures, then calls SetTjItem so the items share its autoKsID.
        /// </summary>
        public void SetTjKs(int userid, int regID)
        {
            // The three type ids are resolved on every call and compared by value with each
            // department's kstypeid.
            string sql = "select Get_ItemID_By_ItemName('临床')as itemid from dual";
            DataTable dt = new QueryBF().GetTable(sql);
            lcID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            sql = "select Get_ItemID_By_ItemName('物理')as itemid from dual";
            dt = new QueryBF().GetTable(sql);
            fzID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            sql = "select Get_ItemID_By_ItemName('实验室')as itemid from dual";
            dt = new QueryBF().GetTable(sql);
            sysID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            sql = "select distinct ksnameid, ksname,kstypeid,ksreport_place,pro_name "
                  + " from V_KH_CHECK_SUMMARY_FOR_BAOBIAO "
                  + "  where reg_id = " + regID + "order by ksreport_place";
            DataTable ks = new QueryBF().GetTable(sql);

            // The number of distinct department types on this registration drives the KsIsNewPage
            // codes below. Ordering by kstypeid makes Rows[0] the smallest type id present.
            DataTable reportTypeTable = query.GetTable("select distinct kstypeid from V_KH_CHECK_SUMMARY_FOR_BAOBIAO "
                                                       + "  where reg_id = " + regID + " order by kstypeid");

            

            for (int i = 0; i < ks.Rows.Count; i++)
            {
                // A department for which isShowItemNoteMeaning returns false with argument 3 gets
                // no rows at all.
                bool showItemNoteInDataRow = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(ks.Rows[i]["ksnameid"]), 3);
                if (!showItemNoteInDataRow)
                {
                    continue;
                }

                int ksid = StaticTool.ToInt(ks.Rows[i]["ksnameid"]);

                string checkerCreaterSql = string.Empty;
                // Both queries leave out items whose node type is 16 or 4. In isBJ mode only rows
                // with aftercheck = 1 count, and a department with none is skipped.
                if (isBJ)
                {
                    checkerCreaterSql = @" select distinct create_by_id,modify_by_id,modify_by,create_by
                           from v_yl_check_items_for_baobiao 
                          where reg_id = "+ regID+" and ksnameid = "+ksid+" and aftercheck = 1 and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                          + " NOTE_MEANING_TYPE_ID <> 16 and NOTE_MEANING_TYPE_ID <> 4)";
                    
                }
                else
                {
                     checkerCreaterSql = @" select distinct  create_by_id, modify_by_id,modify_by,create_by
                           from V_KH_CHECK_ITEMS_FOR_BAOBIAO 
                          where reg_id = "+regID+ @" and ksnameid = " + ksid + " and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                          + " NOTE_MEANING_TYPE_ID <> 16 and NOTE_MEANING_TYPE_ID <> 4)";
                     
                }
                DataTable checkerCreaterTable = query.GetTable(checkerCreaterSql);
                if (isBJ&&checkerCreaterTable.Rows.Count<=0)
                {
                    continue;
                }
                if (checkerCreaterTable.Rows.Count > 0)
                {
                    // One department row per distinct creator/modifier combination, so a
                    // department handled by two pairs appears twice, each row with only that
                    // pair's items.
                    for (int j = 0; j < checkerCreaterTable.Rows.Count; j++)
                    {
                        int create_by_id = Convert.ToInt32(checkerCreaterTable.Rows[j]["create_by_id"]);
                        int modifyBy = Convert.ToInt32(checkerCreaterTable.Rows[j]["modify_by_id"]);
                        string modify_by_name = checkerCreaterTable.Rows[j]["modify_by"].ToString();
                        string create_by_name = checkerCreaterTable.Rows[j]["create_by"].ToString();
                        // Signature images of the modifier and the creator; either may be null.
                        byte[] ES = GetPhotoESByWorkerID(modifyBy);
                        byte[] createES = GetPhotoESByWorkerID(create_by_id);
                        // The department ids of the modifier and the creator are compared below
                        // with the string "6" to decide which names appear.
                        string   sql1 = "select depa_id from jb_worker_lst t where worker_id =" + Convert.ToInt32(checkerCreaterTable.Rows[j]["modify_by_id"].ToString().Trim());
                        string depart = query.GetScalar(sql1);

                        string sql2 = "select depa_id from jb_worker_lst t where worker_id =" + Convert.ToInt32(checkerCreaterTable.Rows[j]["create_by_id"].ToString().Trim());
                        string departCreater = query.GetScalar(sql2);
                        DataRow dr = dtKs.NewRow();
                        // Increment before writing KsTypeID; the SetTjItem call at the end of this
                        // iteration stamps the same value on its items.
                        autoKsID++;
                        dr["KsTypeID"] = autoKsID;
                        dr["Ksinfo1"] = ks.Rows[i]["ksnameid"].ToString();
                        dr["UserID"] = userid.ToString();
                        // KsClassID is 2, 3 or 4 for the three resolved types and 0 for any other
                        // type.
                        int type = Convert.ToInt32(ks.Rows[i]["kstypeid"]);
                        // KsClassName is the xm_item name of the department's type id.
                        dr["KsClassName"] = query.GetScalar("select item_name from xm_item where item_id = " + type);
                        int ksClassID = 0;
                        if (type == lcID)
                        {
                            ksClassID = 2;
                        }
                        else if (type == fzID)
                        {
                            ksClassID = 3;
                        }
                        else if (type == sysID)
                        {
                            ksClassID = 4;
                        }
                        dr["KsClassID"] = ksClassID;
                        // Worked example: with two types present, clinical and lab, clinical rows
                        // get 1 and lab rows 99. With clinical and physical, physical rows get 1
                        // when physical has the smaller id and 99 otherwise. With one type, every
                        // row gets 100. With three types, clinical gets 1, physical 0 and lab 99.
                        // Rows of a type outside the three keep 1.
                        int isnewpage = 1;

                        if (reportTypeTable.Rows.Count == 1)
                        {
                            isnewpage = 100;
                        }
                        if (reportTypeTable.Rows.Count == 2)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                // Because reportTypeTable is ordered by kstypeid, this tests
                                // whether the physical type has the smaller id of the two types
                                // present.
                                if (Convert.ToInt32(reportTypeTable.Rows[0][0]) == fzID)
                                {
                                    isnewpage = 1;
                                }
                                else
                                {
                                    isnewpage = 99;
                                }
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        if (reportTypeTable.Rows.Count == 3)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                isnewpage = 0;
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        dr["KsIsNewPage"] = isnewpage;
                        dr["KsName"] = ks.Rows[i]["ksname"].ToString();
                        dr["KsNameEN"] = ks.Rows[i]["pro_name"].ToString();
                        int type2 = 0;
                        // A department with a node type 7 entry counts as class 1 for the show
                        // type only; KsClassID has already been written with its earlier value.
                        DataTable haveNodeDT = query.GetTable("select * from xm_item_node_type where item_id = " + ksid + "and note_meaning_type_id = 7");

                        if (haveNodeDT.Rows.Count > 0)
                        {
                            ksClassID = 1;
                        }

                        // Show type: classes 1 and 4 give 1, classes 2 and 3 give 2, and class 0
                        // leaves 0, which takes the same name branch as 2 below.
                        switch (ksClassID)
                        {
                            case 1:
                                type2 = 1;
                                break;
                            case 2:
                            case 3:
                                type2 = 2;
                                break;
                            case 4:
                                type2 = 1;
                                break;
                        }
                        dr["KsShowType"] = type2;
                        // Show type 1 on a clinical department, and every other show type, decide
                        // by the modifier's department. Show type 1 on any other department
                        // decides by the creator's department.
                        if (type2 == 1)
                        {
                            if (type == lcID)
                            {
                                // When the department is "6", the modifier is the check doctor and
                                // the creator the auditor. Otherwise the check doctor is blank and
                                // the modifier becomes the auditor.
                                if (depart.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modify_by_name;
                                    dr["KsCheckDocES"] = ES;

                                    dr["KsAuditingDoc"] = create_by_name;
                                    dr["KsAuditingDocES"] = ES;

                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsCheckDocES"] = null;
                                    dr["KsAuditingDoc"] = modify_by_name;
                                    dr["KsAuditingDocES"] = ES;
                                }
                            }
                            else
                            {
                                // For non-clinical departments with show type 1, the auditor
                                // name and signature are the modifier's, and the check doctor's
                                // are the creator's.
                                dr["KsAuditingDocES"] = ES;
                                dr["KsAuditingDoc"] = modify_by_name;
                                if (departCreater.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = create_by_name;
                                    dr["KsCheckDocES"] = createES;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsCheckDocES"] =null;
                                }
                            }
                        }
                        else
                        {
                            if (depart.Equals("6"))
                            {
                                dr["KsCheckDoc"] = modify_by_name;
                                dr["KsAuditingDoc"] = create_by_name;
                                dr["KsCheckDocES"] = ES;
                                dr["KsAuditingDocES"] = ES;
                            }
                            else
                            {
                                dr["KsCheckDoc"] = "";
                                dr["KsAuditingDoc"] = modify_by_name;
                                dr["KsCheckDocES"] = null;
                                dr["KsAuditingDocES"] = ES;
                            }
                        }

                        // Earliest modify_time of this department's items on the report view,
                        // shared by every row of the department.
                        string date = query.GetScalar("select min(modify_time)  from v_kh_check_items_report where ksnameid = " + ksid + " and reg_id = " + regID);
                        dr["KsCheckDate"] = date;
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        // The modifier's summary text for this department, or empty when its
                        // department type is excluded by configuration.
                        dr["KsNodule"] = GetKsSumByKsAndDoc(regID, ksid, modifyBy);
                        dtKs.Rows.Add(dr);
                        // The four-argument overload limits items to this creator and modifier and
                        // also fills COM_ID and COM_NAME.
                        SetTjItem(regID, ksid, modifyBy, create_by_id);
                    }

                    //遍历科室小结的检验员
                    DataTable summaryCheckerTable = query.GetTable(@" select distinct modify_by,modify_by_name,create_by_name from V_TJ_KS_SUMMARY_BaoBiao "
                                                + " where reg_id = " + regID + " and ksnameid = " + ksid);
                    // Summary authors who already have item results in this department as modifier
                    // were covered by the loop above and are skipped. The rest get a department
                    // row whose items come from the three-argument SetTjItem.
                    for (int j = 0; j < summaryCheckerTable.Rows.Count; j++)
                    {
                        int modifyBy = Convert.ToInt32(summaryCheckerTable.Rows[j]["modify_by"]);

                        //查询这个检验员是否有指标结果
                        DataTable modifyByTable = query.GetTable(@" select distinct modify_by_id,modify_by 
                                       from V_KH_CHECK_ITEMS_FOR_BAOBIAO 
                                      where reg_id = " + regID + " and ksnameid = " + ksid + " and modify_by_id=" + modifyBy);
                        //有指标结果的已在上面显示
                        if (modifyByTable.Rows.Count > 0)
                        {
                            continue;
                        }
                        byte[] ES = GetPhotoESByWorkerID(modifyBy);
                        string modify_by_name = summaryCheckerTable.Rows[j]["modify_by_name"].ToString();
                        string create_by_name = summaryCheckerTable.Rows[j]["create_by_name"].ToString();
                        string sql1 = "select depa_id from jb_worker_lst t where worker_id =" + Convert.ToInt32(summaryCheckerTable.Rows[j]["modify_by"].ToString().Trim());
                        string depart = query.GetScalar(sql1);
                        DataRow dr = dtKs.NewRow();
                        autoKsID++;
                        dr["KsTypeID"] = autoKsID;
                        dr["Ksinfo1"] = ks.Rows[i]["ksnameid"].ToString();
                        dr["UserID"] = userid.ToString();
                        int type = Convert.ToInt32(ks.Rows[i]["kstypeid"]);
                        dr["KsClassName"] = query.GetScalar("select item_name from xm_item where item_id = " + type);
                        int ksClassID = 0;
                        if (type == lcID)
                        {
                            ksClassID = 2;
                        }
                        else if (type == fzID)
                        {
                            ksClassID = 3;
                        }
                        else if (type == sysID)
                        {
                            ksClassID = 4;
                        }
                        dr["KsClassID"] = ksClassID;
                        int isnewpage = 1;

                        if (reportTypeTable.Rows.Count == 1)
                        {
                            isnewpage = 100;
                        }
                        if (reportTypeTable.Rows.Count == 2)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                if (Convert.ToInt32(reportTypeTable.Rows[0][0]) == fzID)
                                {
                                    isnewpage = 1;
                                }
                                else
                                {
                                    isnewpage = 99;
                                }
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        if (reportTypeTable.Rows.Count == 3)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                isnewpage = 0;
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        dr["KsIsNewPage"] = isnewpage;
                        dr["KsName"] = ks.Rows[i]["ksname"].ToString();
                        dr["KsNameEN"] = ks.Rows[i]["pro_name"].ToString();
                        int type2 = 0;
                        DataTable haveNodeDT = query.GetTable("select * from xm_item_node_type where item_id = " + ksid + "and note_meaning_type_id = 7");

                        if (haveNodeDT.Rows.Count > 0)
                        {
                            ksClassID = 1;
                        }

                        switch (ksClassID)
                        {
                            case 1:
                                type2 = 1;
                                break;
                            case 2:
                            case 3:
                                type2 = 2;
                                break;
                            case 4:
                                type2 = 1;
                                break;
                        }
                        dr["KsShowType"] = type2;
                        // Unlike the first loop, show type 1 here decides by the modifier's
                        // department for clinical and other departments alike.
                        if (type2 == 1)
                        {
                            if (type == lcID)
                            {
                                if (depart.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modify_by_name;
                                    dr["KsAuditingDoc"] = create_by_name;

                                    dr["KsCheckDocES"] = ES;
                                    dr["KsAuditingDocES"] = ES;

                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modify_by_name;

                                    dr["KsCheckDocES"] =null;
                                    dr["KsAuditingDocES"] = ES;
                                }
                            }
                            else
                            {
                                if (depart.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modify_by_name;
                                    dr["KsAuditingDoc"] = create_by_name;

                                    dr["KsCheckDocES"] = ES;
                                    dr["KsAuditingDocES"] = ES;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modify_by_name;

                                    dr["KsCheckDocES"] =null;
                                    dr["KsAuditingDocES"] = ES;
                                }
                            }
                        }
                        else
                        {
                            if (depart.Equals("6"))
                            {
                                dr["KsCheckDoc"] = modify_by_name;
                                dr["KsAuditingDoc"] = create_by_name;
                                dr["KsCheckDocES"] = ES;
                                dr["KsAuditingDocES"] = ES;
                            }
                            else
                            {
                                dr["KsCheckDoc"] = "";
                                dr["KsAuditingDoc"] = modify_by_name;
                                dr["KsCheckDocES"] =null;
                                dr["KsAuditingDocES"] = ES;
                            }
                        }

                        // The date comes from the summary view, since these authors have no item
                        // results.
                        string date = query.GetScalar("select min(modify_time)  from v_tj_ks_summary_baobiao where ksnameid = " + ksid + " and reg_id = " + regID);
                        dr["KsCheckDate"] = date;
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dr["KsNodule"] = GetKsSumByKsAndDoc(regID, ksid, modifyBy);
                        dtKs.Rows.Add(dr);
                        SetTjItem(regID, ksid, modifyBy);
                    }
                }
                else
                {
                    //如果不存在可见的小结 那么在遍历科室内指标的检验员
                    DataTable itemCheckerTable = query.GetTable(@" select distinct modify_by,modify_by_name,create_by_name from V_TJ_KS_SUMMARY_BaoBiao "
                                                + " where reg_id = " + regID + " and ksnameid = " + ksid);
                    // Reached only outside isBJ mode, when the department has no qualifying item
                    // pairs. Every summary author of the department gets a row, without the
                    // has-results check.
                    for (int j = 0; j < itemCheckerTable.Rows.Count; j++)
                    {
                        int modifyBy = Convert.ToInt32(itemCheckerTable.Rows[j]["modify_by"]);
                        string modify_by_name = itemCheckerTable.Rows[j]["modify_by_name"].ToString();
                        string create_by_name = itemCheckerTable.Rows[j]["create_by_name"].ToString();
                        byte[] ES = GetPhotoESByWorkerID(modifyBy);
                        string sql1 = "select depa_id from jb_worker_lst t where worker_id =" + Convert.ToInt32(itemCheckerTable.Rows[j]["modify_by"].ToString().Trim());
                        string depart = query.GetScalar(sql1);
                        DataRow dr = dtKs.NewRow();
                        autoKsID++;
                        dr["KsTypeID"] = autoKsID;
                        dr["Ksinfo1"] = ks.Rows[i]["ksnameid"].ToString();
                        dr["UserID"] = userid.ToString();
                        int type = Convert.ToInt32(ks.Rows[i]["kstypeid"]);
                        dr["KsClassName"] = query.GetScalar("select item_name from xm_item where item_id = " + type);
                        int ksClassID = 0;
                        if (type == lcID)
                        {
                            ksClassID = 2;
                        }
                        else if (type == fzID)
                        {
                            ksClassID = 3;
                        }
                        else if (type == sysID)
                        {
                            ksClassID = 4;
                        }
                        dr["KsClassID"] = ksClassID;
                        int isnewpage = 1;

                        if (reportTypeTable.Rows.Count == 1)
                        {
                            isnewpage = 100;
                        }
                        if (reportTypeTable.Rows.Count == 2)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                if (Convert.ToInt32(reportTypeTable.Rows[0][0]) == fzID)
                                {
                                    isnewpage = 1;
                                }
                                else
                                {
                                    isnewpage = 99;
                                }
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        if (reportTypeTable.Rows.Count == 3)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                isnewpage = 0;
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        dr["KsIsNewPage"] = isnewpage;
                        dr["KsName"] = ks.Rows[i]["ksname"].ToString();
                        dr["KsNameEN"] = ks.Rows[i]["pro_name"].ToString();
                        int type2 = 0;
                        DataTable haveNodeDT = query.GetTable("select * from xm_item_node_type where item_id = " + ksid + "and note_meaning_type_id = 7");

                        if (haveNodeDT.Rows.Count > 0)
                        {
                            ksClassID = 1;
                        }

                        switch (ksClassID)
                        {
                            case 1:
                                type2 = 1;
                                break;
                            case 2:
                            case 3:
                                type2 = 2;
                                break;
                            case 4:
                                type2 = 1;
                                break;
                        }
                        dr["KsShowType"] = type2;
                        // Same name rules as the summary loop, but the clinical non-"6" case
                        // leaves KsCheckDocES unset and the non-clinical "6" case leaves
                        // KsAuditingDocES unset, so those columns stay DBNull.
                        if (type2 == 1)
                        {
                            if (type == lcID)
                            {
                                if (depart.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modify_by_name;
                                    dr["KsCheckDocES"] = ES;

                                    dr["KsAuditingDoc"] = create_by_name;
                                    dr["KsAuditingDocES"] = ES;

                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modify_by_name;
                                    dr["KsAuditingDocES"] = ES;
                                }
                            }
                            else
                            {
                                if (depart.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modify_by_name;
                                    dr["KsCheckDocES"] = ES;

                                    dr["KsAuditingDoc"] = create_by_name;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsCheckDocES"] =null;

                                    dr["KsAuditingDoc"] = modify_by_name;
                                    dr["KsAuditingDocES"] = ES;
                                }
                            }
                        }
                        else
                        {
                            if (depart.Equals("6"))
                            {
                                dr["KsCheckDoc"] = modify_by_name;
                                dr["KsAuditingDoc"] = create_by_name;
                                dr["KsCheckDocES"] = ES;
                                dr["KsAuditingDocES"] = ES;
                            }
                            else
                            {
                                dr["KsCheckDocES"] = null;
                                dr["KsCheckDoc"] = "";
                                dr["KsAuditingDoc"] = modify_by_name;
                                dr["KsAuditingDocES"] = ES;
                            }
                        }

                        string date = query.GetScalar("select min(modify_time)  from v_tj_ks_summary_baobiao where ksnameid = " + ksid + " and reg_id = " + regID);
                        dr["KsCheckDate"] = date;
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dr["KsNodule"] = GetKsSumByKsAndDoc(regID, ksid, modifyBy);
                        dtKs.Rows.Add(dr);
                        SetTjItem(regID, ksid, modifyBy);
                    }
                }
            }
        }

        /// <summary>
        /// Variant of SetTjKs for chosen combinations. It counts only items whose node type is 16
        /// and whose comid is in comids, writes no signatures or KsNodule, and calls
        /// SetTjSingleItem. Department class and page-break rules match SetTjKs, but no department
        /// is skipped by the note-meaning check, and the non-clinical show type 1 case looks up the
        /// check doctor from the modifier's items.
        /// </summary>
        public void SetTjKsSingle(int userid, int regID, string comids)
        {
            // Removes every character except digits, commas, minus signs and whitespace before
            // comids is pasted into the in() lists below.
            comids = SafeIdList(comids);
            string sql = "select Get_ItemID_By_ItemName('临床')as itemid from dual";
            DataTable dt = new QueryBF().GetTable(sql);
            lcID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            sql = "select Get_ItemID_By_ItemName('物理')as itemid from dual";
            dt = new QueryBF().GetTable(sql);
            fzID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            sql = "select Get_ItemID_By_ItemName('实验室')as itemid from dual";
            dt = new QueryBF().GetTable(sql);
            sysID = StaticTool.ToInt(dt.Rows[0]["ITEMID"]);
            sql = "select distinct ksnameid, ksname,kstypeid,ksreport_place,pro_name "
                  + " from V_KH_CHECK_SUMMARY_FOR_BAOBIAO "
                  + "  where reg_id = " + regID + "order by ksreport_place";

            DataTable ks = new QueryBF().GetTable(sql);

            sql = @"select distinct kstypeid from V_KH_CHECK_SUMMARY_FOR_BAOBIAO 
            where reg_id = " + regID + " order by kstypeid";
            DataTable reportTypeTable = new QueryBF().GetTable(sql);

            for (int i = 0; i < ks.Rows.Count; i++)
            {
                bool showItemNoteInDataRow = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(ks.Rows[i]["ksnameid"]), 3);
                int ksid = StaticTool.ToInt(ks.Rows[i]["ksnameid"]);

                string checkerCreaterSql = string.Empty;
                // The opposite filter to SetTjKs: only node type 16 items count here.
                if (isBJ)
                {
                    checkerCreaterSql = @" select distinct modify_by_id,modify_by,create_by
                           from v_yl_check_items_for_baobiao 
                          where reg_id = " + regID + " and ksnameid = " + ksid + " and aftercheck = 1 and comid in(" + comids + ")"
                          + " and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                          + " NOTE_MEANING_TYPE_ID = 16)";
                }
                else
                {
                    checkerCreaterSql = @" select distinct modify_by_id,modify_by,create_by
                           from V_KH_CHECK_ITEMS_FOR_BAOBIAO 
                          where reg_id = " + regID + " and ksnameid = " + ksid + " and comid in(" + comids + ")"
                          + " and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                          + " NOTE_MEANING_TYPE_ID = 16)";
                }
                DataTable checkerCreaterTable = query.GetTable(checkerCreaterSql);
                if (isBJ && checkerCreaterTable.Rows.Count <= 0)
                {
                    continue;
                }
                if (checkerCreaterTable.Rows.Count > 0)
                {
                    for (int j = 0; j < checkerCreaterTable.Rows.Count; j++)
                    {
                        int modifyBy = Convert.ToInt32(checkerCreaterTable.Rows[j]["modify_by_id"]);
                        string modify_by_name = checkerCreaterTable.Rows[j]["modify_by"].ToString();
                        string create_by_name = checkerCreaterTable.Rows[j]["create_by"].ToString();
                        string sql1 = "select depa_id from jb_worker_lst t where worker_id =" + Convert.ToInt32(checkerCreaterTable.Rows[j]["modify_by_id"].ToString().Trim());
                        string depart = query.GetScalar(sql1);
                        DataRow dr = dtKs.NewRow();
                        autoKsID++;
                        dr["KsTypeID"] = autoKsID;
                        dr["Ksinfo1"] = ks.Rows[i]["ksnameid"].ToString();
                        dr["UserID"] = userid.ToString();
                        int type = Convert.ToInt32(ks.Rows[i]["kstypeid"]);
                        dr["KsClassName"] = query.GetScalar("select item_name from xm_item where item_id = " + type);
                        int ksClassID = 0;
                        if (type == lcID)
                        {
                            ksClassID = 2;
                        }
                        else if (type == fzID)
                        {
                            ksClassID = 3;
                        }
                        else if (type == sysID)
                        {
                            ksClassID = 4;
                        }
                        dr["KsClassID"] = ksClassID;
                        int isnewpage = 1;

                        if (reportTypeTable.Rows.Count == 1)
                        {
                            isnewpage = 100;
                        }
                        if (reportTypeTable.Rows.Count == 2)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                if (Convert.ToInt32(reportTypeTable.Rows[0][0]) == fzID)
                                {
                                    isnewpage = 1;
                                }
                                else
                                {
                                    isnewpage = 99;
                                }
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        if (reportTypeTable.Rows.Count == 3)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                isnewpage = 0;
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        dr["KsIsNewPage"] = isnewpage;
                        dr["KsName"] = ks.Rows[i]["ksname"].ToString();
                        dr["KsNameEN"] = ks.Rows[i]["pro_name"].ToString();
                        int type2 = 0;
                        DataTable haveNodeDT = query.GetTable("select * from xm_item_node_type where item_id = " + ksid + "and note_meaning_type_id = 7");

                        if (haveNodeDT.Rows.Count > 0)
                        {
                            ksClassID = 1;
                        }

                        switch (ksClassID)
                        {
                            case 1:
                                type2 = 1;
                                break;
                            case 2:
                            case 3:
                                type2 = 2;
                                break;
                            case 4:
                                type2 = 1;
                                break;
                        }
                        dr["KsShowType"] = type2;
                        // Only names are written; both signature columns stay DBNull for these
                        // rows.
                        if (type2 == 1)
                        {
                            if (type == lcID)
                            {
                                if (depart.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modify_by_name;
                                    dr["KsAuditingDoc"] = create_by_name;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modify_by_name;
                                }
                            }
                            else
                            {
                                if (depart.Equals("6"))
                                {
                                    // For a non-clinical department with show type 1 and modifier
                                    // department "6", the check doctor is the create_by of an item
                                    // this modifier changed, and the modifier is the auditor.
                                    string user_modify = query.GetScalar("select create_by from V_KH_CHECK_ITEMS_FOR_BAOBIAO "
                                                   + "where  reg_id = " + regID + " and ksnameid = " + ksid +
                                                  "and modify_by_id = " + modifyBy);
                                    dr["KsCheckDoc"] = user_modify;
                                    dr["KsAuditingDoc"] = modify_by_name;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modify_by_name;
                                }
                            }
                        }
                        else
                        {
                            if (depart.Equals("6"))
                            {
                                dr["KsCheckDoc"] = modify_by_name;
                                dr["KsAuditingDoc"] = create_by_name;
                            }
                            else
                            {
                                dr["KsCheckDoc"] = "";
                                dr["KsAuditingDoc"] = modify_by_name;
                            }
                        }
                        string date = query.GetScalar(@" select min(modify_time) 
                                       from v_kh_check_items_report where ksnameid = " + ksid + " and reg_id = " + regID);
                        dr["KsCheckDate"] = date;
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dtKs.Rows.Add(dr);
                        // Items are filtered again by comids and this modifier; SetTjSingleItem
                        // adds a placeholder row when none match.
                        SetTjSingleItem(regID, ksid, modifyBy, comids);
                    }

                    //遍历科室小结的检验员
                    DataTable itemCheckerTable = query.GetTable(@" select distinct modify_by,modify_by_name,create_by_name
                                               from V_TJ_KS_SUMMARY_BaoBiao where reg_id = " + regID + " and ksnameid = " + ksid);
                    for (int j = 0; j < itemCheckerTable.Rows.Count; j++)
                    {
                        // The results check below is not limited to this modifier, so when the
                        // department has any item result, every summary author is skipped.
                        int modifyBy = Convert.ToInt32(itemCheckerTable.Rows[j]["modify_by"]);

                        //查询科室是否有指标结果
                        DataTable modifyByTable = query.GetTable(@" select distinct modify_by_id,modify_by 
                                       from V_KH_CHECK_ITEMS_FOR_BAOBIAO 
                                      where reg_id = " + regID + " and ksnameid = " + ksid);
                        //有指标结果则不在此处显示
                        if (modifyByTable.Rows.Count > 0)
                        {
                            continue;
                        }
                        string modify_by_name = itemCheckerTable.Rows[j]["modify_by_name"].ToString();
                        string create_by_name = itemCheckerTable.Rows[j]["create_by_name"].ToString();
                        string sql1 = "select depa_id from jb_worker_lst t where worker_id =" + Convert.ToInt32(itemCheckerTable.Rows[j]["modify_by"].ToString().Trim());
                        string depart = query.GetScalar(sql1);

                        DataRow dr = dtKs.NewRow();
                        autoKsID++;
                        dr["KsTypeID"] = autoKsID;
                        dr["Ksinfo1"] = ks.Rows[i]["ksnameid"].ToString();
                        dr["UserID"] = userid.ToString();
                        int type = Convert.ToInt32(ks.Rows[i]["kstypeid"]);
                        dr["KsClassName"] = query.GetScalar("select item_name from xm_item where item_id = " + type);
                        int ksClassID = 0;
                        if (type == lcID)
                        {
                            ksClassID = 2;
                        }
                        else if (type == fzID)
                        {
                            ksClassID = 3;
                        }
                        else if (type == sysID)
                        {
                            ksClassID = 4;
                        }
                        dr["KsClassID"] = ksClassID;
                        int isnewpage = 1;

                        if (reportTypeTable.Rows.Count == 1)
                        {
                            isnewpage = 100;
                        }
                        if (reportTypeTable.Rows.Count == 2)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                if (Convert.ToInt32(reportTypeTable.Rows[0][0]) == fzID)
                                {
                                    isnewpage = 1;
                                }
                                else
                                {
                                    isnewpage = 99;
                                }
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        if (reportTypeTable.Rows.Count == 3)
                        {
                            if (type == lcID)
                            {
                                isnewpage = 1;
                            }
                            else if (type == fzID)
                            {
                                isnewpage = 0;
                            }
                            else if (type == sysID)
                            {
                                isnewpage = 99;
                            }
                        }
                        dr["KsIsNewPage"] = isnewpage;
                        dr["KsName"] = ks.Rows[i]["ksname"].ToString();
                        dr["KsNameEN"] = ks.Rows[i]["pro_name"].ToString();
                        int type2 = 0;
                        DataTable haveNodeDT = query.GetTable("select * from xm_item_node_type where item_id = " + ksid + "and note_meaning_type_id = 7");

                        if (haveNodeDT.Rows.Count > 0)
                        {
                            ksClassID = 1;
                        }

                        switch (ksClassID)
                        {
                            case 1:
                                type2 = 1;
                                break;
                            case 2:
                            case 3:
                                type2 = 2;
                                break;
                            case 4:
                                type2 = 1;
                                break;
                        }
                        dr["KsShowType"] = type2;
                        if (type2 == 1)
                        {
                            if (type == lcID)
                            {
                                if (depart.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modify_by_name;
                                    dr["KsAuditingDoc"] = create_by_name;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modify_by_name;
                                }
                            }
                            else
                            {
                                if (depart.Equals("6"))
                                {
                                    dr["KsCheckDoc"] = modify_by_name;
                                    dr["KsAuditingDoc"] = create_by_name;
                                }
                                else
                                {
                                    dr["KsCheckDoc"] = "";
                                    dr["KsAuditingDoc"] = modify_by_name;
                                }
                            }
                        }
                        else
                        {
                            if (depart.Equals("6"))
                            {
                                dr["KsCheckDoc"] = modify_by_name;
                                dr["KsAuditingDoc"] = create_by_name;
                            }
                            else
                            {
                                dr["KsCheckDoc"] = "";
                                dr["KsAuditingDoc"] = modify_by_name;
                            }
                        }
                        string date = query.GetScalar("select min(modify_time)  from v_tj_ks_summary_baobiao where ksnameid = " + ksid + " and reg_id = " + regID);
                        dr["KsCheckDate"] = date;
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dtKs.Rows.Add(dr);
                        SetTjSingleItem(regID, ksid, modifyBy, comids);
                    }
                }
            }
        }

        /// <summary>
        /// 只保留编号列表中的数字、逗号、负号和空白
        /// </summary>
        private static string SafeIdList(string ids)
        {
            // A null or empty list is returned as it is. Example: "12, 5;x7" becomes "12, 57",
            // because the removed characters close the gap between the digits.
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in ids)
            {
                if (char.IsDigit(c) || c == ',' || c == '-' || char.IsWhiteSpace(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// One state row per combination in the registration's package, ordered by type place and
        /// then by the department's report place. Combinations listed in TJ_NOTSHOWTIPCOMLIST are
        /// left out. C01–C04 receive the type name, combination name, checked-state text and modify
        /// time.
        /// </summary>
        private void SetKs_state_Info(int userid, int regid)
        {
            string sql = @" select t.com_type_name , i.item_name as ksname,t.com_name,is_checked_china as checkstate,t.is_checked,t.modify_time,i.report_place,t.type_place from V_TJ_PERSON_MEAL t "
                         + @"  inner join xm_item i on get_ksid_bycomid(t.com_id)= i.item_id "
                         + @"  where t.reg_id = " + regid + @"  and t.com_id not in (select com_id from TJ_NOTSHOWTIPCOMLIST ) "
            + @"  order by t.type_place,i.report_place ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = dtKsstate.NewRow();
                // ksstate_id is the row's position within this registration and restarts at 0 for
                // each one, so it is not unique across a multi-registration build.
                dr["ksstate_id"] = i;
                dr["UserId"] = userid;
                dr["C01"] = ds.Tables[0].Rows[i]["com_type_name"].ToString();
                dr["C02"] = ds.Tables[0].Rows[i]["com_name"].ToString();
                dr["C03"] = ds.Tables[0].Rows[i]["checkstate"].ToString();
                dr["C04"] = ds.Tables[0].Rows[i]["modify_time"].ToString();
                dr["C05"] = "";
                dr["C06"] = "";
                dr["C07"] = "";
                dr["C08"] = "";
                dr["C09"] = "";
                dr["C10"] = "";

                dtKsstate.Rows.Add(dr);
            }
        }
        #endregion

        #region 体检指标
        /// <summary>
        /// Writes the item rows of one department and modifier under the current autoKsID; used for
        /// summary authors. Items with node type 16 or 4 are left out, and so are items for which
        /// isShowItemNoteMeaning(item, 4) is true.
        /// </summary>
        private void SetTjItem(int regID, int ksNameID, int modifyByID)
        {

            // Previous-visit results with the same node-type filter. They are read per item below
            // only when isNeedLastResult is set and the query returned rows.
            string sqlCheckResultFilter = @" select reg_id,item_id,check_rusult from tj_check_item where reg_id = (select  b.reg_id
                          from tj_regist a, tj_regist b
                         where a.cid = b.cid
                           and a.reg_id = " + regID + @"
                           and b.check_times = a.check_times-1) and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                                     + " NOTE_MEANING_TYPE_ID <> 16 and NOTE_MEANING_TYPE_ID <> 4)";

            DataTable dtFilter = query.GetTable(sqlCheckResultFilter);
            bool filterBool = false;
            if (dtFilter.Rows.Count > 0)
            {
                filterBool = true;
            }
            string sql = "";
            // Both modes read V_YL_CHECK_ITEMS_FOR_BAOBIAO; isBJ adds aftercheck = 1.
            if (isBJ)
            {
                sql = @"select item_id,item_name,check_rusult,unit,ckfv,result_state,check_result_flag_id,pro_name,aftercheck,report_after_check,memo2 from V_YL_CHECK_ITEMS_FOR_BAOBIAO "
                          + "where reg_id = " + regID + "and ksnameid = " + ksNameID + "and is_checked = 1 and aftercheck =1 and modify_by_id = " + modifyByID + " and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                          + " NOTE_MEANING_TYPE_ID <> 16 and NOTE_MEANING_TYPE_ID <> 4)";
            }
            else
            {
                sql = @"select item_id,item_name,check_rusult,unit,ckfv,result_state,check_result_flag_id,pro_name,aftercheck,report_after_check,memo2 from V_YL_CHECK_ITEMS_FOR_BAOBIAO "
                          + "where reg_id = " + regID + "and ksnameid = " + ksNameID + "and is_checked = 1  and modify_by_id = " + modifyByID + " and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                          + " NOTE_MEANING_TYPE_ID <> 16 and NOTE_MEANING_TYPE_ID <> 4)";
            }
            DataTable itemResult = query.GetTable(sql);
            // An empty result still yields one blank row marked 99999, so the department row has a
            // child. If the query returns rows but every row is skipped below, no item row is
            // written.
            if (itemResult.Rows.Count <= 0)
            {
                autoItemID++;
                DataRow dr = dtItem.NewRow();
                dr["ItemID"] = "99999";
                dr["KsTypeID"] = autoKsID;
                dr["ItemName"] = "";
                dr["ItemCol1"] = "";
                dr["ItemCol2"] = "";
                dr["ItemCol3"] = "";
                dr["ItemCol4"] = "";
                dr["ItemIsAbnormity"] = "1";
                dr["ItemIsShow"] = 1;
                dr["Ietminfo1"] = "99999";
                dtItem.Rows.Add(dr);
            }
            else
            {
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    bool showItemNoteInDataRow = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(itemResult.Rows[i]["item_id"]), 4);
                    if (showItemNoteInDataRow)
                    {
                        continue;
                    }
                    autoItemID++;
                    DataRow dr = dtItem.NewRow();
                    dr["ItemID"] = itemResult.Rows[i]["item_id"].ToString();
                    dr["KsTypeID"] = autoKsID;
                    dr["ItemName"] = itemResult.Rows[i]["item_name"].ToString();
                    dr["ItemNameEN"] = itemResult.Rows[i]["pro_name"].ToString();
                    // ItemCol1 priority: an empty result with aftercheck 1 shows the fixed make-up
                    // text. An empty result with report_after_check 1 shows xm_item.after_report,
                    // or a fixed default when that is empty. Every other case shows the raw
                    // result, even when it is empty.
                    if (itemResult.Rows[i]["aftercheck"].ToString().Equals("1") && itemResult.Rows[i]["check_rusult"].ToString().Trim().Equals(""))
                    {
                        dr["ItemCol1"] = "补检";
                    }
                    else if (itemResult.Rows[i]["report_after_check"].ToString().Trim().Equals("1") && itemResult.Rows[i]["check_rusult"].ToString().Trim().Equals(""))
                    {
                        // after_report is read with one extra query per such item.
                        string sql2 = "select after_report from xm_item where  item_id = " + Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString());
                        string contents = query.GetScalar(sql2);
                        if (contents.Equals(""))
                        {
                            dr["ItemCol1"] = "报告后补";
                        }
                        else
                        {
                            dr["ItemCol1"] = contents;
                        }

                    }
                    else
                    {

                        dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                    }

                    // A non-blank memo2 replaces the unit.
                    if (itemResult.Rows[i]["memo2"].ToString().Trim().Equals(""))
                    {
                        dr["ItemCol2"] = itemResult.Rows[i]["unit"].ToString();
                    }
                    else
                    {
                        dr["ItemCol2"] = itemResult.Rows[i]["memo2"].ToString();
                    }

                    dr["ItemCol3"] = itemResult.Rows[i]["ckfv"].ToString();
                    dr["ItemCol4"] = itemResult.Rows[i]["result_state"].ToString();
                    dr["ItemIsAbnormity"] = itemResult.Rows[i]["check_result_flag_id"].ToString();
                    dr["ItemIsShow"] = 1;
                    dr["Ietminfo1"] = itemResult.Rows[i]["item_id"].ToString();
                    // GetConditionScalar picks the check_rusult of the previous visit for the same
                    // item id.
                    if (isNeedLastResult && filterBool)
                    {
                        int tempItemID = Convert.ToInt32(itemResult.Rows[i]["item_id"]);
                        string checkResult = query.GetConditionScalar(dtFilter, "check_rusult", "item_id = " + tempItemID);
                        dr["ItemCol5"] = checkResult;
                    }

                    dtItem.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Same as the three-argument overload, but limited to one creator as well as one modifier
        /// to match the pair loop in SetTjKs. It also fills COM_ID and COM_NAME, with COM_ID -1 on
        /// the placeholder row.
        /// </summary>
        private void SetTjItem(int regID, int ksNameID, int modifyByID, int createByID)
        {
            string sqlCheckResultFilter = @" select reg_id,item_id,check_rusult from tj_check_item where reg_id = (select  b.reg_id
                          from tj_regist a, tj_regist b
                         where a.cid = b.cid
                           and a.reg_id = " + regID + @"
                           and b.check_times = a.check_times-1) and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                                     + " NOTE_MEANING_TYPE_ID <> 16 and NOTE_MEANING_TYPE_ID <> 4)";

            DataTable dtFilter = query.GetTable(sqlCheckResultFilter);
            bool filterBool = false;
            if (dtFilter.Rows.Count > 0)
            {
                filterBool = true;
            }
            string sql = "";
            if (isBJ)
            {
                sql = @"select item_id,item_name,check_rusult,unit,ckfv,result_state,check_result_flag_id,pro_name,aftercheck,report_after_check,memo2,comid,com_name from V_YL_CHECK_ITEMS_FOR_BAOBIAO "
                          + "where reg_id = " + regID + "and ksnameid = " + ksNameID + "and is_checked = 1 and aftercheck =1 and modify_by_id = " + modifyByID + "  and create_by_id = " + createByID + "   and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                          + " NOTE_MEANING_TYPE_ID <> 16 and NOTE_MEANING_TYPE_ID <> 4)";
            }
            else
            {
                sql = @"select item_id,item_name,check_rusult,unit,ckfv,result_state,check_result_flag_id,pro_name,aftercheck,report_after_check,memo2,comid,com_name from V_YL_CHECK_ITEMS_FOR_BAOBIAO "
                          + "where reg_id = " + regID + "and ksnameid = " + ksNameID + "and is_checked = 1  and modify_by_id = " + modifyByID + "  and create_by_id = " + createByID + " and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                          + " NOTE_MEANING_TYPE_ID <> 16 and NOTE_MEANING_TYPE_ID <> 4)";
            }
            DataTable itemResult = query.GetTable(sql);
            if (itemResult.Rows.Count <= 0)
            {
                autoItemID++;
                DataRow dr = dtItem.NewRow();
                dr["ItemID"] = "99999";
                dr["KsTypeID"] = autoKsID;
                dr["ItemName"] = "";
                dr["ItemCol1"] = "";
                dr["ItemCol2"] = "";
                dr["ItemCol3"] = "";
                dr["ItemCol4"] = "";
                dr["ItemIsAbnormity"] = "1";
                dr["ItemIsShow"] = 1;
                dr["Ietminfo1"] = "99999";
                dr["COM_ID"] = -1;
                dr["COM_NAME"] = string.Empty;
                dtItem.Rows.Add(dr);
            }
            else
            {
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    bool showItemNoteInDataRow = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(itemResult.Rows[i]["item_id"]), 4);
                    if (showItemNoteInDataRow)
                    {
                        continue;
                    }
                    autoItemID++;
                    DataRow dr = dtItem.NewRow();
                    dr["ItemID"] = itemResult.Rows[i]["item_id"].ToString();
                    dr["KsTypeID"] = autoKsID;
                    dr["ItemName"] = itemResult.Rows[i]["item_name"].ToString();
                    dr["ItemNameEN"] = itemResult.Rows[i]["pro_name"].ToString();
                    if (itemResult.Rows[i]["aftercheck"].ToString().Equals("1") && itemResult.Rows[i]["check_rusult"].ToString().Trim().Equals(""))
                    {
                        dr["ItemCol1"] = "补检";
                    }
                    else if (itemResult.Rows[i]["report_after_check"].ToString().Trim().Equals("1") && itemResult.Rows[i]["check_rusult"].ToString().Trim().Equals(""))
                    {
                        string sql2 = "select after_report from xm_item where  item_id = " + Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString());
                        string contents = query.GetScalar(sql2);
                        if (contents.Equals(""))
                        {
                            dr["ItemCol1"] = "报告后补";
                        }
                        else
                        {
                            dr["ItemCol1"] = contents;
                        }

                    }
                    else
                    {

                        dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                    }

                    if (itemResult.Rows[i]["memo2"].ToString().Trim().Equals(""))
                    {
                        dr["ItemCol2"] = itemResult.Rows[i]["unit"].ToString();
                    }
                    else
                    {
                        dr["ItemCol2"] = itemResult.Rows[i]["memo2"].ToString();
                    }

                    dr["ItemCol3"] = itemResult.Rows[i]["ckfv"].ToString();
                    dr["ItemCol4"] = itemResult.Rows[i]["result_state"].ToString();
                    dr["ItemIsAbnormity"] = itemResult.Rows[i]["check_result_flag_id"].ToString();
                    dr["ItemIsShow"] = 1;
                    dr["Ietminfo1"] = itemResult.Rows[i]["item_id"].ToString();
                    if (isNeedLastResult && filterBool)
                    {
                        int tempItemID = Convert.ToInt32(itemResult.Rows[i]["item_id"]);
                        string checkResult = query.GetConditionScalar(dtFilter, "check_rusult", "item_id = " + tempItemID);
                        dr["ItemCol5"] = checkResult;
                    }
                    // Convert.ToInt32 is applied to comid, so a null comid throws here.
                    dr["COM_ID"] = Convert.ToInt32(itemResult.Rows[i]["comid"]);
                    dr["COM_NAME"] = itemResult.Rows[i]["com_name"].ToString().Trim();
                    dtItem.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Lists every checked item of the given combinations for the registration, department and
        /// checker, under the current autoKsID.
        /// </summary>
        private void SetTjSingleItem(int regID, int ksNameID, int modifyByID, string comids)
        {
            // The caller has already filtered comids; a second pass leaves it unchanged.
            comids = SafeIdList(comids);

            // Unlike SetTjItem, this previous-visit lookup has no node-type filter.
            string sqlCheckResultFilter = @" select reg_id,item_id,check_rusult from tj_check_item where reg_id = (select  b.reg_id
                          from tj_regist a, tj_regist b
                         where a.cid = b.cid
                           and a.reg_id = " + regID + @"
                           and b.check_times = a.check_times-1) ";

            DataTable dtFilter = query.GetTable(sqlCheckResultFilter);
            bool filterBool = false;
            if (dtFilter.Rows.Count > 0)
            {
                filterBool = true;
            }
            string sql = "";
            if (isBJ)
            {
                // No node-type filter here. Only comid, modifier and the checked flag, plus
                // aftercheck in isBJ mode, select the items.
                sql = @"select item_id,item_name,check_rusult,unit,ckfv,result_state,check_result_flag_id,pro_name,aftercheck,report_after_check,memo2,comid,com_name from V_YL_CHECK_ITEMS_FOR_BAOBIAO "
                          + "where reg_id = " + regID + " and ksnameid = " + ksNameID + " and modify_by_id = " + modifyByID + " and is_checked = 1 and aftercheck =1  and comid in(" + comids + ")";
            }
            else
            {
                sql = @"select item_id,item_name,check_rusult,unit,ckfv,result_state,check_result_flag_id,pro_name,aftercheck,report_after_check,memo2,comid,com_name from V_YL_CHECK_ITEMS_FOR_BAOBIAO "
                          + "where reg_id = " + regID + " and ksnameid = " + ksNameID + " and modify_by_id = " + modifyByID + " and is_checked = 1  and comid in(" + comids + ")";
            }
            DataTable itemResult = query.GetTable(sql);
            if (itemResult.Rows.Count <= 0)
            {
                autoItemID++;
                DataRow dr = dtItem.NewRow();
                dr["ItemID"] = "99999";
                dr["KsTypeID"] = autoKsID;
                dr["ItemName"] = "";
                dr["ItemCol1"] = "";
                dr["ItemCol2"] = "";
                dr["ItemCol3"] = "";
                dr["ItemCol4"] = "";
                dr["ItemIsAbnormity"] = "1";
                dr["ItemIsShow"] = 1;
                dr["Ietminfo1"] = "99999";
                dr["COM_ID"] = -1;
                dr["COM_NAME"] = string.Empty;
                dtItem.Rows.Add(dr);
            }
            else
            {
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    bool showItemNoteInDataRow = new Tj_Query_QT().isShowItemNoteMeaning(StaticTool.ToInt(itemResult.Rows[i]["item_id"]), 4);
                    showItemNoteInDataRow = false;//组合指标的结论在结果中显示
                    if (showItemNoteInDataRow)
                    {
                        continue;
                    }
                    autoItemID++;
                    DataRow dr = dtItem.NewRow();
                    dr["ItemID"] = itemResult.Rows[i]["item_id"].ToString();
                    dr["KsTypeID"] = autoKsID;
                    dr["ItemName"] = itemResult.Rows[i]["item_name"].ToString();
                    dr["ItemNameEN"] = itemResult.Rows[i]["pro_name"].ToString();
                    if (itemResult.Rows[i]["aftercheck"].ToString().Equals("1") && itemResult.Rows[i]["check_rusult"].ToString().Trim().Equals(""))
                    {
                        dr["ItemCol1"] = "补检";
                    }
                    else if (itemResult.Rows[i]["report_after_check"].ToString().Trim().Equals("1") && itemResult.Rows[i]["check_rusult"].ToString().Trim().Equals(""))
                    {
                        string sql2 = "select after_report from xm_item where  item_id = " + Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString());
                        string contents = query.GetScalar(sql2);
                        if (contents.Equals(""))
                        {
                            dr["ItemCol1"] = "报告后补";
                        }
                        else
                        {
                            dr["ItemCol1"] = contents;
                        }

                    }
                    else
                    {

                        dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                    }

                    if (itemResult.Rows[i]["memo2"].ToString().Trim().Equals(""))
                    {
                        dr["ItemCol2"] = itemResult.Rows[i]["unit"].ToString();
                    }
                    else
                    {
                        dr["ItemCol2"] = itemResult.Rows[i]["memo2"].ToString();
                    }

                    dr["ItemCol3"] = itemResult.Rows[i]["ckfv"].ToString();
                    dr["ItemCol4"] = itemResult.Rows[i]["result_state"].ToString();
                    dr["ItemIsAbnormity"] = itemResult.Rows[i]["check_result_flag_id"].ToString();
                    dr["ItemIsShow"] = 1;
                    dr["Ietminfo1"] = itemResult.Rows[i]["item_id"].ToString();
                    if (isNeedLastResult && filterBool)
                    {
                        int tempItemID = Convert.ToInt32(itemResult.Rows[i]["item_id"]);
                        string checkResult = query.GetConditionScalar(dtFilter, "check_rusult", "item_id = " + tempItemID);
                        dr["ItemCol5"] = checkResult;
                    }
                    dr["COM_ID"] = Convert.ToInt32(itemResult.Rows[i]["comid"]);
                    dr["COM_NAME"] = itemResult.Rows[i]["com_name"].ToString().Trim();
                    dtItem.Rows.Add(dr);
                }
            }
        }

        #endregion




        #region 检查综述

        /// <summary>
        /// Writes the overview section (KsClassID 6, show type 3, page code 2). With the print-all
        /// parameter it adds the general-exam department, every department with summaries, and
        /// departments with abnormal LIS results. Otherwise it adds either every department of the
        /// main-check view, or, with the check-over parameter, every department with non-normal
        /// results, and may append blood-sample notes. Every row it meets sets isHasJCZS.
        /// </summary>
        public void setjczsKs(int userid, int regID)
        {
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            bool isCehckOvewrCanPrintReport = queryBogBF.Get_BaoB_IsCehckOvewrCanPrintReport();
            bool isPalAllCanPrintReport = queryBogBF.Get_BaoB_IsPalAllCanPrintReport();
            // The print-all parameter takes precedence; the check-over parameter matters only in
            // the other branch.
            if (isPalAllCanPrintReport)
            {
                #region 全部打印规则
                // Items of the department returned by Get_YiBanJianChaKs_ID, excluding node types
                // 16 and 4. The first row supplies the name, doctor and time of a single
                // department row, and SetJczsYcksItemAndKsSummary handles all of the department's
                // items.
                string sql = @"select reg_id, ksname,ksnameid,item_name,check_rusult,result_state,modify_by,check_time,ksreport_place
                from v_fendavio_check_item_result t
              where reg_id=" + regID +
              " and  ksnameid=Get_YiBanJianChaKs_ID() and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
              + " NOTE_MEANING_TYPE_ID <> 16  and NOTE_MEANING_TYPE_ID <> 4) order by ksreport_place";
                DataTable dt = new QueryBF().GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    isHasJCZS = true;
                    DataRow dr = dtKs.NewRow();
                    autoKsID++;
                    dr["KsTypeID"] = autoKsID;
                    dr["UserID"] = userid.ToString();
                    dr["KsClassName"] = "检查综述";
                    dr["KsClassID"] = 6;
                    dr["KsIsNewPage"] = 2;
                    dr["KsShowType"] = 3;
                    dr["KsName"] = dt.Rows[0]["ksname"].ToString();
                    dr["KsCheckDoc"] = dt.Rows[0]["modify_by"].ToString();
                    dr["KsCheckDate"] = dt.Rows[0]["check_time"].ToString();
                    dr["KsIsCheck"] = 1;
                    dr["KsIsShow"] = 1;
                    dr["KsNodule"] = "";
                    dtKs.Rows.Add(dr);

                    SetJczsYcksItemAndKsSummary(regID, StaticTool.ToInt(dt.Rows[0]["ksnameid"]), dt.Rows[0]["ksname"].ToString());
                }

                // Departments with summaries, ordered by ksplace. The view can return several rows
                // per department, one per distinct modifier, name and time.
                DataTable dt1 = new QueryBF().GetTable(@"select distinct modify_by,modify_by_name,create_by_name,ksname,ksnameid,modify_time,ksplace from V_TJ_KS_SUMMARY_BaoBiao "
                                 + " where reg_id = " + regID + " and  ksnameid in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                                 + " NOTE_MEANING_TYPE_ID <> 16  and NOTE_MEANING_TYPE_ID <> 4)  order by ksplace");
                string ikm = "";
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    isHasJCZS = true;
                    DataRow dr = dtKs.NewRow();
                    autoKsID++;
                    dr["KsTypeID"] = autoKsID;
                    dr["UserID"] = userid.ToString();
                    dr["KsClassName"] = "检查综述";
                    dr["KsClassID"] = 6;
                    dr["KsIsNewPage"] = 2;
                    dr["KsShowType"] = 3;
                    dr["KsName"] = dt1.Rows[i]["ksname"].ToString();
                    dr["KsCheckDoc"] = dt1.Rows[i]["modify_by_name"].ToString();
                    dr["KsCheckDate"] = dt1.Rows[i]["modify_time"].ToString();
                    dr["KsIsCheck"] = 1;
                    dr["KsIsShow"] = 1;
                    dr["KsNodule"] = "";

                    // A department row is added only when its name differs from the previous
                    // row's, so only adjacent repeats are merged. autoKsID still rises for skipped
                    // rows: with names A, A, B and a counter at n, A gets n+1 and B gets n+3. Item
                    // rows stay correct because each item call directly follows its own add.
                    if (!dt1.Rows[i]["ksname"].ToString().Equals(ikm))
                    {
                        dtKs.Rows.Add(dr);

                        SetJczsItemSummary(regID, StaticTool.ToInt(dt1.Rows[i]["ksnameid"]), dt1.Rows[i]["ksname"].ToString());
                    }
                    ikm = dt1.Rows[i]["ksname"].ToString();
                }

                #region LIS所有阳性的数据
                // Abnormal LIS results: one department row per run of equal department names, with
                // the same skipping rule as above.
                string sqlLis = @"select reg_id, ksname,ksnameid,item_name,check_rusult,result_state,modify_by,check_time,ksreport_place
                from v_fendavio_check_item_result_Lis t
              where reg_id=" + regID +
              " and check_result_flag_name='异常' and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
              + " NOTE_MEANING_TYPE_ID <> 16  and NOTE_MEANING_TYPE_ID <> 4) order by ksreport_place";
                DataTable dtLIS = new QueryBF().GetTable(sqlLis);
                string ksnameN = "";
                for (int i = 0; i < dtLIS.Rows.Count; i++)
                {
                    isHasJCZS = true;
                    DataRow dr = dtKs.NewRow();
                    autoKsID++;
                    dr["KsTypeID"] = autoKsID;
                    dr["UserID"] = userid.ToString();
                    dr["KsClassName"] = "检查综述";
                    dr["KsClassID"] = 6;
                    dr["KsIsNewPage"] = 2;
                    dr["KsShowType"] = 3;
                    dr["KsName"] = dtLIS.Rows[i]["ksname"].ToString();
                    dr["KsCheckDoc"] = dtLIS.Rows[i]["modify_by"].ToString();
                    dr["KsCheckDate"] = dtLIS.Rows[i]["check_time"].ToString();
                    dr["KsIsCheck"] = 1;
                    dr["KsIsShow"] = 1;
                    dr["KsNodule"] = "";
                    if (!dtLIS.Rows[i]["ksname"].ToString().Equals(ksnameN))
                    {
                        dtKs.Rows.Add(dr);

                        SetJczsYcksLISItem(regID, StaticTool.ToInt(dtLIS.Rows[i]["ksnameid"]), dtLIS.Rows[i]["ksname"].ToString());
                    }
                    ksnameN = dtLIS.Rows[i]["ksname"].ToString();
                }
                #endregion

                #endregion
            }
            else
            {
                if (!isCehckOvewrCanPrintReport)
                {
                    #region 检查综述

                    // One overview row per department of the main-check view, in report order.
                    // SetJczsItem lists that department's main-check results.
                    string sql = @" select distinct ksnameid,ksreportplace,ksname,mc_date,worker_name from V_zj_check_main where reg_id = " + regID + " order by ksreportplace";


                    DataTable d = new QueryBF().GetTable(sql);
                    for (int i = 0; i < d.Rows.Count; i++)
                    {
                        isHasJCZS = true;
                        DataRow dr = dtKs.NewRow();
                        autoKsID++;
                        dr["KsTypeID"] = autoKsID;
                        dr["UserID"] = userid.ToString();
                        dr["KsClassName"] = "检查综述";
                        dr["KsClassID"] = 6;
                        dr["KsIsNewPage"] = 2;
                        dr["KsShowType"] = 3;
                        dr["KsName"] = d.Rows[i]["ksname"].ToString();
                        dr["KsCheckDoc"] = d.Rows[i]["worker_name"].ToString();
                        dr["KsCheckDate"] = d.Rows[i]["mc_date"].ToString();
                        dr["KsIsCheck"] = 1;
                        dr["KsIsShow"] = 1;
                        dr["KsNodule"] = "";
                        dtKs.Rows.Add(dr);

                        SetJczsItem(regID, StaticTool.ToInt(d.Rows[i]["ksnameid"]), d.Rows[i]["ksname"].ToString());

                    }
                    #endregion

                }
                else
                {
                    #region 所有检查综述
                    {
                        // Distinct departments with non-normal results. check_time is reduced to
                        // its year by To_char, so rows of one department that differ in doctor or
                        // year appear separately, and only adjacent repeats are merged below.
                        string sql2 = @"select ksname,ksreport_place,modify_by,check_time,ksnameid from (select distinct ksname as ksname,ksreport_place,modify_by,To_char(check_time,'yyyy') as check_time,ksnameid
          from (select reg_id, ksname,ksnameid,item_name,check_rusult,result_state,modify_by,check_time,ksreport_place
                from v_fendavio_check_item_result t
              where reg_id=" + regID + @" and check_result_flag_name<>'正常' and item_id in(select ITEM_ID from XM_ITEM_NODE_TYPE where "
                                   + @" NOTE_MEANING_TYPE_ID <> 16  and NOTE_MEANING_TYPE_ID <> 4) )
)order by ksreport_place";
                        DataTable dt1 = new QueryBF().GetTable(sql2);

                        string ksname = "";
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            isHasJCZS = true;
                            DataRow dr = dtKs.NewRow();
                            autoKsID++;
                            dr["KsTypeID"] = autoKsID;
                            dr["UserID"] = userid.ToString();
                            dr["KsClassName"] = "检查综述";
                            dr["KsClassID"] = 6;
                            dr["KsIsNewPage"] = 2;
                            dr["KsShowType"] = 3;
                            dr["KsName"] = dt1.Rows[i]["ksname"].ToString();
                            dr["KsCheckDoc"] = dt1.Rows[i]["modify_by"].ToString();
                            dr["KsCheckDate"] = dt1.Rows[i]["check_time"].ToString();
                            dr["KsIsCheck"] = 1;
                            dr["KsIsShow"] = 1;
                            dr["KsNodule"] = "";
                            if (!dt1.Rows[i]["ksname"].ToString().Equals(ksname))
                            {
                                dtKs.Rows.Add(dr);

                                SetJczsYcksItem(regID, StaticTool.ToInt(dt1.Rows[i]["ksnameid"]), dt1.Rows[i]["ksname"].ToString());
                            }
                            ksname = dt1.Rows[i]["ksname"].ToString();

                        }
                    }
                    #endregion

                }

                // With this parameter set, each non-null blood-sample note of the registration
                // becomes an item row. The rows take the current autoKsID, that is, the department
                // row added last: the last overview row or, if none was added, the last row of an
                // earlier section.
                Query_sys_para_lstBF zidongzhuanjia = new Query_sys_para_lstBF();
                if (zidongzhuanjia.Get_ShiFouZiDongZhuiJiaBiaoBenZhuanTai())
                {
                    DataTable erorDt=this.GetErorCX_reg(regID);
                    for (int i = 0; i < erorDt.Rows.Count; i++)
                    {
                      string   cr = erorDt.Rows[i]["血样情况"].ToString();
                      DataRow dr = dtItem.NewRow();
                      dr["KsTypeID"] = autoKsID;
                      dr["ItemCol1"] = cr;
                      dr["ItemName"] = "血液状态";
                      dtItem.Rows.Add(dr);

                    }
                }
            }
        }

        /// <summary>
        /// Lists one department's main-check results under the current autoKsID. ItemName always
        /// holds the department name passed in.
        /// </summary>
        private void SetJczsItem(int regID, int ksNameID, string ksName)
        {
            string sql = "select item_name,check_result  from V_zj_check_main where reg_id = " + regID + "and ksnameid =" + ksNameID;
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            DataTable itemResult = query.GetTable(sql);
            bool isShowCombinationNameTogether = queryBogBF.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();
            if (isShowCombinationNameTogether)//结果项目和结果合并
            {
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    DataRow dr = dtItem.NewRow();
                    dr["KsTypeID"] = autoKsID;
                    if (!itemResult.Rows[i]["item_name"].ToString().Equals(""))
                    {
                        // The separator is a full-width colon with no space; SetJczsYcksItem uses
                        // a full-width colon followed by a space.
                        dr["ItemCol1"] = itemResult.Rows[i]["item_name"].ToString() + "：" + itemResult.Rows[i]["check_result"].ToString();
                    }
                    else
                    {
                        dr["ItemCol1"] = itemResult.Rows[i]["check_result"].ToString();
                    }
                    dr["ItemName"] = ksName;
                    dtItem.Rows.Add(dr);
                }
            }
            else
            {
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    DataRow dr = dtItem.NewRow();
                    dr["KsTypeID"] = autoKsID;
                    dr["ItemCol1"] = itemResult.Rows[i]["check_result"].ToString();
                    dr["ItemName"] = ksName;
                    dtItem.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Lists one department's abnormal results using errreslut instead of check_rusult, with
        /// DownAndUp in ItemCol3. The combine parameter only adds the item-name prefix.
        /// </summary>
        private void SetJczsItemSummary(int regID, int ksNameID, string ksName)
        {
            string sql = @"select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,errreslut,result_state,modify_by,check_time,ksreport_place,unit,place,DownAndUp 
                from v_fendavio_check_item_result t
              where reg_id=" + regID + @"  and check_result_flag_name='异常' and ksnameid=" + ksNameID + " order by place";
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            DataTable itemResult = query.GetTable(sql);
            bool isShowCombinationNameTogether = queryBogBF.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();
            if (isShowCombinationNameTogether)//结果项目和结果合并
            {
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    DataRow dr = dtItem.NewRow();
                    dr["KsTypeID"] = autoKsID;
                    if (!itemResult.Rows[i]["item_name"].ToString().Equals(""))
                    {
                        dr["ItemCol1"] = itemResult.Rows[i]["item_name"].ToString() + "：" + itemResult.Rows[i]["errreslut"].ToString();
                        dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                    }
                    else
                    {
                        dr["ItemCol1"] = itemResult.Rows[i]["errreslut"].ToString();
                        dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                    }
                    dr["ItemName"] = ksName;
                    dtItem.Rows.Add(dr);
                }
            }
            else
            {
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    DataRow dr = dtItem.NewRow();
                    dr["KsTypeID"] = autoKsID;
                    dr["ItemCol1"] = itemResult.Rows[i]["errreslut"].ToString();
                    dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                    dr["ItemName"] = ksName;
                    dtItem.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Lists one department's abnormal results. For the general-exam department, the two
        /// blood-pressure items (ids from Get_TJ_SgTzSbpDbp_ID) are merged into one row, followed
        /// by every other item. For other departments each result gets its own row, with
        /// result_state in ItemCol2.
        /// </summary>
        private void SetJczsYcksItem(int regID, int ksNameID, string ksName)
        {
            // Only abnormal rows are read, so a blood-pressure value appears here only when its
            // own flag is abnormal.
            string sql = @"select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,errreslut,result_state,modify_by,check_time,ksreport_place,unit,place,DownAndUp ,WINDOW_TYPE_ID
                from v_fendavio_check_item_result t
              where reg_id=" + regID + @"  and check_result_flag_name='异常' and ksnameid=" + ksNameID + " order by place";
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            DataTable itemResult = query.GetTable(sql);
            bool isShowCombinationNameTogether = queryBogBF.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();
            string sbpcr = "";
            string sbpunit = "";
            string sbpresult = "";

            string dbpcr = "";
            string dbpunit = "";
            string dbpresult = "";
            // These lookups run for every department, including departments where the pressure
            // values are not used.
            string sql1 = "select Get_YiBanJianChaKs_ID() from dual";
            int zongshuID = Convert.ToInt32(query.GetScalar(sql1));
            sql1 = "select Get_TJ_SgTzSbpDbp_ID('sbp') from dual";
            int sbpID = Convert.ToInt32(query.GetScalar(sql1));
            sql1 = "select Get_Sdp_Dbp_Updown('sbp') from dual";
            string sbpUpdown = query.GetScalar(sql1);
            sql1 = "select Get_Sdp_Dbp_Updown('dbp') from dual";
            string dbpUpdown = query.GetScalar(sql1);
            sql1 = "select Get_TJ_SgTzSbpDbp_ID('dbp') from dual";
            int dbpID = Convert.ToInt32(query.GetScalar(sql1));
            string sbpName = query.GetScalar("select item_name from xm_item where item_id = " + sbpID);
            string dbpName = query.GetScalar("select item_name from xm_item where item_id = " + dbpID);
            string itemResult1 = string.Empty;
            if (isShowCombinationNameTogether)//结果项目和结果合并
            {
                if (zongshuID == ksNameID)
                {
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) == sbpID)
                        {
                            sbpcr = itemResult.Rows[i]["check_rusult"].ToString();
                            sbpunit = itemResult.Rows[i]["unit"].ToString();
                            sbpresult = itemResult.Rows[i]["result_state"].ToString();

                        }
                        else if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) == dbpID)
                        {
                            dbpcr = itemResult.Rows[i]["check_rusult"].ToString();
                            dbpunit = itemResult.Rows[i]["unit"].ToString();
                            dbpresult = itemResult.Rows[i]["result_state"].ToString();
                        }
                    }

                    // Worked example: systolic 150 with state ↑ and diastolic 95 with ↑ give
                    // ItemCol1 "<systolic name>/<diastolic name>： 150/95" and ItemCol2 as the two
                    // mapped texts joined by "/". ItemCol3 joins the two Get_Sdp_Dbp_Updown texts
                    // with ";", and ItemCol4 takes the systolic unit.
                    if (!sbpcr.Equals("") && !dbpcr.Equals(""))
                    {
                        if (sbpresult.Equals("↑"))
                        {
                            sbpresult = "血压偏高";
                        }
                        else if (sbpresult.Equals("↓"))
                        {
                            sbpresult = "血压偏低";
                        }
                        if (dbpresult.Equals("↑"))
                        {
                            dbpresult = "血压偏高";
                        }
                        else if (dbpresult.Equals("↓"))
                        {
                            dbpresult = "血压偏低";
                        }
                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = sbpName + "/" + dbpName + "： " + sbpcr + "/" + dbpcr;
                        dr["ItemCol2"] = sbpresult + "/" + dbpresult;
                        dr["ItemCol3"] = sbpUpdown + ";" + dbpUpdown;
                        dr["ItemCol4"] = sbpunit;
                        dr["ItemName"] = ksName;
                        dtItem.Rows.Add(dr);
                    }
                    else if (!sbpcr.Equals(""))
                    {
                        // Only the systolic value is present: one row with its own name, mapped
                        // state, range text and unit.
                        if (sbpresult.Equals("↑"))
                        {
                            sbpresult = "高压偏高";
                        }
                        else if (sbpresult.Equals("↓"))
                        {
                            sbpresult = "高压偏低";
                        }
                        DataRow dr1 = dtItem.NewRow();
                        dr1["KsTypeID"] = autoKsID;
                        dr1["ItemCol1"] = sbpName + "： " + sbpcr;
                        dr1["ItemCol2"] = sbpresult;
                        dr1["ItemCol3"] = sbpUpdown;
                        dr1["ItemCol4"] = sbpunit;
                        dr1["ItemName"] = ksName;
                        dtItem.Rows.Add(dr1);
                    }
                    else if (!dbpcr.Equals(""))
                    {
                        // Only the diastolic value is present: mirrors the systolic-only case.
                        if (dbpresult.Equals("↑"))
                        {
                            dbpresult = "低压偏高";
                        }
                        else if (dbpresult.Equals("↓"))
                        {
                            dbpresult = "低压偏低";
                        }
                        DataRow dr2 = dtItem.NewRow();
                        dr2["KsTypeID"] = autoKsID;
                        dr2["ItemCol1"] = dbpName + "： " + dbpcr;
                        dr2["ItemCol2"] = dbpresult;
                        dr2["ItemCol3"] = dbpUpdown;
                        dr2["ItemCol4"] = dbpunit;
                        dr2["ItemName"] = ksName;
                        dtItem.Rows.Add(dr2);
                    }
                    // Every other abnormal item follows the pressure row, in place order.
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) != sbpID && Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) != dbpID)
                        {
                            DataRow dr = dtItem.NewRow();
                            dr["KsTypeID"] = autoKsID;
                            if (!itemResult.Rows[i]["item_name"].ToString().Equals(""))
                            {
                                dr["ItemCol1"] = itemResult.Rows[i]["item_name"].ToString() + "： " + itemResult.Rows[i]["check_rusult"].ToString();
                                dr["ItemCol2"] = itemResult.Rows[i]["result_state"].ToString();
                                dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                                dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                            }
                            else
                            {
                                dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                                dr["ItemCol2"] = itemResult.Rows[i]["result_state"].ToString();
                                dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                                dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                            }
                            dr["ItemName"] = ksName;
                            dtItem.Rows.Add(dr);
                        }
                    }
                }
                else
                {
                    string result2 = "";
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        // For department 11133 the row shows errreslut; every other department
                        // shows check_rusult.
                        if (ksNameID == 11133)
                        {
                            itemResult1 = itemResult.Rows[i]["errreslut"].ToString();
                        }
                        else
                        {
                            itemResult1 = itemResult.Rows[i]["check_rusult"].ToString();
                        }
                        DataRow dr = dtItem.NewRow();
                        // A result_state equal to 阳性 is shown as empty.
                        result2 = itemResult.Rows[i]["result_state"].ToString();
                        if (result2.Equals("阳性"))
                        {

                            result2 = "";
                        }
                        dr["KsTypeID"] = autoKsID;
                        if (!itemResult.Rows[i]["item_name"].ToString().Equals(""))
                        {
                            dr["ItemCol1"] = itemResult.Rows[i]["item_name"].ToString() + "： " + itemResult1;
                            dr["ItemCol2"] = result2;
                            dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                            dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                        }
                        else
                        {
                            dr["ItemCol1"] = itemResult1;
                            dr["ItemCol2"] = result2;
                            dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                            dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                        }
                        // When the state is still empty and WINDOW_TYPE_ID is above 3, errreslut
                        // takes its place. Convert.ToInt32 requires WINDOW_TYPE_ID to be non-null
                        // at this point.
                        if (result2.Equals("") && Convert.ToInt32(itemResult.Rows[i]["WINDOW_TYPE_ID"]) > 3)
                        {
                            dr["ItemCol2"] = itemResult.Rows[i]["errreslut"].ToString();
                        }
                        dr["ItemName"] = ksName;
                        dtItem.Rows.Add(dr);
                    }
                }
            }
            else
            {
                // Without the combine parameter, the same split into pressure and other rows
                // applies, but no item names are written.
                if (zongshuID == ksNameID)
                {
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) == sbpID)
                        {
                            sbpcr = itemResult.Rows[i]["check_rusult"].ToString();
                            sbpunit = itemResult.Rows[i]["unit"].ToString();
                            sbpresult = itemResult.Rows[i]["result_state"].ToString();

                        }
                        else if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) == dbpID)
                        {
                            dbpcr = itemResult.Rows[i]["check_rusult"].ToString();
                            dbpunit = itemResult.Rows[i]["unit"].ToString();
                            dbpresult = itemResult.Rows[i]["result_state"].ToString();
                        }

                    }


                    // Here the merged row has no ItemCol2 and takes the diastolic unit.
                    if (!sbpcr.Equals("") && !dbpcr.Equals(""))
                    {
                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = sbpcr + "/" + dbpcr;
                        dr["ItemCol3"] = sbpUpdown + ";" + dbpUpdown;
                        dr["ItemCol4"] = dbpunit;
                        dr["ItemName"] = ksName;
                        dtItem.Rows.Add(dr);
                    }
                    else if (!sbpcr.Equals(""))
                    {
                        DataRow dr1 = dtItem.NewRow();
                        dr1["KsTypeID"] = autoKsID;
                        dr1["ItemCol1"] = sbpcr;
                        dr1["ItemCol2"] = sbpresult;
                        dr1["ItemCol3"] = sbpUpdown;
                        dr1["ItemCol4"] = sbpunit;
                        dr1["ItemName"] = ksName;
                        dtItem.Rows.Add(dr1);
                    }
                    else if (!dbpcr.Equals(""))
                    {
                        DataRow dr2 = dtItem.NewRow();
                        dr2["KsTypeID"] = autoKsID;
                        dr2["ItemCol1"] = dbpcr;
                        dr2["ItemCol2"] = dbpresult;
                        dr2["ItemCol3"] = dbpUpdown;
                        dr2["ItemCol4"] = dbpunit;
                        dr2["ItemName"] = ksName;
                        dtItem.Rows.Add(dr2);
                    }
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) != sbpID && Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) != dbpID)
                        {
                            DataRow dr = dtItem.NewRow();
                            dr["KsTypeID"] = autoKsID;
                            dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                            dr["ItemCol2"] = itemResult.Rows[i]["result_state"].ToString();
                            dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                            dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                            dr["ItemName"] = ksName;
                            dtItem.Rows.Add(dr);
                        }
                    }
                }
                else
                {
                    string result2 = "";
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (ksNameID == 11133)
                        {
                            itemResult1 = itemResult.Rows[i]["errreslut"].ToString();
                        }
                        else
                        {
                            itemResult1 = itemResult.Rows[i]["check_rusult"].ToString();
                        }
                        result2 = itemResult.Rows[i]["result_state"].ToString();
                        if (result2.Equals("阳性"))
                        {

                            result2 = "";
                        }
                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = itemResult1;
                        dr["ItemCol2"] = result2;
                        dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                        dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                        dr["ItemName"] = ksName;
                        if (result2.Equals("") && Convert.ToInt32(itemResult.Rows[i]["WINDOW_TYPE_ID"]) > 3)
                        {
                            dr["ItemCol2"] = itemResult.Rows[i]["errreslut"].ToString();
                        }
                        dtItem.Rows.Add(dr);
                    }
                }

            }
        }
        /// <summary>
        /// 获取血样情况
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public DataTable GetErorCX_reg(int regid)
        {
            // Returns the registration's barcode groups that have a note. The second alias is the
            // column setjczsKs reads for the note text.
            string sql = @"select com_names 血样名称,bz 血样情况 from cx_reg_bar_group  where reg_id="+regid+@" and bz is not null";
            return new QueryBF().GetTable(sql);
        }
        /// <summary>
        /// Overview rows for the general-exam department in print-all mode. It reads every item of
        /// the department, not only abnormal ones, so both pressure values are found whenever they
        /// were measured. Nothing is written for any other ksNameID.
        /// </summary>
        private void SetJczsYcksItemAndKsSummary(int regID, int ksNameID, string ksName)
        {
            string sql = @"select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,check_result_flag_name,result_state,modify_by,check_time,ksreport_place,unit,place,DownAndUp
                from v_fendavio_check_item_result t
              where reg_id=" + regID + @"  and ksnameid=" + ksNameID + " order by place";
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            DataTable itemResult = query.GetTable(sql);
            bool isShowCombinationNameTogether = queryBogBF.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();
            string sbpcr = "";
            string sbpunit = "";
            string sbpresult = "";

            string dbpcr = "";
            string dbpunit = "";
            string dbpresult = "";
            string sql1 = "select Get_YiBanJianChaKs_ID() from dual";
            int zongshuID = Convert.ToInt32(query.GetScalar(sql1));
            sql1 = "select Get_TJ_SgTzSbpDbp_ID('sbp') from dual";
            int sbpID = Convert.ToInt32(query.GetScalar(sql1));
            sql1 = "select Get_TJ_SgTzSbpDbp_ID('dbp') from dual";
            int dbpID = Convert.ToInt32(query.GetScalar(sql1));
            sql1 = "select Get_Sdp_Dbp_Updown('sbp') from dual";
            string sbpUpdown = query.GetScalar(sql1);
            sql1 = "select Get_Sdp_Dbp_Updown('dbp') from dual";
            string dbpUpdown = query.GetScalar(sql1);
            string sbpName = query.GetScalar("select item_name from xm_item where item_id = " + sbpID);
            string dbpName = query.GetScalar("select item_name from xm_item where item_id = " + dbpID);

            if (isShowCombinationNameTogether)//结果项目和结果合并
            {
                if (zongshuID == ksNameID)
                {
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) == sbpID)
                        {
                            sbpcr = itemResult.Rows[i]["check_rusult"].ToString();
                            sbpunit = itemResult.Rows[i]["unit"].ToString();
                            sbpresult = itemResult.Rows[i]["result_state"].ToString();

                        }
                        else if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) == dbpID)
                        {
                            dbpcr = itemResult.Rows[i]["check_rusult"].ToString();
                            dbpunit = itemResult.Rows[i]["unit"].ToString();
                            dbpresult = itemResult.Rows[i]["result_state"].ToString(); ;
                        }
                    }
                    // The pressure row is written only when at least one of the two values has a
                    // non-empty state. Worked example: 150 with ↑ and 80 with an empty state give
                    // "血压： 150/80" with the mapped systolic text in ItemCol2. The systolic state
                    // is used whenever it is set.
                    if (!sbpresult.Equals("") || !dbpresult.Equals(""))
                    {
                        if (!sbpcr.Equals("") && !dbpcr.Equals(""))
                        {
                            DataRow dr = dtItem.NewRow();
                            dr["KsTypeID"] = autoKsID;
                            if (sbpresult.Equals("↑"))
                            {
                                sbpresult = "血压偏高";
                            }
                            else if (sbpresult.Equals("↓"))
                            {
                                sbpresult = "血压偏低";
                            }
                            if (dbpresult.Equals("↑"))
                            {
                                dbpresult = "血压偏高";
                            }
                            else if (dbpresult.Equals("↓"))
                            {
                                dbpresult = "血压偏低";
                            }
                            if (!sbpresult.Equals(""))
                            {
                                dr["ItemCol1"] = "血压： " + sbpcr + "/" + dbpcr;
                                dr["ItemCol2"] = sbpresult;
                                dr["ItemCol3"] = sbpUpdown + ";" + dbpUpdown;
                                dr["ItemCol4"] = sbpunit;
                            }
                            else if (!dbpresult.Equals(""))
                            {
                                dr["ItemCol1"] = "血压： " + sbpcr + "/" + dbpcr;
                                dr["ItemCol2"] = dbpresult;
                                dr["ItemCol3"] = sbpUpdown + ";" + dbpUpdown;
                                dr["ItemCol4"] = dbpunit;
                            }
                            else
                            {
                                dr["ItemCol1"] = "血压： " + sbpcr + "/" + dbpcr;
                                dr["ItemCol3"] = sbpUpdown + ";" + dbpUpdown;
                                dr["ItemCol4"] = sbpunit;
                            }
                            dr["ItemName"] = ksName;
                            dtItem.Rows.Add(dr);
                        }
                        else if (!sbpcr.Equals(""))
                        {
                            DataRow dr1 = dtItem.NewRow();
                            dr1["KsTypeID"] = autoKsID;
                            if (sbpresult.Equals("↑"))
                            {
                                sbpresult = "高压偏高";
                            }
                            else if (sbpresult.Equals("↓"))
                            {
                                sbpresult = "高压偏低";
                            }
                            // A single pressure value gets an empty ItemCol3 here, unlike
                            // SetJczsYcksItem.
                            dr1["ItemCol1"] = sbpName + "： " + sbpcr;
                            dr1["ItemCol2"] = sbpresult;
                            dr1["ItemCol3"] = "";
                            dr1["ItemCol4"] = sbpunit;
                            dr1["ItemName"] = ksName;
                            dtItem.Rows.Add(dr1);
                        }
                        else if (!dbpcr.Equals(""))
                        {
                            DataRow dr2 = dtItem.NewRow();
                            dr2["KsTypeID"] = autoKsID;
                            if (dbpresult.Equals("↑"))
                            {
                                dbpresult = "低压偏高";
                            }
                            else if (dbpresult.Equals("↓"))
                            {
                                dbpresult = "低压偏低";
                            }
                            dr2["ItemCol1"] = dbpName + "： " + dbpcr;
                            dr2["ItemCol2"] = dbpresult;
                            dr2["ItemCol3"] = "";
                            dr2["ItemCol4"] = dbpunit;
                            dr2["ItemName"] = ksName;
                            dtItem.Rows.Add(dr2);
                        }
                    }
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) != sbpID && Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) != dbpID)
                        {
                            // Other items appear only when flagged 异常, since this query does not
                            // filter by flag.
                            if (itemResult.Rows[i]["check_result_flag_name"].ToString() == "异常")
                            {
                                DataRow dr = dtItem.NewRow();
                                dr["KsTypeID"] = autoKsID;
                                if (!itemResult.Rows[i]["item_name"].ToString().Equals(""))
                                {
                                    dr["ItemCol1"] = itemResult.Rows[i]["item_name"].ToString() + "： " + itemResult.Rows[i]["check_rusult"].ToString();
                                    dr["ItemCol2"] = itemResult.Rows[i]["result_state"].ToString();
                                    dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                                    dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                                }
                                else
                                {
                                    dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                                    dr["ItemCol2"] = itemResult.Rows[i]["result_state"].ToString();
                                    dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                                    dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                                }
                                dr["ItemName"] = ksName;
                                dtItem.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without the combine parameter, the pressure row is written whether or not a
                // state is set, and every other item is listed whatever its flag.
                if (zongshuID == ksNameID)
                {
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) == sbpID)
                        {
                            sbpcr = itemResult.Rows[i]["check_rusult"].ToString();
                            sbpunit = itemResult.Rows[i]["unit"].ToString();
                            sbpresult = itemResult.Rows[i]["result_state"].ToString();

                        }
                        else if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) == dbpID)
                        {
                            dbpcr = itemResult.Rows[i]["check_rusult"].ToString();
                            dbpunit = itemResult.Rows[i]["unit"].ToString();
                            dbpresult = itemResult.Rows[i]["result_state"].ToString(); ;
                        }
                    }
                    if (!sbpcr.Equals("") && !dbpcr.Equals(""))
                    {

                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = sbpcr + "/" + dbpcr;
                        dr["ItemCol3"] = sbpUpdown + ";" + dbpUpdown;
                        dr["ItemCol4"] = sbpunit;
                        dr["ItemName"] = ksName;
                        dtItem.Rows.Add(dr);
                    }
                    else if (!sbpcr.Equals(""))
                    {

                        DataRow dr1 = dtItem.NewRow();
                        dr1["KsTypeID"] = autoKsID;
                        if (sbpresult.Equals("↑"))
                        {
                            sbpresult = "高压偏高";
                        }
                        else if (sbpresult.Equals("↓"))
                        {
                            sbpresult = "高压偏低";
                        }
                        dr1["ItemCol1"] = sbpcr;
                        dr1["ItemCol2"] = sbpresult;
                        dr1["ItemCol3"] = "";
                        dr1["ItemCol4"] = sbpunit;
                        dr1["ItemName"] = ksName;
                        dtItem.Rows.Add(dr1);
                    }
                    else if (!dbpcr.Equals(""))
                    {
                        DataRow dr2 = dtItem.NewRow();
                        dr2["KsTypeID"] = autoKsID;
                        if (dbpresult.Equals("↑"))
                        {
                            dbpresult = "低压偏高";
                        }
                        else if (dbpresult.Equals("↓"))
                        {
                            dbpresult = "低压偏低";
                        }
                        dr2["ItemCol1"] = dbpcr;
                        dr2["ItemCol2"] = dbpresult;
                        dr2["ItemCol3"] = "";
                        dr2["ItemCol4"] = dbpunit;
                        dr2["ItemName"] = ksName;
                        dtItem.Rows.Add(dr2);
                    }
                    for (int i = 0; i < itemResult.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) != sbpID && Convert.ToInt32(itemResult.Rows[i]["item_id"].ToString()) != dbpID)
                        {
                            DataRow dr = dtItem.NewRow();
                            dr["KsTypeID"] = autoKsID;
                            dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                            dr["ItemCol2"] = itemResult.Rows[i]["result_state"].ToString();
                            dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                            dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                            dr["ItemName"] = ksName;
                            dtItem.Rows.Add(dr);
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Despite the LIS source for the department list, the item rows are read from
        /// v_fendavio_check_item_result.
        /// </summary>
        private void SetJczsYcksLISItem(int regID, int ksNameID, string ksName)
        {
            // Lists one department's abnormal results with 阳性 states blanked. The combine
            // parameter puts the item name before the result.
            string sql = @"select reg_id, ksname,ksnameid,item_name,item_id,check_rusult,result_state,modify_by,check_time,ksreport_place,unit,place,DownAndUp 
                from v_fendavio_check_item_result t
              where reg_id=" + regID + @"  and check_result_flag_name='异常' and ksnameid=" + ksNameID + " order by place";
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            DataTable itemResult = query.GetTable(sql);
            bool isShowCombinationNameTogether = queryBogBF.Get_BaoB_TiJianBaoBiaoZhongShiFouXianShiZuHeMingCheng();
            if (isShowCombinationNameTogether)//结果项目和结果合并
            {
                string result2 = "";
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    DataRow dr = dtItem.NewRow();
                    result2 = itemResult.Rows[i]["result_state"].ToString();
                    if (result2.Equals("阳性"))
                    {
                        result2 = "";
                    }
                    dr["KsTypeID"] = autoKsID;
                    if (!itemResult.Rows[i]["item_name"].ToString().Equals(""))
                    {
                        dr["ItemCol1"] = itemResult.Rows[i]["item_name"].ToString() + "： " + itemResult.Rows[i]["check_rusult"].ToString();
                        dr["ItemCol2"] = result2;
                        dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                        dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                    }
                    else
                    {
                        dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                        dr["ItemCol2"] = result2;
                        dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                        dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                    }

                    dr["ItemName"] = ksName;
                    dtItem.Rows.Add(dr);
                }
            }
            else
            {
                string result2 = "";
                for (int i = 0; i < itemResult.Rows.Count; i++)
                {
                    result2 = itemResult.Rows[i]["result_state"].ToString();
                    if (result2.Equals("阳性"))
                    {
                        result2 = "";
                    }
                    DataRow dr = dtItem.NewRow();
                    dr["KsTypeID"] = autoKsID;
                    dr["ItemCol1"] = itemResult.Rows[i]["check_rusult"].ToString();
                    dr["ItemCol2"] = result2;
                    dr["ItemCol3"] = itemResult.Rows[i]["DownAndUp"].ToString();
                    dr["ItemCol4"] = itemResult.Rows[i]["unit"].ToString();
                    dr["ItemName"] = ksName;
                    dtItem.Rows.Add(dr);
                }
            }
        }
        #endregion

        #region 主检建议


        /// <summary>
        /// Advice rows for one department and main-check doctor, used by setZjjyKs. ksNameID 99999
        /// is the fallback row from setZjjyKs and writes the configured no-abnormal text instead of
        /// advice.
        /// </summary>
        private void SetZjjyItem(int regID, int ksNameID, string ksname, int modifyBy)
        {
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            bool isZjjyGroupNameShow = queryBogBF.Get_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo();
            bool isCheckvaueOnZjjy = queryBogBF.Get_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie();


            // Only rows with advice text are read, in mc_detail_id order.
            string sql = "select ksname,item_name,check_result,advice, class "
                          + " from V_zj_check_main where reg_id = " + regID + "and ksnameid ="
                          + ksNameID + "and modify_by = " + modifyBy + "and advice is not null order by mc_detail_id";
            DataTable itemResult = query.GetTable(sql);
            if (ksNameID == 99999)
            {
                DataRow dr = dtItem.NewRow();
                dr["KsTypeID"] = autoKsID;
                dr["ItemCol1"] = queryBogBF.GET_ZhuJian_NotYcResultShowContext();
                dr["ItemName"] = ksname;
                dtItem.Rows.Add(dr);
            }
            else
            {
                Query_sys_para_lstBF sql_BF = new Query_sys_para_lstBF();
                bool zhuJianJianYiCanDaBlack = sql_BF.Get_TiJLR_IsDocCanGetBlackZhiYinDan();
                if (zhuJianJianYiCanDaBlack)
                {
                    Tools tool = new Tools();

                    for (int a = 0; a < itemResult.Rows.Count; a++)
                    {
                        zjXuhao += 1;

                        string item_name1 = "";
                        if (isZjjyGroupNameShow)
                        {
                            item_name1 = item_name1 + itemResult.Rows[a]["ksname"].ToString() + ":";
                        }
                        if (!isCheckvaueOnZjjy)
                        {
                            item_name1 = item_name1 + itemResult.Rows[a]["check_result"].ToString() + ":";
                        }
                        else
                        {
                            string titem_name = itemResult.Rows[a]["item_name"].ToString();
                            if (titem_name != "")
                            {
                                item_name1 = item_name1 + titem_name + ":" + itemResult.Rows[a]["check_result"].ToString() + ":";
                            }
                            else
                            {
                                item_name1 = item_name1 + itemResult.Rows[a]["check_result"].ToString() + ":";
                            }
                        }

                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = item_name1;
                        // Only this branch fills ItemCol2 with the advice class.
                        dr["ItemCol2"] = itemResult.Rows[a]["class"].ToString();
                        dr["ItemCol3"] = itemResult.Rows[a]["advice"].ToString();
                        dr["ItemName"] = ksname;
                        dtItem.Rows.Add(dr);
                    }
                }
                else
                {
                    for (int a = 0; a < itemResult.Rows.Count; a++)
                    {
                        zjXuhao += 1;

                        string item_name1 = "";
                        if (isZjjyGroupNameShow)
                        {
                            item_name1 = item_name1 + itemResult.Rows[a]["ksname"].ToString() + ":";
                        }
                        if (!isCheckvaueOnZjjy)
                        {
                            item_name1 = item_name1 + itemResult.Rows[a]["check_result"].ToString() + ":";
                        }
                        else
                        {
                            string titem_name = itemResult.Rows[a]["item_name"].ToString();
                            if (titem_name != "")
                            {
                                item_name1 = item_name1 + titem_name + ":" + itemResult.Rows[a]["check_result"].ToString() + ":";
                            }
                            else
                            {
                                item_name1 = item_name1 + itemResult.Rows[a]["check_result"].ToString() + ":";
                            }
                        }

                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = item_name1;
                        dr["ItemCol3"] = itemResult.Rows[a]["advice"].ToString();
                        dr["ItemName"] = ksname;
                        dtItem.Rows.Add(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Advice rows for the whole registration under the single row written by setZjjyKs2. type
        /// 0 writes the configured no-abnormal text, with ItemName from the first advice row if
        /// any. Otherwise every advice row is listed except rows whose class is ▲.
        /// </summary>
        private void SetZjjyItem2(int regID, int type)
        {
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            bool isZjjyGroupNameShow = queryBogBF.Get_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo();
            bool isCheckvaueOnZjjy = queryBogBF.Get_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie();
            bool isShowAdviceName = queryBogBF.Get_ZhuJian_ReportShowAdviceName();

            // nvl makes advicename fall back to check_result, so the advice-name label part is
            // never emptier than the result.
            string sql = "select ksname,item_name,check_result,advice,class, nvl(advicename,check_result) as advicename "
                      + " from V_zj_check_main where reg_id = " + regID + "and advice is not null order by mc_detail_id";
            DataTable itemResult = query.GetTable(sql);
            if (type == 0)//表示无阳性检查项目
            {
                DataRow dr = dtItem.NewRow();
                dr["KsTypeID"] = autoKsID;
                dr["ItemCol1"] = queryBogBF.GET_ZhuJian_NotYcResultShowContext();
                if (itemResult.Rows.Count > 0)
                {
                    dr["ItemName"] = itemResult.Rows[0]["ksname"].ToString();
                }
                else
                {
                    dr["ItemName"] = "";
                }
                dtItem.Rows.Add(dr);
            }
            else
            {
                #region 检查主检建议
                Query_sys_para_lstBF sql_BF = new Query_sys_para_lstBF();
                bool zhuJianJianYiCanDaBlack = sql_BF.Get_TiJLR_IsDocCanGetBlackZhiYinDan();
                if (zhuJianJianYiCanDaBlack)
                {
                    Tools tool = new Tools();

                    for (int a = 0; a < itemResult.Rows.Count; a++)
                    {
                        // Rows whose class is exactly ▲ are left out and not counted.
                        if (itemResult.Rows[a]["class"].ToString().Equals("▲"))
                        {
                            continue;
                        }
                        else
                        {
                            zjXuhao += 1;
                            string item_name1 = "";
                            if (isZjjyGroupNameShow)
                            {
                                item_name1 = item_name1 + itemResult.Rows[a]["ksname"].ToString() + ":";
                            }
                            if (!isCheckvaueOnZjjy)
                            {
                                // With the advice-name parameter, advicename replaces check_result
                                // in the label; otherwise the label is built as in SetZjjyItem.
                                item_name1 += ((isShowAdviceName)
                                    ? itemResult.Rows[a]["advicename"].ToString()
                                    : itemResult.Rows[a]["check_result"].ToString()) + ":";
                            }
                            else
                            {
                                string titem_name = itemResult.Rows[a]["item_name"].ToString();
                                if (titem_name != "")
                                {
                                    item_name1 += ((isShowAdviceName)
                                        ? titem_name + ":" + itemResult.Rows[a]["advicename"].ToString() + ":"
                                        : titem_name + ":" + itemResult.Rows[a]["check_result"].ToString() + ":");
                                }
                                else
                                {
                                    item_name1 += ((isShowAdviceName)
                                        ? itemResult.Rows[a]["advicename"].ToString() + ":"
                                        : itemResult.Rows[a]["check_result"].ToString() + ":");
                                }
                            }

                            DataRow dr = dtItem.NewRow();
                            dr["KsTypeID"] = autoKsID;
                            dr["ItemCol1"] = item_name1;
                            dr["ItemCol2"] = itemResult.Rows[a]["class"].ToString();
                            dr["ItemCol3"] = itemResult.Rows[a]["advice"].ToString();

                            dr["ItemName"] = itemResult.Rows[a]["ksname"].ToString();
                            // ItemCol6 keeps the raw check_result whatever the label shows.
                            dr["ItemCol6"] = itemResult.Rows[a]["check_result"].ToString();
                            dtItem.Rows.Add(dr);
                        }
                    }
                }
                else
                {

                    for (int a = 0; a < itemResult.Rows.Count; a++)
                    {
                        // In this branch the counter rises before the ▲ check, so skipped rows are
                        // counted; the other branch counts only written rows.
                        zjXuhao += 1;
                        string item_name1 = "";

                        #region 约定过滤
                        if (itemResult.Rows[a]["class"].ToString().Equals("▲"))
                        {
                            continue;
                        }
                        #endregion 
                        if (isZjjyGroupNameShow)
                        {
                            item_name1 = item_name1 + itemResult.Rows[a]["ksname"].ToString() + ":";
                        }
                        if (!isCheckvaueOnZjjy)
                        {
                            item_name1 += ((isShowAdviceName)
                                ? itemResult.Rows[a]["advicename"].ToString() + ":"
                                : itemResult.Rows[a]["check_result"].ToString() + ":");
                        }
                        else
                        {
                            string titem_name = itemResult.Rows[a]["item_name"].ToString();
                            if (titem_name != "")
                            {
                                item_name1 += ((isShowAdviceName)
                                    ? titem_name + ":" + itemResult.Rows[a]["advicename"].ToString() + ":"
                                    : titem_name + ":" + itemResult.Rows[a]["check_result"].ToString() + ":");
                            }
                            else
                            {
                                item_name1 += ((isShowAdviceName)
                                    ? itemResult.Rows[a]["advicename"].ToString() + ":"
                                    : itemResult.Rows[a]["check_result"].ToString() + ":");
                            }
                        }

                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = item_name1;
                        dr["ItemCol2"] = itemResult.Rows[a]["class"].ToString();
                        dr["ItemCol3"] = itemResult.Rows[a]["advice"].ToString();

                        dr["ItemName"] = itemResult.Rows[a]["ksname"].ToString();
                        dr["ItemCol6"] = itemResult.Rows[a]["check_result"].ToString();
                        dtItem.Rows.Add(dr);
                    }
                }
                #endregion
            }
        }


        /// <summary>
        /// Advice rows taken from the caller's zjDT instead of the database. zjDT must have a regid
        /// column and ITEM_NAME, ITEM_NAMES, CHECK_RESULT, CLASS and ADVICE columns. ItemName is
        /// always empty, and ▲ rows are not skipped.
        /// </summary>
        private void SetZjjySinglItem(int regID, int type, DataTable zjDT)
        {
            Query_sys_para_lstBF queryBogBF = new Query_sys_para_lstBF();
            bool isZjjyGroupNameShow = queryBogBF.Get_ZhuJian_ZhuJianJianYiZhongShiFouXuYaoJianChaJieGuo();
            bool isCheckvaueOnZjjy = queryBogBF.Get_ZhuJian_ShiFouZaiZhuJianZhongXianShiXiaoJie();


            QueryBF qf = new QueryBF();
            // GetCondisonTable filters zjDT with the condition "regid = <regID>".
            DataTable itemResult = qf.GetCondisonTable(zjDT, "regid = " + regID);
            if (type == 0)//表示无阳性检查项目
            {
                DataRow dr = dtItem.NewRow();
                dr["KsTypeID"] = autoKsID;
                dr["ItemCol1"] = queryBogBF.GET_ZhuJian_NotYcResultShowContext();
         
                dr["ItemName"] = "";
                dtItem.Rows.Add(dr);
            }
            else
            {
                #region 检查主检建议
                Query_sys_para_lstBF sql_BF = new Query_sys_para_lstBF();
                bool zhuJianJianYiCanDaBlack = sql_BF.Get_TiJLR_IsDocCanGetBlackZhiYinDan();
                if (zhuJianJianYiCanDaBlack)
                {
                    Tools tool = new Tools();

                    for (int a = 0; a < itemResult.Rows.Count; a++)
                    {
                        zjXuhao += 1;

                        string item_name1 = "";
                        if (isZjjyGroupNameShow)
                        {
                            // The prefix comes from ITEM_NAME and the optional item part from
                            // ITEM_NAMES.
                            item_name1 = item_name1 + itemResult.Rows[a]["ITEM_NAME"].ToString() + ":";
                        }
                        if (!isCheckvaueOnZjjy)
                        {
                            item_name1 = item_name1 + itemResult.Rows[a]["CHECK_RESULT"].ToString() + ":";
                        }
                        else
                        {
                            string titem_name = itemResult.Rows[a]["ITEM_NAMES"].ToString();
                            if (titem_name != "")
                            {
                                item_name1 = item_name1 + titem_name + ":" + itemResult.Rows[a]["CHECK_RESULT"].ToString() + ":";
                            }
                            else
                            {
                                item_name1 = item_name1 + itemResult.Rows[a]["CHECK_RESULT"].ToString() + ":";
                            }
                        }

                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = item_name1;
                        dr["ItemCol2"] = itemResult.Rows[a]["CLASS"].ToString();
                        dr["ItemCol3"] = itemResult.Rows[a]["ADVICE"].ToString();
                        dr["ItemName"] = "";
                        dtItem.Rows.Add(dr);
                    }
                }
                else
                {
                    for (int a = 0; a < itemResult.Rows.Count; a++)
                    {
                        zjXuhao += 1;

                        string item_name1 = "";
                        if (isZjjyGroupNameShow)
                        {
                            item_name1 = item_name1 + itemResult.Rows[a]["ITEM_NAME"].ToString() + ":";
                        }
                        if (!isCheckvaueOnZjjy)
                        {
                            item_name1 = item_name1 + itemResult.Rows[a]["CHECK_RESULT"].ToString() + ":";
                        }
                        else
                        {
                            string titem_name = itemResult.Rows[a]["ITEM_NAMES"].ToString();
                            if (titem_name != "")
                            {
                                item_name1 = item_name1 + titem_name + ":" + itemResult.Rows[a]["CHECK_RESULT"].ToString() + ":";
                            }
                            else
                            {
                                item_name1 = item_name1 + itemResult.Rows[a]["CHECK_RESULT"].ToString() + ":";
                            }
                        }

                        DataRow dr = dtItem.NewRow();
                        dr["KsTypeID"] = autoKsID;
                        dr["ItemCol1"] = item_name1;
                        dr["ItemCol2"] = itemResult.Rows[a]["CLASS"].ToString();
                        dr["ItemCol3"] = itemResult.Rows[a]["ADVICE"].ToString();
                        dr["ItemName"] = "";
                        dtItem.Rows.Add(dr);
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Diagnosis rows for setZjzdKs, one per diagnosis. ItemName comes from report_m_iils
        /// through a left join, so it is empty when no ill matches.
        /// </summary>
        private void SetZjjyItem(int regID)
        {
            string sql = " select t.diagnose_result,t.is_countercheck,t.countercheck_days,t.direction_medicine,t.countercheck_content, r.ills_name from V_ZJ_Check_Man_Diagnose　 t "
                        +" left join report_m_iils r on t.ill_id = r.report_m_iils_id "
                        + "  where  t.reg_id = " + regID + "";
            DataTable list = query.GetTable(sql);
            for (int i = 0; i < list.Rows.Count; i++)
            {
                string resultstr = list.Rows[i]["diagnose_result"].ToString();
                // Worked example: result X with is_countercheck "1", 30 days, content Y and
                // medicine text Z becomes "X  复查天数:30  复查内容:Y  温馨提示:Z". Without a recheck only the
                // medicine part is added, and empty content or medicine text is left out.
                if (list.Rows[i]["is_countercheck"].ToString() == "1")
                {
                    resultstr = resultstr + "  复查天数:" + list.Rows[i]["countercheck_days"].ToString();
                    string countercheck_content = list.Rows[i]["countercheck_content"].ToString();
                    if (countercheck_content != "")
                    {
                        resultstr = resultstr + "  复查内容:" + countercheck_content;
                    }
                }
                string direction_medicine = list.Rows[i]["direction_medicine"].ToString();
                if (direction_medicine != "")
                {
                    resultstr = resultstr + "  温馨提示:" + direction_medicine;
                }
                DataRow dr = dtItem.NewRow();

                dr["ItemName"] = list.Rows[i]["ills_name"].ToString();
                dr["KsTypeID"] = autoKsID;
                dr["ItemCol1"] = resultstr;
                dtItem.Rows.Add(dr);
            }
        }
        #endregion

        #region 主检结论

        /// <summary>
        /// True when the diagnosis view has at least one row for the registration; rownum = 1 stops
        /// after the first.
        /// </summary>
        private bool hasZjzd(int regID)
        {
            string sql = "select diagnose_result from V_ZJ_Check_Man_Diagnose　where  reg_id = " + regID + "and rownum = 1";
            DataTable list = query.GetTable(sql);
            if (list.Rows.Count > 0)
            {
                return true;
            }
            else
                return false;
        }
        #endregion

        #region 初始化

        /// <summary>
        /// Advice section with one department row per group of department, doctor, name and date in
        /// the main-check view, each followed by its SetZjjyItem rows.
        /// </summary>
        public void setZjjyKs(int userid, int regID)
        {
            string sql = "select  ksnameid,ksname,mc_date,worker_name,modify_by from V_zj_check_main where reg_id = " + regID + "and advice is not null group by ksnameid,modify_by,ksname,mc_date,worker_name";
            DataTable ks = new QueryBF().GetTable(sql);
            if (ks.Rows.Count == 0)//则表示这个人没有无阳性检查项目或者本身就没有阳性结果
            {
                // Without advice rows, the registration's main-check row is used only when exactly
                // one exists. It carries ksnameid 99999 and an empty name, so SetZjjyItem writes
                // the no-abnormal text.
                string sql1 = "select mc_date,worker_name,modify_by, 99999 as ksnameid, '' as ksname from v_fendavio_zj_main_check where reg_id = " + regID;
                DataTable ks1 = query.GetTable(sql1);
                if (ks1.Rows.Count == 1)
                {
                   
                        ks = ks1;
             
                }
            }
            for (int i = 0; i < ks.Rows.Count; i++)
            {
                DataRow dr = dtKs.NewRow();
                autoKsID++;
                dr["KsTypeID"] = autoKsID;
                dr["UserID"] = userid.ToString();
                dr["KsClassName"] = "主检建议";
                dr["KsClassID"] = 7;

                // 0 by default, 2 when isHasJczs finds no main-check departments, and 101 when
                // there is no diagnosis either. Unlike setZjjyKs2, this queries the view instead
                // of reading the isHasJCZS field.
                dr["KsIsNewPage"] = 0;
                if (!isHasJczs(regID))
                {
                    dr["KsIsNewPage"] = 2;
                }
                if (!isHasJczs(regID) && !hasZjzd(regID))
                {
                    dr["KsIsNewPage"] = 101;
                }
               
             
               
                dr["KsShowType"] = 3;
                dr["KsName"] = ks.Rows[i]["ksname"].ToString();
                dr["KsCheckDoc"] = ks.Rows[i]["worker_name"].ToString();
                dr["KsCheckDate"] = ks.Rows[i]["mc_date"].ToString();
                dr["KsIsCheck"] = 1;
                dr["KsIsShow"] = 1;
                dr["KsNodule"] = "";
                dtKs.Rows.Add(dr);
                SetZjjyItem(regID, StaticTool.ToInt(ks.Rows[i]["ksnameid"]), ks.Rows[i]["ksname"].ToString(), StaticTool.ToInt(ks.Rows[i]["modify_by"]));
            }
        }

        /// <summary>
        /// Advice section as one department row for the whole registration, followed by
        /// SetZjjyItem2. type becomes 0 when there are no advice rows and exactly one main-check
        /// row exists, so SetZjjyItem2 writes the no-abnormal text.
        /// </summary>
        public void setZjjyKs2(int userid, int regID)
        {
            int type = 1;
            string sql = "select  ksnameid,ksname,mc_date,worker_name,modify_by from V_zj_check_main where reg_id = " + regID + "and advice is not null group by ksnameid,modify_by,ksname,mc_date,worker_name";
            DataTable ks = new QueryBF().GetTable(sql);
            if (ks.Rows.Count == 0)//则表示这个人没有无阳性检查项目或者本身就没有阳性结果
            {
                string sql1 = "select mc_date,worker_name,modify_by, 99999 as ksnameid, '' as ksname from v_fendavio_zj_main_check where reg_id = " + regID;
                DataTable ks1 = query.GetTable(sql1);
                if (ks1.Rows.Count == 1)
                {
                    ks = ks1;
                    type = 0;
                }
            }
            DataRow dr = dtKs.NewRow();
            autoKsID++;
            dr["KsTypeID"] = autoKsID;
            dr["UserID"] = userid.ToString();
            dr["KsClassName"] = "主检建议";
            dr["KsClassID"] = 7;

            // Page codes: overview and diagnosis give 0, no overview with a diagnosis gives 2,
            // overview without a diagnosis gives 99, and neither gives 101.
            dr["KsIsNewPage"] = 0;
            if (!isHasJCZS)
            {
                dr["KsIsNewPage"] = 2;
            }
            if (!hasZjzd(regID))
            {
                dr["KsIsNewPage"] = 99;
            }
            if (!isHasJCZS && !hasZjzd(regID))
            {
                dr["KsIsNewPage"] = 101;
            }


            dr["KsShowType"] = 3;
            dr["KsName"] = "";
            // Doctor and date come from the first advice group or the fallback row, and stay empty
            // when neither query found a row.
            if (ks.Rows.Count > 0)
            {

                dr["KsCheckDoc"] = ks.Rows[0]["worker_name"].ToString();
                dr["KsCheckDate"] = ks.Rows[0]["mc_date"].ToString();
            }
            else
            {
                dr["KsCheckDoc"] = "";
                dr["KsCheckDate"] = "";
            }
            dr["KsIsCheck"] = 1;
            dr["KsIsShow"] = 1;
            dr["KsNodule"] = "";


            dtKs.Rows.Add(dr);
            SetZjjyItem2(regID, type);

        }

        /// <summary>
        /// Same as setZjjyKs2, but the advice groups come from V_ZJ_CHECK_MAIN_single and the items
        /// from zjDt through SetZjjySinglItem.
        /// </summary>
        public void setZjjySinglKs(int userid, int regID, DataTable zjDt)
        {
            int type = 1;
            string sql = "select  ksnameid,ksname,mc_date,worker_name,modify_by from V_ZJ_CHECK_MAIN_single where reg_id = " + regID + "and advice is not null group by ksnameid,modify_by,ksname,mc_date,worker_name";
            DataTable ks = new QueryBF().GetTable(sql);
            if (ks.Rows.Count == 0)//则表示这个人没有无阳性检查项目或者本身就没有阳性结果
            {
                string sql1 = "select mc_date,worker_name,modify_by, 99999 as ksnameid, '' as ksname from v_fendavio_zj_main_check where reg_id = " + regID;
                DataTable ks1 = query.GetTable(sql1);
                if (ks1.Rows.Count == 1)
                {
                    ks = ks1;
                    type = 0;
                }
            }

            DataRow dr = dtKs.NewRow();
            autoKsID++;
            dr["KsTypeID"] = autoKsID;
            dr["UserID"] = userid.ToString();
            dr["KsClassName"] = "主检建议";
            dr["KsClassID"] = 7;

            dr["KsIsNewPage"] = 0;
            if (!isHasJCZS)
            {
                dr["KsIsNewPage"] = 2;
            }
            if (!hasZjzd(regID))
            {
                dr["KsIsNewPage"] = 99;
            }
            if (!isHasJCZS && !hasZjzd(regID))
            {
                dr["KsIsNewPage"] = 101;
            }


            dr["KsShowType"] = 3;
            dr["KsName"] = "";
            if (ks.Rows.Count > 0)
            {

                dr["KsCheckDoc"] = ks.Rows[0]["worker_name"].ToString();
                dr["KsCheckDate"] = ks.Rows[0]["mc_date"].ToString();
            }
            else
            {
                dr["KsCheckDoc"] = "";
                dr["KsCheckDate"] = "";
            }
            dr["KsIsCheck"] = 1;
            dr["KsIsShow"] = 1;
            dr["KsNodule"] = "";


            dtKs.Rows.Add(dr);
            SetZjjySinglItem(regID, type, zjDt);

        }

        #region 主检诊断

        /// <summary>
        /// Adds the diagnosis section only when hasZjzd finds a diagnosis. The row has no doctor or
        /// date.
        /// </summary>
        public void setZjzdKs(int userid, int regID)
        {
            if (!hasZjzd(regID))
            {
                return;
            }
            else
            {

                DataRow dr = dtKs.NewRow();
                autoKsID++;
                dr["KsTypeID"] = autoKsID;
                dr["UserID"] = userid.ToString();
                dr["KsClassName"] = "主检诊断";
                dr["KsClassID"] = 8;
                dr["KsShowType"] = 3;
                dr["KsIsNewPage"] = 99;
                dr["KsIsCheck"] = 1;
                dr["KsIsShow"] = 1;
                dr["KsNodule"] = "";
                dr["KsName"] = "诊断";
                dtKs.Rows.Add(dr);
                SetZjjyItem(regID);
            }
        }
        #endregion

        /// <summary>
        /// 是否有检查综述
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public bool isHasJczs(int regID)
        {
            #region 检查综述

            // True when the main-check view has any row for the registration; used by setZjjyKs.
            string sql = @" select distinct ksnameid,ksname,mc_date,worker_name from V_zj_check_main where reg_id = " + regID + "";
            DataTable d = new QueryBF().GetTable(sql);
            if (d.Rows.Count > 0)
            {
                return true;
            }
            #endregion
            return false;
        }

        /// <summary>
        /// Signature image of a worker. Returns null when the worker is missing or worker_es is
        /// empty or DBNull, since DBNull.ToString gives an empty string. Any other value must be a
        /// byte array.
        /// </summary>
        private byte[] GetPhotoESByWorkerID(int worker_id)
        {
            string sql = "select worker_es from JB_WORKER_LST t where t.worker_id =  " + worker_id;
            DataTable ES_dt = query.GetTable(sql);
            if (ES_dt.Rows.Count > 0)
            {
                if (ES_dt.Rows[0][0].ToString().Equals(""))
                {
                    return null;
                }
                else
                    return (byte[])ES_dt.Rows[0][0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 取出科室小结
        /// </summary>
        /// <param name="regID"></param>
        /// <param name="ksnameid"></param>
        /// <param name="docID"></param>
        /// <returns></returns>
        public string GetKsSumByKsAndDoc(int regID, int ksnameid, int docID)
        {
            #region 过滤mamber_config中特定的科室小结
            // Returns one department's summary text for one doctor. The department type from
            // get_kstpe_by_item_id is matched against the configured list as a substring: with a
            // list "12,34", a type of 3 also matches and hides the summary.
            string notShowKsSum = new Query_sys_para_lstBF().Get_NotShowKsSummaryKsType().Trim();
            if (notShowKsSum.Trim() != string.Empty)
            {
                string currkstype = query.GetTable(string.Format(" select get_kstpe_by_item_id({0}) from dual ", ksnameid)).Rows[0][0].ToString().Trim();

                if (notShowKsSum.Contains(currkstype))
                    return string.Empty;
            }
            #endregion 


            string sql = "select sum_content from v_fendavio_ks_sum where reg_id = " + regID + " and ksnameid = " + ksnameid + " and modify_by = " + docID + "order by place";
            DataTable sumTable = query.GetTable(sql);
            // Exactly one summary row is returned as it is. Zero or several rows go to
            // Tools.GetTableToStringWithXuHao with column 0 and the bracket pair.
            if (sumTable.Rows.Count == 1)
            {
                return sumTable.Rows[0][0].ToString();
            }
            else
            {
                return tools.GetTableToStringWithXuHao(sumTable,0,"(",")");
            }
        }

        #endregion

        #region 个检报表的数据集
        /// <summary>
        /// 获取个检报表的数据集
        /// </summary>
        /// <returns></returns>
        public DataSet CreateTaoDaDataSet()
        {
            // Client data set for each dtPara row, with only the hospital and client tables. The
            // reportType column is stored as given, without GetReportTypeByRegIDAndInType, and no
            // registration is skipped.
            autoKsID = 0;

            SetZyd_Hospital_Info();

            for (int i = 0; i < dtPara.Rows.Count; i++)
            {
                SetZyd_User_Info(StaticTool.ToInt(dtPara.Rows[i]["cid"]), StaticTool.ToInt(dtPara.Rows[i]["regid"]), StaticTool.ToInt(dtPara.Rows[i]["reportType"]));
            }
            dsTjZj = new DataSet();
            dsTjZj.Tables.Add(dtHospital);
            dsTjZj.Tables.Add(dtClient);
            return dsTjZj;
        }
        #endregion

        #region 附件图片表以及附加图片
        /// <summary>
        /// Builds attachment rows per memo group in three rows each (images, findings, diagnosis),
        /// keyed by autoFuJiaBiaoID.
        /// </summary>
        public void SetPicture(int userid, int regID, int mmm)
        {
            string sql = "select distinct memo from tj_clientphoto  where reg_id = " + regID;
            DataTable memoTypeTable = query.GetTable(sql);
            Tools tool = new Tools();
            for (int i = 0; i < memoTypeTable.Rows.Count; i++)
            {
                string memo = memoTypeTable.Rows[i]["memo"].ToString();
                string itemSql = @"select a.createtime, a.memo_sj,a.memo_jg , b.real_name
                             from tj_clientphoto  a,jb_worker_lst  b             
                              where a.create_by = b.worker_id 
                                and reg_id = " + regID + " and a.memo = '" + memo.Replace("'", "''") + "'"
                                + " order by createtime";
                DataTable memoItemTable = query.GetTable(itemSql);

                // Each memo needs at least one row joined to a worker; an empty result throws
                // here.
                string time = memoItemTable.Rows[0]["createtime"].ToString();
                string name = memoItemTable.Rows[0]["real_name"].ToString();


                // The split result must have at least three entries, read as number, English part
                // and Chinese part; strs[2] throws when there are fewer.
                string[] strs = tool.GetSplitString(":", memo);
                string number = strs[0];
                string chinese = strs[2];//第三段为中文名称
                string english = strs[1];

                // j = 0 writes the image row, 1 the findings text and 2 the diagnosis text; all
                // three share the group labels.
                for (int j = 0; j < 3; j++)
                {

                    autoFuJiaBiaoID++;
                    DataRow dr = dtPicture.NewRow();
                    dr["FuJiaBiaoID"] = autoFuJiaBiaoID;
                    dr["UserID"] = userid;
                    dr["IsShow"] = 1;
                    dr["BiaoName"] = number;
                    dr["Info1"] = "";
                    dr["Info2"] = english;
                    dr["Info3"] = chinese;
                    dr["Info4"] = time;
                    dr["Info5"] = name;
                    switch (j)
                    {
                        case 1:
                            dr["Name"] = "检查所见";
                            dr["ItemCol1"] = memoItemTable.Rows[0]["memo_sj"].ToString();
                            dr["Number"] = 0;
                            break;
                        case 2:
                            dr["Name"] = "诊断提示";
                            dr["ItemCol1"] = memoItemTable.Rows[0]["memo_jg"].ToString();
                            dr["Number"] = 0;
                            break;
                        case 0:
                            dr["Name"] = "检查图像";

                            #region 通过配置文件来决定是存放在数据库还是存放在FTP
                            //1为使用FTP 0则为不使用
                            string useFTP = new xmlBF().GetNodeValue("Config/ftp/useftp").ToString();
                            #endregion


                            // Images of the same memo in creation order.
                            string sqlPhoto = @"select photo,file_name,FTPUSERID,FTPPASSWORD from  tj_clientphoto where reg_id = " + regID + " and memo = '" + memo.Replace("'", "''") + "'order by createtime";
                            DataTable photoTable = query.GetTable(sqlPhoto);
                            int photoType = photoTable.Rows.Count;
                            // At most nine images fit Picture1–Picture9; Number records the capped
                            // count.
                            if (photoType > 9)
                            {
                                photoType = 9;
                            }
                            //图片的性质是不用排序的，但其类型的数量是需要的 
                            dr["Number"] = photoType;
                            for (int photoIndex = 0; photoIndex < photoType; photoIndex++)
                            {
                                string picIndex = "Picture" + (photoIndex + 1);
                                // When the config value is "1", images are fetched by file name
                                // with the row's credentials. A failed fetch is swallowed and
                                // leaves that picture DBNull.
                                if (useFTP == "1")
                                {
                                    string fileName = photoTable.Rows[photoIndex]["file_name"].ToString();
                                    string userID = photoTable.Rows[photoIndex]["FTPUSERID"].ToString();
                                    string ftpPassWord = photoTable.Rows[photoIndex]["FTPPASSWORD"].ToString();
                                    try { dr[picIndex] = new FtpBF().getPhoto(fileName, userID, ftpPassWord); }
                                    catch (Exception) { }
                                }
                                else
                                {
                                    dr[picIndex] = (byte[])photoTable.Rows[photoIndex]["photo"];
                                }
                            }
                            break;

                    }
                    dtPicture.Rows.Add(dr);
                }
            }
        }
        /// <summary>
        /// Attachment builder for memo groups ordered by TYPENUMBER. Groups with rows in the
        /// special-hit view get one row per image. Other groups get the three-row layout of images,
        /// findings and diagnosis, with images loaded through ImageHelper.
        /// </summary>
        public void SetPictureold(int userid, int regID)
        {
            string sql = "select distinct memo,TYPENUMBER from tj_clientphoto  where reg_id = " + regID+" order by TYPENUMBER";
            DataTable memoTypeTable = query.GetTable(sql);
            Tools tool = new Tools();
            for (int i = 0; i < memoTypeTable.Rows.Count; i++)
            {
                string memo = memoTypeTable.Rows[i]["memo"].ToString();
                string itemSql = @"select a.createtime, a.memo_sj,a.memo_jg , b.real_name
                             from tj_clientphoto  a,jb_worker_lst  b             
                              where a.create_by = b.worker_id 
                                and reg_id = " + regID + " and a.memo = '" + memo.Replace("'", "''") + "'"
                                + " order by createtime desc";
                DataTable memoItemTable = query.GetTable(itemSql);

                string time = memoItemTable.Rows[0]["createtime"].ToString();

                // Distinct creator names, each followed by a space: rows A, B, A give "A B ".
                string name = "";
                DataView dataView = memoItemTable.DefaultView;
                DataTable real_name_dt = dataView.ToTable(true, "real_name");
                for (int p = 0; p <= (real_name_dt.Rows.Count - 1); p++)
                {
                    name += real_name_dt.Rows[p]["real_name"].ToString() + " ";
                }

                string[] strs = tool.GetSplitString(":", memo);
                string number = strs[0];
                string chinese = strs[2];//第三段为中文名称
                string english = strs[1];

                // Special-hit images of this memo in client_photo_id order.
                string sqlPhoto = @" select photo,file_name,FTPUSERID,FTPPASSWORD,IMAGENAME,IMAGESAVETYPE,IMAGETYPE from  v_tj_clientphoto_spcailhit where reg_id = " + regID + " and memo = '" + memo.Replace("'", "''") + "'order by client_photo_id";
                DataTable photoTable = query.GetTable(sqlPhoto);

                if (photoTable.Rows.Count != 0)
                {
                    // Each special-hit image becomes its own row, with the image in Picture1 and
                    // Name, Number and ItemCol1 left DBNull.
                    for (int p1 = 0; p1 < (photoTable.Rows.Count); p1++)
                    {
                        autoFuJiaBiaoID++;
                        DataRow dr = dtPicture.NewRow();
                        dr["FuJiaBiaoID"] = autoFuJiaBiaoID;
                        dr["UserID"] = userid;
                        dr["IsShow"] = 1;
                        dr["BiaoName"] = number;
                        dr["Info1"] = "";
                        dr["Info2"] = english;
                        dr["Info3"] = chinese;
                        dr["Info4"] = time;
                        dr["Info5"] = name;

                        string storetype = string.Empty;
                        string loadtype = string.Empty;

                        byte[] buffer1 = null;
                        byte[] buffer2 = null;


                        storetype = photoTable.Rows[p1]["IMAGESAVETYPE"].ToString().Trim();
                        loadtype = photoTable.Rows[p1]["IMAGETYPE"].ToString().Trim();

                        string a2 = photoTable.Rows[p1]["file_name"].ToString().Trim();
                        string a3 = photoTable.Rows[p1]["FTPUSERID"].ToString().Trim();
                        string a4 = photoTable.Rows[p1]["FTPPASSWORD"].ToString().Trim();

                        string temp = photoTable.Rows[p1]["photo"].ToString().Trim();
                        if (temp != string.Empty)
                        {
                            buffer1 = (byte[])photoTable.Rows[p1]["photo"];
                        }

                        string error = string.Empty;

                        // ImageHelper receives store type, file name, image type, FTP user and
                        // password and the stored bytes, and reports failure through error; a
                        // non-empty error stores null.
                        buffer2 = ImageHelper.GetImageByType(storetype, a2, loadtype, a3, a4, buffer1, ref error);
                        if (error == string.Empty)
                        {
                            dr["Picture1"] = buffer2;
                        }
                        else
                        {
                            dr["Picture1"] = null;
                        }

                        if (dr["Picture1"] != null)
                        {
                            dtPicture.Rows.Add(dr);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // photoEnable turns false at the first image that ImageHelper reports an error
                    // for. The image row is built first (j = 0), so that drops all three rows of
                    // this memo group while earlier groups keep theirs.
                    bool photoEnable = true;
                    for (int j = 0; j < 3; j++)
                    {

                        autoFuJiaBiaoID++;
                        DataRow dr = dtPicture.NewRow();
                        dr["FuJiaBiaoID"] = autoFuJiaBiaoID;
                        dr["UserID"] = userid;
                        dr["IsShow"] = 1;
                        dr["BiaoName"] = number;
                        dr["Info1"] = "";
                        dr["Info2"] = english;
                        dr["Info3"] = chinese;
                        dr["Info4"] = time;
                        dr["Info5"] = name;
                        switch (j)
                        {
                            case 1:
                                dr["Name"] = "检查所见";
                                dr["ItemCol1"] = memoItemTable.Rows[0]["memo_sj"].ToString();
                                dr["Number"] = 0;
                                break;
                            case 2:
                                dr["Name"] = "诊断提示";
                                dr["ItemCol1"] = memoItemTable.Rows[0]["memo_jg"].ToString();
                                dr["Number"] = 0;
                                break;
                            case 0:
                                dr["Name"] = "检查图像";

                                string sqlPhoto1 = @"select photo,file_name,FTPUSERID,FTPPASSWORD,IMAGENAME,IMAGESAVETYPE,IMAGETYPE,pacs_hit from  v_tj_clientphoto_notspcailhit where reg_id = " + regID + " and memo = '" + memo.Replace("'", "''") + "'order by createtime desc";
                                DataTable photoTable1 = query.GetTable(sqlPhoto1);
                                // At most nine images, newest first, since only Picture1–Picture9
                                // exist.
                                int photoType = photoTable1.Rows.Count;
                                if (photoType > 9)
                                {
                                    photoType = 9;
                                }
                                //图片的性质是不用排序的，但其类型的数量是需要的 
                                dr["Number"] = photoType;
                                string storetype = string.Empty;
                                string loadtype = string.Empty;

                                byte[] buffer1 = null;
                                byte[] buffer2 = null;
                                for (int photoIndex = 0; photoIndex < photoType; photoIndex++)
                                {

                                    string picIndex = "Picture" + (photoIndex + 1);

                                    storetype = photoTable1.Rows[photoIndex]["IMAGESAVETYPE"].ToString().Trim();
                                    loadtype = photoTable1.Rows[photoIndex]["IMAGETYPE"].ToString().Trim();

                                    string a2 = photoTable1.Rows[photoIndex]["file_name"].ToString().Trim();
                                    string a3 = photoTable1.Rows[photoIndex]["FTPUSERID"].ToString().Trim();
                                    string a4 = photoTable1.Rows[photoIndex]["FTPPASSWORD"].ToString().Trim();

                                    string temp = photoTable1.Rows[photoIndex]["photo"].ToString().Trim();
                                    if (temp != string.Empty)
                                    {
                                        buffer1 = (byte[])photoTable1.Rows[photoIndex]["photo"];
                                    }

                                    string error = string.Empty;

                                    buffer2 = ImageHelper.GetImageByType(storetype, a2, loadtype, a3, a4, buffer1, ref error);
                                    if (error == string.Empty)
                                    {
                                        string pacsName1 = photoTable1.Rows[photoIndex]["pacs_hit"].ToString().Trim();
                                        // Images whose pacs_hit equals 特殊心电图 are rotated 90
                                        // degrees clockwise before being stored.
                                        if (pacsName1 == "特殊心电图")
                                        {

                                            System.Drawing.Image Oldimg1 = CommonAccess.imgConvert.ReturnGetImageByByte(buffer2);
                                            Oldimg1.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);

                                            buffer2 = CommonAccess.imgConvert.ReturnByteByImage(Oldimg1);

                                        }

                                        dr[picIndex] = buffer2;
                                    }
                                    else
                                    {
                                        dr[picIndex] = null;
                                        photoEnable = false;
                                        break;
                                    }


                                }
                                break;
                        }
                        //检测是哪种报告类型
                        if (photoEnable)
                        {
                            dtPicture.Rows.Add(dr);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Attachment builder used by CreateTjZjTable. For each memo group, ordered by TYPENUMBER,
        /// it looks for special-hit images whose PACS_HIT equals the memo's first part. When it
        /// finds some, every image becomes a row, and results holding several images expand into
        /// extra rows. Otherwise it falls back to the three-row layout of images, findings and
        /// diagnosis.
        /// </summary>
        public void SetPicture(int userid, int regID)
        {
            string sql = "select distinct memo,TYPENUMBER from tj_clientphoto  where reg_id = " + regID + " order by TYPENUMBER";
            DataTable memoTypeTable = query.GetTable(sql);
            Tools tool = new Tools();
            for (int i = 0; i < memoTypeTable.Rows.Count; i++)
            {
                string memo = memoTypeTable.Rows[i]["memo"].ToString();
                string itemSql = @"select a.createtime, a.memo_sj,a.memo_jg , b.real_name
                             from tj_clientphoto  a,jb_worker_lst  b             
                              where a.create_by = b.worker_id 
                                and reg_id = " + regID + " and a.memo = '" + memo.Replace("'", "''") + "'"
                                + " order by createtime desc";
                DataTable memoItemTable = query.GetTable(itemSql);

                // The query uses an inner join with jb_worker_lst. A memo whose creator has no
                // worker row gives no rows and is left out.
                if (memoItemTable.Rows.Count == 0)
                {
                    continue;
                }
                // Rows are newest first, so the time and the findings and diagnosis texts come
                // from the latest entry.
                string time = memoItemTable.Rows[0]["createtime"].ToString();

                string name = "";
                DataView dataView = memoItemTable.DefaultView;
                // ToTable(true, ...) keeps distinct names; each is followed by a space.
                DataTable real_name_dt = dataView.ToTable(true, "real_name");
                for (int p = 0; p <= (real_name_dt.Rows.Count - 1); p++)
                {
                    name += real_name_dt.Rows[p]["real_name"].ToString() + " ";
                }

                string[] strs = tool.GetSplitString(":", memo);
                string number = strs[0];
                string chinese = strs[2];//第三段为中文名称
                string english = strs[1];

                // The columns are aliased to dtPicture column names so each row can be copied
                // across later; the number part has its single quotes doubled.
                string sqlPhoto = string.Format(@" select 0 as FuJiaBiaoID,0 as userid,1 IsShow,PACS_HIT as BiaoName, 
                                    '' as Info1, Pacs_hit as Info2,Pacs_hit as Info3, t.CREATETIME as Info4,
                                    tt.real_name as Info5,t.memo_sj as ItemCol1,t.memo_jg as ItemCol2,
                                    t.photo as Picture1,t.file_name,t.ftpuserid,t.ftppassword,
                                     t.imagesavetype,t.imagetype,t.pacs_hit,t.client_photo_id,t.place
                                 from v_tj_clientphoto_spcailhit t inner join jb_worker_lst tt on t.modify_by = tt.worker_id
                                 where t.reg_id={0} and PACS_HIT='{1}' order by t.pacs_hit,t.client_photo_id  ", regID, number.Replace("'", "''"));
               
                DataTable photoTable = query.GetTable(sqlPhoto);
                string storetype = string.Empty;
                string loadtype = string.Empty;
                byte[] buffer1 = null;

                // Special-hit path: the rows of photoTable are expanded in place, then copied into
                // dtPicture.
                if (photoTable.Rows.Count != 0)
                {
                    for (int p1 = 0; p1 < photoTable.Rows.Count; p1++)
                    {

                        storetype = photoTable.Rows[p1]["IMAGESAVETYPE"].ToString().Trim();
                        loadtype = photoTable.Rows[p1]["IMAGETYPE"].ToString().Trim();

                        string a2 = photoTable.Rows[p1]["file_name"].ToString().Trim();
                        string a3 = photoTable.Rows[p1]["FTPUSERID"].ToString().Trim();
                        string a4 = photoTable.Rows[p1]["FTPPASSWORD"].ToString().Trim();

                        string temp = photoTable.Rows[p1]["Picture1"].ToString().Trim();
                        string pacs_hit = photoTable.Rows[p1]["PACS_HIT"].ToString().Trim();
                        if (temp != string.Empty)
                        {
                            buffer1 = (byte[])photoTable.Rows[p1]["Picture1"];
                        }

                        string error = string.Empty;
                        // ImageHelper may return several images for one stored entry; an empty
                        // list leaves the row as read.
                        List<byte[]> allByteData = ImageHelper.GetImageByTypeMulitWithHit(pacs_hit, storetype, a2, loadtype, a3, a4, buffer1, ref error);
                        if (error == string.Empty)
                        {
                            if (allByteData.Count == 0)
                            {

                            }
                            else
                            {
                                // One image replaces Picture1. With several, the first replaces
                                // Picture1 and each further image goes into a copy of the row
                                // inserted right after it, with p1 advanced past each copy so the
                                // outer loop does not process it again. Example: row 0 yielding
                                // three images becomes rows 0, 1 and 2, and the next original row
                                // is then at index 3.
                                if (allByteData.Count == 1)
                                {
                                    photoTable.Rows[p1]["Picture1"] = allByteData[0];
                                }
                                else
                                {
                                    //循环需要装入的图片
                                    for (int allDataIndex = 0; allDataIndex < allByteData.Count; allDataIndex++)
                                    {
                                        //判断循环第几次了
                                        if (allDataIndex == 0)
                                        {
                                            //如果是0就赋值
                                            photoTable.Rows[p1]["Picture1"] = allByteData[0];
                                        }
                                        else
                                        {
                                            //如果大于0次就复制已经存在的数据
                                            object[] temArrar = photoTable.Rows[p1].ItemArray;
                                            //创建表格
                                            DataRow changeData = photoTable.NewRow();
                                            //赋值当前值
                                            changeData.ItemArray = temArrar;
                                            //添加以下当前的数据
                                            photoTable.Rows.InsertAt(changeData, p1 + 1);
                                            //创建更新
                                            photoTable.AcceptChanges();
                                            //放入当前图片
                                            photoTable.Rows[p1 + 1]["Picture1"] = allByteData[allDataIndex];
                                            //表格加1次
                                            p1++;
                                        }

                                    }
                                }
                            }


                        }
                        else
                        {
                            // On error the row keeps the Picture1 value read from the view, so it
                            // is copied below only when that value is not DBNull.
                            string infoStr = photoTable.Rows[p1]["Info3"].ToString().Trim() + " 图片未获取," + error;
                        }
                    }

                    photoTable.AcceptChanges();

                    // Copies the rows into dtPicture. FuJiaBiaoID is the position within this
                    // group, starting at 1, not autoFuJiaBiaoID. Number is the row total after
                    // expansion, including rows later dropped for a DBNull Picture1.
                    for (int p1 = 0; p1 < photoTable.Rows.Count; p1++)
                    {
                        DataRow tempData = dtPicture.NewRow();
                        tempData["Number"] = photoTable.Rows.Count;
                        tempData["FuJiaBiaoID"] = p1 + 1;
                        tempData["UserID"] = userid;
                        tempData["IsShow"] = 1;
                        tempData["BiaoName"] = photoTable.Rows[p1]["BiaoName"].ToString().Trim();
                        tempData["Info1"] = "";
                        tempData["Info2"] = photoTable.Rows[p1]["Info2"].ToString().Trim();
                        tempData["Info3"] = photoTable.Rows[p1]["Info3"].ToString().Trim();
                        tempData["Info4"] = photoTable.Rows[p1]["Info4"].ToString().Trim();
                        tempData["Info5"] = photoTable.Rows[p1]["Info5"].ToString().Trim();
                        tempData["ItemCol1"] = photoTable.Rows[p1]["ItemCol1"].ToString().Trim();
                        tempData["ItemCol2"] = photoTable.Rows[p1]["ItemCol2"].ToString().Trim();
                        if (Convert.IsDBNull(photoTable.Rows[p1]["Picture1"]))
                        {
                        }
                        else
                        {
                            tempData["Picture1"] = (byte[])photoTable.Rows[p1]["Picture1"];
                            dtPicture.Rows.Add(tempData);
                        }


                    }
                }
                else
                {
                    // Fallback for memo groups without special-hit images. It matches the branch
                    // in SetPictureold but continues autoFuJiaBiaoID and reuses the variables
                    // declared above.
                    bool photoEnable = true;
                    for (int j = 0; j < 3; j++)
                    {

                        autoFuJiaBiaoID++;
                        DataRow dr = dtPicture.NewRow();
                        dr["FuJiaBiaoID"] = autoFuJiaBiaoID;
                        dr["UserID"] = userid;
                        dr["IsShow"] = 1;
                        dr["BiaoName"] = number;
                        dr["Info1"] = "";
                        dr["Info2"] = english;
                        dr["Info3"] = chinese;
                        dr["Info4"] = time;
                        dr["Info5"] = name;
                        switch (j)
                        {
                            case 1:
                                dr["Name"] = "检查所见";
                                dr["ItemCol1"] = memoItemTable.Rows[0]["memo_sj"].ToString();
                                dr["Number"] = 0;
                                break;
                            case 2:
                                dr["Name"] = "诊断提示";
                                dr["ItemCol1"] = memoItemTable.Rows[0]["memo_jg"].ToString();
                                dr["Number"] = 0;
                                break;
                            case 0:
                                dr["Name"] = "检查图像";

                                string sqlPhoto1 = @"select photo,file_name,FTPUSERID,FTPPASSWORD,IMAGENAME,IMAGESAVETYPE,IMAGETYPE,pacs_hit from  v_tj_clientphoto_notspcailhit where reg_id = " + regID + " and memo = '" + memo.Replace("'", "''") + "'order by createtime desc";
                                DataTable photoTable1 = query.GetTable(sqlPhoto1);
                                int photoType = photoTable1.Rows.Count;
                                // Capped at nine to match Picture1–Picture9.
                                if (photoType > 9)
                                {
                                    photoType = 9;
                                }
                                //图片的性质是不用排序的，但其类型的数量是需要的 
                                dr["Number"] = photoType;
                                storetype = string.Empty;
                                loadtype = string.Empty;

                                buffer1 = null;
                                byte[] buffer2 = null;
                                for (int photoIndex = 0; photoIndex < photoType; photoIndex++)
                                {

                                    string picIndex = "Picture" + (photoIndex + 1);

                                    storetype = photoTable1.Rows[photoIndex]["IMAGESAVETYPE"].ToString().Trim();
                                    loadtype = photoTable1.Rows[photoIndex]["IMAGETYPE"].ToString().Trim();

                                    string a2 = photoTable1.Rows[photoIndex]["file_name"].ToString().Trim();
                                    string a3 = photoTable1.Rows[photoIndex]["FTPUSERID"].ToString().Trim();
                                    string a4 = photoTable1.Rows[photoIndex]["FTPPASSWORD"].ToString().Trim();

                                    string temp = photoTable1.Rows[photoIndex]["photo"].ToString().Trim();
                                    if (temp != string.Empty)
                                    {
                                        buffer1 = (byte[])photoTable1.Rows[photoIndex]["photo"];
                                    }

                                    string error = string.Empty;

                                    buffer2 = ImageHelper.GetImageByType(storetype, a2, loadtype, a3, a4, buffer1, ref error);
                                    if (error == string.Empty)
                                    {
                                        string pacsName1 = photoTable1.Rows[photoIndex]["pacs_hit"].ToString().Trim();
                                        // Same rotation rule as in SetPictureold.
                                        if (pacsName1 == "特殊心电图")
                                        {

                                            System.Drawing.Image Oldimg1 = CommonAccess.imgConvert.ReturnGetImageByByte(buffer2);
                                            Oldimg1.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);

                                            buffer2 = CommonAccess.imgConvert.ReturnByteByImage(Oldimg1);

                                        }

                                        dr[picIndex] = buffer2;
                                    }
                                    else
                                    {
                                        dr[picIndex] = null;
                                        photoEnable = false;
                                        break;
                                    }


                                }
                                break;
                        }
                        //检测是哪种报告类型
                        if (photoEnable)
                        {
                            dtPicture.Rows.Add(dr);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }
    }
}
