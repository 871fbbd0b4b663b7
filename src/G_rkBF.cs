/*
 * Wraps one Websharp Oracle data access object that writes g_rk rows through stored procedures and
 * queries g_rk and the v_g_rkmx view with SQL text. Insert, UpDate and Delete fill parameters from
 * a G_rkBE and call ins_g_rk, upd_g_rk or del_g_rk. Each then checks the output p_flag, and any
 * value other than "0" leads to c_error_get_string_and_ins_log, which takes the flag and workID
 * and returns the message written into errString. Two query methods append caller text after
 * "where 1=1", and ValidateRKDH counts view rows for a given rkdh.
 */
using System;
using System.Data;
using CheckUpBE;
using CheckUpInterFace;

namespace CheckUpBF
{
    public class G_rkBF
    {
        /// <summary>
        /// Created in the constructor and shared by every method; the write methods open and close
        /// it around each procedure call.
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;

        public G_rkBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        #region ICRUD 成员

        /// <summary>
        /// Returns the id from output p_id when the flag is "0", and 0 otherwise, with errString
        /// then holding the looked-up message.
        /// </summary>
        public int Insert(G_rkBE bean,ref string errString,int workID)
        {
            string flag = "0";
            int id = 0;
            Websharp.Data.QueryParameterCollection pc = new Websharp.Data.QueryParameterCollection();

            pc.Add("p_bz", bean.Bz, DbType.String);
            pc.Add("p_create_id", bean.Create_id, DbType.Int32);
            pc.Add("p_create_time", bean.Create_time, DbType.DateTime);
            pc.Add("p_key", bean.Key, DbType.String);
            pc.Add("p_is_show", bean.Is_show, DbType.Int32);
            pc.Add("p_is_default_show", bean.Is_default_show, DbType.Int32);
            pc.Add("p_rkdh", bean.Rkdh, DbType.String);
            pc.Add("p_shrq", bean.Shrq, DbType.DateTime);
            pc.Add("p_je", bean.Je, DbType.Decimal);
            pc.Add("p_jbr", bean.Jbr, DbType.String);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // Marked as output on the next line, so bean.G_rk_id is not what is read back; the
            // procedure's assigned id is.
            pc.Add("p_id", bean.G_rk_id, DbType.Int32);
            pc["p_id"].Direction = System.Data.ParameterDirection.Output;
            // Direction and Size are set by name and only need to be in place before
            // ExecuteNonQuery, so their order among the Add calls does not matter.
            pc["p_flag"].Size = 100;

            oda.Open();

            int i = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_g_rk", pc);
            // Output values are filled by the call, so the flag can only be read after it.
            flag = pc["p_flag"].Value.ToString();

            oda.Close();

            // The flag and workID go to c_error_get_string_and_ins_log, whose output of up to 300
            // characters replaces errString.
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
            else
            {
                // Read only on success; int.Parse throws if the returned id is empty or not
                // numeric.
                id = int.Parse(pc["p_id"].Value.ToString());
            }
            return id;
        }


        /// <summary>
        /// Keyed by G_rk_id and sending the modify fields and Place. It follows the same flag and
        /// error path as Insert but returns nothing, so failure shows only in errString.
        /// </summary>
        public void UpDate(G_rkBE bean, ref string errString, int workID)
        { 
            string flag = "0";
            Websharp.Data.QueryParameterCollection pc = new Websharp.Data.QueryParameterCollection();

            pc.Add("p_g_rk_id", bean.G_rk_id, DbType.Int32);
            pc.Add("p_bz", bean.Bz, DbType.String);
            pc.Add("p_modify_id", bean.Modify_id, DbType.Int32);
            pc.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_key", bean.Key, DbType.String);
            pc.Add("p_is_show", bean.Is_show, DbType.Int32);
            pc.Add("p_is_default_show", bean.Is_default_show, DbType.Int32);
            pc.Add("p_rkdh", bean.Rkdh, DbType.String);
            pc.Add("p_shrq", bean.Shrq, DbType.DateTime);
            pc.Add("p_je", bean.Je, DbType.Decimal);
            pc.Add("p_jbr", bean.Jbr, DbType.String);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();

            int i = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_g_rk", pc);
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
        /// Sends only G_rk_id to del_g_rk and handles a non-"0" flag as Insert does.
        /// </summary>
        public void Delete(G_rkBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection pc = new Websharp.Data.QueryParameterCollection();

            pc.Add("p_g_rk_id", bean.G_rk_id, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = System.Data.ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();

            int i = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_g_rk", pc);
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
            string strSql = @"select  G_RK_ID , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , RKDH , SHRQ , JE , JBR from g_rk";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int g_rk_id)
        {
            // g_rk_id is an int, so the concatenated text is only a number; an unknown id gives an
            // empty table.
            string strSql = @"select  G_RK_ID , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , RKDH , SHRQ , JE , JBR from g_rk where G_RK_ID = " + g_rk_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据SQL语句取得数据
        /// </summary>
        public DataTable GetDateBySqlString(string sql)
        {
            // The argument must begin with a connective such as " and ..." because it follows
            // "where 1=1"; an empty argument returns every v_g_rkmx row. dqkc is looked up in g_wp
            // by wpbh.
            string strSql = @"select g_rk_id,rkdh,shrq,g_rkmx_id,wpbh,wpmc,gg,dwid,dw,dwsl,rksl,dj,ghdw,je,yxq,wpje,scph,jbr,yhr,cgr,ckid,ckmc,bz,place,(select dqkc from g_wp where g_wp.wpbh=v_g_rkmx.wpbh) as dqkc from v_g_rkmx where 1=1 " + sql;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        
        /// <summary>
        /// 根据SQL语句取得数据(入库单)
        /// </summary>
        public DataTable GetDateByRKSqlString(string sqlstring)
        {
            // Same appending rule as GetDateBySqlString, but over g_rk itself, so it returns one
            // row per g_rk record rather than per view row.
            string strSql = @"select  G_RK_ID , BZ , CREATE_ID , MODIFY_ID , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , RKDH , SHRQ , JE , JBR from g_rk where 1=1 " + sqlstring;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 验证入库单号是否重复
        /// </summary>
        public bool ValidateRKDH(string RKDH)
        {
            // Counts in the v_g_rkmx view rather than in g_rk, with RKDH bound as :p_rkdh and a
            // null argument sent as an empty string.
            string sql = @"select count(*) from v_g_rkmx where RKDH=:p_rkdh";
            Websharp.Data.QueryParameterCollection pc = new Websharp.Data.QueryParameterCollection();
            pc.Add("p_rkdh", RKDH ?? "", DbType.String);
            DataTable dt = oda.ExecuteDataset(System.Data.CommandType.Text, sql, pc).Tables[0];
            // Any positive count means the rkdh is already present, for example 3 gives true and 0
            // gives false.
            return int.Parse(dt.Rows[0][0].ToString())>0;
        }

        #endregion

    }
}
