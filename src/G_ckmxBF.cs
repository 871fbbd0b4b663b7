/*
 * Wraps one Websharp Oracle data access object that writes g_ckmx rows through stored procedures
 * and reads them with SQL text. The write methods build parameters from a G_ckmxBE and call
 * ins_g_ckmx_new, upd_g_ckmx_new or del_g_ckmx. They then check the output p_flag, and any value
 * other than "0" leads to c_error_get_string_and_ins_log, whose message replaces errString. The
 * reads attach names from wz_zdb, g_wp and g_store to the stored ids. ValidateMX builds on
 * GetDateByCKID to tell whether a g_ck id already has g_ckmx rows.
 */
using System;
using System.Data;
using CheckUpBE;
using CheckUpInterFace;

namespace CheckUpBF
{
    public class G_ckmxBF
    {
        /// <summary>
        /// Created in the constructor and shared by all methods; the write methods open and close
        /// it around each procedure call.
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;

        public G_ckmxBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        #region ICRUD 成员

        /// <summary>
        /// Returns nothing, so the only sign of failure is errString being overwritten with the
        /// message looked up for the non-"0" flag.
        /// </summary>
        public void Insert(G_ckmxBE bean,ref string errString,int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection pc = new Websharp.Data.QueryParameterCollection();

            // G_ck_id links the row to its g_ck parent, the same id GetDateByCKID and ValidateMX
            // filter on.
            pc.Add("p_g_ck_id" , bean.G_ck_id , DbType.Int32);
            pc.Add("p_wpbh" , bean.Wpbh , DbType.String);
            pc.Add("p_gg" , bean.Gg , DbType.String);
            pc.Add("p_dw" , bean.Dw , DbType.Int32);
            pc.Add("p_dwsl" , bean.Dwsl , DbType.Int32);
            pc.Add("p_ckid" , bean.Ckid , DbType.Int32);
            pc.Add("p_cksl" , bean.Cksl , DbType.Int32);
            pc.Add("p_bz" , bean.Bz , DbType.String);
            pc.Add("p_create_id" , bean.Create_id , DbType.Int32);
            pc.Add("p_create_time" , bean.Create_time , DbType.DateTime);
            pc.Add("p_key" , bean.Key , DbType.String);
            pc.Add("p_is_show" , bean.Is_show , DbType.Int32);
            pc.Add("p_is_default_show" , bean.Is_default_show , DbType.Int32);
            pc.Add("p_SCPH", bean.SCPH, DbType.String);
            pc.Add("p_flag" , flag , DbType.String);
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // Without a size, the returned flag text has no room in the output parameter; 100
            // characters are allowed.
            pc["p_flag"].Size = 100;

            oda.Open();

            int i = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_g_ckmx_new", pc);
            // Output values are available only after ExecuteNonQuery returns, so the flag is read
            // here.
            flag = pc["p_flag"].Value.ToString();

            oda.Close();

            // The flag and the caller's workID go to c_error_get_string_and_ins_log; its output of
            // up to 300 characters becomes errString.
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection pc2 = new Websharp.Data.QueryParameterCollection();

                pc2.Add("p_error_code", flag, DbType.String);
                pc2.Add("p_error_String", errString, DbType.String);
                pc2.Add("p_worker_id", workID, DbType.Int32);
                pc2["p_error_String"].Direction = ParameterDirection.Output;
                pc2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pc2);
                oda.Close();

