/*
 * Imports one hospital's checkup data from a source database, opened by file name through
 * AccessBF, into the Oracle tables read through QueryBF and written through business classes and
 * OracleDataAccess. Each imported row carries a key of hospital code, underscore and source id, in
 * memo, worker_name or barcode, so later steps and reruns can find earlier imports and map source
 * ids to target ids. The master-data methods must run before per-person import, because inport
 * looks up the workers, groups, departments and items they create. SetTable then caches lookup
 * tables, and inport, called once per barcode, rebuilds that person's records.
 */
using System;
using System.Collections;
using System.Linq;
using Websharp.Data;
using System.Data;
using System.Data.OracleClient;
using Common;
using CheckUpBE;
using RegAGroup = CheckUpBE.Tj_regist_a_groupBE;
using Client = CheckUpBE.Kh_clientBE;
using ClientContact = CheckUpBE.Kh_client_contactBE;

//单向引用  BF->BF 不环形引用  BF->BF->DAL 不环形引用
namespace CheckUpBF
{
    /// <summary>
    /// Holds the hospital code and name read from the source, the operator id used on every insert,
    /// and lookup tables cached by SetTable for inport; one instance serves one source file.
    /// </summary>
    public class InBF
    {
        /// <summary>
        /// Runs the raw update and delete statements against the target; inport and delete open and
        /// close it around their own statements.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Reads the source database given to the constructor; every source query goes through it.
        /// </summary>
        AccessBF accessBF;
        /// <summary>
        /// Reads the target database and filters cached DataTables; the code treats -1 from GetInt
        /// as no row found.
        /// </summary>
        QueryBF queryBF;
        /// <summary>
        /// Created only when insertGroup runs.
        /// </summary>
        imp_tt_groupsBF tt_groupsBF;
        /// <summary>
        /// Taken from the first row of the source HospitalCode table; hCode prefixes every mapping
        /// key, hName names the hospital node and the root group.
        /// </summary>
        string hCode, hName;
        /// <summary>
        /// Operator id passed to the business-class inserts and written as Create_by on several
        /// records.
        /// </summary>
        int workID;
        /// <summary>
        /// Source clients joined with registration and group, filled by SetTable and searched by
        /// barcode in inport.
        /// </summary>
        DataTable clientTable;
        DataTable marriageTable;
        DataTable nationTable;

        Kh_client_contactBF kh_client_contactBF;

        imp_QianTaiBF qianTaiBF;

        /// <summary>
        /// Target workers; inport maps a source doctor to a worker_id by matching worker_name
        /// against hCode plus the source worker name.
        /// </summary>
        DataTable docTable;//导医表


        /// <summary>
        /// Target items that have a memo; inport maps source item and department ids through it, so
        /// it only holds what was imported before SetTable ran.
        /// </summary>
        DataTable itemMemoTable;
        imp_Tj_ks_summaryBF summaryBF;

        /// <summary>
        /// Replaced with a new object for every summary row in inport, so it only holds the last
        /// one written.
        /// </summary>
        Tj_ks_summaryBE summaryBE;

        imp_Tj_ks_sumary_detailBF detailsummaryBF;
        Tj_ks_sumary_detailBE detailsummaryBE;

        imp_zjBF zjBF;
        /// <summary>
        /// The three marriage ids are set in the constructor and used by inport as fallbacks when
        /// the source marriage text is not a known type name.
        /// </summary>
        int marriedID;
        int notMarriedID;
        int dontNowMarriedID;
        /// <summary>
        /// Supplies the ID-card birthday parsers used by inport when the source has no birthday.
        /// </summary>
        Common.Tools tools;
        DataTable nodeTypeTable;

