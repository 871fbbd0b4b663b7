/*
 * Reads and writes rows of fw_cusilltoproducts, keyed by COMPORE_ID and holding an AUTOID and a
 * PRODUCT_ID. Insert, UpDate and Delete call the matching ins_, upd_ and del_ procedures and read
 * back p_flag. When p_flag is not "0", they fetch and log the error through
 * c_error_get_string_and_ins_log, returning its text in errString. The lookups and the pair delete
 * run SQL text built from int arguments. The rows kept here are what Fw_customillsforieBF reads to
 * split products into selected and not-selected lists for an AUTOID.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;
namespace CheckUpBF
{
    public class Fw_cusilltoproductsBF
    {
        #region init OracleDataAccess
        /// <summary>
        /// Shared by all methods; the write methods open and close it around each procedure call.
        /// </summary>
        OracleDataAccess oda;
        public Fw_cusilltoproductsBF()
        {
            oda = new OracleDataAccess();
        }
        #endregion

        #region method of add
        ///增加fw_cusilltoproducts表数据方法
		public void Insert(Fw_cusilltoproductsBE bean, ref string errString, int workID)
        {
			// Starts as "0" only to seed p_flag; afterwards it holds the procedure's code.
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            QPC.Add("p_autoid", bean.Autoid, DbType.Int32);
			QPC.Add("p_product_id", bean.Product_id, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_cusilltoproducts", QPC);
            // Must come after ExecuteNonQuery, because the output value exists only once the
            // procedure has run.
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            // "0" means success and leaves errString as passed in; any other code, for example
            // "2", sends that code and workID to the logging procedure.
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id",workID, DbType.Int32);
                // Marked Output with room for 300 characters, so the message the procedure writes
                // replaces whatever errString held on entry.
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
        ///修改fw_cusilltoproducts表数据方法
		public void UpDate(Fw_cusilltoproductsBE bean, ref string errString, int workID)
        {
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            // Compore_id is sent by UpDate and Delete; Insert sends only AUTOID and PRODUCT_ID.
            QPC.Add("p_compore_id", bean.Compore_id, DbType.Int32);
            QPC.Add("p_autoid", bean.Autoid, DbType.Int32);
			QPC.Add("p_product_id", bean.Product_id, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_cusilltoproducts", QPC);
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
        ///删除fw_cusilltoproducts表数据方法
		public void Delete(Fw_cusilltoproductsBE bean, ref string errString, int workID)
        {
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            // Only Compore_id is bound; the bean's AUTOID and PRODUCT_ID are not sent.
            QPC.Add("p_compore_id", bean.Compore_id, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_cusilltoproducts", QPC);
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
        ///获取全部fw_cusilltoproducts表数据方法
		public DataTable GetAll()
        {
            string sql = "select " +
			" COMPORE_ID ," +
			" AUTOID ," +
			" PRODUCT_ID" +
			" from fw_cusilltoproducts";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region method of get single array
        ///通过compore_id获取fw_cusilltoproducts表数据方法
		public DataTable GetDateByID(int compore_id)
        {
            // The int becomes part of the text, so GetDateByID(6) runs "... where COMPORE_ID = 6".
            string sql = "select " +
			" COMPORE_ID ," +
			" AUTOID ," +
			" PRODUCT_ID" +
			" from fw_cusilltoproducts where COMPORE_ID = " + compore_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region method of delete by cusIll_Id and products_Id
        public void DeleteByCusIllProdutsId(int cusill_Id, int productsId)
        {
            // Removes every row that pairs the given AUTOID with the given product in one
            // statement, with no flag or error logging. For (3, 10) it runs "delete from
            // fw_cusilltoproducts where autoid = 3 and product_id= 10", which drops product 10
            // from GetSelectedProducts(3) in Fw_customillsforieBF.
            string sql = " delete from fw_cusilltoproducts where autoid = " + cusill_Id + " and product_id= " + productsId + " ";
            oda.Open();
            int num = oda.ExecuteNonQuery(sql);
            oda.Close();
        }
        #endregion
    }
}
