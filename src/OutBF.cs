/*
 * Exports check-up data read through QueryBF into a separate database opened by AccessBF on the
 * given file name, one target table per method. insertTemp must run first: it refills out_TEMP
 * with reg_id and cid pairs from v_out_mcdate, filtered by the condition built in the constructor.
 * The client, contact, registration, check-item, summary and main-check exports then keep only ids
 * found in out_TEMP. The worker, group, department, item and node-type exports copy their source
 * tables whole, ignoring the date filter. Each method first deletes every row of its target table,
 * then writes one INSERT per source row, with text values escaped by Esc.
 */
using System;
using System.Collections;
using System.Data;
using Common;

namespace CheckUpBF
{
    public class OutBF
    {
        private AccessBF accessBF;
        private QueryBF queryBF;
        private string dateStr;
        private string hosCode;

        /// <summary>
        /// startDate and endDate are expected as yyyy-MM-dd. groupInstr goes into the SQL as given
        /// and is followed directly by "and", so it must be empty or valid SQL ending in a space.
        /// When startDate is empty, dateStr stays null, and concatenating null adds nothing, so
        /// insertTemp then copies every row of v_out_mcdate.
        /// </summary>
        public OutBF(string startDate, string endDate, string fileName, string groupInstr)
        {
            queryBF = new QueryBF();
            accessBF = new AccessBF(fileName);
            if (startDate != "")
            {
                string sDate = startDate + " 00:00:00";
                string eDate = endDate + " 23:59:59";
                // The range covers both whole days: the start day from 00:00:00 through the end
                // day at 23:59:59, compared on mc_date.
                dateStr = groupInstr + "and (mc_date >= to_date('" + Esc(sDate) + "','yyyy-MM-dd hh24:mi:ss')  and mc_date <=  to_date('" + Esc(eDate) + "','yyyy-MM-dd hh24:mi:ss')) ";
            }
        }

