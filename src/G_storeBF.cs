/*
 * Maintains the g_store table of stores in an Oracle database. Insert, UpDate and Delete send bean
 * fields to stored procedures and check a returned p_flag. When the flag is not "0", a second
 * procedure call with that code and workID supplies the message that replaces errString. The read
 * methods run inline SQL over g_store and turn the CKLX type code into a name through wz_zdb. Two
 * of them return columns under Chinese aliases for shared lookups, and one of those is limited to
 * stores that g_rkmx rows point to for a given item.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OracleClient;
namespace CheckUpBF
{
    public class G_storeBF
    {
        /// <summary>
        /// One access object per instance, opened just before and closed just after each stored
        /// procedure call in the write methods.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        public G_storeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="bean">数据实体</param>
        /// <param name="errString">出错信息</param>
        /// <param name="workID">工号</param>
        public void Insert(CheckUpBE.G_storeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection qpc = new Websharp.Data.QueryParameterCollection();
            // Insert binds the descriptive fields and the creation audit fields; it sends no
            // G_store_id and no Place.
            qpc.Add("p_ckmc", bean.Ckmc, System.Data.DbType.String);
            qpc.Add("p_fzr", bean.Fzr, System.Data.DbType.String);
            qpc.Add("p_cklx", bean.Cklx, System.Data.DbType.Int32);
            qpc.Add("p_ckdz", bean.Ckdz, System.Data.DbType.String);
            qpc.Add("p_bz", bean.Bz, System.Data.DbType.String);
            qpc.Add("p_create_id", bean.Create_id, System.Data.DbType.Int32);
            qpc.Add("p_create_time", bean.Create_time, System.Data.DbType.DateTime);
            qpc.Add("p_key", bean.Key, System.Data.DbType.String);
            qpc.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);
            qpc.Add("p_is_default_show", bean.Is_default_show, System.Data.DbType.Int32);
            qpc.Add("p_flag", flag, System.Data.DbType.String);
            qpc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // The output code needs a Size to have room for its returned text; up to 100
            // characters fit.
            qpc["p_flag"].Size = 100;
            oda.Open();
            int effectDataLength = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_g_store", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            // A flag of "0" leaves errString unchanged. Anything else, including the empty string
            // from a DBNull output, is looked up as an error code.
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection qpc_testdb = new Websharp.Data.QueryParameterCollection();
                qpc_testdb.Add("p_error_code", flag, System.Data.DbType.String);
                qpc_testdb.Add("p_error_String", errString, System.Data.DbType.String);
                qpc_testdb.Add("p_worker_id", workID, System.Data.DbType.Int32);
                qpc_testdb["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                qpc_testdb["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc_testdb);
                oda.Close();
                errString = qpc_testdb["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="bean">数据实体</param>
        /// <param name="errString">出错信息</param>
        /// <param name="workID">工号</param>
        public void UpDate(CheckUpBE.G_storeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection qpc = new Websharp.Data.QueryParameterCollection();
            // UpDate names the row by G_store_id and sends the modification fields plus Place,
            // which Insert does not send.
            qpc.Add("p_g_store_id", bean.G_store_id, System.Data.DbType.Int32);
            qpc.Add("p_ckmc", bean.Ckmc, System.Data.DbType.String);
            qpc.Add("p_fzr", bean.Fzr, System.Data.DbType.String);
            qpc.Add("p_cklx", bean.Cklx, System.Data.DbType.Int32);
            qpc.Add("p_ckdz", bean.Ckdz, System.Data.DbType.String);
            qpc.Add("p_bz", bean.Bz, System.Data.DbType.String);
            qpc.Add("p_modify_id", bean.Modify_id, System.Data.DbType.Int32);
            qpc.Add("p_modify_time", bean.Modify_time, System.Data.DbType.DateTime);
            qpc.Add("p_place", bean.Place, System.Data.DbType.Int32);
            qpc.Add("p_key", bean.Key, System.Data.DbType.String);
            qpc.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);
            qpc.Add("p_is_default_show", bean.Is_default_show, System.Data.DbType.Int32);
            qpc.Add("p_flag", flag, System.Data.DbType.String);
            qpc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int effectDataLength = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_g_store", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection qpc_testdb = new Websharp.Data.QueryParameterCollection();
                qpc_testdb.Add("p_error_code", flag, System.Data.DbType.String);
                qpc_testdb.Add("p_error_String", errString, System.Data.DbType.String);
                qpc_testdb.Add("p_worker_id", workID, System.Data.DbType.Int32);
                qpc_testdb["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                qpc_testdb["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc_testdb);
                oda.Close();
                errString = qpc_testdb["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="bean">数据实体</param>
        /// <param name="errString">出错信息</param>
        /// <param name="workID">工号</param>
        public void Delete(CheckUpBE.G_storeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection qpc = new Websharp.Data.QueryParameterCollection();
            // Delete reads only G_store_id from the bean.
            qpc.Add("p_g_store_id", bean.G_store_id, System.Data.DbType.Int32);
            qpc.Add("p_flag", flag, System.Data.DbType.String);
            qpc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int effectDataLength = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_g_store", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            // Same failure-to-message step as Insert and UpDate, here using the flag from
            // del_g_store.
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection qpc_testdb = new Websharp.Data.QueryParameterCollection();
                qpc_testdb.Add("p_error_code", flag, System.Data.DbType.String);
                qpc_testdb.Add("p_error_String", errString, System.Data.DbType.String);
                qpc_testdb.Add("p_worker_id", workID, System.Data.DbType.Int32);
                qpc_testdb["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                qpc_testdb["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc_testdb);
                oda.Close();
                errString = qpc_testdb["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 获取所有数据
        /// </summary>
        public System.Data.DataTable GetAll()
        {
            // CKLX is returned twice: the raw code as cklxid, and the wz_zdb name under cklx. A
            // type code with no wz_zdb row gives a null name.
            string sql = @" select  G_STORE_ID , CKMC , CKLX as cklxid, (select name from wz_zdb where wz_zdb_id=a.cklx) as cklx , FZR ,  CKDZ , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW from g_store a";
             
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 获取所有数据，公用方法专用
        /// </summary>
        public System.Data.DataTable GetAllForCommon()
        {
            // The aliases become the DataTable column names, so callers must index the result by
            // these Chinese names rather than by CKMC or G_STORE_ID.
            string sql = @" select  G_STORE_ID 仓库编码 , CKMC 仓库名称 , CKLX as 仓库类型编码, (select name from wz_zdb where wz_zdb_id=a.cklx) as 仓库类型 from g_store a";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据物品编号获取仓库列表
        /// </summary>
        /// <param name="wpbh">物品编号</param>
        public System.Data.DataTable GetStoreByWPBH(string wpbh)
        {
            // Keeps stores that appear as CKID on any g_rkmx row for this item. IN removes
            // repeats, so a store listed on five detail lines of the item still appears once. A
            // null item code becomes an empty string, and single quotes are doubled before the
            // code is placed in the literal.
            string sql = @" select  G_STORE_ID 仓库编码 , CKMC 仓库名称 , CKLX as 仓库类型编码, (select name from wz_zdb where wz_zdb_id=a.cklx) as 仓库类型 from g_store a where a.g_store_id in (select CKID from g_rkmx where wpbh='"+(wpbh ?? "").Replace("'", "''")+"')";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据主键获取数据
        /// </summary>
        public System.Data.DataTable GetDateByID(int g_store_id)
        {
            // Same columns as GetAll with FZR placed earlier; the integer key is concatenated into
            // the text, and an unknown key yields an empty table.
            string sql = "select  G_STORE_ID , CKMC , FZR , CKLX as cklxid, (select name from wz_zdb where wz_zdb_id=a.cklx) as cklx , CKDZ , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW from g_store a where G_STORE_ID = " + g_store_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
    }
}
