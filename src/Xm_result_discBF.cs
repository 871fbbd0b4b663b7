/*
 * Keeps result descriptions in xm_result_disc: result text, describe text, key, place, display
 * flags, age bounds and related settings belonging to an item. Insert, UpDate and Delete call
 * stored procedures that report a status in the output p_flag. A failure status is turned into
 * errString by c_error_get_string_and_ins_log, while success writes an audit entry through LogBF
 * built from the bean's values. Insert also returns the new record id read from the output p_id,
 * or -1 on failure. The readers either query the table with the id written into the SQL text, or
 * query the v_xm_result_disc view with bind parameters; each returns the first table of the
 * result. One OracleDataAccess, created in the constructor, serves all methods.
 */
using System;
using System.Data;
using CheckUpBE;
using Websharp.Data;
using Common;

namespace CheckUpBF
{
    /// <summary>
    ///Xm_result_discDAO
    /// </summary>
    public class Xm_result_discBF
    {
        /// <summary>
        /// Shared connection wrapper; procedure calls and view queries open and close it around
        /// each use.
        /// </summary>
        private OracleDataAccess oda;
        public Xm_result_discBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="bean">Xm_result_discBE对象</param>
        public int Insert(Xm_result_discBE bean, ref string errString, int workID)
        {

            // flag starts as the success value "0"; id is filled from the output p_id after the
            // call.
            string flag = "0";
            string id = "";
            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_item_id",bean.Item_id,DbType.Int32);
			para.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
			para.Add("p_check_result_flag_id",bean.Check_result_flag_id,DbType.Int32);
			para.Add("p_create_by",bean.Create_by,DbType.Int32);
			para.Add("p_result",bean.Result,DbType.String);
			para.Add("p_describe",bean.Describe,DbType.String);
			para.Add("p_memo",bean.Memo,DbType.String);
			para.Add("p_key",bean.Key,DbType.String);
			para.Add("p_place",bean.Place,DbType.Int32);
			para.Add("p_can_del",bean.Can_del,DbType.Int32);
			para.Add("p_is_show",bean.Is_show,DbType.Int32);
			para.Add("p_is_defalt_show",bean.Is_defalt_show,DbType.Int32);

            // These six settings are sent to the procedure but do not appear in the audit text
            // built below.
            para.Add("p_is_zyyxzb", bean.IS_ZYYXZB, DbType.Int32);
            para.Add("p_jb_zyyxzb_type_id", bean.JB_ZYYXZB_TYPE_ID, DbType.Int32);
            para.Add("p_agedown", bean.AGE_DOWN, DbType.Int32);
            para.Add("p_ageup", bean.AGE_UP, DbType.Int32);
            para.Add("p_create_summary", bean.CREATE_SUMMARY, DbType.Int32);
            para.Add("p_select_diagnosis", bean.SELECT_DIAGNOSIS, DbType.Int32);

            para.Add("p_flag", flag, DbType.String);
            // p_id is seeded with flag's value "0" and set as output so the procedure can return
            // the new record id.
            para.Add("p_id", flag, DbType.String);
            para["p_id"].Direction = ParameterDirection.Output;
            para["p_id"].Size = 100;
			para["p_flag"].Direction = ParameterDirection.Output;
			para["p_flag"].Size = 100;
			oda.Open();
            // The status and the new id are read from the collection after execution, before
            // Close.
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_result_disc_place2",para);
            flag = para["p_flag"].Value.ToString();
            id = para["p_id"].Value.ToString();
			oda.Close();
            // Both "0" and an empty status count as success here.
            if (flag != "0" && flag != "")
            {
                QueryParameterCollection para2 = new QueryParameterCollection();
                para2.Add("p_error_code", flag, DbType.String);
                para2.Add("p_error_String", errString, DbType.String);
                para2.Add("p_worker_id", workID, DbType.Int32);
                para2["p_error_String"].Direction = ParameterDirection.Output;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
			    oda.Close();
                errString = para2["p_error_String"].Value.ToString();
                // -1 tells the caller the insert failed; the reason is in errString.
                return -1;
            }
            else
            {
                //记录日志
                Jb_logBE jbbe = new Jb_logBE();
                // Insert, update and delete all use this log type and Wks_id 3, and differ in
                // Operate_type_id (2, 3 and 4 respectively); Worker_name is left empty.
                jbbe.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                jbbe.Operate_type_id = 2;
                jbbe.Wks_id = 3;
                jbbe.Worker_id = workID;
                // The IP comes from Common.Tools rather than from the caller.
                jbbe.Worker_ip = Common.Tools.getIPAddress();
                jbbe.Worker_name = "";
                // Insert stores its comma-joined bean values in Content_before_operate, whereas
                // update and delete use Content_after_operate; Place is not part of the insert
                // text.
                jbbe.Content_before_operate = "后台操作：操作员编号为" + workID + " 的增加了项目模板记录:" + bean.Item_id + "," + bean.Check_result_flag_id + "," + bean.Result + "," + bean.Describe + "," + bean.Memo + "," + bean.Key + "," + bean.Use_state_id + "," + bean.Is_show + "," + bean.Can_del + "," + bean.Is_defalt_show;
                jbbe.Content_after_operate = "";
                LogBF bf = new LogBF();
                // errString is passed by ref, so whatever LogBF.Insert writes there reaches the
                // caller even though the insert itself succeeded.
                bf.Insert(jbbe, ref errString);
                // p_id is parsed again from the parameter: "57" becomes 57, and text that is not
                // an integer makes Convert.ToInt32 throw after the row has been written.
                return Convert.ToInt32(para["p_id"].Value.ToString());
            }
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="bean">Xm_result_discBE对象</param>
        public void UpDate(Xm_result_discBE bean, ref string errString, int workID)
        {

            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // The record is addressed by Result_disc_id; Modify_by replaces Create_by, and the
            // remaining fields match Insert.
            para.Add("p_result_disc_id",bean.Result_disc_id,DbType.Int32);
			para.Add("p_item_id",bean.Item_id,DbType.Int32);
			para.Add("p_use_state_id",bean.Use_state_id,DbType.Int32);
			para.Add("p_check_result_flag_id",bean.Check_result_flag_id,DbType.Int32);
			para.Add("p_modify_by",bean.Modify_by,DbType.Int32);
			para.Add("p_result",bean.Result,DbType.String);
			para.Add("p_describe",bean.Describe,DbType.String);
			para.Add("p_place",bean.Place,DbType.Int32);
			para.Add("p_memo",bean.Memo,DbType.String);
			para.Add("p_key",bean.Key,DbType.String);
			para.Add("p_can_del",bean.Can_del,DbType.Int32);
			para.Add("p_is_show",bean.Is_show,DbType.Int32);
			para.Add("p_is_defalt_show",bean.Is_defalt_show,DbType.Int32);

            para.Add("p_is_zyyxzb", bean.IS_ZYYXZB, DbType.Int32);
            para.Add("p_jb_zyyxzb_type_id", bean.JB_ZYYXZB_TYPE_ID, DbType.Int32);
            para.Add("p_agedown", bean.AGE_DOWN, DbType.Int32);
            para.Add("p_ageup", bean.AGE_UP, DbType.Int32);
            para.Add("p_create_summary", bean.CREATE_SUMMARY, DbType.Int32);
            para.Add("p_select_diagnosis", bean.SELECT_DIAGNOSIS, DbType.Int32);
			para.Add("p_flag",flag,DbType.String);
			para["p_flag"].Direction = ParameterDirection.Output;
			para["p_flag"].Size = 100;
			oda.Open();

			 int id =  oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_result_disc2",para);
			flag = para["p_flag"].Value.ToString();
			oda.Close();
            // Unlike Insert and Delete, only "0" counts as success here; any other status,
            // including an empty one, goes to the error-message procedure.
            if (flag != "0")
            {
                QueryParameterCollection para2 = new QueryParameterCollection();
                para2.Add("p_error_code", flag, DbType.String);
                para2.Add("p_error_String", errString, DbType.String);
                para2.Add("p_worker_id", workID, DbType.Int32);
                para2["p_error_String"].Direction = ParameterDirection.Output;
			    oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
			    oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
            else
            {
                //记录日志
                Jb_logBE jbbe = new Jb_logBE();
                jbbe.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                jbbe.Operate_type_id = 3;
                jbbe.Wks_id = 3;
                // The logged worker is bean.Modify_by, while the log text names workID.
                jbbe.Worker_id = bean.Modify_by;
                jbbe.Worker_ip = Common.Tools.getIPAddress();
                jbbe.Worker_name = "";
                jbbe.Content_before_operate = "";
                // The text records the id and the new values, in the same order as the insert log
                // plus Place.
                jbbe.Content_after_operate ="后台操作：操作员编号为" + workID + " 的修改了项目模板记录:"+bean.Result_disc_id+","+bean.Item_id + "," + bean.Check_result_flag_id + "," + bean.Result + "," + bean.Describe + "," + bean.Place + "," + bean.Memo + "," + bean.Key + "," + bean.Use_state_id + "," + bean.Is_show + "," + bean.Can_del + "," + bean.Is_defalt_show;
                LogBF bf = new LogBF();
                bf.Insert(jbbe, ref errString);
            }
        }


        /// <summary>
        ///删除记录
        /// </summary>
        /// <param name="bean">Xm_result_discBE对象</param>
        public void Delete(Xm_result_discBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Only the key is sent; the other bean fields matter here only for the audit text
            // below.
            para.Add("p_result_disc_id",bean.Result_disc_id,DbType.Int32);
			para.Add("p_flag",flag,DbType.String);
			para["p_flag"].Direction = ParameterDirection.Output;
			para["p_flag"].Size = 100;
			oda.Open();
			 int id =  oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_result_disc",para);
			flag = para["p_flag"].Value.ToString();
			oda.Close();
            // As in Insert, an empty status is accepted as success.
            if (flag != "0" && flag != "")
            {
                QueryParameterCollection para2 = new QueryParameterCollection();
                para2.Add("p_error_code", flag, DbType.String);
                para2.Add("p_error_String", errString, DbType.String);
                para2.Add("p_worker_id", workID, DbType.Int32);
                para2["p_error_String"].Direction = ParameterDirection.Output;
			    oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", para2);
			    oda.Close();
                errString = para2["p_error_String"].Value.ToString();
            }
            else
            {
                //记录日志
                Jb_logBE jbbe = new Jb_logBE();
                jbbe.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                jbbe.Operate_type_id = 4;
                jbbe.Wks_id = 3;
                jbbe.Worker_id = workID;
                jbbe.Worker_ip = Common.Tools.getIPAddress();
                jbbe.Worker_name = "";
                jbbe.Content_before_operate = "";
                // The logged values come from the bean as the caller filled it, not from the
                // deleted row, so the log shows whatever the bean held at the time.
                jbbe.Content_after_operate = "后台操作：操作员编号为" + workID + " 的删除了项目模板记录:"+bean.Result_disc_id+"," + bean.Item_id + "," + bean.Check_result_flag_id + "," + bean.Result + "," + bean.Describe + "," + bean.Place + "," + bean.Memo + "," + bean.Key + "," + bean.Use_state_id + "," + bean.Is_show + "," + bean.Can_del + "," + bean.Is_defalt_show;
                LogBF bf = new LogBF();
                bf.Insert(jbbe, ref errString);
            }
        }

        /// <summary>
        ///取得所有记录
        /// </summary>
        public DataTable GetAll()
        {
            // Reads the table directly, including pym, but without the newer settings such as
            // is_zyyxzb or the age bounds.
            string sql = "select  result_disc_id , item_id , use_state_id , check_result_flag_id , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time from xm_result_disc";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }


        /// <summary>
        ///根据xm_result_disc_id
        /// </summary>
        public DataTable GetDateByID(int result_disc_id)
        {
            // The id is written into the SQL text; no match returns an empty table.
            string sql = "select  result_disc_id , item_id , use_state_id , check_result_flag_id , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time from xm_result_disc where result_disc_id = " + result_disc_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据ID查询v_xm_result
        /// </summary>
        public DataTable Get_xm_resultByResult_disc_id(int result_disc_id)
        {
            // Reads the v_xm_result_disc view, which adds names for the flag, state, department
            // and type, with a bind variable for the id and ordered by place.
            string sql = "select  item_name , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , check_result_flag_id , use_state_id , result_disc_id , item_id , check_result_flag_name , use_state_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,create_summary,create_summary_name,select_diagnosis,familiar_check_result,ksnameid,ksname from v_xm_result_disc where result_disc_id = :result_disc_id order by place";
            QueryParameterCollection para = new QueryParameterCollection();
            // The parameter name matches the :result_disc_id bind variable in the SQL.
            para.Add("result_disc_id", result_disc_id, DbType.Int32);
            DataSet ds = new DataSet();
            // Unlike GetAll and GetDateByID, the view queries open and close the connection
            // explicitly around the read.
            oda.Open();
            if (para.Count > 0)
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            else
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return ds.Tables[0];  
        }
        /// <summary>
        /// 根据item_id查询v_xm_result
        /// </summary>
        public DataTable Get_xm_resultByItemid(int item_id)
        {
            // Returns all descriptions of one item, ordered by place, so the rows follow the
            // configured display order.
            string sql = "select  item_name , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , check_result_flag_id , use_state_id , result_disc_id , item_id , check_result_flag_name , use_state_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,create_summary,create_summary_name,select_diagnosis,familiar_check_result from v_xm_result_disc where item_id = :item_id order by place";
            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("item_id", item_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            else
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return ds.Tables[0];  
        }
        /// <summary>
        /// 根据ksnameid查询v_xm_result
        /// </summary>
        public DataTable Get_xm_resultByKsNameid(int ksnameid)
        {
            // Selects by department id through the :ksnameid bind variable; there is no ORDER BY,
            // so the row order is whatever the database returns.
            string sql = "select  item_name , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , check_result_flag_id , use_state_id , result_disc_id , item_id , check_result_flag_name , use_state_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up,create_summary,create_summary_name,select_diagnosis,familiar_check_result from v_xm_result_disc where ksnameid = :ksnameid";
            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (para.Count > 0)
                ds = oda.ExecuteDataset(CommandType.Text, sql, para);
            else
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            oda.Close();
            return ds.Tables[0];  
        }

    }
}