        /// <summary>
        /// Doubles each single quote so text can sit inside a quoted literal in the target SQL;
        /// null becomes an empty string.
        /// </summary>
        private static string Esc(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Must run before any export that reads out_TEMP. It first deletes every temp row, so each
        /// run reflects only the current date range and group condition.
        /// </summary>
        public void insertTemp()
        {
            string delTempSql = "delete  out_TEMP";
            queryBF.execSql(delTempSql);
            string sql = "Insert into out_TEMP select reg_id,cid from v_out_mcdate where 1=1 " + dateStr;
            queryBF.execSql(sql);
        }

        #region 体检中心信息

        /// <summary>
        /// Clears the worker table in the export file, then copies each jb_worker_lst row from the
        /// main database. The four text values are given without a column list, so their order must
        /// match the target table's columns.
        /// </summary>
        public void insertDoc()
        {
            string delSql = "delete from jb_worker_lst";
            accessBF.RunOleCmd(delSql);
            DataTable worksTable = queryBF.GetTable("select * from jb_worker_lst");
            for (int i = 0; i < worksTable.Rows.Count; i++)
            {
                string worker_id = worksTable.Rows[i]["worker_id"].ToString();
                string name = worksTable.Rows[i]["worker_name"].ToString();
                string real_name = worksTable.Rows[i]["real_name"].ToString();
                string password = worksTable.Rows[i]["password"].ToString();
                string insertSql = "Insert into jb_worker_lst  values('" + Esc(worker_id) + "','" + Esc(name) + "','" + Esc(real_name) + "','" + Esc(password) + "')";
                accessBF.RunOleCmd(insertSql);
            }
        }
        #endregion

        #region 客户信息

        /// <summary>
        /// Rows are read in group_id order and keep their father value, so the exported table holds
        /// the same parent links as the source.
        /// </summary>
        public void insertGroups()
        {
            string delSql = "delete from TT_GROUPS";
            accessBF.RunOleCmd(delSql);
            DataTable groupTable = queryBF.GetTable("select * from tt_groups order by group_id ");
            for (int i = 0; i < groupTable.Rows.Count; i++)
            {
                string group_id = groupTable.Rows[i]["group_id"].ToString();
                string group_name = groupTable.Rows[i]["group_name"].ToString();
                string father = groupTable.Rows[i]["father"].ToString();
                string insertSql = "Insert into TT_GROUPS (group_id,group_name,father) values('" + Esc(group_id) + "','" + Esc(group_name) + "','" + Esc(father) + "')";
                accessBF.RunOleCmd(insertSql);
            }
        }

        /// <summary>
        /// Exports only clients that have an id in out_TEMP. sex_id, CLIENT_CLASS_ID and group_id
        /// go through Convert.ToInt32, so a null in any of them throws and stops the export after
        /// the rows already written. group_id is written as a quoted text value.
        /// </summary>
        public void insertClient()
        {
            string delSql = "delete from kh_client";
            accessBF.RunOleCmd(delSql);
            DataTable clientTable = queryBF.GetTable("select * from v_out_client where cid in(select cid from out_TEMP)");
                
            for (int i = 0; i < clientTable.Rows.Count; i++)
            {
                int cid = Convert.ToInt32(clientTable.Rows[i]["cid"]);
                int sexId = Convert.ToInt32(clientTable.Rows[i]["sex_id"]);
                int clientClassId = Convert.ToInt32(clientTable.Rows[i]["CLIENT_CLASS_ID"]);
                int group_id = Convert.ToInt32(clientTable.Rows[i]["group_id"]);
                string clientClassIdStr=hosCode+group_id;
                string ccode = clientTable.Rows[i]["ccode"].ToString();
                string name = clientTable.Rows[i]["name"].ToString();
                string birthday = clientTable.Rows[i]["birthday"].ToString();
                string marriage = clientTable.Rows[i]["marriage_type_name"].ToString();
                string nation = clientTable.Rows[i]["nation_type_name"].ToString();
                string id_card = clientTable.Rows[i]["IDENTITY_CARD"].ToString();
                string address = clientTable.Rows[i]["ADDRESS"].ToString();
                // The column list fixes which value goes where, so the target table may contain
                // more columns than these ten.
                string insertSql = "Insert into KH_CLIENT (sex_id,group_id,client_class_id,ccode,name,birthday,identity_card,marriage,nation,address) values(" + sexId + ",'" +group_id+ "'," + clientClassId + ",'" + Esc(ccode) + "','" + Esc(name) + "','" + Esc(birthday) + "','" + Esc(id_card) + "','" + Esc(marriage) + "','" + Esc(nation) + "','" + Esc(address) + "')";
                accessBF.RunOleCmd(insertSql);
            }
        }

        /// <summary>
        /// Contacts are keyed by ccode, which ties them to the exported clients. contact_type_id
        /// and is_defalt_show must be non-null integers, or Convert.ToInt32 throws.
        /// </summary>
        public void insertContact()
        {
            string delSql = "delete from KH_CLIENT_CONTACT";
            accessBF.RunOleCmd(delSql);
            DataTable contactTable = queryBF.GetTable("select ccode,contact_type_id,content,is_defalt_show from v_out_kh_contact where cid in(select cid from out_TEMP)");
            
            for (int i = 0; i < contactTable.Rows.Count; i++)
            {
                string ccode = contactTable.Rows[i]["ccode"].ToString();
                int contact_type_id = Convert.ToInt32(contactTable.Rows[i]["contact_type_id"]);
                int is_defalt_show = Convert.ToInt32(contactTable.Rows[i]["is_defalt_show"]);
                string content = contactTable.Rows[i]["content"].ToString();
                string insertSql = "Insert into KH_CLIENT_CONTACT values('" + Esc(ccode) + "'," + contact_type_id + ",'" + Esc(content) + "'," + is_defalt_show + ")";
                accessBF.RunOleCmd(insertSql);

            }
        }
        #endregion

        #region 登记信息
        /// <summary>
        /// Registrations are exported by ccode and barcode rather than by internal ids. The seven
        /// values have no column list, so their order must match TJ_REGIST in the export file.
        /// </summary>
        public void insertReg()
        {
            string delSql = "delete from TJ_REGIST";
            accessBF.RunOleCmd(delSql);
            DataTable regTable = queryBF.GetTable("select * from v_out_reg where reg_id in(select reg_id from out_TEMP)");
            
            for (int i = 0; i < regTable.Rows.Count; i++)
            {
                int check_state_id = Convert.ToInt32(regTable.Rows[i]["check_state_id"]);
                int check_times = Convert.ToInt32(regTable.Rows[i]["check_times"]);
                int reg_age = Convert.ToInt32(regTable.Rows[i]["reg_age"]);
                string ccode = regTable.Rows[i]["ccode"].ToString();
                string barcode = regTable.Rows[i]["barcode"].ToString();
                string reg_check_time = regTable.Rows[i]["reg_check_time"].ToString();
                string meal_name = regTable.Rows[i]["meal_name"].ToString();
                string insertSql = "Insert into TJ_REGIST values('" + Esc(ccode) + "','" + Esc(barcode) + "'," + check_state_id + "," + check_times + "," + reg_age + ",'" + Esc(reg_check_time) + "','" + Esc(meal_name) + "')";
                accessBF.RunOleCmd(insertSql);
            }
 
        }
        #endregion

        #region 科室及项目
        /// <summary>
        /// Rebuilds the department and item tables for three top-level categories. Each category
        /// name is turned into an item id by Get_ItemID_By_ItemName. Departments are items with
        /// note_type_id 8 whose father is a note_type_id 7 child of that category. The note_type_id
        /// 9 items under each department are taken from itemsTable, which is loaded once, using the
        /// condition string passed to GetCondisonTable.
        /// </summary>
        public void insertKsAndItems()
        {
            string delKsSql = "delete from  xm_ks";
            accessBF.RunOleCmd(delKsSql);
            string delItems = "delete from xm_item";
            accessBF.RunOleCmd(delItems);
            // Loading xm_item once before the loops lets each department's items come from memory
            // instead of a query per department.
            DataTable itemsTable = queryBF.GetTable("select * from xm_item ");
            ArrayList alItem = new ArrayList();
            alItem.Add("临床");
            alItem.Add("物理");
            alItem.Add("实验室");
            for (int i = 0; i < alItem.Count; i++)
            {                
                int parent_Id =queryBF.GetInt(" select Get_ItemID_By_ItemName('"+alItem[i].ToString()+"')as itemid from dual");
                string sqlKs = "select * from xm_item where note_type_id = 8 and father in(select item_id from xm_item where note_type_id = 7 and father = " + parent_Id + ")";
                DataTable ksTable = queryBF.GetTable(sqlKs);
                for (int j = 0; j < ksTable.Rows.Count;j++ )
                {
                    string item_id = ksTable.Rows[j]["item_id"].ToString();
                    string item_name = ksTable.Rows[j]["item_name"].ToString();
                    // Each department row stores its category name, its item id and its name.
                    string insertSqlKs = "Insert into xm_ks values('" + alItem[i].ToString() + " ','" + Esc(item_id) + "','" + Esc(item_name) + "')";
                    accessBF.RunOleCmd(insertSqlKs);
                    DataTable kstable2 = queryBF.GetCondisonTable(itemsTable, "note_type_id = 9 and father = " + item_id);
                    for (int k = 0; k < kstable2.Rows.Count; k++)
                    {
                        string itemId = kstable2.Rows[k]["item_id"].ToString();
                        // item_kind_id, result_type_id and report_place must be non-null, or
                        // Convert.ToInt32 throws and the export stops partway.
                        int itemKindId = Convert.ToInt32(kstable2.Rows[k]["item_kind_id"]);
                        int resultTypeId = Convert.ToInt32(kstable2.Rows[k]["result_type_id"]);
                        string itemName = kstable2.Rows[k]["item_name"].ToString();
                        string father = kstable2.Rows[k]["father"].ToString();
                        string unit = kstable2.Rows[k]["unit"].ToString();
                        int reportPlace = Convert.ToInt32(kstable2.Rows[k]["report_place"]);
                        string defaultValue = kstable2.Rows[k]["defaul_value"].ToString();
                        
                        string insertSqlItem = "insert into xm_item values('" + Esc(itemId) + "'," + itemKindId + "," + resultTypeId + ",'" + Esc(itemName) + "','" + Esc(father) + "','" + Esc(unit) + "'," +reportPlace+ ",'" + Esc(defaultValue) + "')";
                        accessBF.RunOleCmd(insertSqlItem);
                    }
                }
                
            }
 
        }

        /// <summary>
        /// Copies only node-type rows whose meaning type is 1, 3 or 4; rows with other meaning
        /// types are not exported.
        /// </summary>
        public void insertNoteMeaning()
        {
            string delSql = "delete from XM_ITEM_NODE_TYPE";
            accessBF.RunOleCmd(delSql);
            DataTable meanTable = queryBF.GetTable("select * from xm_item_node_type where note_meaning_type_id in(1,3,4)");
            for (int i = 0; i < meanTable.Rows.Count;i++ )
            {
                string item_id = meanTable.Rows[i]["item_id"].ToString();
                int meanTyptId = Convert.ToInt32(meanTable.Rows[i]["NOTE_MEANING_TYPE_ID"]);
                string insertSql = "insert into XM_ITEM_NODE_TYPE values('" + Esc(item_id) + "'," + meanTyptId + ")";
                accessBF.RunOleCmd(insertSql);
            }
        }
        #endregion
        #region 检查项目
        /// <summary>
        /// Collects the ids of the same three categories used by insertKsAndItems as a
        /// comma-separated list.
        /// </summary>
        public void insertCheckItems()
        {
            ArrayList alItem = new ArrayList();
            alItem.Add("临床");
            alItem.Add("物理");
            alItem.Add("实验室");
            string parentIdStr ="";
            for (int i = 0; i < alItem.Count; i++)
            {
                int parent_Id = queryBF.GetInt(" select Get_ItemID_By_ItemName('" + alItem[i].ToString() + "')as itemid from dual");
                parentIdStr += parent_Id + ",";
            }
            // The loop runs three times, so the string is never empty; Substring removes the
            // trailing comma, turning "10,20,30," into "10,20,30".
            parentIdStr = parentIdStr.Substring(0, parentIdStr.Length - 1);
            
            string sqlDel = "delete from TJ_CHECK_ITEM";
            accessBF.RunOleCmd(sqlDel);
            // Takes check items of registrations in out_TEMP whose item lies three levels below
            // one of the categories, matching the category, sub-level, department and item layers
            // exported by insertKsAndItems. barcode is joined from tj_regist so exported rows are
            // keyed by barcode.
            DataTable itemTable = queryBF.GetTable("select TJ_CHECK_ITEM.*,tj_regist.barcode  from TJ_CHECK_ITEM,tj_regist ,xm_item  where TJ_CHECK_ITEM.Item_Id = xm_item.item_id and  TJ_CHECK_ITEM.reg_id = tj_regist.reg_id and TJ_CHECK_ITEM. reg_id in(select reg_id from out_TEMP)and xm_item.father in(select item_id from xm_item where father in(select item_id from xm_item where father in ("+parentIdStr+")))");
            
            string barcode = "";
            string item_id = "";
            string modify_by = "";
            int check_result_flag_id = 0;
            string check_rusult = "";
            string result_state = "";
            int is_check = 0;
            string check_time ="";
            int up = 0;
            int down = 0;
            string modify_time = "";
            string memo = "";
            string is_giveUp = "";
            int isgiveup = 0;
            string sql = "";
            for (int i = 0; i < itemTable.Rows.Count;i++ )
            {
                barcode = itemTable.Rows[i]["barcode"].ToString();
                item_id = itemTable.Rows[i]["item_id"].ToString();
                modify_by = itemTable.Rows[i]["modify_by"].ToString();
                // check_result_flag_id, is_checked, up and down must be non-null, or
                // Convert.ToInt32 throws.
                check_result_flag_id = Convert.ToInt32(itemTable.Rows[i]["check_result_flag_id"]);
                check_rusult = itemTable.Rows[i]["check_rusult"].ToString();
                result_state = itemTable.Rows[i]["RESULT_STATE"].ToString();
                is_check = Convert.ToInt32(itemTable.Rows[i]["is_checked"]);
                check_time = itemTable.Rows[i]["check_time"].ToString();
                up = Convert.ToInt32(itemTable.Rows[i]["up"]);
                down = Convert.ToInt32(itemTable.Rows[i]["down"]);
                modify_time = itemTable.Rows[i]["modify_time"].ToString();
                memo = itemTable.Rows[i]["memo"].ToString();
                is_giveUp = itemTable.Rows[i]["is_giveup"].ToString();
                // An empty is_giveup, which is how a database null reads after ToString, is
                // exported as 0.
                if (is_giveUp == "")
                {
                    isgiveup = 0;
                }
                else
                {
                    isgiveup = Convert.ToInt32(is_giveUp);
                }
				sql = "Insert into tj_check_item values('"+Esc(barcode)+"','"+Esc(item_id)+"','"+Esc(modify_by)+"',"+check_result_flag_id+",'"+Esc(check_rusult)+"','"+Esc(result_state)+"',"+is_check+",'"+Esc(check_time)+"',"+up+","+down+",'"+Esc(modify_time)+"','"+Esc(memo)+"',"+isgiveup+")";
                // An empty check_time replaces the statement built just above with one that writes
                // SQL null instead of an empty quoted string.
                if (check_time == "")
                {
                    sql = "Insert into tj_check_item values('" + Esc(barcode) + "','" + Esc(item_id) + "','" + Esc(modify_by) + "'," + check_result_flag_id + ",'" + Esc(check_rusult) + "','" + Esc(result_state) + "'," + is_check + ", null ," + up + "," + down + ",'" + Esc(modify_time) + "','" + Esc(memo) + "'," + isgiveup + ")";
                }
                accessBF.RunOleCmd(sql);
            }
        }
        #endregion

        #region 科室汇总信息及汇总详细信息
        /// <summary>
        /// Summary rows keep their ks_summary_id, so details exported by insertSummuryDetail with
        /// the same id attach to them.
        /// </summary>
        public void insertSummury()
        {
            string sqldel = "delete from TJ_KS_SUMMARY";
            accessBF.RunOleCmd(sqldel);
            DataTable table = queryBF.GetTable("select * from v_out_ks_summary where  reg_id in(select reg_id from out_TEMP)");
            int ks_sumary_id = 0;
            string barcode = "";
            string item_id = "";
            string modify_by = "";
            string modify_time = "";
            string sql = "";
            for (int i = 0; i < table.Rows.Count;i++ )
			{
                ks_sumary_id = Convert.ToInt32(table.Rows[i]["ks_summary_id"]);
                barcode = table.Rows[i]["barcode"].ToString();
                item_id = table.Rows[i]["item_id"].ToString();
                modify_by = table.Rows[i]["modify_by"].ToString();
                modify_time = table.Rows[i]["modify_time"].ToString();
                sql = "Insert into TJ_KS_SUMMARY values(" + ks_sumary_id + ",'" + Esc(barcode) + "','" + Esc(item_id) + "','" + Esc(modify_by) + "','" + Esc(modify_time) + "')";
                accessBF.RunOleCmd(sql);
            }
        }

        public void insertSummuryDetail()
        {
            string sqldel = "delete from TJ_KS_SUMARY_DETAIL";
            accessBF.RunOleCmd(sqldel);
            DataTable table = queryBF.GetTable("select * from v_out_ks_sum_detail where   reg_id in(select reg_id from out_TEMP)");
            int ks_sumary_id = 0;
            string sum_content = "";
            int isAbnormity = 0;
            string modify_by = "";
            string modify_time = "";
            string sql = "";
            for (int i = 0; i < table.Rows.Count; i++)
            {
                ks_sumary_id = Convert.ToInt32(table.Rows[i]["ks_summary_id"]);
                sum_content = table.Rows[i]["sum_content"].ToString();
                string isAbnormityStr = table.Rows[i]["is_abnormity"].ToString();
                // An empty is_abnormity is exported as 3; any other value must convert to an
                // integer.
                if (isAbnormityStr == "")
                {
                    isAbnormity = 3;
                }
                else
                {
                    isAbnormity = Convert.ToInt32(table.Rows[i]["is_abnormity"]);
                }
                modify_by = table.Rows[i]["modify_by"].ToString();
                modify_time = table.Rows[i]["modify_time"].ToString();
                sql = "Insert into TJ_KS_SUMARY_DETAIL values(" + ks_sumary_id + ",'" + Esc(sum_content) + "'," + isAbnormity + ",'" + Esc(modify_by) + "','" + Esc(modify_time) + "')";
                accessBF.RunOleCmd(sql);
            }
        }
        #endregion
        #region 总检信息及总检详细信息
        /// <summary>
        /// mc_id is kept so that the detail rows exported by insertMainCheckDetail link back to
        /// these main-check rows.
        /// </summary>
        public void insertMainCheck()
        {
            string sqlDel = "delete from ZJ_MAIN_CHECK";
            accessBF.RunOleCmd(sqlDel);
            DataTable table = queryBF.GetTable("select * from v_out_zj_main_check where reg_id in(select reg_id from out_TEMP)");
            int mc_id = 0;
            string barcode = "";
            string mc_date = "";
            string modify_by = "";
            string chushen_by = "";
            string sql = "";
            for (int i = 0; i < table.Rows.Count; i++)
            {
                mc_id = Convert.ToInt32(table.Rows[i]["mc_id"]);
                barcode = table.Rows[i]["barcode"].ToString();
                mc_date = table.Rows[i]["mc_date"].ToString();
                modify_by = table.Rows[i]["modify_by"].ToString();
                chushen_by = table.Rows[i]["chushen_by"].ToString();
                sql = "Insert into ZJ_MAIN_CHECK values( " + mc_id + ",'" + Esc(barcode) + "','" + Esc(mc_date) + "','" + Esc(modify_by) + "','" + Esc(chushen_by) + "')";
                accessBF.RunOleCmd(sql);
            }

        }

        /// <summary>
        /// Each detail row carries its mc_id, item name, result, advice and ksnameid, and is
        /// limited to registrations in out_TEMP.
        /// </summary>
        public void insertMainCheckDetail()
        {
            string sqlDel = "delete from ZJ_MC_DETAIL";
            accessBF.RunOleCmd(sqlDel);
            DataTable table = queryBF.GetTable("select * from v_out_zj_mc_detail where   reg_id in(select reg_id from out_TEMP)");
            int mc_id = 0;
            string item_name = "";
            string check_result = "";
            string advice = "";
            string ksnameid = "";
            string sql = "";
            for (int i = 0; i < table.Rows.Count; i++)
            {
                mc_id = Convert.ToInt32(table.Rows[i]["mc_id"]);
                item_name = table.Rows[i]["item_name"].ToString();
                check_result = table.Rows[i]["check_result"].ToString();
                advice = table.Rows[i]["advice"].ToString();
                ksnameid = table.Rows[i]["ksnameid"].ToString();
                sql = "Insert into zj_mc_detail values(" + mc_id + ",'" + Esc(item_name) + "','" + Esc(check_result) + "','" + Esc(advice) + "','" + Esc(ksnameid) + "')";
                accessBF.RunOleCmd(sql);
            }
        }
        #endregion
    }
}
