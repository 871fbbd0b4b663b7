/*
 * Reads and writes body type records. Insert, UpDate and Delete each put the fields of an
 * Fw_bodytypeBE into the parameters of one stored procedure and read back a status string. GetAll
 * and GetDateByID run SQL text against the Vfw_bodytype view. All methods share the
 * OracleDataAccess made in the constructor, and each write opens it before its procedure call and
 * closes it after reading the status. A status other than "0" goes, with the caller's workID, to
 * ErrorBF.GetErrStrByCode, which gets errString by reference. On "0", errString is left as the
 * caller passed it.
 */
using System;
using CheckUpBE;
using System.Data;
using Websharp.Data;


namespace CheckUpBF
{
    public class Fw_bodytypeBF
    {
        /// <summary>
        /// Made once per instance and reused by every method of that instance.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_bodytypeBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(Fw_bodytypeBE bean, ref string errString, int workID)
        {
            // Holds the procedure's status. "0" is both the start value and the only value the
            // check below treats as success. No bodytype id is sent, so the new row's key is left
            // to the procedure.
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
             qp.Add("p_bodynode_type_id",bean.Bodynode_type_id,System.Data.DbType.Int32);
                  qp.Add("p_bodytype_name",bean.Bodytype_name,System.Data.DbType.String);
                  qp.Add("p_father",bean.Father,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             // The status comes back only through this output parameter. A string output parameter
             // needs a Size so the provider can allot room for the returned text, and 100 is the
             // most it will hold.
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_bodytype",qp);
             // Read after the call. A DBNull result becomes an empty string, which differs from
             // "0" and so takes the error path.
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }

        /// <summary>
        /// 修改一条记录
        /// </summary>
        /// <param name="bean"></param>
        public void UpDate(Fw_bodytypeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Bodytype_id picks the row to change, and the other three fields give its new
                  // values.
                  qp.Add("p_bodytype_id",bean.Bodytype_id,System.Data.DbType.Int32);
                  qp.Add("p_bodynode_type_id",bean.Bodynode_type_id,System.Data.DbType.Int32);
                  qp.Add("p_bodytype_name",bean.Bodytype_name,System.Data.DbType.String);
                  qp.Add("p_father",bean.Father,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_bodytype",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }
        /// <summary>
        /// 删除一条信息
        /// </summary>
        /// <param name="bean"></param>
        public void Delete(Fw_bodytypeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Only Bodytype_id is sent; the rest of the bean plays no part in the delete.
                  qp.Add("p_bodytype_id",bean.Bodytype_id,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_bodytype",qp);
             flag = qp["p_flag"].Value.ToString();
             oda.Close();
             if (flag != "0")
             {
                 ErrorBF errBF = new ErrorBF();
                 errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
             }
        }
        /// <summary>
        /// 取到所有数据
        /// </summary>
        public DataTable GetAll()
        {
            // TYPENAME comes from the view; no write method in this class sends it.
            string sStrSql = @"select  BODYTYPE_ID,BODYTYPE_NAME,FATHER,TYPENAME,BODYNODE_TYPE_ID from Vfw_bodytype";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            // The first table of the DataSet holds the query result, and it has no rows when the
            // view is empty.
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据ID取到数据
        /// </summary>
        /// <param name="bodytype_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int bodytype_id)
        {
            // The int id is added to the text, so 12 gives "where BODYTYPE_ID = 12". An id with no
            // row returns an empty table.
            string sStrSql = @"select  BODYTYPE_ID,BODYTYPE_NAME,FATHER,TYPENAME,BODYNODE_TYPE_ID from Vfw_bodytype "
    +" where BODYTYPE_ID = " + bodytype_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        } 
    }
}
