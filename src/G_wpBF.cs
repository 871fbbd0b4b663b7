/*
 * Data access for the g_wp table. Writes go through the stored procedures ins_g_wp, upd_g_wp and
 * del_g_wp. Reads run SQL text against g_wp, the views v_g_wp and v_g_wp_rkmx, and g_rkmx. Each
 * write binds the bean's fields plus an output p_flag, and when the flag is not "0" a second
 * procedure turns the code into a message returned through errString and logs it with workID. Most
 * reads return the first table of the result, resolving coded columns to names through wz_zdb
 * subqueries, and one instance reuses a single OracleDataAccess for all its calls.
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
    /// Holds no state besides the data-access object, so separate instances are independent and
    /// each method call builds its own parameter collection.
    /// </summary>
    public class G_wpBF
    {
        /// <summary>
        /// Shared by every method of the instance; write methods open it before and close it after
        /// each stored-procedure call, while the read methods call ExecuteDataset without an
        /// explicit Open.
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// Creating the data-access object here means a G_wpBF can be used right away without
        /// further setup.
        /// </summary>
        public G_wpBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 实现插入数据行
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(CheckUpBE.G_wpBE bean, ref string errString, int workID)
        {
            // Starts at "0" so the output parameter has a typed initial value; after the call it
            // is overwritten with what the procedure sets.
            string errCode = "0";
            // Parameter names must match the argument names of ins_g_wp, because the procedure is
            // called by name with this collection.
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_wpbh", bean.Wpbh, DbType.String);
            pc.Add("p_wpmc", bean.Wpmc, DbType.String);
            pc.Add("p_wpsylb", bean.Wpsylb, DbType.Int32);
            pc.Add("p_jhj", bean.Jhj, DbType.Decimal);
            pc.Add("p_chj", bean.Chj, DbType.Decimal);
            pc.Add("p_zdkc", bean.Zdkc, DbType.Int32);
            pc.Add("p_tymc", bean.Tymc, DbType.String);
            pc.Add("p_symc", bean.Symc, DbType.String);
            pc.Add("p_ywmc", bean.Ywmc, DbType.String);
            pc.Add("p_wpdw", bean.Wpdw, DbType.Int32);
            pc.Add("p_wpph", bean.Wpph, DbType.String);
            pc.Add("p_wpyxq", bean.Wpyxq, DbType.String);
            pc.Add("p_syyq", bean.Syyq, DbType.Int32);
            pc.Add("p_ckfw", bean.Ckfw, DbType.String);
            pc.Add("p_zysx", bean.Zysx, DbType.String);
            pc.Add("p_scqy", bean.Scqy, DbType.String);
            pc.Add("p_scxkz", bean.Scxkz, DbType.String);
            pc.Add("p_zsbh", bean.Zsbh, DbType.String);
            pc.Add("p_bzbh", bean.Bzbh, DbType.String);
            pc.Add("p_pzrq", bean.Pzrq, DbType.String);
            pc.Add("p_xgrq", bean.Xgrq, DbType.String);
            pc.Add("p_ys", bean.Ys, DbType.String);
            pc.Add("p_gg", bean.Gg, DbType.String);
            pc.Add("p_bz", bean.Bz, DbType.String);
            // Only the create-side audit fields are sent here, while UpDate sends the modify-side
            // fields and place instead.
            pc.Add("p_create_by", bean.Create_by, DbType.Int32);
            pc.Add("p_create_time", bean.Create_time, DbType.DateTime);
            pc.Add("p_key", bean.Key, DbType.String);
            pc.Add("p_is_show", bean.Is_show, DbType.Int32);
            pc.Add("p_is_default_show", bean.Is_default_show, DbType.Int32);
            pc.Add("p_dwsl", bean.Dwsl, DbType.Int32);
            pc.Add("p_wpczlx", bean.Wpczlx, DbType.Int32);
            pc.Add("p_wpsyytfl", bean.Wpsyytfl, DbType.Int32);
            pc.Add("p_wpxzzl", bean.Wpxzzl, DbType.Int32);
            pc.Add("p_wpxdw", bean.Wpxdw, DbType.Int32);
            pc.Add("p_zdlyl", bean.Zdlyl, DbType.Int32);
            pc.Add("p_xhgzr", bean.Xhgzr, DbType.Int32);
            // p_flag is the status channel: the procedure writes a code into it and "0" is treated
            // as success.
            pc.Add("p_flag", errCode, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            // The size has to be set for a string output parameter so the provider can allocate
            // room for the returned value, up to 100 characters here.
            pc["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_g_wp", pc);
            // Read before Close and before any other call reuses the connection, so the code
            // belongs to this procedure run.
            errCode = pc["p_flag"].Value.ToString();
            oda.Close();
            // On success errString is left exactly as the caller passed it, so callers can tell
            // failure by checking it for a change.
            if (errCode != "0")
            {
                // A fresh collection is used because the error procedure has its own argument
                // list, distinct from the insert's.
                QueryParameterCollection pcError = new QueryParameterCollection();
                pcError.Add("p_error_code", errCode, DbType.String);
                // The caller's current errString is bound as the initial value, but the direction
                // is switched to output below, so only what the procedure writes back matters.
                pcError.Add("p_error_String", errString, DbType.String);
                pcError.Add("p_worker_id", workID, DbType.Int32);
                pcError["p_error_String"].Direction = ParameterDirection.Output;
                pcError["p_error_String"].Size = 300;
                oda.Open();
                // Both maps the error code to text and records it against workID, so the failure
                // is logged even if the caller ignores errString.
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pcError);
                oda.Close();
                // For example, a p_flag of some nonzero code leads to errString holding the text
                // the error procedure returned for that code, up to 300 characters.
                errString = pcError["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 实现修改数据行
        /// </summary>
        /// <param name="bean">要修改的数据行对象bean</param>
        public void UpDate(CheckUpBE.G_wpBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Identifies the row to change; all other columns are sent in full, so any bean field
            // left unset is written as its default value.
            pc.Add("p_g_wp_id", bean.G_wp_id, DbType.Int32);
            pc.Add("p_wpbh", bean.Wpbh, DbType.String);
            pc.Add("p_wpmc", bean.Wpmc, DbType.String);
            pc.Add("p_wpsylb", bean.Wpsylb, DbType.Int32);
            pc.Add("p_jhj", bean.Jhj, DbType.Decimal);
            pc.Add("p_chj", bean.Chj, DbType.Decimal);
            pc.Add("p_zdkc", bean.Zdkc, DbType.Int32);
            pc.Add("p_tymc", bean.Tymc, DbType.String);
            pc.Add("p_symc", bean.Symc, DbType.String);
            pc.Add("p_ywmc", bean.Ywmc, DbType.String);
            pc.Add("p_wpdw", bean.Wpdw, DbType.Int32);
            pc.Add("p_wpph", bean.Wpph, DbType.String);
            pc.Add("p_wpyxq", bean.Wpyxq, DbType.String);
            pc.Add("p_syyq", bean.Syyq, DbType.Int32);
            pc.Add("p_ckfw", bean.Ckfw, DbType.String);
            pc.Add("p_zysx", bean.Zysx, DbType.String);
            pc.Add("p_scqy", bean.Scqy, DbType.String);
            pc.Add("p_scxkz", bean.Scxkz, DbType.String);
            pc.Add("p_zsbh", bean.Zsbh, DbType.String);
            pc.Add("p_bzbh", bean.Bzbh, DbType.String);
            pc.Add("p_pzrq", bean.Pzrq, DbType.String);
            pc.Add("p_xgrq", bean.Xgrq, DbType.String);
            pc.Add("p_ys", bean.Ys, DbType.String);
            pc.Add("p_gg", bean.Gg, DbType.String);
            pc.Add("p_bz", bean.Bz, DbType.String);
            pc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            pc.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            // Place is only sent on update; GetAll and the other list queries order by this
            // column.
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_key", bean.Key, DbType.String);
            pc.Add("p_is_show", bean.Is_show, DbType.Int32);
            pc.Add("p_is_default_show", bean.Is_default_show, DbType.Int32);
            pc.Add("p_dwsl", bean.Dwsl, DbType.Int32);
            pc.Add("p_wpczlx", bean.Wpczlx, DbType.Int32);
            pc.Add("p_wpsyytfl", bean.Wpsyytfl, DbType.Int32);
            pc.Add("p_wpxzzl", bean.Wpxzzl, DbType.Int32);
            pc.Add("p_wpxdw", bean.Wpxdw, DbType.Int32);
            pc.Add("p_zdlyl", bean.Zdlyl, DbType.Int32);
            pc.Add("p_xhgzr", bean.Xhgzr, DbType.Int32);
            pc.Add("p_flag", errCode, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_g_wp", pc);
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
        /// <param name="bean">要删除的数据行对象bean</param>
        public void Delete(CheckUpBE.G_wpBE bean, ref string errString, int workID)
        {
            string errCode = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Only the key is needed; other bean fields are ignored by the delete.
            pc.Add("p_g_wp_id", bean.G_wp_id, DbType.Int32);
            pc.Add("p_flag", errCode, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_g_wp", pc);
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
            // For each coded column both the raw value (aliased with an "id" suffix) and its
            // wz_zdb name are returned, so callers can bind the id and display the name; rows come
            // back ordered by place.
            String str = @" select  G_WP_ID , WPBH , WPMC , WPSYLB as wpsylbid, (select name from wz_zdb where wz_zdb_id=a.wpsylb) as wpsylb , JHJ , CHJ , ZDKC , TYMC , SYMC , YWMC , WPDW as wpdwid, (select name from wz_zdb where wz_zdb_id=a.wpdw) as wpdw , WPPH , WPYXQ , SYYQ as syyqid, (select name from wz_zdb where wz_zdb_id=a.syyq) as syyq , CKFW , ZYSX , SCQY , SCXKZ , ZSBH , BZBH , PZRQ , YS , GG , BZ , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , DWSL , WPCZLX as WPCZLXid, (select name from wz_zdb where wz_zdb_id=a.WPCZLX) as wpczlx , WPSYYTFL as WPSYYTFLid, (select name from wz_zdb where wz_zdb_id=a.WPSYYTFL) as WPSYYTFL , WPXZZL as WPXZZLid,(select name from wz_zdb where wz_zdb_id=a.WPXZZL) as WPXZZL , WPXDW as wpxdwid, (select name from wz_zdb where wz_zdb_id=a.wpxdw) as wpxdw,dqkc,xgrq,zdlyl,xhgzr from g_wp a order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            // ExecuteDataset returns a set whose first table holds the query result, so the
            // DataSet created on the line above is replaced and never used.
            return ds.Tables[0];
        }

        /// <summary>
        /// 返回一个包含全部数据的DataTable表对象
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllForCommon()
        {
            // Reads the view v_g_wp and renames columns with display captions, returning only the
            // fields a picker needs, ordered by place.
            String str = @" select WPBH 耗材编号 , WPMC 耗材名称 ,wpxdwid 单位编码,wpxdw 单位名称,JHJ 单价,GG 规格,DWSL 单位数量 from v_g_wp A  order by a.place ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }
                /// <summary>
        /// 返回一个包含全部数据的DataTable表对象
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllForCommonBigDW()
        {
            // Differs from GetAllForCommon by taking the wpdwid/wpdw unit columns instead of
            // wpxdwid/wpxdw and by adding wpph, wpyxq and chj.
            String str = "select a.wpbh 耗材编号, a.wpmc 耗材名称, a.wpdwid 单位编码, a.wpdw 单位名称, a.jhj 单价, a.gg 规格, a.dwsl 单位数量, a.wpph 生产批号, a.wpyxq 有效期, a.chj 出货价 from v_g_wp a order by a.place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }

        /// <summary>
        /// 实现根据给定ID,返回一个包含一条数据的DataTable表对象
        /// </summary>
        /// <param name="g_wp_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int g_wp_id)
        {
            // The integer id is formatted straight into the SQL text, so the result has one row
            // when the id exists and is empty otherwise.
            String str = @"select  G_WP_ID , WPBH , WPMC , WPSYLB as wpsylbid, (select name from wz_zdb where wz_zdb_id=a.wpsylb) as wpsylb , JHJ , CHJ , ZDKC , TYMC , SYMC , YWMC , WPDW as wpdwid, (select name from wz_zdb where wz_zdb_id=a.wpdw) as wpdw , WPPH , WPYXQ , SYYQ as syyqid, (select name from wz_zdb where wz_zdb_id=a.syyq) as syyq , CKFW , ZYSX , SCQY , SCXKZ , ZSBH , BZBH , PZRQ , YS , GG , BZ , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , DWSL , WPCZLX as WPCZLXid, (select name from wz_zdb where wz_zdb_id=a.WPCZLX) as wpczlx , WPSYYTFL as WPSYYTFLid, (select name from wz_zdb where wz_zdb_id=a.WPSYYTFL) as WPSYYTFL , WPXZZL as WPXZZLid,(select name from wz_zdb where wz_zdb_id=a.WPXZZL) as WPXZZL , WPXDW as wpxdwid, (select name from wz_zdb where wz_zdb_id=a.wpxdw) as wpxdw,dqkc,xgrq,zdlyl,xhgzr from g_wp a where G_WP_ID = " + g_wp_id + "  order by a.place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the same shape of row as GetDateByID but matched on wpbh, except that SYYQ is
        /// returned only as stored and the WPCZLX name subquery has no alias.
        /// </summary>
        public DataTable GetDateByWPBH(string wpbh)
        {
            String str = @"select G_WP_ID , WPBH , WPMC , WPSYLB as wpsylbid, (select name from wz_zdb where wz_zdb_id=a.wpsylb) as wpsylb , JHJ , CHJ , ZDKC , TYMC , SYMC , YWMC , WPDW as wpdwid, (select name from wz_zdb where wz_zdb_id=a.wpdw) as wpdw , WPPH , WPYXQ , SYYQ , CKFW , ZYSX , SCQY , SCXKZ , ZSBH , BZBH , PZRQ , YS , GG , BZ , CREATE_BY , MODIFY_BY , CREATE_TIME , MODIFY_TIME , PLACE , PYM , KEY , IS_SHOW , IS_DEFAULT_SHOW , DWSL , WPCZLX as WPCZLXid, (select name from wz_zdb where wz_zdb_id=a.WPCZLX) , WPSYYTFL as WPSYYTFLid, (select name from wz_zdb where wz_zdb_id=a.WPSYYTFL) as WPSYYTFL , WPXZZL as WPXZZLid,(select name from wz_zdb where wz_zdb_id=a.WPXZZL) as WPXZZL , WPXDW as wpxdwid, (select name from wz_zdb where wz_zdb_id=a.wpxdw) as wpxdw,dqkc,xgrq,zdlyl,xhgzr from g_wp a where wpbh = :p_wpbh  order by a.place";
            QueryParameterCollection pc = new QueryParameterCollection();
            // A null wpbh is bound as an empty string, so it matches only rows whose wpbh equals
            // that value rather than raising an error.
            pc.Add("p_wpbh", wpbh ?? "", DbType.String);
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str, pc);
            return ds.Tables[0];
        }
        #region 耗材库存查询
        /// <summary>
        /// 耗材库存查询
        /// </summary>
        /// <param name="wpbh"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        /// 
        public DataTable GetKCInfoByWPBH(string wpbh, string start, string end)
        {
            // The range covers whole days: start becomes midnight of its day (inclusive), and end
            // is moved one day forward to midnight (exclusive), so every time on the end day is
            // included; for example, start and end on the same day select just that day.
            // DateTime.Parse throws on text it cannot read, and distinct folds repeated rows.
            String str = "select distinct g_wp_id,wpbh,wpmc,dwsl,rksl,syl,jhj,chj from v_g_wp_rkmx where wpbh=:p_wpbh and shrq  >= to_date('" + DateTime.Parse(start).ToString("yyyy-MM-dd") + " 00:00:00 ','yyyy-mm-dd hh24:mi:ss') and shrq <to_date('" + DateTime.Parse(end).AddDays(1).ToString("yyyy-MM-dd") + " 00:00:00 ','yyyy-mm-dd hh24:mi:ss')";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Only wpbh is bound as a parameter; the two dates are placed into the text after
            // being reformatted by DateTime.Parse.
            pc.Add("p_wpbh", wpbh ?? "", DbType.String);
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str, pc);
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取耗材库存
        /// </summary>
        /// <param name="wpbh"></param>
        /// <returns></returns>
        public int GetKCLByWPBH(string wpbh)
        {
            // Reads the stored dqkc value straight from g_wp rather than summing movement rows.
            string sql = "select dqkc from g_wp where wpbh=:p_wpbh";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_wpbh", wpbh ?? "", DbType.String);
            // At least one g_wp row must match, otherwise Rows[0] throws; if several match, only
            // the first row's value is used.
            DataTable dtSYL = oda.ExecuteDataset(CommandType.Text, sql, pc).Tables[0];
            // The cell is turned into text and handed to BLLCommon.ChangeNumber, which produces
            // the int returned.
            return BLLCommon.ChangeNumber(dtSYL.Rows[0][0].ToString());
        }
        /// <summary>
        /// 获取耗材库存
        /// </summary>
        /// <param name="wpbh"></param>
        /// <returns></returns>
        public int GetKCLByWPBHAndStoreID(string wpbh, string storeID)
        {
            // Sums cksyl over the g_rkmx rows for one wpbh and one ckid; an aggregate with no
            // where-clause matches still yields one row whose value is NULL.
            string sql = "select sum(cksyl) from g_rkmx where wpbh=:p_wpbh and ckid=:p_ckid";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_wpbh", wpbh ?? "", DbType.String);
            pc.Add("p_ckid", storeID ?? "", DbType.String);
            DataTable dtSYL = oda.ExecuteDataset(CommandType.Text, sql, pc).Tables[0];
            // When nothing matched, the NULL cell becomes an empty string before
            // BLLCommon.ChangeNumber converts it.
            return BLLCommon.ChangeNumber(dtSYL.Rows[0][0].ToString());
        }
        #endregion
        #region 四类五表的取值


        /// <summary>
        /// 库存类
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetSYLBySqlString(string sql)
        {
            // The caller's fragment is appended after "where 1=1", so it must be empty or begin
            // with "and". sftx is dqkc minus zdkc; for example, dqkc 5 and zdkc 8 give -3, so
            // negative values mark rows below zdkc.
            string strSQL = @"select distinct wpbh,wpmc,wpsylbid,wpsylb,gg,jhj,chj,wpdwid,wpdw,wpph,syyqid,syyq,wpph as scph, scqy,zdkc,dqkc,dqkc-zdkc as sftx, zdlyl,xhgzr,place from v_g_wp_rkmx where 1=1 " + sql + " order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }
        /// <summary>
        /// 领用类
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetLYLBySqlString(string sql)
        {
            // Same columns and filter mechanism as GetSYLBySqlString, with scph and wpph listed in
            // a different order.
            string strSQL = @"select distinct wpbh,wpmc,wpsylbid,wpsylb,gg,jhj,chj,wpdwid,wpdw,wpph as scph,wpph,syyqid,syyq,scqy,zdkc,dqkc,dqkc-zdkc as sftx,zdlyl,xhgzr,place from v_g_wp_rkmx where 1=1 " + sql + " order by place";
            
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];

        }
        /// <summary>
        /// 维修类
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetWXSYLBySqlString(string sql)
        {
            // Reads g_wp directly and keeps only rows where DQKC is at most ZDKC; for example,
            // both equal to 8 is included. The appended fragment must start with "and", and no
            // order by is applied.
            string strSQL = @"select wpbh,wpmc,wpsylb as wpsylbid,(select name from wz_zdb where wz_zdb_id=a.WPSYLB) as WPSYLB,GG,JHJ,CHJ,wpdw as wpdwid,(select name from wz_zdb where wz_zdb_id=a.WPDW) as wpdw,WPPH,syyq as syyqid,(select name from wz_zdb where wz_zdb_id=a.SYYQ) as SYYQ,SCQY,zdkc,dqkc,zdlyl,xhgzr from g_wp a where DQKC<=ZDKC " + sql;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];

        }
        #endregion
        /// <summary>
        /// 校验物品能否删除,返回不能删除的原因
        /// </summary>
        public string ValidateDel(string wpbh)
        {
            // Stays empty when no referencing rows are found, so an empty return means no blocking
            // reference.
            string result = "";
            // Doubling each single quote keeps the value inside the quoted literal used in the
            // three queries below; null becomes an empty string.
            string safeWpbh = wpbh == null ? "" : wpbh.Replace("'", "''");
            // A new QueryBF is created for each query, so these lookups do not use this instance's
            // oda.
            DataTable dt = new QueryBF().GetTable("select wpbh from g_xmdyhc where wpbh='" + safeWpbh + "'");

            if (dt.Rows.Count > 0)
            {
                result = "此物品在项目对应耗材中已存在，无法删除！";
            }

            // This check runs even if the previous one matched and overwrites its message, so the
            // later tables take priority.
            dt = new QueryBF().GetTable("select wpbh from g_rkmx where wpbh='" + safeWpbh + "'");

            if (dt.Rows.Count > 0)
            {
                result = "此物品已有入库信息，无法删除！";
            }

            // Checked last, so when a wpbh appears in g_xmdyhc, g_rkmx and g_ckmx alike, the
            // g_ckmx message is the one returned.
            dt = new QueryBF().GetTable("select wpbh from g_ckmx where wpbh='" + safeWpbh + "'");

            if (dt.Rows.Count > 0)
            {
                result = "此物品已有出库信息，无法删除！";
            }

            // Only one reason is reported even when several tables reference the item.
            return result;
        }
    }
}
