/*
 * Reads and writes rows of the g_rkmx detail table in an Oracle database, where each row is an
 * item line tied to a parent record through G_RK_ID. Insert, UpDate and Delete pass bean fields to
 * stored procedures and read back a p_flag output. When that flag is not "0", they make a second
 * procedure call with the flag and workID and copy its p_error_String output into the caller's
 * errString. The Get methods run inline SQL that adds looked-up names beside the stored codes, and
 * the two Validate methods turn such results into booleans.
 */
using System;
using System.Data;
namespace CheckUpBF
{
    public class G_rkmxBF
    {
        /// <summary>
        /// Shared by every method of the instance; the write methods open it just before each
        /// stored procedure call and close it after the call, so a failed write goes through two
        /// open/close cycles.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        public G_rkmxBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="bean">数据实体</param>
        /// <param name="errString">出错信息</param>
        /// <param name="workID">工号</param>
        public void Insert(CheckUpBE.G_rkmxBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection qpc = new Websharp.Data.QueryParameterCollection();
            // Each Add pairs a procedure parameter name with a bean value and its DbType; for
            // example Dw and Ckid are bound as Int32, while YXQ is bound as a string rather than a
            // date.
            qpc.Add("p_g_rk_id", bean.G_rk_id, System.Data.DbType.Int32);
            qpc.Add("p_wpbh", bean.Wpbh, System.Data.DbType.String);
            qpc.Add("p_gg", bean.Gg, System.Data.DbType.String);
            qpc.Add("p_dw", bean.Dw, System.Data.DbType.Int32);
            qpc.Add("p_dwsl", bean.Dwsl, System.Data.DbType.Int32);
            qpc.Add("p_rksl", bean.Rksl, System.Data.DbType.Int32);
            qpc.Add("p_dj", bean.Dj, System.Data.DbType.Decimal);
            qpc.Add("p_ghdw", bean.Ghdw, System.Data.DbType.String);
            qpc.Add("p_yhr", bean.Yhr, System.Data.DbType.String);
            qpc.Add("p_cgr", bean.Cgr, System.Data.DbType.String);
            qpc.Add("p_rkr", bean.Rkr, System.Data.DbType.String);
            qpc.Add("p_ckid", bean.Ckid, System.Data.DbType.Int32);
            qpc.Add("p_bz", bean.Bz, System.Data.DbType.String);
            qpc.Add("p_create_id", bean.Create_id, System.Data.DbType.Int32);
            // Insert sends only the creation fields; no row id and no Place are passed, unlike
            // UpDate.
            qpc.Add("p_create_time", bean.Create_time, System.Data.DbType.DateTime);
            qpc.Add("p_key", bean.Key, System.Data.DbType.String);
            qpc.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);
            qpc.Add("p_is_default_show", bean.Is_default_show, System.Data.DbType.Int32);
            qpc.Add("p_SCPH", bean.SCPH, System.Data.DbType.String);
            qpc.Add("p_YXQ", bean.YXQ, System.Data.DbType.String);
            qpc.Add("p_XSJ", bean.XSJ, System.Data.DbType.Decimal);
            qpc.Add("p_flag", flag, System.Data.DbType.String);
            // A string output parameter needs a Size so the returned code has room; here the code
            // may be up to 100 characters.
            qpc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int effectDataLength = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_g_rkmx_new", qpc);
            // A DBNull output turns into an empty string here, which differs from "0" and so also
            // takes the error path below.
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            // Any flag other than "0" is treated as a failure code; on success errString keeps
            // exactly the value the caller passed in.
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection qpc_testdb = new Websharp.Data.QueryParameterCollection();
                // The failure code goes to c_error_get_string_and_ins_log together with workID;
                // errString is the starting value of a 300-character output parameter, and the
                // text the procedure returns replaces it.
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
        public void UpDate(CheckUpBE.G_rkmxBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection qpc = new Websharp.Data.QueryParameterCollection();
            // UpDate identifies the row by G_rkmx_id and still sends G_rk_id, and it passes
            // Modify_id, Modify_time and Place in place of the creation fields that Insert uses.
            qpc.Add("p_g_rkmx_id", bean.G_rkmx_id, System.Data.DbType.Int32);
            qpc.Add("p_g_rk_id", bean.G_rk_id, System.Data.DbType.Int32);
            qpc.Add("p_wpbh", bean.Wpbh, System.Data.DbType.String);
            qpc.Add("p_gg", bean.Gg, System.Data.DbType.String);
            qpc.Add("p_dw", bean.Dw, System.Data.DbType.Int32);
            qpc.Add("p_dwsl", bean.Dwsl, System.Data.DbType.Int32);
            qpc.Add("p_rksl", bean.Rksl, System.Data.DbType.Int32);
            qpc.Add("p_dj", bean.Dj, System.Data.DbType.Decimal);
            qpc.Add("p_ghdw", bean.Ghdw, System.Data.DbType.String);
            qpc.Add("p_yhr", bean.Yhr, System.Data.DbType.String);
            qpc.Add("p_cgr", bean.Cgr, System.Data.DbType.String);
            qpc.Add("p_rkr", bean.Rkr, System.Data.DbType.String);
            qpc.Add("p_ckid", bean.Ckid, System.Data.DbType.Int32);
            qpc.Add("p_bz", bean.Bz, System.Data.DbType.String);
            qpc.Add("p_modify_id", bean.Modify_id, System.Data.DbType.Int32);
            qpc.Add("p_modify_time", bean.Modify_time, System.Data.DbType.DateTime);
            qpc.Add("p_place", bean.Place, System.Data.DbType.Int32);
            qpc.Add("p_key", bean.Key, System.Data.DbType.String);
            qpc.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);
            qpc.Add("p_is_default_show", bean.Is_default_show, System.Data.DbType.Int32);
            qpc.Add("p_SCPH", bean.SCPH, System.Data.DbType.String);
            qpc.Add("p_YXQ", bean.YXQ, System.Data.DbType.String);
            qpc.Add("p_XSJ", bean.XSJ, System.Data.DbType.Decimal);
            qpc.Add("p_flag", flag, System.Data.DbType.String);
            qpc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int effectDataLength = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_g_rkmx_new", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            // Same failure handling as Insert: a non-"0" flag from upd_g_rkmx_new is turned into
            // message text in errString.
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
        public void Delete(CheckUpBE.G_rkmxBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection qpc = new Websharp.Data.QueryParameterCollection();
            // Only G_rkmx_id is read from the bean, so a bean with just that property set is
            // enough to delete a row.
            qpc.Add("p_g_rkmx_id", bean.G_rkmx_id, System.Data.DbType.Int32);
            qpc.Add("p_flag", flag, System.Data.DbType.String);
            qpc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int effectDataLength = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_g_rkmx", qpc);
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
        /// 获取所有数据
        /// </summary>
        public System.Data.DataTable GetAll()
        {
            // Each scalar subquery adds a display value beside a stored code: the item name for
            // WPBH, the unit name for DW (the raw DW is renamed dwid and the name takes the dw
            // column), and the store name for CKID. A code with no match gives a null column, and
            // more than one match makes Oracle reject the query.
            string sql = @"select  G_RKMX_ID , G_RK_ID , WPBH,(select WPMC from g_wp where wpbh=a.wpbh) as wpmc , GG , DW as dwid,(select name from wz_zdb where wz_zdb_id=a.dw) as dw , DWSL , RKSL , DJ , GHDW , YHR , CGR , RKR , CKID, (select CKMC from g_store where G_STORE_ID=a.ckid) as ckmc , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW,scph,yxq from g_rkmx a";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据主键获取数据
        /// </summary>
        public System.Data.DataTable GetDateByID(int g_rkmx_id)
        {
            // Same columns as GetAll, limited to one key; the int is concatenated into the text,
            // so only a number reaches the SQL, and an unknown key returns an empty table.
            string sql = "select  G_RKMX_ID , G_RK_ID , WPBH,(select WPMC from g_wp where wpbh=a.wpbh) as wpmc , GG , DW as dwid,(select name from wz_zdb where wz_zdb_id=a.dw) as dw , DWSL , RKSL , DJ , GHDW , YHR , CGR , RKR , CKID, (select CKMC from g_store where G_STORE_ID=a.ckid) as ckmc , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW,scph,yxq from g_rkmx a where G_RKMX_ID = " + g_rkmx_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据入库单主键
        /// </summary>
        public System.Data.DataTable GetDateByRKID(int g_rk_id)
        {
            // Returns every detail line of one parent and adds current stock dqkc from g_wp. It
            // also repeats scph, yxq and xsj under the aliases wpph, wpyxq and chj, so callers can
            // read each value under either name.
            string sql = "select  G_RKMX_ID , G_RK_ID , WPBH,(select WPMC from g_wp where wpbh=a.wpbh) as wpmc , GG , DW as dwid,(select name from wz_zdb where wz_zdb_id=a.dw) as dw , DWSL , RKSL , DJ , GHDW , YHR , CGR , RKR , CKID, (select CKMC from g_store where G_STORE_ID=a.ckid) as ckmc , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW,(select dqkc from g_wp where g_wp.wpbh=a.wpbh) as dqkc, scph as wpph,scph,yxq, yxq as wpyxq,xsj as chj from g_rkmx a where G_RK_ID = " + g_rk_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 验证入库单是否有明细
        /// </summary>
        /// <param name="g_rk_id">入库单主键</param>
        public bool ValidateMX(int g_rk_id)
        {
            // Reuses the full detail query and only counts its rows: one or more rows gives true,
            // and zero rows gives false.
            DataTable dt = this.GetDateByRKID(g_rk_id);
            return dt.Rows.Count > 0;
        }
        /// <summary>
        /// 根据物品编码验证批号是否已存在
        /// </summary>
        /// <param name="wpbh">物品编号</param>
        /// <param name="wpph">批号</param>
        public bool ValidateWPPH(string wpbh, string wpph)
        {
            // Looks for the batch number under a different item. With wpbh "A01" and wpph "B7", a
            // row with scph "B7" and wpbh "A02" makes the result true, while rows whose wpbh is
            // "A01" are ignored. Null arguments become empty strings, and each single quote is
            // doubled so the value stays inside its quoted literal.
            string sql = "select * from g_rkmx where wpbh<>'" + (wpbh ?? "").Replace("'", "''") + "' and scph='" + (wpph ?? "").Replace("'", "''") + "'";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0].Rows.Count > 0;
        }
    }
}
