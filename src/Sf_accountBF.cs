/*
 * Stores, changes and removes sf_account rows through Oracle stored procedures, and reads them
 * back with plain select text. Insert, UpDate and Delete follow the same path: they copy bean
 * fields into a parameter collection, add an output flag, open the connection, run the procedure,
 * read the flag and close. A flag other than "0" is passed to ErrorBF with workID so that
 * errString gets filled. GetAll and GetDateByID return the first table of a select. All methods
 * share the one data access object made in the constructor.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF{
public class Sf_accountBF{

 /// <summary>
 /// One connection object serves every method; the three write methods open and close it around
 /// each procedure call.
 /// </summary>
 Websharp.Data.OracleDataAccess oda;
 public Sf_accountBF(){
  oda=new Websharp.Data.OracleDataAccess();
 }

 public void Insert(CheckUpBE.Sf_accountBE bean, ref string errString,int workID)
 {
     // "0" is both the starting value and the success value, so only a value the procedure writes
     // back can mark an error.
     string flag = "0";
     QueryParameterCollection ps = new QueryParameterCollection();
     ps.Add("p_account_type_id", bean.Account_type_id, DbType.Int32);
     ps.Add("p_create_by", bean.Create_by, DbType.Int32);
     ps.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
     ps.Add("p_account_code", bean.Account_code, DbType.String);
     ps.Add("p_money", bean.Money, DbType.Decimal);
     ps.Add("p_pwd", bean.Pwd, DbType.String);
     ps.Add("p_memo", bean.Memo, DbType.String);
     ps.Add("p_flag", flag, DbType.String);
     // The flag must be an output parameter so the procedure can write its result code into it.
     ps["p_flag"].Direction = System.Data.ParameterDirection.Output;
     // Output string parameters need a size, and 100 characters is the room left for the returned
     // code.
     ps["p_flag"].Size = 100;

     oda.Open();
     int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_sf_account", ps);
     // The value can only be read after the procedure has run, which is why this follows
     // ExecuteNonQuery.
     flag = ps["p_flag"].Value.ToString();
     oda.Close();

     // On success errString keeps whatever the caller passed in; otherwise ErrorBF turns the code
     // into a message using workID.
     if (flag != "0")
     {
         ErrorBF error = new ErrorBF();
         error.GetErrStrByCode(flag.ToString(),ref errString,workID);
     }
 }
 /// <summary>
 /// Unlike Insert, this passes the row key, modify_by, place and modify_time, so the bean needs
 /// those fields set.
 /// </summary>
 public void UpDate(CheckUpBE.Sf_accountBE bean, ref string errString,int workID)
 {
     string flag = "0";
     QueryParameterCollection ps = new QueryParameterCollection();
     ps.Add("p_account_id", bean.Account_id, DbType.Int32);
     ps.Add("p_account_type_id", bean.Account_type_id, DbType.Int32);
     ps.Add("p_modify_by", bean.Modify_by, DbType.Int32);
     ps.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
     ps.Add("p_account_code", bean.Account_code, DbType.String);
     ps.Add("p_money", bean.Money, DbType.Decimal);
     ps.Add("p_pwd", bean.Pwd, DbType.String);
     ps.Add("p_memo", bean.Memo, DbType.String);
     ps.Add("p_place", bean.Place, DbType.Int32);
     ps.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
     ps.Add("p_flag", flag, DbType.String);
     ps["p_flag"].Direction = System.Data.ParameterDirection.Output;
     ps["p_flag"].Size = 100;

     oda.Open();
     int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_sf_account", ps);
     flag = ps["p_flag"].Value.ToString();
     oda.Close();

     if (flag != "0")
     {
         ErrorBF error = new ErrorBF();
         error.GetErrStrByCode(flag.ToString(), ref errString, workID);
     }
 }
 public void Delete(CheckUpBE.Sf_accountBE bean, ref string errString,int workID)
 {
     string flag = "0";
     QueryParameterCollection ps = new QueryParameterCollection();
     // The key is the only input; the other bean fields are ignored.
     ps.Add("p_account_id", bean.Account_id, DbType.Int32);
     ps.Add("p_flag", flag, DbType.String);
     ps["p_flag"].Direction = System.Data.ParameterDirection.Output;
     ps["p_flag"].Size = 100;

     oda.Open();
     int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_sf_account", ps);
     flag = ps["p_flag"].Value.ToString();
     oda.Close();

     if (flag != "0")
     {
         ErrorBF error = new ErrorBF();
         error.GetErrStrByCode(flag.ToString(), ref errString, workID);
     }
 }
public DataTable GetAll(){
  string sql="select "
			+ "  account_id , "
			+ "  account_type_id , "
			+ "  create_by , "
			+ "  modify_by , "
			+ "  use_state_id , "
			+ "  account_code , "
			+ "  money , "
			+ "  pwd , "
			+ "  memo , "
			+ "  place , "
			+ "  create_time , "
			+ "  modify_time from sf_account";

  DataSet ds=new DataSet();
  ds=oda.ExecuteDataset(CommandType.Text,sql);
  // The select yields one result set, taken as the first table.
  return ds.Tables[0];
}
/// <summary>
/// The integer id is appended to the query text, so 42 gives "where account_id = 42"; only rows
/// with that key come back.
/// </summary>
public DataTable GetDateByID(int account_id){
  string sql="select "
			+ "  account_id , "
			+ "  account_type_id , "
			+ "  create_by , "
			+ "  modify_by , "
			+ "  use_state_id , "
			+ "  account_code , "
			+ "  money , "
			+ "  pwd , "
			+ "  memo , "
			+ "  place , "
			+ "  create_time , "
			+ "  modify_time "
			+ "  from sf_account"
            + " where account_id = "+ account_id;
  DataSet ds=new DataSet();
  ds=oda.ExecuteDataset(CommandType.Text,sql);
  return ds.Tables[0];
 }
}
}
