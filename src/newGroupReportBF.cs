/*
 * Builds the data for a group health-check report as a DataSet with two tables: a one-row
 * Organization table and a long Values table, where each row carries a caption, a section ordinal
 * (PaiMing) and display codes for a report renderer. GetDataSet first calls IdInStr, which picks
 * the registration ids that match the date, age, class, sex, batch or group filters and writes
 * them to TT_REPORT_TEMP; it then sets the fanWai suffixes so that every later query is limited to
 * those ids. CreateAndfillValueTable then appends sections in a fixed order, each one switched on
 * by a constructor flag. Later sections read shared fields that earlier steps fill:
 * checkRegLstTable and canJianZhongRenShu from GetCanJianQingKuang3, illTable and illCheckTabel
 * from GetNIll, and ycTable and ycregLstTable from GetMYiChang2_State. valueID and xuhao are
 * running counters that every filler advances, and timestr collects the elapsed time of each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Common;
using System.Data.OracleClient;
using Websharp.Data;
using log4net;

namespace CheckUpBF
{
    /// <summary>
    /// 团体体检报告数据
    /// </summary>
    public class NewGroupReportBF
    {
        Tools tools;
        QueryBF query;
        OracleDataAccess oda;
        private string strCanJianZhongRenShu;
        /// <summary>
        /// Distinct cid count of registrations in the checked states, set by GetCanJianQingKuang3.
        /// It is written unchanged into ValueCol5 of every illness and abnormality ranking row,
        /// while ValueCol6 holds the per-item denominator.
        /// </summary>
        private int canJianZhongRenShu;
        private string batchIDStr;
        /// <summary>
        /// Upper limit on the rows GetNIll keeps in illTable. It is also emitted as Front1 and used
        /// in the illness captions.
        /// </summary>
        private int n;
        /// <summary>
        /// Upper limit on the rows the abnormality methods keep in ycTable. It is also used in the
        /// abnormality captions.
        /// </summary>
        private int m;
        /// <summary>
        /// Row count of modelTable, captured in the constructor and emitted as Front2 of the
        /// Organization row.
        /// </summary>
        private int numBeforeBase;
        /// <summary>
        /// Fixed report sections supplied by the caller: column 0 is the caption and column 1 the
        /// text. FillValueTable_model turns each row into a title row.
        /// </summary>
        private DataTable modelTable;
        /// <summary>
        /// Filled by GetNIll with at most n illnesses sorted by rate, highest first.
        /// GetNewHealthState adds age columns to it, and the advice, chart and name-list fillers
        /// read it, so GetNIll must run before any of them.
        /// </summary>
        public DataTable illTable;
        /// <summary>
        /// Abnormality ranking from whichever GetMYiChang variant ran last, sorted by rate and
        /// trimmed to m rows. The chart and the name list read it.
        /// </summary>
        private DataTable ycTable;
        /// <summary>
        /// Output table, created by CreateValueTable and filled row by row by the FillValueTable_
        /// methods.
        /// </summary>
        private DataTable valueTable;
        private int tjzrs;
        private int groupID;
        /// <summary>
        /// Section switches from the caller. Each flag enables one filler in
        /// CreateAndfillValueTable, and some also force a data-loading step that later sections
        /// depend on.
        /// </summary>
        private bool isCheckBase;
        private bool isMeal;
        private bool isIllList;
        private bool isIllAge;
        private bool isAdvice;
        private bool isZzt;
        private bool isZzt2;
        private bool isReglst;
        private bool isNocheck;
        private bool isIllPerson;
        private bool isAnalyse;
        /// <summary>
        /// Text of the first of the three analysis rows written by FillAnalyse.
        /// </summary>
        private string tjqkfxStr;
        /// <summary>
        /// For these six tables only column 0 is read, one phrase per row, and any of them may be
        /// null, in which case FillAnalyse skips that part.
        /// </summary>
        private DataTable menIllTable;
        private DataTable menIllresonTable;
        private DataTable womenIllTable;
        private DataTable womenIllresonTable;
        private DataTable menSumTable;
        private DataTable womenSumTable;
        private bool isYcList;
        private bool isYcZzt;
        private bool isYcPerson;
        /// <summary>
        /// An empty startDate means no date filter in IdInStr; otherwise startDate and endDate go
        /// to NewStatBF.GetComPerson, whose result is used as an id list.
        /// </summary>
        private string startDate;
        private string endDate;
        /// <summary>
        /// In IdInStr, -1 disables each bound. AgeDown is inclusive and AgeUp is exclusive, so 30
        /// and 40 select ages 30 to 39.
        /// </summary>
        private int AgeUp;
        private int AgeDown;
        /// <summary>
        /// -1 disables the class and sex filters in IdInStr.
        /// </summary>
        private int classID;
        private int sexID;
        /// <summary>
        /// Each timed step appends a label, the TimeSpan text and a newline to this string.
        /// </summary>
        public string timestr;//用来显示txt文件查看执行时间
        private string sqlBase = "select barcode as 体检号,get_group_all_name_by_id(GROUP_ID) as 团体名称,  name as 姓名,get_age_by_bir(birthday) as 年龄, sex_name as 性别,marriage_type_name as 婚否, meal_name as 套餐,reg_date as 登记日期,reg_check_time as 体检日期,check_state_name as 体检状态 from  v_new_reg_base where 1=1 ";
        private string ageStr;
        private string batchIDStr2;
        private string regIdInStr;//tj_regist中regID范围
        private string batchIdString;
        /// <summary>
        /// Null until IdInStr sets it to a reg_id restriction on TT_REPORT_TEMP. Every query that
        /// appends it must therefore run after IdInStr.
        /// </summary>
        private string fanWai;//内部范围
        /// <summary>
        /// Same restriction as fanWai, but qualified with the alias a. for the joined queries in
        /// GetRegList.
        /// </summary>
        private string fanWai2;//外部范围
        /// <summary>
        /// Key counter for Values rows. FillValueTable_model post-increments it from 0 and every
        /// later filler pre-increments it, so with three model rows the ids are 0, 1, 2 and the
        /// next row gets 4.
        /// </summary>
        private int valueID = 0;
        /// <summary>
        /// Section ordinal written to PaiMing. It starts at the model row count, and each section
        /// filler raises it once so that its rows share one ordinal.
        /// </summary>
        private int xuhao = 0;//序号
        /// <summary>
        /// Link table from report_m_iils_id to com_id, loaded once in the constructor and filtered
        /// in memory by GetNIll for illnesses of type "1".
        /// </summary>
        private DataTable report_m_iils_comsTable;
        /// <summary>
        /// One row per person and type-"1" illness who had the illness's combos checked, appended
        /// by GetNIll. GetNewHealthState uses it as the age-band denominator for illnesses that are
        /// not type 2.
        /// </summary>
        private DataTable illCheckTabel;
        /// <summary>
        /// Every illness result row in range, with cid, sex and age. It is the numerator source for
        /// the age breakdown and the source of the illness name lists.
        /// </summary>
        private DataTable illregLstTable;
        /// <summary>
        /// Registrations in range whose check_state_id is in the list used by GetCanJianQingKuang3.
        /// It is the base population for the age table, GetNIll and GetNewHealthState.
        /// </summary>
        private DataTable checkRegLstTable;
        /// <summary>
        /// Holds only the rows with check_result_flag_id = 2 from the last GetMYiChang2 or
        /// GetMYiChang2_State call.
        /// </summary>
        private DataTable ycregLstTable;//前n位异常写患病名单用到
        private string groupIDStr;
        private string sqlBaseCjqk = "select count(distinct cid) from v_fendavio_regid_sex where 1=1";
        /// <summary>
        /// Inserted verbatim into "ill_id in(...)", so it must be a non-empty, comma-separated list
        /// of numbers.
        /// </summary>
        private string illIds;
        /// <summary>
        /// Inserted verbatim into "yc_id in(...)" for both the ks and item views, so it must be a
        /// non-empty, comma-separated list of numbers.
        /// </summary>
        private string yiChangIds;
        private ILog log;

        /// <summary>
        /// 构造器
        /// </summary>
        public NewGroupReportBF(string groupIDStr, int groupID,  string batchIdString,
            int n, DataTable modelTable, bool isCheckBase, bool isMeal, bool isIllList, bool isIllAge,
            bool isAdvice, bool isZzt, bool isZzt2, bool isReglst, bool isNocheck, bool isIllPerson,
            bool isAnalyse, string tjqkfxStr, DataTable menIllTable, DataTable menIllresonTable, DataTable menSumTable,
            DataTable womenIllTable, DataTable womenIllresonTable, DataTable womenSumTable,
            bool isYcList, int m, bool isYczzt, bool isYcPersong, string startDate, string endDate, int AgeUp, int AgeDown, int classID, int sexID,
             string timestr, string illIds, string yiChangIds)
        {
            // One logger per declaring type; every SQL statement built here is logged at Info
            // level before it runs.
            log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            this.illIds = illIds;
            this.yiChangIds = yiChangIds;

            this.groupIDStr = groupIDStr;
            // These helpers are created per instance. oda is opened and closed explicitly around
            // each batch of temp-table writes.
            query = new QueryBF();
            tools = new Common.Tools();
            oda = new OracleDataAccess();

            this.n = n;
            // Read before any other use of modelTable, so modelTable must not be null.
            this.numBeforeBase = modelTable.Rows.Count;
            this.modelTable = modelTable;
            this.groupID = groupID;
            this.isAdvice = isAdvice;
            this.isCheckBase = isCheckBase;
            this.isIllAge = isIllAge;
            this.isIllList = isIllList;
            this.isIllPerson = isIllPerson;
            this.isMeal = isMeal;
            this.isNocheck = isNocheck;
            this.isReglst = isReglst;
            this.isZzt = isZzt;
            this.isZzt2 = isZzt2;
            this.isAnalyse = isAnalyse;
            this.tjqkfxStr = tjqkfxStr;
            this.menIllTable = menIllTable;
            this.menIllresonTable = menIllresonTable;
            this.womenIllTable = womenIllTable;
            this.womenIllresonTable = womenIllresonTable;
            this.menSumTable = menSumTable;
            this.womenSumTable = womenSumTable;
            this.isYcList = isYcList;//前m位异常情况统计排名

            this.m = m;
            this.isYcZzt = isYczzt;//常见异常患病情况
            this.isYcPerson = isYcPersong;//前m位异常人员名单
            this.startDate = startDate;
            this.endDate = endDate;
            this.AgeDown = AgeDown;
            this.AgeUp = AgeUp;
            this.sexID = sexID;
            this.classID = classID;
            this.batchIdString = batchIdString;
            // Loaded in full once, so GetNIll can filter it in memory for each illness instead of
            // querying again.
            report_m_iils_comsTable = query.GetTable("select * from report_m_iils_coms");
            // illCheckTabel must exist before GetNIll appends rows to it.
            createIllCheckTabel();//创建一个疾病人选择其中一个组合的临时表
            this.timestr = timestr;
        }

        /// <summary>
        /// Entry point. The calls must run in this order: IdInStr fills TT_REPORT_TEMP and sets
        /// fanWai, and setIllregLstTable and every section query depend on that. Returns the tables
        /// Organization and Values.
        /// </summary>
        public DataSet GetDataSet()
        {
        IdInStr();//得到regIdStr，再以regIdInStr为条件得到所有数据
        // Loads all illness results in range into illregLstTable. It is run before the sections
        // because the age breakdown and the name lists filter this table in memory.
        setIllregLstTable();

            DataSet ds = new DataSet();
            ds.Tables.Add(CreateAndFillTable1());
            // valueTable exists only after this call, so it is added to the DataSet second.
            CreateAndfillValueTable();
            ds.Tables.Add(valueTable);
            return ds;
        }

        /// <summary>
        /// 给Organizations填充数据
        /// </summary>
        /// <returns></returns>
        private DataTable CreateAndFillTable1()
        {
            // A single row with OrganizationID 1, the id that every Values row references.
            DataTable Organizations = new DataTable("Organization");
            Organizations.Columns.Add("OrganizationID", typeof(int));
            Organizations.Columns.Add("Front1", typeof(int));
            Organizations.Columns.Add("Front2", typeof(int));

            DataRow newRow = Organizations.NewRow();
            newRow["OrganizationID"] = 1;
            // n becomes Front1 and the model row count becomes Front2.
            newRow["Front1"] = n;
            newRow["Front2"] = numBeforeBase;

            Organizations.Rows.Add(newRow);
            return Organizations;
        }

        /// <summary>
        /// 创建并给Value表填充数据
        /// </summary>
        public void CreateAndfillValueTable()
        {
            // CreateValueTable must come first. The model rows are written next, which also sets
            // xuhao to the model row count so later sections are numbered after them.
            CreateValueTable();
            FillValueTable_model();
            DateTime dt1 = DateTime.Now;

            // When the base section is off, GetCanJianQingKuang3 still runs in the else branch,
            // because it sets checkRegLstTable and canJianZhongRenShu, which GetNIll, the age
            // breakdown and the rankings read.
            if (isCheckBase)
            {
                FillValueTable_CheckBase();
                // The age row reuses the ordinal that FillValueTable_CheckBase just raised, so it
                // appears in the same section.
                FillValueTable_Age();
            }
            else
            {
                DataTable dt = GetCanJianQingKuang3();
            }
            DateTime dt2 = DateTime.Now;
            TimeSpan ts = dt2 - dt1;
            int tsi =ts.Milliseconds;
            // ts.ToString() yields the TimeSpan's full text, such as 00:00:01.2340000, and the 毫秒
            // label is appended after it.
            timestr += "体检基本情况" + ts.ToString() + "毫秒\n";
            if (isMeal)
            {
                FillValueTable_Meal();
            }
            DateTime dt3 = DateTime.Now;
            TimeSpan ts3 = dt3 - dt2;
            int tsi3 = ts3.Milliseconds;
            timestr += "套餐" + ts3.ToString() + "毫秒\n";
            // The ranking list calls GetMYiChang2_State itself. When the list is off but the chart
            // or the name list is on, the call is still made so that ycTable and ycregLstTable are
            // filled.
            if (isYcList)
            {
                FillValueTable_ycList();
            }
            else
            {
                if (isYcZzt || isYcPerson)
                {
                    GetMYiChang2_State();
                }
            }
            DateTime dt11 = DateTime.Now;
            TimeSpan ts11 = dt11 - dt3;
            timestr += "异常列表" + ts11.ToString() + "毫秒\n";
            // Reads the ycTable field, so it relies on the step above having run.
            if (isYcZzt)//常见异常患病情况柱状图
            {
                FillValueTable_zzt2yc();
            }
            DateTime dt12 = DateTime.Now;
            TimeSpan ts12 = dt12 - dt11;
            int tsi12 = ts12.Milliseconds;
            timestr += "异常柱状图" + ts12.ToString() + "毫秒\n";
            if (isYcPerson)
            {
                FillValueTable_ycPerson();
            }
            DateTime dt13 = DateTime.Now;
            TimeSpan ts13 = dt13 - dt12;
            int tsi13 = ts13.Milliseconds;
            timestr += "异常名单" + ts13.ToString() + "毫秒\n";
            // Whenever any section that reads illTable or illCheckTabel is on, GetNIll runs, even
            // if the ranking list itself is off.
            if (isIllList)
            {
                FillValueTable_illList();

            }
            else
            {
                if (isIllAge || isAdvice || isZzt2 || isIllPerson)
                {
                    DataTable dt = GetNIll();
                }

            }
            DateTime dt4 = DateTime.Now;
            TimeSpan ts4 = dt4 - dt13;
            int tsi4 = ts4.Milliseconds;
            timestr += "疾病列表" + ts4.ToString() + "毫秒\n";
            // Needs illTable and illCheckTabel from GetNIll and illregLstTable from
            // setIllregLstTable.
            if (isIllAge)
            {
                FillValueTable_illAge();
            }
            DateTime dt5 = DateTime.Now;
            TimeSpan ts5 = dt5 - dt4;
            int tsi5 = ts5.Milliseconds;
            timestr += "疾病年龄分布" + ts5.ToString() + "毫秒\n";
            if (isAdvice)
            {
                FillValueTable_advice();
            }
            DateTime dt6 = DateTime.Now;
            TimeSpan ts6 = dt6 - dt5;
            int tsi6 = ts6.Milliseconds;
            timestr += "建议" + ts6.ToString() + "毫秒\n";
            if (isZzt2)
            {
                FillValueTable_zzt2();
            }
            DateTime dt6x = DateTime.Now;
            TimeSpan ts6x = dt6x - dt6;
            int tsi6x = ts6x.Milliseconds;
            timestr += "建议" + ts6x.ToString() + "毫秒\n";
            // This filler does not raise xuhao, so its rows carry the ordinal of the last section
            // that did.
            if (isIllPerson)
            {
                FillValueTable_illPerson2();
            }

            DateTime dt7 = DateTime.Now;
            TimeSpan ts7 = dt7 - dt6x;
            int tsi7 = ts7.Milliseconds;
            timestr += "疾病人名单" + ts7.ToString() + "毫秒\n";
            if (isReglst)
            {
                FillValueTable_reglst();
            }
            DateTime dt8 = DateTime.Now;
            TimeSpan ts8 = dt8 - dt7;
            int tsi8 = ts8.Milliseconds;
            timestr += "登记名单" + ts8.ToString() + "毫秒\n";
            if (isNocheck)
            {
                FillValueTable_nocheck();
            }
            DateTime dt9 = DateTime.Now;
            TimeSpan ts9 = dt9 - dt8;
            int tsi9 = ts9.Milliseconds;
            timestr += "未检人名单" + ts9.ToString() + "毫秒\n";
            // Adds three rows and raises xuhao once for each.
            if (isAnalyse)
            {
                FillAnalyse();
            }
            DateTime dt10 = DateTime.Now;
            TimeSpan ts10 = dt10 - dt9;
            int tsi10 = ts10.Milliseconds;
            timestr += "体检情况分析" + ts10.ToString() + "毫秒\n";
        }

        //写Value 表
        private void CreateValueTable()
        {
            // Columns the renderer reads: ValuesID as the key, CaptionName, PaiMing for section
            // order, ShowType1 and ShowType2 as display codes, IsStartOrEndTable as the position
            // code, Value1-15 as text cells and ValueColN as cells.
            valueTable = new DataTable("Values");
            valueTable.Columns.Add("ValuesID", typeof(int));//各任务的ID,主键，不可缺
            valueTable.Columns.Add("OrganizationID", typeof(int));
            valueTable.Columns.Add("CaptionName", typeof(string));//列名，不可缺
            valueTable.Columns.Add("PaiMing", typeof(int));
            valueTable.Columns.Add("IsShow", typeof(int));
            valueTable.Columns.Add("ShowType1", typeof(string));//什么样显示方式1为标题2为表格3为列表,不可缺
            valueTable.Columns.Add("ShowType2", typeof(string));//什么样显示方式1为标题2为表格3为列表,不可缺
            valueTable.Columns.Add("IsStartOrEndTable", typeof(string));//什么样显示方式1为标题2为表格3为列表,不可缺
            valueTable.Columns.Add("Value1", typeof(string));
            valueTable.Columns.Add("Value2", typeof(string));
            valueTable.Columns.Add("Value3", typeof(string));
            valueTable.Columns.Add("Value4", typeof(string));
            valueTable.Columns.Add("Value5", typeof(string));
            valueTable.Columns.Add("Value6", typeof(string));
            valueTable.Columns.Add("Value7", typeof(string));
            valueTable.Columns.Add("Value8", typeof(string));
            valueTable.Columns.Add("Value9", typeof(string));
            valueTable.Columns.Add("Value10", typeof(string));
            valueTable.Columns.Add("Value11", typeof(string));
            valueTable.Columns.Add("Value12", typeof(string));
            valueTable.Columns.Add("Value13", typeof(string));
            valueTable.Columns.Add("Value14", typeof(string));
            valueTable.Columns.Add("Value15", typeof(string));

            // There is no ValueCol3 and no ValueCol35 to ValueCol40. Any code that writes those
            // names would throw.
            valueTable.Columns.Add("ValueCol1", typeof(string));
            valueTable.Columns.Add("ValueCol2", typeof(string));
            // ValueCol4 is decimal, so the strings fillers assign to it must parse as numbers when
            // DataRow converts them.
            valueTable.Columns.Add("ValueCol4", typeof(decimal));
            valueTable.Columns.Add("ValueCol5", typeof(string));
            valueTable.Columns.Add("ValueCol6", typeof(string));
            valueTable.Columns.Add("ValueCol7", typeof(string));
            valueTable.Columns.Add("ValueCol8", typeof(string));//2014-8-28 改成字符型了
            valueTable.Columns.Add("ValueCol9", typeof(string));
            valueTable.Columns.Add("ValueCol10", typeof(string));
            valueTable.Columns.Add("ValueCol11", typeof(string));
            valueTable.Columns.Add("ValueCol12", typeof(string));
            valueTable.Columns.Add("ValueCol13", typeof(string));
            valueTable.Columns.Add("ValueCol14", typeof(string));
            valueTable.Columns.Add("ValueCol15", typeof(string));
            valueTable.Columns.Add("ValueCol16", typeof(string));
            valueTable.Columns.Add("ValueCol17", typeof(string));
            valueTable.Columns.Add("ValueCol18", typeof(string));
            valueTable.Columns.Add("ValueCol19", typeof(string));
            valueTable.Columns.Add("ValueCol20", typeof(string));
            valueTable.Columns.Add("ValueCol21", typeof(string));
            valueTable.Columns.Add("ValueCol22", typeof(string));
            valueTable.Columns.Add("ValueCol23", typeof(string));
            valueTable.Columns.Add("ValueCol24", typeof(string));
            valueTable.Columns.Add("ValueCol25", typeof(string));
            valueTable.Columns.Add("ValueCol26", typeof(string));
            valueTable.Columns.Add("ValueCol27", typeof(string));
            valueTable.Columns.Add("ValueCol28", typeof(string));
            valueTable.Columns.Add("ValueCol29", typeof(string));
            valueTable.Columns.Add("ValueCol30", typeof(string));
            valueTable.Columns.Add("ValueCol31", typeof(string));
            valueTable.Columns.Add("ValueCol32", typeof(string));
            valueTable.Columns.Add("ValueCol33", typeof(string));
            valueTable.Columns.Add("ValueCol34", typeof(string));

            // ValueCol42 to ValueCol47 are decimal too. FillValueTable_illAge writes the total
            // rates into them as strings, and DataRow converts them.
            valueTable.Columns.Add("ValueCol42", typeof(decimal));
            valueTable.Columns.Add("ValueCol43", typeof(decimal));
            valueTable.Columns.Add("ValueCol44", typeof(decimal));
            valueTable.Columns.Add("ValueCol45", typeof(decimal));
            valueTable.Columns.Add("ValueCol46", typeof(decimal));
            valueTable.Columns.Add("ValueCol47", typeof(decimal));
            // An integer count column used by the ring-chart rows of FillValueTable_zzt2 and
            // FillValueTable_zzt2yc.
            valueTable.Columns.Add("ValueCol41", typeof(int));
        }

        //给Value表写基础数据
        private void FillValueTable_model()
        {
            // Ordinals 1..k go to the k model rows, so the first generated section gets k+1.
            xuhao = modelTable.Rows.Count;

            for (int i = 0; i < modelTable.Rows.Count; i++)
            {
                DataRow newRow = valueTable.NewRow();
                // Post-increment: the model rows take ids 0 to k-1.
                newRow["ValuesID"] = valueID++;
                newRow["OrganizationID"] = 1;
                newRow["CaptionName"] = modelTable.Rows[i][0].ToString();
                newRow["PaiMing"] = i + 1;
                newRow["IsShow"] = 0;
                newRow["ShowType1"] = 1;
                newRow["ShowType2"] = 0;
                newRow["IsStartOrEndTable"] = 0;
                newRow["Value1"] =  modelTable.Rows[i][1].ToString();
                // The cover row's text is split on "#" and must yield at least four parts. Each
                // part has "@" removed and is trimmed into Value1 to Value4, and fewer parts
                // throw.
                if (modelTable.Rows[i][0].ToString() == "封面")
                {
                    string[] split = tools.GetSplitString("#", modelTable.Rows[i][1].ToString());//modeltable[i][1]是xml中fengmian一行的内容
                    newRow["Value1"] = split[0].ToString().Replace("@","").Trim();
                    newRow["Value2"] =split[1].ToString().Replace("@","").Trim();
                    newRow["Value3"] = split[2].ToString().Replace("@","").Trim();
                    newRow["Value4"] = split[3].ToString().Replace("@", "").Trim();
                }
                valueTable.Rows.Add(newRow);
            }
        }

        //给Value表填体检基本情况数据
        private void FillValueTable_CheckBase()
        {
            // Emits two rows under one ordinal: the summary sentence as a title row, and a table
            // row with counts and rates.
            DataTable canJianQingKuang = GetCanJianQingKuang3();
            DataRow canJianRow1 = valueTable.NewRow();
            // Unlike the model loop, the counter is raised before use, and xuhao is raised here to
            // open a new section.
            valueID++;
            xuhao++;
            canJianRow1["ValuesID"] = valueID;
            canJianRow1["OrganizationID"] = 1;
            canJianRow1["CaptionName"] = "体检基本情况";
            canJianRow1["PaiMing"] = xuhao;
            canJianRow1["IsShow"] = 1;
            canJianRow1["ShowType1"] = 1;
            canJianRow1["ShowType2"] = 0;
            canJianRow1["Value1"] = canJianQingKuang.Rows[0]["字符串"].ToString();
            canJianRow1["IsStartOrEndTable"] = 0;
            valueTable.Rows.Add(canJianRow1);

            DataRow canJianRow2 = valueTable.NewRow();
            valueID++;
            canJianRow2["ValuesID"] = valueID;
            canJianRow2["OrganizationID"] = 1;
            canJianRow2["CaptionName"] = "体检基本情况";
            // Same ordinal as the summary row, because the table belongs to the same section.
            canJianRow2["PaiMing"] = xuhao;
            canJianRow2["IsShow"] = 1;
            canJianRow2["ShowType1"] = 2;
            canJianRow2["ShowType2"] = 1;
            // The position code 1 (first row) is fixed here because this table has exactly one
            // data row after the summary.
            canJianRow2["IsStartOrEndTable"] = 1;
            canJianRow2["Value1"] = canJianQingKuang.Rows[0]["应检总人数男"].ToString();
            canJianRow2["Value2"] = canJianQingKuang.Rows[0]["应检总人数女"].ToString();
            canJianRow2["Value3"] = canJianQingKuang.Rows[0]["参检总人数男"].ToString();
            canJianRow2["Value4"] = canJianQingKuang.Rows[0]["参检总人数女"].ToString();
            canJianRow2["Value5"] = canJianQingKuang.Rows[0]["体检率男"].ToString();
            canJianRow2["Value6"] = canJianQingKuang.Rows[0]["体检率女"].ToString();
            // Value7 and Value11 are left empty; the other cells follow the column order of the
            // table returned by GetCanJianQingKuang3.
            canJianRow2["Value7"] = "";
            canJianRow2["Value8"] = canJianQingKuang.Rows[0]["应检总人数"].ToString();
            canJianRow2["Value9"] = canJianQingKuang.Rows[0]["参检总人数"].ToString();
            canJianRow2["Value10"] = canJianQingKuang.Rows[0]["总体检率"].ToString();
            canJianRow2["Value11"] = "";

            valueTable.Rows.Add(canJianRow2);
        }

        //显示年龄特征
        private void FillValueTable_Age()
        {
            //年龄特征
            DataTable nianLingTeZheng = GetNianLingTeZhen();
            // Reads rows 0, 1 and 2 (men, women, total) of GetNianLingTeZhen by fixed column
            // names. kh_age_group_m must therefore contain exactly the ranges 0-29, 30-39, 40-49,
            // 50-59, 60-69 and 70-120, or the column lookups throw.
            DataRow nianLingTeZhengRow = valueTable.NewRow();
            valueID++;
            nianLingTeZhengRow["ValuesID"] = valueID;
            nianLingTeZhengRow["OrganizationID"] = 1;
            nianLingTeZhengRow["CaptionName"] = "体检基本情况";
            nianLingTeZhengRow["PaiMing"] = xuhao;
            nianLingTeZhengRow["IsShow"] = 1;
            nianLingTeZhengRow["ShowType1"] = 2;
            nianLingTeZhengRow["ShowType2"] = 2;
            nianLingTeZhengRow["IsStartOrEndTable"] = 0;
            nianLingTeZhengRow["ValueCol1"] = nianLingTeZheng.Rows[0]["0至29"].ToString();
            nianLingTeZhengRow["ValueCol2"] = nianLingTeZheng.Rows[0]["30至39"].ToString();
            // ValueCol4 is the decimal column, hence the explicit conversion for this one cell.
            nianLingTeZhengRow["ValueCol4"] = Convert.ToDecimal(nianLingTeZheng.Rows[0]["40至49"]);
            nianLingTeZhengRow["ValueCol5"] = nianLingTeZheng.Rows[0]["50至59"].ToString();
            nianLingTeZhengRow["ValueCol6"] = nianLingTeZheng.Rows[0]["60至69"].ToString();
            nianLingTeZhengRow["ValueCol7"] = nianLingTeZheng.Rows[0]["70至120"].ToString();
            // The second row (women) goes to ValueCol8-13, and the third (total) to ValueCol14-19.
            nianLingTeZhengRow["ValueCol8"] = nianLingTeZheng.Rows[1]["0至29"].ToString();
            nianLingTeZhengRow["ValueCol9"] = nianLingTeZheng.Rows[1]["30至39"].ToString();
            nianLingTeZhengRow["ValueCol10"] = nianLingTeZheng.Rows[1]["40至49"].ToString();
            nianLingTeZhengRow["ValueCol11"] = nianLingTeZheng.Rows[1]["50至59"].ToString();
            nianLingTeZhengRow["ValueCol12"] = nianLingTeZheng.Rows[1]["60至69"].ToString();
            nianLingTeZhengRow["ValueCol13"] = nianLingTeZheng.Rows[1]["70至120"].ToString();
            nianLingTeZhengRow["ValueCol14"] = nianLingTeZheng.Rows[2]["0至29"].ToString();
            nianLingTeZhengRow["ValueCol15"] = nianLingTeZheng.Rows[2]["30至39"].ToString();
            nianLingTeZhengRow["ValueCol16"] = nianLingTeZheng.Rows[2]["40至49"].ToString();
            nianLingTeZhengRow["ValueCol17"] = nianLingTeZheng.Rows[2]["50至59"].ToString();
            nianLingTeZhengRow["ValueCol18"] = nianLingTeZheng.Rows[2]["60至69"].ToString();
            nianLingTeZhengRow["ValueCol19"] = nianLingTeZheng.Rows[2]["70至120"].ToString();

            valueTable.Rows.Add(nianLingTeZhengRow);
        }

        //给Value表填套餐数据
        private void FillValueTable_Meal()
        {
            // One ordinal for the whole meal section; each category row from GetCheckCom2 becomes
            // one table row.
            xuhao++;

            //体检套餐内容
            DataTable checkCom = GetCheckCom2();
            for (int j = 0; j < checkCom.Rows.Count; j++)
            {
                DataRow newRow8 = valueTable.NewRow();
                valueID++;
                newRow8["ValuesID"] = valueID;
                newRow8["OrganizationID"] = 1;
                newRow8["CaptionName"] = "服务套餐内容";
                newRow8["PaiMing"] = xuhao;
                newRow8["IsShow"] = 1;
                newRow8["ShowType1"] = 2;
                newRow8["ShowType2"] = 3;
                // GetIsStartOrEndTable marks the first and last rows so the renderer can open and
                // close the table.
                newRow8["IsStartOrEndTable"] = GetIsStartOrEndTable(checkCom.Rows.Count, j);
                newRow8["Value1"] = checkCom.Rows[j][0].ToString();
                newRow8["Value2"] = checkCom.Rows[j][1].ToString();
                newRow8["Value3"] = "";
                valueTable.Rows.Add(newRow8);
            }
        }

        //给Value表填单位前N位疾病情况统计排名
        private void FillValueTable_illList()
        {
            // Besides returning the rows, GetNIll sets illTable and appends to illCheckTabel,
            // which later sections use.
            xuhao++;
            DataTable nIll = GetNIll();

            for (int r = 0; r < nIll.Rows.Count; r++)
            {
                DataRow newRow19 = valueTable.NewRow();
                valueID++;
                newRow19["ValuesID"] = valueID;
                newRow19["OrganizationID"] = 1;
                newRow19["CaptionName"] = "单位前" + n + "位疾病情况统计排名";
                newRow19["PaiMing"] = xuhao;
                newRow19["IsShow"] = 1;
                newRow19["ShowType1"] = 3;
                newRow19["ShowType2"] = 4;
                newRow19["IsStartOrEndTable"] = GetIsStartOrEndTable(nIll.Rows.Count, r);
                // The rank is written as 1-based, and the list is already sorted by rate, highest
                // first.
                newRow19["ValueCol1"] = r + 1;//序号
                newRow19["ValueCol2"] = nIll.Rows[r]["疾病名称"].ToString();
                newRow19["ValueCol4"] = nIll.Rows[r]["患病人数"].ToString();
                // The overall checked-person count. ValueCol6 holds the illness's own denominator,
                // which differs for type-"1" illnesses.
                newRow19["ValueCol5"] = canJianZhongRenShu;
                newRow19["ValueCol6"] = nIll.Rows[r]["实际体检人数"].ToString();
                newRow19["ValueCol7"] = nIll.Rows[r]["患病率"].ToString();
                newRow19["ValueCol8"] = "";
                newRow19["ValueCol9"] = nIll.Rows[r]["同类人群患病率"].ToString();
                newRow19["ValueCol10"] = nIll.Rows[r]["男性患病人数"].ToString();
                newRow19["ValueCol11"] = nIll.Rows[r]["男性实际参检人数"].ToString();
                newRow19["ValueCol12"] = nIll.Rows[r]["男性患病率"].ToString();
                newRow19["ValueCol13"] = nIll.Rows[r]["女性患病人数"].ToString();
                newRow19["ValueCol14"] = nIll.Rows[r]["女性实际参检人数"].ToString();
                newRow19["ValueCol15"] = nIll.Rows[r]["女性患病率"].ToString();
                valueTable.Rows.Add(newRow19);
            }
        }

        //给Value表填疾病年龄性别的分布
        private void FillValueTable_illAge()
        {
            // GetNewHealthState adds the age columns to illTable and returns it, so the column
            // names read below must match the ones it builds from kh_age_group_m.
            xuhao++;
            DataTable dt = GetNewHealthState();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow newRow28 = valueTable.NewRow();
                valueID++;
                newRow28["ValuesID"] = valueID;
                newRow28["OrganizationID"] = 1;
                newRow28["CaptionName"] = "疾病年龄性别的分布";
                newRow28["PaiMing"] = xuhao;
                newRow28["IsShow"] = 1;
                newRow28["ShowType1"] = 2;
                newRow28["ShowType2"] = 5;
                newRow28["IsStartOrEndTable"] = GetIsStartOrEndTable(dt.Rows.Count, i);
                newRow28["ValueCol1"] = i + 1;
                newRow28["ValueCol2"] = dt.Rows[i]["疾病名称"].ToString();
                newRow28["ValueCol4"] = dt.Rows[i]["患病人数"].ToString();
                newRow28["ValueCol5"] = dt.Rows[i]["男0至29"].ToString();
                newRow28["ValueCol6"] = dt.Rows[i]["女0至29"].ToString();
                newRow28["ValueCol7"] = dt.Rows[i]["男30至39"].ToString();
                newRow28["ValueCol8"] = dt.Rows[i]["女30至39"].ToString();
                newRow28["ValueCol9"] = dt.Rows[i]["男40至49"].ToString();
                newRow28["ValueCol10"] = dt.Rows[i]["女40至49"].ToString();
                newRow28["ValueCol11"] = dt.Rows[i]["男50至59"].ToString();
                newRow28["ValueCol12"] = dt.Rows[i]["女50至59"].ToString();
                newRow28["ValueCol13"] = dt.Rows[i]["男60至69"].ToString();
                newRow28["ValueCol14"] = dt.Rows[i]["女60至69"].ToString();
                newRow28["ValueCol15"] = dt.Rows[i]["男70至120"].ToString();
                newRow28["ValueCol16"] = dt.Rows[i]["女70至120"].ToString();
                newRow28["ValueCol17"] = dt.Rows[i]["总0至29"].ToString();
                newRow28["ValueCol18"] = dt.Rows[i]["总30至39"].ToString();
                newRow28["ValueCol19"] = dt.Rows[i]["总40至49"].ToString();
                newRow28["ValueCol20"] = dt.Rows[i]["总50至59"].ToString();
                newRow28["ValueCol21"] = dt.Rows[i]["总60至69"].ToString();
                newRow28["ValueCol22"] = dt.Rows[i]["总70至120"].ToString();
                newRow28["ValueCol23"] = dt.Rows[i]["男0至29率"].ToString();
                newRow28["ValueCol24"] = dt.Rows[i]["男30至39率"].ToString();
                newRow28["ValueCol25"] = dt.Rows[i]["男40至49率"].ToString();
                newRow28["ValueCol26"] = dt.Rows[i]["男50至59率"].ToString();
                newRow28["ValueCol27"] = dt.Rows[i]["男60至69率"].ToString();
                newRow28["ValueCol28"] = dt.Rows[i]["男70至120率"].ToString();
                newRow28["ValueCol29"] = dt.Rows[i]["女0至29率"].ToString();
                newRow28["ValueCol30"] = dt.Rows[i]["女30至39率"].ToString();
                newRow28["ValueCol31"] = dt.Rows[i]["女40至49率"].ToString();
                newRow28["ValueCol32"] = dt.Rows[i]["女50至59率"].ToString();
                newRow28["ValueCol33"] = dt.Rows[i]["女60至69率"].ToString();
                newRow28["ValueCol34"] = dt.Rows[i]["女70至120率"].ToString();
                // The total rates go into the decimal columns ValueCol42-47, while the sex rates
                // go into text columns.
                newRow28["ValueCol42"] = dt.Rows[i]["总0至29率"].ToString();
                newRow28["ValueCol43"] = dt.Rows[i]["总30至39率"].ToString();
                newRow28["ValueCol44"] = dt.Rows[i]["总40至49率"].ToString();
                newRow28["ValueCol45"] = dt.Rows[i]["总50至59率"].ToString();
                newRow28["ValueCol46"] = dt.Rows[i]["总60至69率"].ToString();
                newRow28["ValueCol47"] = dt.Rows[i]["总70至120率"].ToString();
                valueTable.Rows.Add(newRow28);
            }
        }

        //给Value表填常见病整体防治建议
        private void FillValueTable_advice()
        {
            xuhao++;
            // Advice text for every illness is loaded once and matched in memory by
            // report_m_iils_id equal to the ill_id in illTable.
            DataTable ill_advice = query.GetTable("select report_m_iils_id, memo from report_m_iils");
            // illTable must already be set by GetNIll, which CreateAndfillValueTable ensures
            // whenever isAdvice is on.
            DataTable nillTable = illTable;
            for (int i = 0; i < nillTable.Rows.Count; i++)
            {
                int reportid = Convert.ToInt32(nillTable.Rows[i]["ill_id"]);
                string nameStr = nillTable.Rows[i]["疾病名称"].ToString();

                DataRow[] drAdvice = ill_advice.Select("report_m_iils_id = " + reportid);

                // Illnesses with no advice row or an empty memo are skipped. The number uses i +
                // 1, so if the second of three illnesses has no memo, the rows read "1." and "3.".
                if (drAdvice.Length == 0)
                {
                    continue;
                }

                string adviceStr =  drAdvice[0]["memo"].ToString();
                if (adviceStr == "")
                {
                    continue;
                }
                DataRow newRow21 = valueTable.NewRow();
                valueID++;
                newRow21["ValuesID"] = valueID;
                newRow21["OrganizationID"] = 1;
                newRow21["CaptionName"] = "常见病整体防治建议";
                newRow21["PaiMing"] = xuhao;
                newRow21["IsShow"] = 1;
                newRow21["ShowType1"] = 1;
                newRow21["ShowType2"] = 0;
                newRow21["IsStartOrEndTable"] = 0;
                newRow21["Value1"] = (i + 1) + "." + nameStr + ": " + adviceStr;
                valueTable.Rows.Add(newRow21);
            }
        }

        //显示常见疾病患病人数及比较这个大变
        private void FillValueTable_zztHead()
        {
            // Adds one heading row with an empty ShowType1 and no position code.
            xuhao++;
            DataRow newRow22 = valueTable.NewRow();
            valueID++;
            newRow22["ValuesID"] = valueID;
            newRow22["OrganizationID"] = 1;
            newRow22["CaptionName"] = "常见疾病患病人数及比较";
            newRow22["PaiMing"] = xuhao;
            newRow22["IsShow"] = 1;
            newRow22["ShowType1"] = "";
            valueTable.Rows.Add(newRow22);
        }

        //显示常见疾病患病人数及比较--柱状图(竖着的柱状图)这部分废弃
        private void FillValueTable_zzt()
        {
            // Emits five chart rows per illness (total, ill, healthy, rate and reference rate)
            // under one caption that also states the numbers.
            xuhao++;
            DataTable ill = illTable;
            for (int i = 0; i < ill.Rows.Count; i++)
            {
                string nameStr = ill.Rows[i]["疾病名称"].ToString();
                int ill_num = Convert.ToInt32(ill.Rows[i]["患病人数"]);
                int canjian_num = Convert.ToInt32(ill.Rows[i]["实际体检人数"]);
                decimal illRate = Convert.ToDecimal(ill.Rows[i]["患病率"]);
                // The reference rate must convert to decimal, so a non-numeric sicken_rate throws
                // here.
                decimal hengxiang = Convert.ToDecimal(ill.Rows[i]["同类人群患病率"]);

                string zhuzhaungCaption = nameStr + ":" + "患病人数" + ill_num + ", " + "参检总人数" + canjian_num + ", " + "患病率" + illRate + ".";

                for (int j = 0; j < 5; j++)
                {
                    DataRow newRow23 = valueTable.NewRow();
                    valueID++;
                    newRow23["ValuesID"] = valueID;
                    newRow23["OrganizationID"] = 1;
                    newRow23["CaptionName"] = zhuzhaungCaption;
                    newRow23["PaiMing"] = xuhao;
                    newRow23["IsShow"] = 1;
                    newRow23["ShowType1"] = 4;
                    newRow23["ShowType2"] = 0;
                    // With five rows, GetIsStartOrEndTable yields 1, 0, 0, 0, 2.
                    newRow23["IsStartOrEndTable"] = GetIsStartOrEndTable(5, j);

                    switch (j)
                    {
                        case 0:
                            newRow23["ValueCol2"] = "参检总人数";
                            newRow23["ValueCol4"] = canjian_num;
                            break;
                        case 1:
                            newRow23["ValueCol2"] = "患病人数";
                            newRow23["ValueCol4"] = ill_num;
                            break;
                        case 2:
                            newRow23["ValueCol2"] = "正常人数";
                            // The healthy count is derived: for example, 120 checked and 30 ill
                            // gives 90.
                            newRow23["ValueCol4"] = canjian_num - ill_num;
                            break;
                        case 3:
                            newRow23["ValueCol2"] = "患病率";
                            newRow23["ValueCol4"] = illRate;
                            break;
                        case 4:
                            newRow23["ValueCol2"] = "同类人群患病率";
                            newRow23["ValueCol4"] = hengxiang;
                            break;
                    }

                    valueTable.Rows.Add(newRow23);
                }
            }
        }
        //显示常见疾病患病人数及比较--圆环图
        private void FillValueTable_zzt2()
        {
            // One ring-chart row per illness in illTable: the name in ValueCol2 and the patient
            // count in the integer ValueCol41.
            xuhao++;
            DataTable ill = illTable;
            for (int i = 0; i < ill.Rows.Count; i++)
            {
                string nameStr = ill.Rows[i]["疾病名称"].ToString();
                int ill_num = Convert.ToInt32(ill.Rows[i]["患病人数"]);

                DataRow newRow23 = valueTable.NewRow();
                valueID++;
                newRow23["ValuesID"] = valueID;
                newRow23["OrganizationID"] = 1;
                newRow23["CaptionName"] = "常见疾病患病人数及比较";
                newRow23["PaiMing"] = xuhao;
                newRow23["IsShow"] = 1;
                newRow23["ShowType1"] = 4;
                newRow23["ShowType2"] = 2;
                newRow23["IsStartOrEndTable"] = 0;
                newRow23["ValueCol2"] = nameStr;
                newRow23["ValueCol41"] = ill_num;
                valueTable.Rows.Add(newRow23);
            }
        }

        //给Value表填登记名单
        private void FillValueTable_reglst()
        {
            // One table row per registration in range, with cells in the column order of
            // GetRegList.
            xuhao++;
            DataTable reglist = GetRegList();
            for (int i = 0; i < reglist.Rows.Count; i++)
            {
                DataRow newRow24 = valueTable.NewRow();
                valueID++;
                newRow24["ValuesID"] = valueID;
                newRow24["OrganizationID"] = 1;
                newRow24["CaptionName"] = "所有登记人员名单";
                newRow24["PaiMing"] = xuhao;
                newRow24["IsShow"] = 1;
                newRow24["ShowType1"] = 2;
                newRow24["ShowType2"] = 7;
                newRow24["IsStartOrEndTable"] = GetIsStartOrEndTable(reglist.Rows.Count, i);
                newRow24["Value1"] = reglist.Rows[i]["体检号"].ToString();
                // The employee number is not available here and stays empty.
                newRow24["Value2"] = "";//工号
                newRow24["Value3"] = reglist.Rows[i]["姓名"].ToString();
                newRow24["Value4"] = reglist.Rows[i]["年龄"].ToString();
                newRow24["Value5"] = reglist.Rows[i]["性别"].ToString();
                newRow24["Value6"] = reglist.Rows[i]["婚否"].ToString();
                newRow24["Value7"] = reglist.Rows[i]["套餐"].ToString();
                newRow24["Value8"] = reglist.Rows[i]["登记日期"].ToString();
                newRow24["Value9"] = reglist.Rows[i]["体检日期"].ToString();
                newRow24["Value10"] = reglist.Rows[i]["体检状态"].ToString();
                valueTable.Rows.Add(newRow24);
            }
        }

        //给Value表填未检人名单
        private void FillValueTable_nocheck()
        {
            // One row per registration still waiting or in progress, as returned by
            // GetNotCheckAndInCheck.
            xuhao++;
            DataTable nocheck = GetNotCheckAndInCheck();
            for (int i = 0; i < nocheck.Rows.Count; i++)
            {
                DataRow newRow25 = valueTable.NewRow();
                valueID++;
                newRow25["ValuesID"] = valueID;
                newRow25["OrganizationID"] = 1;
                newRow25["CaptionName"] = "未检人员名单";
                newRow25["PaiMing"] = xuhao;
                newRow25["IsShow"] = 1;
                newRow25["ShowType1"] = 2;
                newRow25["ShowType2"] = 8;
                newRow25["IsStartOrEndTable"] = GetIsStartOrEndTable(nocheck.Rows.Count, i);
                newRow25["Value1"] = nocheck.Rows[i]["体检号"].ToString();
                newRow25["Value2"] = "";
                newRow25["Value3"] = nocheck.Rows[i]["姓名"].ToString();
                newRow25["Value4"] = nocheck.Rows[i]["年龄"].ToString();
                newRow25["Value5"] = nocheck.Rows[i]["性别"].ToString();
                newRow25["Value6"] = nocheck.Rows[i]["婚否"].ToString();
                newRow25["Value7"] = nocheck.Rows[i]["套餐"].ToString();
                newRow25["Value8"] = nocheck.Rows[i]["登记日期"].ToString();
                newRow25["Value9"] = nocheck.Rows[i]["体检状态"].ToString();
                // Filled only for rows in the in-progress state; the other rows carry null, which
                // ToString turns into an empty cell.
                newRow25["Value10"] = nocheck.Rows[i]["未检项目"].ToString();
                valueTable.Rows.Add(newRow25);
            }
        }

        //给Value表填体检情况分析
        private void FillAnalyse()
        {
            // Builds the men's paragraph: the illness names joined by "、", passed through
            // tools.cutTail, then "等。"; then the numbered reasons "(1)…(2)…"; then each summary
            // line after a CRLF.
            string sickStr = "";
            if (menIllTable != null)
            {
                if (menIllTable.Rows.Count > 0)
                {
                    sickStr += "男性体检中检出的疾病集中在";
                }
                for (int i = 0; i < menIllTable.Rows.Count; i++)
                {
                    sickStr += menIllTable.Rows[i][0].ToString();
                    sickStr += "、";
                }
            }
            if (menIllTable != null && menIllTable.Rows.Count > 0)
            {
                sickStr = tools.cutTail(sickStr);
                sickStr += "等。";
            }

            // Each reason is prefixed with its 1-based number in parentheses, with no separator
            // between items, for example "(1)饮食(2)运动".
            if (menIllresonTable != null)
            {
                if (menIllresonTable.Rows.Count > 0)
                {
                    sickStr += "这些疾病主要与以下因素有关：";
                }
                for (int i = 0; i < menIllresonTable.Rows.Count; i++)
                {
                    string str = menIllresonTable.Rows[i][0].ToString();
                    sickStr += "(" + (i + 1) + ")" + str;
                }
            }
            if (menSumTable != null)
            {
                for (int i = 0; i < menSumTable.Rows.Count; i++)
                {
                    sickStr += "\r\n" + menSumTable.Rows[i][0].ToString();
                }
            }

            string sickStr2 = "";
            // The women's paragraph is assembled the same way from the three women tables.
            if (womenIllTable != null)
            {
                if (womenIllTable.Rows.Count > 0)
                {
                    sickStr2 += "女性体检中检出的疾病集中在";
                }
                for (int i = 0; i < womenIllTable.Rows.Count; i++)
                {
                    sickStr2 += womenIllTable.Rows[i][0].ToString();
                    sickStr2 += "、";
                }
                if (womenIllTable.Rows.Count > 0)
                {
                    sickStr2 = tools.cutTail(sickStr2);
                    sickStr2 += "等。";
                }
            }
            if (womenIllresonTable != null)
            {
                if (womenIllresonTable.Rows.Count > 0)
                {
                    sickStr2 += "这些疾病主要与以下因素有关：";
                }
                for (int i = 0; i < womenIllresonTable.Rows.Count; i++)
                {
                    string str = womenIllresonTable.Rows[i][0].ToString();
                    sickStr2 += "(" + (i + 1) + ")" + str;
                }
            }
            if (womenSumTable != null)
            {
                for (int i = 0; i < womenSumTable.Rows.Count; i++)
                {
                    sickStr2 += "\r\n" + womenSumTable.Rows[i][0].ToString();
                }
            }
            //添加体检情况分析：包括体检基本情况, 男女检出疾病情况
            for (int i = 1; i <= 3; i++)
            {
                xuhao++;
                DataRow newRow32 = valueTable.NewRow();
                valueID++;
                newRow32["ValuesID"] = valueID;
                newRow32["OrganizationID"] = 1;
                newRow32["CaptionName"] = "体检情况分析";
                newRow32["PaiMing"] = xuhao;
                newRow32["IsShow"] = 1;
                newRow32["ShowType1"] = 1;
                newRow32["ShowType2"] = 0;
                newRow32["IsStartOrEndTable"] = 0;
                switch (i)
                {
                    case 1:
                        newRow32["Value1"] = tjqkfxStr;
                        break;
                    case 2:
                        newRow32["Value1"] = sickStr;
                        break;
                    case 3:
                        newRow32["Value1"] = sickStr2;
                        break;
                }
                valueTable.Rows.Add(newRow32);
            }
        }

        //得到体检情况
        public DataTable GetCanJianQingKuang3()
        {
            // Counts people from the registrations in TT_REPORT_TEMP, overall and by sex. It
            // stores the checked subset in checkRegLstTable and its count in canJianZhongRenShu,
            // and returns a one-row table with counts, rates and a summary sentence.
            DateTime dt1 = DateTime.Now;

            // Relies on TT_REPORT_TEMP having been filled by IdInStr for this report.
            string sqlRegDateBase = "select * from v_fendavio_regid_sex where reg_id in (select reg_id from TT_REPORT_TEMP)";
            log.Info("sql语句：" + sqlRegDateBase);
            DataTable regDateBase = query.GetTable(sqlRegDateBase);
            // People are counted by distinct cid, so a person with several registrations in range
            // counts once.
            int djzrs = query.getCountDistinct(regDateBase, "cid");
            DataTable menRegDateBase = query.GetCondisonTable(regDateBase, "sex_id = 1");
            int menDJZRS = query.getCountDistinct(menRegDateBase, "cid");
            DataTable womenRegDateBase = query.GetCondisonTable(regDateBase, "sex_id = 2");
            int womenDJZRS = query.getCountDistinct(womenRegDateBase, "cid");
            // The checked subset is stored in a field, because the age table, GetNIll and
            // GetNewHealthState all use it as their base population.
            checkRegLstTable = query.GetCondisonTable(regDateBase, "check_state_id in(3,4,48,49,56)");
            canJianZhongRenShu = query.getCountDistinct(checkRegLstTable, "cid");
            DataTable cantj_menRegDateBase = query.GetCondisonTable(checkRegLstTable, "sex_id = 1");
            int cantj_menDJZRS = query.getCountDistinct(cantj_menRegDateBase, "cid");
            DataTable cantj_womenRegDateBase = query.GetCondisonTable(checkRegLstTable, "sex_id = 2");
            int cantj_womenDJZRS = query.getCountDistinct(cantj_womenRegDateBase, "cid");


            DateTime dt2 = DateTime.Now;
            TimeSpan ts2 = dt2 - dt1;
            timestr += "体检基本情况sql" + ts2.ToString()+"毫秒\n";

            string canJianQingKuangStr = "";

            canJianQingKuangStr += "登记人数" + djzrs + ",";
            canJianQingKuangStr += "其中男性" + menDJZRS + "人,";
            canJianQingKuangStr += "女性" + womenDJZRS + "人；";
            canJianQingKuangStr += "实际参检人数" + canJianZhongRenShu + ",";
            canJianQingKuangStr += "其中男性" + cantj_menDJZRS + "人,";
            canJianQingKuangStr += "女性" + cantj_womenDJZRS + "人；";

            decimal tijianlv;
            tijianlv = 0;
            // Each rate stays 0 when its denominator is 0. For example, 150 checked out of 200
            // registered gives 0.75, and GetBFB turns that into 75.00.
            if (djzrs != 0)
            {
                tijianlv = Convert.ToDecimal(canJianZhongRenShu) / Convert.ToDecimal(djzrs);
                tijianlv = GetBFB(tijianlv);
            }
            canJianQingKuangStr += "总体检率:" + tijianlv + "%,";
            decimal menTiJianLv;
            menTiJianLv = 0;
            if (menDJZRS != 0)
            {
                menTiJianLv = Convert.ToDecimal(cantj_menDJZRS) / Convert.ToDecimal(menDJZRS);
                menTiJianLv = GetBFB(menTiJianLv);
            }
            canJianQingKuangStr += "男性体检率:" + menTiJianLv + "%,";
            decimal womenTiJianLv;
            womenTiJianLv = 0;
            if (womenDJZRS != 0)
            {
                womenTiJianLv = Convert.ToDecimal(cantj_womenDJZRS) / Convert.ToDecimal(womenDJZRS);
                womenTiJianLv = GetBFB(womenTiJianLv);
            }
            canJianQingKuangStr += "女性体检率:" + womenTiJianLv + "%。";

            DataTable canJianQingKuang = new DataTable();
            canJianQingKuang.Columns.Add("应检总人数");
            canJianQingKuang.Columns.Add("应检总人数男");
            canJianQingKuang.Columns.Add("应检总人数女");
            canJianQingKuang.Columns.Add("参检总人数");
            canJianQingKuang.Columns.Add("参检总人数男");
            canJianQingKuang.Columns.Add("参检总人数女");
            canJianQingKuang.Columns.Add("总体检率");
            canJianQingKuang.Columns.Add("体检率男");
            canJianQingKuang.Columns.Add("体检率女");
            canJianQingKuang.Columns.Add("字符串");

            DataRow newRow = canJianQingKuang.NewRow();
            newRow["应检总人数"] = djzrs;
            newRow["应检总人数男"] = menDJZRS;
            newRow["应检总人数女"] = womenDJZRS;
            newRow["参检总人数"] = canJianZhongRenShu;
            newRow["参检总人数男"] = cantj_menDJZRS;
            newRow["参检总人数女"] = cantj_womenDJZRS;
            newRow["总体检率"] = tijianlv;
            newRow["体检率男"] = menTiJianLv;
            newRow["体检率女"] = womenTiJianLv;
            newRow["字符串"] = canJianQingKuangStr;
            canJianQingKuang.Rows.Add(newRow);

            DateTime dt3 = DateTime.Now;
            TimeSpan ts3 = dt3 - dt2;
            timestr += "写体检基本情况table" + ts3.ToString() + "毫秒\n";
            return canJianQingKuang;
        }

        //得到年龄特征
        public DataTable GetNianLingTeZhen()
        {
            // One column per age group, named "down至up", and three rows for men, women and total,
            // counted by distinct cid from checkRegLstTable.
            DataTable newTable = new DataTable();
            newTable.Columns.Add("性别");
            DataRow man = newTable.NewRow();
            DataRow woman = newTable.NewRow();
            DataRow all = newTable.NewRow();
            DataTable ageGroupTable = query.GetTable("select down,up from kh_age_group_m");
            man["性别"] = "男";
            woman["性别"] = "女";
            all["性别"] = "女";
            for (int i = 0; i < ageGroupTable.Rows.Count; i++)
            {
                int min = Convert.ToInt32(ageGroupTable.Rows[i]["down"]);
                int max = Convert.ToInt32(ageGroupTable.Rows[i]["up"]);

                // For example, down 30 and up 39 give the column name "30至39", the name
                // FillValueTable_Age reads.
                string columnName = min.ToString() + "至" + max.ToString();
                newTable.Columns.Add(columnName, typeof(string));

                // Both bounds are inclusive, unlike the AgeUp filter in IdInStr.
                string fang = " " +
                    " (reg_age <= " + max + " and reg_age>= " + min + ")";

                //到内存中筛选
                DataTable man1table = query.GetCondisonTable(checkRegLstTable, fang + " and sex_id = 1");
                int man1 = query.getCountDistinct(man1table, "cid");
                man[columnName] = man1;
                DataTable womanm1table = query.GetCondisonTable(checkRegLstTable, fang + " and sex_id = 2");
                int woman1 = query.getCountDistinct(womanm1table, "cid");
                woman[columnName] = woman1;
                // The total is the sum of the two sexes, so rows with any other sex_id are not
                // counted.
                all[columnName] = man1 + woman1;
            }
            newTable.Rows.Add(man);//加载x轴上
            newTable.Rows.Add(woman);//加载x轴上
            newTable.Rows.Add(all);
            return newTable;
        }

        //table有四列1-10
        public DataTable GetCheckCom()
        {
            // Lists the categories of the combos in range; for each, a second query collects the
            // distinct combo names, and the kstypeid column is dropped before returning.
            string sql = " select distinct kstypeid , kstypename as 分类 from v_fendavio_tj_person_meal_grreport where 1=1 " + fanWai + "  and kstypeid is not null order by kstypeid";
            DataTable kstype = query.GetTable(sql);
            kstype.Columns.Add("项目内容", typeof(string));
            kstype.Columns.Add("备注", typeof(string));

            for (int i = 0; i < kstype.Rows.Count; i++)
            {
                int ksTypeId = Convert.ToInt32(kstype.Rows[i]["kstypeid"]);
                string ksTypename = kstype.Rows[i]["分类"].ToString();

                string sql2 = "select distinct com_name from v_fendavio_tj_person_meal_grreport where kstypeid = " + ksTypeId + fanWai;
                DataTable comname = query.GetTable(sql2);

                string comStr = "";
                for (int j = 0; j < comname.Rows.Count; j++)
                {
                    string strcom = comname.Rows[j]["com_name"].ToString();

                    // Each name is followed by a comma, and the last one is kept: "A,B,".
                    comStr = comStr + strcom + ",";
                }
                kstype.Rows[i]["项目内容"] = comStr;
            }
            kstype.Columns.Remove("kstypeid");
            return kstype;
        }

        /// <summary>
        /// Computes, for each illness in illIds within range, the patient count, denominator and
        /// rate overall and by sex. It sorts by rate, highest first, trims to n rows and stores the
        /// result in illTable. For type-"1" illnesses the denominators come from people whose
        /// linked combos were checked, and those people are added to illCheckTabel.
        /// </summary>
        public DataTable GetNIll()
        {
            DataTable checkList = checkRegLstTable;
            // Default denominators: distinct checked people overall and by sex, from
            // checkRegLstTable.
            int sum = query.getCountDistinct(checkList, "cid");
            DataTable ManCheckList = query.GetCondisonTable(checkList, "sex_id= 1");
            int sumMan = query.getCountDistinct(ManCheckList, "cid");
            DataTable WomanCheckList = query.GetCondisonTable(checkList, "sex_id= 2");
            int sumWoman = query.getCountDistinct(WomanCheckList, "cid");

            // One row per illness with its distinct patient count; sicken_rate is carried along as
            // the reference rate.
            string sqlStr = "select ill_id,ills_name as 疾病名称,ills_type_id,sicken_rate,count(distinct cid) as 患病人数 from v_check_result_ill_tjbg where 1=1 ";
            sqlStr += "and ill_id in( "+illIds+")";
            sqlStr += fanWai + " group by ill_id,ills_name,ills_type_id,sicken_rate";
            log.Info("sql语句：" + sqlStr);
            DataTable newTable = query.GetTable(sqlStr);

            // Patient counts per illness and sex, looked up per illness below.
            string sexTable = "select ill_id,sex_id,count(distinct cid) as rs from V_CHECK_RESULT_ILL_tjbg where 1=1 ";
            sexTable += "and ill_id in( " + illIds + ")";
            sexTable += fanWai + " group by ill_id,sex_id";
            log.Info("sql语句：" + sexTable);
            DataTable newSextable = query.GetTable(sexTable);


            newTable.Columns.Add("实际体检人数", typeof(string));
            newTable.Columns.Add("患病率", typeof(decimal));
            newTable.Columns.Add("同类人群患病率", typeof(string));

            newTable.Columns.Add("男性患病人数", typeof(string));
            newTable.Columns.Add("男性实际参检人数", typeof(string));
            newTable.Columns.Add("男性患病率", typeof(string));

            newTable.Columns.Add("女性患病人数", typeof(string));
            newTable.Columns.Add("女性实际参检人数", typeof(string));
            newTable.Columns.Add("女性患病率", typeof(string));

            for (int k = 0; k < newTable.Rows.Count; k++)
            {
                int countTotal = sum;//总人数
                int countMan = sumMan;//总男性人数
                int countWoman = sumWoman;//总女性人数

                int illId = Convert.ToInt32(newTable.Rows[k]["ill_id"]);
                int illNum = Convert.ToInt32(newTable.Rows[k]["患病人数"]);
                string nameStr = newTable.Rows[k]["疾病名称"].ToString();
                string typeId = newTable.Rows[k]["ills_type_id"].ToString();
                // A -1 result from GetConditionInt is treated as zero patients for that sex.
                int illNum_m = query.GetConditionInt(newSextable, "rs", "sex_id = 1 and ill_id = " + illId);
                if (illNum_m == -1)
                {
                    illNum_m = 0;
                }
                int illNum_w = query.GetConditionInt(newSextable, "rs", "sex_id = 2 and ill_id = " + illId);
                if (illNum_w == -1)
                {
                    illNum_w = 0;
                }
                // For type "1", the denominator becomes the people in checkList whose combos
                // linked to this illness were checked. It costs one database query per person and
                // combo.
                if (typeId == "1")//职业病统计
                {
                    DataTable report_m_iils_comsTable_v = query.GetCondisonTable(report_m_iils_comsTable, "report_m_iils_id  = " + illId);
                    int icount = 0;
                    int icount_man = 0;
                    int icount_woman = 0;
                    int sumaccord = 0;
                    for (int row = 0; row < checkList.Rows.Count; row++)
                    {
                        bool acttype = false;
                        int regId = Convert.ToInt32(checkList.Rows[row]["reg_id"]);
                        int cid = Convert.ToInt32(checkList.Rows[row]["cid"]);
                        int sex = Convert.ToInt32(checkList.Rows[row]["sex_id"]);
                        for (int ii = 0; ii < report_m_iils_comsTable_v.Rows.Count; ii++)
                        {
                            int com = Convert.ToInt32(report_m_iils_comsTable_v.Rows[ii]["com_id"]);
                            int is_check = query.GetInt("select count(reg_id) from v_tj_person_meal where reg_id = " + regId + " and com_id = " + com + " and is_checked in(1,2)");
                            // For "代谢综合征", every linked combo must have a nonzero count (the first
                            // zero stops the scan). For the other illnesses, one combo with a
                            // count of exactly 1 is enough. With no linked combos, nobody
                            // qualifies and the denominators are 0.
                            if (nameStr == "代谢综合征")//如果是疾病名称是代谢综合征
                            {
                                if (is_check == 0)
                                {
                                    acttype = false;
                                    break;
                                }
                                else
                                {
                                    acttype = true;
                                }
                            }
                            else
                            {
                                if (is_check == 1)
                                {
                                    acttype = true;
                                    break;
                                }
                            }
                        }
                        // sumaccord holds the previous row's cid, so only a repeat of the
                        // immediately preceding cid is skipped.
                        if (acttype == true && sumaccord != cid)
                        {
                            icount++;
                            DataRow traneRow = illCheckTabel.NewRow();
                            traneRow["ill_id"] = illId;
                            traneRow["cid"] = cid;
                            // Age and sex are taken from checkRegLstTable by reg_id for the
                            // age-band denominators in GetNewHealthState.
                            traneRow["reg_age"] = query.GetConditionInt(checkRegLstTable,"reg_age", "reg_id = " + regId);
                            traneRow["sex_id"] = query.GetConditionInt(checkRegLstTable, "sex_id", "reg_id = " + regId);
                            illCheckTabel.Rows.Add(traneRow);
                            if (sex == 1)
                                icount_man++;
                            if (sex == 2)
                                icount_woman++;
                        }
                        sumaccord = cid;
                    }
                    countTotal = icount;
                    countMan = icount_man;
                    countWoman = icount_woman;
                }
                // A patient count above its denominator stops the whole report with
                // fendavioException. The message from GetShowStr names the unchecked combos or
                // departments; if it is empty, a generic message names the illness.
                if (illNum > countTotal || illNum_m > countMan || illNum_w > countWoman)
                {
                    string showStr = GetShowStr(illId);
                    if (showStr != "")
                        throw new fendavioException(showStr);
                    else
                        throw new fendavioException("<" + nameStr + "> 这个疾病疾病患病人数大于体检人数");

                }
                newTable.Rows[k]["实际体检人数"] = countTotal;
                decimal ke;
                ke = 0;
                // Each rate stays 0 when its denominator is 0, and GetBFB turns the fractions into
                // percentages.
                if (countTotal != 0)
                {
                    ke = Convert.ToDecimal(illNum) / Convert.ToDecimal(countTotal);
                }
                decimal menke;
                menke = 0;
                if (countMan != 0)
                {
                    menke = Convert.ToDecimal(illNum_m) / Convert.ToDecimal(countMan);
                }
                decimal womenke;
                womenke = 0;
                if (countWoman != 0)
                {
                    womenke = Convert.ToDecimal(illNum_w) / Convert.ToDecimal(countWoman);
                }


                newTable.Rows[k]["患病率"] = GetBFB(ke);
                // The reference rate is copied as stored, with no conversion.
                newTable.Rows[k]["同类人群患病率"] = newTable.Rows[k]["sicken_rate"].ToString();

                newTable.Rows[k]["男性患病人数"] = illNum_m;
                newTable.Rows[k]["男性实际参检人数"] = countMan;
                newTable.Rows[k]["女性患病人数"] = illNum_w;
                newTable.Rows[k]["男性患病率"] = GetBFB(menke);
                newTable.Rows[k]["女性实际参检人数"] = countWoman;
                newTable.Rows[k]["女性患病率"] = GetBFB(womenke);

            }
            // The sorted copy becomes illTable, and rows beyond n are removed from its end. For
            // example, with 8 illnesses and n = 5, indexes 7, 6 and 5 are removed.
            DataView dv = newTable.DefaultView;
            dv.Sort = "患病率 desc";
            illTable = dv.ToTable();
            int rcount = newTable.Rows.Count ;
            if (n < rcount)//如果表的条数大于显示的条数（前n位）就把这部分数据给remove
            {
                for (int i = rcount; i > n; i--)
                {
                    illTable.Rows.RemoveAt(i-1);
                }
            }
            
            
            return illTable;
        }

        //按年龄区间统计
        public DataTable GetNewHealthState()
        {
            // Extends illTable in place with six columns per age group (count and rate for women,
            // men and total) and fills them for each illness.
            DataTable ageGroupTable = query.GetTable("select down,up from kh_age_group_m"); //按年龄区间统计
            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                int id = Convert.ToInt32(illTable.Rows[i]["ill_id"]);
                int ill_type_id = Convert.ToInt32(illTable.Rows[i]["ills_type_id"]);

                for (int j = 0; j < ageGroupTable.Rows.Count; j++)
                {
                    int min = Convert.ToInt32(ageGroupTable.Rows[j]["down"]);
                    int max = Convert.ToInt32(ageGroupTable.Rows[j]["up"]);
                    string woman1 = "女" + min.ToString() + "至" + max.ToString();
                    string man1 = "男" + min.ToString() + "至" + max.ToString();
                    string all1 = "总" + min.ToString() + "至" + max.ToString();
                    string woman2 = "女" + min.ToString() + "至" + max.ToString() + "率";
                    string man2 = "男" + min.ToString() + "至" + max.ToString() + "率";
                    string all2 = "总" + min.ToString() + "至" + max.ToString() + "率";
                    // Columns are added only while handling the first illness, so an empty
                    // illTable gets no age columns.
                    if (i == 0)
                    {
                        illTable.Columns.Add(woman1, typeof(string));
                        illTable.Columns.Add(man1, typeof(string));
                        illTable.Columns.Add(all1, typeof(string));
                        illTable.Columns.Add(woman2, typeof(string));
                        illTable.Columns.Add(man2, typeof(string));
                        illTable.Columns.Add(all2, typeof(string));
                    }
                    // Both bounds are inclusive, as in GetNianLingTeZhen.
                    string conManDbMore = " (reg_age <= " + max + " and reg_age>= " + min + ")";
                    string where = conManDbMore + "and sex_id = 1 and ill_id = " + id;
                    string where2 =conManDbMore + "and sex_id = 2 and ill_id = " + id;

                    string where_man = conManDbMore + "and sex_id = 1 ";
                    string where_woman = conManDbMore + "and sex_id = 2 ";

                    DataTable cj;
                    int cjT = 0;

                    DataTable cj2T = new DataTable();
                    int cj2 = 0;

                    // Type-2 illnesses use every checked man or woman in the band as the
                    // denominator. Other types count only this illness's rows in illCheckTabel,
                    // which GetNIll adds only for type "1".
                    if (ill_type_id == 2)
                    {
                        cj = query.GetCondisonTable(checkRegLstTable, where_man);
                        cjT = query.getCountDistinct(cj, "cid");
                        cj2T = query.GetCondisonTable(checkRegLstTable, where_woman);
                        cj2 = query.getCountDistinct(cj2T, "cid");
                    }
                    else
                    {
                        cj = query.GetCondisonTable(illCheckTabel, where);
                        cjT = query.getCountDistinct(cj, "cid");
                        cj2T = query.GetCondisonTable(illCheckTabel, where2);
                        cj2 = query.getCountDistinct(cj2T, "cid");

                    }

                    // Numerators come from illregLstTable, counted by distinct cid per sex, band
                    // and illness.
                    DataTable man = query.GetCondisonTable(illregLstTable, where);
                    int illage = query.getCountDistinct(man, "cid");
                    decimal nanRate;
                    nanRate = 0;
                    if (cjT != 0)
                    {
                        nanRate = Convert.ToDecimal(illage) / Convert.ToDecimal(cjT);
                    }
                    DataTable woman = query.GetCondisonTable(illregLstTable, where2);
                    int illage2 = query.getCountDistinct(woman, "cid");
                    decimal nvRate;
                    nvRate = 0;
                    if (cj2 != 0)
                    {
                        nvRate = Convert.ToDecimal(illage2) / Convert.ToDecimal(cj2);
                    }
                    decimal allRate;
                    allRate = 0;
                    // The total rate is pooled, not averaged: 3 of 20 men and 2 of 30 women give 5
                    // / 50 = 10.00.
                    if (cj2 + cjT != 0)
                    {
                        allRate = Convert.ToDecimal(illage + illage2) / Convert.ToDecimal(cj2 + cjT);
                    }

                    //------内联后合并的数据
                    illTable.Rows[i][woman1] = illage2;
                    illTable.Rows[i][man1] = illage;
                    illTable.Rows[i][all1] = illage + illage2;
                    illTable.Rows[i][woman2] = GetBFB(nvRate);
                    illTable.Rows[i][man2] = GetBFB(nanRate);
                    illTable.Rows[i][all2] = GetBFB(allRate);

                }
            }
            return illTable;
        }

        //获得登记人员名单
        public DataTable GetRegList()
        {
            // A system parameter decides whether the report number shown is the client's ccode or
            // the registration barcode; the rest of the query is identical.
            Query_sys_para_lstBF qry = new Query_sys_para_lstBF();
            bool isPayAddItems = qry.TiJLR_IsPayAddItemsCanCheck();
            string reglstSql;
            if (isPayAddItems)
            {
                reglstSql = "select " +
                    " b.ccode  as 体检号," +//这些全都从tj_regist表查出
                    "  b.name as 姓名," +
                    "a.reg_age  as 年龄," +//年龄有可能为空
                    "decode(b.sex_id,1 ,'男',2,'女') as 性别, d.marriage_type_name as 婚否, " +
                  "(select distinct meal_name from tj_person_meal where reg_id = a.reg_id)  as 套餐, (select time " +
               "  from tj_reg_time where reg_id = a.reg_id and check_state_id = 23) as 登记日期 , " +//注意，这个地方有一个time是Oracle表示时间的特殊字眼，需要做个标记
                  "(select min(time)   from tj_reg_time   where check_state_id = 3 and reg_id = a.reg_id) as  体检日期,e.check_state_name as 体检状态 " +
                  "from tj_regist a,  kh_client b, kh_client_info c, kh_marriage_type d, tj_check_state e  " +
                  "where a.cid = b.cid and c.cid = b.cid and d.marriage_type_id = c.marriage_type_id and a.check_state_id = e.check_state_id ";
            }
            else
            {
                reglstSql = "select " +
                    "a.barcode  as 体检号," +//这些全都从tj_regist表查出
                    "  b.name as 姓名," +
                    "a.reg_age  as 年龄," +//年龄有可能为空
                    "decode(b.sex_id,1 ,'男',2,'女') as 性别, d.marriage_type_name as 婚否, " +
                  "(select distinct meal_name from tj_person_meal where reg_id = a.reg_id)  as 套餐, (select time " +
               "  from tj_reg_time where reg_id = a.reg_id and check_state_id = 23) as 登记日期 , " +//注意，这个地方有一个time是Oracle表示时间的特殊字眼，需要做个标记
                  "(select min(time)   from tj_reg_time   where check_state_id = 3 and reg_id = a.reg_id) as  体检日期,e.check_state_name as 体检状态 " +
                  "from tj_regist a,  kh_client b, kh_client_info c, kh_marriage_type d, tj_check_state e  " +
                  "where a.cid = b.cid and c.cid = b.cid and d.marriage_type_id = c.marriage_type_id and a.check_state_id = e.check_state_id ";
            }


            // Applies the TT_REPORT_TEMP restriction through the alias a, that is, to tj_regist.
            reglstSql += fanWai2;
            log.Info("sql语句：" + reglstSql);
            return query.GetTable(reglstSql);
        }

        //获得未检人员名单
        public DataTable GetNotCheckAndInCheck()
        {
            // Same columns as GetRegList plus reg_id, check_state_id and an empty 未检项目 column that
            // is filled below.
            Query_sys_para_lstBF qry = new Query_sys_para_lstBF();
            bool isPayAddItems = qry.TiJLR_IsPayAddItemsCanCheck();
            string notcheckSql;
            if (isPayAddItems)
            {
                notcheckSql = "select a.reg_id, " +
                "b.ccode  as 体检号," +//这些全都从tj_regist表查出
                "a.check_state_id," +
                "  b.name as 姓名," +
                "a.reg_age  as 年龄," +//年龄有可能为空
                "decode(b.sex_id,1 ,'男',2,'女') as 性别, d.marriage_type_name as 婚否, " +
              "(select distinct meal_name from tj_person_meal where reg_id = a.reg_id)  as 套餐, (select time " +
           "  from tj_reg_time where reg_id = a.reg_id and check_state_id = 23) as 登记日期 , " +//注意，这个地方有一个time是Oracle表示时间的特殊字眼，需要做个标记
              "(select min(time)   from tj_reg_time   where check_state_id = 3 and reg_id = a.reg_id) as  体检日期,e.check_state_name as 体检状态,null as 未检项目 " +
              "from tj_regist a,  kh_client b, kh_client_info c, kh_marriage_type d, tj_check_state e  " +
              "where a.cid = b.cid and c.cid = b.cid and d.marriage_type_id = c.marriage_type_id and a.check_state_id = e.check_state_id ";
            }
            else
            {
                notcheckSql = "select a.reg_id, " +
                "a.barcode  as 体检号," +//这些全都从tj_regist表查出
                "a.check_state_id," +
                "  b.name as 姓名," +
                "a.reg_age  as 年龄," +//年龄有可能为空
                "decode(b.sex_id,1 ,'男',2,'女') as 性别, d.marriage_type_name as 婚否, " +
              "(select distinct meal_name from tj_person_meal where reg_id = a.reg_id)  as 套餐, (select time " +
           "  from tj_reg_time where reg_id = a.reg_id and check_state_id = 23) as 登记日期 , " +//注意，这个地方有一个time是Oracle表示时间的特殊字眼，需要做个标记
              "(select min(time)   from tj_reg_time   where check_state_id = 3 and reg_id = a.reg_id) as  体检日期,e.check_state_name as 体检状态,null as 未检项目 " +
              "from tj_regist a,  kh_client b, kh_client_info c, kh_marriage_type d, tj_check_state e  " +
              "where a.cid = b.cid and c.cid = b.cid and d.marriage_type_id = c.marriage_type_id and a.check_state_id = e.check_state_id ";
            }

            notcheckSql += fanWai;

            // Keeps only registrations in the two listed states and sorts them by state.
            notcheckSql += "and a.check_state_id in (23,3) order by a.check_state_id";
            log.Info("sql语句：" + notcheckSql);
            DataTable notCheckTable = query.GetTable(notcheckSql);
            // Unchecked combos (is_checked = 0) for all registrations in range, loaded once and
            // filtered per registration.
            DataTable dssxmTable = query.GetTable("select com_name,reg_id,is_checked from v_tj_person_meal_tjbg where is_checked = 0 " + fanWai);
            for (int i = 0; i < notCheckTable.Rows.Count; i++)
            {
                int check_state_id = Convert.ToInt32(notCheckTable.Rows[i]["check_state_id"]);
                // Only in-progress registrations get their list of unchecked combos; the others
                // keep the null value.
                if (check_state_id == (int)Enum_Regist_State.检中)
                {
                    int regId = Convert.ToInt32(notCheckTable.Rows[i]["reg_id"]);
                    DataTable dssxm_v = query.GetCondisonTable(dssxmTable, "reg_id = " + regId);
                    notCheckTable.Rows[i]["未检项目"] = tools.GetTabelToString(dssxm_v);
                }
            }
            return notCheckTable;
        }

        //计算异常率
        public DataTable GetMYiChang()
        {
            // Computes abnormality rates from two sources combined with union: ks conclusions as
            // yc_type 1 and item results as yc_type 2. It sorts by rate and keeps the first m rows
            // in the ycTable field.
            string kaoRentiSql = "select distinct reg_id from v_fendavio_regid_sex where  1=1 " +
                "  and check_state_id in(3,4,48,49)" + fanWai;
            DataTable kaoRentiTable = query.GetTable(kaoRentiSql);
            int reg_id_count = kaoRentiTable.Rows.Count;//应检人数

            // Abnormal counts use only rows with check_result_flag_id = 2, grouped by id, name and
            // state.
            string sqlStrTemp = "select distinct yc_id,yc_name as 异常名称 ,count(distinct cid) as 异常人数,1 as yc_type,state from v_fendavio_check_item_yc_ks_mb" +
                " where 1=1 " + fanWai + " and check_result_flag_id = 2" +
               " group by yc_id,yc_name,state" +//!!!需要注意结果的分支情况
                " union " +
                " select distinct yc_id,yc_name as 异常名称 ,count(distinct cid) as 异常人数,2 as yc_type,state from v_fendavio_check_item_yc_item_mb" +
                " where 1=1 " + fanWai + " and check_result_flag_id = 2"
                + " group by yc_id,yc_name,state";
            DataTable ycTable = query.GetTable(sqlStrTemp);

            ycTable.Columns.Add("实际体检人数", typeof(string));
            ycTable.Columns.Add("异常率", typeof(decimal));
            for (int i = 0; i < ycTable.Rows.Count; i++)
            {
                int countTotal = reg_id_count;//检出异常总人数
                int ycID = Convert.ToInt32(ycTable.Rows[i]["yc_id"]);
                string state = ycTable.Rows[i]["state"].ToString();
                int ycNum = Convert.ToInt32(ycTable.Rows[i]["异常人数"]);

                int ycType = Convert.ToInt32(ycTable.Rows[i]["yc_type"]);

                string strTemp = "";

                int jianchedTotal = 0;//每个异常实际检出总人数
                decimal yanchulu;
                yanchulu = 0;

                string biao = "v_fendavio_check_item_yc_ks_mb";
                // For item abnormalities, the denominator counts checked people whose result_state
                // matches the row's state, or is null when state is empty.
                if (ycType == 2)
                {
                    biao = "v_fendavio_check_item_yc_item_mb";
                    if (state.Equals(""))
                    {
                        strTemp = "select count(distinct cid) as tj_num from " + biao + " where 1=1 and is_checked = 1 and yc_id = " + ycID+" and result_state is null "+fanWai;
                    }
                    else
                    {
                        strTemp = "select count(distinct cid) as tj_num from " + biao + " where 1=1 and is_checked = 1 and yc_id = " + ycID
                            + " and result_state='"+state.Trim().Replace("'", "''")+"'"+fanWai;
                    }
                    jianchedTotal = query.GetInt(strTemp);
                    yanchulu = 0;
                    if (jianchedTotal != 0)
                    {
                        yanchulu = Convert.ToDecimal(ycNum) / Convert.ToDecimal(jianchedTotal);
                    }

                    ycTable.Rows[i]["实际体检人数"] = jianchedTotal;
                    ycTable.Rows[i]["异常率"] = GetBFB(yanchulu);
                }
                else
                {
                    // For ks abnormalities, the denominator is every checked person with that
                    // yc_id.
                    strTemp = "select count(distinct cid) as tj_num from " + biao + " where 1=1 and is_checked = 1 and yc_id = " + ycID+fanWai;
                    jianchedTotal = query.GetInt(strTemp);
                    yanchulu = 0;
                    if (jianchedTotal != 0)
                    {
                        yanchulu = Convert.ToDecimal(ycNum) / Convert.ToDecimal(jianchedTotal);
                    }
                    ycTable.Rows[i]["实际体检人数"] = jianchedTotal;
                    ycTable.Rows[i]["异常率"] = GetBFB(yanchulu);
                }

                

            }
            DataView dv = ycTable.DefaultView;
            dv.Sort = "异常率 desc";
            // As in GetNIll, the sorted copy is kept and rows past m are removed from its end.
            this.ycTable = dv.ToTable();
            int rcount = ycTable.Rows.Count;
            if (m < rcount)//如果表的条数大于显示的条数（前m位）就把这部分数据给remove
            {
                for (int i = rcount; i > m; i--)
                {
                    this.ycTable.Rows.RemoveAt(i - 1);
                }
            }
            return this.ycTable;
        }

        /// <summary>
        /// Turns a fraction into a percentage with two decimals. Math.Round on decimal rounds half
        /// to even, so 0.123456 gives 12.35 and 0.000125 gives 0.01.
        /// </summary>
        private decimal GetBFB(decimal dec)
        {
            dec = dec * 100;
            dec = Math.Round(dec, 2);
            return dec;
        }
        /// <summary>
        /// 获取每一行每一个单元格显示的区间，（0，1）为首部，（2）为尾部（只有一个人，0，1，2的话设置为尾部）
        /// </summary>
        /// <param name="rowCount">行数</param>
        /// <param name="i">行数对应的是FOR循环中i的值</param>
        /// <returns>返回0，1，2，3分别表示什么</returns>
        private int GetIsStartOrEndTable(int rowCount, int i)
        {
            int temp = 0;
            // Codes: 3 for a single row; 1 and 2 for two rows; for three or more, 1 for the first,
            // 2 for the last and 0 in between. For 4 rows this gives 1, 0, 0, 2.
            if (rowCount == 1)
            {
                temp = 3;
            }
            if (rowCount == 2)
            {
                switch (i)
                {
                    case 0:
                        temp = 1;
                        break;
                    case 1:
                        temp = 2;
                        break;
                }
            }

            if (rowCount >= 3)
            {
                if (i == 0)//首部
                {
                    temp = 1;
                }
                else if (i == rowCount - 1)//尾部
                {
                    temp = 2;
                }
                else
                {
                    temp = 0;
                }
            }
            return temp;
        }
        /// <summary>
        /// Position code for name lists that hold three people per row. Here i is the 0-based index
        /// of the first person in the row.
        /// </summary>
        private int GetIsStartOrEndTable2(int rowCount, int i)
        {
            // Converted to 1-based. For 8 people the row starts are j = 0, 3, 6, so i = 1, 4, 7
            // and the codes are 1, 0, 2.
            i++;
            int temp = 0;
            // Up to three people fit in one row, which gets code 3.
            if (rowCount <= 3)
            {
                temp = 3;
            }
            // Four to six people make two rows: the first (i = 1) gets 1 and the second (i = 4)
            // gets 2.
            if (rowCount <= 6 && rowCount >= 4)
            {
                if (i <= 3)
                {
                    temp = 1;
                }
                else
                {
                    temp = 2;
                }
            }

            if (rowCount >= 7)
            {
                if (i <= 3)//首部
                {
                    temp = 1;
                }
                else if (i >= rowCount - 2)//尾部
                {
                    temp = 2;
                }
                else
                {
                    temp = 0;
                }
            }
            return temp;
        }

        //得到异常情况统计,前m位
        private void FillValueTable_ycList()
        {
            // GetMYiChang2_State also sets the ycTable and ycregLstTable fields that the chart and
            // the name list read.
            xuhao++;
            DataTable ycTable = GetMYiChang2_State();

            for (int i = 0; i < ycTable.Rows.Count; i++)
            {
                DataRow newRow19 = valueTable.NewRow();
                valueID++;
                newRow19["ValuesID"] = valueID;
                newRow19["OrganizationID"] = 1;
                newRow19["CaptionName"] = "单位前" + m + "位异常情况统计排名";
                newRow19["PaiMing"] = xuhao;
                newRow19["IsShow"] = 1;
                newRow19["ShowType1"] = 3;
                newRow19["ShowType2"] = 10;
                newRow19["IsStartOrEndTable"] = GetIsStartOrEndTable(ycTable.Rows.Count, i);
                newRow19["ValueCol1"] = i + 1;
                newRow19["ValueCol2"] = ycTable.Rows[i]["异常名称"].ToString();
                newRow19["ValueCol4"] = ycTable.Rows[i]["异常人数"].ToString();
                // The overall checked-person count is repeated on every row; ValueCol6 is the
                // abnormality's own denominator.
                newRow19["ValueCol5"] = canJianZhongRenShu;
                newRow19["ValueCol6"] = ycTable.Rows[i]["实际体检人数"].ToString();
                decimal bl = Convert.ToDecimal(ycTable.Rows[i]["异常率"]);
                bl = System.Math.Round(bl, 2);//2014-8-20
                newRow19["ValueCol7"] = bl.ToString();
                newRow19["ValueCol9"] = "";
                valueTable.Rows.Add(newRow19);
            }
        }

        //测试用的跟那个一样
        private void FillValueTable_zztHeadyc()
        {
            // Adds a single heading row with an empty ShowType1, like FillValueTable_zztHead but
            // with the abnormality caption.
            xuhao++;
            DataRow newRow22 = valueTable.NewRow();
            valueID++;
            newRow22["ValuesID"] = valueID;
            newRow22["OrganizationID"] = 1;
            newRow22["CaptionName"] = "常见异常患病人数及比较";
            newRow22["PaiMing"] = xuhao;
            newRow22["IsShow"] = 1;
            newRow22["ShowType1"] = "";
            valueTable.Rows.Add(newRow22);
        }

        //常见异常患病情况
        private void FillValueTable_zzt2yc()
        {
            // One ring-chart row per abnormality in the ycTable field, with the count in the
            // integer ValueCol41.
            xuhao++;
            DataTable ill = ycTable;
            for (int i = 0; i < ill.Rows.Count; i++)
            {
                string nameStr = ill.Rows[i]["异常名称"].ToString();
                int ill_num = Convert.ToInt32(ill.Rows[i]["异常人数"]);

                DataRow newRow23 = valueTable.NewRow();
                valueID++;
                newRow23["ValuesID"] = valueID;
                newRow23["OrganizationID"] = 1;
                newRow23["CaptionName"] = "常见异常患病人数及比较";
                newRow23["PaiMing"] = xuhao;
                newRow23["IsShow"] = 1;
                newRow23["ShowType1"] = 4;
                newRow23["ShowType2"] = 2;
                newRow23["IsStartOrEndTable"] = 0;
                newRow23["ValueCol2"] = nameStr;
                newRow23["ValueCol41"] = ill_num;
                valueTable.Rows.Add(newRow23);
            }
        }


        //体检套餐内容
        public DataTable GetCheckCom2()
        {
            // Returns one row per category: the category name from xm_item and the comma-joined
            // names of its combos taken by people in range.
            DataTable sexTable = new DataTable();
            sexTable.Columns.Add("分类", typeof(string));
            sexTable.Columns.Add("项目内容", typeof(string));
            sexTable.Columns.Add("备注", typeof(string));

            string sql = "select distinct a.com_id,a.com_name,(select Get_KsTypeID_ByCom(a.com_id)  from dual) as kstypeid from tc_com a " +
                " where a.com_id in( select com_id from tj_person_meal  where 1=1 " + fanWai + ") order by  ksTypeId";
            DateTime dt1 = DateTime.Now;
            log.Info("sql语句：" + sql);
            DataTable com = query.GetTable(sql);
            DateTime dt2 = DateTime.Now;
            TimeSpan ts = dt2 - dt1;
            int tsi = ts.Milliseconds;
            timestr += "执行查套餐sql"+ts.ToString() + "毫秒\n";
            int pid = 0;
            int cid = 0;
            string ksname = "";
            string comname = "";
            string comstr = "";
            DataRow newRow;
            for (int i = 0; i < com.Rows.Count; i++)
            {
                if (com.Rows[i]["kstypeid"].ToString() == "")
                {
                    // A combo whose category cannot be resolved stops the report, naming the
                    // combo.
                    throw new fendavioException(com.Rows[i]["com_name"].ToString() + " 这个组合下缺少明细");
                }
                cid = Convert.ToInt32(com.Rows[i]["kstypeid"]);
                comname = com.Rows[i]["com_name"].ToString();
                // A change of category flushes the previous group. For rows (5,A), (5,B), (7,C),
                // reaching C emits category 5 with "A,B" after cutTail.
                if (cid != pid && i != 0)
                {
                    newRow = sexTable.NewRow();

                    ksname = query.GetScalar("select item_name from xm_item where item_id = " + pid);
                    newRow["分类"] = ksname;
                    comstr = tools.cutTail(comstr);
                    newRow["项目内容"] = comstr;
                    sexTable.Rows.Add(newRow);
                    comstr = "";

                }
                comstr = comstr + comname + ",";
                pid = cid;
            }
            // The last group is flushed after the loop. If there are no combos, this still runs
            // with cid 0 and adds one row.
            newRow = sexTable.NewRow();
            ksname = query.GetScalar("select item_name from xm_item where item_id = " + cid);
            newRow["分类"] = ksname;
            comstr = tools.cutTail(comstr);
            newRow["项目内容"] = comstr;
            sexTable.Rows.Add(newRow);
            DateTime dt3 = DateTime.Now;
            TimeSpan ts3 = dt3 - dt2;
            int tsi3 = ts3.Milliseconds;
            timestr += "放datatable" + ts3.ToString() + "毫秒\n";
            return sexTable;
        }

        //计算年龄分布表,生成regIdInStr用于所有查询
        public void IdInStr()
        {
            // Builds the query that selects the report's registrations, fills TT_REPORT_TEMP with
            // them and then sets fanWai, fanWai2, sqlBase and sqlBaseCjqk to restrict every later
            // query to that table.
            string regIdStr = "select reg_id from v_fendavio_age_clase_sex where 1=1";
            if (startDate != "")
            {
                regIdStr += "and reg_id in (" + new NewStatBF().GetComPerson(startDate, endDate) + ")";
            }
            if (AgeDown != -1)
                regIdStr += " and reg_Age >= " + AgeDown;
            if (AgeUp != -1)
                regIdStr += " and reg_Age < " + AgeUp;
            if (classID != -1)
                regIdStr += " and client_class_id = " + classID;
            if (sexID != -1)
                regIdStr += " and sex_id = " + sexID;
            // Batch ids take precedence over the group. Without them, an empty groupIDStr selects
            // the group and every descendant group via CONNECT BY; otherwise groupIDStr is
            // appended as raw SQL and must begin with " and".
            if (batchIdString != "")
                regIdStr += " and reg_id in( select reg_id from  tt_gr_batchl_reg where GR_BATCH_ID in (  " + batchIdString + " ))";
            else
            {
                if (groupIDStr == "")
                {
                    regIdStr += " and reg_id in (select distinct reg_id from tt_gr_batchl_reg  where gr_batch_id in (select gr_batch_id from tt_gr_batch where group_id in (select group_id  from tt_groups  " +
                   " connect by prior group_id = father start with group_id = " + groupID + ")))";
                }
                else
                {
                    regIdStr += groupIDStr;
                }
            }


            log.Info("sql语句："+regIdStr);
            DataTable reg_idtable = query.GetTable(regIdStr);
            // The table is emptied first and then gets one INSERT per reg_id, so it holds exactly
            // this report's registrations.
            oda.Open();
            int ss = oda.ExecuteNonQuery("delete TT_REPORT_TEMP");
            int regid;
            for (int j = 0; j < reg_idtable.Rows.Count; j++)
            {
                regid = Convert.ToInt32(reg_idtable.Rows[j]["reg_id"]);
                string ss2 = "insert into TT_REPORT_TEMP values(" + regid + ")";
                log.Info("sql语句：" + ss2);
                int ss3 = oda.ExecuteNonQuery(ss2);
            }
            oda.Close();
            // Set only after the table is filled; every query that appends these suffixes reads
            // TT_REPORT_TEMP.
            fanWai = " and reg_id in (select reg_id from TT_REPORT_TEMP)";
            fanWai2 = " and a.reg_id in (select reg_id from TT_REPORT_TEMP)";
            sqlBase += " and reg_id in (select reg_id from TT_REPORT_TEMP)";
            sqlBaseCjqk += " and reg_id in (select reg_id from TT_REPORT_TEMP)";
        }

        public void createIllCheckTabel()
        {
            // Schema for the type-"1" denominator rows appended by GetNIll and filtered by
            // GetNewHealthState.
            illCheckTabel = new DataTable();
            illCheckTabel.Columns.Add("ill_id", typeof(int));
            illCheckTabel.Columns.Add("cid", typeof(int));
            illCheckTabel.Columns.Add("reg_id", typeof(int));
            illCheckTabel.Columns.Add("sex_id", typeof(int));
            illCheckTabel.Columns.Add("reg_age", typeof(int));
        }
        public void setIllregLstTable()
        {
             // Loads every illness result in range, not only the ids in illIds, with person
             // details for the age breakdown and the name lists.
             string sqlx = "select ill_id,ills_name ,ills_type_id,sicken_rate, cid,name,reg_id,barcode,sex_id,reg_age,ccode from v_check_result_ill_tjbg where 1=1 "
               + fanWai;
             log.Info("sql语句：" + sqlx);
             illregLstTable = query.GetTable(sqlx);
        
        }

        //列，三个一行或两个一行,表示为疾病人员名单
        private void FillValueTable_illPerson2()
        {
            // For each illness in illTable, writes a caption row with the patient count, then rows
            // of up to three people, each given as a number or contact plus a name.
            Query_sys_para_lstBF qry = new Query_sys_para_lstBF();
            bool isPayAddItems = qry.TiJLR_IsPayAddItemsCanCheck();

            if (illTable.Rows.Count == 0)
            {
                return;
            }
            DataTable reglist = new DataTable();
            Query_sys_para_lstBF qry2 = new Query_sys_para_lstBF();
            bool isBooking = qry2.PaiJ_IsBooking_CheckTime();
            if (!isBooking)
            {
                // Column 0 of illTable is ill_id, so this yields the id list for the filter below.
                string strIllId = tools.GetTabelToString(illTable, 0, ",");
                DataTable idTable = query.GetCondisonTable(illregLstTable, "ill_id in ( " + strIllId + ")");
                // Distinct cids of all listed patients are written to TT_REPORT_CID_TEMP. Their
                // phone contacts (types 1 and 2) are then loaded in one query, with default
                // contacts first.
                DataTable filterTable1 = idTable.DefaultView.ToTable(true, "cid");
                string regid = tools.GetTabelToString(filterTable1);

                oda.Open();
                int ss = oda.ExecuteNonQuery("delete TT_REPORT_CID_TEMP");
                int regidTemp;
                for (int j = 0; j < filterTable1.Rows.Count; j++)
                {
                    regidTemp = Convert.ToInt32(filterTable1.Rows[j]["cid"]);
                    string ss2 = "insert into TT_REPORT_CID_TEMP values(" + regidTemp + ")";
                    int ss3 = oda.ExecuteNonQuery(ss2);
                }
                oda.Close();
                string sqlLxlx = "select cid from TT_REPORT_CID_TEMP" ;
                string sqlLxfs = "select cid,content,contact_type_id from kh_client_contact where contact_type_id in(1,2)  and cid in("+sqlLxlx+") order by  is_defalt_show desc";
                log.Info("sql语句：" + sqlLxfs);
                reglist = query.GetTable(sqlLxfs);

            }



            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                int getId = Convert.ToInt32(illTable.Rows[i]["ill_id"]);
                string getName = illTable.Rows[i]["疾病名称"].ToString();
                DataTable idTable = query.GetCondisonTable(illregLstTable, "ill_id=" + getId);
                DataView dvid = idTable.DefaultView;
                DataTable filterTable;
                // With booking on, the number shown is ccode (renamed to barcode so the code below
                // can read one name) or barcode. Otherwise it is the contact looked up by cid.
                if (isBooking)//如果启用了预约------这里疾病列表的条码号cid条码号
                {
                    if (isPayAddItems)
                    {
                        filterTable = dvid.ToTable( true,"ccode","name");
                        filterTable.Columns[0].ColumnName = "barcode";
                    }
                    else
                    {
                        filterTable = dvid.ToTable(true, "barcode", "name");
                    }
                }
                else
                {
                    filterTable = dvid.ToTable(true, "cid","name");
                }



                // The caption counts distinct cids, while the rows below list distinct number-name
                // pairs.
                int ill_num = query.getCountDistinct(idTable, "cid");
                string nameStr = getName;
                string zhuzhaungCaption = nameStr + ": 患病人数" + ill_num + "人";

                DataRow newRow26 = valueTable.NewRow();
                valueID++;
                newRow26["ValuesID"] = valueID;
                newRow26["OrganizationID"] = 1;
                newRow26["CaptionName"] = "单位前" + n + "位患病人员名单";
                newRow26["PaiMing"] = xuhao;
                newRow26["IsShow"] = 1;
                newRow26["ShowType1"] = 1;
                newRow26["ShowType2"] = 0;
                newRow26["IsStartOrEndTable"] = 0;
                newRow26["Value1"] = zhuzhaungCaption;
                valueTable.Rows.Add(newRow26);

 

                // Steps through people three at a time. For example, with 5 people the j = 0 row
                // holds three and the j = 3 row holds two, then the loop breaks.
                for (int j = 0; j < filterTable.Rows.Count; j += 3)
                {
                    
                    DataRow newRow = valueTable.NewRow();
                    valueID++;
                    newRow["ValuesID"] = valueID;
                    newRow["OrganizationID"] = 1;
                    newRow["CaptionName"] = "单位前" + n + "位患病人员名单";
                    newRow["PaiMing"] = xuhao;
                    newRow["IsShow"] = 1;
                    newRow["ShowType1"] = 2;
                    newRow["ShowType2"] = 6;
                    newRow["IsStartOrEndTable"] = GetIsStartOrEndTable2(filterTable.Rows.Count, j);
                    if (isBooking)
                    {
                        newRow["Value1"] = filterTable.Rows[j]["barcode"].ToString();
                        newRow["Value2"] = filterTable.Rows[j]["name"].ToString();
                        if (j + 1 == filterTable.Rows.Count)
                        {
                            valueTable.Rows.Add(newRow);
                            break;
                        }
                        if (j + 2 == filterTable.Rows.Count)
                        {
                            newRow["Value3"] = filterTable.Rows[j + 1]["barcode"].ToString();
                            newRow["Value4"] = filterTable.Rows[j + 1]["name"].ToString();
                            valueTable.Rows.Add(newRow);
                            break;
                        }
                        newRow["Value3"] = filterTable.Rows[j + 1]["barcode"].ToString();
                        newRow["Value4"] = filterTable.Rows[j + 1]["name"].ToString();
                        newRow["Value5"] = filterTable.Rows[j + 2]["barcode"].ToString();
                        newRow["Value6"] = filterTable.Rows[j + 2]["name"].ToString();
                    }
                    else
                    {
                        int cid_temp = Convert.ToInt32(filterTable.Rows[j]["cid"]);
                        // Contact type 1 is tried first, and type 2 is used when the type-1 result
                        // is an empty string.
                        string contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 1");
                        if (contact == "")
                        {
                            contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 2");
                        }
                        newRow["Value1"] = contact;
                        newRow["Value2"] = filterTable.Rows[j]["name"].ToString();
                        if (j + 1 == filterTable.Rows.Count)
                        {
                            valueTable.Rows.Add(newRow);
                            break;
                        }
                        cid_temp = Convert.ToInt32(filterTable.Rows[j + 1]["cid"]);
                        contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 1");
                        if (contact == "")
                        {
                            contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 2");
                        }

                        if (j + 2 == filterTable.Rows.Count)
                        {
                            newRow["Value3"] = contact;
                            newRow["Value4"] = filterTable.Rows[j + 1]["name"].ToString();
                            valueTable.Rows.Add(newRow);
                            break;
                        }
                        newRow["Value3"] = contact;
                        newRow["Value4"] = filterTable.Rows[j + 1]["name"].ToString();
                        cid_temp = Convert.ToInt32(filterTable.Rows[j + 2]["cid"]);
                        contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 1");
                        if (contact == "")
                        {
                            contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 2");
                        }
                        newRow["Value5"] = contact;
                        newRow["Value6"] = filterTable.Rows[j + 2]["name"].ToString();

                    }
                    valueTable.Rows.Add(newRow);
                }
            }
        }

        public DataTable GetMYiChang2()
        {
            // Computes abnormality rates from the ks and item result views for the ids in
            // yiChangIds. The numerator is people with check_result_flag_id = 2 and the
            // denominator is everyone with a result for that id. It sorts by rate and keeps the
            // first m rows in ycTable.
            DataTable disBoarTemp21 = new DataTable();
            disBoarTemp21.Columns.Add("yc_id", typeof(int));
            disBoarTemp21.Columns.Add("异常名称", typeof(string));
            disBoarTemp21.Columns.Add("异常人数", typeof(int));
            disBoarTemp21.Columns.Add("实际体检人数", typeof(int));
            disBoarTemp21.Columns.Add("异常率", typeof(decimal));

            string sqlx = "select cid,name,barcode,reg_id,check_result_flag_id,yc_id,yc_name,ccode,place from v_fendavio_check_item_yc_ks_mb_tjbg where yc_id in(" + yiChangIds + ") " + fanWai +
                " union " +
                " select cid,name,barcode,reg_id,check_result_flag_id,  yc_id+ 100000 as yc_Id,yc_name,ccode,place  from v_fendavio_check_item_yc_item_tjbg where yc_id in(" + yiChangIds + ") " + fanWai;
            DataTable ycTablex = query.GetTable(sqlx);

            DataTable idTable = query.GetCondisonTable(ycTablex, "check_result_flag_id = 2");
            ycregLstTable = idTable;

            DataView dvid = idTable.DefaultView;
            // One row per distinct id and name among the abnormal results.
            DataTable filterTable = dvid.ToTable(true, "yc_id", "yc_name");
            for (int i = 0; i < filterTable.Rows.Count; i++)
            {
                int getId = Convert.ToInt32(filterTable.Rows[i]["yc_id"]);
                string getName = filterTable.Rows[i]["yc_name"].ToString();
                DataTable idTable2 = query.GetCondisonTable(idTable, "yc_id = " + getId);
                int ycnums = query.getCountDistinct(idTable2, "cid");
                DataTable idTable3 = query.GetCondisonTable(ycTablex, "yc_id = " + getId);
                int tjnums = query.getCountDistinct(idTable3, "cid");
                decimal yanchulv;
                yanchulv = 0;
                if (tjnums != 0)
                {
                    yanchulv = Convert.ToDecimal(ycnums) / Convert.ToDecimal(tjnums);
                }

                DataRow newRow = disBoarTemp21.NewRow();
                newRow["yc_id"] = getId;
                newRow["异常名称"] = getName;
                newRow["异常人数"] = ycnums;
                newRow["实际体检人数"] = tjnums;
                newRow["异常率"] = GetBFB(yanchulv);
                disBoarTemp21.Rows.Add(newRow);
            }
            DataView dv = disBoarTemp21.DefaultView;
            dv.Sort = "异常率 desc";
            this.ycTable = dv.ToTable();
            int rcount = disBoarTemp21.Rows.Count;
            if (m < rcount)//如果表的条数大于显示的条数（前m位）就把这部分数据给remove
            {
                for (int i = rcount; i > m; i--)
                {
                    this.ycTable.Rows.RemoveAt(i - 1);
                }
            }
            return this.ycTable;
        }

        /// <summary>
        /// Works like GetMYiChang2, but also keeps yc_type and the item's state. An item
        /// abnormality with several states yields one ranking row per state, and
        /// FillValueTable_ycPerson later uses yc_type.
        /// </summary>
        public DataTable GetMYiChang2_State()
        {
            #region 构结果集
            DataTable disBoarTemp21 = new DataTable();
            disBoarTemp21.Columns.Add("yc_id", typeof(int));
            disBoarTemp21.Columns.Add("异常名称", typeof(string));
            disBoarTemp21.Columns.Add("异常人数", typeof(int));
            disBoarTemp21.Columns.Add("实际体检人数", typeof(int));
            disBoarTemp21.Columns.Add("异常率", typeof(decimal));
            disBoarTemp21.Columns.Add("yc_type", typeof(string));
            #endregion

            #region sql
            string sqlx = "select cid,name,barcode,reg_id,check_result_flag_id,yc_id,yc_name,ccode," +
                "1 as yc_type,result_state,'' as state,place  from v_fendavio_check_item_yc_ks_mb_tjbg where yc_id in(" + yiChangIds + ") " + fanWai +
                " union " +
                " select cid,name,barcode,reg_id,check_result_flag_id,  yc_id+ 100000 as yc_Id,yc_name,ccode,2 as yc_type," +
                "result_state,state,place from v_fendavio_check_item_yc_item_tjbg where yc_id in(" + yiChangIds + ") " + fanWai;
            log.Info("sql语句：" + sqlx);
            DataTable ycTablex = query.GetTable(sqlx);
            #endregion

            //筛选出异常结果
            DataTable idTable = query.GetCondisonTable(ycTablex, "check_result_flag_id = 2");
            ycregLstTable = idTable;

            #region 获取异常名字与id（唯一）
            DataView dvid = idTable.DefaultView;
            // Distinct on id, name, type and state, so one item id can appear several times with
            // different states.
            DataTable filterTable = dvid.ToTable(true, "yc_id", "yc_name", "yc_type", "state");
            #endregion
            for (int i = 0; i < filterTable.Rows.Count; i++)
            {
                int getId;
                string getName;
                DataTable idTable2;//筛选后的
                int ycnums;

                DataTable idTable3;//总数
                int tjnums;

                decimal yanchulv;
                DataRow newRow;
                if (filterTable.Rows[i]["yc_type"].ToString().Trim().Equals("2"))
                {
                    //-----------yc_item异常数--------------------------------------------------
                    getId = Convert.ToInt32(filterTable.Rows[i]["yc_id"]);
                    getName = filterTable.Rows[i]["yc_name"].ToString();
                    if(filterTable.Rows[i]["state"].ToString().Trim().Equals("")|| filterTable.Rows[i]["state"]==null){
                        idTable2 = query.GetCondisonTable(idTable, "yc_id = " + getId);
                    }else{
                        // With a state, the numerator keeps rows whose result_state column equals
                        // their own state column. The denominator below still counts every row
                        // with that id.
                        idTable2 = query.GetCondisonTable(idTable, "yc_id = " + getId+" and result_state= state ");
                    }
                    
                    ycnums = query.getCountDistinct(idTable2, "cid");

                    //------------yc_item实际总数-------------------------------------------------
                    idTable3 = query.GetCondisonTable(ycTablex, "yc_id = " + getId);
                    tjnums = query.getCountDistinct(idTable3, "cid");

                    yanchulv = 0;
                    if (tjnums != 0)
                    {
                        yanchulv = Convert.ToDecimal(ycnums) / Convert.ToDecimal(tjnums);
                    }

                    newRow = disBoarTemp21.NewRow();
                    newRow["yc_id"] = getId;
                    newRow["异常名称"] = getName;
                    newRow["异常人数"] = ycnums;
                    newRow["实际体检人数"] = tjnums;
                    newRow["异常率"] = GetBFB(yanchulv);
                    newRow["yc_type"] = filterTable.Rows[i]["yc_type"].ToString().Trim();
                    disBoarTemp21.Rows.Add(newRow);

                }
                else
                {

                    //------------------ks结论异常数-------------------------------------------
                    getId = Convert.ToInt32(filterTable.Rows[i]["yc_id"]);
                    getName = filterTable.Rows[i]["yc_name"].ToString();
                    idTable2 = query.GetCondisonTable(idTable, "yc_id = " + getId);
                    ycnums = query.getCountDistinct(idTable2, "cid");

                    //------------- ks结论实际总数-------------------------------------------------
                    idTable3 = query.GetCondisonTable(ycTablex, "yc_id = " + getId);
                    tjnums = query.getCountDistinct(idTable3, "cid");
                    yanchulv = 0;
                    if (tjnums != 0)
                    {
                        yanchulv = Convert.ToDecimal(ycnums) / Convert.ToDecimal(tjnums);
                    }

                    newRow = disBoarTemp21.NewRow();
                    newRow["yc_id"] = getId;
                    newRow["异常名称"] = getName;
                    newRow["异常人数"] = ycnums;
                    newRow["实际体检人数"] = tjnums;
                    newRow["异常率"] = GetBFB(yanchulv);
                    newRow["yc_type"] = filterTable.Rows[i]["yc_type"].ToString().Trim();
                    disBoarTemp21.Rows.Add(newRow);
                }

            }

            DataView dv = disBoarTemp21.DefaultView;
            dv.Sort = "异常率 desc";
            this.ycTable = dv.ToTable();
            int rcount = disBoarTemp21.Rows.Count;
            // As in the other ranking methods, the sorted copy is kept and rows past m are removed
            // from its end.
            if (m < rcount)//如果表的条数大于显示的条数（前m位）就把这部分数据给remove
            {
                for (int i = rcount; i > m; i--)
                {
                    this.ycTable.Rows.RemoveAt(i - 1);
                }
            }
            return this.ycTable;
        }

        //列，三个一行或两个一行,表示为异常人员名单
        private void FillValueTable_ycPerson()
        {
            // Same layout as FillValueTable_illPerson2, but for the abnormalities in ycTable.
            // Unlike that method, it opens its own section by raising xuhao, but only when ycTable
            // has rows.
            Query_sys_para_lstBF qry = new Query_sys_para_lstBF();
            bool isPayAddItems = qry.TiJLR_IsPayAddItemsCanCheck();

            if (ycTable.Rows.Count == 0)
            {
                return;
            }
            // Ensures the abnormal-row table exists, running GetMYiChang2_State if needed, which
            // also replaces ycTable.
            if (ycregLstTable == null) {
                GetMYiChang2_State();
            }
            xuhao++;
            DataTable reglist = new DataTable();
            Query_sys_para_lstBF qry2 = new Query_sys_para_lstBF();
            bool isBooking = qry2.PaiJ_IsBooking_CheckTime();
            if (!isBooking)
            {
                // Column 0 of ycTable is yc_id, so this yields the id list for the contact lookup.
                string strIllId = tools.GetTabelToString(ycTable, 0, ",");
                DataTable idTable = query.GetCondisonTable(ycregLstTable, "yc_id in ( " + strIllId + ")");
                DataTable filterTable1 = idTable.DefaultView.ToTable(true, "cid");
                string regid = tools.GetTabelToString(filterTable1);

                oda.Open();
                int ss = oda.ExecuteNonQuery("delete TT_REPORT_CID_TEMP");
                int regidTemp;
                for (int j = 0; j < filterTable1.Rows.Count; j++)
                {
                    regidTemp = Convert.ToInt32(filterTable1.Rows[j]["cid"]);
                    string ss2 = "insert into TT_REPORT_CID_TEMP values(" + regidTemp + ")";
                    int ss3 = oda.ExecuteNonQuery(ss2);
                }
                oda.Close();

                string sqlLxlx = "select cid from TT_REPORT_CID_TEMP";
                string sqlLxfs = "select cid,content,contact_type_id from kh_client_contact where contact_type_id in(1,2)  and cid in(" + sqlLxlx + ") order by is_defalt_show desc";
                log.Info("sql语句：" + sqlLxfs);
                reglist = query.GetTable(sqlLxfs);

            }



            for (int i = 0; i < ycTable.Rows.Count; i++)
            {
                int getId = Convert.ToInt32(ycTable.Rows[i]["yc_id"]);
                string getName = ycTable.Rows[i]["异常名称"].ToString();

                DataTable idTable = null;
                // Item abnormalities keep rows with no state or with result_state equal to state;
                // ks abnormalities keep every abnormal row for the id.
                if (ycTable.Rows[i]["yc_type"].ToString().Trim().Equals("2")) {
                   idTable = query.GetCondisonTable(ycregLstTable, "yc_id=" + getId + " and (state is null or result_state= state) ");
                }else{
                    idTable = query.GetCondisonTable(ycregLstTable, "yc_id=" + getId);
                }
                    
                int yc_num = query.getCountDistinct(idTable, "cid");
                string nameStr = getName;
                string zhuzhaungCaption = nameStr + ": 异常人数" + yc_num + "人";

                DataView dvid = idTable.DefaultView;
                DataTable filterTable;
                if (isBooking)
                {
                    if (isPayAddItems)
                    {
                        filterTable = dvid.ToTable(true, "ccode", "name");
                        filterTable.Columns[0].ColumnName = "barcode";
                    }
                    else
                    {
                        filterTable = dvid.ToTable(true, "barcode", "name");
                    }
                }
                else
                {
                    filterTable = dvid.ToTable(true, "cid", "name");
                }

                DataRow newRow26 = valueTable.NewRow();
                valueID++;
                newRow26["ValuesID"] = valueID;
                newRow26["OrganizationID"] = 1;
                newRow26["CaptionName"] = "单位前" + m + "位异常人员名单";
                newRow26["PaiMing"] = xuhao;
                newRow26["IsShow"] = 1;
                newRow26["ShowType1"] = 1;
                newRow26["ShowType2"] = 0;
                newRow26["IsStartOrEndTable"] = 0;
                newRow26["Value1"] = zhuzhaungCaption;
                valueTable.Rows.Add(newRow26);



                // Three people per row with the same break rules as the illness list;
                // GetIsStartOrEndTable2 sets the position codes.
                for (int j = 0; j < filterTable.Rows.Count; j += 3)
                {

                    DataRow newRow = valueTable.NewRow();
                    valueID++;
                    newRow["ValuesID"] = valueID;
                    newRow["OrganizationID"] = 1;
                    newRow["CaptionName"] = "单位前" + m + "位异常人员名单";
                    newRow["PaiMing"] = xuhao;
                    newRow["IsShow"] = 1;
                    newRow["ShowType1"] = 2;
                    newRow["ShowType2"] = 6;
                    newRow["IsStartOrEndTable"] = GetIsStartOrEndTable2(filterTable.Rows.Count, j);
                    if (isBooking)
                    {
                        newRow["Value1"] = filterTable.Rows[j]["barcode"].ToString();
                        newRow["Value2"] = filterTable.Rows[j]["name"].ToString();
                        if (j + 1 == filterTable.Rows.Count)
                        {
                            valueTable.Rows.Add(newRow);
                            break;
                        }
                        if (j + 2 == filterTable.Rows.Count)
                        {
                            newRow["Value3"] = filterTable.Rows[j + 1]["barcode"].ToString();
                            newRow["Value4"] = filterTable.Rows[j + 1]["name"].ToString();
                            valueTable.Rows.Add(newRow);
                            break;
                        }
                        newRow["Value3"] = filterTable.Rows[j + 1]["barcode"].ToString();
                        newRow["Value4"] = filterTable.Rows[j + 1]["name"].ToString();
                        newRow["Value5"] = filterTable.Rows[j + 2]["barcode"].ToString();
                        newRow["Value6"] = filterTable.Rows[j + 2]["name"].ToString();
                    }
                    else
                    {
                        int cid_temp = Convert.ToInt32(filterTable.Rows[j]["cid"]);
                        // Contact type 1 is tried first, with type 2 as the fallback when the
                        // result is empty.
                        string contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 1");
                        if (contact == "")
                        {
                            contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 2");
                        }
                        newRow["Value1"] = contact;
                        newRow["Value2"] = filterTable.Rows[j]["name"].ToString();
                        if (j + 1 == filterTable.Rows.Count)
                        {
                            valueTable.Rows.Add(newRow);
                            break;
                        }
                        cid_temp = Convert.ToInt32(filterTable.Rows[j + 1]["cid"]);
                        contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 1");
                        if (contact == "")
                        {
                            contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 2");
                        }

                        if (j + 2 == filterTable.Rows.Count)
                        {
                            newRow["Value3"] = contact;
                            newRow["Value4"] = filterTable.Rows[j + 1]["name"].ToString();
                            valueTable.Rows.Add(newRow);
                            break;
                        }
                        newRow["Value3"] = contact;
                        newRow["Value4"] = filterTable.Rows[j + 1]["name"].ToString();
                        cid_temp = Convert.ToInt32(filterTable.Rows[j + 2]["cid"]);
                        contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 1");
                        if (contact == "")
                        {
                            contact = query.GetConditionScalar(reglist, "content", "cid = " + cid_temp + "and contact_type_id = 2");
                        }
                        newRow["Value5"] = contact;
                        newRow["Value6"] = filterTable.Rows[j + 2]["name"].ToString();

                    }
                    valueTable.Rows.Add(newRow);
                }
            }
        }
        /// <summary>
        /// Builds the message for the count check in GetNIll from people in range who have the
        /// illness. It lists each unchecked linked combo as barcode plus combo name followed by
        /// ",\n". If there are none, it lists the departments of the illness and a prompt, and
        /// returns an empty string when neither query finds rows.
        /// </summary>
        private string GetShowStr(int illID)
        {
            string showStr = "";
            // Unchecked (is_checked = 0) combos linked to the illness through report_m_iils_coms.
            string sqlStr = "select * from v_tj_person_meal where com_id  in( (select com_id from report_m_iils_coms where report_m_iils_id = " + illID
                + ")) and is_checked = 0 ";
            sqlStr += " and reg_id in(select distinct (reg_id) from v_check_result_ill_tjbg t where ill_id = " + illID + " and reg_id in (select " +
                "reg_id from TT_REPORT_TEMP))";

            DataTable newTable = query.GetTable(sqlStr);
            if (newTable.Rows.Count > 0)
            {
                for (int i = 0; i < newTable.Rows.Count; i++)
                {
                    string strBarCode = newTable.Rows[i]["barcode"].ToString();
                    string strComName = newTable.Rows[i]["com_name"].ToString();
                    showStr += strBarCode + strComName + ",\n";
                }
            }
            else
            {
                // Fallback: names of the departments whose results produced this illness.
                string sqlStr41 = "select item_name from xm_item where item_id in(select distinct ksnameid from v_check_result_ill_tjbg t where ill_id = " + illID + ")";
                DataTable newTable41 = query.GetTable(sqlStr41);
                if (newTable41.Rows.Count > 0)
                {
                    for (int i = 0; i < newTable41.Rows.Count; i++)
                    {
                        string strKSName = newTable41.Rows[i]["item_name"].ToString();
                        showStr += strKSName + ",";
                    }
                    showStr += "请查看以上科室中是否还有未设置的组合";
                }
            }
            return showStr;
        }
    }
}
