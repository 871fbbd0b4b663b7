/*
 * Manages worker accounts in jb_worker_lst and reads them back, mostly through the view
 * v_jb_worker_lst. Insert, UpDate, Delete and UpDateES run stored procedures and read a string
 * status from the output p_flag. "0" means success and is followed by an audit record written
 * through LogBF. Any other code goes to ErrorBF to fill errString instead. The remaining methods
 * build select or update text and run it on the shared OracleDataAccess, a QueryBF or an OracleDB
 * helper. Most reads keep only rows with use_flag = 1. Name lookups pass user text through
 * EscapeSql before it is concatenated into the query.
 */
using System;
using System.Data;
using System.Drawing;
using CheckUpBE;
using Common;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    ///表 Jb_worker_lst 的解决方案BF层，该表的操作
    /// </summary>
    public class Jb_worker_lstBF
    {
        /// <summary>
        /// Shared by every method; writes wrap it in Open and Close, while reads call
        /// ExecuteDataset directly.
        /// </summary>
        private OracleDataAccess oda;
        public Jb_worker_lstBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 在表jb_worker_lst中插入新记录
        /// </summary>
        public int  Insert(Jb_worker_lstBE bean, ref string errString ,int workID)
        {
            string iReturn = "0";
            // Stays 0 and is returned as-is when the procedure leaves p_new_id null.
            int new_id = 0;
            QueryParameterCollection Par = new QueryParameterCollection();
            Par.Add("p_depa_id", bean.Depa_id, DbType.Int32);
            Par.Add("p_group_id", bean.Group_id, DbType.Int32);
            Par.Add("p_worker_name", bean.Worker_name, DbType.String);
            Par.Add("p_real_name", bean.Real_name, DbType.String);
            Par.Add("p_password", bean.Password, DbType.String);
            Par.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            Par.Add("p_use_key", bean.Use_key, DbType.String);
            // Output Int32 that the procedure fills with the id it reports back; the input value 0
            // is only a seed.
            Par.Add("p_new_id", new_id, DbType.Int32);
            Par["p_new_id"].Direction = ParameterDirection.Output;
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_worker_lst_key",Par);
            iReturn = Par["p_flag"].Value.ToString();
            // Guards Convert.ToInt32 against DBNull, which would throw; a null output leaves
            // new_id at 0.
            if (Par["p_new_id"].Value != DBNull.Value)
            {
                new_id = Convert.ToInt32(Par["p_new_id"].Value);
            }             

            oda.Close();
            // On failure errString is filled from the code and no log is written, but new_id is
            // still returned.
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString, workID);
            }
            else
            { 
                // On success an audit record is built: log type StageS, operation AddS,
                // workstation RegS, operator workID and the IP from Tools.getIPAddress.
                Jb_logBE log = new Jb_logBE();
                log.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                log.Operate_type_id = (int)LogItem.AddS;
                log.Wks_id = (int)WksInfo.RegS;
                log.Worker_id = workID;
                log.Worker_ip = Tools.getIPAddress();
                log.Worker_name = "";
                // Insert puts its text in Content_before_operate, while UpDate, Delete and
                // UpDateES use Content_after_operate. Password and Use_key are left out of the
                // text. Adding depa 2, group 3, name abc, real name A and flag 1 ends the text
                // with ":2,3,abc,A,1".
                log.Content_before_operate = "后台操作：操作员编号为" + workID + " 的增加了用户记录:" + bean.Depa_id + "," + bean.Group_id + "," + bean.Worker_name + ","
                   + bean.Real_name + "," + bean.Use_flag + "";
                log.Content_after_operate = "";
                // LogBF receives the same errString reference as the caller.
                new LogBF().Insert(log, ref errString);
            }
            return new_id;
        }
        /// <summary>
        /// 根据jb_worker_lstBE的实例,更新表jb_worker_lst的数据
        /// </summary> 
        public void  UpDate(Jb_worker_lstBE bean, ref string errString, int workID)
         {
             string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // All eight fields go to upd_jb_worker_lst_key, with Worker_id choosing the row.
            Par.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            Par.Add("p_depa_id", bean.Depa_id, DbType.Int32);
            Par.Add("p_group_id", bean.Group_id, DbType.Int32);
            Par.Add("p_worker_name", bean.Worker_name, DbType.String);
            Par.Add("p_real_name", bean.Real_name, DbType.String);
            Par.Add("p_password", bean.Password, DbType.String);
            Par.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            Par.Add("p_use_key", bean.Use_key, DbType.String);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;

             oda.Open();
             int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_worker_lst_key",Par);
             iReturn = Par["p_flag"].Value.ToString();     
             oda.Close();
             if (iReturn != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(iReturn.ToString(),ref errString, workID);
             }
             else
             {
                 Jb_logBE log = new Jb_logBE();
                 log.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                 // Same audit fields as Insert, but with operation UpdateS.
                 log.Operate_type_id = (int)LogItem.UpdateS;
                 log.Wks_id = (int)WksInfo.RegS;
                 log.Worker_id = workID;
                 log.Worker_ip = Tools.getIPAddress();
                 log.Worker_name = "";
                 log.Content_before_operate = "";
                 // The logged text starts with Worker_id, followed by the same five fields as
                 // Insert; Password and Use_key are again omitted.
                 log.Content_after_operate =
                     "后台操作：操作员编号为" + workID + " 的修改了用户记录:" +
                     bean.Worker_id + "," +
                     bean.Depa_id + "," +
                     bean.Group_id + "," +
                     bean.Worker_name + "," +
                     bean.Real_name + "," +
                     bean.Use_flag + "";
                 new LogBF().Insert(log, ref errString);
             }
             
         }
        /// <summary>
        /// 在表jb_worker_lst中删除部分记录
        /// </summary> 
        public void Delete(Jb_worker_lstBE bean, ref string errString, int workID)
        {
            string iReturn = "0";
            QueryParameterCollection Par = new QueryParameterCollection();
            // Only Worker_id reaches the procedure.
            Par.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            Par.Add("p_flag", iReturn, DbType.String);
            Par["p_flag"].Direction = ParameterDirection.Output;
            Par["p_flag"].Size = 100;
            oda.Open();
            int returnobj = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_worker_lst",Par);
            iReturn = Par["p_flag"].Value.ToString();  
            oda.Close();
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString, workID);
            }
            else
            {
                Jb_logBE log = new Jb_logBE();
                log.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                // Operation DeleteS marks the audit record as a removal.
                log.Operate_type_id = (int)LogItem.DeleteS;
                log.Wks_id = (int)WksInfo.RegS;
                log.Worker_id = workID;
                log.Worker_ip = Tools.getIPAddress();
                log.Worker_name = "";
                log.Content_before_operate = "";
                // The logged fields come from the bean as the caller filled it, not from the
                // deleted row, so Depa_id and the rest show whatever the caller set.
                log.Content_after_operate =
                    "后台操作：操作员编号为" + workID + " 的删除了用户记录:" +
                    bean.Worker_id + "," +
                    bean.Depa_id + "," +
                    bean.Group_id + "," +
                    bean.Worker_name + "," +
                    bean.Real_name + "," + 
                    bean.Use_flag + "";
                new LogBF().Insert(log, ref errString);
            }
        }



        /// <summary>
        /// Writes the bean's Photo_es as a BLOB through OracleDB, using System.Data.OracleClient
        /// parameter types instead of QueryParameterCollection. It keeps the same p_flag status
        /// check and audit logging.
        /// </summary>
        public void UpDateES(Jb_worker_lstBE bean, ref string errString, int workID)
        {
            string iReturn = "0";
            OracleDB oldDb = new OracleDB();
            oldDb.SetParameters("p_worker_id", bean.Worker_id, System.Data.OracleClient.OracleType.Int32);
            oldDb.SetParameters("p_worker_es", bean.Photo_es, System.Data.OracleClient.OracleType.Blob); 
            
            oldDb.SetParameters("p_flag", iReturn, System.Data.OracleClient.OracleType.VarChar);
            // Marked as output so the status can be read back after ExecuteParaProcedure.
            oldDb.OracleCmd.Parameters["p_flag"].Direction = ParameterDirection.Output;
            oldDb.OracleCmd.Parameters["p_flag"].Size = 100;
            // The procedure runs through oldDb; oda is opened and closed around it but is not
            // passed to it.
            oda.Open();
            oldDb.ExecuteParaProcedure("upd_Work_PHOTO_ES");
            iReturn = oldDb.OracleCmd.Parameters["p_flag"].Value.ToString();
          
            oda.Close();
            if (iReturn != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(iReturn.ToString(), ref errString, workID);
            }
            else
            {
                Jb_logBE log = new Jb_logBE();
                log.Log_type_id = Convert.ToInt32(LogTypeS.StageS);
                log.Operate_type_id = (int)LogItem.UpdateS;
                log.Wks_id =(int) WksInfo.RegS;
                log.Worker_id = workID;
                log.Worker_ip = Tools.getIPAddress();
                log.Worker_name = "";
                log.Content_before_operate = "";
                // The log records only that the photo changed, without any bean fields.
                log.Content_after_operate =
                    "后台电子签名操作：操作员编号为" + workID + " 的修改了用户记录的电子签名照片";
                new LogBF().Insert(log, ref errString);
            }
        }
        /// <summary>
        /// 删除，更新jb_worker_lst的电子签名照片
        /// </summary> 
        public bool  DeletePhotoES(int worker_id)
        {

            // Clears worker_es for one worker with SQL text rather than a procedure, and writes no
            // log.
            string sql = "update jb_worker_lst t set t.worker_es = null where t.worker_id = '" + worker_id + "'";
            DataSet ds = new DataSet(); ;
            oda.Open();
            int ires = oda.ExecuteNonQuery(CommandType.Text, sql);
            oda.Close();
            // Returns true when at least one row changed; an unknown worker_id updates 0 rows and
            // returns false.
            if (ires > 0)
            {
                return true;
            }
            else
                return false;
        }
        
        

        /// <summary>
        /// 查询jb_worker_lst得到所有数据
        /// </summary> 
        public DataTable GetAll()
        {
            // The view adds depa_name and group_name, and only active workers (use_flag = 1) are
            // kept.
            string sql = @"select  worker_id , depa_id ,depa_name, group_id ,group_name, worker_name , real_name , password , use_flag from v_jb_worker_lst  where use_flag=1 ";
     
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }

        /// <summary>
        /// 查询jb_worker_lst得到所有数据
        /// </summary> 
        public DataTable GetAllOper()
        { 
            // No use_flag filter and an extra use_key column, so disabled workers appear too.
            string sql = @"select  worker_id , depa_id ,depa_name, group_id ,group_name, worker_name , real_name , password , use_flag,use_key from v_jb_worker_lst";
    
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }
       /// <summary>
        /// 查询jb_worker_lst得到指定主键的值
        /// </summary>
       public DataTable GetDateByID(int worker_id)
        {
            
            // Disabled workers are filtered out, so their id yields an empty table.
            string sql = "select  worker_id , depa_id ,depa_name ,group_id ,group_name, worker_name , real_name , password , use_flag from v_jb_worker_lst where use_flag=1 and worker_id = " + worker_id;
            
            DataSet ds = new DataSet(); ;
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            
            return ds.Tables[0];
        }

       /// <summary>
       ///  查询jb_worker_lst得到指定主键的值
       /// </summary>
       public DataTable GetDateByName(string name)
       {

           // Case-insensitive substring match: "li" matches both "LILY" and "ALI". Only quotes are
           // escaped, so % and _ in name act as LIKE wildcards. A null name gives '%%', which
           // returns every active worker.
           string sql = "select  worker_id , depa_id ,depa_name ,group_id ,group_name, worker_name , real_name , password , use_flag " +
                   " from v_jb_worker_lst where use_flag=1 and  upper(worker_name) like upper('%" + EscapeSql(name) + "%')";

           DataSet ds = new DataSet(); ;
           ds = oda.ExecuteDataset(CommandType.Text, sql);

           return ds.Tables[0];
       }


       /// <summary>
       /// 根据人员编码
       /// </summary> 
       public string GetRealNameByWorkerName(string worker_name)
       {


           // Exact, case-insensitive match on worker_name among active workers.
           string sql = " select  real_name from v_jb_worker_lst where use_flag=1 and upper(worker_name) =  upper('"
                  + EscapeSql(worker_name) + "')";

           DataSet ds = new DataSet(); ;
           ds = oda.ExecuteDataset(sql);
           // Returns the first column of the first row, or "" when no active worker matches; if
           // several match, only the first row is used.
           if (ds.Tables[0].Rows.Count > 0)
           {
               return ds.Tables[0].Rows[0][0].ToString();
           }
           else
           {
               return "";
           }

       }

       /// <summary>
       /// 转义SQL字符串中的单引号
       /// </summary>
       private static string EscapeSql(string value)
       {
           // Doubles each single quote so it stays inside the SQL literal: a'b becomes a''b. Null
           // stays null, and concatenation later turns it into empty text.
           return value == null ? null : value.Replace("'", "''");
       }

       /// <summary>
       /// 查询jb_worker_lst得到所有数据
       /// </summary> 
       public DataTable GetAll_Wei()
       {
           // Reads the table, not the view. worker_id and real_name get Chinese caption aliases,
           // while worker_name keeps its own name.
           string sql = @"select  worker_id 人员编码 , worker_name,real_name 人员名称 from jb_worker_lst where use_flag=1 ";

           DataSet ds = new DataSet(); ;
           ds = oda.ExecuteDataset(CommandType.Text, sql);

           return ds.Tables[0];
       }
        public DataTable GetAll_Wei_YWY()
         {
           // Here the caption column holds worker_name, which is selected a second time under its
           // own name, and worker_id comes last.
           string sql = @"select  WORKER_NAME 人员编码 , worker_name,real_name 人员名称,worker_id from jb_worker_lst where use_flag=1 ";

           DataSet ds = new DataSet(); ;
           ds = oda.ExecuteDataset(CommandType.Text, sql);

           return ds.Tables[0];
       }
        /// <summary>
       /// 查询所有
       /// </summary> 
       public DataTable GetAll_Wei(int aa)
       {
           // Returns only worker_id and real_name of active workers.
           string sql = @"select  worker_id , real_name  from jb_worker_lst where use_flag=1";

           DataSet ds = new DataSet(); ;
           aa = (int)CommonEnum.Use_FlagS.UsedS;
           ds = oda.ExecuteDataset(CommandType.Text, sql);

           return ds.Tables[0];
       }

       /// <summary>
       /// 获取客户经理列表
       /// </summary> 
        public DataTable GetAll_YWY_Wei(int aa)
       {
           // Inner join on info_type_id = 1, so workers lacking such an extend-info row are
           // omitted, and a worker with several such rows appears once per row.
           string sql = @"select m.worker_id , m.real_name,m.worker_name,n.info_content from jb_worker_lst m ,JB_WK_EXTEND_INFO_LST n "
               + " where m.worker_id = n.worker_id and  m.use_flag=1 and  (n.info_type_id = 1)";

           DataSet ds = new DataSet(); ;
           aa = (int)CommonEnum.Use_FlagS.UsedS;
           ds = oda.ExecuteDataset(CommandType.Text, sql);

           return ds.Tables[0];
       }
       
       
       /// <summary>
       /// 获取业务员列表
       /// </summary> 
       public DataTable GetAllYWY()
       {
           // The left join keeps workers with no department, giving a null depa_name. The WHERE on
           // b.group_name still drops workers whose group is missing or differently named.
           string sql = @" select worker_name 人员编码, worker_name,real_name 人员名称,c.depa_name 所属部门,b.group_name 用户组,worker_id from jb_worker_lst a " +
                   " left join jb_wk_group_lst b  on a.group_id=b.group_id " +
                   " left join JB_DEPARTMENT_LST c  on a.depa_id = c.depa_id " +
                   " where b.group_name='业务员' and a.use_flag=1  ";

           DataSet ds = new DataSet(); ;
           ds = oda.ExecuteDataset(CommandType.Text, sql);

           return ds.Tables[0];
       }
       /// <summary>
       /// 通过专业组别 得到人员
       /// </summary> 
       public DataTable GetWorkerByKsNameid(int ksnameid)
       {
           QueryBF query = new QueryBF();
           // Builds a fresh QueryBF on each call; ksnameid 10 gives "where t.item_id=10" against
           // v_xm_worker_item.
           return query.GetTable("select t.worker_id,t.doc,t.item_name,t.item_id,t.note_type_name from v_xm_worker_item t   where t.item_id=" + ksnameid.ToString() ); 
       }
       public DataTable GetWorkList()
       {
           // PYM is computed per row by the database function getpym100 from real_name.
           string sql = @"select  worker_id , worker_name ,real_name , getpym100(real_name) as PYM from jb_worker_lst where use_flag=1 ";

           DataSet ds = new DataSet(); ;
           ds = oda.ExecuteDataset(CommandType.Text, sql);

           return ds.Tables[0];
       }
       /// <summary>
       /// 是否业务员
       /// </summary>
       /// <param name="WorkId"></param>
       /// <returns></returns>
        public bool IsYwyByWorkId(int WorkId)
        {
            // Matches when the worker's group_id equals the value of get_SpecialGroupId();
            // use_flag is not checked. WorkId 12 gives "t.worker_id =12".
            string sql = string.Format(@" select t.worker_id,t.worker_name from jb_worker_lst t inner join JB_WK_GROUP_LST d on t.group_id = d.group_id and d.group_id=get_SpecialGroupId() and t.worker_id ={0} ", WorkId);

            DataTable dt = oda.ExecuteDataset(sql).Tables[0];
            // Any returned row means true.
            return dt.Rows.Count == 0 ? false : true;
        }
    }
}
