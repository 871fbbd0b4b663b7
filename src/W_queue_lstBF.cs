/*
 * Manages the w_queue_lst table and builds the queue and work lists that tie queues to workers,
 * roles and activities. Insert, UpDate and Delete call stored procedures with a p_flag output
 * code. When that code is not "0", a second procedure, c_error_get_string_and_ins_log, is called
 * with the code and the worker id, and its p_error_String output replaces errString. The remaining
 * methods run SELECT text: whole-table reads, a fixed queue-id range, worker-to-queue lookups
 * through group and role tables, and activity lists split by SCHEDULED_START against sysdate.
 * ChangeQueue moves queue items with a direct UPDATE.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
       public class W_queue_lstBF
        {
             /// <summary>
             /// Shared by every method; each procedure call is wrapped in its own Open and Close,
             /// and the error lookup opens it a second time after the first Close.
             /// </summary>
             private OracleDataAccess oda;
             public W_queue_lstBF()
             {
                 oda = new OracleDataAccess();
             }
             /// <summary>
             /// Sends every bean field except Queue_id, which UpDate and Delete use as the key.
             /// </summary>
             public void Insert(CheckUpBE.W_queue_lstBE bean, ref string errString, int workID)
             {
                 string flag = "0";
                 QueryParameterCollection queryParam = new QueryParameterCollection();  
		                                   queryParam.Add("p_queue_type_code",bean.Queue_type_code,DbType.Int32);
                                  queryParam.Add("p_parent_id",bean.Parent_id,DbType.Int32);
                                  queryParam.Add("p_name",bean.Name,DbType.String);
                                  queryParam.Add("p_description",bean.Description,DbType.String);
                                  queryParam.Add("p_primary_worker_id",bean.Primary_worker_id,DbType.Int32);
                                  queryParam.Add("p_owner_worker_id",bean.Owner_worker_id,DbType.Int32);
                                  queryParam.Add("p_emailaddress",bean.Emailaddress,DbType.String);
                                  queryParam.Add("p_priority_code",bean.Priority_code,DbType.Int32);
                                  queryParam.Add("p_created_on",bean.Created_on,DbType.DateTime);
                                  queryParam.Add("p_created_by",bean.Created_by,DbType.Int32);
                                  queryParam.Add("p_modified_on",bean.Modified_on,DbType.DateTime);
                                  queryParam.Add("p_modified_by",bean.Modified_by,DbType.Int32);
                                  queryParam.Add("p_state_code",bean.State_code,DbType.Int32);
                                  queryParam.Add("p_status_code",bean.Status_code,DbType.Int32);
                                  queryParam.Add("p_deletion_state_code",bean.Deletion_state_code,DbType.Int32);
                                   queryParam.Add("p_flag", flag, DbType.String);
                 queryParam["p_flag"].Direction = ParameterDirection.Output;
                 queryParam["p_flag"].Size = 100;
                 oda.Open();
                 int res = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_w_queue_lst",queryParam);
                 flag = queryParam["p_flag"].Value.ToString();
                 oda.Close();
                 // A non-"0" flag triggers a second round trip on the same connection object, made
                 // only after the first call has been closed.
                 if(flag!="0")
                 {
                     QueryParameterCollection paraErrInfo = new QueryParameterCollection();
                     paraErrInfo.Add("p_error_code", flag, DbType.String);//错误代码
                     // errString only seeds this parameter, which is switched to output below; the
                     // caller never gets its own input text back through this path.
                     paraErrInfo.Add("p_error_String", errString, DbType.String);//错误描述
                     paraErrInfo.Add("p_worker_id", workID, DbType.Int32);//用户名
                     paraErrInfo["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                     // Size 300 caps the text the procedure can return here; it is a separate
                     // limit from the 100 characters allowed for p_flag.
                     paraErrInfo["p_error_String"].Size = 300;
                     oda.Open();
                     oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paraErrInfo);
                     oda.Close();
                     // Overwrites whatever the caller passed in, so errString ends up holding the
                     // procedure's text for this flag.
                     errString = paraErrInfo["p_error_String"].Value.ToString();
                 }
             }
             
            /// <summary>
            /// Same flow as Insert, with p_queue_id added first to pick the row; all other bean
            /// fields are sent as they stand.
            /// </summary>
            public void UpDate(CheckUpBE.W_queue_lstBE bean, ref string errString, int workID)
             {
                 string flag = "0";
                 QueryParameterCollection queryParam = new QueryParameterCollection();  
		                                                   queryParam.Add("p_queue_id",bean.Queue_id,DbType.Int32);
                                  queryParam.Add("p_queue_type_code",bean.Queue_type_code,DbType.Int32);
                                  queryParam.Add("p_parent_id",bean.Parent_id,DbType.Int32);
                                  queryParam.Add("p_name",bean.Name,DbType.String);
                                  queryParam.Add("p_description",bean.Description,DbType.String);
                                  queryParam.Add("p_primary_worker_id",bean.Primary_worker_id,DbType.Int32);
                                  queryParam.Add("p_owner_worker_id",bean.Owner_worker_id,DbType.Int32);
                                  queryParam.Add("p_emailaddress",bean.Emailaddress,DbType.String);
                                  queryParam.Add("p_priority_code",bean.Priority_code,DbType.Int32);
                                  queryParam.Add("p_created_on",bean.Created_on,DbType.DateTime);
                                  queryParam.Add("p_created_by",bean.Created_by,DbType.Int32);
                                  queryParam.Add("p_modified_on",bean.Modified_on,DbType.DateTime);
                                  queryParam.Add("p_modified_by",bean.Modified_by,DbType.Int32);
                                  queryParam.Add("p_state_code",bean.State_code,DbType.Int32);
                                  queryParam.Add("p_status_code",bean.Status_code,DbType.Int32);
                                  queryParam.Add("p_deletion_state_code",bean.Deletion_state_code,DbType.Int32);
                                                                   queryParam.Add("p_flag", flag, DbType.String);
                 queryParam["p_flag"].Direction = ParameterDirection.Output;
                 queryParam["p_flag"].Size = 100;
                 oda.Open();
                 int res = oda.ExecuteNonQuery(CommandType.StoredProcedure,"upd_w_queue_lst",queryParam);
                 flag = queryParam["p_flag"].Value.ToString();
                 oda.Close();
                 if (flag != "0")
                 {
                     QueryParameterCollection paraErrInfo = new QueryParameterCollection();
                     paraErrInfo.Add("p_error_code", flag, DbType.String);//错误代码
                     paraErrInfo.Add("p_error_String", errString, DbType.String);//错误描述
                     paraErrInfo.Add("p_worker_id", workID, DbType.Int32);//用户名
                     paraErrInfo["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                     paraErrInfo["p_error_String"].Size = 300;
                     oda.Open();
                     oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paraErrInfo);
                     oda.Close();
                     errString = paraErrInfo["p_error_String"].Value.ToString();
                 }
             }
             
            /// <summary>
            /// Only Queue_id is read from the bean; the error handling is the same as in Insert.
            /// </summary>
            public void Delete(CheckUpBE.W_queue_lstBE bean, ref string errString, int workID)
             {
                string flag = "0";
                QueryParameterCollection queryParam = new QueryParameterCollection();
                                                        queryParam.Add("p_queue_id", bean.Queue_id, DbType.Int32);
                queryParam.Add("p_flag", flag, DbType.String);
                queryParam["p_flag"].Direction = ParameterDirection.Output;
                queryParam["p_flag"].Size = 100;
                oda.Open();
                int res = oda.ExecuteNonQuery(CommandType.StoredProcedure,"del_w_queue_lst",queryParam);
                flag = queryParam["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    QueryParameterCollection paraErrInfo = new QueryParameterCollection();
                    paraErrInfo.Add("p_error_code", flag, DbType.String);//错误代码
                    paraErrInfo.Add("p_error_String", errString, DbType.String);//错误描述
                    paraErrInfo.Add("p_worker_id", workID, DbType.Int32);//用户名
                    paraErrInfo["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                    paraErrInfo["p_error_String"].Size = 300;
                    oda.Open();
                    oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", paraErrInfo);
                    oda.Close();
                    errString = paraErrInfo["p_error_String"].Value.ToString();
                }
             }
        
             /// <summary>
             /// Unfiltered read of every queue row with all sixteen columns.
             /// </summary>
             public DataTable GetAll()
             {
                 string sql = "select  QUEUE_ID , QUEUE_TYPE_CODE , PARENT_ID , NAME , DESCRIPTION , PRIMARY_WORKER_ID , OWNER_WORKER_ID , EMAILADDRESS , PRIORITY_CODE , CREATED_ON , CREATED_BY , MODIFIED_ON , MODIFIED_BY , STATE_CODE , STATUS_CODE , DELETION_STATE_CODE from w_queue_lst";
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }

             /// <summary>
             /// Same columns as GetAll, limited to 10000 &lt;= QUEUE_ID &lt; 100000; for example
             /// 10000 and 99999 are included, while 9999 and 100000 are not.
             /// </summary>
             public DataTable GetAll1()
             {
                 string sql = " select  QUEUE_ID , QUEUE_TYPE_CODE , PARENT_ID , NAME , DESCRIPTION , PRIMARY_WORKER_ID , OWNER_WORKER_ID , EMAILADDRESS , PRIORITY_CODE , CREATED_ON , CREATED_BY , MODIFIED_ON , MODIFIED_BY , STATE_CODE , STATUS_CODE , DELETION_STATE_CODE from w_queue_lst  where queue_id>=10000 and queue_id<100000 ";
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }
             public DataTable GetDateByID(int queue_id)
             {
                 string sql = "select  QUEUE_ID , QUEUE_TYPE_CODE , PARENT_ID , NAME , DESCRIPTION , PRIMARY_WORKER_ID , OWNER_WORKER_ID , EMAILADDRESS , PRIORITY_CODE , CREATED_ON , CREATED_BY , MODIFIED_ON , MODIFIED_BY , STATE_CODE , STATUS_CODE , DELETION_STATE_CODE from w_queue_lst where QUEUE_ID = " + queue_id;
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }

             /// <summary>
             /// Lists queues in the same 10000 to 99999 range that are not yet linked to role_id in
             /// w_roletoqueue, returning only id, name and description. If any linked row for that
             /// role has a null queue_id, NOT IN matches nothing and the result is empty.
             /// </summary>
             public DataTable GetDateByRole_Id(int role_id)
             {
                 string sql = " select  QUEUE_ID , NAME , DESCRIPTION from w_queue_lst  where queue_id>=10000 and queue_id<100000  and queue_id not in ( select queue_id from w_roletoqueue where role_id= " + role_id + "  ) ";
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }
             /// <summary>
             /// Returns the queues reachable from the worker's group through its group roles and
             /// w_roletoqueue, plus queues 1, 2, 100000 and 100001 for every worker.
             /// </summary>
             public DataTable GetAllByWorkId(int work_id)
             {
                
                 // The left joins keep the worker row even with no role or no queue link, which
                 // yields a null queue_id. IN never matches null, so such a worker sees only the
                 // fixed queues. UNION drops a fixed queue that also comes back through a role, so
                 // each queue appears once.
                 string sql = " select QUEUE_ID, QUEUE_TYPE_CODE, PARENT_ID,NAME from w_queue_lst  where queue_id in "
                        + "   ("
                        + "    select   w_roletoqueue.queue_id "
                        + "  from jb_worker_lst  "
                        + "  left join jb_wk_group_role on jb_worker_lst.group_id = jb_wk_group_role.group_id "
                        + "  left join jb_wk_role_lst  "
                        + "  on jb_wk_role_lst.role_id = jb_wk_group_role.role_id "
                        + "  left join w_roletoqueue   "
                        + "   on jb_wk_role_lst.role_id = w_roletoqueue.role_id "
                        + "  where jb_worker_lst.worker_id= " + work_id
                        + " )"
                        + " union  "
                        + " select QUEUE_ID, QUEUE_TYPE_CODE, PARENT_ID,NAME from w_queue_lst where queue_id in(1,2,100000,100001) "
                 ;
                  
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }
             /// <summary>
             /// Same role-based lookup as GetAllByWorkId, but without the fixed queues and with
             /// queue_id excluded. Example: a worker linked to queues 10001 and 10002, called with
             /// queue_id 10001, gets only 10002.
             /// </summary>
             public DataTable GetAllByWorkIdForChangeQueue(int work_id,int queue_id)
             {
                
                 string sql = " select QUEUE_ID, QUEUE_TYPE_CODE, PARENT_ID,NAME from w_queue_lst  where queue_id in "
                        + "   ("
                        + "    select   w_roletoqueue.queue_id "
                        + "  from jb_worker_lst  "
                        + "  left join jb_wk_group_role on jb_worker_lst.group_id = jb_wk_group_role.group_id "
                        + "  left join jb_wk_role_lst  "
                        + "  on jb_wk_role_lst.role_id = jb_wk_group_role.role_id "
                        + "  left join w_roletoqueue   "
                        + "   on jb_wk_role_lst.role_id = w_roletoqueue.role_id "
                        + "  where jb_worker_lst.worker_id= " + work_id +" )"
                        + "  and queue_id !="+ queue_id + "  "
                 ;
                  
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }

             /// <summary>
             /// Lists queue items whose activity is owned by work_id, has state_code 0 and
             /// deletion_state_code 0, and has a SCHEDULED_START at or before the database time.
             /// queue_id is not filtered, so items in any queue count.
             /// </summary>
             public DataTable GetTasking(int work_id)
             {
                 // The type name comes from w_object_lst by matching a.object_type_code to
                 // b.object_id. Title, entry time and type name are returned under the Chinese
                 // column aliases written here, so callers must read those columns by these names.
                 string sql = "  select distinct a.object_id,a.object_type_code,a.title 标题,a.entered_on 进入队列时间,b.object_name 类型     from w_queue_item_lst a,w_object_lst b,w_activity_pointer_lst c   where a.object_type_code=b.object_id   and a.object_id = c.activity_id "
                            + "  and c.SCHEDULED_START <= sysdate "
                            + "  and c.state_code =0  "
                            + "  and c.deletion_state_code = 0  "
                            + "  and c.OWNING_WORKER_ID = "+work_id
                            + " ";
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }

             /// <summary>
             /// Mirror of GetTasking with the time test reversed: only activities whose
             /// SCHEDULED_START is still after sysdate. An activity scheduled exactly at sysdate
             /// falls in GetTasking, so at any given moment the two conditions split the rows
             /// without overlap.
             /// </summary>
             public DataTable GetYFP(int work_id)
             {
                 string sql = "  select distinct a.object_id,a.object_type_code,a.title 标题,a.entered_on 进入队列时间,b.object_name 类型     from w_queue_item_lst a,w_object_lst b,w_activity_pointer_lst c   where a.object_type_code=b.object_id   and a.object_id = c.activity_id "
                            + "  and c.SCHEDULED_START > sysdate "
                            + "  and c.state_code =0  "
                            + "  and c.deletion_state_code = 0 "
                            + "  and c.OWNING_WORKER_ID = "+work_id
                            + " ";
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }
             /// <summary>
             /// Unlike GetTasking and GetYFP, this selects by queue rather than by owner and takes
             /// activities with state_code 1.
             /// </summary>
             public DataTable GetDataByQueue_Id(int queue_id)
             {
                 // Table c is joined to a on the activity id, so the state filters apply to each
                 // item's own activity. DISTINCT removes
                 // the duplicates.
                 string sql = " select distinct a.object_id,a.object_type_code,a.title 标题,a.entered_on 进入队列时间,b.object_name 类型   from w_queue_item_lst a,w_object_lst b,w_activity_pointer_lst c  where a.object_type_code=b.object_id   and a.object_id = c.activity_id   and c.state_code = 1 and c.deletion_state_code =0  and a.queue_id ="+queue_id+" ";
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }
             /// <summary>
             /// Moves every w_queue_item_lst row whose object_id equals activty_id to queue_id, and
             /// returns true only when exactly one row changed. With no matching row it returns
             /// false; with two matching rows both are moved, num is 2, and it still returns false.
             /// </summary>
             public bool ChangeQueue(int queue_id,int activty_id)
             {
                 string sql = " update w_queue_item_lst set queue_id= "+queue_id+ "   where object_id= "+activty_id+"  ";
                  oda.Open();
                 int num = oda.ExecuteNonQuery(sql);
                 oda.Close();
                 if (num == 1)
                 {
                     return true;
                 }
                 else
                 {
                     return false;
                 }
             }

         
   }
}
