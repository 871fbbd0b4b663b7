/*
 * Wraps one tube-color-type table in the Oracle database. Insert, UpDate and Delete each copy a
 * bean's fields into stored-procedure parameters and read back a string status flag. GetAll and
 * GetDateByID read the v_cx_tube_clour_type view, and UpDatePlace writes one row's order with
 * plain SQL. Each write treats a flag of "0" as success and passes any other value to
 * ErrorBF.GetErrStrByCode, which fills the caller's errString. Every method works through the
 * single OracleDataAccess built in the constructor.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using CommonHelper;
using Newtonsoft.Json;


namespace CheckUpBF
{
    /// <summary>
    /// 试管系统
    /// </summary>
   public class Cx_tube_clour_typeBF
    {
        /// <summary>
        /// Shared by every method; each write opens it before executing and closes it after the
        /// output flag has been read.
        /// </summary>
        private OracleDataAccess oda = null;

       public Cx_tube_clour_typeBF()
        {
            oda = new OracleDataAccess();
        }

       /// <summary>
       /// 添加试管系统
       /// </summary>
       /// <param name="bean"></param>
       /// <param name="errString"></param>
       /// <param name="workID"></param>
       public void Insert(Cx_tube_clour_typeBE bean, ref string errString, int workID)
       {
           // Seeds the output parameter. The procedure overwrites it, and a value of "0" after the
           // call means the write succeeded.
           string flag = "0";
           QueryParameterCollection pc = new QueryParameterCollection();
           pc.Add("p_create_by", bean.Create_by, DbType.Int32);
           pc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
           pc.Add("p_tube_clour_type_name", bean.Tube_clour_type_name, DbType.String);
           pc.Add("p_memo", bean.Memo, DbType.String);
           pc.Add("p_key", bean.Key, DbType.String);
           pc.Add("p_is_show", bean.Is_show, DbType.Int32);
           pc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
           pc.Add("p_flag", flag, DbType.String);
           pc["p_flag"].Direction = ParameterDirection.Output;
           // Limits the text the procedure can return in the flag to 100 characters.
           pc["p_flag"].Size = 100;

           oda.Open();
           int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_tube_clour_type", pc);
           // The flag is kept as a string: "0" leaves errString as the caller passed it, and any
           // other code, for example "12", is looked up below.
           flag = pc["p_flag"].Value.ToString();
           oda.Close();

           // errString is replaced only on this branch, so after a successful call it still holds
           // whatever the caller supplied.
           if (flag != "0")
           {
               //取报错信息
               ErrorBF errorBF = new ErrorBF();
               errorBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
           }
       }

       /// <summary>
       /// 更改试管系统
       /// </summary>
       /// <param name="bean"></param>
       /// <param name="errString"></param>
       /// <param name="workID"></param>
       public void UpDate(Cx_tube_clour_typeBE bean, ref string errString, int workID)
       {
           string flag = "0";
           QueryParameterCollection pc = new QueryParameterCollection();
           // Unlike Insert, an update sends the row id, the modifier and place, so the bean must
           // carry the Tube_clour_type_id of an existing row.
           pc.Add("p_tube_clour_type_id", bean.Tube_clour_type_id, DbType.Int32);
           pc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
           pc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
           pc.Add("p_tube_clour_type_name", bean.Tube_clour_type_name, DbType.String);
           pc.Add("p_memo", bean.Memo, DbType.String);
           pc.Add("p_place", bean.Place, DbType.Int32);
           pc.Add("p_key", bean.Key, DbType.String);
           pc.Add("p_is_show", bean.Is_show, DbType.Int32);
           pc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
           pc.Add("p_flag", flag, DbType.String);
           pc["p_flag"].Direction = ParameterDirection.Output;
           pc["p_flag"].Size = 100;

           oda.Open();
           int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_tube_clour_type", pc);
           flag = pc["p_flag"].Value.ToString();
           oda.Close();

           if (flag != "0")
           {
               //取报错信息
               ErrorBF errorBF = new ErrorBF();
               errorBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
           }
       }

       /// <summary>
       /// 删除试管系统
       /// </summary>
       /// <param name="bean"></param>
       /// <param name="errString"></param>
       /// <param name="workID"></param>
       public void Delete(Cx_tube_clour_typeBE bean, ref string errString, int workID)
       {
           string flag = "0";
           QueryParameterCollection pc = new QueryParameterCollection();
           // Only the id is sent. All other bean fields are ignored by a delete.
           pc.Add("p_tube_clour_type_id", bean.Tube_clour_type_id, DbType.Int32);
           pc.Add("p_flag", flag, DbType.String);
           pc["p_flag"].Direction = ParameterDirection.Output;
           pc["p_flag"].Size = 100;

           oda.Open();
           int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_cx_tube_clour_type", pc);
           flag = pc["p_flag"].Value.ToString();
           oda.Close();

           if (flag != "0")
           {
               //取报错信息
               ErrorBF errorBF = new ErrorBF();
               errorBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
           }
       }

       /// <summary>
       /// 获得试管系统的所有值
       /// </summary>
       /// <returns></returns>
       public DataTable GetAll()
       {
           // Besides the table's own columns, the view supplies use_state_name and the creator and
           // modifier names. No ORDER BY is given, so row order is whatever the database returns.
           string sql = "select  tube_clour_type_id , create_by , modify_by , use_state_id , tube_clour_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time, use_state_name,create_by_name,modify_by_name  from v_cx_tube_clour_type";
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, sql);
           return ds.Tables[0];
       }

       /// <summary>
       /// 根据试管系统ID得到一条数据
       /// </summary>
       /// <param name="tube_clour_type_id"></param>
       /// <returns></returns>
       public DataTable GetDateByID(int tube_clour_type_id)
       {
           // The id is appended into the SQL text. An id with no matching row gives a table with
           // no rows.
           string sql = "select  tube_clour_type_id , create_by , modify_by , use_state_id , tube_clour_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time, use_state_name ,create_by_name,modify_by_name from v_cx_tube_clour_type where tube_clour_type_id = " + tube_clour_type_id;
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, sql);
           return ds.Tables[0];
       }

       /// <summary>
       /// 更改试管系统的自定义顺序
       /// </summary>
       /// <param name="id"></param>
       /// <param name="place"></param>
       /// <param name="workID"></param>
       /// <returns></returns>
       public bool UpDatePlace(int id,int place, int workID)
       {
           // Bypasses the stored procedures and writes the base table directly. For example, id 5,
           // place 3 and workID 12 produce "update cx_tube_clour_type set place = 3, modify_by =
           // 12 where tube_clour_type_id  = 5".
           string sql = "update cx_tube_clour_type set place = " + place  + ", modify_by = " + workID + " where tube_clour_type_id  = " + id;
           oda.Open();
           int intChange = oda.ExecuteNonQuery( sql);
           oda.Close();
           // Returns true only when exactly one row changed. Zero rows, meaning no such id, or
           // more than one row both give false.
           if (intChange == 1)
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