                errString = pc2["p_error_String"].Value.ToString();
            }
        }


        /// <summary>
        /// Identifies the row by G_ckmx_id while also sending G_ck_id, so a detail row's parent can
        /// be changed here; it uses the same flag and error path as Insert.
        /// </summary>
        public void UpDate(G_ckmxBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection pc = new Websharp.Data.QueryParameterCollection();

            pc.Add("p_g_ckmx_id" , bean.G_ckmx_id , DbType.Int32);
            pc.Add("p_g_ck_id" , bean.G_ck_id , DbType.Int32);
            pc.Add("p_wpbh" , bean.Wpbh , DbType.String);
            pc.Add("p_gg" , bean.Gg , DbType.String);
            pc.Add("p_dw" , bean.Dw , DbType.Int32);
            pc.Add("p_dwsl" , bean.Dwsl , DbType.Int32);
            pc.Add("p_ckid" , bean.Ckid , DbType.Int32);
            pc.Add("p_cksl" , bean.Cksl , DbType.Int32);
            pc.Add("p_bz" , bean.Bz , DbType.String);
            pc.Add("p_modify_id" , bean.Modify_id , DbType.Int32);
            pc.Add("p_modify_time" , bean.Modify_time , DbType.DateTime);
            pc.Add("p_place" , bean.Place , DbType.Int32);
            pc.Add("p_key" , bean.Key , DbType.String);
            pc.Add("p_is_show" , bean.Is_show , DbType.Int32);
            pc.Add("p_is_default_show", bean.Is_default_show, DbType.Int32);
            pc.Add("p_SCPH", bean.SCPH, DbType.String);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();

            int i = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_g_ckmx_new", pc);
            flag = pc["p_flag"].Value.ToString();

            oda.Close();

            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection pc2 = new Websharp.Data.QueryParameterCollection();

                pc2.Add("p_error_code", flag, DbType.String);
                pc2.Add("p_error_String", errString, DbType.String);
                pc2.Add("p_worker_id", workID, DbType.Int32);
                pc2["p_error_String"].Direction = ParameterDirection.Output;
                pc2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pc2);
                oda.Close();

                errString = pc2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Only G_ckmx_id is sent to del_g_ckmx; a non-"0" flag is turned into errString as in
        /// Insert.
        /// </summary>
        public void Delete(G_ckmxBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection pc = new Websharp.Data.QueryParameterCollection();

            pc.Add("p_g_ckmx_id", bean.G_ckmx_id, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();

            int i = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_g_ckmx", pc);
            flag = pc["p_flag"].Value.ToString();

            oda.Close();
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection pc2 = new Websharp.Data.QueryParameterCollection();

                pc2.Add("p_error_code", flag, DbType.String);
                pc2.Add("p_error_String", errString, DbType.String);
                pc2.Add("p_worker_id", workID, DbType.Int32);
                pc2["p_error_String"].Direction = ParameterDirection.Output;
                pc2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pc2);
                oda.Close();

                errString = pc2["p_error_String"].Value.ToString();
            }
        }


        public DataTable GetAll()
        {
            // dw is replaced by its wz_zdb name and the raw value kept as dwid; a missing match
            // gives null, not a dropped row.
            string strSql = @"select  G_CKMX_ID , G_CK_ID , WPBH , GG , DW as dwid,(select name from wz_zdb where wz_zdb_id=a.dw) as dw , DWSL , CKID , CKSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW,scph from g_ckmx a";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int g_ckmx_id)
        {
            // Adds wpmc from g_wp and ckmc from g_store to the single row; an unknown g_ckmx_id
            // returns an empty table.
            string strSql = @"select  G_CKMX_ID , G_CK_ID , WPBH,(select WPMC from g_wp where wpbh=a.wpbh) as wpmc , GG , DW as dwid,(select name from wz_zdb where wz_zdb_id=a.dw) as dw , DWSL , CKID, (select CKMC from g_store where G_STORE_ID=a.ckid) as ckmc , CKSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW,scph from g_ckmx a where G_CKMX_ID = " + g_ckmx_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据出库单Id取得明细数据
        /// </summary>
        public DataTable GetDateByCKID(int g_ck_id)
        { 
            // Adds unit price dj and dqkc from g_wp per wpbh. Because it filters on G_CK_ID, it
            // returns zero or more rows for one g_ck id.
            string strSql = @"select  G_CKMX_ID , G_CK_ID , WPBH,(select WPMC from g_wp where wpbh=a.wpbh) as wpmc, (select jhj from g_wp where wpbh=a.wpbh) dj , GG , DW as dwid,(select name from wz_zdb where wz_zdb_id=a.dw) as dw , DWSL , CKID, (select CKMC from g_store where G_STORE_ID=a.ckid) as ckmc , CKSL , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW,(select dqkc from g_wp where g_wp.wpbh=a.wpbh) as dqkc,scph from g_ckmx a where G_CK_ID = " + g_ck_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 验证出库单是否已有明细
        /// </summary>
        public bool ValidateMX(int g_ck_id)
        {
            // Loads the full detail table only to count it; any row at all, for example 1, makes
            // the result true.
            DataTable dt = this.GetDateByCKID(g_ck_id);
            return dt.Rows.Count>0;
        }

        #endregion

    }
}
