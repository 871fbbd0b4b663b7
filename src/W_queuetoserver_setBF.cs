/*
 * Maintains w_queuetoserver_set rows, which pair a BODY_ID with a QUEUE_ID and are keyed by
 * AUTO_ID. Insert, UpDate and Delete call stored procedures. On a p_flag other than "0" they call
 * c_error_get_string_and_ins_log with the code and the worker id and copy its p_error_String
 * output into errString. The read methods run SELECT text: the whole table, one AUTO_ID, the links
 * of one queue through the vw_queuetoserver_set view, and a lookup from a body id to a single
 * queue id with a fixed fallback.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
        public class W_queuetoserver_setBF
        {
             /// <summary>
             /// Shared by all methods; each stored-procedure call opens and closes it, and the
             /// error lookup opens it again afterwards.
             /// </summary>
             private OracleDataAccess oda;
             public W_queuetoserver_setBF()
             {
                 oda = new OracleDataAccess();
             }
             /// <summary>
             /// Sends only Body_id and Queue_id; Auto_id is not sent here and serves as the key for
             /// UpDate and Delete.
             /// </summary>
             public void Insert(CheckUpBE.W_queuetoserver_setBE bean, ref string errString, int workID)
             {
                 string flag = "0";
                 QueryParameterCollection queryParam = new QueryParameterCollection();  
		                                   queryParam.Add("p_body_id",bean.Body_id,DbType.Int32);
                                   queryParam.Add("p_queue_id",bean.Queue_id,DbType.Int32);
                                                        queryParam.Add("p_flag", flag, DbType.String);
                 queryParam["p_flag"].Direction = ParameterDirection.Output;
                 queryParam["p_flag"].Size = 100;
                 oda.Open();
                 int res = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_w_queuetoserver_set",queryParam);
                 flag = queryParam["p_flag"].Value.ToString();
                 oda.Close();
                 // The error lookup runs only after the first call's connection is closed, so the
                 // two procedure calls are separate round trips.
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
            /// Rewrites both Body_id and Queue_id of the row picked by Auto_id.
            /// </summary>
            public void UpDate(CheckUpBE.W_queuetoserver_setBE bean, ref string errString, int workID)
             {
                 string flag = "0";
                 QueryParameterCollection queryParam = new QueryParameterCollection();  
		                                                                       queryParam.Add("p_auto_id",bean.Auto_id,DbType.Int32);
                                          queryParam.Add("p_body_id",bean.Body_id,DbType.Int32);
                                          queryParam.Add("p_queue_id",bean.Queue_id,DbType.Int32);
                                                                   queryParam.Add("p_flag", flag, DbType.String);
                 queryParam["p_flag"].Direction = ParameterDirection.Output;
                 queryParam["p_flag"].Size = 100;
                 oda.Open();
                 int res = oda.ExecuteNonQuery(CommandType.StoredProcedure,"upd_w_queuetoserver_set",queryParam);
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
            /// Only Auto_id is read from the bean; the other fields may be left unset.
            /// </summary>
            public void Delete(CheckUpBE.W_queuetoserver_setBE bean, ref string errString, int workID)
             {
                string flag = "0";
                QueryParameterCollection queryParam = new QueryParameterCollection();
                                                        queryParam.Add("p_auto_id", bean.Auto_id, DbType.Int32);
                queryParam.Add("p_flag", flag, DbType.String);
                queryParam["p_flag"].Direction = ParameterDirection.Output;
                queryParam["p_flag"].Size = 100;
                oda.Open();
                int res = oda.ExecuteNonQuery(CommandType.StoredProcedure,"del_w_queuetoserver_set",queryParam);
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
        
             public DataTable GetAll()
             {
                 // Unfiltered read of every link row.
                 string sql = "select  AUTO_ID , BODY_ID , QUEUE_ID from w_queuetoserver_set";
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }
             public DataTable GetDateByID(int auto_id)
             {
                 // Matches on AUTO_ID, so an unknown id gives an empty table rather than an
                 // exception.
                 string sql = "select  AUTO_ID , BODY_ID , QUEUE_ID from w_queuetoserver_set where AUTO_ID = " + auto_id;
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }

             /// <summary>
             /// Reads the view rather than the table, so BODY_NAME comes back with each link;
             /// BODY_ID itself is not among the returned columns.
             /// </summary>
             public DataTable GetDateByQueueID( int queue_id)
             {
                 string sql = " select AUTO_ID,QUEUE_ID,BODY_NAME from vw_queuetoserver_set where QUEUE_ID = " + queue_id;
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }
             /// <summary>
             /// Returns the QUEUE_ID of the first row linked to server_id, or 200000 when there is
             /// none. The query has no ORDER BY, so if a body is linked to several queues, which
             /// one is returned depends on the row order the database gives. Example: no row for
             /// server 7 gives 200000; a single row with QUEUE_ID 10005 gives 10005.
             /// </summary>
             public int GetQueueIdByServerId(int server_id)
             {
                 int infoReturn = 200000;
                 string sql = "select QUEUE_ID from w_queuetoserver_set where BODY_ID  = " + server_id;
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 if (ds.Tables[0].Rows.Count != 0)
                 { 
                     // Rows[0][0] is the only selected column, QUEUE_ID, converted from the value
                     // the provider returned to an int.
                     infoReturn=Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                 }
                 return infoReturn;
             }
   }
}
