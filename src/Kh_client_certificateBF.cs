/*
 * Manages certificate records kept for clients; each record pairs a client id (cid) with a
 * certificate type and a certificate code. Insert, UpDate and Delete send bean fields to the ins_,
 * upd_ and del_kh_client_certificate procedures and read an output p_flag, passing any value other
 * than "0" to ErrorBF with workID to fill errString. Reads query the view v_kh_client_certificate
 * through QueryBF: every row, one certificate by its id, or all certificates of one client by cid.
 * UpDatePlace changes the sort position with a direct update.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Kh_client_certificateBF
    {
        /// <summary>
        /// Each write and UpDatePlace open this shared object before executing and close it
        /// afterwards.
        /// </summary>
        OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
        public Kh_client_certificateBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 新增客户证件信息
        /// </summary>
        public void Insert(Kh_client_certificateBE bean, ref string errString, int workID)
        {
            // "0" counts as success below; the procedure overwrites it through p_flag.
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Cid ties the certificate to its client and Client_certificate_type_id to its type;
            // the code itself is sent as a string.
            para.Add("p_cid", bean.Cid, DbType.Int32);
            para.Add("p_client_certificate_type_id", bean.Client_certificate_type_id, DbType.Int32);
            para.Add("p_create_by", bean.Create_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_certificate_code", bean.Certificate_code, DbType.String);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            // p_flag is made an output parameter; as a string output it needs a Size, here 100
            // characters.
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_kh_client_certificate", para);

            // Read after execution, once the procedure has written it, and before Close.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                // A non-"0" code goes with workID to ErrorBF, which gets errString by reference;
                // on "0" errString is unchanged.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 编辑客户证件信息
        /// </summary>
        public void UpDate(Kh_client_certificateBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Updates identify the row by Client_certificate_id and also send Modify_by and Place;
            // cid is sent again, so the bean must still carry it.
            para.Add("p_client_certificate_id", bean.Client_certificate_id, DbType.Int32);
            para.Add("p_cid", bean.Cid, DbType.Int32);
            para.Add("p_client_certificate_type_id", bean.Client_certificate_type_id, DbType.Int32);
            para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_certificate_code", bean.Certificate_code, DbType.String);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_place", bean.Place, DbType.Int32);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_kh_client_certificate", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 删除客户证件信息
        /// </summary>
        public void Delete(Kh_client_certificateBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Only the certificate id is sent; a refusal returns through p_flag and is handled as
            // in Insert.
            para.Add("p_client_certificate_id", bean.Client_certificate_id, DbType.Int32);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_kh_client_certificate", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 查询客户证件信息
        /// </summary>
        public DataTable GetAll()
        {
            // Raw columns of every certificate, with type and user names from the view; no filter
            // or ordering.
            string sql = @" select  client_certificate_id , cid , client_certificate_type_id , create_by , modify_by , use_state_id , certificate_code , memo , place , create_time , modify_time , create_by_name , client_certificate_type_name , modify_by_name , use_state_name from v_kh_client_certificate";

            return query.GetTable(sql);
        }


        /// <summary>
        /// 根据ID查询客户证件信息
        /// </summary>
        public DataTable GetDateByID(int client_certificate_id)
        {
            // Filters on the certificate's own id, e.g. 12 gives "where client_certificate_id =
            // 12".
            string sql = @" select  client_certificate_id , cid , client_certificate_type_id , create_by , modify_by , use_state_id , certificate_code , memo , place , create_time , modify_time , create_by_name , client_certificate_type_name , modify_by_name , use_state_name from v_kh_client_certificate where client_certificate_id = " + client_certificate_id;

            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据客户ID查询客户证件信息
        /// </summary>
        public DataTable GetDateByCid(int cid)
        {
            // Filters on the owning client instead of the certificate id, so the table can hold
            // several rows, one per certificate of that client.
            string sql = @" select  client_certificate_id , cid , client_certificate_type_id , create_by , modify_by , use_state_id , certificate_code , memo , place , create_time , modify_time , create_by_name , client_certificate_type_name , modify_by_name , use_state_name from v_kh_client_certificate where cid = " + cid;

            return query.GetTable(sql);
        }

        /// <summary>
        /// 修改位置
        /// </summary>
        /// <param name="id">当前栏目Id</param>
        /// <param name="place">当前位置</param>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // A direct update of kh_client_certificate sets place and records workID as modify_by;
            // no p_flag or ErrorBF is involved.
            string sql = @"update kh_client_certificate set place = " + place + ", modify_by = "+ workID+"  where client_certificate_id  = " + id;
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when ExecuteNonQuery returns 1; any other count, such as 0 for an unknown
            // id, gives false.
            if (result == 1)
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
