/*
 * Records, edits, deletes and lists hand-over entries tied to exam registrations. Insert, UpDate
 * and Delete each fill a QueryParameterCollection and call a stored procedure through the shared
 * OracleDataAccess. Each procedure returns a code in the output p_flag, and any value other than
 * "0" is turned into text in errString by ErrorBF, keyed by workID. The read methods build SQL
 * text and run it through either oda.ExecuteDataset or the shared QueryBF. Delete first reads the
 * record and the worker's name to build a description that is sent with the deletion. query and
 * queryTwoState can add the still-unchecked departments to each row, at the cost of one extra
 * query per row.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Ex_handBF
    {
        /// <summary>
        /// Shared connection wrapper: every write opens it right before the procedure call and
        /// closes it after the output flag has been read.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// Runs the plain SELECTs used by Delete, query, queryTwoState and isHasSmallPlaceNotHand.
        /// </summary>
        private QueryBF queryBF;
        public Ex_handBF()
        {
            oda = new OracleDataAccess();
            queryBF = new QueryBF();
        }
        /// <summary>
        /// 添加、
        /// 修改“ex_hand”表内容,并和数据表保持一致
        /// </summary>
        /// <param name="bean">包含Ex_handBE实体类的对象</param>
        /// <param name="errString">异常信息</param>
        /// <returns></returns>
        public void Insert(Ex_handBE bean, ref string errString, int workID)
        {
            // "0" is the success code; p_flag starts with it, and any other value the procedure
            // leaves there counts as an error code.
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_hand_type_id", bean.Hand_type_id, System.Data.DbType.Int32);
            parms.Add("p_reg_id", bean.Reg_id, System.Data.DbType.Int32);
            parms.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);
            parms.Add("p_hand_state", bean.Hand_state, System.Data.DbType.Int32);
            parms.Add("p_is_has_x", bean.Is_has_x, System.Data.DbType.Int32);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            // Marking p_flag as output lets the procedure's result code be read back after
            // execution, and Size reserves room for up to 100 characters of it.
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;

            oda.Open();
            // The affected-row count in ir is not looked at; success is judged only from p_flag.
            int ir = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_ex_hand", parms);
            // The output value is read from the parameter collection after execution and before
            // Close.
            flag = parms["p_flag"].Value.ToString();
            oda.Close();

            // No exception is raised on failure; only errString is filled, and it is left
            // untouched on success, so callers should clear it beforehand and check it afterwards.
            if (flag != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
        }
        /// <summary>
        ///  添加、修改“ex_hand”表内容,并和数据表保持一致
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        public void UpDate(Ex_handBE bean, ref string errString, int workID)
        {
            // Uses the same flag protocol as Insert, but targets the row by Hand_id, sends Memo
            // and Modify_by, and does not send Is_has_x.
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_hand_id", bean.Hand_id, System.Data.DbType.Int32);
            parms.Add("p_hand_type_id", bean.Hand_type_id, System.Data.DbType.String);
            parms.Add("p_reg_id", bean.Reg_id, System.Data.DbType.Int32);
            parms.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);
            parms.Add("p_hand_state", bean.Hand_state, System.Data.DbType.Int32);
            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;

            oda.Open();
            int ir = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_ex_hand", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        public void Delete(Ex_handBE bean, ref string errString, int workID)
        {
            // The log view row for this hand id supplies every value in the description; if the
            // view returns no row, dt.Rows[0] throws before the procedure is ever called.
            DataTable dt = queryBF.GetTable("select * from v_hand_for_log where hand_id = " + bean.Hand_id);
            // Real name of the worker doing the delete, shown as 删除人 in the description.
            string workIDStr = queryBF.GetScalar("select real_name from jb_worker_lst where worker_id = " + workID);
            string typeName = dt.Rows[0]["hand_type_name"].ToString();
            string barcode = dt.Rows[0]["barcode"].ToString();
            string name = dt.Rows[0]["name"].ToString();
            string sex = dt.Rows[0]["sex_name"].ToString();
            // Convert.ToInt32 throws if reg_age is DBNull, which also stops the delete.
            int age = Convert.ToInt32(dt.Rows[0]["reg_age"]);
            // dwID is converted to int and passed to get_group_all_name_by_id to get the full
            // group name; a DBNull dwID throws here.
            string dw = queryBF.GetScalar("select get_group_all_name_by_id("+Convert.ToInt32(dt.Rows[0]["dwID"]) +") from dual");
            string meal = dt.Rows[0]["meal_name"].ToString();
            string jiaojieren = dt.Rows[0]["real_name"].ToString();
            string sfz = dt.Rows[0]["identity_card"].ToString();
            // Builds a snapshot of the record as comma-separated label/value pairs, e.g. typeName
            // "X" and barcode "123" give "...,交接记录类型X,客户条码号123,...", sent as
            // p_content_before_operate so the procedure receives the content as it was before
            // removal.
            string delStr = "删除交接记录：删除人" + workIDStr + ",交接记录类型" + typeName +",客户条码号" + barcode + ",姓名" + name + ",性别" + sex + ",年龄" + age + ",所属团体" + dw + ",套餐名称" + meal + ",交接人" + jiaojieren + ",身份证号" + sfz;
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_hand_id", bean.Hand_id, System.Data.DbType.Int32);
            // The deleting worker's id goes to the procedure as well as to the error lookup.
            parms.Add("p_work_id", workID, System.Data.DbType.Int32);
            parms.Add("p_content_before_operate", delStr, System.Data.DbType.String);
            parms.Add("p_flag", flag, System.Data.DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;

            oda.Open();
            int ir = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_ex_hand", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //根据ID获得数据
        /// <summary>
        /// 根据异常交接ID获得数据
        /// </summary>
        /// <param name="hand_id">异常交接ID</param>
        /// <returns></returns>
        public DataTable GetDateByID(int hand_id)
        {

            // hand_id is an int, so the concatenation always yields a numeric literal.
            string sqlstr1 = "select  " +
                            "HAND_ID , " +
                            "HAND_TYPE_ID , " +
                            "REG_ID , " +
                            "CREATE_BY , " +
                            "MODIFY_BY , " +
                            "HAND_STATE , " +
                            "MEMO , " +
                            "PLACE , " +
                            "CREATE_TIME , " +
                            "MODIFY_TIME " +
                             "from ex_hand where HAND_ID = " + hand_id;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr1);

            // The query returns a single result set; no match gives an empty table, not null.
            return ds.Tables[0];
        }

        public DataTable query(string instr, bool isNeedNotChecked)
        {
            // "1=1" lets callers append conditions through instr that start with "and", and only
            // HAND_STATE = 1 rows are kept. The two "null as" columns are empty placeholders that
            // the loop below fills, and the Chinese aliases become the DataTable column names
            // written to later.
            string sqlstr = " select create_by, worker_name as 交接人账号, real_name as 交接人实名,hand_type_name as 交接类型,barcode as 预约单号, hand_time as 交接时间, name as 姓名,sex_name as 性别,reg_age as 年龄, ccode as 档案号, get_group_all_name_by_id(dwID) as 所属单位,get_group_all_name_by_id(group_id) as 体检跟随团体,reg_id,hand_type_id,hand_state,is_has_x_ch as 放射片, hand_id,null as 未检或未检完科室,null as 未检项目  from v_hand where 1=1 and HAND_STATE = 1";
            // instr is inserted verbatim between the fixed WHERE clause and the ORDER BY, so it
            // must be valid SQL continuing the condition, e.g. " and reg_id = 5 ".
            DataTable dt = queryBF.GetTable(sqlstr + instr + "order by hand_id");
            // When requested, each returned row triggers one more query, so cost grows with the
            // row count.
            if (isNeedNotChecked)
            {
                Common.Tools tools = new Common.Tools();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int reg_id = Convert.ToInt32(dt.Rows[i]["reg_id"]);
                    // For this registration, finds the distinct department names of items that are
                    // unchecked (is_checked 0 or null) and whose node type is 1. The database
                    // functions give each department's check state and item text, and the rows are
                    // ordered by window place.
                    DataTable notComplateKsTable = new QueryBF().GetTable("select distinct( ksname) 科室名称,GetKsCheckState(reg_id,ksnameid) state,GetKsCheckStateItem(reg_id,ksnameid) item, kswindow_place  from v_tj_check_items   INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id  where reg_id = " + reg_id + " and  (is_checked=0 or is_checked is null) and xm_item_node_type.note_meaning_type_id=1 order by kswindow_place ");
                    // Keeps departments whose state text contains 未检 and joins their first two
                    // columns into one string.
                    DataTable notCompleateKsNameTable = queryBF.GetCondisonTable(notComplateKsTable, "state like '%未检%'");//过滤不是科室顺序的检查项目
                    string notCompleateKsName = tools.GetTabelTwoColToString(notCompleateKsNameTable);
                    // Keeps departments with non-empty item text and joins three columns into one
                    // string.
                    DataTable notCompleateItemTable = queryBF.GetCondisonTable(notComplateKsTable, "item <>''");//过滤不是科室顺序的检查项目
                    string notCompleateItem = tools.GetTabelThreeColToString(notCompleateItemTable);

                    // These writes work only because the SELECT created the placeholder columns
                    // with exactly these aliases.
                    dt.Rows[i]["未检或未检完科室"] = notCompleateKsName;
                    dt.Rows[i]["未检项目"] = notCompleateItem;
                }
            }
            return dt;
        }

        public DataTable queryTwoState(string instr, bool isNeedNotChecked)
        {
            // Same columns as query but without the HAND_STATE filter or ORDER BY, and with only
            // the one placeholder column.
            string sqlstr = " select create_by, worker_name as 交接人账号, real_name as 交接人实名,hand_type_name as 交接类型,barcode as 预约单号, hand_time as 交接时间, name as 姓名,sex_name as 性别,reg_age as 年龄, ccode as 档案号, get_group_all_name_by_id(dwID) as 所属单位,get_group_all_name_by_id(group_id) as 体检跟随团体,reg_id,hand_type_id,hand_state,is_has_x_ch as 放射片, hand_id,null as 未检或未检完科室  from v_hand where 1=1 ";
            DataTable dt = queryBF.GetTable(sqlstr + instr);
            if (isNeedNotChecked)
            {
                Common.Tools tools = new Common.Tools();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int reg_id = Convert.ToInt32(dt.Rows[i]["reg_id"]);
                    // Lists unchecked departments for node type 1 but leaves out items whose
                    // window type from Get_WindowTypeID_ByItemID is 2; no state filtering follows.
                    DataTable notComplateKsTable = new QueryBF().GetTable("select distinct( ksname) 科室名称,kswindow_place  from v_tj_check_items   INNER JOIN  xm_item_node_type  on ksnameid=xm_item_node_type.item_id  where reg_id = " + reg_id + " and  (is_checked=0 or is_checked is null) and xm_item_node_type.note_meaning_type_id=1 and Get_WindowTypeID_ByItemID(v_tj_check_items.item_id) <> 2 order by kswindow_place ");//查出所有未检的科室
                    // The whole department table is flattened into one string for the row.
                    string notCompleateKsName = tools.GetTabelToString(notComplateKsTable);
                    dt.Rows[i]["未检或未检完科室"] = notCompleateKsName;
                }
            }
            return dt;
        }

        /// <summary>
        /// 查询异常交接对象信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Every hand record, newest hand_time first; barcode is labelled 体检号 here, and there
            // are no placeholder columns.
            string sqlstr = " select create_by, worker_name as 交接人账号, real_name as 交接人实名,hand_type_name as 交接类型,barcode as 体检号, hand_time as 交接时间, name as 姓名,sex_name as 性别,reg_age as 年龄, ccode as 档案号, get_group_all_name_by_id(dwID) as 所属单位,get_group_all_name_by_id(group_id) as 体检跟随团体, reg_id,hand_type_id,hand_state,is_has_x_ch as 放射片, hand_id from v_hand  order by hand_time desc";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }

        /// <summary>
        /// 查询当天的异常交接
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllToday()
        {
            // Compares hand_time and sysdate as yyyy-MM-dd strings, so "today" follows the
            // database server's clock, and the time of day is ignored.
            string sqlstr = " select create_by, worker_name as 交接人账号, real_name as 交接人实名,hand_type_name as 交接类型,barcode as 体检号, hand_time as 交接时间, name as 姓名,sex_name as 性别,reg_age as 年龄, ccode as 档案号, get_group_all_name_by_id(dwID) as 所属单位,get_group_all_name_by_id(group_id) as 体检跟随团体, reg_id,hand_type_id,hand_state,is_has_x_ch as 放射片, hand_id from v_hand where  to_char(hand_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') order by hand_time desc";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlstr);
            return ds.Tables[0];
        }
        /// <summary>
        /// 获取还未交接的比该记录小的交接项，返回这些类型名称,用逗号隔开
        /// </summary>
        /// <param name="reg_id"></param>
        /// <param name="typeID"></param>
        /// <returns></returns>
        public string isHasSmallPlaceNotHand(int reg_id, int typeID)
        {
            // Comma-separated names of earlier hand types still missing, followed by 还未交接。; an
            // empty string means none are missing.
            string noHands = "";
            // Picks every type whose place is lower than the place of typeID; if typeID does not
            // exist, the subquery yields null and no type is selected.
            DataTable place = queryBF.GetTable("select hand_type_id,hand_type_name from ex_hand_type where place <(select place from ex_hand_type where hand_type_id = " + typeID + ")");//获取比类型ID小的Place的类型
            for (int i = 0; i < place.Rows.Count; i++)
            {
                int id = Convert.ToInt32(place.Rows[i]["hand_type_id"]);
                string name = place.Rows[i]["hand_type_name"].ToString();
                // One query per earlier type; a type counts as missing only when ex_hand has no
                // row at all for it and reg_id, whatever its hand_state.
                DataTable dtNotHas = queryBF.GetTable("select * from ex_hand where hand_type_id = "+ id +"and reg_id = "+reg_id);
                if (dtNotHas.Rows.Count == 0)
                {
                    noHands = noHands + name + ",";
                }
            }
            // Example: earlier types A and B with only A recorded gives "B,还未交接。".
            if (noHands != "")
            {
                noHands += "还未交接。";
            }
            return noHands;
        }



    }
}
