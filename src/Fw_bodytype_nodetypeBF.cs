/*
 * Maintains body node type records through three stored procedures and two plain SQL reads of the
 * fw_bodytype_nodetype table. Each write builds parameters from an Fw_bodytype_nodetypeBE, opens
 * the shared OracleDataAccess, runs its procedure, reads the p_flag output and closes the
 * connection. When the flag is not "0", the write hands the flag, errString and workID to
 * ErrorBF.GetErrStrByCode. Insert and UpDate send different sets of fields: only UpDate carries
 * the id and PLACE.
 */
using System;
using CheckUpBE;
using System.Data;
using Websharp.Data;


namespace CheckUpBF
{
     public class Fw_bodytype_nodetypeBF
    {
        /// <summary>
        /// Shared by every method of one instance. It is set in the constructor, so it exists
        /// before any method runs.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_bodytype_nodetypeBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一条记录
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(Fw_bodytype_nodetypeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Only the type name is sent. Neither an id nor Place goes to the insert
                  // procedure, so both are left to it.
                  qp.Add("p_typename",bean.Typename,System.Data.DbType.String);
                     qp.Add("p_flag", flag, DbType.String);
             // p_flag is the procedure's only way to report its outcome, and its Size of 100 caps
             // the returned text.
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_bodytype_nodetype",qp);
             // The value must be read before the check below. Any text other than "0", including
             // the empty string from a DBNull, counts as failure.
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
        public void UpDate(Fw_bodytype_nodetypeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Unlike Insert, UpDate finds the row by Bodynode_type_id and also rewrites
                  // Place.
                  qp.Add("p_bodynode_type_id",bean.Bodynode_type_id,System.Data.DbType.Int32);
                  qp.Add("p_typename",bean.Typename,System.Data.DbType.String);
                  qp.Add("p_place",bean.Place,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_bodytype_nodetype",qp);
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
        public void Delete(Fw_bodytype_nodetypeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qp = new QueryParameterCollection();
                  // Delete sends only the id, so the other bean fields do not need values.
                  qp.Add("p_bodynode_type_id",bean.Bodynode_type_id,System.Data.DbType.Int32);
                     qp.Add("p_flag", flag, DbType.String);
             qp["p_flag"].Direction = ParameterDirection.Output;
             qp["p_flag"].Size = 100;
            oda.Open();
            int nre = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_bodytype_nodetype",qp);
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
            // Reads the table itself rather than a view, so each row has exactly the three columns
            // listed.
            string sStrSql = @"select 
BODYNODE_TYPE_ID , TYPENAME , PLACE from fw_bodytype_nodetype";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            // An empty table yields a DataTable with these columns and no rows.
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据ID取到数据
        /// </summary>
        /// <param name="bodynode_type_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int bodynode_type_id)
        {
            // The int id is added to the text, so 3 gives "where BODYNODE_TYPE_ID = 3". An id with
            // no row gives an empty table.
            string sStrSql = @"select 
BODYNODE_TYPE_ID , TYPENAME , PLACE from fw_bodytype_nodetype
where BODYNODE_TYPE_ID = " + bodynode_type_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sStrSql);
            return ds.Tables[0];
        } 
    }
}
