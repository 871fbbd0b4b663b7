/*
 * Data access for the g_wpksgx table, which links a wpbh to a ksbh together with xhl and ts
 * values. Inserts, updates and deletes go through the stored procedures ins_g_wpksgx, upd_g_wpksgx
 * and del_g_wpksgx with an output p_flag, and a code other than "0" is passed with workID to
 * c_error_get_string_and_ins_log, whose message comes back through errString. Reads build SQL text
 * with the integer arguments placed in it and add WPMC from g_wp through a scalar subquery on
 * wpbh.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using System.Data.OracleClient;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Follows the same pattern as G_wpBF, with a single OracleDataAccess owned by each instance
    /// and a new parameter collection for each call.
    /// </summary>
    public class G_wpksgxBF
    {
        /// <summary>
        /// Opened and closed around each stored-procedure call; the read methods call
        /// ExecuteDataset without opening it first.
        /// </summary>
        private OracleDataAccess oda;

        public G_wpksgxBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 实现插入数据行
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(CheckUpBE.G_wpksgxBE bean,ref string errString,int workID)
        {
            // Holds the success code "0" until the procedure writes its own code into p_flag.
            string errCode = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_wpbh", bean.Wpbh, DbType.String);
            pc.Add("p_ksbh", bean.Ksbh, DbType.Int32);
            pc.Add("p_xhl", bean.Xhl, DbType.Int32);
            pc.Add("p_ts", bean.Ts, DbType.Int32);
            // Only create_by is sent on insert; place and the modify fields appear only in UpDate.
            pc.Add("p_create_by", bean.Create_by, DbType.Int32);
            pc.Add("p_flag", errCode, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            // A string output parameter needs a size so the returned code, up to 100 characters,
            // can be received.
            pc["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_g_wpksgx", pc);
            errCode = pc["p_flag"].Value.ToString();
            oda.Close();
            // errString is changed only on this path, so on success the caller's value stays as it
            // was.
            if (errCode != "0")
            {
                QueryParameterCollection pcError = new QueryParameterCollection();
                pcError.Add("p_error_code", errCode, DbType.String);
                pcError.Add("p_error_String", errString, DbType.String);
                pcError.Add("p_worker_id", workID, DbType.Int32);
                pcError["p_error_String"].Direction = ParameterDirection.Output;
                pcError["p_error_String"].Size = 300;
                oda.Open();
                // Converts the code into text and logs it against workID in one call; the text
                // arrives in the 300-character output p_error_String.
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pcError);
                oda.Close();
                errString = pcError["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 实现修改数据行
        /// </summary>
        /// <param name="bean">要修改的数据行对象bean</param>
        public void UpDate(CheckUpBE.G_wpksgxBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // The key picks the row; every other listed column is overwritten with the bean's
            // values.
            pc.Add("p_g_wpksgx_id", bean.G_wpksgx_id, DbType.Int32);
            pc.Add("p_wpbh", bean.Wpbh, DbType.String);
            pc.Add("p_ksbh", bean.Ksbh, DbType.Int32);
            pc.Add("p_xhl", bean.Xhl, DbType.Int32);
            pc.Add("p_ts", bean.Ts, DbType.Int32);
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            pc.Add("p_flag", errCode, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_g_wpksgx", pc);
            errCode = pc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                QueryParameterCollection pcError = new QueryParameterCollection();
                pcError.Add("p_error_code", errCode, DbType.String);
                pcError.Add("p_error_String", errString, DbType.String);
                pcError.Add("p_worker_id", workID, DbType.Int32);
                pcError["p_error_String"].Direction = ParameterDirection.Output;
                pcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pcError);
                oda.Close();
                errString = pcError["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 实现删除数据行
        /// </summary>
        /// <param name="p_g_wpksgx_id">要删除的数据行ID</param>
        public void Delete(int p_g_wpksgx_id, ref string errString, int workID)
        {
            // Unlike G_wpBF.Delete, this takes the key directly instead of a bean.
            string errCode = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_g_wpksgx_id", p_g_wpksgx_id, DbType.Int32);
            pc.Add("p_flag", errCode, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_g_wpksgx", pc);
            errCode = pc["p_flag"].Value.ToString();
            oda.Close();
            if (errCode != "0")
            {
                QueryParameterCollection pcError = new QueryParameterCollection();
                pcError.Add("p_error_code", errCode, DbType.String);
                pcError.Add("p_error_String", errString, DbType.String);
                pcError.Add("p_worker_id", workID, DbType.Int32);
                pcError["p_error_String"].Direction = ParameterDirection.Output;
                pcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pcError);
                oda.Close();
                errString = pcError["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 返回一个包含全部数据的DataTable表对象
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // WPMC comes from a scalar subquery, so it is null when no g_wp row has that wpbh, and
            // the query fails if more than one does. No order by is applied.
            String str = @"select  G_WPKSGX_ID , WPBH , (select wpmc from g_wp where wpbh=t.wpbh) WPMC, KSBH , XHL , TS , PLACE , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from g_wpksgx t";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }
        /// <summary>
        /// 实现根据给定ID,返回一个包含一条数据的DataTable表对象
        /// </summary>
        /// <param name="g_wpksgx_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int g_wpksgx_id)
        {
            // The integer key is formatted into the SQL text; the table is empty when no row has
            // that id.
            String str = @"select  G_WPKSGX_ID , WPBH , (select wpmc from g_wp where wpbh=t.wpbh) WPMC, KSBH , XHL , TS , PLACE , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from g_wpksgx t where G_WPKSGX_ID = " + g_wpksgx_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }
        /// <summary>
        /// 实现根据给定科室编号,返回对应数据的DataTable表对象
        /// </summary>
        /// <param name="item_id"></param>
        /// <returns></returns>
        public DataTable GetDataByKSID(int item_id)
        {
            // Despite the parameter name, the value is compared with ksbh and can match many rows.
            String str = @"select  G_WPKSGX_ID , WPBH , (select wpmc from g_wp where wpbh=t.wpbh) WPMC, KSBH , XHL , TS , PLACE , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from g_wpksgx t where ksbh = " + item_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }

        /// <summary>
        /// Both arguments are ints written unquoted into the SQL, so wpbh is compared with a number
        /// here, unlike the string wpbh used in G_wpBF.
        /// </summary>
        public DataTable GetDataByWPBHAndKSBH(int wpbh, int ksbh)
        {
            // Returns every link row for that ksbh and wpbh pair; callers can check for an empty
            // table to see whether the pair already exists.
            String str = @"select  G_WPKSGX_ID , WPBH , (select wpmc from g_wp where wpbh=t.wpbh) WPMC, KSBH , XHL , TS , PLACE , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME from g_wpksgx t where ksbh = " + ksbh + " and wpbh=" + wpbh;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }
    }
}