        public InBF(string fileName, int workID)
        {
            // Only the database helpers, the source reader and the hospital identity are set up
            // here; tt_groupsBF and the lookup tables are filled later by insertGroup and
            // SetTable.
            oda = new OracleDataAccess();
            tools = new Tools();
            queryBF = new QueryBF();
            accessBF = new AccessBF(fileName);
            // The source must have at least one HospitalCode row, because row 0 is read directly;
            // further rows are ignored.
            DataTable t1 = accessBF.GetTable("select * from HospitalCode");
            hCode = t1.Rows[0]["hospitalcode"].ToString();
            hName = t1.Rows[0]["hospitalName"].ToString();
            this.workID = workID;

            kh_client_contactBF = new Kh_client_contactBF();
            qianTaiBF = new imp_QianTaiBF();

            summaryBF = new imp_Tj_ks_summaryBF();
            detailsummaryBF = new imp_Tj_ks_sumary_detailBF();
            zjBF = new imp_zjBF();

            // Used by inport when the marriage text matches neither a type name nor 是 or 否; it
            // holds the same value as marriedID.
            dontNowMarriedID = 81;
            // The marriage type ids that RegBF names: 80 unmarried, 81 married.
            marriedID = 81;
            notMarriedID = 80;
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each quote, so O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 得到导入的全部体检人员
        /// </summary>
        /// <returns></returns>
        public DataTable getAll()
        {
            // The inner join returns one row per source registration; source clients with no
            // registration do not appear.
            DataTable t1 = accessBF.GetTable(@"SELECT KH_CLIENT.NAME, KH_CLIENT.SEX_ID, TJ_REGIST.BARCODE, KH_CLIENT.CCODE, 
TJ_REGIST.REG_AGE, TJ_REGIST.meal_name FROM KH_CLIENT INNER JOIN
TJ_REGIST ON KH_CLIENT.CCODE = TJ_REGIST.ccode ");
            return t1;
        }

        public DataTable getAllByBarcode(string barcode)
        {
            // Same join as getAll restricted to one source barcode, so it returns zero or one row
            // per registration with that barcode.
            DataTable t1 = accessBF.GetTable(@"SELECT KH_CLIENT.NAME, KH_CLIENT.SEX_ID, TJ_REGIST.BARCODE, KH_CLIENT.CCODE, 
TJ_REGIST.REG_AGE, TJ_REGIST.meal_name FROM KH_CLIENT INNER JOIN
TJ_REGIST ON KH_CLIENT.CCODE = TJ_REGIST.ccode where tj_regist.barcode = '" + SqlText(barcode) + "'");
            return t1;
        }
        /// <summary>
        /// 导入医生
        /// </summary>
        /// <returns></returns>
        public string insertDoc()
        {
            string ms = "";
                Jb_worker_lstBE wbe;
                // Both IN clauses test the same thing, so only workers who last modified at least
                // one source summary are imported.
                DataTable dtdoc = accessBF.GetTable(@"select * from jb_worker_lst where worker_id in(select modify_by from TJ_KS_SUMMARY)and worker_id in(select modify_by from TJ_KS_SUMMARY)");
                for (int i = 0; i < dtdoc.Rows.Count; i++)
                {
                    // Example: with hCode H01 and worker_name zhang the target worker_name is
                    // H01_zhang, the same key inport uses to find the doctor in docTable.
                    string guid = hCode + "_" + dtdoc.Rows[i]["worker_name"].ToString();
                    // An empty result is taken to mean no target worker carries this key yet.
                    string doc_id = queryBF.GetScalar("select real_name from jb_worker_lst where worker_name ='" + SqlText(guid) + "'");
                    wbe = new Jb_worker_lstBE();
                    wbe.Real_name = dtdoc.Rows[i]["real_name"].ToString();
                    wbe.Password = dtdoc.Rows[i]["password"].ToString();
                    // Group and department are looked up by fixed names on every row; every
                    // imported worker gets the same two values.
                    wbe.Group_id = queryBF.GetInt("select group_id from jb_wk_group_lst where group_name = '体检'");
                    wbe.Depa_id = queryBF.GetInt("select depa_id from jb_department_lst where depa_name = '管理部门'");
                    wbe.Use_flag = (int)CommonEnum.Use_FlagS.UsedS;
                    wbe.Worker_name = guid;

                    if (doc_id == "")
                    {
                        string error1 = "";
                        wbe.Worker_id = new Jb_worker_lstBF().Insert(wbe, ref error1, 6);
                        if (error1 != "")
                        {
                            ms += guid + " " + error1 + ";";
                        }
                    }
                    else
                    {
                        // Existing workers whose stored real name already equals the source one
                        // are left untouched.
                        if (doc_id != wbe.Real_name)
                        {
                            string error1 = "";
                            new Jb_worker_lstBF().UpDate(wbe, ref error1, 1);
                            if (error1 != "")
                            {
                                ms += guid + " " + error1 + ";";
                            }
                        }
                    }
                }

            return ms;
        }

        /// <summary>
        /// Builds the department tree for this hospital in the target. For each of the three
        /// category names it finds the category root with the Get_ItemID_By_ItemName database
        /// function, finds or creates a type 7 child named after the hospital, then adds each
        /// source department of that category as a type 8 child keyed by memo hCode_ksid.
        /// Departments whose memo already exists are skipped, so reruns add only new ones.
        /// </summary>
        public string inportKs()
        {
            string ms = "";
            // Snapshot of the departments already in the target, taken once; the memo checks below
            // compare against it.
            DataTable xmt = queryBF.GetTable("select * from xm_item where memo is not null and Note_type_id =8");

            // Only source departments that have a summary or own an item used by a check item are
            // imported.
            string f = "select * from xm_ks  where ksid in(select ksid from TJ_KS_SUMMARY)  or ksid in (select ksid from xm_item where item_id in(select item_id from tj_check_item))";
            DataTable ksDt = accessBF.GetTable(f);

            ArrayList CodeArr = new ArrayList();

            #region

            // Each name is also matched against the kstype column of source departments below, so
            // a department with any other kstype is not imported.
            CodeArr.Add("临床");
            CodeArr.Add("物理");
            CodeArr.Add("实验室");
            #endregion
            for (int i = 0; i < CodeArr.Count; i++)
            {
                string kstype = CodeArr[i].ToString();
                int InItem_id = queryBF.GetInt(" select Get_ItemID_By_ItemName('" + kstype + "')as itemid from dual");
                // Finds the hospital node under this category; -1 means it does not exist yet and
                // is created below.
                int hCodeKs = queryBF.GetInt("select item_id from xm_item where item_name = '" + SqlText(hName) + "' and note_type_id = 7 and father = " + InItem_id + "");

                if (hCodeKs == -1)
                {
                    Xm_itemBE xmbe = new Xm_itemBE();
                    xmbe.Create_by = 5;
                    xmbe.Defaul_value = "";
                    xmbe.Discount = 0;
                    xmbe.Father = InItem_id;
                    xmbe.Item_kind_id = 3;
                    xmbe.Item_name = hName;
                    xmbe.Memo = "";
                    xmbe.Note_type_id = 7;
                    xmbe.Place = 0;
                    xmbe.Precision_value = 0;
                    xmbe.Price = 0;
                    xmbe.Pro_name = "";
                    xmbe.Pym = "";
                    xmbe.Report_place = 0;
                    xmbe.Result_type_id = 2;
                    xmbe.Right_key_type_id = 1;
                    xmbe.Short_name = "";
                    xmbe.Unit = "";
                    xmbe.Use_state_id = 1;
                    xmbe.Window_place = 0;
                    xmbe.Window_type_id = 2;
                    xmbe.Is_result_uncon = 0;
                    string error = "";
                    // The new hospital node id becomes the parent for the departments inserted in
                    // the inner loop.
                    hCodeKs = new Xm_itemBF().Insert(xmbe, ref error, workID);
                    if (error != "")
                    {
                        ms += kstype + hCode + " " + error + ";";
                    }
                }

                // Filters the cached source departments in memory rather than querying again for
                // each category.
                DataTable t1 = queryBF.GetCondisonTable(ksDt, "kstype = '" + kstype + "'");
                for (int j = 0; j < t1.Rows.Count; j++)
                {

                    string ksid = t1.Rows[j]["ksid"].ToString();
                    string ksName = t1.Rows[j]["ksName"].ToString();
                    // Example: hCode H01 and ksid 12 give H01_12; inportItem and inport build the
                    // same key from a ksid to find this department.
                    string memo = hCode + "_" + ksid;
                    DataRow[] DR = xmt.Select("memo = '" + memo + "'");
                    if (DR.Length != 0)
                    {
                        continue;

                    }
                    Xm_itemBE xmbe = new Xm_itemBE();
                    xmbe.Create_by = 5;
                    xmbe.Defaul_value = "";
                    xmbe.Discount = 0;
                    xmbe.Father = InItem_id;
                    xmbe.Item_kind_id = 3;
                    xmbe.Item_name = ksName;
                    xmbe.Memo = memo;
                    xmbe.Note_type_id = 7;
                    xmbe.Place = 0;
                    xmbe.Precision_value = 0;
                    xmbe.Price = 0;
                    xmbe.Pro_name = "";
                    xmbe.Pym = "";
                    xmbe.Report_place = 0;
                    xmbe.Result_type_id = 2;
                    xmbe.Right_key_type_id = 1;
                    xmbe.Short_name = "";
                    xmbe.Unit = "";
                    xmbe.Use_state_id = 1;
                    xmbe.Window_place = 0;
                    xmbe.Window_type_id = 2;
                    xmbe.Is_result_uncon = 0;
                    // These two assignments override the Father and Note_type_id set above, so
                    // each department hangs under the hospital node as type 8 while the hospital
                    // node stays type 7.
                    xmbe.Father = hCodeKs;
                    xmbe.Note_type_id = 8;
                    string error = "";
                    int x = new Xm_itemBF().Insert(xmbe, ref error, workID);
                    if (error != "")
                    {
                        ms += ksName + " " + error + ";";
                    }


                }
            }

            return ms;
        }

        /// <summary>
        /// Imports every source item used by a check item as a type 9 item keyed by memo
        /// hCode_item_id, parented to the type 8 department whose memo is hCode plus the item's
        /// ksid. An item whose key already exists is skipped. Run it after inportKs, because the
        /// parent is looked up in the snapshot taken at its start.
        /// </summary>
        public string inportItem()
        {
            string ms = "";
            // In LIKE, '_' matches any single character, so this filter is loose; the exact memo
            // comparisons in the loop do the matching.
            DataTable xmt = queryBF.GetTable("select * from xm_item where memo is not null and note_type_id in(8,9) and memo like '%" + SqlText(hCode) + "_%'");
            string f = "select * from xm_item where item_id in(select distinct(item_id) from tj_check_item)";
            DataTable inItemDt = accessBF.GetTable(f);
            for (int i = 0; i < inItemDt.Rows.Count; i++)
            {
                int Father = 0;
                string memo1 = hCode + "_" + inItemDt.Rows[i]["ksid"].ToString().Trim();
                // If the department was not imported, no row matches and Father stays 0.
                DataRow[] DR = xmt.Select("Note_type_id = 8 and memo = '" + memo1 + "'");
                if (DR.Length != 0)
                {
                    Father = Convert.ToInt32(DR[0]["item_id"]);
                }
                string item_name = inItemDt.Rows[i]["item_name"].ToString().Trim();
                string memo = hCode + "_" + inItemDt.Rows[i]["item_id"].ToString().Trim();
                // Example: hCode H01 and source item 15 give memo H01_15; a type 9 row with that
                // memo means the item is already there.
                DataRow[] DR2 = xmt.Select("Note_type_id = 9 and memo = '" + memo + "'");
                if (DR2.Length == 0)
                {

                    Xm_itemBE xmbe = new Xm_itemBE();
                    xmbe.Create_by = 5;
                    xmbe.Defaul_value = "";
                    xmbe.Discount = 0;
                    xmbe.Father = Father;
                    xmbe.Item_kind_id = 3;
                    xmbe.Item_name = item_name;
                    xmbe.Memo = memo;
                    xmbe.Note_type_id = 9;
                    xmbe.Place = 0;
                    xmbe.Precision_value = 0;
                    xmbe.Price = 0;
                    xmbe.Pro_name = "";
                    xmbe.Pym = "";
                    xmbe.Report_place = 0;
                    xmbe.Result_type_id = 2;
                    xmbe.Right_key_type_id = 1;
                    xmbe.Short_name = "";
                    xmbe.Unit = "";
                    xmbe.Use_state_id = 1;
                    xmbe.Window_place = 0;
                    xmbe.Window_type_id = 2;
                    xmbe.Is_result_uncon = 0;
                    string error = "";
                    int x = new Xm_itemBF().Insert(xmbe, ref error, workID);
                    if (error != "")
                    {
                        ms += item_name + " " + error + ";";
                    }
                }

            }
            return ms;
        }

        /// <summary>
        /// Copies the source item node types into the target, translating each source item_id to
        /// the target item whose memo is hCode_item_id. Pairs of item and meaning type already
        /// present in the target are skipped, and items with no imported counterpart are skipped
        /// without a message. Both the continue branch and the end of the loop advance i, so every
        /// row is visited once.
        /// </summary>
        public string noteMeaning()
        {
            string ms = "";
            Xm_item_node_typeBF xbf = new Xm_item_node_typeBF();
            // Same loose LIKE filter as in inportItem; the exact memo match happens per row.
            DataTable itemt = queryBF.GetTable("select * from xm_item where memo is not null and note_type_id in(8,9) and memo like '%" + SqlText(hCode) + "_%'");
            // Snapshot of the target node types; pairs inserted during this loop are not added to
            // it.
            DataTable nodeType = queryBF.GetTable("select * from XM_ITEM_NODE_TYPE");
            DataTable accessNodeType = accessBF.GetTable("select * from XM_ITEM_NODE_TYPE");
            int i = 0;
            while (i < accessNodeType.Rows.Count)
            {
                string item_id = accessNodeType.Rows[i]["item_id"].ToString();
                int note_meaning_type_id = Convert.ToInt32(accessNodeType.Rows[i]["NOTE_MEANING_TYPE_ID"]);
                string memo = hCode + "_" + item_id;
                DataTable t1 = queryBF.GetCondisonTable(itemt, "memo = '" + memo + "'");
                // Items not yet imported by inportKs or inportItem fall into this empty branch.
                if (t1.Rows.Count == 0)
                {
                }
                else
                {
                    int inteam_id = Convert.ToInt32(t1.Rows[0]["item_id"]);
                    DataTable t2 = queryBF.GetCondisonTable(nodeType, "item_id = " + inteam_id + "and NOTE_MEANING_TYPE_ID = " + note_meaning_type_id);
                    // The target already has this item with this meaning type, so nothing is
                    // inserted.
                    if (t2.Rows.Count > 0)
                    {
                        i++;
                        continue;
                    }
                    Xm_item_node_typeBE xnbe = new Xm_item_node_typeBE();
                    xnbe.Create_by = workID;
                    xnbe.Item_id = inteam_id;
                    xnbe.Use_state_id = 1;
                    xnbe.Note_meaning_type_id = note_meaning_type_id;
                    string error = "";
                    xbf.Insert(xnbe, ref error, workID);
                    if (error != "")
                    {
                        ms += "插入节点意义" + item_id + " " + error + ";\n";
                    }
                }

                i++;
            }
            return ms;
        }

        /// <summary>
        /// 导入团体
        /// </summary>
        /// <returns></returns>
        public string insertGroup()
        {
            string ms = "";
            tt_groupsBF = new imp_tt_groupsBF();
            DataTable groupTable = queryBF.GetTable("select * from tt_groups ");
            DataTable accessGroupTable = accessBF.GetTable("select * from tt_groups ");
            int pid = 0;
            string pguid = hCode + "_0";
            // Key hCode_0 stands for the hospital root, the parent of every source top-level
            // group.
            DataRow[] DR1 = groupTable.Select("memo = '" + pguid + "'");
            if (DR1.Length != 0)
            {
                pid = Convert.ToInt32(DR1[0]["group_id"]);
            }
            else
            {
                Tt_groupsBE tb = new Tt_groupsBE();
                tb.Trade_type_id = 1;
                tb.Client_class_id = 1;
                tb.Create_by = workID;
                tb.Father = 0;
                tb.Group_name = "导入_" + hName;
                tb.Memo = pguid;
                tb.Use_state_id = 1;
                string error = "";
                pid = tt_groupsBF.Insert(tb, ref error, workID);
                if (error != "")
                {
                    ms += hName + " 团体 \n";
                }
            }
            for (int i = 0; i < accessGroupTable.Rows.Count; i++)
            {
                string guid = hCode + "_" + accessGroupTable.Rows[i]["group_id"].ToString();
                string Fguid = hCode + "_" + accessGroupTable.Rows[i]["father"].ToString();
                string groupName = accessGroupTable.Rows[i]["group_name"].ToString().Trim();
                // The source father id is converted only to tell top-level groups, father 0, from
                // nested ones.
                int Father = Convert.ToInt32(accessGroupTable.Rows[i]["father"].ToString());

                if (Father != 0)
                {
                    // Queries the target live instead of groupTable, so a parent inserted earlier
                    // in this loop is found; a parent listed after its child in the source is not
                    // yet in the target at that point.
                    Father = queryBF.GetInt("select group_id from tt_groups where memo = '" + SqlText(Fguid) + "'");
                }
                else
                {
                    Father = pid;
                }
                int id = 0;
                // Uses the snapshot taken before the loop, so only groups that existed before this
                // call count as already imported.
                DataRow[] DR = groupTable.Select("memo = '" + guid + "'");
                if (DR.Length == 0)
                {
                    Tt_groupsBE tb = new Tt_groupsBE();
                    tb.Trade_type_id = 1;
                    tb.Client_class_id = 1;
                    tb.Create_by = workID;
                    tb.Father = Father;
                    tb.Group_name = groupName;
                    tb.Memo = guid;
                    tb.Use_state_id = 1;
                    string error = "";
                    id = tt_groupsBF.Insert(tb, ref error, workID);
                    if (error != "")
                    {
                        ms += groupName + " 团体 \n";
                    }
                }


            }
            return ms;
        }



        //导体检所需要查询数据
        public void SetTable(string grtjbhString)
        {
            // The string is placed inside IN ( ) unchanged, so it must already be a
            // comma-separated list of quoted barcodes such as 'A1','A2'. The join with tt_groups
            // drops clients whose group_id has no source group row.
            string s11 = "select a.*,b.barcode,c.group_name from kh_client  a,tj_regist b ,tt_groups c where a.ccode = b.ccode and a.group_id = c.group_id and b.barcode in( " + grtjbhString + " )";
            clientTable = accessBF.GetTable(s11);

            string s12 = "select nation_type_id,nation_type_name from kh_nation_type ";
            nationTable = queryBF.GetTable(s12);

            marriageTable = queryBF.GetTable("select  MARRIAGE_TYPE_ID,MARRIAGE_TYPE_NAME from kh_marriage_type");

            docTable = queryBF.GetTable("select worker_id,worker_name,real_name from jb_worker_lst");
            itemMemoTable = queryBF.GetTable("select item_id,item_name,father,memo from xm_item where memo is not null");
            nodeTypeTable = accessBF.GetTable("select * from XM_ITEM_NODE_TYPE");
        }

        //导入体检主表
        public string inport(string barcode)
        {
            // Example: hCode H01 and barcode 1001 give the target barcode H01_1001, used as the
            // registration key and in every message.
            string guid = hCode + "_" + barcode;
            string ms = "";
            DataRow[] cdr = clientTable.Select("barcode = '" + SqlText(barcode) + "'");
            // A barcode not in the list given to SetTable returns an empty string, the same as a
            // run with no problems.
            if (cdr.Length == 0)
            {
                return "";
            }
            string ccode = cdr[0]["ccode"].ToString(); ;

            try
            {
                // Clearing first makes a repeated import of the same barcode replace, not
                // duplicate, its registration and results.
                delete(guid, ccode);
            }
            catch (Exception e)
            {
                ms += e.Message + guid + "\n";
                return ms;
            }


            ccode = cdr[0]["ccode"].ToString();

            // Runs after delete; it returns the client's cid only when the target has a
            // registration of that client under another barcode, otherwise -1 and a new account is
            // opened.
            int cid = GetCidIsRegAgain(ccode, guid);
            int id2 = 0;
            Client cbe = new Client();

            //开户
            if (cid == -1)
            {
                Kh_client_infoBE iBe = new Kh_client_infoBE();
                string clientName = cdr[0]["name"].ToString();
                string birthday = cdr[0]["birthday"].ToString();
                string identity_card = cdr[0]["IDENTITY_CARD"].ToString();
                string MARRIAGE = cdr[0]["MARRIAGE"].ToString();
                string NATION = cdr[0]["NATION"].ToString();
                int CLIENT_CLASS_ID = Convert.ToInt32(cdr[0]["CLIENT_CLASS_ID"]);

                string g = cdr[0]["group_id"].ToString();
                string group_id_guid = hCode + "_" + g;
                // The source group id is mapped to the target group imported by insertGroup under
                // memo hCode plus the source group id.
                int group_id = queryBF.GetInt("select group_id from tt_groups where memo = '" + SqlText(group_id_guid) + "'");

                string bt = cdr[0]["birthday"].ToString();
                // The source birthday wins; otherwise it is taken from an 18- or 15-character ID
                // card. Other lengths, or an empty card, leave the birthday unset, and a parse
                // failure adds a message and continues without one.
                if (bt != "")
                {
                    cbe.Birthday = Convert.ToDateTime(bt);
                }
                else
                {
                    if (identity_card != "")
                    {
                        string s11 = "";
                        try
                        {
                            if (identity_card.Length == 18)
                            {
                                s11 = tools.GetId18Birthday(identity_card);
                            }
                            else if (identity_card.Length == 15)
                            {
                                s11 = tools.GetId15BirthDay(identity_card);
                            }
                        }
                        catch (Exception)
                        {
                            ms += barcode + "身份证格式有误\n";
                        }
                        if (!string.IsNullOrEmpty(s11))
                        {
                            cbe.Birthday = Convert.ToDateTime(s11);
                        }

                    }
                }
                cbe.Client_class_id = 1;
                cbe.Client_use_state_id = 1;
                cbe.Create_by = workID;
                cbe.Modify_by = workID;
                cbe.Name = clientName;
                int sex = Convert.ToInt32(cdr[0]["sex_id"]);
                cbe.Sex_id = sex;
                iBe.Address = cdr[0]["ADDRESS"].ToString();
                iBe.Country_type_id = CLIENT_CLASS_ID;
                iBe.Group_id = group_id;
                iBe.Identity_card = cdr[0]["IDENTITY_CARD"].ToString();
                iBe.Memo = "导入";


                // This local hides the field of the same name, so the field is reached through
                // this below. Matching order: exact type name in kh_marriage_type, then 是 gives
                // married, 否 gives unmarried, anything else keeps the default.
                int marriedID = dontNowMarriedID;
                DataRow[] marr = marriageTable.Select("MARRIAGE_TYPE_NAME = '" + cdr[0]["MARRIAGE"].ToString() + "'");
                if (marr.Length != 0)
                {
                    marriedID = Convert.ToInt32(marr[0]["marriage_type_id"]);
                }
                else
                {
                    if (MARRIAGE == "是")
                    {
                        marriedID = this.marriedID;
                    }
                    if (MARRIAGE == "否")
                    {
                        marriedID = this.notMarriedID;
                    }
                }
                iBe.Marriage_type_id = marriedID;

                // An empty nation is looked up as 不清楚.
                if (NATION == "")
                {
                    NATION = "不清楚";
                }
                iBe.Nation_type_id = queryBF.GetConditionInt(nationTable, "nation_type_id", "nation_type_name = '" + NATION + "'");

                string error = "";
                // ccode is passed by ref, so whatever it holds after this call is what the contact
                // query below uses.
                cid = qianTaiBF.OpenAcount(cbe, iBe, ref ccode, ref error, workID);
                if (error != "")
                {
                    ms += barcode + "开户\n";
                }
            }
            //联系方式
            DataTable contact = accessBF.GetTable("select * from KH_CLIENT_CONTACT where ccode = '" + SqlText(ccode) + "'");
            for (int i = 0; i < contact.Rows.Count; i++)
            {
                int contact_type = Convert.ToInt32(contact.Rows[i]["CONTACT_TYPE_ID"]);
                string c = contact.Rows[i]["CONTENT"].ToString();
                int IS_DEFALT_SHOW = Convert.ToInt32(contact.Rows[i]["IS_DEFALT_SHOW"]);
                ClientContact cc = new ClientContact();
                cc.Cid = cid;
                cc.Contact_type_id = contact_type;
                cc.Content = c;
                cc.Use_state_id = 1;
                cc.Memo = "导入";
                cc.Is_defalt_show = IS_DEFALT_SHOW;
                cc.Create_by = workID;
                string error = "";
                kh_client_contactBF.Insert(cc, ref error, workID);
                if (error != "")
                {
                    ms += barcode + "联系方式\n";
                }

            }
            //登记
            imp_Tj_registBF imp_t1 = new imp_Tj_registBF();
            Common.Tools t1 = new Common.Tools();
            RegBF t2 = new RegBF();
            string strt = "select * from tj_regist where barcode =  '" + SqlText(barcode) + "'";
            DataTable rt1 = accessBF.GetTable(strt);
            rt1.Columns.Add("reg_id");

            // The registration row exists, since clientTable came from a join with tj_regist on
            // this barcode; only its first row is used.
            int check_state_id = Convert.ToInt32(rt1.Rows[0]["check_state_id"]);
            int charge_by = 1;
            int ReportGetWay = 1;

            DateTime time = Convert.ToDateTime(rt1.Rows[0]["reg_time"]);

            string meal_name = rt1.Rows[0]["meal_name"].ToString().Trim();
            int reg_age = Convert.ToInt32(rt1.Rows[0]["reg_age"]);
            // The registration is created under the prefixed barcode with the source check state,
            // package name, time and age; -1 is recorded as a failure and the import goes on.
            int regId = imp_t1.Insert(cid, guid, check_state_id, ReportGetWay, charge_by, workID, "导入", "", 1, "", 0, meal_name, time, reg_age);

            if (regId == -1)
            {
                ms += guid + "登记失败\n";
            }
            ArrayList codeChangeArr = new ArrayList();
            //体检分项结果

            imp_tj_check_itemBF cbf = new imp_tj_check_itemBF();
            // The join with workers drops check items whose modify_by matches no source worker.
            string itemstr = "select a.*,b.worker_name from tj_check_item a,jb_worker_lst b   where a.modify_by = b.worker_id and barcode = '" + SqlText(barcode) + "'";
            DataTable item_t = accessBF.GetTable(itemstr);
            for (int k = 0; k < item_t.Rows.Count; k++)
            {
                string item_id = item_t.Rows[k]["item_id"].ToString().Trim();
                string item_guid = hCode + "_" + item_id;
                // Maps the source item to the type 9 item made by inportItem; it must be in
                // itemMemoTable, because the first match is read without a length check.
                DataRow[] dr = itemMemoTable.Select("trim(memo) = '" + item_guid + "'");
                int item_id1 = Convert.ToInt32(dr[0]["item_id"]);
                string CHECK_RUSULT = item_t.Rows[k]["CHECK_RUSULT"].ToString().Trim();
                string UP = item_t.Rows[k]["UP"].ToString().Trim();
                string DOWN = item_t.Rows[k]["DOWN"].ToString().Trim();
                string RESULT_STATE = item_t.Rows[k]["RESULT_STATE"].ToString().Trim();
                string memo = "";
                imp_Tj_check_itemBE cie = new imp_Tj_check_itemBE();
                cie.Check_result_flag_id = Convert.ToInt32(item_t.Rows[k]["Check_result_flag_id"]);
                cie.Check_rusult = CHECK_RUSULT;
                string CHECK_TIME = item_t.Rows[k]["CHECK_TIME"].ToString();
                // An empty check time leaves both times unset; otherwise only the date part is
                // kept, as a short date string.
                if (CHECK_TIME != "")
                {
                    cie.Modify_time = Convert.ToDateTime(CHECK_TIME).ToShortDateString();
                    cie.Check_time = Convert.ToDateTime(CHECK_TIME).ToShortDateString();

                }

                // A missing source doctor, or one with no imported worker, falls back to worker id
                // 6.
                string d = item_t.Rows[k]["worker_name"].ToString().Trim();
                string d2 = hCode + "_" + d;
                if (d == "")
                {
                    cie.Create_by = 6;
                }
                else
                {
                    DataRow[] dr2 = docTable.Select("worker_name = '" + d2 + "'");
                    if (dr2.Length == 0)
                    {
                        cie.Create_by = 6;
                    }
                    else
                    {
                        cie.Create_by = Convert.ToInt32(dr2[0]["worker_id"]);
                    }
                }



                cie.Reg_id = regId;
                cie.Item_id = item_id1;
                cie.Item_type_id = 1;
                cie.Is_checked = Convert.ToInt32(item_t.Rows[k]["Is_checked"]);
                cie.Origin_id = 3;
                cie.Place = 0;
                cie.Is_giveup = Convert.ToInt32(item_t.Rows[k]["Is_giveup"]);
                cie.Memo = memo;
                cie.Result_state = RESULT_STATE;
                string Ierror = "";
                cbf.Insert_Tj_Check_Item(cie, ref Ierror, workID);
                if (Ierror != "")
                {
                    ms += guid + "项目出错了，原因" + Ierror;
                }

            }
            //小结


            ArrayList KsNew = new ArrayList();//科室表内没有但小结表内有的科室。
            // Only summaries whose modify_by matches a source worker are read.
            string sumstr = "select a.*,b.worker_name from TJ_KS_SUMMARY a,jb_worker_lst b where a.MODIFY_BY = b.worker_id and barcode = '" + SqlText(barcode) + "'";
            DataTable summaryTable = accessBF.GetTable(sumstr);
            if (summaryTable.Rows.Count != 0)
            {
                int i1 = 0;
                while (i1 < summaryTable.Rows.Count)
                {
                    summaryBE = new Tj_ks_summaryBE();
                    int ks_summary_id = Convert.ToInt32(summaryTable.Rows[i1]["KS_SUMMARY_ID"]);
                    string ksid = summaryTable.Rows[i1]["ksid"].ToString().Trim();
                    string ksguid = hCode + "_" + ksid;
                    // Summaries whose department was not imported are skipped here and collected
                    // once each in KsNew, which is reported after the loop.
                    DataRow[] swww = itemMemoTable.Select("trim(memo) = '" + ksguid + "'");//科室表
                    if (swww.Length == 0)
                    {
                        if (!KsNew.Contains(ksguid))
                        {
                            KsNew.Add(ksguid);
                        }
                    }
                    else
                    {
                        int item_id = Convert.ToInt32(swww[0]["item_id"]);
                        int modify_by = 6;
                        string doc = summaryTable.Rows[i1]["worker_name"].ToString().Trim();
                        string doc2 = hCode + "_" + doc;
                        DataRow[] drw = docTable.Select("worker_name = '" + doc2 + "'");
                        if (drw.Length != 0)
                        {
                            modify_by = Convert.ToInt32(drw[0]["worker_id"]);
                        }

                        summaryBE.Create_by = modify_by;
                        summaryBE.Item_id = item_id;
                        summaryBE.Reg_id = regId;
                        // The source modify time becomes the creation time of the target summary.
                        summaryBE.Create_time = Convert.ToDateTime(summaryTable.Rows[i1]["MODIFY_TIME"]);
                        string error = "";
                        int summaryId = summaryBF.Insert(summaryBE, ref error, workID);
                        if (summaryId == -1)
                        {
                            ms += summaryBE.Reg_id.ToString() + "小结导入出错了。原因 " + error;
                        }
                        // Details are fetched by the source summary id and written under the id
                        // returned by the insert above.
                        DataTable detailTable = accessBF.GetTable("select * from tj_ks_sumary_detail where KS_SUMMARY_ID = " + ks_summary_id);
                        for (int i = 0; i < detailTable.Rows.Count; i++)
                        {
                            detailsummaryBE = new Tj_ks_sumary_detailBE();
                            detailsummaryBE.Is_abnormity = Convert.ToInt32(detailTable.Rows[i]["IS_ABNORMITY"]);
                            detailsummaryBE.Ks_summary_hst_id = 0;
                            detailsummaryBE.Ks_summary_id = summaryId;
                            detailsummaryBE.Memo = "导入";
                            detailsummaryBE.Modify_by = modify_by;
                            detailsummaryBE.Create_by = modify_by;
                            detailsummaryBE.Sum_content = detailTable.Rows[i]["SUM_CONTENT"].ToString();
                            error = "";
                            detailsummaryBF.Insert(detailsummaryBE, ref error, workID);
                            if (error != "")
                            {
                                ms += guid + "小结导入科室明细出错了。原因 " + error + "\n";
                            }
                        }


                    }


                    i1++;
                }
            }
            #region
            // Reports each department key that had no imported counterpart, one per line.
            for (int l = 0; l < KsNew.Count; l++)
            {
                ms += KsNew[l].ToString() + "科室未对应\n";
            }
            #endregion


            //主检
            DataTable mainCheckDt = accessBF.GetTable(@"select ZJ_MAIN_CHECK.* , (select worker_name from jb_worker_lst  where worker_id = ZJ_MAIN_CHECK.Modify_By) as mwd,(select worker_name from jb_worker_lst where worker_id = ZJ_MAIN_CHECK.CHUSHEN_BY) as cwd from ZJ_MAIN_CHECK 
                                                            where barcode = '" + SqlText(barcode) + "'");
            // Without a main check the import ends here with what was collected so far.
            if (mainCheckDt.Rows.Count == 0)
            {
                return ms;
            }
            // Only the first main check row for the barcode is imported.
            int mc_id = Convert.ToInt32(mainCheckDt.Rows[0]["mc_id"]);
            string mwd = mainCheckDt.Rows[0]["mwd"].ToString();
            string cwd = mainCheckDt.Rows[0]["cwd"].ToString();
            DateTime mainCheckTime = Convert.ToDateTime(mainCheckDt.Rows[0]["MC_DATE"]);

            // Both reviewers default to worker id 6 when no imported worker matches hCode plus the
            // name.
            int mMWD = 6;
            int cMWD = 6;
            DataRow[] mcwd = docTable.Select("worker_name = '" + hCode + "_" + mwd + "'");
            if (mcwd.Length != 0)
            {
                mMWD = Convert.ToInt32(mcwd[0]["worker_id"]);
            }

            DataRow[] cmwd = docTable.Select("worker_name = '" + hCode + "_" + cwd + "'");
            if (cmwd.Length != 0)
            {
                cMWD = Convert.ToInt32(cmwd[0]["worker_id"]);
            }

            string zj = "";
            string zj_error = "";
            // zj receives the new main check id as a string; the detail inserts below convert it
            // back to an int.
            zjBF.Ins_zj_main_check(workID, ref zj, regId, 1, "导入", ref zj_error, workID, mainCheckTime, mMWD);
            if (zj_error != "")
            {
                ms += "主检表" + guid + "原因" + zj_error + "\n";
            }
            else
            {
                // Only after a successful main check insert, the check state 48 time rows of this
                // registration are marked 导入.
                string errorUpdate = "update tj_reg_time set memo = '导入' where reg_id = " + regId + " and check_state_id = 48 ";
                oda.Open();
                int i11 = oda.ExecuteNonQuery(errorUpdate);
                oda.Close();
                DataTable dt1 = accessBF.GetTable("select * from ZJ_MC_DETAIL where mc_id = " + mc_id);
                int i = 0;
                while (i < dt1.Rows.Count)
                {
                    string item_name = dt1.Rows[i]["ITEM_NAME"].ToString();
                    string check_result = dt1.Rows[i]["CHECK_RESULT"].ToString();
                    int ksid = Convert.ToInt32(dt1.Rows[i]["ksid"]);
                    // Detail rows are mapped to a department by memo; an unmapped ksid adds a
                    // message, without a line break, and the row is skipped.
                    DataRow[] drks = itemMemoTable.Select("trim(memo) = '" + hCode + "_" + ksid + "'");
                    if (drks.Length == 0)
                    {
                        ms += "科室" + ksid + "未对应";
                    }
                    else
                    {
                        int item_id = Convert.ToInt32(drks[0]["item_id"]);
                        string advice = dt1.Rows[i]["ADVICE"].ToString();
                        string error = "";
                        zjBF.Ins_zj_mc_detail(item_name, Convert.ToInt32(zj), 1, item_id, check_result, advice, "导入", item_id, ref error, workID, mainCheckTime, mMWD);
                        if (error != "")
                        {
                            ms += "主检明细表" + guid + error + "\n";
                        }
                    }

                    i++;
                }
            }
            return ms;
        }

        /// <summary>
        /// Returns the cid of the target client with this client code when it has a registration
        /// under any barcode other than grtjbh, else -1; inport and delete both use it to decide
        /// whether the client record can be dropped or must be reused.
        /// </summary>
        public int GetCidIsRegAgain(string grbh, string grtjbh)
        {
            string s1 = "select cid from tj_regist where cid = (select cid from kh_client where ccode = '" + SqlText(grbh) + "') and barcode != '" + SqlText(grtjbh) + "'";

            return queryBF.GetInt(s1);
        }
        /// <summary>
        /// Removes everything the target holds for one imported barcode and, when the client has no
        /// registration under another barcode, the client as well. When no registration exists for
        /// the barcode, only the client is removed, and only if it has no other registration.
        /// </summary>
        void delete(string grtjbh, string grbh)
        {
            // Computed before any deletion; since the query excludes this barcode, removing its
            // registration does not change the result.
            int cid = GetCidIsRegAgain(grbh, grtjbh);


            oda.Open();
            // Read through queryBF, while the deletes below go through oda, which was opened just
            // above.
            DataTable dtt = queryBF.GetTable("select reg_id,cid from tj_regist where barcode = '" + SqlText(grtjbh) + "'");
            if (dtt.Rows.Count > 0)
            {
                int reg_id1 = Convert.ToInt32(dtt.Rows[0]["reg_id"]);
                int cid1 = Convert.ToInt32(dtt.Rows[0]["cid"]);

                // Rows reached through a subquery go before the parent rows that subquery reads:
                // main check details before main checks, summary details before summaries; in the
                // reverse order the subqueries would find nothing and leave rows behind.
                oda.ExecuteNonQuery(" delete ZJ_MC_DETAIL where mc_id = (select mc_id from zj_main_check where reg_id = " + reg_id1 + ")");
                oda.ExecuteNonQuery("delete zj_main_check where reg_id = " + reg_id1 + "");
                oda.ExecuteNonQuery("delete ZJ_MC_HISTORY where reg_id =  " + reg_id1 + "");
                oda.ExecuteNonQuery("delete tj_ks_sumary_detail where ks_summary_id in  (select ks_summary_id from tj_ks_summary where  reg_id = " + reg_id1 + ")");
                oda.ExecuteNonQuery("delete tj_ks_summary where  reg_id = " + reg_id1 + "");
                oda.ExecuteNonQuery("delete tj_check_item where reg_id = " + reg_id1 + "");
                oda.ExecuteNonQuery(" delete tj_regist_hst where barcode = '" + SqlText(grtjbh) + "'");
                oda.ExecuteNonQuery("delete tj_person_meal where reg_id = " + reg_id1 + "");
                oda.ExecuteNonQuery("delete tj_reg_time where reg_id = " + reg_id1 + "");
                oda.ExecuteNonQuery("delete tt_gr_batchl_reg where reg_id = " + reg_id1 + "");
                oda.ExecuteNonQuery("delete tj_regist where  reg_id = " + reg_id1 + "");
                // The client, its contacts, info, group links and middle rows go only when no
                // other registration uses this client.
                if (cid == -1)
                {
                    oda.ExecuteNonQuery("delete kh_client_contact where cid = " + cid1 + "");
                    oda.ExecuteNonQuery("delete tt_gr_client where cid = " + cid1 + "");
                    oda.ExecuteNonQuery("delete kh_client_info where cid = " + cid1 + "");
                    oda.ExecuteNonQuery("delete kh_client   where cid = " + cid1 + "");
                    oda.ExecuteNonQuery("delete middle where cid = " + cid1 + "");
                }

            }
            else
            {
                if (cid == -1)
                {
                    // Without a registration for this barcode, the client is found directly by
                    // code; -1 means none and nothing is deleted.
                    int cid1 = queryBF.GetInt("select cid from kh_client where ccode = '" + SqlText(grbh) + "'");
                    if (cid1 != -1)
                    {
                        oda.ExecuteNonQuery(" delete tj_regist_hst where cid = " + cid1 + "");
                        oda.ExecuteNonQuery("delete kh_client_contact where cid = " + cid1 + "");
                        oda.ExecuteNonQuery("delete tt_gr_client where cid = " + cid1 + "");
                        oda.ExecuteNonQuery("delete kh_client_info where cid = " + cid1 + "");
                        oda.ExecuteNonQuery("delete kh_client   where cid = " + cid1 + "");
                        oda.ExecuteNonQuery("delete middle where cid = " + cid1 + "");
                    }
                }
            }

            oda.Close();
        }
    }
}
