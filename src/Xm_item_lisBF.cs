/*
 * Reads and writes links between items and LIS ids in the xm_item_lis table through Oracle stored
 * procedures and plain queries. Insert, UpDate and Delete copy bean fields into a parameter
 * collection and call a procedure that reports its status in the output p_flag. When that status
 * is not "0", c_error_get_string_and_ins_log turns it into the message handed back through
 * errString. For status 40001, Insert and UpDate first try to build their own message from the
 * item already holding that lis_id. One OracleDataAccess, created in the constructor, is shared by
 * every method and opened and closed around each procedure call.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;


namespace CheckUpBF
{
    /// <summary>
    ///Xm_item_lisDAO
    /// </summary>
    public class Xm_item_lisBF
    {
        /// <summary>
        /// Shared connection wrapper; each write method opens it before a procedure call and closes
        /// it afterwards, so calls on one instance should not overlap.
        /// </summary>
        private OracleDataAccess oda;
        public Xm_item_lisBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="bean">Xm_item_lisBE对象</param>
        public void Insert(Xm_item_lisBE bean, ref string errString, int workID)
        {

            // "0" doubles as the success status and as the initial value sent in the output
            // parameter.
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_item_id",bean.Item_id,DbType.Int32);
			para.Add("p_create_by",bean.Create_by,DbType.Int32);
			para.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
			para.Add("p_lis_id",bean.Lis_id,DbType.Int32);
			para.Add("p_memo",bean.Memo,DbType.String);
			para.Add("p_is_show",bean.Is_show,DbType.Int32);
			para.Add("p_can_del",bean.Can_del,DbType.Int32);
			para.Add("p_interface_type",bean.interface_type,DbType.String);
			para.Add("p_interface_code", bean.interface_code, DbType.String);
			para.Add("p_flag", flag, DbType.String);
			// Marking p_flag as output with a size of 100 lets the provider return the procedure's
			// status string into this parameter.
			para["p_flag"].Direction = ParameterDirection.Output;
			para["p_flag"].Size = 100;
			oda.Open();
			int id =  oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_item_lis200925",para);
            // The status is read back from the collection after execution; the return value of
            // ExecuteNonQuery is not used for success.
            flag = para["p_flag"].Value.ToString();
			oda.Close();
            // Any status other than exactly "0" is treated as an error, including an empty string.
            if (flag != "0")
            {
                if (flag.Equals("40001"))
                {
                    // Picks one xm_item_lis row (rownum = 1) with this lis_id, then returns that
                    // item's name and its father item's name. For example, lis_id 12 linked to
                    // item 305 with father 30 gives item_name of 305 and father of 30.
                    string strSql = "select item_name,(select item_name from xm_item n where n.item_id = t.father) father from xm_item t where item_id in(select item_id from xm_item_lis m where m.lis_id = " + bean.Lis_id + "  and rownum = 1)";

                    QueryBF bf = new QueryBF();
                    DataTable dt = bf.GetTable(strSql);
                    // If no item uses the lis_id, the code falls through to the generic
                    // error-message procedure below.
                    if (dt.Rows.Count > 0)
                    {
                        // This return skips c_error_get_string_and_ins_log, so this case gets no
                        // message or log from that procedure.
                        errString = "有重复的LIS编号，科室:" + dt.Rows[0]["father"].ToString() + ",项目:" + dt.Rows[0]["item_name"].ToString();
                        return;
                    }
                }
                QueryParameterCollection para2 = new QueryParameterCollection();
                para2.Add("p_error_code", flag, DbType.String);
                // The caller's errString goes in as the initial value of an output parameter that
                // the procedure overwrites; p_worker_id passes the operator to it.
                para2.Add("p_error_String", errString, DbType.String);
                para2.Add("p_worker_id", workID, DbType.Int32);
                para2["p_error_String"].Direction = ParameterDirection.Output;
                para2["p_error_String"].Size = 100;
			    oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
			    oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="bean">Xm_item_lisBE对象</param>
        public void UpDate(Xm_item_lisBE bean, ref string errString, int workID)
        {

            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Unlike Insert, the record is addressed by Item_lis_id and also sends Modify_by and
            // Place; the error handling below matches Insert's.
            para.Add("p_item_lis_id",bean.Item_lis_id,DbType.Int32);
			para.Add("p_item_id",bean.Item_id,DbType.Int32);
			para.Add("p_modify_by",bean.Modify_by,DbType.Int32);
			para.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
			para.Add("p_lis_id",bean.Lis_id,DbType.Int32);
			para.Add("p_place", bean.Place, DbType.Int32);
			para.Add("p_memo",bean.Memo,DbType.String);
			para.Add("p_is_show",bean.Is_show,DbType.Int32);
			para.Add("p_can_del",bean.Can_del,DbType.Int32);
			para.Add("p_interface_type",bean.interface_type,DbType.String);
			para.Add("p_interface_code", bean.interface_code, DbType.String);
			para.Add("p_flag", flag, DbType.String);
			para["p_flag"].Direction = ParameterDirection.Output;
			para["p_flag"].Size = 100;
			oda.Open();
			int id =  oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_item_lis200925",para);
			flag = para["p_flag"].Value.ToString();
			oda.Close();
            if (flag != "0")
            {
                // Same 40001 handling as Insert. The lookup only matches on lis_id, so it may find
                // the very row being updated.
                if (flag.Equals("40001"))
                {
                    string strSql = "select item_name,(select item_name from xm_item n where n.item_id = t.father) father from xm_item t where item_id in(select item_id from xm_item_lis m where m.lis_id = " + bean.Lis_id + "  and rownum = 1)";

                    QueryBF bf = new QueryBF();
                    DataTable dt = bf.GetTable(strSql);
                    if (dt.Rows.Count > 0)
                    {
                        errString = "有重复的LIS编号，科室:" + dt.Rows[0]["father"].ToString() + ",项目:" + dt.Rows[0]["item_name"].ToString();
                        return;
                    }
                }
                QueryParameterCollection para2 = new QueryParameterCollection();
                para2.Add("p_error_code", flag, DbType.String);
                para2.Add("p_error_String", errString, DbType.String);
                para2.Add("p_worker_id", workID, DbType.Int32);
                para2["p_error_String"].Direction = ParameterDirection.Output;
                para2["p_error_String"].Size = 100;
			    oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
			    oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }


        /// <summary>
        ///删除记录
        /// </summary>
        /// <param name="bean">Xm_item_lisBE对象</param>
        public void Delete(Xm_item_lisBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Deleting needs only the record key; the other bean fields are ignored.
            para.Add("p_item_lis_id",bean.Item_lis_id,DbType.Int32);
			para.Add("p_flag", flag, DbType.String);
			para["p_flag"].Direction = ParameterDirection.Output;
			para["p_flag"].Size = 100;
			oda.Open();
			int id =  oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_item_lis",para);
			flag = para["p_flag"].Value.ToString();
			oda.Close();
            // Delete has no 40001 branch; every non-"0" status goes straight to the error-message
            // procedure.
            if (flag != "0")
            {
                QueryParameterCollection para2 = new QueryParameterCollection();
                para2.Add("p_error_code", flag, DbType.String);
                para2.Add("p_error_String", errString, DbType.String);
                para2.Add("p_worker_id", workID, DbType.Int32);
                para2["p_error_String"].Direction = ParameterDirection.Output;
                para2["p_error_String"].Size = 100;
			    oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
			    oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        ///取得所有记录
        /// </summary>
        public DataTable GetAll()
        {
            // Returns every row with no filter or ordering and without the interface_type and
            // interface_code columns.
            string sql = "select  item_lis_id , item_id , create_by , modify_by , use_state_id , lis_id , memo , place , create_time , modify_time , can_del , is_show from xm_item_lis";
            DataSet ds = new DataSet();
            // The empty DataSet created above is replaced by the one returned, and only its first
            // table is handed back.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }


        /// <summary>
        ///根据xm_item_lis_id
        /// </summary>
        public DataTable GetDateByID(int item_lis_id)
        {
            // The id is written into the SQL text. No match yields an empty table, not null.
            string sql = "select  item_lis_id , item_id , create_by , modify_by , use_state_id , lis_id , memo , place , create_time , modify_time , can_del , is_show from xm_item_lis where item_lis_id = " + item_lis_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        ///根据item_id
        /// </summary>
        public object GetDateByItem_ID(int item_id)
        {
            // Same columns as GetAll plus INTERFACE_TYPE and INTERFACE_CODE, filtered by item_id;
            // the value is a DataTable but is returned as object, so callers must cast it.
            string sql = "select  item_lis_id , item_id , create_by , modify_by , use_state_id , lis_id , memo , place , create_time , modify_time , can_del , is_show,"+
                "INTERFACE_TYPE,INTERFACE_CODE from xm_item_lis where item_id = " + item_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }


    }
}
