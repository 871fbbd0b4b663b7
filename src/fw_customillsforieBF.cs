/*
 * Manages fw_customillsforie rows, which hold AUTOID, CUSTOMILLNAME, CUSTOMILLMS, CREATESTARTTIME
 * and CREATEENDTIME, and lists products for one of them. Insert, UpDate and Delete go through
 * stored procedures, check p_flag, and on any value other than "0" log the code with workID and
 * return the looked-up message in errString. The reads build SQL text from their int argument. The
 * three product queries join webhealth_dbm.product to webhealth_dbm.product_type on type_id. Two
 * of them also filter on whether fw_cusilltoproducts, as written by Fw_cusilltoproductsBF, has a
 * row with the given AUTOID naming that product.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;
namespace CheckUpBF
{
    public class Fw_customillsforieBF
    {
        #region init OracleDataAccess
        /// <summary>
        /// One data-access object shared by every method; the write methods open it only for the
        /// length of each procedure call.
        /// </summary>
        OracleDataAccess oda;
        public Fw_customillsforieBF()
        {
            oda = new OracleDataAccess();
        }
        #endregion

        #region method of add
        ///增加fw_customillsforie表数据方法
		public void Insert(Fw_customillsforieBE bean, ref string errString, int workID)
        {
			// Seeds the output binding; after the call it holds the procedure's code, and only "0"
			// is treated as success.
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
			// Insert binds no Autoid, and both time fields go as DbType.String, so they reach the
			// procedure in whatever text form the bean holds.
			QPC.Add("p_customillname", bean.Customillname, DbType.String);
			QPC.Add("p_customillms", bean.Customillms, DbType.String);
			QPC.Add("p_createstarttime", bean.Createstarttime, DbType.String);
			QPC.Add("p_createendtime", bean.Createendtime, DbType.String);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_customillsforie", QPC);
            // Read after ExecuteNonQuery, because the procedure fills the output only when it
            // runs.
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            // A "0" leaves errString as the caller passed it; any other code, such as "4", is sent
            // to the logging procedure, whose message then overwrites errString.
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id",workID, DbType.Int32);
                // The caller's errString is the starting value, but as an Output parameter of size
                // 300 it is replaced by the procedure's message.
                QPC1["p_error_String"].Direction = ParameterDirection.Output;
                QPC1["p_error_String"].Size = 300; 
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC1);
                oda.Close();
                errString = QPC1["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region method of updata
        ///修改fw_customillsforie表数据方法
		public void UpDate(Fw_customillsforieBE bean, ref string errString, int workID)
        {
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            // UpDate sends Autoid together with all four text fields; Delete sends Autoid alone.
            QPC.Add("p_autoid", bean.Autoid, DbType.Int32);
			QPC.Add("p_customillname", bean.Customillname, DbType.String);
			QPC.Add("p_customillms", bean.Customillms, DbType.String);
			QPC.Add("p_createstarttime", bean.Createstarttime, DbType.String);
			QPC.Add("p_createendtime", bean.Createendtime, DbType.String);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_customillsforie", QPC);
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id",workID, DbType.Int32);
                QPC1["p_error_String"].Direction = ParameterDirection.Output;
                QPC1["p_error_String"].Size = 300; 
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC1);
                oda.Close();
                errString = QPC1["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region methid of delete
        ///删除fw_customillsforie表数据方法
		public void Delete(Fw_customillsforieBE bean, ref string errString, int workID)
        {
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            QPC.Add("p_autoid", bean.Autoid, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_customillsforie", QPC);
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id",workID, DbType.Int32);
                QPC1["p_error_String"].Direction = ParameterDirection.Output;
                QPC1["p_error_String"].Size = 300; 
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC1);
                oda.Close();
                errString = QPC1["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region method of get all array
        ///获取全部fw_customillsforie表数据方法
		public DataTable GetAll()
        {
            string sql = "select " +
			" AUTOID ," +
			" CUSTOMILLNAME ," +
			" CUSTOMILLMS ," +
			" CREATESTARTTIME ," +
			" CREATEENDTIME" +
			" from fw_customillsforie";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region method of get single array
        ///通过autoid获取fw_customillsforie表数据方法
		public DataTable GetDateByID(int autoid)
        {
            // autoid is appended as a number, so GetDateByID(12) runs "... from fw_customillsforie
            // where AUTOID = 12".
            string sql = "select " +
			" AUTOID ," +
			" CUSTOMILLNAME ," +
			" CUSTOMILLMS ," +
			" CREATESTARTTIME ," +
			" CREATEENDTIME" +
			" from fw_customillsforie where AUTOID = " + autoid ;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region method of get for product select and no_select
        public DataTable GetAllProducts()
        {
            // An inner join on type_id, so each row carries its product's type_name, and a product
            // whose type_id has no product_type row is left out.
            string sql = @" select A.product_id,A.product_name,A.remark,B.type_id,B.type_name from webhealth_dbm.product A, webhealth_dbm.product_type B where a.type_id = b.type_id ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetSelectedProducts(int cusIll_Id)
        {
            // Adds an IN subquery on fw_cusilltoproducts: with cusIll_Id 3 and rows (AUTOID 3,
            // product 10) and (AUTOID 3, product 12), only products 10 and 12 come back, and only
            // if they pass the type join.
            string sql = @" select A.product_id,A.product_name,A.remark,B.type_id,B.type_name from webhealth_dbm.product A, webhealth_dbm.product_type B where a.type_id = b.type_id "
                            + " and A.product_id " + " in ( select Product_id from fw_cusilltoproducts where AUTOID=" + cusIll_Id +" ) ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetNoSelectedProducts(int cusIll_Id)
        {
            // The same join with NOT IN on the same subquery: for cusIll_Id 3 in the example above
            // it lists the joined products other than 10 and 12.
            string sql = @" select A.product_id,A.product_name,A.remark,B.type_id,B.type_name from webhealth_dbm.product A, webhealth_dbm.product_type B where a.type_id = b.type_id "
                            + " and A.product_id" + " not in ( select Product_id from fw_cusilltoproducts where AUTOID=" + cusIll_Id+" ) ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion
    }
}
