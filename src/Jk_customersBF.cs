/*
 * Creates, updates, deletes and reads customer records in an Oracle database through one shared
 * OracleDataAccess instance. Writes go through the stored procedures ins_jk_customers,
 * upd_jk_customers and del_jk_customers, which report success as an output flag of "0". Any other
 * flag is turned into text by a second call to c_error_get_string_and_ins_log, and that text lands
 * in the caller's errString. Reads select from the VJK_CUSTOMERS view by id, by code, by a
 * caller-supplied filter, or all rows ordered by PLACE. UpDatePlace writes PLACE straight to the
 * jk_customers table.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
namespace CheckUpBF
{
  public   class Jk_customersBF
    {
      /// <summary>
      /// One connection helper is reused by every method. Each write opens it just before its call
      /// and closes it right after.
      /// </summary>
      private OracleDataAccess oda;
      public Jk_customersBF()
      {
          oda = new OracleDataAccess();
      }
      /// <summary>
      /// [新增客户Insert]
      /// </summary>
      public int Insert(Jk_customersBE bean, ref string errString, int workID)
      {
          // Returns the new customer id from p_newCid when the flag is "0". Returns 0 for any
          // other flag, and errString then holds the looked-up message.
          string flag = "0";
          string new_cid = "0";
          QueryParameterCollection parameters = new QueryParameterCollection();
              parameters.Add("p_per_sortcls_id", bean.Per_sortcls_id, DbType.Int32);
              parameters.Add("p_sex_id", bean.Sex_id, DbType.Int32);
              parameters.Add("p_cus_type_id", bean.Jk_cus_type_id, DbType.Int32);
              parameters.Add("p_cus_code", bean.Cus_code, DbType.String);
              parameters.Add("p_cus_name", bean.Cus_name, DbType.String);
              parameters.Add("p_birthday", bean.Birthday, DbType.DateTime);		
              parameters.Add("p_id_card", bean.Id_card, DbType.String);		
              parameters.Add("p_phone", bean.Phone, DbType.String);		
              parameters.Add("p_mobile", bean.Mobile, DbType.String);		
              parameters.Add("p_email", bean.Email, DbType.String);		
              parameters.Add("p_qq", bean.Qq, DbType.String);		
              parameters.Add("p_address", bean.Address, DbType.String);		
              parameters.Add("p_memo", bean.Memo, DbType.String);		
              parameters.Add("p_create_by_id", bean.Create_by_id, DbType.String);
              parameters.Add("p_use_flag", bean.Use_flag, DbType.Int32);
              parameters.Add("p_flag", flag, DbType.String);
              // p_newCid is also an output string, so the id comes back as text and is converted
              // only after the flag check.
              parameters.Add("p_newCid", new_cid, DbType.String);
              parameters["p_flag"].Direction = ParameterDirection.Output;
              parameters["p_newCid"].Direction = ParameterDirection.Output;
              // Output string parameters need an explicit Size so the provider reserves room for
              // the returned text; both get 100.
              parameters["p_flag"].Size = 100;
              parameters["p_newCid"].Size = 100;
              oda.Open();
              int val = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jk_customers", parameters);
              flag = parameters["p_flag"].Value.ToString();
              new_cid = parameters["p_newCid"].Value.ToString();
              oda.Close();
              // On a non-zero flag, the code and the worker id go to
              // c_error_get_string_and_ins_log, which fills p_error_String with up to 300
              // characters. The caller's errString is bound only as that output's starting value.
              if (flag != "0")
              {
                  string zErrString;
                  QueryParameterCollection erro;
                  erro = new QueryParameterCollection();
                  erro.Add("p_error_code", flag, DbType.String);
                  erro.Add("p_error_String", errString, DbType.String);
                  erro.Add("p_worker_id", workID, DbType.Int32);
                  erro["p_error_String"].Direction = ParameterDirection.Output;
                  erro["p_error_String"].Size = 300;
                  // The connection was closed after the insert, so it is opened again for the
                  // error lookup and closed before the text is read.
                  oda.Open();
                  oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", erro);
                  oda.Close();
                  zErrString = erro["p_error_String"].Value.ToString();
                  errString = zErrString;
                  // A return of 0 marks failure, and the reason is in errString.
                  return 0;
              }
              else
              {
                  // For example, a flag of "0" with an id string of "42" returns 42. A non-numeric
                  // id string would make Convert.ToInt32 throw a FormatException.
                  return Convert.ToInt32(new_cid);
              }
          }

      /// <summary>
      /// [更新客户信息UpDate]
      /// </summary>
      public void UpDate(Jk_customersBE bean, ref string errString, int workID)
      {
          // Sends Cus_id, Pym and the other editable fields to upd_jk_customers, which finds the
          // row by p_cus_id. There is no return value, so success shows only through errString,
          // which stays unchanged when the flag is "0".
          string flag = "0";
          QueryParameterCollection parameters = new QueryParameterCollection();
              parameters.Add("p_cus_id", bean.Cus_id, DbType.Int32);
              parameters.Add("p_per_sortcls_id", bean.Per_sortcls_id, DbType.Int32);
              parameters.Add("p_sex_id", bean.Sex_id, DbType.Int32);
              parameters.Add("p_cus_type_id", bean.Jk_cus_type_id, DbType.Int32);
              parameters.Add("p_cus_code", bean.Cus_code, DbType.String);
              parameters.Add("p_cus_name", bean.Cus_name, DbType.String);
              parameters.Add("p_birthday", bean.Birthday, DbType.DateTime);		
              parameters.Add("p_pym", bean.Pym, DbType.String);		
              parameters.Add("p_id_card", bean.Id_card, DbType.String);		
              parameters.Add("p_phone", bean.Phone, DbType.String);		
              parameters.Add("p_mobile", bean.Mobile, DbType.String);		
              parameters.Add("p_email", bean.Email, DbType.String);		
              parameters.Add("p_qq", bean.Qq, DbType.String);		
              parameters.Add("p_address", bean.Address, DbType.String);		
              parameters.Add("p_memo", bean.Memo, DbType.String);		
          parameters.Add("p_modify_by_id", bean.Modify_by_id, DbType.String);
          parameters.Add("p_use_flag", bean.Use_flag, DbType.Int32);
          parameters.Add("p_flag", flag, DbType.String);
          parameters["p_flag"].Direction = ParameterDirection.Output;
          parameters["p_flag"].Size = 100;
          oda.Open();
          int val = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jk_customers", parameters);
          flag = parameters["p_flag"].Value.ToString();
          oda.Close();
          // Same error lookup as in Insert: the code is turned into text by
          // c_error_get_string_and_ins_log and copied into errString.
          if (flag != "0")
          {
              string zErrString;
              QueryParameterCollection erro;
              erro = new QueryParameterCollection();
              erro.Add("p_error_code", flag, DbType.String);
              erro.Add("p_error_String", errString, DbType.String);
              erro.Add("p_worker_id", workID, DbType.Int32);
              erro["p_error_String"].Direction = ParameterDirection.Output;
              erro["p_error_String"].Size = 300;
              oda.Open();
              oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", erro);
              oda.Close();
              zErrString = erro["p_error_String"].Value.ToString();
              errString = zErrString;
          }
      }

      /// <summary>
      /// Removes the customer whose Cus_id is on the bean; no other bean field is read. As in
      /// UpDate, failure shows only through errString.
      /// </summary>
      public void Delete(Jk_customersBE bean, ref string errString, int workID)
      {
          string flag = "0";
          QueryParameterCollection parameters = new QueryParameterCollection();
          parameters.Add("p_cus_id", bean.Cus_id, DbType.Int32);
          parameters.Add("p_flag", flag, DbType.String);
          parameters["p_flag"].Direction = ParameterDirection.Output;
          parameters["p_flag"].Size = 100;
          oda.Open();
          int val = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jk_customers", parameters);
          flag = parameters["p_flag"].Value.ToString();
          oda.Close();
          if (flag != "0")
          {
              string zErrString;
              QueryParameterCollection erro;
              erro = new QueryParameterCollection();
              erro.Add("p_error_code", flag, DbType.String);
              erro.Add("p_error_String", errString, DbType.String);
              erro.Add("p_worker_id", workID, DbType.Int32);
              erro["p_error_String"].Direction = ParameterDirection.Output;
              erro["p_error_String"].Size = 300;
              oda.Open();
              oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", erro);
              oda.Close();
              zErrString = erro["p_error_String"].Value.ToString();
              errString = zErrString;
          }
      }

      /// <summary>
      /// [查询客户GetAll]
      /// </summary>
      public DataTable GetAll()
      {
          // Reads every row of VJK_CUSTOMERS ordered by PLACE, the column that UpDatePlace writes.
          string sql = " select  CUS_ID , PER_SORTCLS_ID , PER_SORTLCLS_NAME,  SEX_NAME, SEX_ID ,"
        + "JK_Cus_Type_id,Type_Name, CUS_CODE , CUS_NAME , BIRTHDAY , PYM , ID_CARD , PHONE , MOBILE , EMAIL , QQ "
        + ", ADDRESS , PLACE , MEMO , CREATE_TIME , MODIFY_TIME , CREATE_BY_ID ,  MODIFY_BY_ID , USE_FLAG from VJK_CUSTOMERS "
        + "order by PLACE ";
          //仅有顺序，无WHERE限制条件
          DataSet ds = new DataSet();
          // The reads make no Open or Close calls around ExecuteDataset, and only Tables[0] of the
          // result is returned.
          ds = oda.ExecuteDataset(CommandType.Text, sql);
          return ds.Tables[0];
      }

      /// <summary>
      /// 根据客户ID GetDateByID
      /// </summary>
      public System.Data.DataTable GetDateByID(int cus_id)
      {
          // The integer id is concatenated into the SQL, so an id of 15 gives "where CUS_ID = 15".
          // An id with no matching row returns a table with columns and no rows.
          string sql = " select  CUS_ID , PER_SORTCLS_ID , PER_SORTLCLS_NAME,  SEX_NAME, SEX_ID ,JK_Cus_Type_id,Type_Name, CUS_CODE , CUS_NAME , BIRTHDAY , PYM , ID_CARD , PHONE , MOBILE , EMAIL , QQ , ADDRESS , PLACE , MEMO , CREATE_TIME , MODIFY_TIME , CREATE_BY_ID ,  MODIFY_BY_ID , USE_FLAG from VJK_CUSTOMERS where CUS_ID = " + cus_id ;
          DataSet ds = new DataSet();
          ds = oda.ExecuteDataset(CommandType.Text, sql);
          return ds.Tables[0];
      }
         /// <summary>
      /// 根据客户编写 GetDateByCode
      /// </summary>
      public System.Data.DataTable GetDateByCode(string cus_ccode)
      {
          // Uses the same column list as GetAll, matched on CUS_CODE through the bound parameter
          // :p_cus_code and ordered by PLACE. Customers sharing one code come back as several
          // rows.
          string sql = " select  CUS_ID , PER_SORTCLS_ID , PER_SORTLCLS_NAME,  SEX_NAME, SEX_ID , JK_Cus_Type_id,Type_Name,CUS_CODE , CUS_NAME , BIRTHDAY , PYM , ID_CARD , PHONE , MOBILE , EMAIL , QQ , "+
                       " ADDRESS , PLACE , MEMO , CREATE_TIME , MODIFY_TIME , CREATE_BY_ID ,  MODIFY_BY_ID , USE_FLAG from VJK_CUSTOMERS where CUS_CODE = :p_cus_code order by PLACE ";
          QueryParameterCollection parameters = new QueryParameterCollection();
          // A null code is sent as an empty string, not as a null reference.
          parameters.Add("p_cus_code", cus_ccode ?? string.Empty, DbType.String);
          DataSet ds = new DataSet();
          ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);
          return ds.Tables[0];
      }

      /// <summary>
      /// 修改顺序
      /// </summary>
      public bool  UpDatePlace(int id, int  place, int workID)
      {
          // Builds the statement from the three integers. For id 5, place 3 and workID 7 it gives
          // "update jk_customers set place = 3, modify_by_id = 7 where CUS_ID  = 5". This path
          // uses neither the stored procedures nor the view.
          string sql = "update jk_customers set place = " + place+ ", modify_by_id = " + workID+" where CUS_ID  = "+id;
          oda.Open();
          int i = oda.ExecuteNonQuery(sql);
          oda.Close();
          // Returns true only when exactly one row changed. An unknown id (0 rows) or several
          // matching rows both give false.
          if (i == 1)
          {
              return true;
          }
          else
          {
              return false;
          }
      }

      /// <summary>
      /// 根据字符过滤，GetDaGetDateBySte
      /// </summary>
      public System.Data.DataTable GetDateByStr(string sqlstr)
      {
          // sqlstr is appended after "where 1 =1 ", so it must begin with a connector such as "
          // and USE_FLAG = 1", and an empty string returns all rows. This query adds eval type and
          // group columns that the other reads lack, and it has no ORDER BY.
          string sql = " select  CUS_ID , PER_SORTCLS_ID , PER_SORTLCLS_NAME,  SEX_NAME, SEX_ID , JK_Cus_Type_id,Type_Name,CUS_CODE , CUS_NAME , BIRTHDAY , PYM , ID_CARD , PHONE , MOBILE , EMAIL , QQ , " +
                       " ADDRESS , PLACE , MEMO , CREATE_TIME , MODIFY_TIME , CREATE_BY_ID ,  MODIFY_BY_ID , USE_FLAG,eval_type_id,eval_type_name,GROUP_ID,GROUP_NAME from VJK_CUSTOMERS where 1 =1 "+ sqlstr;
          
          DataSet ds = new DataSet();
          ds = oda.ExecuteDataset(CommandType.Text, sql);
          return ds.Tables[0];
      }
    }
}
