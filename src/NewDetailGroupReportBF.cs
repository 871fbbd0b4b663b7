/*
 * Builds the data tables behind a group health-check report. It combines Oracle queries with
 * in-memory DataTable filtering. A caller first runs IdInStr, and IdInStrLastYear for the
 * two-period layout. These write the registrations in scope into TT_REPORT_TEMP and the chosen
 * disease ids into tt_report_illid_temp, and set the fanWai filter strings that most later queries
 * append. GetDataNewSet then loads per-person disease rows and fills the lower-case values, users
 * and jibingtongji tables, while CreateAndfillValueTable fills the older Values layout section by
 * section, gated by constructor flags. The Fill methods share the valueID and xuhao counters and
 * pass results through fields such as checkRegLstTable and illTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Websharp.Data;
using LogHelper;
using Common;
using CommonHelper;

namespace CheckUpBF
{
    /// <summary>
    /// 团体报告生成器业务
    /// </summary>
    public class NewDetailGroupReportBF
    {
        /// <summary>
        /// Supplies string helpers used throughout: GetSplitString to break id lists and cover
        /// text, GetTabelToString to join a table's values into one string, and cutTail, which is
        /// applied to comma- or pause-mark-joined text before it is stored.
        /// </summary>
        private Tools tools;
        /// <summary>
        /// Runs every SELECT this class issues (GetTable, GetScalar, GetInt). It also filters
        /// DataTables already in memory with a row-filter expression (GetCondisonTable,
        /// GetConditionInt, GetConditionScalar) and counts distinct column values
        /// (getCountDistinct), which is how most head counts here are taken.
        /// </summary>
        private QueryBF query;
        /// <summary>
        /// Used only for the delete-then-insert batches that fill the report temp tables. Each
        /// batch is wrapped in Open and Close on this same instance, so the batches run one after
        /// another.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// 体检总人数
        /// </summary>
        string strCanJianZhongRenShu;
        /// <summary>
        /// 体检总人数
        /// </summary>
        int canJianZhongRenShu;

        /// <summary>
        /// Holds the batch list text; when present it takes the place of the group id as the scope,
        /// as IdInStr shows with batchIdString.
        /// </summary>
        string batchIDStr;//实际查询中 批次列表和团体id 只存在一个情况，如果有批次列表则用批次列表
        /// <summary>
        /// Top-N count for diseases. It only appears in captions such as "前n位疾病统计分析"; the number of
        /// disease rows comes from the selected ids, not from n.
        /// </summary>
        int n;//疾病新的列表前N位的N

        /// <summary>
        /// Top-M limit for abnormal items. GetMYiChang, GetMYiChang2 and GetMYiChang2_State remove
        /// rows from the end of the rate-sorted table until m remain, and the abnormal-section
        /// captions print it.
        /// </summary>
        int m;//m 前M位异常总览的前M位

        /// <summary>
        /// Set to the number of template rows in modelTable by the constructor and written to
        /// Front2 by CreateAndFillTable1.
        /// </summary>
        int numBeforeBase;//生成报告中疾病前n位
        /// <summary>
        /// Template rows read by FillValueTable_model: column 0 is the caption and column 1 the
        /// text. The caption "封面" switches to '#'-separated cover fields.
        /// </summary>
        DataTable modelTable;//固定的查询的表名

        /// <summary>
        /// Disease result table shared between sections. GetNIll and GetAllNIll replace it;
        /// GetNewHealthState adds age-band columns to it in place. FillValueTable_advice,
        /// FillValueTable_illPerson2 and the chart fillers read it.
        /// </summary>
        public DataTable illTable;//左侧查询界面-->疾病列表
        /// <summary>
        /// Abnormal-item ranking filled only by GetMYiChang. GetMYiChang2 and GetMYiChang2_State
        /// sort into a local variable of the same name and return that table without storing it
        /// here. FillValueTable_zzt2yc and FillValueTable_ycPerson read this field.
        /// </summary>
        DataTable ycTable;//异常列表

        /// <summary>
        /// Main output table. CreateValueTable builds it with the capitalised "Values" schema and
        /// CreateValuesNewTable with the lower-case "values" schema. Each rebuild discards rows
        /// already added, and every filler must write column names of the schema then in force or
        /// the DataRow indexer throws.
        /// </summary>
        DataTable valueTable;//参数表
        DataTable organizationTable;//项目单位表

        // 3.5数据表User和JibingTongji：用于导出名单和导出统计。因为名单是特殊的，所以要创建一个新的表。
        // 名单用来保存“实际体检人数”和“实际患病人数”的名单，T_Users。此表的内容，与表3.4中的内容相同，只不过
        // 没有列分组，只是多了一列是表3.4的“序号OrganizationID”。
        // 名单表T_Users的列定义，与T_Values是相同的，除主键序号ValuesID改为从数字1开始计，计到名单人数为止外，其它完全相同，
        // 所以创建此表时，列定义用表3.4来创建。
        // 统计用来保存“患病人数”的统计，T_JibingTongji。
        DataTable usersTable;//参数表
        /// <summary>
        /// One row per group and disease, written by FilJibingtongjiNewTable_illPerson. Its
        /// values_id repeats the values_id of the disease row in valueTable so the two can be
        /// joined.
        /// </summary>
        DataTable jibingtongjiTable;//T_JibingTongji 表


        int tjzrs;//体检总人数
        /// <summary>
        /// Root of the group tree used by IdInStr and IdInStrLastYear when neither a batch list nor
        /// groupIDStr is supplied. CreateAndFillNewTable1 also uses it to look up the group name
        /// printed on the report.
        /// </summary>
        int groupID;//团体id
        /// <summary>
        /// The is* switches below are read by CreateAndfillValueTable to decide whether each
        /// matching Fill step runs. The GetDataNewSet path fills its sections without consulting
        /// them.
        /// </summary>
        bool isCheckBase; //是否显示体检基本情况
        bool isMeal;//是否显示服务套餐内容
        bool isIllList;//是否显示常见疾病患病情况
        bool isIllAge;//是否显示疾病年龄分布情况
        bool isAdvice;//是否显示常见病综合防治建议
        /// <summary>
        /// 是否分析——基础表，图
        /// </summary>
        bool isZzt;//是否分析——基础表，图
        /// <summary>
        /// Chart-related switch stored by the constructor alongside isZzt.
        /// </summary>
        bool isZzt2;//是否分析——按图表数据方式  
        bool isReglst;//是否显示登记人员名单
        bool isNocheck;//是否显示未检人员名单
        bool isIllPerson;//是否显示疾病人员名单
        bool isAnalyse;//是否分析体检情况 分析结果
        /// <summary>
        /// Placed unchanged as Value1 of the first of the three rows FillAnalyse writes.
        /// </summary>
        string tjqkfxStr;//体检情况分析,用户控制面板上设置的分析 

        /// <summary>
        /// The six analysis tables below are read by FillAnalyse, which uses column 0 of each row
        /// and skips any table passed as null.
        /// </summary>
        DataTable menIllTable;//分析中男性 疾病
        DataTable menIllresonTable;//分析中男性 原因
        DataTable womenIllTable;//分析中女性 疾病
        DataTable womenIllresonTable;//分析中女性 原因
        DataTable menSumTable;//分析中男性 总结
        DataTable womenSumTable;//分析中女性 总结

        bool isYcList;//是否显示前m位异常情况统计排名
        bool isYcZzt;//是否输出异常数量分析表和图 
        bool isYcPerson;//是否显示异常名单

        /// <summary>
        /// Timing text that grows as sections run. Each step appends a label and a TimeSpan, and
        /// the accumulated text is public so a caller can read it after generation.
        /// </summary>
        public string timestr;
        string batchIDStr2;
        /// <summary>
        /// An empty string means no date filter. Otherwise IdInStr passes startDate and endDate to
        /// NewStatBF.GetComPerson, and IdInStrLastYear to GetComPersonLastYear, and splices the
        /// returned text into a reg_id in (...) clause.
        /// </summary>
        string startDate;
        string endDate;
        /// <summary>
        /// Age bounds where -1 turns the bound off. AgeDown is inclusive and AgeUp exclusive:
        /// AgeDown 30 with AgeUp 40 keeps reg_age 30 through 39.
        /// </summary>
        int AgeUp;
        int AgeDown;
        /// <summary>
        /// Client class and sex filters; -1 turns each one off in the IdInStr family.
        /// </summary>
        int classID;
        int sexID;
        string ageStr;
        string regIdInStr;
        /// <summary>
        /// A non-empty comma-separated batch id list. It wins over groupIDStr and groupID when
        /// IdInStr decides which registrations are in scope.
        /// </summary>
        string batchIdString;
        /// <summary>
        /// Filter text " and reg_id in (select reg_id from TT_REPORT_TEMP)" assigned at the end of
        /// IdInStr. It is null before that, and most queries in this class append it to restrict
        /// themselves to the report's registrations.
        /// </summary>
        string fanWai;
        /// <summary>
        /// The same scope filter written against alias a, for GetRegList, whose query joins
        /// tj_regist as a.
        /// </summary>
        string fanWai2;
        /// <summary>
        /// Scope filter for the previous period, assigned by IdInStrLastYear and appended by
        /// GetAllNIll's last-period queries.
        /// </summary>
        string fanWaiLastYear;

        /// <summary>
        /// Loaded once by the constructor. Each row pairs a disease id (report_m_iils_id) with a
        /// combination id (com_id). GetNIll and GetAllNIll filter it per disease to decide who was
        /// actually examined for that disease.
        /// </summary>
        DataTable report_m_iils_comsTable;

        /// <summary>
        /// Gets one row per disease and examined person each time GetNIll or GetAllNIll counts a
        /// type-1 disease. GetNewHealthState filters it by age, sex and disease to find the
        /// examined count for each age band.
        /// </summary>
        DataTable illCheckTabel; //记录疾病是某个检查项目且异常的，主键为疾病，cid，当前疾病和它的cid唯一

        /// <summary>
        /// Filled by setIllregLstTable with distinct disease-person-registration rows in scope,
        /// each carrying group_id and group_name. Person lists, per-group counts and age-band
        /// numerators all filter this table.
        /// </summary>
        DataTable illregLstTable; //报告中疾病表中的数据 主键 reg_id,ill_id

        /// <summary>
        /// Filled by setIllLastYearregLstTable from the previous-period scope.
        /// </summary>
        DataTable illLastYearregLstTable; //前一时间段报告中疾病表中的数据 主键 reg_id,ill_id

        /// <summary>
        /// Registrations in scope whose check_state_id is in the fixed list used by
        /// GetCanJianQingKuang3 and GetCanJianQingKuangNew. It is the denominator source for
        /// GetNIll, GetAllNIll, GetNianLingTeZhen and GetNewHealthState, so one of those two
        /// methods must run first.
        /// </summary>
        DataTable checkRegLstTable; //报告中体检人员

        /// <summary>
        /// The same examined-state filter applied to the previous-period registrations; set only by
        /// GetCanJianQingKuangNew and read by GetAllNIll.
        /// </summary>
        DataTable checkLastYearRegLstTable; //去年报告中体检人员

        /// <summary>
        /// Abnormal result rows (check_result_flag_id = 2) stored by GetMYiChang2 or
        /// GetMYiChang2_State. FillValueTable_ycPerson calls GetMYiChang2_State itself when this is
        /// still null.
        /// </summary>
        DataTable ycregLstTable;//报告中异常表中的数据 主键 reg_id,ill_id

        //否外层按查询界面部门（团体或单位）查询的条件 “ and group_id in(括号内容)”
        string groupIDStr;
        //否外层查询界面 疾病查询界面------产生的过滤条件（查询界面中被选中查询的疾病）能连接数据库的查询查询条件 和“（ in）”括号中的sql 如 imageries_id in（1001,1002）
        string illIds;

        /// <summary>
        /// Raw comma-separated disease ids. IdInStr splits this text and inserts each id into
        /// tt_report_illid_temp. The illIds field is spliced directly inside "ill_id in( ... )"
        /// clauses instead, and FillValueNewTable_illList also searches it as text.
        /// </summary>
        string allIllIds;//所选择的疾病  转换前的疾病id字符串 如 1001,1002

        /// <summary>
        /// Set by IdInStr to restrict ill_id to the ids stored in tt_report_illid_temp; GetAllNIll
        /// appends it to its disease queries.
        /// </summary>
        string fanWaiIllIDS;
        //所选择的疾病范围条件，如 and ill_id in(select illid from tt_report_illid_temp)

        string yiChangIds; //外层用户控制面板中选择的异常项目id

        /// <summary>
        /// log4net logger for this class. Most queries are logged at Info level before they run,
        /// including every single-row temp-table insert.
        /// </summary>
        private log4net.ILog log;

        DateTime dtStart;
        DateTime dtEnd;

        /// <summary>
        /// Turns a fraction into a percentage rounded to two decimals. Math.Round with no mode
        /// rounds midpoints to even: 0.714285 gives 71.43, and 0.123450 gives 12.345, which rounds
        /// to 12.34.
        /// </summary>
        decimal GetBFB(decimal dec)
        {
            dec = dec * 100;
            dec = Math.Round(dec, 2);
            return dec;
        }

        /// <summary>
        /// Computes the IsStartOrEndTable code for row i of a block of rowCount rows. The codes are
        /// 1 for the first row, 2 for the last, 3 for a block with one row, and 0 otherwise. For
        /// five rows this gives 1,0,0,0,2; for two rows 1,2; for one row 3.
        /// </summary>
        int GetIsStartOrEndTable(int rowCount, int i)
        {
            int StartOrEndTable = 0;
            if (rowCount == 1)
            {
                StartOrEndTable = 3;
            }
            if (rowCount == 2)
            {
                switch (i)
                {
                    case 0:
                        StartOrEndTable = 1;
                        break;
                    case 1:
                        StartOrEndTable = 2;
                        break;
                    default: break;

                }
            }
            if (rowCount >= 3)
            {
                if (i == 0)
                {
                    StartOrEndTable = 1;
                }
                else if (i == rowCount - 1)
                {
                    StartOrEndTable = 2;
                }
                else
                {
                    StartOrEndTable = 0;
                }
            }

            return StartOrEndTable;
        }
        /// <summary>
        /// Same codes for person lists printed three people per row, where i is the index of the
        /// first person on that row and rowCount counts people. Up to 3 people fit one row, which
        /// gets 3. With 4–6 people, j=0 gets 1 and j=3 gets 2. With 8 people, j=0,3,6 become 1,4,7:
        /// 1 gives 1, 4 gives 0, and 7 ≥ 6 gives 2.
        /// </summary>
        int GetIsStartOrEndTable2(int rowCount, int i)
        {
            i = i + 1;
            int StartOrEndTable = 0;
            if (rowCount <= 3)
            {
                StartOrEndTable = 3;
            }
            if (rowCount <= 6 && rowCount >= 4)
            {

                if (i <= 3)
                {
                    StartOrEndTable = 1;
                }
                else
                {
                    StartOrEndTable = 2;
                }
            }
            if (rowCount > 6)
            {

                if (i <= 3)
                {
                    StartOrEndTable = 1;
                }
                else if (i >= rowCount - 2)
                {
                    StartOrEndTable = 2;
                }
                else
                {
                    StartOrEndTable = 0;
                }
            }

            return StartOrEndTable;
        }

        /// <summary>
        /// Base list and count queries. IdInStr appends the TT_REPORT_TEMP reg_id filter to both
        /// fields, and does so again on every later call.
        /// </summary>
        private string sqlBase = "select barcode as 预约单号,get_group_all_name_by_id(GROUP_ID) as 团体名称,  name as 姓名,get_age_by_bir(birthday) as 年龄, sex_name as 性别,marriage_type_name as 婚否, meal_name as 套餐,reg_date as 登记日期,reg_check_time as 体检日期,check_state_name as 体检状态 from  v_new_reg_base where 1=1 ";

        private string sqlBaseCjqk = "select count(distinct cid) from v_fendavio_regid_sex where 1=1";

        /// <summary>
        /// 团体报告生成器业务构造函数
        /// </summary>
        /// <param name="n">查询界面 返回疾病新的列表前N位的N</param>
        /// <param name="modelTable">固定的查询的表名</param>
        /// <param name="isCheckBase">（提交参数）是否显示体检基本情况</param>
        /// <param name="isMeal">（提交参数）是否显示服务套餐内容</param>
        /// <param name="isIllList">（提交参数）是否显示常见疾病患病情况</param>
        /// <param name="isIllAge">（提交参数）是否显示疾病年龄分布情况</param>
        /// <param name="isAdvice">（提交参数）是否显示常见病综合防治建议</param>
        /// <param name="isReglst">（提交参数）是否显示登记人员名单</param>
        /// <param name="isNocheck">（提交参数）是否显示未检人员名单</param>
        /// <param name="isIllPerson">（提交参数）是否显示疾病人员名单</param>
        /// <param name="isAnalyse">（提交参数）是否分析体检情况</param>
        /// <param name="tjqkfxStr">（查询界面 体检情况分析）,用户控制面板上设置的分析 </param>
        /// <param name="ageUp">（提交参数）年龄上限</param>
        /// <param name="ageDown">（提交参数）年龄下限</param>
        /// <param name="classID">（提交参数）客户单位性质（社区，事业单位）</param>
        /// <param name="sexID">（提交参数）性别</param>
        /// <param name="m">返回 前M位异常总览的前M位</param>
        public NewDetailGroupReportBF(string groupIDStr, int groupID, string batchIdString, int n, DataTable modelTable, bool isCheckBase, bool isMeal, bool isIllList, bool isIllAge, bool isAdvice, bool isZzt, bool isZzt2, bool isReglst, bool isNocheck, bool isIllPerson, bool isAnalyse, string tjqkfxStr, DataTable menIllTable, DataTable menIllresonTable, DataTable menSumTable, DataTable womenIllTable, DataTable womenIllresonTable, DataTable womenSumTable, bool isYcList, int m, bool isYczzt, bool isYcPersong, string startDate, string endDate, int AgeUp, int AgeDown, int classID, int sexID, string timestr, string illIds, string yiChangIds, string allIllIds)
        {
            // Only stores options and creates helpers; no query touches TT_REPORT_TEMP here.
            // illIds and allIllIds must be non-null, because calling ToString on them in the log
            // line below throws otherwise.
            log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("初始化变量：illIds =" + illIds.ToString() + " allIllIds =" + allIllIds.ToString() + "疾病排名:" + isIllList.ToString() + "\r\n");
            this.illIds = illIds;
            this.allIllIds = allIllIds;
            this.yiChangIds = yiChangIds;
            this.groupIDStr = groupIDStr;
            //业务操作类
            this.query = new QueryBF();
            this.tools = new Tools();
            this.oda = new OracleDataAccess();

            this.n = n;
            // modelTable must be non-null: its row count becomes numBeforeBase here, and
            // FillValueTable_model later writes one row per template row.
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

            this.isYcList = isYcList;
            this.m = m;
            this.isYcZzt = isYczzt;
            this.isYcPerson = isYcPersong;

            this.startDate = startDate;
            this.endDate = endDate;

            this.AgeDown = AgeDown;
            this.AgeUp = AgeUp;
            this.sexID = sexID;
            this.classID = classID;

            this.batchIdString = batchIdString;
            // The disease-to-combination map is read once here, so later per-disease lookups only
            // filter this in-memory copy.
            report_m_iils_comsTable = query.GetTable("select * from report_m_iils_coms");

            // The illCheckTabel schema must exist before GetNIll or GetAllNIll append rows to it.
            createIllCheckTabel();
            this.timestr = timestr;

        }
        #region  2012-11-23
        /// <summary>
        /// Returns a one-row "Organization" table carrying n in Front1 and the template count in
        /// Front2.
        /// </summary>
        DataTable CreateAndFillTable1()
        {
            DataTable tableOrganization = new DataTable("Organization");
            tableOrganization.Columns.Add("OrganizationID", typeof(int));
            tableOrganization.Columns.Add("Front1", typeof(int));
            tableOrganization.Columns.Add("Front2", typeof(int));



            DataRow row = tableOrganization.NewRow();
            row["OrganizationID"] = 1;
            row["Front1"] = n;
            row["Front2"] = numBeforeBase;
            tableOrganization.Rows.Add(row);


            return tableOrganization;
        }
        #endregion

        #region 2012-11-28
        /// <summary>
        /// Returns the one-row header table for GetDataNewSet. Only organization_id,
        /// organization_name1 and organization_date1 are set; the other columns stay DBNull.
        /// </summary>
        DataTable CreateAndFillNewTable1()
        {
            DataTable tableOrganization = new DataTable("organization");
            tableOrganization.Columns.Add("organization_id", typeof(int));
            tableOrganization.Columns.Add("organization_name1", typeof(string));
            tableOrganization.Columns.Add("organization_date1", typeof(string));
            tableOrganization.Columns.Add("organization_date2", typeof(string));
            tableOrganization.Columns.Add("organization_name2", typeof(string));
            tableOrganization.Columns.Add("organization_else_info1", typeof(string));
            tableOrganization.Columns.Add("organization_else_info2", typeof(string));
            tableOrganization.Columns.Add("machine_values1", typeof(string));
            tableOrganization.Columns.Add("machine_values2", typeof(string));
            tableOrganization.Columns.Add("directory_values1", typeof(string));
            tableOrganization.Columns.Add("directory_values2", typeof(string));
            tableOrganization.Columns.Add("fuwuLinian_values1", typeof(string));
            tableOrganization.Columns.Add("fuwuLinian_values2", typeof(string));
            tableOrganization.Columns.Add("yiqishebei_values1", typeof(string));
            tableOrganization.Columns.Add("yiqishebei_values2", typeof(string));
            tableOrganization.Columns.Add("front1", typeof(string));
            tableOrganization.Columns.Add("front2", typeof(string));
            tableOrganization.Columns.Add("front3", typeof(string));
            tableOrganization.Columns.Add("front4", typeof(string));


            // The name always comes from groupID, even when the scope was narrowed by a batch list
            // or groupIDStr.
            string sql = "select group_name from tt_groups where group_id =" + groupID;
            string groupName = this.query.GetScalar(sql);


            DataRow row = tableOrganization.NewRow();
            row["organization_id"] = 1;
            row["organization_name1"] = groupName;
            // DateTime.ToString with no format uses the current thread culture, so the date layout
            // follows the machine's settings.
            row["organization_date1"] = DateTime.Now.ToString();
            tableOrganization.Rows.Add(row);


            return tableOrganization;
        }

        /// <summary>
        /// 只创建Values的列结构
        /// </summary>
        void CreateValuesNewTable()
        {

            // Replaces valueTable with the lower-case schema used by GetDataNewSet. Each filler
            // marks its section in type1: "1" basics, "2" package, "3" disease ratios, "4"
            // personal summary. The value columns are all strings, so any text can be stored.
            valueTable = new DataTable("values");

            #region
            valueTable.Columns.Add("values_id", typeof(int));         
            valueTable.Columns.Add("organization_id", typeof(int));
            valueTable.Columns.Add("caption_name1", typeof(string)); 
            valueTable.Columns.Add("caption_name2", typeof(string)); 
            valueTable.Columns.Add("type1", typeof(string));  
            valueTable.Columns.Add("type2", typeof(string));  
            valueTable.Columns.Add("value1", typeof(string));
            valueTable.Columns.Add("value2", typeof(string));
            valueTable.Columns.Add("value3", typeof(string));
            valueTable.Columns.Add("value4", typeof(string));
            valueTable.Columns.Add("value5", typeof(string));
            valueTable.Columns.Add("value6", typeof(string));
            valueTable.Columns.Add("value7", typeof(string));
            valueTable.Columns.Add("value8", typeof(string));
            valueTable.Columns.Add("value9", typeof(string));
            valueTable.Columns.Add("value10", typeof(string));
            valueTable.Columns.Add("value11", typeof(string));
            valueTable.Columns.Add("value12", typeof(string));
            valueTable.Columns.Add("value13", typeof(string));
            valueTable.Columns.Add("value14", typeof(string));
            valueTable.Columns.Add("value15", typeof(string));
            valueTable.Columns.Add("value16", typeof(string));
            valueTable.Columns.Add("value17", typeof(string));
            valueTable.Columns.Add("value18", typeof(string));
            valueTable.Columns.Add("value19", typeof(string));
            valueTable.Columns.Add("value20", typeof(string));
            valueTable.Columns.Add("value21", typeof(string));
            valueTable.Columns.Add("value22", typeof(string));
            valueTable.Columns.Add("value23", typeof(string));
            valueTable.Columns.Add("value24", typeof(string));
            valueTable.Columns.Add("value25", typeof(string));
            valueTable.Columns.Add("value26", typeof(string));
            valueTable.Columns.Add("value27", typeof(string));
            valueTable.Columns.Add("value28", typeof(string));
            valueTable.Columns.Add("value29", typeof(string));
            valueTable.Columns.Add("value30", typeof(string));




            #endregion

        }

        /// <summary>
        /// 只创建User的列结构
        /// barcode 外来预约单号 name 被检人姓名 value1 -11：疾病名称列表 列表具体用法与用户控制面板类似 可按列增删
        /// </summary>
        void CreateUsersNewTable()
        {

            // Replaces usersTable. Each row is one sick person for one disease row of valueTable;
            // values_id repeats that row's values_id, so many rows share one value.
            usersTable = new DataTable("users");

            #region
            usersTable.Columns.Add("values_id", typeof(int));//主键
            usersTable.Columns.Add("barcode", typeof(string));
            usersTable.Columns.Add("name", typeof(string));
            usersTable.Columns.Add("value1", typeof(string));
            usersTable.Columns.Add("value2", typeof(string));
            usersTable.Columns.Add("value3", typeof(string));
            usersTable.Columns.Add("value4", typeof(string));
            usersTable.Columns.Add("value5", typeof(string));
            usersTable.Columns.Add("value6", typeof(string));
            usersTable.Columns.Add("value7", typeof(string));
            usersTable.Columns.Add("value8", typeof(string));
            usersTable.Columns.Add("value9", typeof(string));
            usersTable.Columns.Add("value10", typeof(string));
            usersTable.Columns.Add("value11", typeof(string));
            #endregion

        }

        /// <summary>
        /// 只创建JIbingtongji的列结构
        /// </summary>
        void CreateJibingtongjiNewTable()
        {
            // Replaces jibingtongjiTable. mc holds a group name, count the number of sick people
            // in that group, and info1 the group id.
            jibingtongjiTable = new DataTable("jibingtongji");

            #region
            jibingtongjiTable.Columns.Add("values_id", typeof(int));
            jibingtongjiTable.Columns.Add("mc", typeof(string));
            jibingtongjiTable.Columns.Add("count", typeof(string));
            jibingtongjiTable.Columns.Add("info1", typeof(string));
            jibingtongjiTable.Columns.Add("info2", typeof(string));
            jibingtongjiTable.Columns.Add("info3", typeof(string));
            jibingtongjiTable.Columns.Add("info4", typeof(string));
            jibingtongjiTable.Columns.Add("info5", typeof(string));
            jibingtongjiTable.Columns.Add("info6", typeof(string));
            jibingtongjiTable.Columns.Add("info7", typeof(string));
            jibingtongjiTable.Columns.Add("info8", typeof(string));
            jibingtongjiTable.Columns.Add("info9", typeof(string));
            jibingtongjiTable.Columns.Add("info10", typeof(string));
            jibingtongjiTable.Columns.Add("info11", typeof(string));

            #endregion

        }
        /// <summary>
        /// 得到新的团体报告图形或电子报告的数据集 若方法需求有变则原方法不改动 拷贝出新方法改动
        /// 为住院体检准备新表存放
        /// 为两个年对比子准备新表存放
        /// 上网查询不依赖子报告
        /// 去掉年龄性别分布
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataNewSet()
        {
            // Runs the new-layout report. Order matters. IdInStr fills TT_REPORT_TEMP and sets
            // fanWai; IdInStrLastYear fills the previous-period table; setIllregLstTable reads
            // fanWai; and CreateAndfillValueNewTable needs all three. Progress markers go through
            // LogerHelper.ErrorLog.
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告1开始....................");
            IdInStr();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告1结束....................");
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告2开始....................");
            IdInStrLastYear();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告2结束....................");
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告3开始....................");
            setIllregLstTable();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告3结束....................");
            DataSet dt = new DataSet();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告4开始....................");
            // CreateAndFillNewTable1 issues its own group-name query and returns a fresh table
            // that the DataSet takes as its first member.
            dt.Tables.Add(CreateAndFillNewTable1());
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告4结束....................");
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告5开始....................");
            // Creates valueTable, usersTable and jibingtongjiTable from scratch. It must come
            // before the three Tables.Add calls, which read those fields.
            CreateAndfillValueNewTable();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告5结束....................");
            dt.Tables.Add(valueTable);
            dt.Tables.Add(usersTable);
            dt.Tables.Add(jibingtongjiTable);
            return dt;
        }
        /// <summary>
        /// 得到新的团体报告图形或电子报告的数据集 若方法需求有变则原方法不改动 拷贝出新方法改动
        /// 为住院体检准备新表存放
        /// 为两个年对比子准备新表存放
        /// 上网查询不依赖子报告
        /// 去掉年龄性别分布
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataNewSet(string sqlCondtion)
        {
            // Same sequence as GetDataNewSet, with extra query text for the scope. The text is
            // appended straight after "where 1=1", so it must begin with a space and "and".
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告1开始....................");
            IdInStr(sqlCondtion);
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告1结束....................");
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告2开始....................");
            IdInStrLastYear();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告2结束....................");
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告3开始....................");
            setIllregLstTable();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告3结束....................");
            DataSet dt = new DataSet();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告4开始....................");
            dt.Tables.Add(CreateAndFillNewTable1());
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告4结束....................");
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告5开始....................");
            CreateAndfillValueNewTable();
            LogHelper.LogerHelper.ErrorLog("获取新的团体报告5结束....................");
            dt.Tables.Add(valueTable);
            dt.Tables.Add(usersTable);
            dt.Tables.Add(jibingtongjiTable);
            return dt;
        }
        /// <summary>
        /// 生成表数据
        /// </summary>
        public void CreateAndfillValueNewTable()
        {

            //创建表头
            CreateValuesNewTable();           

            // Fill order matters. The basics section calls GetCanJianQingKuangNew, which sets
            // checkRegLstTable and checkLastYearRegLstTable before GetAllNIll reads them for the
            // disease ratio section.
            DateTime dtStart1 = DateTime.Now;
            FillValueNewTable_CheckBase();
            DateTime dtEnd1 = DateTime.Now;
            TimeSpan ts1 = dtEnd1 - dtStart1;
            int ss1 = ts1.Milliseconds;
            timestr = timestr + "体检基本情况" + ts1.ToString() + "毫秒\n";

            // This path always adds the package row; isMeal is not consulted here.
            FillValueNewTable_Meal();

            DateTime dtEnd2 = DateTime.Now;
            TimeSpan ts2 = dtEnd2 - dtEnd1;
            // usersTable and jibingtongjiTable must exist before the disease ratio section, which
            // adds rows to both.
            CreateUsersNewTable();
            CreateJibingtongjiNewTable();//创建User,Jibingtongji

            //体检疾病比例表
            FillValueNewTable_illList();
            DateTime dtStart2 = DateTime.Now;
            TimeSpan ts3 = dtStart2 - dtEnd2;
            timestr = timestr + "职工体检疾病比例表" + ts3.ToString() + "毫秒\n";

            //职工个人疾病汇总
            FillZggrjbhzNewTable_illList();
            DateTime dtEnd_2 = DateTime.Now;
            TimeSpan ts_2 = dtEnd_2 - dtStart2;
            timestr = timestr + "个人疾病汇总列表" + ts_2.ToString() + "毫秒\n";

        }

        /// <summary>
        /// 得到新的职工患病人数中疾病出现的年龄段的人数的表 illAgeTable
        /// 存放对象，女0至29 男0至29 总0至29 。。。依次进行，以此列名存放
        /// 传值对象
        /// 默认所有的疾病数据都加在一起
        /// 
        /// </summary>
        /// <returns></returns>
        public DataTable GetNewHealthState()
        {
            //数据库中存放的年龄段并转换成此方法中使用的对象
            DataTable stateTable = query.GetTable("select down,up from kh_age_group_m");

            // Adds age-band counts and rates to illTable for each disease and each band in
            // kh_age_group_m. Columns are added only while handling the first disease, so with no
            // disease rows illTable comes back unchanged. Band bounds become names: down 30, up 39
            // gives "男30至39", "女30至39", "总30至39" and the same names with a "率" suffix.
            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                int illid = Convert.ToInt32(illTable.Rows[i]["ill_id"]);
                int illtype = Convert.ToInt32(illTable.Rows[i]["ills_type_id"]);

                for (int j = 0; j < stateTable.Rows.Count; j++)
                {
                    int down = Convert.ToInt32(stateTable.Rows[j]["down"]);
                    int up = Convert.ToInt32(stateTable.Rows[j]["up"]);

                    //患病人数
                    string Sex0t29Male = "女" + down.ToString() + "至" + up.ToString();
                    string Sex0t29Female = "男" + down.ToString() + "至" + up.ToString();
                    string Sex0t29SumAble = "总" + down.ToString() + "至" + up.ToString();

                    //患病率
                    string Sex0t29RateMale = "女" + down.ToString() + "至" + up.ToString() + "率";
                    string Sex0t29RateFemale = "男" + down.ToString() + "至" + up.ToString() + "率";
                    string Sex0t29RateSumAble = "总" + down.ToString() + "至" + up.ToString() + "率";

                    //第一次创建
                    if (i == 0)
                    {
                        illTable.Columns.Add(Sex0t29Male, typeof(string));
                        illTable.Columns.Add(Sex0t29Female, typeof(string));
                        illTable.Columns.Add(Sex0t29SumAble, typeof(string));
                        illTable.Columns.Add(Sex0t29RateMale, typeof(string));
                        illTable.Columns.Add(Sex0t29RateFemale, typeof(string));
                        illTable.Columns.Add(Sex0t29RateSumAble, typeof(string));
                    }

                    // Both bounds are inclusive in this row filter: a band of 30–39 keeps reg_age
                    // 30 and 39.
                    string strWhere = " (reg_age <= " + up + " and reg_age>= " + down + ")";

                    string men0t29wherestr = strWhere + "and sex_id = 1 and ill_id = " + illid;

                    string women0t29wherestr = strWhere + "and sex_id = 2 and ill_id = " + illid;

                    string checkCount = strWhere + "and sex_id = 1 ";
                    string checkCount1 = strWhere + "and sex_id = 2 ";
                    DataTable illtjbgtemp = new DataTable();
                    int hisnum = 0;
                    DataTable illtjbgtemp1 = new DataTable();
                    int hisnum1 = 0;
                    // Type-2 diseases use everyone examined in the band and sex (checkRegLstTable)
                    // as the denominator. Other types use the people recorded in illCheckTabel for
                    // this disease, so GetNIll or GetAllNIll must already have run for the same
                    // diseases.
                    if (illtype == 2)
                    {
                        illtjbgtemp = query.GetCondisonTable(checkRegLstTable, checkCount);
                        hisnum = query.getCountDistinct(illtjbgtemp, "cid");
                        illtjbgtemp1 = query.GetCondisonTable(checkRegLstTable, checkCount1);
                        hisnum1 = query.getCountDistinct(illtjbgtemp1, "cid");
                    }
                    else
                    {
                        illtjbgtemp = query.GetCondisonTable(illCheckTabel, men0t29wherestr);
                        hisnum = query.getCountDistinct(illtjbgtemp, "cid");
                        illtjbgtemp1 = query.GetCondisonTable(illCheckTabel, women0t29wherestr);
                        hisnum1 = query.getCountDistinct(illtjbgtemp1, "cid");
                    }

                    // The numerator counts distinct sick people of this band and disease from
                    // illregLstTable, once with sex_id = 1 and once with sex_id = 2.
                    DataTable illArchiveTable = query.GetCondisonTable(illregLstTable, men0t29wherestr);

                    int hisCountSum = query.getCountDistinct(illArchiveTable, "cid");

                    decimal hisrethisCountSum;
                    hisrethisCountSum = 0;
                    // A band with nobody examined yields a rate of 0 instead of dividing by zero.
                    if (hisnum != 0)
                    {
                        hisrethisCountSum = Convert.ToDecimal(hisCountSum) / Convert.ToDecimal(hisnum);
                    }
                    DataTable illArchiveTable1 = query.GetCondisonTable(illregLstTable, women0t29wherestr);

                    int hisCountSum1 = query.getCountDistinct(illArchiveTable1, "cid");

                    decimal hisrethisCountSum1;
                    hisrethisCountSum1 = 0;
                    if (hisnum1 != 0)
                    {
                        hisrethisCountSum1 = Convert.ToDecimal(hisCountSum1) / Convert.ToDecimal(hisnum1);
                    }
                    decimal hisrethisCountSumAll;
                    hisrethisCountSumAll = 0;
                    // The total rate pools both sexes: 3 of 20 men and 1 of 10 women give 4/30 =
                    // 0.1333, which GetBFB turns into 13.33.
                    if (hisnum1 + hisnum != 0)
                    {
                        hisrethisCountSumAll = Convert.ToDecimal(hisCountSum + hisCountSum1) / Convert.ToDecimal(hisnum1 + hisnum);
                    }
                    // Columns prefixed 女 receive the sex_id = 2 counts and rates; columns prefixed
                    // 男 receive the sex_id = 1 ones. FillValueTable_illAge reads them by those
                    // prefixes.
                    illTable.Rows[i][Sex0t29Male] = hisCountSum1;                   
                    illTable.Rows[i][Sex0t29Female] = hisCountSum;                   
                    illTable.Rows[i][Sex0t29SumAble] = hisCountSum + hisCountSum1;                 

                    illTable.Rows[i][Sex0t29RateMale] = GetBFB(hisrethisCountSum1);
                    illTable.Rows[i][Sex0t29RateFemale] = GetBFB(hisrethisCountSum);
                    illTable.Rows[i][Sex0t29RateSumAble] = GetBFB(hisrethisCountSumAll);                  
                }

            }
            return illTable;
        }
        /// <summary>
        /// 登记人员名单
        /// </summary>
        /// <returns></returns>
        public DataTable GetRegList()
        {
            // TiJLR_IsPayAddItemsCanCheck picks the booking number column. When it returns true,
            // b.ccode appears as 预约单号; otherwise a.barcode does. The two queries differ only in
            // that column.
            Query_sys_para_lstBF query2 = new Query_sys_para_lstBF();
            bool IsPayAdd = query2.TiJLR_IsPayAddItemsCanCheck();
            string sql = "";
            if (IsPayAdd)
            {
                sql = "select  b.ccode  as 预约单号,  b.name as 姓名,a.reg_age  as 年龄,decode(b.sex_id,1 ,'男',2,'女') as 性别, d.marriage_type_name as 婚否, (select distinct meal_name from tj_person_meal where reg_id = a.reg_id)  as 套餐, (select time from tj_reg_time where reg_id = a.reg_id and check_state_id = 23) as 登记日期 , (select min(time) from tj_reg_time   where check_state_id = 3 and reg_id = a.reg_id) as  体检日期,e.check_state_name as 体检状态 from tj_regist a,  kh_client b, kh_client_info c, kh_marriage_type d, tj_check_state e  where a.cid = b.cid and c.cid = b.cid and d.marriage_type_id = c.marriage_type_id and a.check_state_id = e.check_state_id ";
            }
            else
            {
                sql = "select  a.barcode  as 预约单号,  b.name as 姓名,a.reg_age  as 年龄,decode(b.sex_id,1 ,'男',2,'女') as 性别, d.marriage_type_name as 婚否, (select distinct meal_name from tj_person_meal where reg_id = a.reg_id)  as 套餐, (select time from tj_reg_time where reg_id = a.reg_id and check_state_id = 23) as 登记日期 , (select min(time) from tj_reg_time   where check_state_id = 3 and reg_id = a.reg_id) as  体检日期,e.check_state_name as 体检状态 from tj_regist a,  kh_client b, kh_client_info c, kh_marriage_type d, tj_check_state e  where a.cid = b.cid and c.cid = b.cid and d.marriage_type_id = c.marriage_type_id and a.check_state_id = e.check_state_id ";
            }
            // fanWai2 restricts tj_regist (alias a) to TT_REPORT_TEMP, so IdInStr must have run
            // first. The two date columns come from tj_reg_time rows with fixed state ids.
            sql += fanWai2;
            log.Info("sql语句：" + sql);
            return query.GetTable(sql);
        }

        /// <summary>
        /// 未检人员名单
        /// </summary>
        /// <returns></returns>
        public DataTable GetNotCheckAndInCheck()
        {
            // Lists registrations in check states 23 and 3, ordered by state. For rows in the
            // Enum_Regist_State.检中 state, it fills 未检项目 with the combinations not yet checked.
            Query_sys_para_lstBF query2 = new Query_sys_para_lstBF();
            bool IsPayAdd = query2.TiJLR_IsPayAddItemsCanCheck();
            string sql = "";
            if (IsPayAdd)
            {
                sql = "select a.reg_id, b.ccode  as 预约单号,a.check_state_id,  b.name as 姓名,a.reg_age  as 年龄,decode(b.sex_id,1 ,'男',2,'女') as 性别, d.marriage_type_name as 婚否, (select distinct meal_name from tj_person_meal where reg_id = a.reg_id)  as 套餐, (select time from tj_reg_time where reg_id = a.reg_id and check_state_id = 23) as 登记日期 , (select min(time) from tj_reg_time   where check_state_id = 3 and reg_id = a.reg_id) as  体检日期,e.check_state_name as 体检状态,null as 未检项目 from tj_regist a,  kh_client b, kh_client_info c, kh_marriage_type d, tj_check_state e  where a.cid = b.cid and c.cid = b.cid and d.marriage_type_id = c.marriage_type_id and a.check_state_id = e.check_state_id ";
            }
            else
            {
                sql = "select a.reg_id, a.barcode  as 预约单号,a.check_state_id,  b.name as 姓名,a.reg_age  as 年龄,decode(b.sex_id,1 ,'男',2,'女') as 性别, d.marriage_type_name as 婚否, (select distinct meal_name from tj_person_meal where reg_id = a.reg_id)  as 套餐, (select time from tj_reg_time where reg_id = a.reg_id and check_state_id = 23) as 登记日期 , (select min(time) from tj_reg_time   where check_state_id = 3 and reg_id = a.reg_id) as  体检日期,e.check_state_name as 体检状态,null as 未检项目 from tj_regist a,  kh_client b, kh_client_info c, kh_marriage_type d, tj_check_state e  where a.cid = b.cid and c.cid = b.cid and d.marriage_type_id = c.marriage_type_id and a.check_state_id = e.check_state_id ";
            }
            sql += fanWai;
            // fanWai ends with a closing parenthesis, so the state condition can follow it
            // directly in the SQL.
            sql += "and a.check_state_id in (23,3) order by a.check_state_id";
            log.Info("sql语句：" + sql);
            DataTable tempdt = query.GetTable(sql);
            // All unchecked combinations in scope are loaded once and then filtered per
            // registration in memory, which avoids one query per person.
            DataTable temptable = query.GetTable("select com_name,reg_id,is_checked from v_tj_person_meal_tjbg where is_checked = 0 " + fanWai);
            for (int i = 0; i < tempdt.Rows.Count; i++)
            {
                int check_state_id = Convert.ToInt32(tempdt.Rows[i]["check_state_id"]);
                // Rows in any other state keep the null 未检项目 selected in the SQL.
                if (check_state_id == (int)Enum_Regist_State.检中)
                {
                    int reg_id = Convert.ToInt32(tempdt.Rows[i]["reg_id"]);
                    DataTable temp2 = query.GetCondisonTable(temptable, "reg_id = " + reg_id);
                    tempdt.Rows[i]["未检项目"] = tools.GetTabelToString(temp2);
                }
            }
            return tempdt;
        }
        /// <summary>
        /// 带ID的异常列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetMYiChang()
        {


            //体检是否已经总结
            string sql1 = "select distinct reg_id from v_fendavio_regid_sex where  1=1  and check_state_id in(3,4,48,49)" + fanWai;
            //这里默认体检完成是指医生已经总结完毕
            //签到也算是体检完成，如果没有签到则是无效，如果有签到体检且医生没有总结，
            //则要提换成医生签到异常，但是医生总结的时候不考虑他是男是女是未知
            DataTable cheStaD = query.GetTable(sql1);
            // Counts distinct registrations in the listed states for this local total. The field
            // canJianZhongRenShu is not changed here.
            int canJianZhongRenShu = cheStaD.Rows.Count;
            //取出异常
            string yichangSql = "select distinct yc_id,yc_name as 异常名称 ,count(distinct cid) as 异常人数,1 as yc_type,state from v_fendavio_check_item_yc_ks_mb  where 1=1 " + fanWai + " and check_result_flag_id = 2 group by yc_id,yc_name,state union  select distinct yc_id,yc_name as 异常名称 ,count(distinct cid) as 异常人数,2 as yc_type,state from v_fendavio_check_item_yc_item_mb  where 1=1 " + fanWai + " and check_result_flag_id = 2 group by yc_id,yc_name,state ";
            // Union of department-based (yc_type 1) and item-based (yc_type 2) abnormal counts for
            // results flagged 2. Each is grouped by id, name and state. The union removes exact
            // duplicate rows.
            DataTable yichangTable = query.GetTable(yichangSql);


            // 实际体检人数 holds text, while 异常率 holds a decimal so the later sort compares numbers.
            yichangTable.Columns.Add("实际体检人数", typeof(string));
            yichangTable.Columns.Add("异常率", typeof(decimal));


            //取得实际体检人数
            for (int i = 0; i < yichangTable.Rows.Count; i++)
            {
                #region  走科室体检进度
                // For each abnormal item, the denominator is the number of distinct people with
                // is_checked = 1 for that id in the view the row came from.
                int current = canJianZhongRenShu;
                int yc_id = Convert.ToInt32(yichangTable.Rows[i]["yc_id"]);
                string State=yichangTable.Rows[i]["state"].ToString();
                int yccount = Convert.ToInt32(yichangTable.Rows[i]["异常人数"]);
                int ycType = Convert.ToInt32(yichangTable.Rows[i]["yc_type"]);
                string sqlstr = "";
                int hiscount = 0;
                decimal dec = 0;
                string tatalTable = "v_fendavio_check_item_yc_ks_mb";
                // Item-based rows also match result_state to the row's state: a blank state
                // matches a null result_state, and anything else is compared as a quoted literal.
                if (ycType == 2)
                {
                    tatalTable = "v_fendavio_check_item_yc_item_mb";
                    if (State .Equals(""))
                    {
                        sqlstr = "select count(distinct cid) as tj_num from " + tatalTable + " where 1=1 and is_checked = 1 and yc_id = " + yc_id + " and result_state is null " + fanWai;
                    }
                    else
                    {
                        // Doubling single quotes keeps a state containing an apostrophe inside the
                        // SQL literal.
                        sqlstr = "select count(distinct cid) as tj_num from " + tatalTable + " where 1=1 and is_checked = 1 and yc_id = " + yc_id + " and result_state='" + State.Trim().Replace("'", "''") + "'" + fanWai;

                    }
                    hiscount = query.GetInt(sqlstr);
                    dec = 0;
                    // For example, 12 abnormal among 48 checked gives 0.25, which is stored as
                    // 25.00. With nobody checked the rate stays 0.
                    if (hiscount != 0)
                    {
                        dec = Convert.ToDecimal(yccount) / Convert.ToDecimal(hiscount);
                    }
                    yichangTable.Rows[i]["实际体检人数"] = hiscount;
                    yichangTable.Rows[i]["异常率"] = GetBFB(dec);
                }
                else
                {
                    // Department-based rows count everyone checked for the id, regardless of
                    // state.
                    sqlstr = "select count(distinct cid) as tj_num from " + tatalTable + " where 1=1 and is_checked = 1 and yc_id = " + yc_id + fanWai;
                    hiscount = query.GetInt(sqlstr);
                    dec = 0;
                    if (hiscount != 0)
                    {
                        dec = Convert.ToDecimal(yccount) / Convert.ToDecimal(hiscount);
                    }
                    yichangTable.Rows[i]["实际体检人数"] = hiscount;
                    yichangTable.Rows[i]["异常率"] = GetBFB(dec);
                }
                #endregion
            }

            // Sorting by 异常率 descending means that trimming from the end keeps the highest rates.
            DataView dv = yichangTable.DefaultView;
            dv.Sort = "异常率 desc";
            ycTable = dv.ToTable();//存放与异常列表

            //取前m位
            int Dcount = yichangTable.Rows.Count;
            // Rows are removed from the end until m remain. With 5 rows and m = 3, indexes 4 and 3
            // go. When m is at least the row count, nothing is removed; when m is 0 or less, every
            // row goes.
            if (m < Dcount)
            {
                for (int i = Dcount; i > m; i--)
                {
                    ycTable.Rows.RemoveAt(i - 1);
                }
            }
            return ycTable;
        }
        #endregion

        #region 新的疾病异常列表报表生成器 计算vo的数据
        /// <summary>
        /// 职工个人疾病汇总
        /// </summary>
        void FillZggrjbhzNewTable_illList()
        {
            // Adds one type "4" row per person returned by Illstat.GetIllResultAndAdvice for the
            // current scope. valueID keeps counting from the earlier sections.
            Illstat illstat = new Illstat();
            DataTable zggerdt = illstat.GetIllResultAndAdvice(fanWai);
            for (int i = 0; i < zggerdt.Rows.Count; i++)
            {
                DataRow newRowT = valueTable.NewRow();
                valueID++;
                newRowT["values_id"] = valueID;
                newRowT["organization_id"] = 1;               
                newRowT["caption_name1"] = "职工个人疾病汇总";
                newRowT["type1"] = "4";
                newRowT["value1"] = zggerdt.Rows[i]["预约单号"].ToString();
                newRowT["value2"] = zggerdt.Rows[i]["姓名"].ToString();
                newRowT["value3"] = zggerdt.Rows[i]["性别"].ToString();
                newRowT["value4"] = zggerdt.Rows[i]["登记时年龄"].ToString();
                newRowT["value5"] = zggerdt.Rows[i]["异常项目和结果"].ToString();
                newRowT["value6"] = zggerdt.Rows[i]["检查结果及主检建议"].ToString();
                newRowT["value7"] = zggerdt.Rows[i]["主检日期"].ToString();
                valueTable.Rows.Add(newRowT);

            }
        }
        #endregion

        #region 修改原代码向valueTable中添加数据的地方
        /// <summary>
        /// 生成表数据
        /// </summary>
        public void CreateAndfillValueTable()
        {
            // Older layout. Template rows come first, then each enabled section. TT_REPORT_TEMP
            // must already hold the scope because the queries below read it.
            DateTime dtStart1; 
            //创建表头
            CreateValueTable();
            //根据首先模版填充数据
            FillValueTable_model(); 
            // Timing starts after the template rows, so timestr's "体检基本情况" entry covers only the
            // basics step.
            dtStart1= DateTime.Now;
            
            if (isCheckBase)
            {
                FillValueTable_CheckBase();
            }
            else
            {
                // Even with the basics section off, GetCanJianQingKuang3 still runs because it
                // sets checkRegLstTable and canJianZhongRenShu, which the disease sections read.
                // Its table is discarded.
                DataTable canjianTable = GetCanJianQingKuang3();
            }
         
            DateTime dtEnd1 = DateTime.Now;
            TimeSpan ts1 = dtEnd1 - dtStart1;
            int ss1 = ts1.Milliseconds;
            timestr = timestr + "体检基本情况" + ts1.ToString() + "毫秒\n";
            //根据是否都为true计算所需的数据
            if (isMeal)
            {
                FillValueTable_Meal();
            }
            DateTime dtEnd2 = DateTime.Now;
            TimeSpan ts2 = dtEnd2 - dtEnd1;

            DateTime dtEnd_tj5;
            DateTime dtStart_tj5;
            DateTime dtStart_tj6;
            //常见疾病患病情况
            if (isIllList)
            {
                dtStart_tj5 = DateTime.Now;
                // FillValueTable_illListDetail calls GetNIll, which sets illTable and adds rows to
                // illCheckTabel. The age, advice and person-list sections below read both.
                FillValueTable_illListDetail();               
                dtEnd_tj5 = DateTime.Now;
            }
            else
            {
                dtStart_tj5 = DateTime.Now;
                dtEnd_tj5 = DateTime.Now;
            }
            TimeSpan ts_tj5 = dtEnd_tj5 - dtStart_tj5;
            int ss_tj5 = ts_tj5.Milliseconds;
            timestr = timestr + "疾病列表" + ts_tj5.ToString() + "毫秒\n";   
            //疾病年龄分布情况
            if (isIllAge)
            {
                // GetNewHealthState needs illTable and illCheckTabel from the disease list above.
                FillValueTable_illAge();               
            }

            DateTime dtEnd_tj6 = DateTime.Now;
            TimeSpan ts_tj6 = dtEnd_tj6 - dtEnd_tj5;
            int ss_tj6 = ts_tj6.Milliseconds;
            timestr = timestr + "疾病年龄分布" + ts_tj6.ToString() + "毫秒\n";

            //常见病综合防治建议
            if (isAdvice)
            {
                // The advice rows follow illTable's order, which GetNIll sorted by rate.
                FillValueTable_advice();
            }

            dtStart_tj6 = DateTime.Now;

            //疾病人员名单
            FillValueTable_illPerson2();
            DateTime dtEnd_tj7 = DateTime.Now;
            TimeSpan ts_tj7 = dtEnd_tj7 - dtStart_tj6;
            int ss_tj7 = ts_tj7.Milliseconds;

            //登记人员名单
            if (isReglst)
            {
                FillValueTable_reglst();
            }

            DateTime dtEnd_tj8 = DateTime.Now;
            TimeSpan ts_tj8 = dtEnd_tj8 - dtEnd_tj7;
            int ss_tj8 = ts_tj8.Milliseconds;
            timestr = timestr + "登记名单" + ts_tj8.ToString() + "毫秒\n";

            //未检人员名单
            if (isNocheck)
            {
                FillValueTable_nocheck();
            }
            DateTime dtEnd_tj9 = DateTime.Now;
            TimeSpan ts_tj9 = dtEnd_tj9 - dtEnd_tj8;
            int ss_tj9 = ts_tj9.Milliseconds;
            timestr = timestr + "未检人名单" + ts_tj9.ToString() + "毫秒\n";

            //异常情况分析
            if (isAnalyse)
            {
                // Three rows: the user's own text, then the composed male and female summaries.
                FillAnalyse();
            }
            DateTime dtEnd_tj10 = DateTime.Now;
            TimeSpan ts_tj10 = dtEnd_tj10 - dtEnd_tj9;
            int ss_tj10 = ts_tj10.Milliseconds;
            timestr = timestr + "体检情况分析" + ts_tj10.ToString() + "毫秒\n";



        }
        #endregion

        #region 参数

        //表头表用数据
        void CreateValueTable()
        {
            // Rebuilds valueTable with the capitalised schema. ValueCol4 and ValueCol42–47 are
            // decimal and ValueCol41 is int, so any text assigned to them must parse as a number
            // or the assignment throws. There is no ValueCol3.
            valueTable = new DataTable("Values");
            //在valueTable中创建各种列
            valueTable.Columns.Add("ValuesID", typeof(int));
            valueTable.Columns.Add("OrganizationID", typeof(int));
            valueTable.Columns.Add("CaptionName", typeof(string));
            valueTable.Columns.Add("PaiMing", typeof(int));
            valueTable.Columns.Add("IsShow", typeof(int));//0,没意义，除非是一个空行；1，有意义，参照ShowType1和ShowType2。
            valueTable.Columns.Add("ShowType1", typeof(string));//
            valueTable.Columns.Add("ShowType2", typeof(string));
            valueTable.Columns.Add("IsStartOrEndTable", typeof(string));//1表示表开始，2表示表结束，3表示表开始并结束，0其它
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
            valueTable.Columns.Add("ValueCol1", typeof(string));
            valueTable.Columns.Add("ValueCol2", typeof(string));
            valueTable.Columns.Add("ValueCol4", typeof(decimal));
            valueTable.Columns.Add("ValueCol5", typeof(string));
            valueTable.Columns.Add("ValueCol6", typeof(string));
            valueTable.Columns.Add("ValueCol7", typeof(string));
            valueTable.Columns.Add("ValueCol8", typeof(string));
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
            valueTable.Columns.Add("ValueCol42", typeof(decimal));
            valueTable.Columns.Add("ValueCol43", typeof(decimal));
            valueTable.Columns.Add("ValueCol44", typeof(decimal));
            valueTable.Columns.Add("ValueCol45", typeof(decimal));
            valueTable.Columns.Add("ValueCol46", typeof(decimal));
            valueTable.Columns.Add("ValueCol47", typeof(decimal));
            valueTable.Columns.Add("ValueCol41", typeof(int));

        }
        //按顺序向valueTable填充数据
        //参数
        int valueID = 0;
        /// <summary>
        /// valueID numbers every row added to valueTable and is never reset, so a second run
        /// continues from the last id. xuhao is the section number written to PaiMing.
        /// </summary>
        int xuhao = 0;
        #region 根据模版填充表格
        /// <summary>
        /// Starts the section numbering at the template count. Three template rows mean the next
        /// section gets PaiMing 4.
        /// </summary>
        void FillValueTable_model()
        {
            xuhao = modelTable.Rows.Count;//模版个数

            //此时的这个参数列表赋值的正确性是在此查询界面上检验的

            #region 根据模版填充表格
            for (int i = 0; i < modelTable.Rows.Count; i++)
            {
                DataRow newRowT1 = valueTable.NewRow();
                // Post-increment gives the first template row ValuesID 0, while later fillers
                // pre-increment.
                newRowT1["ValuesID"] = valueID++;
                newRowT1["OrganizationID"] = 1;
                newRowT1["CaptionName"] = modelTable.Rows[i][0].ToString();
                newRowT1["PaiMing"] = i + 1;
                // IsShow 0 marks template rows; the template text goes into Value1 unchanged
                // unless the caption is the cover.
                newRowT1["IsShow"] = 0;
                newRowT1["ShowType1"] = 1;
                newRowT1["ShowType2"] = 0;
                newRowT1["IsStartOrEndTable"] = 0;
                newRowT1["Value1"] = modelTable.Rows[i][1].ToString();

                #region 封面特殊化
                // For the cover row, the first four pieces that Tools.GetSplitString returns for
                // '#' become Value1–Value4, with every '@' removed and whitespace trimmed. Fewer
                // than four pieces makes the indexing throw.
                if (modelTable.Rows[i][0].ToString() == "封面")// "封面" 
                {
                    string[] splitModelStrings = tools.GetSplitString("#", modelTable.Rows[i][1].ToString());

                    newRowT1["Value1"] = splitModelStrings[0].ToString().Replace("@", "").Trim();
                    newRowT1["Value2"] = splitModelStrings[1].ToString().Replace("@", "").Trim();
                    newRowT1["Value3"] = splitModelStrings[2].ToString().Replace("@", "").Trim();
                    newRowT1["Value4"] = splitModelStrings[3].ToString().Replace("@", "").Trim();
                }
                #endregion

                valueTable.Rows.Add(newRowT1);
            }
            #endregion


        }
        #endregion

        #region 体检基本情况
        /// <summary>
        /// Writes two rows under one section number. The first holds the summary sentence; the
        /// second holds male, female and total counts and rates in the order Value1–Value10.
        /// </summary>
        void FillValueTable_CheckBase()
        {
            #region 体检基本情况
            //体检基本情况

            /*
             应检总人数：126	 男性： 67	 女性： 59	 
             实际参检人数：90	   男性： 45	 女性： 45	 
             实际参检率：71.43%	男性： 67.16%	女性： 76.27% 
             */
            DataTable canjianTable = GetCanJianQingKuang3();

            #region 体检基本情况填充第一行
            DataRow newRowT1 = valueTable.NewRow();
            valueID++;
            xuhao++;
            newRowT1["ValuesID"] = valueID;
            newRowT1["OrganizationID"] = 1;
            newRowT1["CaptionName"] = "体检基本情况";
            newRowT1["PaiMing"] = xuhao;
            newRowT1["IsShow"] = 1;
            newRowT1["ShowType1"] = 1;
            newRowT1["ShowType2"] = 0;
            // GetCanJianQingKuang3 always returns exactly one row, so index 0 is present even when
            // the scope is empty.
            newRowT1["Value1"] = canjianTable.Rows[0]["字符串"].ToString();
            newRowT1["IsStartOrEndTable"] = 0;
            valueTable.Rows.Add(newRowT1);
            #endregion

            #region 体检基本情况填充第二行
            DataRow newRowT2 = valueTable.NewRow();
            valueID++;
            newRowT2["ValuesID"] = valueID;
            newRowT2["OrganizationID"] = 1;
            newRowT2["CaptionName"] = "体检基本情况";
            newRowT2["PaiMing"] = xuhao;
            newRowT2["IsShow"] = 1;
            newRowT2["ShowType1"] = 2;
            newRowT2["ShowType2"] = 1;

            // This row opens a table (code 1) in the renderer's IsStartOrEndTable scheme.
            newRowT2["IsStartOrEndTable"] = 1;
            newRowT2["Value1"] = canjianTable.Rows[0]["应检总人数男"].ToString();
            newRowT2["Value2"] = canjianTable.Rows[0]["应检总人数女"].ToString();
            newRowT2["Value3"] = canjianTable.Rows[0]["参检总人数男"].ToString();
            newRowT2["Value4"] = canjianTable.Rows[0]["参检总人数女"].ToString();
            newRowT2["Value5"] = canjianTable.Rows[0]["体检率男"].ToString();
            newRowT2["Value6"] = canjianTable.Rows[0]["体检率女"].ToString();
            newRowT2["Value7"] = "";
            newRowT2["Value8"] = canjianTable.Rows[0]["应检总人数"].ToString();
            newRowT2["Value9"] = canjianTable.Rows[0]["参检总人数"].ToString();
            newRowT2["Value10"] = canjianTable.Rows[0]["总体检率"].ToString();
            newRowT2["Value11"] = "";
            valueTable.Rows.Add(newRowT2);
            #endregion


            #endregion

        }
        #endregion

        #region 新体检基本情况
        /// <summary>
        /// Builds a single type "1" row holding the basics counts and rates, followed by examined
        /// men and women per age band. It uses GetCanJianQingKuangNew, which also loads the
        /// previous-period examined list.
        /// </summary>
        void FillValueNewTable_CheckBase()
        {
            #region 体检基本情况
            //体检基本情况

            /*
             应检总人数：126	 男性： 67	 女性： 59	 
             实际参检人数：90	   男性： 45	 女性： 45	 
             实际参检率：71.43%	男性： 67.16%	女性： 76.27% 
             */
            DataTable canjianTable = GetCanJianQingKuangNew();

            #region 
            DataRow newRowT1 = valueTable.NewRow();
            valueID++;
            xuhao++;
            newRowT1["values_id"] = valueID;
            newRowT1["organization_id"] = 1;
            newRowT1["caption_name1"] = "体检基本情况";
            newRowT1["type1"] = "1";
            newRowT1["value1"] = canjianTable.Rows[0]["应检总人数男"].ToString();
            newRowT1["value2"] = canjianTable.Rows[0]["应检总人数女"].ToString();
            newRowT1["value3"] = canjianTable.Rows[0]["参检总人数男"].ToString();
            newRowT1["value4"] = canjianTable.Rows[0]["参检总人数女"].ToString();
            newRowT1["value5"] = canjianTable.Rows[0]["体检率男"].ToString();
            newRowT1["value6"] = canjianTable.Rows[0]["体检率女"].ToString();
            newRowT1["value7"] = "";

            //体检基本情况中增加 各年龄段男女参检人数
            DataTable careTable = GetNianLingTeZhenNew();
            // Row 0 of the age table is men and row 1 women, and columns are named "down至up".
            // kh_age_group_m must define exactly these six bands, or the column lookup throws.
            newRowT1["value8"] = careTable.Rows[0]["0至29"].ToString();
            newRowT1["value9"] = careTable.Rows[1]["0至29"].ToString();
            newRowT1["value10"] = careTable.Rows[0]["30至39"].ToString();
            newRowT1["value11"] = careTable.Rows[1]["30至39"].ToString();
            newRowT1["value12"] = careTable.Rows[0]["40至49"].ToString();
            newRowT1["value13"] = careTable.Rows[1]["40至49"].ToString();
            newRowT1["value14"] = careTable.Rows[0]["50至59"].ToString();
            newRowT1["value15"] = careTable.Rows[1]["50至59"].ToString();
            newRowT1["value16"] = careTable.Rows[0]["60至69"].ToString();
            newRowT1["value17"] = careTable.Rows[1]["60至69"].ToString();
            newRowT1["value18"] = careTable.Rows[0]["70至120"].ToString();
            newRowT1["value19"] = careTable.Rows[1]["70至120"].ToString();
            valueTable.Rows.Add(newRowT1);
            #endregion


            #endregion

        }
        #endregion

        #region 填充服务套餐内容方法
        /// <summary>
        /// Writes one row per package category from GetCheckCom2. GetIsStartOrEndTable marks the
        /// first and last rows so the renderer can open and close the table.
        /// </summary>
        void FillValueTable_Meal()
        {
            xuhao++;
            DataTable checkCom = GetCheckCom2();//服务套餐内容


            #region 服务套餐内容
            for (int i = 0; i < checkCom.Rows.Count; i++)
            {
                DataRow newRowT2 = valueTable.NewRow();
                valueID++;
                newRowT2["ValuesID"] = valueID;
                newRowT2["OrganizationID"] = 1;
                newRowT2["CaptionName"] = "服务套餐内容";
                newRowT2["PaiMing"] = xuhao;
                newRowT2["IsShow"] = 1;
                newRowT2["ShowType1"] = 2;
                newRowT2["ShowType2"] = 3;
                newRowT2["IsStartOrEndTable"] = GetIsStartOrEndTable(checkCom.Rows.Count, i);
                newRowT2["Value1"] = checkCom.Rows[i][0].ToString();
                newRowT2["Value2"] = checkCom.Rows[i][1].ToString();
                newRowT2["Value3"] = "";
                valueTable.Rows.Add(newRowT2);
            }
            #endregion

        }
        #endregion

        #region   新的填充服务套餐内容方法
        /// <summary>
        /// Packs up to three package categories into one type "2" row: category and content in
        /// value1/2, value4/5 and value7/8. Further categories are not written, and with none the
        /// row carries only its id, caption and type.
        /// </summary>
        void FillValueNewTable_Meal()
        {
            xuhao++;
            DataTable checkCom = GetCheckComNew();//服务套餐内容
            DataRow newRowT2 = valueTable.NewRow();
            valueID++;
            newRowT2["values_id"] = valueID;
            newRowT2["organization_id"] = 1;
            newRowT2["caption_name1"] = "服务套餐内容";
            newRowT2["type1"] = "2";
            if (checkCom.Rows.Count > 0)
            {             
                newRowT2["value1"] = checkCom.Rows[0][0].ToString();
                newRowT2["value2"] = checkCom.Rows[0][1].ToString();
                newRowT2["value3"] = "";
                if(checkCom.Rows.Count > 1){
                    newRowT2["value4"] = checkCom.Rows[1][0].ToString();
                    newRowT2["value5"] = checkCom.Rows[1][1].ToString();
                    newRowT2["value6"] = "";
                    if(checkCom.Rows.Count > 2){
                    newRowT2["value7"] = checkCom.Rows[2][0].ToString();
                    newRowT2["value8"] = checkCom.Rows[2][1].ToString();
                    newRowT2["value9"] = "";
                    }            
                }             
            }             
           valueTable.Rows.Add(newRowT2);            
        }
        #endregion

        #region 疾病列表
        /// <summary>
        /// For each disease in GetAllNIll's result, adds one type "3" row. Its values_id then keys
        /// that disease's person list in usersTable and its per-group counts in jibingtongjiTable.
        /// </summary>
        void FillValueNewTable_illList()
        {
            xuhao++;

            //疾病查出来的结果 每行一个疾病
            DataTable illTable = this.GetAllNIll();



            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                DataRow newRowT = valueTable.NewRow();
                valueID++;
                newRowT["values_id"] = valueID;
                newRowT["organization_id"] = 1;
                newRowT["caption_name1"] = "职工体检疾病比例表";
                newRowT["type1"] = "3";
                newRowT["value1"] = illTable.Rows[i]["bigtype"].ToString();
                newRowT["value2"] = illTable.Rows[i]["smalltype"].ToString();
                newRowT["value3"] = illTable.Rows[i]["疾病名称"].ToString();
                newRowT["value4"] = illTable.Rows[i]["患病人数"].ToString();
                newRowT["value5"] = illTable.Rows[i]["男性患病人数"].ToString();
                newRowT["value6"] = illTable.Rows[i]["女性患病人数"].ToString();
                newRowT["value7"] = illTable.Rows[i]["男性实际参检人数"].ToString();
                newRowT["value8"] = illTable.Rows[i]["女性实际参检人数"].ToString();
                newRowT["value9"] = illTable.Rows[i]["男性患病率"].ToString();
                newRowT["value10"] = illTable.Rows[i]["女性患病率"].ToString();
                newRowT["value11"] = illTable.Rows[i]["memo"].ToString();
                newRowT["value12"] = illTable.Rows[i]["advice"].ToString();
                newRowT["value13"] = illTable.Rows[i]["小于30"].ToString();
                newRowT["value14"] = illTable.Rows[i]["小于60"].ToString();
                newRowT["value15"] = illTable.Rows[i]["大于60"].ToString();               
                newRowT["value16"] = illTable.Rows[i]["去年参检人数"].ToString();
                newRowT["value17"] = illTable.Rows[i]["去年患病率"].ToString();
                // value18 is "1" when the disease id text appears anywhere inside the trimmed
                // illIds string, and "0" otherwise.
                if (illIds.Trim().Contains(illTable.Rows[i]["IllID"].ToString().Trim()))
                {
                    newRowT["value18"] = "1";// 导出疾病前N行时  将所选择的疾病置1
                }
                else
                {
                    newRowT["value18"] = "0";
                }
                // The row is added before the two calls below so they can reuse its valueID as
                // their link key.
                valueTable.Rows.Add(newRowT);
                //用户控制面板创建
                if (!illTable.Rows[i]["IllID"].ToString().Trim().Equals(""))
                {
                    // GetAllNIll sets IllID for every row, so each disease gets its person list
                    // and group counts.
                    int  illId = Convert.ToInt32(illTable.Rows[i]["IllID"].ToString().Trim());
                    //填充user 职工体检疾病比例表的名单
                    FillUsersNewTable_illPerson(illId, valueID);
                    //填充jibingtongji 疾病的体检分布情况
                    FilJibingtongjiNewTable_illPerson(illId, valueID);
                }
            }
        }

       
        #endregion

        #region 疾病列表内容详细展示
        /// <summary>
        /// Writes one row per disease from GetNIll, ranked by rate. ValueCol1 is the rank (i + 1),
        /// and the first and last rows carry the table start and end codes.
        /// </summary>
        void FillValueTable_illListDetail()
        {
            xuhao++;

            #region 描述
            DataTable illTable = this.GetNIll();


            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                DataRow newRowT4 = valueTable.NewRow();
                valueID++;

                newRowT4["ValuesID"] = valueID;
                newRowT4["OrganizationID"] = 1;
                newRowT4["CaptionName"] = "前" + n + "位疾病统计分析、柱状图和相关的防治知识";
                newRowT4["PaiMing"] = xuhao;
                newRowT4["IsShow"] = 1;
                newRowT4["ShowType1"] = 3;
                newRowT4["ShowType2"] = 4;
                newRowT4["IsStartOrEndTable"] = GetIsStartOrEndTable(illTable.Rows.Count, i);
                newRowT4["ValueCol1"] = i + 1;
                newRowT4["ValueCol2"] = illTable.Rows[i]["疾病名称"].ToString();
                newRowT4["ValueCol4"] = illTable.Rows[i]["患病人数"].ToString();
                // canJianZhongRenShu is the field set by GetCanJianQingKuang3: the distinct people
                // examined in scope.
                newRowT4["ValueCol5"] = canJianZhongRenShu;
                newRowT4["ValueCol6"] = illTable.Rows[i]["实际体检人数"].ToString();
                newRowT4["ValueCol7"] = illTable.Rows[i]["患病率"].ToString();
                newRowT4["ValueCol8"] = "";
                newRowT4["ValueCol9"] = illTable.Rows[i]["同类人群患病率"].ToString();

                newRowT4["ValueCol10"] = illTable.Rows[i]["男性患病人数"].ToString();
                newRowT4["ValueCol11"] = illTable.Rows[i]["男性实际参检人数"].ToString();
                newRowT4["ValueCol12"] = illTable.Rows[i]["男性患病率"].ToString();
                newRowT4["ValueCol13"] = illTable.Rows[i]["女性患病人数"].ToString();
                newRowT4["ValueCol14"] = illTable.Rows[i]["女性实际参检人数"].ToString();
                newRowT4["ValueCol15"] = illTable.Rows[i]["女性患病率"].ToString();

                newRowT4["ValueCol16"] = illTable.Rows[i]["疾病防治知识"].ToString();
                valueTable.Rows.Add(newRowT4);

            }
            #endregion


        }
        #endregion

        #region  疾病年龄分布情况
        /// <summary>
        /// 疾病年龄性别情况
        /// </summary>
        void FillValueTable_illAge()
        {
            // Maps GetNewHealthState's columns onto ValueCol5–ValueCol47. Men's and women's counts
            // alternate per band, followed by the totals and the rates. The fixed band names
            // require kh_age_group_m to define 0–29 through 70–120.
            xuhao++;
            #region 描述
            DataTable illTable = this.GetNewHealthState();



            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                DataRow newRowT5 = valueTable.NewRow();
                valueID++;

                newRowT5["ValuesID"] = valueID;
                newRowT5["OrganizationID"] = 1;
                newRowT5["CaptionName"] = "疾病年龄性别的分布";
                newRowT5["PaiMing"] = xuhao;
                newRowT5["IsShow"] = 1;
                newRowT5["ShowType1"] = 2;
                newRowT5["ShowType2"] = 5;
                newRowT5["IsStartOrEndTable"] = GetIsStartOrEndTable(illTable.Rows.Count, i);

                newRowT5["ValueCol1"] = i + 1;
                newRowT5["ValueCol2"] = illTable.Rows[i]["疾病名称"].ToString();
                newRowT5["ValueCol4"] = illTable.Rows[i]["患病人数"].ToString();

                // ValueCol42–47 are decimal columns, so the rate strings assigned there are
                // converted back to numbers.
                newRowT5["ValueCol5"] = illTable.Rows[i]["男0至29"].ToString();
                newRowT5["ValueCol6"] = illTable.Rows[i]["女0至29"].ToString();

                newRowT5["ValueCol7"] = illTable.Rows[i]["男30至39"].ToString();
                newRowT5["ValueCol8"] = illTable.Rows[i]["女30至39"].ToString();

                newRowT5["ValueCol9"] = illTable.Rows[i]["男40至49"].ToString();
                newRowT5["ValueCol10"] = illTable.Rows[i]["女40至49"].ToString();

                newRowT5["ValueCol11"] = illTable.Rows[i]["男50至59"].ToString();
                newRowT5["ValueCol12"] = illTable.Rows[i]["女50至59"].ToString();

                newRowT5["ValueCol13"] = illTable.Rows[i]["男60至69"].ToString();
                newRowT5["ValueCol14"] = illTable.Rows[i]["女60至69"].ToString();

                newRowT5["ValueCol15"] = illTable.Rows[i]["男70至120"].ToString();
                newRowT5["ValueCol16"] = illTable.Rows[i]["女70至120"].ToString();

                newRowT5["ValueCol17"] = illTable.Rows[i]["总0至29"].ToString();
                newRowT5["ValueCol18"] = illTable.Rows[i]["总30至39"].ToString();
                newRowT5["ValueCol19"] = illTable.Rows[i]["总40至49"].ToString();
                newRowT5["ValueCol20"] = illTable.Rows[i]["总50至59"].ToString();
                newRowT5["ValueCol21"] = illTable.Rows[i]["总60至69"].ToString();
                newRowT5["ValueCol22"] = illTable.Rows[i]["总70至120"].ToString();

                newRowT5["ValueCol23"] = illTable.Rows[i]["男0至29率"].ToString();
                newRowT5["ValueCol24"] = illTable.Rows[i]["男30至39率"].ToString();
                newRowT5["ValueCol25"] = illTable.Rows[i]["男40至49率"].ToString();
                newRowT5["ValueCol26"] = illTable.Rows[i]["男50至59率"].ToString();
                newRowT5["ValueCol27"] = illTable.Rows[i]["男60至69率"].ToString();
                newRowT5["ValueCol28"] = illTable.Rows[i]["男70至120率"].ToString();

                newRowT5["ValueCol29"] = illTable.Rows[i]["女0至29率"].ToString();
                newRowT5["ValueCol30"] = illTable.Rows[i]["女30至39率"].ToString();
                newRowT5["ValueCol31"] = illTable.Rows[i]["女40至49率"].ToString();
                newRowT5["ValueCol32"] = illTable.Rows[i]["女50至59率"].ToString();
                newRowT5["ValueCol33"] = illTable.Rows[i]["女60至69率"].ToString();
                newRowT5["ValueCol34"] = illTable.Rows[i]["女70至120率"].ToString();

                newRowT5["ValueCol42"] = illTable.Rows[i]["总0至29率"].ToString();
                newRowT5["ValueCol43"] = illTable.Rows[i]["总30至39率"].ToString();
                newRowT5["ValueCol44"] = illTable.Rows[i]["总40至49率"].ToString();
                newRowT5["ValueCol45"] = illTable.Rows[i]["总50至59率"].ToString();
                newRowT5["ValueCol46"] = illTable.Rows[i]["总60至69率"].ToString();
                newRowT5["ValueCol47"] = illTable.Rows[i]["总70至120率"].ToString();
             
                valueTable.Rows.Add(newRowT5);
            }
            #endregion
        }
        #endregion

        #region 常见病综合防治建议
        void FillValueTable_advice()
        {
            xuhao++;
            // Advice text is keyed by report_m_iils_id, which is matched to the disease id below.
            DataTable advice = query.GetTable("select report_m_iils_id, memo from report_m_iils");
            DataTable illListInfoT = illTable;

            #region 描述
            for (int i = 0; i < illListInfoT.Rows.Count; i++)
            {
                int illId = Convert.ToInt32(illListInfoT.Rows[i]["ill_id"]);
                string illName = illListInfoT.Rows[i]["疾病名称"].ToString();

                // Diseases with no advice row, or with empty memo text, are skipped.
                DataRow[] dr = advice.Select("report_m_iils_id = " + illId);
                if (dr.Length == 0)
                {
                    continue;
                }
                string memo = dr[0]["memo"].ToString();

                if (memo == "")
                {
                    continue;
                }

                DataRow newRowT_advice = valueTable.NewRow();
                valueID++;

                newRowT_advice["ValuesID"] = valueID;
                newRowT_advice["OrganizationID"] = 1;
                newRowT_advice["CaptionName"] = "常见病整体防治建议";
                newRowT_advice["PaiMing"] = xuhao;
                newRowT_advice["IsShow"] = 1;
                newRowT_advice["ShowType1"] = 1;//表示一列一行模式
                newRowT_advice["ShowType2"] = 0;
                newRowT_advice["IsStartOrEndTable"] = 0;
                // Numbering uses the disease's position in illTable, not a running count. If only
                // the 1st and 3rd diseases have advice, they print as "1." and "3.".
                newRowT_advice["Value1"] = (i + 1) + "." + illName + ": " + memo;


                valueTable.Rows.Add(newRowT_advice);
            }

            #endregion
        }


        #endregion

        #region 疾病的柱状图 暂时无用

        #region 疾病柱状图大标题
        /// <summary>
        /// Adds one header row for the disease chart section; it sets no IsStartOrEndTable value.
        /// </summary>
        void FillValueTable_zztHead()
        {            
            xuhao++;
            DataRow newRowT3;
            #region 描述

            newRowT3 = valueTable.NewRow();
            valueID++;

            newRowT3["ValuesID"] = valueID;
            newRowT3["OrganizationID"] = 1;
            newRowT3["CaptionName"] = "常见疾病患病人数及比较";
            newRowT3["PaiMing"] = xuhao;
            newRowT3["IsShow"] = 1;
            newRowT3["ShowType1"] = "";
            valueTable.Rows.Add(newRowT3);
            #endregion
        }
        #endregion

        #region 疾病柱状图
        /// <summary>
        /// Writes five rows per disease: examined, sick, healthy, rate and peer rate. Within each
        /// group, GetIsStartOrEndTable(5, j) yields 1,0,0,0,2.
        /// </summary>
        void FillValueTable_zzt()
        {
           
            xuhao++;
            DataTable illListInfoT = illTable;
            for (int i = 0; i < illListInfoT.Rows.Count; i++)
            {
                string illname = illListInfoT.Rows[i]["疾病名称"].ToString();
                int illsick = Convert.ToInt32(illListInfoT.Rows[i]["患病人数"]);
                int checkedNum = Convert.ToInt32(illListInfoT.Rows[i]["实际体检人数"]);
                decimal illper = Convert.ToDecimal(illListInfoT.Rows[i]["患病率"]);
                decimal illper2 = Convert.ToDecimal(illListInfoT.Rows[i]["同类人群患病率"]);

                string captionStr = illname + ":患病人数" + illsick + ", 参检总人数" + checkedNum + ", 患病率" + illper + ".";
                //添加五行

                for (int j = 0; j < 5; j++)
                {
                    DataRow newRowT3 = valueTable.NewRow();
                    valueID++;

                    newRowT3["ValuesID"] = valueID;
                    newRowT3["OrganizationID"] = 1;
                    newRowT3["CaptionName"] = captionStr;
                    newRowT3["PaiMing"] = xuhao;
                    newRowT3["IsShow"] = 1;
                    newRowT3["ShowType1"] = 4;
                    newRowT3["ShowType2"] = 0;
                    newRowT3["IsStartOrEndTable"] = GetIsStartOrEndTable(5, j);

                    switch (j)
                    {
                        case 0:
                            newRowT3["ValueCol2"] = "参检总人数";
                            newRowT3["ValueCol4"] = checkedNum;
                            break;
                        case 1:
                            newRowT3["ValueCol2"] = "患病人数";
                            newRowT3["ValueCol4"] = illsick;
                            break;
                        case 2:
                            newRowT3["ValueCol2"] = "正常人数";
                            // Healthy equals examined minus sick, for example 50 − 8 = 42.
                            newRowT3["ValueCol4"] = checkedNum - illsick;
                            break;
                        case 3:
                            newRowT3["ValueCol2"] = "患病率";
                            newRowT3["ValueCol4"] = illper;
                            break;
                        case 4:
                            newRowT3["ValueCol2"] = "同类人群患病率";
                            newRowT3["ValueCol4"] = illper2;
                            break;
                        default: break;
                    }


                    valueTable.Rows.Add(newRowT3);
                }


            }
        }

        #endregion

        #region 疾病柱状图2
        /// <summary>
        /// Writes one chart row per disease with the sick count in the int column ValueCol41.
        /// </summary>
        void FillValueTable_zzt2()
        {
            xuhao++;

            #region 描述
            DataTable illListInfoT = illTable;

            for (int i = 0; i < illListInfoT.Rows.Count; i++)
            {

                string illname = illListInfoT.Rows[i]["疾病名称"].ToString();
                int illsick = Convert.ToInt32(illListInfoT.Rows[i]["患病人数"]);


                DataRow newRowT3 = valueTable.NewRow();
                valueID++;

                newRowT3["ValuesID"] = valueID;
                newRowT3["OrganizationID"] = 1;
                newRowT3["CaptionName"] = "常见疾病患病人数及比较";
                newRowT3["PaiMing"] = xuhao;
                newRowT3["IsShow"] = 1;
                newRowT3["ShowType1"] = 4;
                newRowT3["ShowType2"] = 2;
                newRowT3["IsStartOrEndTable"] = 0;

                newRowT3["ValueCol2"] = illname;
                newRowT3["ValueCol41"] = illsick;


                valueTable.Rows.Add(newRowT3);

            }

            #endregion

        }
        #endregion

        #endregion




        #region 登记人员名单
        /// <summary>
        /// Copies GetRegList's columns into Value1 and Value3–Value10, leaving Value2 blank, so the
        /// layout matches the other person tables.
        /// </summary>
        void FillValueTable_reglst()
        {
            xuhao++;
            DataTable reglstTable = GetRegList();


            for (int i = 0; i < reglstTable.Rows.Count; i++)
            {
                DataRow newRowT3 = valueTable.NewRow();
                valueID++;

                newRowT3["ValuesID"] = valueID;
                newRowT3["OrganizationID"] = 1;
                newRowT3["CaptionName"] = "所有登记人员名单";
                newRowT3["PaiMing"] = xuhao;
                newRowT3["IsShow"] = 1;
                newRowT3["ShowType1"] = 2;
                newRowT3["ShowType2"] = 7;
                newRowT3["IsStartOrEndTable"] = GetIsStartOrEndTable(reglstTable.Rows.Count, i);

                newRowT3["Value1"] = reglstTable.Rows[i]["预约单号"].ToString();
                newRowT3["Value2"] = "";
                newRowT3["Value3"] = reglstTable.Rows[i]["姓名"].ToString();
                newRowT3["Value4"] = reglstTable.Rows[i]["年龄"].ToString();
                newRowT3["Value5"] = reglstTable.Rows[i]["性别"].ToString();
                newRowT3["Value6"] = reglstTable.Rows[i]["婚否"].ToString();
                newRowT3["Value7"] = reglstTable.Rows[i]["套餐"].ToString();
                newRowT3["Value8"] = reglstTable.Rows[i]["登记日期"].ToString();
                newRowT3["Value9"] = reglstTable.Rows[i]["体检日期"].ToString();
                newRowT3["Value10"] = reglstTable.Rows[i]["体检状态"].ToString();
                valueTable.Rows.Add(newRowT3);
            }
        }
        #endregion

        #region 未检人员名单
        /// <summary>
        /// Value9 holds the check state and Value10 the unchecked combinations that
        /// GetNotCheckAndInCheck filled for in-progress registrations.
        /// </summary>
        void FillValueTable_nocheck()
        {
            xuhao++;

            DataTable nocheckTable = GetNotCheckAndInCheck();


            for (int i = 0; i < nocheckTable.Rows.Count; i++)
            {
                DataRow newRowT3 = valueTable.NewRow();
                valueID++;

                newRowT3["ValuesID"] = valueID;
                newRowT3["OrganizationID"] = 1;
                newRowT3["CaptionName"] = "未检人员名单";
                newRowT3["PaiMing"] = xuhao;
                newRowT3["IsShow"] = 1;
                newRowT3["ShowType1"] = 2;
                newRowT3["ShowType2"] = 8;
                newRowT3["IsStartOrEndTable"] = GetIsStartOrEndTable(nocheckTable.Rows.Count, i);

                newRowT3["Value1"] = nocheckTable.Rows[i]["预约单号"].ToString();
                newRowT3["Value2"] = "";
                newRowT3["Value3"] = nocheckTable.Rows[i]["姓名"].ToString();
                newRowT3["Value4"] = nocheckTable.Rows[i]["年龄"].ToString();
                newRowT3["Value5"] = nocheckTable.Rows[i]["性别"].ToString();
                newRowT3["Value6"] = nocheckTable.Rows[i]["婚否"].ToString();
                newRowT3["Value7"] = nocheckTable.Rows[i]["套餐"].ToString();
                newRowT3["Value8"] = nocheckTable.Rows[i]["登记日期"].ToString();
                newRowT3["Value9"] = nocheckTable.Rows[i]["体检状态"].ToString();
                newRowT3["Value10"] = nocheckTable.Rows[i]["未检项目"].ToString();
                valueTable.Rows.Add(newRowT3);
            }


        }
        #endregion

        #region 体检情况分析
        /// <summary>
        /// 体检情况分析：用户设置的分析、男性分析、女性分析各一行
        /// </summary>
        void FillAnalyse()
        {
            // Composes one paragraph per sex: the diseases joined by "、" (finished with "等。" after
            // tools.cutTail), then a numbered reason list such as "(1)…(2)…", then each summary
            // line after a line break. Each part is added only when its table is non-null, and the
            // lead-in phrases only when it has rows.
            string menStr = "";
            string womenStr;
            if (menIllTable != null)
            {
                if (menIllTable.Rows.Count > 0)
                {
                    menStr += "男性体检中检出的疾病集中在";
                }
                for (int i = 0; i < menIllTable.Rows.Count; i++)
                {
                    menStr += menIllTable.Rows[i][0].ToString();
                    menStr += "、";
                }
                if (menIllTable.Rows.Count > 0)
                {
                    menStr = tools.cutTail(menStr);
                    menStr += "等。";
                }
            }
            if (menIllresonTable != null)
            {
                if (menIllresonTable.Rows.Count > 0)
                {
                    menStr += "这些疾病主要与以下因素有关：";
                }
                for (int i = 0; i < menIllresonTable.Rows.Count; i++)
                {
                    string reason = menIllresonTable.Rows[i][0].ToString();
                    menStr = menStr + "(" + (i + 1) + ")" + reason;
                }
            }
            if (menSumTable != null)
            {
                for (int i = 0; i < menSumTable.Rows.Count; i++)
                {
                    menStr = menStr + "\r\n" + menSumTable.Rows[i][0].ToString();
                }
            }

            womenStr = "";
            if (womenIllTable != null)
            {
                if (womenIllTable.Rows.Count > 0)
                {
                    womenStr += "女性体检中检出的疾病集中在";
                }
                for (int i = 0; i < womenIllTable.Rows.Count; i++)
                {
                    womenStr += womenIllTable.Rows[i][0].ToString();
                    womenStr += "、";
                }
                if (womenIllTable.Rows.Count > 0)
                {
                    womenStr = tools.cutTail(womenStr);
                    womenStr += "等。";
                }
            }
            if (womenIllresonTable != null)
            {
                if (womenIllresonTable.Rows.Count > 0)
                {
                    womenStr += "这些疾病主要与以下因素有关：";
                }
                for (int i = 0; i < womenIllresonTable.Rows.Count; i++)
                {
                    string reason = womenIllresonTable.Rows[i][0].ToString();
                    womenStr = womenStr + "(" + (i + 1) + ")" + reason;
                }
            }
            if (womenSumTable != null)
            {
                for (int i = 0; i < womenSumTable.Rows.Count; i++)
                {
                    womenStr = womenStr + "\r\n" + womenSumTable.Rows[i][0].ToString();
                }
            }

            // Writes three rows, and unlike other sections each row gets its own PaiMing because
            // xuhao advances inside the loop.
            for (int k = 1; k <= 3; k++)
            {
                xuhao++;
                DataRow newRowT = valueTable.NewRow();
                valueID++;

                newRowT["ValuesID"] = valueID;
                newRowT["OrganizationID"] = 1;
                newRowT["CaptionName"] = "体检情况分析";
                newRowT["PaiMing"] = xuhao;
                newRowT["IsShow"] = 1;
                newRowT["ShowType1"] = 1;
                newRowT["ShowType2"] = 0;
                newRowT["IsStartOrEndTable"] = 0;
                switch (k)
                {
                    case 1:
                        newRowT["Value1"] = tjqkfxStr;
                        break;
                    case 2:
                        newRowT["Value1"] = menStr;
                        break;
                    case 3:
                        newRowT["Value1"] = womenStr;
                        break;
                    default: break;
                }
                valueTable.Rows.Add(newRowT);
            }
        }
        #endregion

        #region 疾病人员名单
        void FillValueTable_illPerson2()
        {
            Query_sys_para_lstBF sysparaBF = new Query_sys_para_lstBF();
            // Picks which column to print as the booking number when IsBook is true: ccode when
            // this returns true, barcode otherwise.
            bool IsPayAdd = sysparaBF.TiJLR_IsPayAddItemsCanCheck();
            #region 数据库增加
            // An empty illTable produces no rows here.
            if (illTable.Rows.Count == 0)
            {
            }
            else
            {


                Query_sys_para_lstBF bookingTime = new Query_sys_para_lstBF();
                // When IsBook is false, the list prints each person's contact text instead of a
                // booking number, which needs the contact lookup below.
                bool IsBook = bookingTime.PaiJ_IsBooking_CheckTime();//单位报告疾病人员用什么号（单位预检号还是cid）
                DataTable ContactTable = new DataTable();

                if (!IsBook)
                {
                    #region
                    // Column 0 of illTable is ill_id in both GetNIll and GetAllNIll, so this text
                    // is the disease id list for the filter below.
                    string tempCid = tools.GetTabelToString(illTable, 0, ",");//所有疾病对应的所有人员cid


                    // Takes the distinct cids of everyone sick with any listed disease; they are
                    // written to TT_REPORT_CID_TEMP so one contact query can use them as a
                    // subselect.
                    DataTable ytp = query.GetCondisonTable(illregLstTable, "ill_id in ( " + tempCid + ")");
                    DataView dv = ytp.DefaultView;
                    DataTable Table1 = dv.ToTable(true, new string[] { "cid" });//添加cid
                    string cid2 = tools.GetTabelToString(Table1);

                    oda.Open();
                    // TT_REPORT_CID_TEMP is emptied first, so it holds only this report's people;
                    // each cid is then inserted one statement at a time.
                    int a1 = oda.ExecuteNonQuery("delete TT_REPORT_CID_TEMP");

                    for (int j = 0; j < Table1.Rows.Count; j++)
                    {
                        int cid1 = Convert.ToInt32(Table1.Rows[j]["cid"]);
                        string sqa = "insert into TT_REPORT_CID_TEMP values(" + cid1 + ")";
                        int a2 = oda.ExecuteNonQuery(sqa);
                    }
                    oda.Close();

                    string tempsql2 = "select cid from TT_REPORT_CID_TEMP";

                    // Loads contact types 1 and 2 for those people in one query; each person's
                    // text is then looked up in memory.
                    string sql = "select cid,content,contact_type_id from kh_client_contact where contact_type_id in(1,2)  and cid in(" + tempsql2 + ") order by  is_defalt_show desc";
                    log.Info("sql语句：" + sql);
                    ContactTable = query.GetTable(sql);

                    #endregion
                }

                //循环因疾病员
                for (int i = 0; i < illTable.Rows.Count; i++)
                {
                    // For each disease, adds a header row "name: 患病人数 N人", where N counts distinct
                    // cids, and then rows holding three people each.
                    int illId = Convert.ToInt32(illTable.Rows[i]["ill_id"]);
                    string illName = illTable.Rows[i]["疾病名称"].ToString();
                    //体检中暂时没有多个相似的疾病可以对应一个异常！
                    DataTable ytp = query.GetCondisonTable(illregLstTable, "ill_id=" + illId);
                    DataView dv = ytp.DefaultView;
                    DataTable dt;
                    if (IsBook)
                    {
                        if (IsPayAdd)
                        {
                            dt = dv.ToTable(true, new string[] { "ccode", "name" });
                            // ccode is renamed barcode so the printing code below reads a single
                            // column name.
                            dt.Columns[0].ColumnName = "barcode";
                        }
                        else
                        {
                            dt = dv.ToTable(true, new string[] { "barcode", "name" });
                        }
                    }
                    else
                    {
                        dt = dv.ToTable(true, new string[] { "cid", "name" });
                    }
                    // The distinct-cid count can be smaller than dt's rows when one person appears
                    // with different identifiers.
                    int countT = query.getCountDistinct(ytp, "cid");

                    string tempString = illName + ": 患病人数" + countT + "人";
                    DataRow newRowT3 = valueTable.NewRow();
                    valueID++;

                    newRowT3["ValuesID"] = valueID;
                    newRowT3["OrganizationID"] = 1;
                    newRowT3["CaptionName"] = "单位前" + n + "位患病人员名单";
                    // PaiMing reuses the current xuhao; this section does not advance the section
                    // number.
                    newRowT3["PaiMing"] = xuhao;
                    newRowT3["IsShow"] = 1;
                    newRowT3["ShowType1"] = 1;
                    newRowT3["ShowType2"] = 0;
                    newRowT3["IsStartOrEndTable"] = 0;

                    newRowT3["Value1"] = tempString;
                    valueTable.Rows.Add(newRowT3);
                    //循环疾病对应的人员
                    for (int j = 0; j < dt.Rows.Count; j += 3)
                    {

                        // Each row holds up to three people in Value1/2, Value3/4 and Value5/6.
                        // With 7 people, j = 0 and 3 give full rows, and j = 6 writes one pair,
                        // adds the row and leaves the loop.
                        DataRow newRowT4 = valueTable.NewRow();
                        valueID++;

                        newRowT4["ValuesID"] = valueID;
                        newRowT4["OrganizationID"] = 1;
                        newRowT4["CaptionName"] = "单位前" + n + "位患病人员名单";
                        newRowT4["PaiMing"] = xuhao;
                        newRowT4["IsShow"] = 1;
                        newRowT4["ShowType1"] = 2;
                        newRowT4["ShowType2"] = 6;
                        newRowT4["IsStartOrEndTable"] = GetIsStartOrEndTable2(dt.Rows.Count, j);
                        if (IsBook)
                        {
                            newRowT4["Value1"] = dt.Rows[j]["barcode"].ToString();
                            newRowT4["Value2"] = dt.Rows[j]["name"].ToString();

                            // The early breaks add the partial last row themselves, so it is not
                            // added twice by the Add at the loop's end.
                            if ((j + 1) == dt.Rows.Count)
                            {
                                valueTable.Rows.Add(newRowT4);
                                break;
                            }

                            if ((j + 2) == dt.Rows.Count)
                            {
                                newRowT4["Value3"] = dt.Rows[j + 1]["barcode"].ToString();
                                newRowT4["Value4"] = dt.Rows[j + 1]["name"].ToString();
                                valueTable.Rows.Add(newRowT4);
                                break;
                            }

                            newRowT4["Value3"] = dt.Rows[j + 1]["barcode"].ToString();
                            newRowT4["Value4"] = dt.Rows[j + 1]["name"].ToString();

                            newRowT4["Value5"] = dt.Rows[j + 2]["barcode"].ToString();
                            newRowT4["Value6"] = dt.Rows[j + 2]["name"].ToString();
                        }
                        else
                        {

                            int cidx = Convert.ToInt32(dt.Rows[j]["cid"]);
                            // Contact type 1 is used first; when that lookup returns an empty
                            // string, type 2 is tried.
                            string tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 1");
                            if (tel == "")
                            {
                                tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 2");

                            }


                            newRowT4["Value1"] = tel;
                            newRowT4["Value2"] = dt.Rows[j]["name"].ToString();

                            if ((j + 1) == dt.Rows.Count)
                            {
                                valueTable.Rows.Add(newRowT4);
                                break;
                            }

                            cidx = Convert.ToInt32(dt.Rows[j + 1]["cid"]);
                            tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 1");
                            if (tel == "")
                            {
                                tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 2");

                            }



                            if ((j + 2) == dt.Rows.Count)
                            {
                                newRowT4["Value3"] = tel;
                                newRowT4["Value4"] = dt.Rows[j + 1]["name"].ToString();
                                valueTable.Rows.Add(newRowT4);
                                break;
                            }

                            newRowT4["Value3"] = tel;
                            newRowT4["Value4"] = dt.Rows[j + 1]["name"].ToString();

                            cidx = Convert.ToInt32(dt.Rows[j + 2]["cid"]);
                            tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 1");
                            if (tel == "")
                            {
                                tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 2");

                            }


                            newRowT4["Value5"] = tel;
                            newRowT4["Value6"] = dt.Rows[j + 2]["name"].ToString();

                        }
                        // Reached only for a full row of three people.
                        valueTable.Rows.Add(newRowT4);

                    }
                }
            }
            #endregion
        }
        #endregion

        #region 为住院做的新的方法
        /// <summary>
        /// 为表user 中存储是常见疾病人员名单作准备（表user要存储对应的疾病的人员名单）
        /// </summary>
        /// <param name="illID">当前的疾病</param>
        /// <param name="valueID">检查疾病的类型的id</param>
        void FillUsersNewTable_illPerson(int illID, int valueID)
        {
            //某个疾病对应的患病人员
            DataTable temptable = query.GetCondisonTable(illregLstTable, "ill_id=" + illID);
            
            // Adds one users row per illregLstTable row for this disease. The rows are not made
            // distinct, so a person with several matching rows appears several times.
            for (int i = 0; i < temptable.Rows.Count; i++)
            {
                DataRow temprow = usersTable.NewRow();
                temprow["values_id"] = valueID;                
                temprow["barcode"] = temptable.Rows[i]["barcode"].ToString();
                temprow["name"] = temptable.Rows[i]["name"].ToString();
                usersTable.Rows.Add(temprow);
            }
        }

        /// <summary>
        /// 为表 jibingtongji中存储在各个团体下检查本种疾病的人数做准备
        /// </summary>
        /// <param name="illID">当前的疾病</param>
        /// <param name="valueID">检查疾病的类型的id</param>
        void FilJibingtongjiNewTable_illPerson(int illID, int valueID)
        { 
            //团体下每个楼宇，每个部门，没有分级
            DataTable groupTable = query.getConditionDistinctTable(illregLstTable, "group_id");
            // For each distinct group_id in illregLstTable, counts distinct sick cids for this
            // disease. Only groups with at least one row get a jibingtongji row.
            for (int i = 0; i < groupTable.Rows.Count; i++)
            {
               //各种团体下某种疾病的检查人员的集合
                DataTable temptable = query.GetCondisonTable(illregLstTable, "group_id = " + groupTable.Rows[i]["group_id"].ToString().Trim() + " and ill_id = "+illID);
                if (temptable.Rows.Count > 0)
                {
                    //团体下拥有某个疾病人数     
                    int countT = query.getCountDistinct(temptable, "cid");
                    DataRow newRowT = jibingtongjiTable.NewRow();
                    newRowT["values_id"] = valueID;
                    // Every row in temptable shares this group_id, so the first row supplies the
                    // group name and id.
                    newRowT["mc"] = temptable.Rows[0]["group_name"].ToString();//团体名称
                    newRowT["count"] = countT.ToString();//疾病对应人数
                    newRowT["info1"] = (temptable.Rows[0]["group_id"]).ToString();//单位group_id
                    jibingtongjiTable.Rows.Add(newRowT);
                }
            }
        }
        #endregion

        #region 异常列表
        void FillValueTable_ycList()
        {
            xuhao++;

            #region 描述
            // GetMYiChang2_State returns at most m abnormal items sorted by rate.
            DataTable ycListInfo = GetMYiChang2_State();

            for (int i = 0; i < ycListInfo.Rows.Count; i++)
            {
                DataRow newRowT4 = valueTable.NewRow();
                valueID++;
                newRowT4["ValuesID"] = valueID;
                newRowT4["OrganizationID"] = 1;
                newRowT4["CaptionName"] = "单位前" + m + "位异常情况统计排名";
                newRowT4["PaiMing"] = xuhao;
                newRowT4["IsShow"] = 1;
                newRowT4["ShowType1"] = 3;
                newRowT4["ShowType2"] = 10;
                newRowT4["IsStartOrEndTable"] = GetIsStartOrEndTable(ycListInfo.Rows.Count, i);
                newRowT4["ValueCol1"] = i + 1;
                newRowT4["ValueCol2"] = ycListInfo.Rows[i]["异常名称"].ToString();
                newRowT4["ValueCol4"] = ycListInfo.Rows[i]["异常人数"].ToString();
                newRowT4["ValueCol5"] = canJianZhongRenShu;
                newRowT4["ValueCol6"] = ycListInfo.Rows[i]["实际体检人数"].ToString();

                // The rate already holds two decimals from GetBFB, so this rounding leaves it
                // unchanged.
                decimal obj = Convert.ToDecimal(ycListInfo.Rows[i]["异常率"]);
                obj = Math.Round(obj, 2);
                newRowT4["ValueCol7"] = obj.ToString();

                newRowT4["ValueCol9"] = "";

                valueTable.Rows.Add(newRowT4);
            }
            #endregion
        }

        #endregion

        #region 异常 图
        /// <summary>
        /// Adds one header row for the abnormal chart; like the disease chart header, it has no
        /// table start or end code.
        /// </summary>
        void FillValueTable_zztHeadyc()
        {
            xuhao++;
            #region 描述

            DataRow newRowT3 = valueTable.NewRow();
            valueID++;

            newRowT3["ValuesID"] = valueID;
            newRowT3["OrganizationID"] = 1;
            newRowT3["CaptionName"] = "常见异常患病人数及比较";
            newRowT3["PaiMing"] = xuhao;
            newRowT3["IsShow"] = 1;
            newRowT3["ShowType1"] = "";
            valueTable.Rows.Add(newRowT3);
            #endregion
        }
        void FillValueTable_zzt2yc()
        {
            xuhao++;

            #region 描述
            // Reads the ycTable field, which only GetMYiChang fills.
            DataTable illListInfoT = ycTable;

            for (int i = 0; i < illListInfoT.Rows.Count; i++)
            {

                string illname = illListInfoT.Rows[i]["异常名称"].ToString();
                int illsick = Convert.ToInt32(illListInfoT.Rows[i]["异常人数"]);


                DataRow newRowT3 = valueTable.NewRow();
                valueID++;

                newRowT3["ValuesID"] = valueID;
                newRowT3["OrganizationID"] = 1;
                newRowT3["CaptionName"] = "常见异常患病人数及比较";
                newRowT3["PaiMing"] = xuhao;
                newRowT3["IsShow"] = 1;
                newRowT3["ShowType1"] = 4;
                newRowT3["ShowType2"] = 2;
                newRowT3["IsStartOrEndTable"] = 0;

                newRowT3["ValueCol2"] = illname;
                newRowT3["ValueCol41"] = illsick;
                valueTable.Rows.Add(newRowT3);

            }
            #endregion
        }
        #endregion

        #region 异常人员名单
        /// <summary>
        /// Prints people per abnormal item in the same three-per-row layout as
        /// FillValueTable_illPerson2. It reads the ycTable field from GetMYiChang and the abnormal
        /// rows in ycregLstTable.
        /// </summary>
        void FillValueTable_ycPerson()
        {

            Query_sys_para_lstBF sysparaBF = new Query_sys_para_lstBF();
            bool IsPayAdd = sysparaBF.TiJLR_IsPayAddItemsCanCheck();

            if (ycTable.Rows.Count == 0)
            {

            }
            else
            {
                // ycregLstTable is filled as a side effect of GetMYiChang2_State; its return value
                // is not used here.
                if (ycregLstTable == null)
                {
                    GetMYiChang2_State();
                }
                xuhao++;
                Query_sys_para_lstBF bookingTime = new Query_sys_para_lstBF();
                bool IsBook = bookingTime.PaiJ_IsBooking_CheckTime();

                DataTable ContactTable = new DataTable();

                if (!IsBook)
                {
                    #region
                    // Column 0 of the ycTable field is yc_id, so this text lists abnormal item ids
                    // for the filter below.
                    string tempCid = tools.GetTabelToString(ycTable, 0, ",");//所有异常对应的所有人员cid

                    DataTable ytp = query.GetCondisonTable(ycregLstTable, "yc_id in ( " + tempCid + ")");
                    DataView dv = ytp.DefaultView;
                    DataTable Table1 = dv.ToTable(true, new string[] { "cid" });//添加cid
                    string cid2 = tools.GetTabelToString(Table1);

                    oda.Open();
                    int a1 = oda.ExecuteNonQuery("delete TT_REPORT_CID_TEMP");

                    for (int j = 0; j < Table1.Rows.Count; j++)
                    {
                        int cid1 = Convert.ToInt32(Table1.Rows[j]["cid"]);
                        string sqa = "insert into TT_REPORT_CID_TEMP values(" + cid1 + ")";
                        int a2 = oda.ExecuteNonQuery(sqa);
                    }
                    oda.Close();

                    string tempsql2 = "select cid from TT_REPORT_CID_TEMP";

                    string sql = "select cid,content,contact_type_id from kh_client_contact where contact_type_id in(1,2)  and cid in(" + tempsql2 + ") order by is_defalt_show desc";
                    log.Info("sql语句：" + sql);
                    ContactTable = query.GetTable(sql);
                    #endregion
                }


                DataTable ycListInfo = ycTable;

                //循环因异常人员
                for (int i = 0; i < ycListInfo.Rows.Count; i++)
                {
                    int ycId = Convert.ToInt32(ycListInfo.Rows[i]["yc_id"]);
                    string ycName = ycListInfo.Rows[i]["异常名称"].ToString();
                    DataTable ytp = null;
                    // For item-based abnormalities the filter also compares each row's
                    // result_state column with its state column.
                    if (ycListInfo.Rows[i]["yc_type"].ToString().Trim().Equals("2"))
                    {
                        ytp = query.GetCondisonTable(ycregLstTable, "yc_id=" + ycId + " and result_state= state ");
                    }
                    else
                    {

                        ytp = query.GetCondisonTable(ycregLstTable, "yc_id=" + ycId);
                    }
 
                    // The header shows distinct people, which can be fewer than the listed rows
                    // when a person appears with more than one identifier.
                    int countT = query.getCountDistinct(ytp, "cid");

                    string tempString = ycName + ": 异常人数" + countT + "人";
                    DataView dv = ytp.DefaultView;
                    DataTable dt;
                    if (IsBook)
                    {
                        if (IsPayAdd)
                        {
                            dt = dv.ToTable(true, new string[] { "ccode", "name" });
                            dt.Columns[0].ColumnName = "barcode";
                        }
                        else
                        {
                            dt = dv.ToTable(true, new string[] { "barcode", "name" });
                        }
                    }
                    else
                    {
                        dt = dv.ToTable(true, new string[] { "cid", "name" });
                    }
                    DataRow newRowT3 = valueTable.NewRow();
                    valueID++;

                    newRowT3["ValuesID"] = valueID;
                    newRowT3["OrganizationID"] = 1;
                    newRowT3["CaptionName"] = "单位前" + m + "位异常人员名单";
                    newRowT3["PaiMing"] = xuhao;
                    newRowT3["IsShow"] = 1;
                    newRowT3["ShowType1"] = 1;
                    newRowT3["ShowType2"] = 0;
                    newRowT3["IsStartOrEndTable"] = 0;

                    newRowT3["Value1"] = tempString;
                    valueTable.Rows.Add(newRowT3);
                    //循环异常对应的人员
                    for (int j = 0; j < dt.Rows.Count; j += 3)
                    {
                        // Same packing as the disease list: up to three people per row, with a
                        // partial last row added before the break.
                        DataRow newRowT4 = valueTable.NewRow();
                        valueID++;

                        newRowT4["ValuesID"] = valueID;
                        newRowT4["OrganizationID"] = 1;
                        newRowT4["CaptionName"] = "单位前" + m + "位异常人员名单";
                        newRowT4["PaiMing"] = xuhao;
                        newRowT4["IsShow"] = 1;
                        newRowT4["ShowType1"] = 2;
                        newRowT4["ShowType2"] = 6;
                        newRowT4["IsStartOrEndTable"] = GetIsStartOrEndTable2(dt.Rows.Count, j);
                        if (IsBook)
                        {
                            newRowT4["Value1"] = dt.Rows[j]["barcode"].ToString();
                            newRowT4["Value2"] = dt.Rows[j]["name"].ToString();

                            if ((j + 1) == dt.Rows.Count)
                            {
                                valueTable.Rows.Add(newRowT4);
                                break;
                            }

                            if ((j + 2) == dt.Rows.Count)
                            {

                                newRowT4["Value3"] = dt.Rows[j + 1]["barcode"].ToString();
                                newRowT4["Value4"] = dt.Rows[j + 1]["name"].ToString();
                                valueTable.Rows.Add(newRowT4);
                                break;
                            }
                            newRowT4["Value3"] = dt.Rows[j + 1]["barcode"].ToString();
                            newRowT4["Value4"] = dt.Rows[j + 1]["name"].ToString();
                            newRowT4["Value5"] = dt.Rows[j + 2]["barcode"].ToString();
                            newRowT4["Value6"] = dt.Rows[j + 2]["name"].ToString();
                        }
                        else
                        {

                            int cidx = Convert.ToInt32(dt.Rows[j]["cid"]);
                            string tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 1");
                            if (tel == "")
                            {
                                tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 2");

                            }
                            newRowT4["Value1"] = tel;
                            newRowT4["Value2"] = dt.Rows[j]["name"].ToString();

                            if ((j + 1) == dt.Rows.Count)
                            {
                                valueTable.Rows.Add(newRowT4);
                                break;
                            }


                            cidx = Convert.ToInt32(dt.Rows[j + 1]["cid"]);
                            tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 1");
                            if (tel == "")
                            {
                                tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 2");

                            }
                            if ((j + 2) == dt.Rows.Count)
                            {
                                newRowT4["Value3"] = tel;
                                newRowT4["Value4"] = dt.Rows[j + 1]["name"].ToString();
                                valueTable.Rows.Add(newRowT4);
                                break;
                            }

                            newRowT4["Value3"] = tel;
                            newRowT4["Value4"] = dt.Rows[j + 1]["name"].ToString();
                            cidx = Convert.ToInt32(dt.Rows[j + 2]["cid"]);
                            tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 1");
                            if (tel == "")
                            {
                                tel = query.GetConditionScalar(ContactTable, "content", "cid = " + cidx + "and contact_type_id = 2");
                            }
                            newRowT4["Value5"] = tel;
                            newRowT4["Value6"] = dt.Rows[j + 2]["name"].ToString();

                        }

                        valueTable.Rows.Add(newRowT4);

                    }

                }
            }

        }
        #endregion

        #endregion

        #region 获得显示用的ShowStr
        /// <summary>
        /// 获取说明字符串
        /// </summary>
        /// <param name="illID">疾病id</param>
        /// <param name="illname">疾病名称</param>
        /// <returns>返回字符串 说明未设置**的人在哪些科室</returns>
        string GetShowStr(int illID, string illName)
        {
            // Builds a help message for a disease whose sick count exceeds its examined count. If
            // combinations linked to the disease are unchecked (is_checked = 0) for someone in
            // scope with that disease, it lists booking number and combination lines. Otherwise it
            // lists the departments where the disease was recorded and asks the user to check
            // them.
            string showStr = "";
            string sqlmsg = "select * from v_tj_person_meal where com_id  in( (select com_id from report_m_iils_coms where report_m_iils_id = " + illID + "))and is_checked = 0 ";
            sqlmsg = sqlmsg + " and reg_id in(select distinct (reg_id) from v_check_result_ill_tjbg t where ill_id = " + illID + " and reg_id in (select reg_id from TT_REPORT_TEMP))";
            DataTable msgTable = query.GetTable(sqlmsg);
            // When no unchecked combinations are found, the departments come from xm_item via the
            // ksnameid values recorded with the disease.
            if (msgTable.Rows.Count > 0)
            {
                showStr = showStr + illName + ":";
                for (int i = 0; i < msgTable.Rows.Count; i++)
                {
                    string barcode = msgTable.Rows[i]["barcode"].ToString();
                    string com_name = msgTable.Rows[i]["com_name"].ToString();
                    showStr = showStr + barcode + com_name + ",\n";
                }
            }
            else
            {
                string sqlksname = "select item_name from xm_item where item_id in(select distinct ksnameid from v_check_result_ill_tjbg t where ill_id = " + illID + ")";

                showStr = showStr + illName + ":";
                DataTable ksTable = query.GetTable(sqlksname);
                if (ksTable.Rows.Count > 0)
                {
                    for (int j = 0; j < ksTable.Rows.Count; j++)
                    {
                        string item_name = ksTable.Rows[j]["item_name"].ToString();

                        showStr = showStr + item_name + ",";
                    }
                    showStr += "请查看此疾病在以上科室中是否还有未设置的组合";
                }
            }
            return showStr;

        }
        #endregion

        #region 体检基本情况计算
        /// <summary>
        /// 计算体检总数，并输出字符串到第一行
        /// </summary>
        /// <returns>返回第一行信息表的str字段</returns>
        public DataTable GetCanJianQingKuang3()
        {
            string str = "";
            DateTime dtStartTable1 = DateTime.Now;
            // Registrations in scope, one row per registration with sex and check state, loaded
            // once and then counted in memory.
            string sql = "select * from v_fendavio_regid_sex where reg_id in (select reg_id from TT_REPORT_TEMP)";
            log.Info("sql语句：" + sql);
            DataTable regintable = query.GetTable(sql);

            // The registered counts use every row regardless of state; counts are taken over
            // distinct cids, so a person registered twice counts once.
            int canJianRenShu = query.getCountDistinct(regintable, "cid");//登记人数

            DataTable regnanTable = query.GetCondisonTable(regintable, "sex_id = 1");//登记中的男性表
            int canJianNanXingRenShu = query.getCountDistinct(regnanTable, "cid");//登记男性人数

            DataTable regnvTable = query.GetCondisonTable(regintable, "sex_id = 2");//登记中的女性表
            int canJianNvXingRenShu = query.getCountDistinct(regnvTable, "cid");//登记女性人数

            // Sets the checkRegLstTable field as a side effect; the disease and age methods depend
            // on it.
            checkRegLstTable = query.GetCondisonTable(regintable, "check_state_id in(3,4,48,49,56)");//登记表中的参加体检的人员记录

            // Also sets the canJianZhongRenShu field, which FillValueTable_illListDetail and
            // FillValueTable_ycList print as the total examined.
            canJianZhongRenShu = query.getCountDistinct(checkRegLstTable, "cid");//实际的体检人数

            DataTable checktable = query.GetCondisonTable(checkRegLstTable, "sex_id = 1");//实际参检人员中的男性
            int canJianNanRenShu = query.getCountDistinct(checktable, "cid");//实际参检男性人数

            DataTable checktable1 = query.GetCondisonTable(checkRegLstTable, "sex_id = 2");//实际参检人员中的女性
            int canJianNvRenShu = query.getCountDistinct(checktable1, "cid");//实际参检女性人数

            DateTime dtEndTable1 = DateTime.Now;
            TimeSpan ts1 = dtEndTable1 - dtStartTable1;
            timestr = timestr + "体检基本情况sql" + ts1.ToString() + "毫秒\n";

            str = str + "登记人数" + canJianRenShu + ",";
            str = str + "其中男性" + canJianNanXingRenShu + "人,";
            str = str + "女性" + canJianNvXingRenShu + "人；";

            str = str + "实际参检人数" + canJianZhongRenShu + ",";
            str = str + "其中男性" + canJianNanRenShu + "人,";
            str = str + "女性" + canJianNvRenShu + "人；";

            decimal dec;

            dec = 0;
            // Rates are computed only when the registered count is non-zero. 90 examined of 126
            // registered gives 71.43; 45 of 67 men gives 67.16.
            if (canJianRenShu != 0)
            {
                dec = Convert.ToDecimal(canJianZhongRenShu) / Convert.ToDecimal(canJianRenShu);
                dec = GetBFB(dec);
            }
            str = str + "总体检率:" + dec + "%,";

            decimal dec1;

            dec1 = 0;
            if (canJianNanXingRenShu != 0)
            {
                dec1 = Convert.ToDecimal(canJianNanRenShu) / Convert.ToDecimal(canJianNanXingRenShu);
                dec1 = GetBFB(dec1);
            }
            str = str + "男性体检率:" + dec1 + "%,";

            decimal dec2;

            dec2 = 0;
            if (canJianNvXingRenShu != 0)
            {
                dec2 = Convert.ToDecimal(canJianNvRenShu) / Convert.ToDecimal(canJianNvXingRenShu);
                dec2 = GetBFB(dec2);
            }
            str = str + "女性体检率:" + dec2 + "%。";


            // All columns of the returned table are untyped, so they hold their values as strings;
            // 字符串 carries the summary sentence.
            DataTable newTable = new DataTable();
            newTable.Columns.Add("应检总人数");
            newTable.Columns.Add("应检总人数男");
            newTable.Columns.Add("应检总人数女");
            newTable.Columns.Add("参检总人数");
            newTable.Columns.Add("参检总人数男");
            newTable.Columns.Add("参检总人数女");
            newTable.Columns.Add("总体检率");
            newTable.Columns.Add("体检率男");
            newTable.Columns.Add("体检率女");
            newTable.Columns.Add("字符串");

            DataRow row = newTable.NewRow();
            row["应检总人数"] = canJianRenShu;
            row["应检总人数男"] = canJianNanXingRenShu;
            row["应检总人数女"] = canJianNvXingRenShu;
            row["参检总人数"] = canJianZhongRenShu;
            row["参检总人数男"] = canJianNanRenShu;
            row["参检总人数女"] = canJianNvRenShu;
            row["总体检率"] = dec;
            row["体检率男"] = dec1;
            row["体检率女"] = dec2;
            row["字符串"] = str;
            newTable.Rows.Add(row);
            DateTime dtEndTable2 = DateTime.Now;
            TimeSpan ts2 = dtEndTable2 - dtEndTable1;
            timestr = timestr + "写体检基本情况table" + ts2.ToString() + "毫秒\n";
            return newTable;
        }
        #endregion

        #region 新的体检基本情况 
        /// <summary>
        /// 每行只有一个
        /// </summary>
        /// <returns></returns>
        public DataTable GetCanJianQingKuangNew()
        {
            // Same as GetCanJianQingKuang3, and it also loads the previous-period registrations.
            // IdInStrLastYear must have filled TT_REPORT_TEMP_LAST_YEAR beforehand.
            string str = "";
            DateTime dtStartTable1 = DateTime.Now;
            string sql = "select * from v_fendavio_regid_sex where reg_id in (select reg_id from TT_REPORT_TEMP)";
            log.Info("sql语句：" + sql);
            DataTable regintable = query.GetTable(sql);

            sql = "select * from v_fendavio_regid_sex where reg_id in (select reg_id from TT_REPORT_TEMP_LAST_YEAR)";
            DataTable regintableLast = query.GetTable(sql);

            int canJianRenShu = query.getCountDistinct(regintable, "cid");//登记人数

            DataTable regnanTable = query.GetCondisonTable(regintable, "sex_id = 1");//登记中的男性表
            int canJianNanXingRenShu = query.getCountDistinct(regnanTable, "cid");//登记男性人数

            DataTable regnvTable = query.GetCondisonTable(regintable, "sex_id = 2");//登记中的女性表
            int canJianNvXingRenShu = query.getCountDistinct(regnvTable, "cid");//登记女性人数

            checkRegLstTable = query.GetCondisonTable(regintable, "check_state_id in(3,4,48,49,56)");//登记表中的参加体检的人员记录

            // Sets checkLastYearRegLstTable, which GetAllNIll scans for last-period examined
            // counts.
            checkLastYearRegLstTable = query.GetCondisonTable(regintableLast, "check_state_id in(3,4,48,49,56)");//去年体检的登记表中的参加体检的人员记录

            canJianZhongRenShu = query.getCountDistinct(checkRegLstTable, "cid");//实际的体检人数

            DataTable checktable = query.GetCondisonTable(checkRegLstTable, "sex_id = 1");//实际参检人员中的男性
            int canJianNanRenShu = query.getCountDistinct(checktable, "cid");//实际参检男性人数

            DataTable checktable1 = query.GetCondisonTable(checkRegLstTable, "sex_id = 2");//实际参检人员中的女性
            int canJianNvRenShu = query.getCountDistinct(checktable1, "cid");//实际参检女性人数

            DateTime dtEndTable1 = DateTime.Now;
            TimeSpan ts1 = dtEndTable1 - dtStartTable1;
            timestr = timestr + "体检基本情况sql" + ts1.ToString() + "毫秒\n";

            str = str + "登记人数" + canJianRenShu + ",";
            str = str + "其中男性" + canJianNanXingRenShu + "人,";
            str = str + "女性" + canJianNvXingRenShu + "人；";

            str = str + "实际参检人数" + canJianZhongRenShu + ",";
            str = str + "其中男性" + canJianNanRenShu + "人,";
            str = str + "女性" + canJianNvRenShu + "人；";

            decimal dec;

            dec = 0;
            if (canJianRenShu != 0)
            {
                dec = Convert.ToDecimal(canJianZhongRenShu) / Convert.ToDecimal(canJianRenShu);
                dec = GetBFB(dec);
            }
            str = str + "总体检率:" + dec + "%,";

            decimal dec1;

            dec1 = 0;
            if (canJianNanXingRenShu != 0)
            {
                dec1 = Convert.ToDecimal(canJianNanRenShu) / Convert.ToDecimal(canJianNanXingRenShu);
                dec1 = GetBFB(dec1);
            }
            str = str + "男性体检率:" + dec1 + "%,";

            decimal dec2;

            dec2 = 0;
            if (canJianNvXingRenShu != 0)
            {
                dec2 = Convert.ToDecimal(canJianNvRenShu) / Convert.ToDecimal(canJianNvXingRenShu);
                dec2 = GetBFB(dec2);
            }
            str = str + "女性体检率:" + dec2 + "%。";


            DataTable newTable = new DataTable();
            newTable.Columns.Add("应检总人数");
            newTable.Columns.Add("应检总人数男");
            newTable.Columns.Add("应检总人数女");
            newTable.Columns.Add("参检总人数");
            newTable.Columns.Add("参检总人数男");
            newTable.Columns.Add("参检总人数女");
            newTable.Columns.Add("总体检率");
            newTable.Columns.Add("体检率男");
            newTable.Columns.Add("体检率女");
            newTable.Columns.Add("字符串");

            DataRow row = newTable.NewRow();
            row["应检总人数"] = canJianRenShu;
            row["应检总人数男"] = canJianNanXingRenShu;
            row["应检总人数女"] = canJianNvXingRenShu;
            row["参检总人数"] = canJianZhongRenShu;
            row["参检总人数男"] = canJianNanRenShu;
            row["参检总人数女"] = canJianNvRenShu;
            row["总体检率"] = dec;
            row["体检率男"] = dec1;
            row["体检率女"] = dec2;
            row["字符串"] = str;
            newTable.Rows.Add(row);

            DateTime dtEndTable2 = DateTime.Now;
            TimeSpan ts2 = dtEndTable2 - dtEndTable1;
            timestr = timestr + "写体检基本情况table" + ts2.ToString() + "毫秒\n";
            return newTable;
        }
        #endregion

        #region 年龄特征
        /// <summary>
        /// 从查询条件得到年龄表，
        /// 年龄特征，
        /// 1-28 男001，女001
        /// </summary>
        /// <returns></returns>
        public DataTable GetNianLingTeZhen()
        {
            // Returns three rows (men, women, combined) with one column per age band named
            // "down至up". Each cell counts distinct examined cids from checkRegLstTable, so
            // GetCanJianQingKuang3 or GetCanJianQingKuangNew must run first.
            DataTable table = new DataTable();
            table.Columns.Add("性别");

            DataRow row = table.NewRow();//男
            DataRow row1 = table.NewRow();//女
            DataRow row2 = table.NewRow();//计
            //获得年龄段的值 目前必须按如下sql
            DataTable ageType = query.GetTable("select down,up from kh_age_group_m");

            row["性别"] = "男";
            row1["性别"] = "女";
            row2["性别"] = "女";

            for (int i = 0; i < ageType.Rows.Count; i++)
            {
                int down = Convert.ToInt32(ageType.Rows[i]["down"]);
                int up = Convert.ToInt32(ageType.Rows[i]["up"]);

                string columnName = down.ToString() + "至" + up.ToString();
                table.Columns.Add(columnName, typeof(string));

                // Both bounds are inclusive.
                string tempStr = "  (reg_age <= " + up + " and reg_age>= " + down + ")";
                //删选人数
                DataTable tempdt = query.GetCondisonTable(checkRegLstTable, tempStr + " and sex_id = 1");
                int man = query.getCountDistinct(tempdt, "cid");
                row[columnName] = man;

                DataTable tempdt1 = query.GetCondisonTable(checkRegLstTable, tempStr + " and sex_id = 2");
                int woman = query.getCountDistinct(tempdt1, "cid");
                row1[columnName] = woman;

                row2[columnName] = man + woman;
            }

            table.Rows.Add(row);
            table.Rows.Add(row1);
            table.Rows.Add(row2);
            return table;
        }
        /// <summary>
        /// 从查询条件得到年龄表，
        /// 年龄特征，
        /// 1-28 男001，女001
        /// </summary>
        /// <returns></returns>
        public DataTable GetNianLingTeZhenNew()
        {
            // Same computation as GetNianLingTeZhen; FillValueNewTable_CheckBase reads rows 0 and
            // 1 by band name.
            DataTable table = new DataTable();
            table.Columns.Add("性别");

            DataRow row = table.NewRow();//男
            DataRow row1 = table.NewRow();//女
            DataRow row2 = table.NewRow();//计
            //获得年龄段的值 目前必须按如下sql
            DataTable ageType = query.GetTable("select down,up from kh_age_group_m");

            row["性别"] = "男";
            row1["性别"] = "女";
            row2["性别"] = "女";

            for (int i = 0; i < ageType.Rows.Count; i++)
            {
                int down = Convert.ToInt32(ageType.Rows[i]["down"]);
                int up = Convert.ToInt32(ageType.Rows[i]["up"]);

                string columnName = down.ToString() + "至" + up.ToString();
                table.Columns.Add(columnName, typeof(string));

                string tempStr = "  (reg_age <= " + up + " and reg_age>= " + down + ")";
                //删选人数
                DataTable tempdt = query.GetCondisonTable(checkRegLstTable, tempStr + " and sex_id = 1");
                int man = query.getCountDistinct(tempdt, "cid");
                row[columnName] = man;

                DataTable tempdt1 = query.GetCondisonTable(checkRegLstTable, tempStr + " and sex_id = 2");
                int woman = query.getCountDistinct(tempdt1, "cid");
                row1[columnName] = woman;

                row2[columnName] = man + woman;
            }

            table.Rows.Add(row);
            table.Rows.Add(row1);
            table.Rows.Add(row2);
            return table;
        }
        #endregion

        #region 得到服务套餐内容
        /// <summary>
        /// 服务套餐内容
        /// </summary>
        /// <returns></returns>
        public DataTable GetCheckCom()
        {
            // Lists each department type in scope with its distinct combination names joined by
            // commas, each with a trailing comma. It issues one extra query per type, and kstypeid
            // is removed before returning.
            string sql = " select distinct kstypeid , kstypename as 分类 from v_fendavio_tj_person_meal_grreport where 1=1 " + fanWai + "  and kstypeid is not null order by kstypeid";
            DataTable dt = query.GetTable(sql);
            dt.Columns.Add("项目内容", typeof(string));
            dt.Columns.Add("备注", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int kstypeid = Convert.ToInt32(dt.Rows[i]["kstypeid"]);
                string fenlei = dt.Rows[i]["分类"].ToString();
                string sql2 = "select distinct com_name from v_fendavio_tj_person_meal_grreport where kstypeid = " + kstypeid + fanWai;
                DataTable tempTable = query.GetTable(sql2);
                string tempstr = "";
                for (int j = 0; j < tempTable.Rows.Count; j++)
                {
                    string com_name = tempTable.Rows[j]["com_name"].ToString();
                    tempstr = tempstr + com_name + ",";
                }
                dt.Rows[i]["项目内容"] = tempstr;
            }
            dt.Columns.Remove("kstypeid");
            return dt;
        }

        /// <summary>
        /// Groups combination names by department type in a single query. Rows arrive sorted by
        /// kstypeid, so a change of id closes the previous group: rows (A,5),(B,5),(C,7) produce
        /// category 5 with "A,B" and category 7 with "C". 分类 holds the xm_item name.
        /// </summary>
        public DataTable GetCheckCom2()
        {
            #region 服务套餐内容第一行
            DataTable newTable = new DataTable();
            newTable.Columns.Add("分类", typeof(string));
            newTable.Columns.Add("项目内容", typeof(string));
            newTable.Columns.Add("备注", typeof(string));

            string sql = "select distinct a.com_id,a.com_name,(select Get_KsTypeID_ByCom(a.com_id)  from dual) as kstypeid from tc_com a where a.com_id in( select com_id from tj_person_meal  where 1=1 " + fanWai + ") order by  ksTypeId";
            DateTime dtStart = DateTime.Now;
            log.Info("sql语句：" + sql);
            DataTable com_nameTable = query.GetTable(sql);


            DateTime dtEnd = DateTime.Now;
            TimeSpan ts = dtEnd - dtStart;
            int ss = ts.Milliseconds;
            timestr = timestr + "执行查套餐sql" + ts.ToString() + "毫秒\n";
            int lastid = 0;
            int kstypeid = 0;
            string tempstr1 = "";
            string com_name;
            string contens = "";
            for (int i = 0; i < com_nameTable.Rows.Count; i++)
            {


                // A combination whose Get_KsTypeID_ByCom result is empty stops the report with a
                // fendavioException naming it.
                if (com_nameTable.Rows[i]["kstypeid"].ToString() == "")
                {
                    throw new fendavioException(com_nameTable.Rows[i]["com_name"].ToString() + " 这个组合下缺少明细");
                }
                kstypeid = Convert.ToInt32(com_nameTable.Rows[i]["kstypeid"]);
                com_name = com_nameTable.Rows[i]["com_name"].ToString();

                // i != 0 keeps the first row from closing a group with the starting lastid of 0.
                if (kstypeid != lastid && i != 0)
                {
                    DataRow newRow1 = newTable.NewRow();
                    tempstr1 = query.GetScalar("select item_name from xm_item where item_id = " + lastid);

                    newRow1["分类"] = tempstr1;
                    contens = tools.cutTail(contens);
                    newRow1["项目内容"] = contens;
                    newTable.Rows.Add(newRow1);
                    contens = "";

                }
                contens = contens + com_name + ",";
                lastid = kstypeid;

            }
            // The last group is written after the loop. With no rows at all, this still adds a row
            // looked up with item_id 0.
            DataRow newRow2 = newTable.NewRow();
            tempstr1 = query.GetScalar("select item_name from xm_item where item_id = " + kstypeid);

            newRow2["分类"] = tempstr1;
            contens = tools.cutTail(contens);
            newRow2["项目内容"] = contens;
            newTable.Rows.Add(newRow2);
            DateTime dtEnd1 = DateTime.Now;
            TimeSpan ts1 = dtEnd1 - dtEnd;
            timestr = timestr + "放datatable" + ts1.ToString() + "毫秒\n";
            return newTable;
            #endregion
        }

        /// <summary>
        /// Same grouping as GetCheckCom2; FillValueNewTable_Meal uses its first three rows.
        /// </summary>
        public DataTable GetCheckComNew()
        {
            #region
            DataTable newTable = new DataTable();
            newTable.Columns.Add("分类", typeof(string));
            newTable.Columns.Add("项目内容", typeof(string));
            newTable.Columns.Add("备注", typeof(string));

            string sql = "select distinct a.com_id,a.com_name,(select Get_KsTypeID_ByCom(a.com_id)  from dual) as kstypeid from tc_com a where a.com_id in( select com_id from tj_person_meal  where 1=1 " + fanWai + ") order by  ksTypeId";
            DateTime dtStart = DateTime.Now;
            log.Info("sql语句：" + sql);
            DataTable com_nameTable = query.GetTable(sql);


            DateTime dtEnd = DateTime.Now;
            TimeSpan ts = dtEnd - dtStart;
            int ss = ts.Milliseconds;
            timestr = timestr + "执行查套餐sql" + ts.ToString() + "毫秒\n";
            int lastid = 0;
            int kstypeid = 0;
            string tempstr1 = "";
            string com_name;
            string contens = "";
            for (int i = 0; i < com_nameTable.Rows.Count; i++)
            {


                if (com_nameTable.Rows[i]["kstypeid"].ToString() == "")
                {
                    throw new fendavioException(com_nameTable.Rows[i]["com_name"].ToString() + " 这个组合下缺少明细");
                }
                kstypeid = Convert.ToInt32(com_nameTable.Rows[i]["kstypeid"]);
                com_name = com_nameTable.Rows[i]["com_name"].ToString();

                if (kstypeid != lastid && i != 0)
                {
                    DataRow newRow1 = newTable.NewRow();
                    tempstr1 = query.GetScalar("select item_name from xm_item where item_id = " + lastid);

                    newRow1["分类"] = tempstr1;
                    contens = tools.cutTail(contens);
                    newRow1["项目内容"] = contens;
                    newTable.Rows.Add(newRow1);
                    contens = "";

                }
                contens = contens + com_name + ",";
                lastid = kstypeid;

            }
            DataRow newRow2 = newTable.NewRow();
            tempstr1 = query.GetScalar("select item_name from xm_item where item_id = " + kstypeid);

            newRow2["分类"] = tempstr1;
            contens = tools.cutTail(contens);
            newRow2["项目内容"] = contens;
            newTable.Rows.Add(newRow2);
            DateTime dtEnd1 = DateTime.Now;
            TimeSpan ts1 = dtEnd1 - dtEnd;
            timestr = timestr + "放datatable" + ts1.ToString() + "毫秒\n";
            return newTable;

            #endregion
        }
        #endregion

        #region 从异常项目表中得到异常项目列表 默认为体检总人数 用的存储函数
        /// <summary>
        /// 从异常项目表中得到异常项目列表 默认为体检总人数 用的存储函数 已经废弃 
        /// </summary>
        /// <returns></returns>
        public DataTable GetMYiChang2()
        {
            // Rates the abnormal items listed in yiChangIds over the scope. The union shifts
            // item-based ids by 100000, and both the returned yc_id and the filters use the
            // shifted value.
            DataTable newTable = new DataTable();
            newTable.Columns.Add("yc_id", typeof(int));
            newTable.Columns.Add("异常名称", typeof(string));
            newTable.Columns.Add("异常人数", typeof(int));
            newTable.Columns.Add("实际体检人数", typeof(int));
            newTable.Columns.Add("异常率", typeof(decimal));

            string sql = "select cid,name,barcode,reg_id,check_result_flag_id,yc_id,yc_name,ccode,place from v_fendavio_check_item_yc_ks_mb_tjbg where yc_id in(" + yiChangIds + ") " + fanWai + " union select cid,name,barcode,reg_id,check_result_flag_id,  yc_id+ 100000 as yc_Id,yc_name,ccode,place  from v_fendavio_check_item_yc_item_tjbg where yc_id in(" + yiChangIds + ") " + fanWai;

            //取出异常
            DataTable ycTable = query.GetTable(sql);

            // Rows flagged 2 form the abnormal set stored in ycregLstTable; all rows, flagged or
            // not, form the denominator.
            DataTable ycresultTable = query.GetCondisonTable(ycTable, "check_result_flag_id = 2");//只取异常的结果
            ycregLstTable = ycresultTable;

            DataView dv = ycresultTable.DefaultView;
            // One entry per distinct (yc_id, yc_name) pair.
            DataTable newTable1 = dv.ToTable(true, new string[] { "yc_id", "yc_name" });


            //取得实际体检人数
            for (int i = 0; i < newTable1.Rows.Count; i++)
            {
                int ycitemId = Convert.ToInt32(newTable1.Rows[i]["yc_id"]);
                string ycitemName = newTable1.Rows[i]["yc_name"].ToString();

                //异常人数条件
                DataTable temp2 = query.GetCondisonTable(ycresultTable, "yc_id = " + ycitemId);
                int countfind = query.getCountDistinct(temp2, "cid");


                //体检人数条件
                DataTable temp = query.GetCondisonTable(ycTable, "yc_id = " + ycitemId);
                // For example, 6 flagged people among 40 with any result gives 0.15, stored as
                // 15.00.
                int count = query.getCountDistinct(temp, "cid");

                decimal obj = 0;

                if (count != 0)
                {
                    obj = Convert.ToDecimal(countfind) / Convert.ToDecimal(count);
                }

                DataRow row = newTable.NewRow();
                row["yc_id"] = ycitemId;
                row["异常名称"] = ycitemName;
                row["异常人数"] = countfind;
                row["实际体检人数"] = count;
                row["异常率"] = GetBFB(obj);
                newTable.Rows.Add(row);

            }


            // Sorted into a local table that shadows the ycTable field; the field is left as it
            // was.
            DataView dv2 = newTable.DefaultView;
            dv2.Sort = "异常率 desc";
            ycTable = dv2.ToTable();//存放与异常列表

            //取前m位
            int DcountY = newTable.Rows.Count;
            // Trimming keeps the first m rows, exactly as in GetMYiChang.
            if (m < DcountY)
            {
                for (int i = DcountY; i > m; i--)
                {
                    ycTable.Rows.RemoveAt(i - 1);
                }
            }

            return ycTable;
        }

        /// <summary>
        /// 从异常项目表中得到异常项目列表 默认为体检总人数 用的存储函数
        /// </summary>
        /// <returns></returns>
        public DataTable GetMYiChang2_State()
        {
            // Like GetMYiChang2, but it keeps yc_type and state. Department rows (type 1) carry an
            // empty state, and item rows (type 2) carry their own. One output row is produced per
            // distinct id, name, type and state.
            DataTable newTable = new DataTable();
            newTable.Columns.Add("yc_id", typeof(int));
            newTable.Columns.Add("异常名称", typeof(string));
            newTable.Columns.Add("异常人数", typeof(int));
            newTable.Columns.Add("实际体检人数", typeof(int));
            newTable.Columns.Add("异常率", typeof(decimal));
            newTable.Columns.Add("yc_type", typeof(string));

            // ycregLstTable receives the flagged rows, including result_state and state, which
            // FillValueTable_ycPerson filters on.
            string sql = "select cid,name,barcode,reg_id,check_result_flag_id,yc_id,yc_name,ccode,1 as yc_type,result_state,'' as state,place  from v_fendavio_check_item_yc_ks_mb_tjbg where yc_id in(" + yiChangIds + ") " + fanWai + " union select cid,name,barcode,reg_id,check_result_flag_id,  yc_id+ 100000 as yc_Id,yc_name,ccode,2 as yc_type,result_state,state,place from v_fendavio_check_item_yc_item_tjbg where yc_id in(" + yiChangIds + ") " + fanWai;
            log.Info("sql语句：" + sql);

            //取出异常
            DataTable ycTable = query.GetTable(sql);

            DataTable ycresultTable = query.GetCondisonTable(ycTable, "check_result_flag_id = 2");//只取异常的结果
            ycregLstTable = ycresultTable;

            DataView dv = ycresultTable.DefaultView;
            // Distinct over four columns, so an item-based abnormality with several states yields
            // several rows sharing one yc_id.
            DataTable newTable1 = dv.ToTable(true, new string[] { "yc_id", "yc_name","yc_type","state" });


            //取得实际体检人数
            for (int i = 0; i < newTable1.Rows.Count; i++)
            {
                // For a type-2 row with a non-blank state, the abnormal count keeps only rows
                // whose result_state column equals their state column; a blank state counts every
                // flagged row for the id.
                if (newTable1.Rows[i]["yc_type"].ToString().Trim().Equals("2"))
                {
                    #region 走体检项目状况体检进度
                    int ycitemId = Convert.ToInt32(newTable1.Rows[i]["yc_id"]);
                    string ycitemName = newTable1.Rows[i]["yc_name"].ToString();

                    //异常人数条件
                    DataTable temp2;
                    if (newTable1.Rows[i]["state"].ToString().Trim().Equals("") || newTable1.Rows[i]["state"] == null)
                    {
                        temp2 = query.GetCondisonTable(ycresultTable, "yc_id = " + ycitemId);
                    }
                    else
                    {
                        temp2 = query.GetCondisonTable(ycresultTable, "yc_id = " + ycitemId + " and result_state= state ");
                    }
                    int countfind = query.getCountDistinct(temp2, "cid");


                    //体检人数条件
                    DataTable temp = query.GetCondisonTable(ycTable, "yc_id = " + ycitemId);
                    // The denominator counts everyone with any result for the id, whatever their
                    // state.
                    int count = query.getCountDistinct(temp, "cid");

                    decimal obj = 0;

                    if (count != 0)
                    {
                        obj = Convert.ToDecimal(countfind) / Convert.ToDecimal(count);
                    }

                    DataRow row = newTable.NewRow();
                    row["yc_id"] = ycitemId;
                    row["异常名称"] = ycitemName;
                    row["异常人数"] = countfind;
                    row["实际体检人数"] = count;
                    row["异常率"] = GetBFB(obj);
                    row["yc_type"] = newTable1.Rows[i]["yc_type"].ToString().Trim();
                    newTable.Rows.Add(row);
                    #endregion
                }
                else
                {
                    #region  走科室体检进度
                    int ycitemId = Convert.ToInt32(newTable1.Rows[i]["yc_id"]);
                    string ycitemName = newTable1.Rows[i]["yc_name"].ToString();
                    //异常人数条件
                    DataTable temp2 = query.GetCondisonTable(ycresultTable, "yc_id = " + ycitemId);
                    int countfind = query.getCountDistinct(temp2, "cid");
                    //体检人数条件
                    DataTable temp = query.GetCondisonTable(ycTable, "yc_id = " + ycitemId);
                    int count = query.getCountDistinct(temp, "cid");
                    decimal obj = 0;
                    if (count != 0)
                    {
                        obj = Convert.ToDecimal(countfind) / Convert.ToDecimal(count);
                    }
                    DataRow row = newTable.NewRow();
                    row["yc_id"] = ycitemId;
                    row["异常名称"] = ycitemName;
                    row["异常人数"] = countfind;
                    row["实际体检人数"] = count;
                    row["异常率"] = GetBFB(obj);
                    row["yc_type"] = newTable1.Rows[i]["yc_type"].ToString().Trim();
                    newTable.Rows.Add(row);
                    #endregion
                }
            }


            // The result goes to a local table and is trimmed to m rows; the field ycTable is not
            // changed.
            DataView dv2 = newTable.DefaultView;
            dv2.Sort = "异常率 desc";
            ycTable = dv2.ToTable();//存放与异常列表

            //取前m位
            int DcountY = newTable.Rows.Count;
            if (m < DcountY)
            {
                for (int i = DcountY; i > m; i--)
                {
                    ycTable.Rows.RemoveAt(i - 1);
                }
            }

            return ycTable;
        }
        #endregion

        #region 得到职工疾病比例统计 原始数据表

        /// <summary>
        /// 得到前n的 存储的表
        /// </summary>
        /// <returns></returns>
        public DataTable GetNIll()
        {
            // Rates each disease listed in illIds. Denominators default to everyone examined in
            // checkRegLstTable, split by sex. For type-1 diseases they are narrowed to people who
            // had a linked combination checked. Results are sorted by 患病率 descending and stored in
            // illTable.
            DataTable  reglst = checkRegLstTable;
            int canJianZhongRenShu = query.getCountDistinct(reglst, "cid");
            DataTable  reglstMale = query.GetCondisonTable(reglst, "sex_id= 1");
            int canJianNanXingRenShu = query.getCountDistinct(reglstMale, "cid");
            DataTable  reglstFemale = query.GetCondisonTable(reglst, "sex_id= 2");
            int canJianNvXingRenShu = query.getCountDistinct(reglstFemale, "cid");//用于计算患病率

            log.Info("单位前n位疾病情况统计排名:\r\n");
            //生成表
            string sql2 = "select ill_id,ills_name as 疾病名称,ills_type_id,sicken_rate,count(distinct cid) as 患病人数,memo from v_check_result_ill_tjbg where 1=1 ";
            // illIds is spliced into the in (...) list as given, so it must be a comma-separated
            // list of numbers.
            sql2 = sql2 + "and ill_id in( " + illIds + ")";
            sql2 = sql2 + fanWai + " group by ill_id,ills_name,ills_type_id,sicken_rate,memo";

            log.Info("illids =" + illIds + " 所选择的疾病人数sql语句：" + sql2);
            DataTable illTable4 = query.GetTable(sql2);
            // Per-disease sick counts by sex, looked up for each disease inside the loop.
            string sql3 = "select ill_id,sex_id,count(distinct cid) as rs from V_CHECK_RESULT_ILL_tjbg where 1=1 ";
            sql3 = sql3 + "and ill_id in( " + illIds + ")";
            sql3 = sql3 + fanWai + " group by ill_id,sex_id";
            log.Info("sql语句：" + sql3);
            DataTable sexTable = query.GetTable(sql3);//体检总人数的按性别分的
            illTable4.Columns.Add("实际体检人数", typeof(string));
            illTable4.Columns.Add("患病率", typeof(decimal));
            illTable4.Columns.Add("同类人群患病率", typeof(string));
            illTable4.Columns.Add("男性患病人数", typeof(string));
            illTable4.Columns.Add("男性实际参检人数", typeof(string));
            illTable4.Columns.Add("男性患病率", typeof(string));
            illTable4.Columns.Add("女性患病人数", typeof(string));
            illTable4.Columns.Add("女性实际参检人数", typeof(string));
            illTable4.Columns.Add("女性患病率", typeof(string));
            illTable4.Columns.Add("疾病防治知识", typeof(string));

            //取得实际体检人数
            for (int i = 0; i < illTable4.Rows.Count; i++)
            {
                int current = canJianZhongRenShu;
                int currentm = canJianNanXingRenShu;
                int currentf = canJianNvXingRenShu;
                int illid = Convert.ToInt32(illTable4.Rows[i]["ill_id"]);
                int illcount = Convert.ToInt32(illTable4.Rows[i]["患病人数"]);
                string illname = illTable4.Rows[i]["疾病名称"].ToString();
                //ills_type_id：1 疾病库的疾病  2 体检指标
                string illtype = illTable4.Rows[i]["ills_type_id"].ToString();
                // GetConditionInt returns -1 when no row matches, which is treated here as nobody
                // sick of that sex.
                int rsMale = this.query.GetConditionInt(sexTable, "rs", "sex_id = 1 and ill_id = " + illid);
                if (rsMale == -1)
                {
                    rsMale = 0;
                }
                int rsFemale = this.query.GetConditionInt(sexTable, "rs", "sex_id = 2 and ill_id = " + illid);
                if (rsFemale == -1)
                {
                    rsFemale = 0;
                }
                //疾病库的疾病只统计做过其对应组合的人
                if (illtype == "1")//疾病库的疾病
                {
                    // Type-1 diseases use only the combinations mapped to them in
                    // report_m_iils_coms.
                    DataTable dttemp = query.GetCondisonTable(report_m_iils_comsTable, "report_m_iils_id  = " + illid);
                  
                    int currentSex = 0;

                    int currentSexm = 0;

                    int currentSexf = 0;
                    int hisnum = 0;
                    // For each examined registration and each mapped combination, runs one count
                    // query against v_tj_person_meal for is_checked 1 or 2. A disease with 3
                    // combinations and 200 registrations can therefore issue up to 600 queries.
                    for (int k = 0; k < reglst.Rows.Count; k++)
                    {
                        bool isBigin = false;

                        int regid = Convert.ToInt32(reglst.Rows[k]["reg_id"]);
                        int cid = Convert.ToInt32(reglst.Rows[k]["cid"]);
                        int sex = Convert.ToInt32(reglst.Rows[k]["sex_id"]);

                        for (int j = 0; j < dttemp.Rows.Count; j++)
                        {
                            int comid = Convert.ToInt32(dttemp.Rows[j]["com_id"]);
                            int hiscount = query.GetInt("select count(reg_id) from v_tj_person_meal where reg_id = " + regid + " and com_id = " + comid + " and is_checked in(1,2)");
                            // "代谢综合征" requires every mapped combination to be checked, and any
                            // zero stops the scan with false. Other diseases need one combination
                            // whose count is exactly 1.
                            if (illname == "代谢综合征")
                            {
                                if (hiscount == 0)
                                {
                                    isBigin = false;
                                    break;
                                }
                                else
                                {
                                    isBigin = true;
                                }
                            }
                            else
                            {
                                if (hiscount == 1)
                                {
                                    isBigin = true;
                                    break;
                                }
                            }
                        }

                        // A registration whose cid equals the previous row's cid is not counted
                        // again; only adjacent duplicates are caught this way.
                        if (isBigin && hisnum != cid)
                        {
                            currentSex++;
                            DataRow hisrow = illCheckTabel.NewRow();
                            hisrow["ill_id"] = illid;
                            hisrow["cid"] = cid;
                            hisrow["reg_age"] = query.GetConditionInt(checkRegLstTable, "reg_age", "reg_id = " + regid);
                            hisrow["sex_id"] = query.GetConditionInt(checkRegLstTable, "sex_id", "reg_id = " + regid);
                            illCheckTabel.Rows.Add(hisrow);
                            if (sex == 1)
                            {
                                currentSexm++;
                            }
                            if (sex == 2)
                            {
                                currentSexf++;
                            }
                        }
                        hisnum = cid;
                    }

                    current = currentSex;
                    currentm = currentSexm;
                    currentf = currentSexf;
                }
                // If the sick count exceeds the examined count overall or for either sex (for
                // example 10 sick with 8 examined), generation stops with a fendavioException
                // carrying GetShowStr's message.
                if (!(illcount <= current && rsMale <= currentm && rsFemale <= currentf))
                {
                    string msg = GetShowStr(illid, illname);
                    if (msg != "")
                    {
                        throw new fendavioException(msg);
                    }
                    else
                    {
                        throw new fendavioException("<" + illname + "> 这个疾病疾病患病人数大于体检人数");
                    }

                }
                illTable4.Rows[i]["实际体检人数"] = current;


                decimal dec; decimal decm; decimal decf;

                dec = 0;
                if (current != 0)
                {
                    dec = Convert.ToDecimal(illcount) / Convert.ToDecimal(current);
                }

                decm = 0;
                if (currentm != 0)
                {
                    decm = Convert.ToDecimal(rsMale) / Convert.ToDecimal(currentm);
                }

                decf = 0;
                if (currentf != 0)
                {
                    decf = Convert.ToDecimal(rsFemale) / Convert.ToDecimal(currentf);
                }

                illTable4.Rows[i]["患病率"] = GetBFB(dec);
                illTable4.Rows[i]["同类人群患病率"] = illTable4.Rows[i]["sicken_rate"].ToString();
                illTable4.Rows[i]["男性患病人数"] = rsMale;
                illTable4.Rows[i]["男性实际参检人数"] = currentm;
                illTable4.Rows[i]["女性患病人数"] = rsFemale;
                illTable4.Rows[i]["男性患病率"] = GetBFB(decm);
                illTable4.Rows[i]["女性实际参检人数"] = currentf;
                illTable4.Rows[i]["女性患病率"] = GetBFB(decf);
                illTable4.Rows[i]["疾病防治知识"] = illTable4.Rows[i]["memo"];
            }


            // Sorting on the decimal 患病率 column puts the highest rate first.
            DataView dv = illTable4.DefaultView;
            dv.Sort = "患病率 desc";
            illTable = dv.ToTable();
            return illTable;
        }
        #endregion

        #region 职工疾病比例统计 原始数据表
        /// <summary>
        /// 职工体检疾病比例统计 原始数据表，包含所选范围内的所有疾病
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllNIll()
        {
            // Rates every disease in tt_report_illid_temp for the current period and adds
            // last-period figures for comparison. Rows keep the query order (bigtype, smalltype,
            // place), and the result replaces illTable.
            DataTable reglst = checkRegLstTable;//参与疾病统计的体检人员集合
            DataTable reglstLastYear = checkLastYearRegLstTable;
            int canJianZhongRenShu = query.getCountDistinct(reglst, "cid");
            DataTable reglstMale = query.GetCondisonTable(reglst, "sex_id= 1");
            int canJianNanXingRenShu = query.getCountDistinct(reglstMale, "cid");
            DataTable reglstFemale = query.GetCondisonTable(reglst, "sex_id= 2");
            int canJianNvXingRenShu = query.getCountDistinct(reglstFemale, "cid");//用于计算患病率

            //生成表
            string sql = "select ill_id,ills_name as 疾病名称,ills_type_id,sicken_rate,count(distinct cid) as 患病人数,memo,advice,bigtype,smalltype,place  from v_check_result_ill_tjbg where 1=1 ";
            // fanWaiIllIDS limits the diseases to those IdInStr wrote into tt_report_illid_temp.
            sql += fanWaiIllIDS;
            sql = sql + fanWai + " group by ill_id,ills_name,ills_type_id,sicken_rate,memo,advice,bigtype,smalltype,place order by bigtype,smalltype,place  ";
            log.Info("疾病人数illTable的sql语句：" + sql);
            DataTable illTable = query.GetTable(sql);

           // The last-period query uses the same disease filter with fanWaiLastYear, so
           // IdInStrLastYear must have run.
           sql = "select ill_id,ills_name as 疾病名称,ills_type_id,sicken_rate,count(distinct cid) as 患病人数,memo,advice,bigtype,smalltype,place  from v_check_result_ill_tjbg where 1=1 ";
            sql += fanWaiIllIDS;
            sql = sql + fanWaiLastYear + " group by ill_id,ills_name,ills_type_id,sicken_rate,memo,advice,bigtype,smalltype,place order by bigtype,smalltype,place  ";
            log.Info("sql语句：" + sql);
            DataTable illTableLastYear = query.GetTable(sql);

            string sqlSex = "select ill_id,sex_id,count(distinct cid) as rs from V_CHECK_RESULT_ILL_tjbg where 1=1 ";
            sqlSex += fanWaiIllIDS;
            sqlSex = sqlSex + fanWai + " group by ill_id,sex_id";
            log.Info("带疾病性别的表的sql语句：" + sqlSex);
            DataTable illSexTable = query.GetTable(sqlSex);//体检总人数的按性别分的

            // Per-person ages for the age split. This query filters by illIds, while the others
            // use tt_report_illid_temp.
            string sqlAge = "select cid,reg_id,ill_id,reg_age from v_check_result_ill_tjbg t where 1=1 ";
            sqlAge = sqlAge + "and ill_id in( " + illIds + ")";

            sqlAge += fanWai;

            log.Info("带疾病年龄的表的sql语句：" + sqlAge);
            DataTable illAgeTable = query.GetTable(sqlAge);//患病人员的年龄

            // Last-period sick counts by sex, used below to derive the previous-period rate.
            sqlSex = "select ill_id,sex_id,count(distinct cid) as rs from V_CHECK_RESULT_ILL_tjbg where 1=1 ";
            sqlSex += fanWaiIllIDS;
            sqlSex = sqlSex + fanWaiLastYear + " group by ill_id,sex_id";
            log.Info("去年带疾病性别的表的sql语句：" + sqlSex);
            DataTable illLastYearSexTable = query.GetTable(sqlSex);//去年患病人数的按性别分的


            illTable.Columns.Add("实际体检人数", typeof(string));
            illTable.Columns.Add("患病率", typeof(decimal));
            illTable.Columns.Add("同类人群患病率", typeof(string));
            illTable.Columns.Add("男性患病人数", typeof(string));
            illTable.Columns.Add("男性实际参检人数", typeof(string));
            illTable.Columns.Add("男性患病率", typeof(string));
            illTable.Columns.Add("女性患病人数", typeof(string));
            illTable.Columns.Add("女性实际参检人数", typeof(string));
            illTable.Columns.Add("女性患病率", typeof(string));
            illTable.Columns.Add("去年参检人数", typeof(string));
            illTable.Columns.Add("去年患病率", typeof(string));
            illTable.Columns.Add("IllID", typeof(string)); //疾病id

            illTable.Columns.Add("小于30", typeof(string)); //疾病患病人数 小于30
            illTable.Columns.Add("小于60", typeof(string)); //疾病患病人数 小于60
            illTable.Columns.Add("大于60", typeof(string)); //疾病患病人数 大于60


            //取得实际体检人数，疾病库的疾病只统计做过其对应组合的人
            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                // Starts from the overall examined counts; type-1 diseases replace them with
                // people who had a linked combination checked.
                int current = canJianZhongRenShu, currentm = canJianNanXingRenShu, currentf = canJianNvXingRenShu;//体检总人数的比较值

                int regfor60Count = 0;//患病人员中31至60岁的人数
                int regfor30Count = 0;//患病人员中小于31岁的人数
                int regfor60BigerCount = 0;//患病人员中大于60岁的人数


                int illid = Convert.ToInt32(illTable.Rows[i]["ill_id"]);
                int illcount = Convert.ToInt32(illTable.Rows[i]["患病人数"]);
                string illname = illTable.Rows[i]["疾病名称"].ToString();

                //ills_type_id：1 疾病库的疾病  2 体检指标
                string illtype = illTable.Rows[i]["ills_type_id"].ToString();



                int rsMale = this.query.GetConditionInt(illSexTable, "rs", "sex_id = 1 and ill_id = " + illid);
                if (rsMale == -1)
                {
                    rsMale = 0;
                }

                int rsFemale = this.query.GetConditionInt(illSexTable, "rs", "sex_id = 2 and ill_id = " + illid);
                if (rsFemale == -1)
                {
                    rsFemale = 0;
                }

                //患病人数按年龄段分布
                regfor30Count = query.getConditionCountDistinct(illAgeTable, "reg_age < 31 and ill_id =" + illid, "cid", "reg_age");
                // Age groups: under 31, 31–60 inclusive, and over 60. Ages 25, 45 and 61 fall one
                // in each.
                regfor60Count = query.getConditionCountDistinct(illAgeTable, "(reg_age >= 31 and reg_age <= 60) and ill_id =" + illid, "cid", "reg_age");
                regfor60BigerCount = query.getConditionCountDistinct(illAgeTable, "reg_age > 60 and ill_id =" + illid, "cid", "reg_age");


                log.Info("患病名称:" + illname
                   + ",人数：" + illcount
                   + ",男性：" + rsMale
                   + " 人,女性人数：" + rsFemale
                   + ", 30人数：" + regfor30Count
                   + ",60人数：" + regfor60Count
                   + ",>60人数：" + regfor60BigerCount);

                string caozuo = illTable.Rows[i]["memo"].ToString();
                string jianyi = illTable.Rows[i]["advice"].ToString();

                #region  去年患病人数

                // Reads rs for the disease from the last-period per-sex table; a negative result,
                // meaning no match, becomes 0.
                int pdnumber = query.GetConditionInt(illLastYearSexTable, "rs", "ill_id = " + illid);

                if (pdnumber < 0)
                {
                    pdnumber = 0;//去年体检无此项记录
                }
                log.Info("带illLastYearSexTable去年疾病年龄的表：" +
                 "illname =" + illname + " illID=" + illid + " ,人数:" + pdnumber);


                #endregion

                #region 统计做过疾病对应组合的体检人数

                int canJianZhongRenShuXi = 0;//去年做过疾病对应组合的体检人数

                // The combination map for this disease serves both the current and the last-period
                // examined counts.
                DataTable comsToill = query.GetCondisonTable(report_m_iils_comsTable, "report_m_iils_id  = " + illid);

                // Same examined-person test as GetNIll: every combination for "代谢综合征", one checked
                // combination for other diseases. Adjacent repeated cids count once, and each
                // counted person is recorded in illCheckTabel.
                if (illtype == "1")//疾病库的疾病
                {
                    int currentSex = 0;

                    int currentSexm = 0;

                    int currentSexf = 0;
                    int hisnum = 0;
                    for (int k = 0; k < reglst.Rows.Count; k++)
                    {
                        bool isBigin = false;

                        int regid = Convert.ToInt32(reglst.Rows[k]["reg_id"]);
                        int cid = Convert.ToInt32(reglst.Rows[k]["cid"]);                        
                        int sex = Convert.ToInt32(reglst.Rows[k]["sex_id"]);
                        //遍历疾病对应的组合是否已检查
                        for (int j = 0; j < comsToill.Rows.Count; j++)
                        {
                            int comid = Convert.ToInt32(comsToill.Rows[j]["com_id"]);
                            int hiscount = query.GetInt("select count(reg_id) from v_tj_person_meal where reg_id = " + regid + " and com_id = " + comid + " and is_checked in(1,2)");
                            log.Info(illname + "疾病tj_person_meal中com_id = " + comid + " 人数是" + hiscount);
                            // "代谢综合征" requires every mapped combination checked; other diseases
                            // need one combination with a count of exactly 1.
                            if (illname == "代谢综合征")
                            {
                                if (hiscount == 0)
                                {
                                    isBigin = false;
                                    break;
                                }
                                else
                                {
                                    isBigin = true;
                                }
                            }
                            else
                            {
                                if (hiscount == 1)
                                {
                                    isBigin = true;
                                    break;
                                }
                            }
                        }
                        if (isBigin && hisnum != cid)
                        {
                            currentSex++;
                            DataRow hisrow = illCheckTabel.NewRow();
                            hisrow["ill_id"] = illid;
                            hisrow["cid"] = cid;
                            hisrow["reg_age"] = query.GetConditionInt(checkRegLstTable, "reg_age", "reg_id = " + regid);
                            hisrow["sex_id"] = query.GetConditionInt(checkRegLstTable, "sex_id", "reg_id = " + regid);
                            illCheckTabel.Rows.Add(hisrow);
                            if (sex == 1)
                            {
                                currentSexm++;
                            }
                            if (sex == 2)
                            {
                                currentSexf++;
                            }
                        }
                        hisnum = cid;
                    }
                    current = currentSex;
                    currentm = currentSexm;
                    currentf = currentSexf;
                }

                //去年做过疾病对应组合的体检人数
                int lastHisnum = 0;
                // Last-period examined people are counted for every disease type. A disease with
                // no mapped combinations never sets isBigin, so its count and last-period rate
                // stay 0.
                for (int k = 0; k < reglstLastYear.Rows.Count; k++)
                {
                    bool isBigin = false;

                    int regid = Convert.ToInt32(reglstLastYear.Rows[k]["reg_id"]);
                    int cid = Convert.ToInt32(reglstLastYear.Rows[k]["cid"]);
                    for (int j = 0; j < comsToill.Rows.Count; j++)
                    {
                        int comid = Convert.ToInt32(comsToill.Rows[j]["com_id"]);
                        int hiscount = query.GetInt("select count(reg_id) from v_tj_person_meal where reg_id = " + regid + " and com_id = " + comid + " and is_checked in(1,2)");
                        if (illname == "代谢综合征")
                        {
                            if (hiscount == 0)
                            {
                                isBigin = false;
                                break;
                            }
                            else
                            {
                                isBigin = true;
                            }
                        }
                        else
                        {
                            if (hiscount == 1)
                            {
                                isBigin = true;
                                break;
                            }
                        }
                    }
                    if (isBigin && lastHisnum != cid)
                    {
                        canJianZhongRenShuXi++;
                    }
                    lastHisnum = cid;
                }
                #endregion

                #region  对上面的确定参检人数与疾病患病人数进行比较，如果比选定的患病人数小则提示导出验证
                // A sick count above the examined count overall or for either sex stops generation
                // with GetShowStr's message.
                if (!(illcount <= current && rsMale <= currentm && rsFemale <= currentf))
                {
                    string msg = GetShowStr(illid, illname);
                    if (msg != "")
                    {
                        throw new fendavioException(msg);
                    }
                    else
                    {
                        throw new fendavioException("<" + illname + "> 这个疾病疾病患病人数大于体检人数");
                    }

                }

                #endregion

                #region  职工体检疾病比例统计 原始数据表
                // Text columns receive the numbers as strings; 患病率 stays decimal.
                illTable.Rows[i]["实际体检人数"] = current;


                decimal dec; decimal decm; decimal decf;

                dec = 0;
                if (current != 0)
                {
                    dec = Convert.ToDecimal(illcount) / Convert.ToDecimal(current);
                }

                decm = 0;
                if (currentm != 0)
                {
                    decm = Convert.ToDecimal(rsMale) / Convert.ToDecimal(currentm);
                }

                decf = 0;
                if (currentf != 0)
                {
                    decf = Convert.ToDecimal(rsFemale) / Convert.ToDecimal(currentf);
                }


                 illTable.Rows[i]["患病人数"] = illcount;
                 illTable.Rows[i]["患病率"] = GetBFB(dec);
                illTable.Rows[i]["同类人群患病率"] = illTable.Rows[i]["sicken_rate"].ToString();
                illTable.Rows[i]["男性患病人数"] = rsMale;
                illTable.Rows[i]["男性实际参检人数"] = currentm;
                illTable.Rows[i]["女性患病人数"] = rsFemale;
                illTable.Rows[i]["男性患病率"] = GetBFB(decm);
                illTable.Rows[i]["女性实际参检人数"] = currentf;
                illTable.Rows[i]["女性患病率"] = GetBFB(decf);
                illTable.Rows[i]["去年参检人数"] = canJianZhongRenShuXi;
                illTable.Rows[i]["IllID"] = illid.ToString();
                illTable.Rows[i]["小于30"] = regfor30Count.ToString();
                illTable.Rows[i]["小于60"] = regfor60Count.ToString();
                illTable.Rows[i]["大于60"] = regfor60BigerCount.ToString();

                #region 去年患病率

                // The last-period rate is a fraction rounded to two places and is not multiplied
                // by 100: 3 of 40 gives 0.075, which rounds to even as 0.08.
                decimal lastYearHbl = 0;
                if (canJianZhongRenShuXi > 0)
                {

                    lastYearHbl = Convert.ToDecimal(pdnumber) / Convert.ToDecimal(canJianZhongRenShuXi);
                    lastYearHbl = Math.Round(lastYearHbl, 2);

                }

                illTable.Rows[i]["去年患病率"] = lastYearHbl.ToString();


                log.Info(illname +"去年患病率数字分析：illLastYearNumber:" +
                 pdnumber + " CheckLastCount:" + canJianZhongRenShuXi + " lastYearHbl:" + lastYearHbl);

                #endregion

                #endregion

            }


            // The view has no sort, so ToTable copies the rows in query order.
            DataView dv = illTable.DefaultView;
            this.illTable = dv.ToTable();
            return this.illTable;
        }
        #endregion

        #region 获得参检情况其他公用方法
        /// <summary>
        /// 登记情况
        /// </summary>
        public void IdInStr()
        {
                //要输出的列
                string sql = "select reg_id from v_fendavio_age_clase_sex where 1=1";

                // Assembles the scope query from the filters below, writes the matching reg_ids to
                // TT_REPORT_TEMP and the chosen disease ids to tt_report_illid_temp, and then sets
                // fanWai, fanWai2 and fanWaiIllIDS. Every query that appends fanWai depends on
                // this having run.
                if (startDate != "")
                {
                    // NewStatBF.GetComPerson returns SQL text that is placed inside the in (...)
                    // clause.
                    sql = sql + "and reg_id in (" + new NewStatBF().GetComPerson(startDate, endDate) + ")";
                }

                // AgeDown is inclusive and AgeUp exclusive, so 30 and 40 keep ages 30–39.
                if (!(AgeDown == -1))
                {
                    sql = sql + " and reg_Age >= " + AgeDown;
                }

                if (!(AgeUp == -1))
                {
                    sql = sql + " and reg_Age < " + AgeUp;
                }

                if (!(classID == -1))
                {
                    sql = sql + " and client_class_id = " + classID;
                }

                if (!(sexID == -1))
                {
                    sql = sql + " and sex_id = " + sexID;
                }

                //得到检查的对象的类集
                if (batchIdString != "")
                {
                    // A batch list takes precedence over both group settings.
                    sql = sql + " and reg_id in( select reg_id from  tt_gr_batchl_reg where GR_BATCH_ID in (  " + batchIdString + " ))";
                }
                else
                {
                    //未经选择则默认选择全部
                    if (groupIDStr == "")
                    {
                        // With no group text, Oracle's connect by prior walks tt_groups from
                        // groupID down through every child, so the scope covers the whole
                        // subtree's batches.
                        sql = sql + " and reg_id in (select distinct reg_id from tt_gr_batchl_reg  where gr_batch_id in (select gr_batch_id from tt_gr_batch where group_id in (select group_id  from tt_groups  connect by prior group_id = father start with group_id = " + groupID + ")))";
                    }
                    else
                    {
                        // groupIDStr is appended verbatim, so it must start with " and" and form a
                        // complete condition.
                        sql = sql + groupIDStr;
                    }
                }

                log.Info("groupIDStr =" + groupIDStr + "，groupID = " + groupID + " 查询范围sql语句：" + sql);
                // Every earlier row in TT_REPORT_TEMP is deleted before the new scope is inserted
                // one row per statement.
                DataTable reginTable = query.GetTable(sql);
                oda.Open();
                int a2 = oda.ExecuteNonQuery("delete TT_REPORT_TEMP");
                for (int i = 0; i < reginTable.Rows.Count; i++)
                {
                    int regid = Convert.ToInt32(reginTable.Rows[i]["reg_id"]);
                    string sqa2 = "insert into TT_REPORT_TEMP values(" + regid + ")";
                    log.Info("sql语句：" + sqa2);
                    int a3 = oda.ExecuteNonQuery(sqa2);
                }
                oda.Close();
                //疾病范围
                oda.Open();
                int b2 = oda.ExecuteNonQuery("delete tt_report_illid_temp");
                // allIllIds is split on commas, and each piece must parse as an int after
                // trimming, or Convert.ToInt32 throws.
                string[] tempstr = new Tools().GetSplitString(",", allIllIds);
                int illid = 0;
                for (int i = 0; i < tempstr.Length; i++)
                {
                    illid = Convert.ToInt32(tempstr[i].ToString().Trim());
                    string sqa2 = "insert into tt_report_illid_temp values(" + illid + ")";
                    log.Info("sql语句：" + sqa2);
                    int a3 = oda.ExecuteNonQuery(sqa2);
                }
                oda.Close();

                // The filter strings are set only after both temp tables are filled, so a failure
                // above leaves the previous values in place.
                fanWai = " and reg_id in (select reg_id from TT_REPORT_TEMP)";
                fanWaiIllIDS = " and ill_id in(select illid from tt_report_illid_temp)";
                fanWai2 = " and a.reg_id in (select reg_id from TT_REPORT_TEMP)";
                // Each call appends another copy of the scope filter to sqlBase and sqlBaseCjqk.
                this.sqlBase = this.sqlBase + " and reg_id in (select reg_id from TT_REPORT_TEMP)";//查询范围
                sqlBaseCjqk = sqlBaseCjqk + " and reg_id in (select reg_id from TT_REPORT_TEMP)";
        }
        /// <summary>
        /// 登记情况
        /// </summary>
        public void IdInStr(string sqlCondtion)
        {
                //要输出的列
                string sql = "select reg_id from v_fendavio_age_clase_sex where 1=1";
                // Same as IdInStr, with the caller's text placed right after "where 1=1"; it must
                // begin with " and".
                sql = sql + sqlCondtion;

                if (startDate != "")
                {
                    sql = sql + "and reg_id in (" + new NewStatBF().GetComPerson(startDate, endDate) + ")";
                }

                if (!(AgeDown == -1))
                {
                    sql = sql + " and reg_Age >= " + AgeDown;
                }

                if (!(AgeUp == -1))
                {
                    sql = sql + " and reg_Age < " + AgeUp;
                }

                if (!(classID == -1))
                {
                    sql = sql + " and client_class_id = " + classID;
                }

                if (!(sexID == -1))
                {
                    sql = sql + " and sex_id = " + sexID;
                }

                //得到检查的对象的类集
                if (batchIdString != "")
                {
                    sql = sql + " and reg_id in( select reg_id from  tt_gr_batchl_reg where GR_BATCH_ID in (  " + batchIdString + " ))";
                }
                else
                {
                    //未经选择则默认选择全部
                    if (groupIDStr == "")
                    {
                        sql = sql + " and reg_id in (select distinct reg_id from tt_gr_batchl_reg  where gr_batch_id in (select gr_batch_id from tt_gr_batch where group_id in (select group_id  from tt_groups  connect by prior group_id = father start with group_id = " + groupID + ")))";
                    }
                    else
                    {
                        sql = sql + groupIDStr;
                    }
                }

                log.Info("groupIDStr =" + groupIDStr + "，groupID = " + groupID + " 查询范围sql语句：" + sql);
                DataTable reginTable = query.GetTable(sql);
                oda.Open();
                int a2 = oda.ExecuteNonQuery("delete TT_REPORT_TEMP");
                for (int i = 0; i < reginTable.Rows.Count; i++)
                {
                    int regid = Convert.ToInt32(reginTable.Rows[i]["reg_id"]);
                    string sqa2 = "insert into TT_REPORT_TEMP values(" + regid + ")";
                    log.Info("sql语句：" + sqa2);
                    int a3 = oda.ExecuteNonQuery(sqa2);
                }
                oda.Close();
                //疾病范围
                oda.Open();
                int b2 = oda.ExecuteNonQuery("delete tt_report_illid_temp");
                string[] tempstr = new Tools().GetSplitString(",", allIllIds);
                int illid = 0;
                for (int i = 0; i < tempstr.Length; i++)
                {
                    illid = Convert.ToInt32(tempstr[i].ToString().Trim());
                    string sqa2 = "insert into tt_report_illid_temp values(" + illid + ")";
                    log.Info("sql语句：" + sqa2);
                    int a3 = oda.ExecuteNonQuery(sqa2);
                }
                oda.Close();

                fanWai = " and reg_id in (select reg_id from TT_REPORT_TEMP)";
                fanWaiIllIDS = " and ill_id in(select illid from tt_report_illid_temp)";
                fanWai2 = " and a.reg_id in (select reg_id from TT_REPORT_TEMP)";
                this.sqlBase = this.sqlBase + " and reg_id in (select reg_id from TT_REPORT_TEMP)";//查询范围
                sqlBaseCjqk = sqlBaseCjqk + " and reg_id in (select reg_id from TT_REPORT_TEMP)";
        }
        /// <summary>
        /// 去年登记情况
        /// </summary>
        public void IdInStrLastYear()
        {
            // Builds the previous-period scope with the same age, class, sex and group filters,
            // taking dates from GetComPersonLastYear. It rewrites TT_REPORT_TEMP_LAST_YEAR and
            // sets fanWaiLastYear. Disease ids are not touched.
            string sql = "select reg_id from v_fendavio_age_clase_sex where 1=1";
            if (startDate != "")
            {
                // The filter is added only when startDate is non-empty, so without a date range
                // both periods share the same registrations.
                sql = sql + "and reg_id in (" + new NewStatBF().GetComPersonLastYear(startDate, endDate) + ")";
            }

            if (!(AgeDown == -1))
            {
                sql = sql + " and reg_Age >= " + AgeDown;
            }

            if (!(AgeUp == -1))
            {
                sql = sql + " and reg_Age < " + AgeUp;
            }
            if (!(classID == -1))
            {
                sql = sql + " and client_class_id = " + classID;
            }

            if (!(sexID == -1))
            {
                sql = sql + " and sex_id = " + sexID;
            }

            if (batchIdString != "")
            {
                sql = sql + " and reg_id in( select reg_id from  tt_gr_batchl_reg where GR_BATCH_ID in (  " + batchIdString + " ))";
            }
            else
            {
                if (groupIDStr == "")
                {
                    sql = sql + " and reg_id in (select distinct reg_id from tt_gr_batchl_reg  where gr_batch_id in (select gr_batch_id from tt_gr_batch where group_id in (select group_id  from tt_groups  connect by prior group_id = father start with group_id = " + groupID + ")))";
                }
                else
                {
                    sql = sql + groupIDStr;
                }
            }
            log.Info("前一时间段sql语句：" + sql);
            DataTable reginTable = query.GetTable(sql);
            oda.Open();
            // The previous-period table is emptied and refilled one insert per reg_id.
            int a2 = oda.ExecuteNonQuery("delete TT_REPORT_TEMP_LAST_YEAR");
            for (int i = 0; i < reginTable.Rows.Count; i++)
            {
                int regid = Convert.ToInt32(reginTable.Rows[i]["reg_id"]);
                string sqa2 = "insert into TT_REPORT_TEMP_LAST_YEAR values(" + regid + ")";
                log.Info("sql语句：" + sqa2);
                int a3 = oda.ExecuteNonQuery(sqa2);
            }
            oda.Close();
            // GetAllNIll's last-period queries append this filter.
            fanWaiLastYear = " and reg_id in (select reg_id from TT_REPORT_TEMP_LAST_YEAR)";
        }
        #endregion

        #region 创建新的表来存储疾病检查和异常情况检查表，并填充
        /// <summary>
        /// Replaces illCheckTabel with an empty table, so rows recorded by earlier GetNIll or
        /// GetAllNIll calls are dropped; the constructor calls it once.
        /// </summary>
        public void createIllCheckTabel()
        {

            // 这个表是记录疾病是某个检查项目且异常的，主键为疾病，cid，当前疾病和它的cid唯一
            illCheckTabel = new DataTable();

            #region
            // GetNIll and GetAllNIll set ill_id, cid, reg_age and sex_id for each examined person.
            illCheckTabel.Columns.Add("ill_id", typeof(int));         
            illCheckTabel.Columns.Add("cid", typeof(int));
            illCheckTabel.Columns.Add("reg_id", typeof(int));
            illCheckTabel.Columns.Add("sex_id", typeof(int));
            illCheckTabel.Columns.Add("reg_age", typeof(int));
            #endregion

        }
             
        /// <summary>
        /// 填充疾病表登记检查的记录
        /// </summary>
        public void setIllregLstTable()
        {
            // Loads every disease record in scope with its person and registration fields.
            // group_id and group_name come from the first batch link found for the registration
            // (rownum = 1). fanWai must be set, so IdInStr runs first.
            string sql = "select distinct ill_id,ills_name ,ills_type_id,sicken_rate, cid,name,reg_id,barcode,sex_id,reg_age,ccode,(select group_id from v_tt_gr_batch batch where batch.gr_batch_id = (select gr_batch_id from tt_gr_batchl_reg reg where reg.reg_id = v_check_result_ill_tjbg.reg_id and rownum =1)) group_id, (select group_name from v_tt_gr_batch batch where batch.gr_batch_id = (select gr_batch_id from tt_gr_batchl_reg reg where reg.reg_id = v_check_result_ill_tjbg.reg_id and rownum =1)) group_name from v_check_result_ill_tjbg where 1=1 " + fanWai;
            log.Info("sql语句3.1.2：" + sql);
            illregLstTable = query.GetTable(sql);
        }

        /// <summary>
        /// 填充前一时间段疾病表登记检查的记录
        /// </summary>
        public void setIllLastYearregLstTable()
        {
            // Loads disease records for the previous-period scope with the same columns;
            // fanWaiLastYear must have been set by IdInStrLastYear.
            string sql = "select distinct ill_id,ills_name ,ills_type_id,sicken_rate, cid,name,reg_id,barcode,sex_id,reg_age,ccode,(select group_id from v_tt_gr_batch batch where batch.gr_batch_id = (select gr_batch_id from tt_gr_batchl_reg reg where reg.reg_id = reg_id and rownum =1)) group_id, (select group_name from v_tt_gr_batch batch where batch.gr_batch_id = (select gr_batch_id from tt_gr_batchl_reg reg where reg.reg_id = reg_id and rownum =1)) group_name  from v_check_result_ill_tjbg where 1=1 " + fanWaiLastYear;
            log.Info("sql语句：" + sql);
            illLastYearregLstTable = query.GetTable(sql);
        }
        #endregion
    }
}
