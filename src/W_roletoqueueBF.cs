/*
 * Manages links between role IDs and queue IDs in w_roletoqueue, keyed by AUTO_ID. Each write
 * calls its stored procedure with a string output p_flag. When that flag is not "0", a second
 * procedure, c_error_get_string_and_ins_log, runs on the same connection with the code, the worker
 * ID and the current errString. Its p_error_String output then replaces errString. Reads return
 * the first table of plain SQL queries. GetAllByRole_Id reads through the view Vw_roletoqueue to
 * add a NAME column.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;

namespace CheckUpBF
{
   public class W_roletoqueueBF
    {
       private OracleDataAccess oda;
       public W_roletoqueueBF()
        {
          oda = new OracleDataAccess();
        }
       //添加
       public void Insert(W_roletoqueueBE bean, ref string errString,int workID)
       {

            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Only the two IDs are sent; no AUTO_ID goes in on insert.
            qpc.Add("p_role_id", bean.Role_id, DbType.Int32);
            qpc.Add("p_queue_id", bean.Queue_id, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_w_roletoqueue", qpc);
            flag = qpc["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
            {
                // The error call uses its own parameter collection. p_error_String is an output
                // with a size of 300.
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", flag, DbType.String);
                // errString goes in as the input value of p_error_String and is replaced by the
                // output once the call has run.
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                // The connection was closed after the first call, so it is opened again here.
                // errString is read only after the second call.
                this.oda.Open();
                this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc1);
                this.oda.Close();
                // errString changes only on this path. When the flag is "0", the caller's value
                // stays as it was.
                errString = qpc1["p_error_String"].Value.ToString();
            }
           


       }
       //修改
       public void UpDate(W_roletoqueueBE bean, ref string errString,int workID)
       {

            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Rows here are identified by p_auto_id, not by an activity ID.
            qpc.Add("p_auto_id", bean.Auto_id, DbType.Int32);
            qpc.Add("p_role_id", bean.Role_id, DbType.Int32);
            qpc.Add("p_queue_id", bean.Queue_id, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_w_roletoqueue", qpc);
            flag = qpc["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", flag, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                this.oda.Open();
                this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc1);
                this.oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
            }
           
       }
       //删除
         public void Delete(W_roletoqueueBE bean, ref string errString, int workID)
         {
             string flag = "0";
             QueryParameterCollection qpc = new QueryParameterCollection();
             // Delete sends only Auto_id, so the role and queue fields are not used.
             qpc.Add("p_auto_id", bean.Auto_id, DbType.Int32);
             qpc.Add("p_flag", flag, DbType.String);
             qpc["p_flag"].Direction = ParameterDirection.Output;
             qpc["p_flag"].Size = 100;
             this.oda.Open();
             int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_roletoqueue", qpc);
             flag = qpc["p_flag"].Value.ToString();
             this.oda.Close();
             if (flag != "0")
             {
                 QueryParameterCollection qpc1 = new QueryParameterCollection();
                 qpc1.Add("p_error_code", flag, DbType.String);
                 qpc1.Add("p_error_String", errString, DbType.String);
                 qpc1.Add("p_worker_id", workID, DbType.Int32);
                 qpc1["p_error_String"].Direction = ParameterDirection.Output;
                 qpc1["p_error_String"].Size = 300;
                 this.oda.Open();
                 this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc1);
                 this.oda.Close();
                 errString = qpc1["p_error_String"].Value.ToString();
            }

         }
         ///得到所有数据为DataTable
         public System.Data.DataTable GetAll()
         {
             string str = "select  AUTO_ID , ROLE_ID , QUEUE_ID from w_roletoqueue";
             DataSet ds = new DataSet();
             ds = oda.ExecuteDataset(CommandType.Text, str);
             return ds.Tables[0];

         }
         /// <summary>
         /// The role ID is concatenated as decimal text. For example, 3 gives "where role_id= 3". A
         /// role with no links returns an empty table.
         /// </summary>
         public System.Data.DataTable GetAllByRole_Id(int role_id)
         {
             string str = "  select AUTO_ID,ROLE_ID,QUEUE_ID,NAME from Vw_roletoqueue  where role_id= " + role_id;
             DataSet ds = new DataSet();
             ds = oda.ExecuteDataset(CommandType.Text, str);
             return ds.Tables[0];

         }
         //根据ID查询实体
         public DataTable GetDateByID(int auto_id)
         {
             // AUTO_ID selects the row. The result is the first table, empty when no row matches.
             string str = "select  AUTO_ID , ROLE_ID , QUEUE_ID from w_roletoqueue where AUTO_ID = " + auto_id + "";
             DataSet ds = new DataSet();
             ds = oda.ExecuteDataset(CommandType.Text, str);
             return ds.Tables[0];
         }

    }
}
