/*
 * Adds, updates and deletes error types through three stored procedures. Each sends fields from a
 * Jb_error_type_lstBE, or just an id, reads an integer output flag, and returns true only when
 * that flag is 0. No error message is looked up on failure. All three share the one
 * OracleDataAccess from the constructor, opened and closed around each call.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using CommonHelper;

namespace CheckUpBF
{
   /// <summary>
   /// 错误类型操作类
   /// </summary>
    public class JbErrorTypeBF
    {
        private OracleDataAccess oda = null;

       public JbErrorTypeBF()
        {
            oda = new OracleDataAccess();
        }

       /// <summary>
       /// 新增一个错误类型
       /// </summary>
       /// <param name="bean"></param>
       /// <returns></returns>
       public bool AddJbErrorTypeLst(Jb_error_type_lstBE bean)
       {
           int flag = 0;
           QueryParameterCollection pc = new QueryParameterCollection();
           // Insert sends only the name and parent; no creator and no order are passed.
           pc.Add("p_error_type_name", bean.Error_type_name, DbType.String);
           pc.Add("p_parent_id", bean.Parent_id, DbType.Int32);

           pc.Add("p_flag", flag, DbType.Int32);
           pc["p_flag"].Direction = ParameterDirection.Output;

           oda.Open();
           int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_error_type_lst", pc);
           // Any nonzero flag gives false; intChange is ignored.
           flag = Convert.ToInt32(pc["p_flag"].Value);
           oda.Close();

           if (flag != 0)
           {
               return false;
           }

           return true;
       }

       /// <summary>
       /// 更改一条错误类型
       /// </summary>
       /// <param name="bean"></param>
       /// <returns></returns>
       public bool UpdJbErrorTypeLst(Jb_error_type_lstBE bean)
       {
           int flag = 0;
           QueryParameterCollection pc = new QueryParameterCollection();
           pc.Add("p_error_type_name", bean.Error_type_name, DbType.String);
           pc.Add("p_parent_id", bean.Parent_id, DbType.Int32);
           // Unlike insert, update also sends Order_id and the row id, so the bean must carry
           // both.
           pc.Add("p_order_id", bean.Order_id, DbType.Int32);
           pc.Add("p_error_type_id", bean.Error_type_id, DbType.Int32);

           pc.Add("p_flag", flag, DbType.Int32);
           pc["p_flag"].Direction = ParameterDirection.Output;

           oda.Open();
           int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_error_type_lst", pc);
           flag = Convert.ToInt32(pc["p_flag"].Value);
           oda.Close();

           if (flag != 0)
           {
               return false;
           }

           return true;
       }

       /// <summary>
       /// 删除一条错误类型
       /// </summary>
       /// <param name="errorTypeID"></param>
       /// <returns></returns>
       public bool DelJbErrorTypeLst(int errorTypeID)
       {
           int flag = 0;
           QueryParameterCollection pc = new QueryParameterCollection();
           // Only the id is passed to the delete procedure.
           pc.Add("p_error_type_id", errorTypeID, DbType.Int32);

           pc.Add("p_flag", flag, DbType.Int32);
           pc["p_flag"].Direction = ParameterDirection.Output;

           oda.Open();
           int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_error_type_lst", pc);
           flag = Convert.ToInt32(pc["p_flag"].Value);
           oda.Close();

           // Success is decided by the flag alone, not by how many rows changed.
           if (flag != 0)
           {
               return false;
           }

           return true;
       }
    }
}
