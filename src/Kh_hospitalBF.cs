/*
 * Writes and reads hospital rows. Insert and UpDate each build their own OracleDB, add OracleType
 * parameters, two of them Blob images, and run a procedure. On a non-"0" flag they set errString
 * to a fixed message. Delete instead uses the shared oda and the error-lookup procedure with
 * workID. The queries read kh_hospital, two of them joined to kh_area for AREA_NAME.
 */
#region Using directives

using System;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;

using Websharp.Data;
using CheckUpBE;

#endregion

namespace CheckUpBF
{
	public class Kh_hospitalBF
	{
	    /// <summary>
	    /// Shared by Delete and the three queries. Insert and UpDate go through OracleDB instead.
	    /// </summary>
	    private OracleDataAccess oda;
        public Kh_hospitalBF()
        {
            oda = new OracleDataAccess();
        }
		
		/// <summary>
		/// A new OracleDB is made on every call. Parameters are added by name with SetParameters,
		/// and p_flag is then adjusted through db.OracleCmd.Parameters.
		/// </summary>
		public void Insert(Kh_hospitalBE bean, ref string errString, int workID )
		{
			string flag = "0";

            OracleDB db = new OracleDB();

			db.SetParameters("p_area_id", bean.Area_id, OracleType.Int32); 

			db.SetParameters("p_hospital_code", bean.Hospital_code, OracleType.VarChar); 

			db.SetParameters("p_hospital_name", bean.Hospital_name, OracleType.VarChar); 

			// Logo and Hopital_picture are sent as Blob parameters.
			db.SetParameters("p_logo", bean.Logo, OracleType.Blob); 

			db.SetParameters("p_hopital_picture", bean.Hopital_picture, OracleType.Blob); 

			db.SetParameters("p_address", bean.Address, OracleType.VarChar); 

			db.SetParameters("p_tjphone", bean.Tjphone, OracleType.VarChar); 

			db.SetParameters("p_zjphone", bean.Zjphone, OracleType.VarChar); 

			db.SetParameters("p_healphone", bean.Healphone, OracleType.VarChar); 

			db.SetParameters("p_fax", bean.Fax, OracleType.VarChar);

			db.SetParameters("p_memo", bean.Memo, OracleType.VarChar);
            

			db.SetParameters("p_flag", flag, OracleType.VarChar);

			// Direction and Size can only be set once SetParameters has added p_flag to the
			// command's collection, which is why these lines follow it.
			db.OracleCmd.Parameters["p_flag"].Direction = ParameterDirection.Output;
			
			db.OracleCmd.Parameters["p_flag"].Size = 100;

			db.ExecuteParaProcedure("ins_kh_hospital");

			flag = db.OracleCmd.Parameters["p_flag"].Value.ToString();

			// Unlike Delete, no second procedure runs here. errString is simply set to a fixed
			// failure message.
			if(flag != "0")
			{
                errString = "保存失败！";
			}
		}
		public void UpDate(Kh_hospitalBE bean, ref string errString, int workID )
		{
			string flag = "0";

            OracleDB db = new OracleDB();

			db.SetParameters("p_area_id", bean.Area_id, OracleType.Int32); 

			// p_Hospital_id selects the row to change. Apart from it the parameter list matches
			// Insert.
			db.SetParameters("p_Hospital_id", bean.Hospital_id, OracleType.Int32); 

			db.SetParameters("p_hospital_code", bean.Hospital_code, OracleType.VarChar); 

			db.SetParameters("p_hospital_name", bean.Hospital_name, OracleType.VarChar); 

			db.SetParameters("p_logo", bean.Logo, OracleType.Blob); 

			db.SetParameters("p_hopital_picture", bean.Hopital_picture, OracleType.Blob); 

			db.SetParameters("p_address", bean.Address, OracleType.VarChar); 

			db.SetParameters("p_tjphone", bean.Tjphone, OracleType.VarChar); 

			db.SetParameters("p_zjphone", bean.Zjphone, OracleType.VarChar); 

			db.SetParameters("p_healphone", bean.Healphone, OracleType.VarChar); 

			db.SetParameters("p_fax", bean.Fax, OracleType.VarChar);

			db.SetParameters("p_memo", bean.Memo, OracleType.VarChar);
            

			db.SetParameters("p_flag", flag, OracleType.VarChar);

			db.OracleCmd.Parameters["p_flag"].Direction = ParameterDirection.Output;
			
			db.OracleCmd.Parameters["p_flag"].Size = 100;

            db.ExecuteParaProcedure("upd_kh_hospital");
			flag = db.OracleCmd.Parameters["p_flag"].Value.ToString();

			// A failing flag sets errString to a fixed message different from Insert's, and workID
			// is not sent anywhere.
			if(flag != "0")
			{
                errString = "修改失败！";
			}
		}
		/// <summary>
		/// Follows the oda pattern with an output flag. A non-"0" flag sends the flag, errString
		/// and workID to the lookup procedure, whose output replaces errString.
		/// </summary>
		public void Delete(Kh_hospitalBE bean, ref string errString, int workID )
		{
			string flag = "0";
			QueryParameterCollection parameters = new QueryParameterCollection();
			parameters.Add("p_hospital_id", bean.Hospital_id,DbType.Int32);
			parameters.Add("p_flag", flag,DbType.String);

			parameters["p_flag"].Direction = ParameterDirection.Output;

			parameters["p_flag"].Size = 100;      //输出参数大小

            oda.Open();

			int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_hospital", parameters);
			flag = parameters["p_flag"].Value.ToString();

            oda.Close();
			if(flag != "0")
			{
				QueryParameterCollection parameters1 = new QueryParameterCollection();
                parameters1.Add("p_error_code", flag, DbType.String);

				parameters1.Add("p_error_String", errString, DbType.String);

				parameters1.Add("p_worker_id", workID, DbType.Int32);

				parameters1["p_error_String"].Direction = ParameterDirection.Output;

				parameters1["p_error_String"].Size = 300;      //输出参数大小

				oda.Open();

				oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parameters1);

				oda.Close();
				errString = parameters1["p_error_String"].Value.ToString();
			}
		}
		/// <summary>
		/// The inner join on area_id leaves out any hospital with no matching kh_area row. area_id
		/// is qualified because both tables have it, and pym and MEMO are qualified the same way.
		/// Rows come ordered by hospital_id.
		/// </summary>
		public DataTable GetAll()
		{
			string sql = 
                       "select "
					+ "  hospital_id "
					+ ", kh_hospital.area_id "
					+ ", hospital_code "
					+ ", hospital_name "
					+ ", kh_hospital.pym "
					+ ", logo "
					+ ", hopital_picture,ADDRESS,TJPHONE,ZJPHONE,HEALPHONE,kh_hospital.MEMO,FAX ,AREA_NAME from kh_hospital,kh_area where kh_area.area_id=kh_hospital.area_id order by hospital_id";
			   DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
		}
		/// <summary>
		/// Uses no join, so every hospital row is returned, with four columns ordered by
		/// hospital_id.
		/// </summary>
		public DataTable GetHospitalInfo()
		{
			string sql = 
                       "select t.hospital_id,t.area_id,t.hospital_code,t.hospital_name from  kh_hospital t order by t.hospital_id";
			   DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
		}
		/// <summary>
		/// Same join and columns as GetAll, plus an id filter and no ordering. GetDateByID(3)
		/// appends "and hospital_id = 3".
		/// </summary>
		public DataTable GetDateByID(int hospital_id)
		{
			string sql = 
                       "select "
					+ "  hospital_id "
					+ ", kh_hospital.area_id "
					+ ", hospital_code "
					+ ", hospital_name "
					+ ", kh_hospital.pym "
					+ ", logo "
					+ ", hopital_picture,ADDRESS,TJPHONE,ZJPHONE,HEALPHONE,kh_hospital.MEMO,FAX ,AREA_NAME from kh_hospital,kh_area where kh_area.area_id=kh_hospital.area_id  and hospital_id = " + hospital_id;
			DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
		}
	}
}
