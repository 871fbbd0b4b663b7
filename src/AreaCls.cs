/*
 * Keeps a dictionary of provinces, cities and areas in an Oracle database, with all static methods
 * sharing one OracleDataAccess field. Each method creates that object if it is null and opens its
 * connection if it is closed. The two insert methods then call a stored procedure, read back a
 * p_flag output and show a message box when the flag is "1". They close the connection afterwards.
 * The three lookup methods run SQL text, return the first result table and leave the connection
 * open. GetNation goes through QueryBF instead.
 */
using System;
using System.Linq;
using System.Data;

using Websharp.Data;
using CheckUpBE;
using CheckUpBF;
using LogHelper;
using CommonAccess;
using System.Windows.Forms;


namespace CheckUpBF
{
    #region 地区字典
    public class AreaCls
    {
        /// <summary>
        /// Shared by every static method. Each new instance replaces it, and any method creates it
        /// here if it is still null.
        /// </summary>
        private static OracleDataAccess oda;

        public AreaCls()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Calls ins_fw_kh_city and returns nothing, so a caller learns of a duplicate city code
        /// only through the message box shown when p_flag comes back as "1".
        /// </summary>
        public static void InsertCitys(
            string city_code,
            string city_name,
            string Province_Id,
            string Province_Name,
            string Province_Place)
        {
            string strHashCode;
            strHashCode = "0";
            QueryParameterCollection queryParams = new QueryParameterCollection();
            queryParams.Add("p_city_code", city_code, DbType.String);
            queryParams.Add("p_city_name", city_name, DbType.String);
            queryParams.Add("p_key", Province_Id, DbType.String);
            queryParams.Add("p_memo", Province_Name, DbType.String);
            queryParams.Add("p_provinceplace", Province_Place, DbType.Int32);
            queryParams.Add("p_flag", strHashCode, DbType.String);
            // Marking p_flag as output lets its value be read after the call, and the size
            // reserves room for the returned string.
            queryParams["p_flag"].Direction = ParameterDirection.Output;
            queryParams["p_flag"].Size = 100;
            if (oda == null)
            {
                oda = new OracleDataAccess();
            }
            #region open connection
            // Open is called only when the state is Closed, so an already open connection is
            // reused as is.
            if (oda.DbConnection.State == ConnectionState.Closed)
            {
                oda.Open();
            }
            #endregion open connect
            int RecordCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_kh_city", queryParams);
            // The output value is filled only once the procedure has run, so it must be read after
            // ExecuteNonQuery. Trim makes a padded "1 " still count as a duplicate.
            strHashCode = queryParams["p_flag"].Value.ToString();
            // Closing here means the next call reopens the connection through the state check.
            oda.Close();
            if (strHashCode.Trim() == "1")
            {
                MessageBox.Show("城市编码已经存在，请确认！");
            }
        }

        /// <summary>
        /// Follows the same flow as InsertCitys but calls ins_fw_kh_area, where a p_flag of "1"
        /// means the area code already exists.
        /// </summary>
        public static void InsertAreas(string city_id, string area_code, string area_name)
        {
            string strHashCode = "0";
            QueryParameterCollection queryParams = new QueryParameterCollection();
            queryParams.Add("p_city_id", city_id, DbType.String);
            queryParams.Add("p_area_code", area_code, DbType.String);
            queryParams.Add("p_area_name", area_name, DbType.String);
            queryParams.Add("p_flag", strHashCode, DbType.String);
            queryParams["p_flag"].Direction = ParameterDirection.Output;
            queryParams["p_flag"].Size = 100;
            if (oda == null)
            {
                oda = new OracleDataAccess();
            }
            #region open connection
            if (oda.DbConnection.State == ConnectionState.Closed)
            {
                oda.Open();
            }
            #endregion open connect
            int RecordCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_kh_area", queryParams);
            strHashCode = queryParams["p_flag"].Value.ToString();
            oda.Close();
            if (strHashCode.Trim() == "1")
            {
                MessageBox.Show("区域编码已经存在，请确认！");
            }
            
        }

        public static DataTable GetProvince()
        {
            // kh_city repeats the province key, memo and place on every city row, so distinct
            // leaves one row per province, ordered by provinceplace.
            string strSql = " select distinct  key as province_Id ,memo as province_Name,provinceplace from kh_city order by provinceplace ";
            DataSet ds = new DataSet();
            if (oda == null)
            {
                oda = new OracleDataAccess();
            }
            if (oda.DbConnection.State == ConnectionState.Closed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        public static DataTable GetCity(string province_id)
        {
            // Filters on key, the column InsertCitys fills from Province_Id, so a province_Id
            // taken from GetProvince can be passed in here.
            string strSql = " select City_Code,City_Name from kh_city where key=:p_key  order by palce  ";
            QueryParameterCollection queryParams = new QueryParameterCollection();
            queryParams.Add("p_key", province_id, DbType.String);
            DataSet ds = new DataSet();
            if (oda == null)
            {
                oda = new OracleDataAccess();
            }
            if (oda.DbConnection.State == ConnectionState.Closed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParams);
            return ds.Tables[0];
        }

        public static DataTable GetArea(string city_code)
        {
            // Reads the v_fw_area view and binds city_code as :p_city_code, so the value is sent
            // as a parameter rather than joined into the text.
            string strSql = " select Area_id,Area_Name from v_fw_area where city_code=:p_city_code order by palce ";
            QueryParameterCollection queryParams = new QueryParameterCollection();
            queryParams.Add("p_city_code", city_code, DbType.String);
            DataSet ds = new DataSet();
            if (oda == null)
            {
                oda = new OracleDataAccess();
            }
            if (oda.DbConnection.State == ConnectionState.Closed)
            {
                oda.Open();
            }
            ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParams);
            return ds.Tables[0];
        }



        public static DataTable GetNation()
        {
            QueryBF queryBF = new QueryBF();
            // Goes through QueryBF, so it neither uses nor opens the shared oda connection.
            return queryBF.GetTable("select * from v_fendavio_fw_nation");
        }

    }
    #endregion
}
