/*
 * Adds, changes, deletes and looks up result-description rows in an Oracle database, either for a
 * check item, a worker or a ksnameid. The three write methods each bind the bean's values to a
 * stored procedure and read back a string status in p_flag. If the status is not "0", they pass
 * the code to c_error_get_string_and_ins_log, which writes a log row and returns a message into
 * errString. If it is "0", they record an operation log through LogBF. The read methods run SQL
 * text against the table or the view v_xm_wk_result_disc and return the first result table. Every
 * method on an instance shares one OracleDataAccess object.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Each instance owns one connection helper and keeps no other state, so calls on it run one
    /// after another through that helper.
    /// </summary>
    public class Xm_wk_result_discBF
    {
        /// <summary>
        /// Created in the constructor and reused by every method. The write methods and most
        /// lookups open it before a call and close it after; GetAll and GetDateByID call
        /// ExecuteDataset without an explicit Open.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// 构造方法
        /// </summary>
        public Xm_wk_result_discBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        ///  插入新的xm_wk_result_disc数据
        /// </summary>
        /// <param name="bean">新的xm_wk_result_disc</param>
        /// <returns>返回插入是否成功</returns>
        public int Insert(Xm_wk_result_discBE bean, ref String errString, int workID)
        {
            // Gives the output parameters their starting value; after the procedure runs, flag is
            // replaced by the status the procedure wrote back.
            String flag = "0";
            string tempid = string.Empty;
            // Each bean property becomes a p_ parameter of ins_xm_wk_result_disc1; the integer
            // flags and ids are sent as Int32 and the texts as String.
            QueryParameterCollection pc = new QueryParameterCollection();
            //  插入语句
            pc.Add("p_item_id", bean.Item_id, DbType.Int32);
            pc.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            pc.Add("p_create_by", bean.Create_by, DbType.Int32);
            pc.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            pc.Add("p_result", bean.Result, DbType.String);
            pc.Add("p_describe", bean.Describe, DbType.String);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            pc.Add("p_is_show", bean.Is_show, DbType.Int32);
            pc.Add("p_can_del", bean.Can_del, DbType.Int32);
            pc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            //异常结果库增加字段"是否重要异常结果"、"重要异常类型"、"年龄下限"、"年龄上限"
            pc.Add("p_is_zyyxzb", bean.IS_ZYYXZB, DbType.Int32);
            pc.Add("p_jb_zyyxzb_type_id", bean.JB_ZYYXZB_TYPE_ID, DbType.Int32);
            pc.Add("p_agedown", bean.AGE_DOWN, DbType.Int32);
            pc.Add("p_ageup", bean.AGE_UP, DbType.Int32);
            // A string output parameter needs a Size so the provider can hold the returned text;
            // 100 characters is the most the status can carry here.
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            // Receives the new row's key as text; the success branch converts it to the method's
            // return value.
            pc.Add("p_id", flag, DbType.String);
            pc["p_id"].Direction = ParameterDirection.Output;
            pc["p_id"].Size = 100;

            oda.Open();
            // The affected-row count in i plays no part in the outcome; only p_flag decides
            // success.
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_wk_result_disc1", pc);
            // Both output values are read into locals before Close, so the later code works from
            // these strings or from the parameter objects, not from the connection.
            flag = pc["p_flag"].Value.ToString();
            tempid = pc["p_id"].Value.ToString();
            oda.Close();
            // A status other than "0" is treated as failure. For example, a status of "0" with
            // p_id "57" returns 57, and any other status returns -1, so a caller can tell a
            // failure from a real key.
            if (flag != "0")
            {

                // A second parameter set is built because the error lookup is a separate procedure
                // call with its own connection open and close.
                QueryParameterCollection pc1 = new QueryParameterCollection();
                //  插入语句
                pc1.Add("p_error_code", flag, DbType.String);
                // Bound as an output below, so whatever the caller put in errString is overwritten
                // at the end of this branch with the message the procedure returns.
                pc1.Add("p_error_String", errString, DbType.String);
                pc1.Add("p_worker_id", workID, DbType.Int32);
                pc1["p_error_String"].Direction = ParameterDirection.Output;
                // Caps the returned error message at 300 characters.
                pc1["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pc1);
                oda.Close();
                errString = pc1["p_error_String"].Value.ToString();
                return -1;
            }
            else
            {
                //操作日志
                Jb_logBE jb_logbe = new Jb_logBE();
                // The log entry is tagged with the StageS log type, the Add operation, the 后台
                // workstation, the caller's worker id and the current IP address from
                // Common.Tools.
                jb_logbe.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                jb_logbe.Operate_type_id = (int)LogOperateType.Add;
                jb_logbe.Wks_id = (int)SysWks.后台;
                jb_logbe.Worker_id = workID;
                jb_logbe.Worker_ip = Common.Tools.getIPAddress();
                jb_logbe.Worker_name = "";
                // For an insert, the record is kept in Content_before_operate as comma-separated
                // values in the order shown; the importance, type and age fields bound above do
                // not appear in this text.
                jb_logbe.Content_before_operate = "后台操作：操作员编号为" + workID + " 的增加了项目模板记录:" + bean.Item_id + "," + bean.Check_result_flag_id + "," + bean.Result + "," + bean.Describe + "," + bean.Memo +
                    "," + bean.Use_state_id + "," + bean.Is_show + "," + bean.Can_del + "," + bean.Is_defalt_show;
                jb_logbe.Content_after_operate = "";
                LogBF logbf = new LogBF();
                // Shares the caller's errString, so the log call may change it even when the
                // insert succeeded; its outcome does not affect the returned key.
                logbf.Insert(jb_logbe, ref errString);
                // The key was copied into the parameter during the call, so it can still be read
                // after Close; for example "57" becomes 57.
                return Convert.ToInt32(pc["p_id"].Value.ToString());
            }
        }


        /// <summary>
        /// 跟新xm_wk_result_disc的数据
        /// </summary>
        /// <param name="bean">xm_wk_result_disc对象</param>
        public void UpDate(Xm_wk_result_discBE bean, ref String errString, int workID)
        {
            // Works like Insert but targets an existing row by p_worker_result_disc_id and also
            // sends Place and Modify_by. It returns nothing, so a caller learns of a failure only
            // through errString.
            String flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_worker_result_disc_id", bean.Result_disc_id, DbType.Int32);
            pc.Add("p_item_id", bean.Item_id, DbType.Int32);
            pc.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            pc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            pc.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            pc.Add("p_result", bean.Result, DbType.String);
            pc.Add("p_describe", bean.Describe, DbType.String);
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            pc.Add("p_is_show", bean.Is_show, DbType.Int32);
            pc.Add("p_can_del", bean.Can_del, DbType.Int32);
            pc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            //异常结果库增加字段"是否重要异常结果"、"重要异常类型"、"年龄下限"、"年龄上限"
            pc.Add("p_is_zyyxzb", bean.IS_ZYYXZB, DbType.Int32);
            pc.Add("p_jb_zyyxzb_type_id", bean.JB_ZYYXZB_TYPE_ID, DbType.Int32);
            pc.Add("p_agedown", bean.AGE_DOWN, DbType.Int32);
            pc.Add("p_ageup", bean.AGE_UP, DbType.Int32);

            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;


            oda.Open();
            // upd_xm_wk_result_disc1 has no key output, so only the status is read back.
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_wk_result_disc1", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            // A non-"0" status takes the same error path as Insert: the code goes to
            // c_error_get_string_and_ins_log and the message replaces errString.
            if (flag != "0")
            {

                QueryParameterCollection pc1 = new QueryParameterCollection();
                pc1.Add("p_error_code", flag, DbType.String);
                pc1.Add("p_error_String", errString, DbType.String);
                pc1.Add("p_worker_id", workID, DbType.Int32);
                pc1["p_error_String"].Direction = ParameterDirection.Output;
                pc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pc1);
                oda.Close();
                errString = pc1["p_error_String"].Value.ToString();

            }
            else
            {
                //操作日志
                Jb_logBE jb_logbe = new Jb_logBE();
                jb_logbe.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                // The same log fields as Insert, but with the Update operation type.
                jb_logbe.Operate_type_id = (int)LogOperateType.Update;
                jb_logbe.Wks_id = (int)SysWks.后台;
                jb_logbe.Worker_id = workID;
                jb_logbe.Worker_ip = Common.Tools.getIPAddress();
                jb_logbe.Worker_name = "";
                jb_logbe.Content_before_operate = "";
                // For an update, the text goes into Content_after_operate and starts with the row
                // key, followed by the same fields as the insert log.
                jb_logbe.Content_after_operate = "后台操作：操作员编号为" + workID + " 的修改了项目模板记录:" + bean.Result_disc_id + "," + bean.Item_id + "," + bean.Check_result_flag_id + "," + bean.Result + "," + bean.Describe + "," + bean.Memo
                    + "," + bean.Use_state_id + "," + bean.Is_show + "," + bean.Can_del + "," + bean.Is_defalt_show;
                LogBF logbf = new LogBF();
                logbf.Insert(jb_logbe, ref errString);
            }
        }


        /// <summary>
        /// Only Result_disc_id is sent to del_xm_wk_result_disc. The other bean fields are read
        /// only to build the log text, so they appear in the log only if the caller filled them.
        /// </summary>
        public void Delete(Xm_wk_result_discBE bean, ref String errString, int workID)
        {


            String flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_worker_result_disc_id", bean.Result_disc_id, DbType.Int32);

            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;


            oda.Open();
            // The procedure reports through p_flag alone; the row count in i is not checked.
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_wk_result_disc", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            // Failure is handled as in the other write methods: errString receives the looked-up
            // message and no operation log is written.
            if (flag != "0")
            {

                QueryParameterCollection pc1 = new QueryParameterCollection();

                pc1.Add("p_error_code", flag, DbType.String);
                pc1.Add("p_error_String", errString, DbType.String);
                pc1.Add("p_worker_id", workID, DbType.Int32);
                pc1["p_error_String"].Direction = ParameterDirection.Output;
                pc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pc1);
                oda.Close();
                errString = pc1["p_error_String"].Value.ToString();

            }
            else
            {
                //操作日志
                Jb_logBE jb_logbe = new Jb_logBE();
                jb_logbe.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                jb_logbe.Operate_type_id = (int)LogOperateType.Delete;
                jb_logbe.Wks_id = (int)SysWks.后台;
                jb_logbe.Worker_id = workID;
                jb_logbe.Worker_ip = Common.Tools.getIPAddress();
                jb_logbe.Worker_name = "";
                jb_logbe.Content_before_operate = "";
                // The delete log uses the same layout as the update log, with the key first.
                jb_logbe.Content_after_operate = "后台操作：操作员编号为" + workID + " 的删除了项目模板记录:" + bean.Result_disc_id + "," + bean.Item_id + "," + bean.Check_result_flag_id + "," + bean.Result + "," + bean.Describe + "," + bean.Memo
                    + "," + bean.Use_state_id + "," + bean.Is_show + "," + bean.Can_del + "," + bean.Is_defalt_show;
                LogBF logbf = new LogBF();
                logbf.Insert(jb_logbe, ref errString);
            }
        }



        /// <summary>
        /// 获得所有xm_wk_result_disc数据
        /// </summary>
        /// <returns>xm_wk_result_disc信息表</returns>
        public DataTable GetAll()
        {
            // Reads every row of the base table without a filter. Aliasing worker_result_disc_id
            // to result_disc_id gives the key the same column name that the view queries below
            // return.
            string sql = "select  worker_result_disc_id as result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time from xm_wk_result_disc";
            DataSet ds = new DataSet();
            // The new DataSet made on the line above is replaced by the one ExecuteDataset
            // returns; Tables[0] holds the rows of the single select.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 跟据主键的值获得xm_wk_result_disc数据
        /// </summary>
        /// <param name="worker_result_disc_id">xm_wk_result_disc主键</param>
        /// <returns>返回指定的xm_wk_result_disc</returns>
        public DataTable GetDateByID(int worker_result_disc_id)
        {
            // The :worker_result_disc_id placeholder is bound by the parameter added below, which
            // is named without the colon. An unknown key gives an empty table.
            string sql = "select  worker_result_disc_id as result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time from xm_wk_result_disc where worker_result_disc_id = :worker_result_disc_id";
            QueryParameterCollection pc1 = new QueryParameterCollection();
            pc1.Add("worker_result_disc_id", worker_result_disc_id, DbType.Int32);
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql, pc1);
            return ds.Tables[0];
        }

        /// <summary>
        /// 跟据项目编号获得xm_wk_result_disc数据
        /// </summary>
        /// <param name="item_id">项目编号</param>
        /// <returns>返回指定的xm_wk_result_disc</returns>
        public DataTable Getxm_wk_result_discByItemid(int item_id)
        {
            // The view adds display columns (item, flag, state, worker, ksname and type names) and
            // the importance and age fields to the base table columns, filtered by item only.
            string sql = "select  item_name , check_result_flag_name , use_state_name , worker_result_disc_id as result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , worker_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_wk_result_disc where item_id = :item_id";

            QueryParameterCollection pc1 = new QueryParameterCollection();
            pc1.Add("item_id", item_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            // One parameter was just added, so Count is 1 and the parameterised branch always
            // runs.
            if (pc1.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, pc1);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }


        /// <summary>
        /// Same columns as the single-argument overload, narrowed to one worker. The parameter list
        /// follows the placeholder order in the SQL: item_id, then worker_id.
        /// </summary>
        public DataTable Getxm_wk_result_discByItemid(int item_id, int wkid)
        {
            string sql = "select  item_name , check_result_flag_name , use_state_name , worker_result_disc_id as result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , worker_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_wk_result_disc where item_id = :item_id and worker_id = :worker_id";
            QueryParameterCollection pc1 = new QueryParameterCollection();
            pc1.Add("item_id", item_id, DbType.Int32);
            pc1.Add("worker_id", wkid, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (pc1.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, pc1);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns all of one worker's rows from the view, across every item.
        /// </summary>
        public DataTable Getwk_result_discByWorkid(int worker_id)
        {

            string sql = "select  item_name , check_result_flag_name , use_state_name , worker_result_disc_id as result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , worker_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_wk_result_disc where worker_id = :worker_id";

            QueryParameterCollection pc1 = new QueryParameterCollection();
            pc1.Add("worker_id", worker_id, DbType.Int32);

            DataSet ds = new DataSet();
            oda.Open();
            if (pc1.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, pc1);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }


        /// <summary>
        /// Same filter as the item-and-worker overload above, with the conditions written the other
        /// way round. The placeholder here is :itemid, and the parameter added below uses that
        /// name.
        /// </summary>
        public DataTable Getwk_result_discByWorkid(int worker_id, int itemid)
        {

            string sql = "select  item_name , check_result_flag_name , use_state_name , worker_result_disc_id as result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , worker_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_wk_result_disc where worker_id = :worker_id and item_id=:itemid";

            QueryParameterCollection pc1 = new QueryParameterCollection();
            pc1.Add("worker_id", worker_id, DbType.Int32);
            pc1.Add("itemid", itemid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (pc1.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, pc1);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }


        /// <summary>
        /// Filters by worker and ksnameid. The arguments arrive as ksnameid then workid, but the
        /// parameters are added in the SQL's placeholder order, workid first.
        /// </summary>
        public DataTable Get_xm_wk_resultByKsNameid(int ksnameid, int workid)
        {

            string sql = "select  item_name , check_result_flag_name , use_state_name , worker_result_disc_id as result_disc_id  , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , worker_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_wk_result_disc where worker_id = :workid and ksnameid=:ksnameid";

            QueryParameterCollection pc1 = new QueryParameterCollection();
            pc1.Add("workid", workid, DbType.Int32);
            pc1.Add("ksnameid", ksnameid, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            // Two parameters are always present here, so the branch without parameters is never
            // taken.
            if (pc1.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, pc1);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

    }
}
