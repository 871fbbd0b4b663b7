#region << 文 件 说 明 >>
/*
 * 所属模块：  后台录入
 * 创建时间：  2016/1/27 9:49:19
 * 文件名：    Zj_mc_group_typeBF
 * 说     明： Zj_mc_group_typeBL数据业务层
 *           *
 */

#endregion

using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Zj_mc_group_typeBL数据业务层
    /// </summary>
    public class Zj_mc_group_typeBF
    {
        //数据库访问类
        private OracleDataAccess oda;
        /// <summary>
        /// Gets a non-zero procedure code, the caller's errString by ref, and workID.
        /// </summary>
        private ErrorBF errBF;
        /// <summary>
        /// Used only for the SELECTs in GetAll and GetDateByID. The writes run through oda.
        /// </summary>
        private QueryBF query;

        #region << 构 造 函 数 >>

        /// <summary>
        /// Zj_mc_group_typeBL
        /// </summary>
        public Zj_mc_group_typeBF()
        {
            // Helper objects are created per instance. The connection is opened later, inside each
            // write method.
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }
        #endregion

        #region<增>
        /// <summary>
        /// 增
        /// </summary>
        /// <param name="bean">Zj_mc_group_typeBE类对象</param>
        public void Insert(CheckUpBE.Zj_mc_group_typeBE bean, ref string errString, int workID)
        {
            // Starts at 0 as the initial output value. After the call it carries the procedure's
            // code, with 0 treated as success.
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            paramsCollection.Add("p_create_by", bean.Create_by, DbType.Int32);
            paramsCollection.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramsCollection.Add("p_mc_group_type_name", bean.Mc_group_type_name, DbType.String);
            paramsCollection.Add("p_memo", bean.Memo, DbType.String);
            paramsCollection.Add("p_key", bean.Key, DbType.String);
            // Can_del, Is_show and Is_defalt_show are sent on insert here, the same set the
            // diagnose type class sends.
            paramsCollection.Add("p_can_del", bean.Can_del, DbType.Int32);
            paramsCollection.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramsCollection.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paramsCollection.Add("p_flag", flag, DbType.String);
            // As an output string parameter, p_flag needs a Size, here 100 characters, for the
            // returned code.
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            // The connection is opened right before the call and closed after p_flag is read. That
            // order lets the output value be collected first.
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_mc_group_type", paramsCollection);
            // The outcome comes from the p_flag output value, not from the affected-row count.
            flag = paramsCollection["p_flag"].Value.ToString();
            oda.Close();
            // Only a non-zero code goes to errBF. A successful call leaves errString untouched.
            if (flag != "0")
            {
                this.errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region<改>
        /// <summary>
        /// 改
        /// </summary>
        /// <param name="bean">Zj_mc_group_typeBE类对象</param>
        public void UpDate(CheckUpBE.Zj_mc_group_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            // Rows are matched on Mc_group_type_id, and the modifying user goes in p_modify_by.
            paramsCollection.Add("p_mc_group_type_id", bean.Mc_group_type_id, DbType.Int32);
            paramsCollection.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramsCollection.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramsCollection.Add("p_mc_group_type_name", bean.Mc_group_type_name, DbType.String);
            paramsCollection.Add("p_memo", bean.Memo, DbType.String);
            // Place travels with every full update, so the caller must pass the value it wants
            // kept.
            paramsCollection.Add("p_place", bean.Place, DbType.Int32);
            paramsCollection.Add("p_key", bean.Key, DbType.String);
            paramsCollection.Add("p_can_del", bean.Can_del, DbType.Int32);
            paramsCollection.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramsCollection.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paramsCollection.Add("p_flag", flag, DbType.String);
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_zj_mc_group_type", paramsCollection);
            flag = paramsCollection["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                this.errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region<删>
        /// <summary>
        /// 删
        /// </summary>
        /// <param name="bean">Zj_mc_group_typeBE类对象</param>
        public void Delete(CheckUpBE.Zj_mc_group_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            // Delete sends just the id, and any reported failure arrives through p_flag.
            paramsCollection.Add("p_mc_group_type_id", bean.Mc_group_type_id, DbType.Int32);
            paramsCollection.Add("p_flag", flag, DbType.String);
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_mc_group_type", paramsCollection);
            flag = paramsCollection["p_flag"].Value.ToString();
            oda.Close();
            // A failed delete is visible to the caller only through errString.
            if (flag != "0")
            {
                this.errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region<查>
        /// <summary>
        /// 查表所有值
        /// </summary>
        public DataTable GetAll()
        {
            // Reads v_zj_mc_group_type, so use_state_name, create_by_name and modify_by_name
            // arrive with the ids. There is no ORDER BY.
            string sql = "select " +

	        "  mc_group_type_id " +

 	        " , create_by " +

 	        " , modify_by " +

 	        " , use_state_id " +

 	        " , mc_group_type_name " +

 	        " , memo " +

 	        " , place " +

 	        " , pym " +

 	        " , key " +

 	        " , can_del " +

 	        " , is_show " +

 	        " , is_defalt_show " +

 	        " , create_time " +

 	        " , modify_time"+
            ",use_state_name" +
            ",create_by_name" +
            ",modify_by_name" +
	        " from v_zj_mc_group_type";




            return query.GetTable(sql);
        }

        /// <summary>
        /// 通过ID获取 Zj_mc_group_typeBE
        /// </summary>
        public DataTable GetDateByID(int mc_group_type_id)
        {
            // Same column list as GetAll, filtered by the integer id placed in the SQL text. An
            // unknown id returns no rows.
            string sql = "select " +

          "  mc_group_type_id " +

         " , create_by " +

         " , modify_by " +

         " , use_state_id " +

         " , mc_group_type_name " +

         " , memo " +

         " , place " +

         " , pym " +

         " , key " +

         " , can_del " +

         " , is_show " +

         " , is_defalt_show " +

         " , create_time " +

         " , modify_time" +
            ",use_state_name" +
            ",create_by_name" +
            ",modify_by_name" +
         " from v_zj_mc_group_type where mc_group_type_id = " + mc_group_type_id;




            return query.GetTable(sql);
        }

        /// <summary>
        /// 修改序号位置
        /// </summary>
        /// <param name="id">类型id</param>
        /// <param name="place">序号位置</param>
        /// <param name="workID">操作人</param>
        /// <returns>是否修改成功</returns>
        public bool UpDatePlace(int id, int place, int workID)
        {

            // Updates the table directly rather than through a procedure, so there is no p_flag
            // status. modify_by is set to workID.
            string sql = "update zj_mc_group_type set place = " + place + ", modify_by = " + workID + " where mc_group_type_id  = " + id + "";

            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // Exactly one changed row gives true. Zero rows, as for an unknown id, gives false.
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        #endregion
    }
}
