/*
 * Runs Oracle queries for service-setting screens and returns them as DataTables: items, workers,
 * customer groups and their ancestor trees, abnormality and illness crowds, lifestyle and risk
 * factors, contacts and time rules. SQL text is built by concatenating the arguments. Reads go
 * through QueryBF, while deletes and a few dataset reads go through OracleDataAccess. Group
 * selections live in fw_condtionset rows with condtion_id 100, which link a body_id to a group id
 * held in standby_id. Several crowd methods first fetch a list of people and then run one more
 * query per row to fill a name column.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OracleClient;
using Common;
using Websharp.Data;
using System.Data.Common;

namespace CheckUpBF
{
    public class FWZhongHeBF
    {
        /// <summary>
        /// Used for most read queries, through GetTable and GetScalar.
        /// </summary>
        private QueryBF query;

        /// <summary>
        /// Used for the deletes, which wrap ExecuteNonQuery in Open and Close, and for the
        /// ExecuteDataset reads, which open nothing themselves.
        /// </summary>
        private OracleDataAccess oda;

        private Tools tool;

        /// <summary>
        /// Each instance gets its own query, data-access and Tools objects, and no other state is
        /// kept between calls.
        /// </summary>
        public FWZhongHeBF()
        {
            query = new QueryBF();
            oda = new OracleDataAccess();
            tool = new Tools();
        }

        #region 获取项目

        public DataTable GetItemModel()
        {
            // Rows with note_type_id 9 are left out, and father is returned with each item so the
            // caller can build parent–child links.
            string strSql = @" select item_id, item_name,father from xm_item where note_type_id<>9 ";
           
            return query.GetTable(strSql);

        }

        #endregion

        /// <summary>
        /// 按科室id查询人员信息
        /// </summary>
        /// <param name="dep_Id"></param>
        /// <returns></returns>
        public DataTable GetPersonByDepId(int dep_Id)
        {

            // The department id is an int, so it goes into the SQL unquoted.
            string strSql = @" select worker_id, real_name from jb_worker_lst where jb_worker_lst.depa_id = " + dep_Id + @"  ";


            return query.GetTable(strSql);
        }    

        #region 获取客户群组

        public DataTable GetGroupNoSelected()
        {
            // A group that already appears as a standby_id in any condition-100 row, for any body,
            // is left out, so each group is offered only while unassigned. Rows are ordered by
            // place.
            string strSql = @" select  group_id , group_name , father from v_tt_groups  where group_id not in  (select standby_id from fw_condtionset where condtion_id=100 )  order by place ";
            return query.GetTable(strSql);
        }

        //获取全部群组
        public DataTable GetAllGroup()
        {
            string strSql = @" select  group_id ,pym, group_name , father from tt_groups";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取全部套餐
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllMeal()
        {
            // Meal columns are aliased to group_id, pym, group_name and father, with father fixed
            // at 0, so meals come back in the same shape as GetAllGroup.
            string strSql = @" select t.meal_id group_id ,t.pym,t.meal_name group_name ,0 father from tc_meal t order by t.meal_name";
            return query.GetTable(strSql);
        }

        //获取全部群组根据账户
        public DataTable GetAllGroupByAccount()
        {
            string strSql = @" select  group_id ,pym, group_name , father from V_TT_GROUPS_Account";
            return query.GetTable(strSql);
        }
        
        /// <summary>
        /// Returns the database function's text for the group, trimmed, or an empty string when no
        /// row comes back. GetGroupSelected and GetGroupSelectedAll place this text inside an IN
        /// list, so it is expected to be an id list.
        /// </summary>
        public string GetNodeAndParent(int groupId)
        {
            string strTreeId = "";
            string strSql = @" select get_tt_gr_father_id(" + groupId + ") from dual  ";
            DataTable table = query.GetTable(strSql);
            if (table.Rows.Count > 0)
            {
                strTreeId = table.Rows[0][0].ToString().Trim();
            }
            return strTreeId;

        }

        public DataTable GetGroupSelected(int groupid)
        {
            // Fetches every group whose id is in the list from GetNodeAndParent, which gives the
            // group together with the ids that function returns for it.
            string strSql = @"  select group_id,group_name,father from tt_groups where group_id  in   ( " + GetNodeAndParent(groupid) + " ) ";

            return query.GetTable(strSql);

        }

        public DataTable GetGroupSelfAndNotInCondtion(int body_id)
        {
            // Leaves out groups assigned to other bodies but keeps those assigned to this body_id,
            // so the list shows free groups plus this body's own.
            string strSql = @" select Group_Id,Group_Name,Father from tt_groups where Group_Id  not in   (select standby_id from fw_condtionset where condtion_id=100 and body_id!=" + body_id + @"  )  order by group_id ";

            return query.GetTable(strSql);
        }

        /// <summary>
        /// Builds one SELECT per group assigned to the body and joins them with UNION, so shared
        /// ancestors come back only once.
        /// </summary>
        public DataTable GetGroupSelectedAll(int body_id)
        {
            string strSql = @" select standby_id from fw_condtionset where condtion_id=100 and body_id=" + body_id;
            DataTable dataTabl = query.GetTable(strSql);
            string str = "";
            for (int i = 0; i < dataTabl.Rows.Count; i++)
            {
                int groupId = Convert.ToInt32(dataTabl.Rows[i][0]);
                // Each pass appends a select and then the word union. For groups 5 and 8 the text
                // becomes "select…(ids of 5) union select…(ids of 8) union".
                str = str + " select group_id,group_name,father from tt_groups where group_id  in ( " + GetNodeAndParent(groupId) + ") ";
                str += "union";
            }
            if (str.Trim() != "")
            {
                // Cuts the last 6 characters, which are the space and the trailing "union",
                // leaving a valid UNION of the selects.
                str = str.Substring(0, str.Length - 6);
            }
            else
            {
                // With no assigned groups, this always-false query still returns the expected
                // columns with no rows, instead of running an empty statement.
                str = " select group_id,group_name,father from tt_groups where 1=0 ";
            }
            return query.GetTable(str);
        }

        public DataTable GetGroupJKJZList(int body_id)
        {
            string strSql = @" select standby_id from fw_condtionset where condtion_id=100 and body_id =" + body_id;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// Deletes the condition-100 row for this group for every body, since body_id is not in the
        /// filter. The affected row count is not used.
        /// </summary>
        public void DeleteFatherByJKJZ(int standby_id)
        {
            string strSql = @" delete from fw_condtionset where condtion_id=100 and  standby_id=" + standby_id;
            oda.Open();
            int result = oda.ExecuteNonQuery(strSql);
            oda.Close();

        }

        /// <summary>
        /// Deletes condition-100 rows whose standby_id appears as a father value in tt_groups, so
        /// only groups that are no one's parent stay selected.
        /// </summary>
        public void DeleteFatherByJKJZ()
        {
            string strSql = @" delete from fw_condtionset where condtion_id =100 and  standby_id in ( select distinct(father) from tt_groups  )  ";
            oda.Open();
            int result = oda.ExecuteNonQuery(strSql);
            oda.Close();

        }

        #endregion

        /// <summary>
        /// 获取已设置的复查条件
        /// </summary>
        /// <returns></returns>
        public DataTable GetAlreadSetReCheckCondtions()
        {
            // Self-join: A is a selected item and B is the row whose Item_Id equals A.father. B's
            // name is returned as ks.
            string strSql = @"  select A.Item_Id,A.Item_Name,B.Item_Name AS ks from fw_recheckitemset A,fw_recheckitemset B  WHERE A.Is_Select=1 and A.father=B.Item_Id ";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 根据body_id得到bodymod
        /// </summary>
        /// <param name="body_id"></param>
        /// <returns></returns>
        public string GetBodyModBySerBody_Id(int body_id)
        {
            string bodyMod = "";
            // Only a mapping with isdefault=1 and isuse=1 counts. If several match, the first
            // row's value is returned, and an empty string if none match.
            string strSql = @" select   MODBODY from vfw_bodytobodymod where isdefault=1 and isuse=1 and body_id= " + body_id;
            DataTable table = query.GetTable(strSql);
            if (table.Rows.Count > 0)
            {
                bodyMod = table.Rows[0][0].ToString(); ;
            }
            return bodyMod;

        }

        /// <summary>
        /// 获取所有异常
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllAbnormity()
        {
            // Columns are aliased to yc_id and yc_name, and the ORDER BY uses that alias.
            string strSql = " select report_m_abnormitys_id as yc_id, abnormitys_name as yc_name from report_m_abnormitys order by YC_ID ";
            return query.GetTable(strSql);

        }

        /// <summary>
        /// 根据异常显示人群
        /// </summary>
        /// <param name="idString"></param>
        /// <returns></returns>
        public DataTable GetRenQuByYiChangID(string idString)
        {
            // idString is a comma-separated id list put straight into IN. UNION merges the two
            // views and drops duplicate (cid, barcode) pairs, so a cid with two barcodes yields
            // two rows.
            string sqlYc = "select  cid,barcode from v_fendavio_last_check_item_yc_ks where yc_id in(" + idString + ")union select  cid,barcode  from v_fendavio_last_check_item_yc_item where yc_id in(" + idString + ") order by cid ";
            DataTable tableYc = query.GetTable(sqlYc);
            tableYc.Columns.Add("ycName", typeof(string));
            // One extra query runs per row, so a result of N people costs N+1 round trips.
            for (int i = 0; i < tableYc.Rows.Count; i++)
            {
                int cid = Convert.ToInt32(tableYc.Rows[i]["cid"]);
                string strYc = "select distinct yc_name  from v_fendavio_last_check_item_yc_ks where yc_id in(" + idString + ")　and cid = " + cid + "union select distinct yc_name  from v_fendavio_last_check_item_yc_item where yc_id in(" + idString + ") and cid = " + cid;
                DataTable tableycstr = query.GetTable(strYc);
                // The names table from the per-person query is passed to Tools, and its string
                // result is stored in ycName.
                string strycstr = tool.GetTabelToString(tableycstr);
                tableYc.Rows[i]["ycName"] = strycstr;
            }
            return tableYc;
        }


        public DataTable GetRenQuByYiChangID2(string idString)
        {
            // Same people as GetRenQuByYiChangID, but rows are then reduced to one per cid, and
            // names are looked up by barcode.
            string sqlYc = "select distinct cid,barcode from v_fendavio_last_check_item_yc_ks where yc_id in(" + idString + ")union select distinct cid,barcode  from v_fendavio_last_check_item_yc_item where yc_id in(" + idString + ") order by cid ";
            DataTable tableYc = query.GetTable(sqlYc);
            tableYc.Columns.Add("ycName", typeof(string));
            int cid0 = 0;
            // Rows are ordered by cid, so duplicates sit next to each other. Walking from the end
            // makes RemoveAt safe for the indexes still to visit. For cids 5,5,7: index 2 (7) is
            // kept, index 1 (5) is kept, and index 0 (5) is removed. So the last row of each cid
            // run survives.
            for (int a = tableYc.Rows.Count - 1; a >= 0; a--)//从后往前进行
            {
                int ca = Convert.ToInt32(tableYc.Rows[a]["cid"]);
                if (ca == cid0)
                {
                    tableYc.Rows.RemoveAt(a);//删掉第二个人
                }
                cid0 = ca;
            }
            
            for (int i = 0; i < tableYc.Rows.Count; i++)
            {
                
                int cid = Convert.ToInt32(tableYc.Rows[i]["cid"]);
                // Single quotes are doubled so the barcode can sit inside the SQL string literal
                // below.
                string barcode = tableYc.Rows[i]["barcode"].ToString().Replace("'", "''");
                // Matching on the kept barcode means only abnormalities from that one record are
                // named, not those from the cid's other barcodes.
                string strYc = "select distinct yc_name  from v_fendavio_last_check_item_yc_ks where yc_id in(" + idString + ")　and barcode = '" + barcode + "' union select distinct yc_name  from v_fendavio_last_check_item_yc_item where yc_id in(" + idString + ") and barcode = '" + barcode + "'";
                DataTable tableycstr = query.GetTable(strYc);
                string strycstr = tool.GetTabelToString(tableycstr);
                tableYc.Rows[i]["ycName"] = strycstr;
            }
            return tableYc;
        }




           #region  环保筛选条件
       /// <summary>
       /// 根据疾病Id来获取人群
       /// </summary>
       /// <param name="idString"></param>
       /// <param name="glassIdString"></param>
       /// <returns></returns>
        public DataTable GetRenQuByIllID(string idString, string glassIdString)
        {
            // glassIdString restricts the crowd to clients whose client_class_id is in that list.
            // Each row then gets its illness names through one query per cid.
            string sql = " select distinct cid from v_check_result_ill where  ill_id in(" + idString + ") and cid in (select cid from kh_client where client_class_id in(" + glassIdString + "))order by cid ";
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


        public DataTable GetAllIlls()
        {
            string strSql = " select report_m_iils_id as ill_id ,ills_name as ill_name from report_m_iils ";
            return query.GetTable(strSql);
        }
        public DataTable GetSelectedIlls(int srvbodypers_id)
        {
            // FW_SERBODYPERSETTOILLS links a srvbodypers_id to ids stored in Ill_Id. Auto_Id is
            // returned so the caller can address the link row itself.
            string strSql = " select B.Auto_Id, report_m_iils_id as ill_id ,ills_name as ill_name from report_m_iils  A  inner join  FW_SERBODYPERSETTOILLS B  on A.Report_m_Iils_Id = B.Ill_Id  where B.Srvbodypers_Id= " + srvbodypers_id + " ";
            return query.GetTable(strSql);
        }
        public DataTable GetNoSelectedIlls(int srvbodypers_id)
        {
            // This is the complement of GetSelectedIlls: illnesses not yet linked to this setting.
            string strSql = " select report_m_iils_id as ill_id ,ills_name as ill_name from report_m_iils  where report_m_iils_id not in   (select ill_id from  FW_SERBODYPERSETTOILLS  where srvbodypers_id= " + srvbodypers_id + ") ";
            return query.GetTable(strSql);
        }


        public DataTable GetSelectedBLSHFS(int srvbodypers_id)
        {
            // The same link table is reused for lifestyle factors, with the factor id stored in
            // Ill_Id and joined to the SHFS view.
            string strSql = " select B.AUTO_ID,INTERFIX_FACTOR_ID ,INTERFIX_FACTOR_NAME  from VJK_EVAL_INTERFIX_FACTOR_SHFS A   inner join  FW_SERBODYPERSETTOILLS B  on A.INTERFIX_FACTOR_ID = B.Ill_Id  where B.Srvbodypers_Id= " + srvbodypers_id + " ";
            return query.GetTable(strSql);
        }
        public DataTable GetNoSelectedBLSHFS(int srvbodypers_id)
        {
            string strSql = " select INTERFIX_FACTOR_ID,INTERFIX_FACTOR_NAME  from VJK_EVAL_INTERFIX_FACTOR_SHFS  where INTERFIX_FACTOR_ID not in   (select ill_id from  FW_SERBODYPERSETTOILLS  where srvbodypers_id= " + srvbodypers_id + ") ";
            return query.GetTable(strSql);
        }

        public DataTable GetSelectedWXYS(int srvbodypers_id)
        {
            // Same pattern as GetSelectedBLSHFS, but joined to the risk-factor (WXYS) view.
            string strSql = " select B.AUTO_ID, INTERFIX_FACTOR_ID,INTERFIX_FACTOR_NAME   from VJK_EVAL_INTERFIX_FACTOR_WXYS A   inner join  FW_SERBODYPERSETTOILLS B  on A.INTERFIX_FACTOR_ID = B.Ill_Id  where B.Srvbodypers_Id= " + srvbodypers_id + " ";
            return query.GetTable(strSql);
        }
        public DataTable GetNoSelectedWXYS(int srvbodypers_id)
        {
            string strSql = " select INTERFIX_FACTOR_ID,INTERFIX_FACTOR_NAME  from VJK_EVAL_INTERFIX_FACTOR_WXYS  where INTERFIX_FACTOR_ID not in   (select ill_id from  FW_SERBODYPERSETTOILLS  where srvbodypers_id= " + srvbodypers_id + ") ";
            return query.GetTable(strSql);

        }


        /// <summary>
        /// 根据疾病Id来获取人群
        /// </summary>
        /// <param name="idString"></param>
        /// <returns></returns>
        public DataTable GetRenQuByIllID(string idString)
        {
            // Has no client-class filter, and barcode is included, so a cid with several barcodes
            // appears once per barcode. Names are still gathered per cid.
            string sql = " select distinct cid,barcode from v_check_result_ill where  ill_id in(" + idString + ") order by cid ";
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

        public DataTable GetRenQuByIllID2(string idString)
        {
            // Ordering by cid then barcode makes the backward pass below keep, for each cid, the
            // row with the last barcode in sort order.
            string sql = "select distinct cid,barcode from v_check_result_ill where  ill_id in(" + idString + ") order by cid,barcode";
            DataTable tableIll = query.GetTable(sql);
            int cid0 = 0;

            for (int a = tableIll.Rows.Count - 1; a >= 0; a--)//从后往前进行
            {
                int ca = Convert.ToInt32(tableIll.Rows[a]["cid"]);
                if (ca == cid0)
                {
                    tableIll.Rows.RemoveAt(a);//删掉第二个人
                }
                cid0 = ca;
            }

            // The column is added after duplicates are removed, and each kept row's illness names
            // are looked up by its barcode.
            tableIll.Columns.Add("illName", typeof(string));
            for (int i = 0; i < tableIll.Rows.Count; i++)
            {
                string barcode = tableIll.Rows[i]["barcode"].ToString().Replace("'", "''");
                int cid = Convert.ToInt32(tableIll.Rows[i]["cid"]);
                string strill = "select distinct ills_name  from v_check_result_ill where ill_id in(" + idString + ") and barcode = '" + barcode + "'";
                DataTable tableillstr = query.GetTable(strill);
                string strillstr = tool.GetTabelToString(tableillstr);
                tableIll.Rows[i]["illName"] = strillstr;
            }
            return tableIll;
        }
        #endregion


        /// <summary>
        /// 获取服务设置的顶层节点ID
        /// </summary>
        /// <param name="srvBodyPers_Id"></param>
        /// <returns></returns>
        public string GetTopNodeId(string srvBodyPers_Id)
        {
            // A null id is treated as empty and quotes are doubled before it goes into the
            // literal. GetScalar returns the function result as text.
            string strSql = "  select FW_Getfather_SerBodyPersSet('" + (srvBodyPers_Id ?? "").Replace("'", "''") + "') from dual  ";
            return query.GetScalar(strSql);
        }



        /// <summary>
        /// 根据一定的SQl语句返回数据集的方法
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetTableBySql(string sql)
        {
            // Runs whatever SQL the caller passes, unchanged.
            return query.GetTable(sql);
        }

        #region 获取联系方式
        /// <summary>
        /// 根据群集ID获取联系方式
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public DataTable GetContactByGroupID(int groupID)
        {
            // Returns each contact's type id, type name and content for the group from the
            // v_tt_gr_contact view.
            string sql = " select contact_type_id,contact_type_name,content from v_tt_gr_contact where group_id = " + groupID;
            return query.GetTable(sql);
        }

        /// <summary>
        /// 获取生活方式查询窗口的datatable
        /// </summary>
        /// <returns></returns>
        public DataTable GetSHFSDataTable()
        {
            string strSql = " select INTERFIX_FACTOR_NAME, INTERFIX_FACTOR_ID  from VJK_EVAL_INTERFIX_FACTOR_SHFS ";

            DataSet ds = new DataSet();

            // The DataSet created above is replaced here, and only its first table is returned.
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取危险因素查询窗口的datatable
        /// </summary>
        /// <returns></returns>
        public DataTable GetWXYSDataTable()
        {
            string strSql = " select INTERFIX_FACTOR_NAME, INTERFIX_FACTOR_ID  from VJK_EVAL_INTERFIX_FACTOR_WXYS ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];

        }

        /// <summary>
        /// 查询出与相应影响因素的评价结果
        /// </summary>
        /// <param name="factors"></param>
        /// <returns></returns>
        public DataTable GetPopleSErrFactor(string factors)
        {
            // Finds distinct registrations that have, among the given factor ids, a factor with
            // use_flag 1 whose evaluation is not '-'. factors is a comma-separated list placed in
            // IN.
            string strSql = " select distinct  t.cus_id,l.cus_code ,  t.register, t.register_code,t.reg_nums    from JK_Cus_Register t ,JK_Per_ill_Eval p,JK_Pill_Eval_Inter_Fac_Cir i ,JK_ill_Interfix_Factor j ,jk_eval_interfix_factor k,jk_customers l where t.register=p.register and p.eval_ill_id=i.eval_ill_id  and i.ill_factor_id=j.Ill_Factor_Id and  k.interfix_factor_id=j.interfix_factor_id and t.cus_id=l.cus_id           and i.factor_evaluate<>'-'        and i.use_flag=1 and  k.interfix_factor_id in(" + factors + ") ";

            string errorFactors = "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(strSql);
            // The new column starts as DBNull, whose ToString is empty, so the first append starts
            // from an empty string.
            ds.Tables[0].Columns.Add("errfactorResults", typeof(string));
            DataTable tableTemp = new DataTable();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Repeats the same joins for one registration, now also returning factor names and
                // evaluations, so each register costs one more query.
                strSql = "select distinct  t.cus_id,l.cus_code ,t.register ,t.register_code,t.reg_nums,k.interfix_factor_name,i.factor_evaluate,j.interfix_factor_id,i.use_flag from JK_Cus_Register t ,JK_Per_ill_Eval p,JK_Pill_Eval_Inter_Fac_Cir i ,JK_ill_Interfix_Factor j,jk_eval_interfix_factor k,jk_customers l where t.register=p.register and p.eval_ill_id=i.eval_ill_id  and i.ill_factor_id=j.Ill_Factor_Id and  k.interfix_factor_id=j.interfix_factor_id  and t.cus_id=l.cus_id and t.register=" + ds.Tables[0].Rows[i]["register"].ToString() + "         and i.factor_evaluate<>'-'        and i.use_flag=1        and k.interfix_factor_id in(" + factors + ")";
                tableTemp = oda.ExecuteDataset(strSql).Tables[0];

                for (int j = 0; j < tableTemp.Rows.Count; j++)
                {
                    // Appends "name：evaluation;" for each factor row. For factors A "high" and B
                    // "low" the cell becomes "A：high;B：low;".
                    ds.Tables[0].Rows[i]["errfactorResults"] = ds.Tables[0].Rows[i]["errfactorResults"].ToString() + tableTemp.Rows[j]["interfix_factor_name"].ToString() + "：" + tableTemp.Rows[j]["factor_evaluate"].ToString() + ";";
                }
            }

            return ds.Tables[0];

        }
        #endregion

        #region 主检
        /// <summary>
        /// 根据服务id获得服务项
        /// </summary>
        /// <param name="server_Id"></param>
        /// <returns></returns>
        public DataTable GetDataByServer_Id(int server_Id)
        {
            // The argument is compared with A.Body_Id. Because the WHERE tests c.timetype_id=22,
            // bodies with no time rule of type 22 return no rows despite the left joins.
            string strSql = @" select C.TIMERULE_NAME_ID,C.TIMETYPE_ID,C.TIMERULE_NAME,C.STARTDATE,c.enddate,c.isbelate,c.belatedays, A.BODY_NAME,D.modbody from fw_serverbodys A   left join  fw_bodytotimerule B on A.Body_Id = B.Body_Id   left join fw_timerule_name C on B.TIMERULE_NAME_ID = C.Timerule_Name_Id   left join vfw_bodytobodymod D on A.Body_Id = D.body_id  where c.timetype_id=22 and A.Body_Id= " + server_Id;

            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, strSql);

            return ds.Tables[0];


        }

        #endregion
    }
}
