#region << 文 件 说 明 >>
/*
 * 所属模块：  后台录入
 * 创建时间：  2016/1/27 9:49:07
 * 文件名：    Zj_mc_diagnose_typeBF
 * 说     明： Zj_mc_diagnose_typeBL数据业务层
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
    /// Zj_mc_diagnose_typeBL数据业务层
    /// </summary>
    public class Zj_mc_diagnose_typeBF
    {
        //数据库访问类
        private OracleDataAccess oda;
        /// <summary>
        /// Is given any non-zero code from p_flag, along with the caller's errString by ref and the
        /// workID of the operator.
        /// </summary>
        private ErrorBF errBF;
        /// <summary>
        /// Executes the SELECT text of GetAll and GetDateByID. Procedures and place updates go
        /// through oda instead.
        /// </summary>
        private QueryBF query;

        #region << 构 造 函 数 >>

        /// <summary>
        /// Zj_mc_diagnose_typeBL
        /// </summary>
        public Zj_mc_diagnose_typeBF()
        {
            // Each instance builds its own data access and helper objects. Nothing touches the
            // database until a method runs.
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }
        #endregion

        #region<增>
        /// <summary>
        /// 增
        /// </summary>
        /// <param name="bean">Zj_mc_diagnose_typeBE类对象</param>
        public void Insert(CheckUpBE.Zj_mc_diagnose_typeBE bean, ref string errString, int workID)
        {
            // Defaults to 0 so that the output parameter has an initial value. After the call it
            // holds the procedure's code, with 0 treated as success.
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            paramsCollection.Add("p_create_by", bean.Create_by, DbType.Int32);
            paramsCollection.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramsCollection.Add("p_mc_diagnose_type_name", bean.Mc_diagnose_type_name, DbType.String);
            paramsCollection.Add("p_memo", bean.Memo, DbType.String);
            paramsCollection.Add("p_key", bean.Key, DbType.String);
            // Unlike the disease type class, this class passes Can_del on both insert and update,
            // so the caller sets whether the row may later be deleted.
            paramsCollection.Add("p_can_del", bean.Can_del, DbType.Int32);
            paramsCollection.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramsCollection.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paramsCollection.Add("p_flag", flag, DbType.String);
            // Marking p_flag as output with a Size of 100 lets the provider return a string code
            // of up to 100 characters.
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            // Open and Close bracket a single procedure call. The output parameter is read before
            // Close.
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_mc_diagnose_type", paramsCollection);
            // The procedure's result is taken from p_flag, not from the affected-row count.
            flag = paramsCollection["p_flag"].Value.ToString();
            oda.Close();
            // Any code other than 0 is handed to errBF. For 0, errString stays as the caller
            // passed it, so a caller can start with an empty string and test it afterwards.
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
        /// <param name="bean">Zj_mc_diagnose_typeBE类对象</param>
        public void UpDate(CheckUpBE.Zj_mc_diagnose_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            // Update keys on Mc_diagnose_type_id and sends Modify_by and Place in addition to the
            // fields used by Insert.
            paramsCollection.Add("p_mc_diagnose_type_id", bean.Mc_diagnose_type_id, DbType.Int32);
            paramsCollection.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramsCollection.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramsCollection.Add("p_mc_diagnose_type_name", bean.Mc_diagnose_type_name, DbType.String);
            paramsCollection.Add("p_memo", bean.Memo, DbType.String);
            paramsCollection.Add("p_place", bean.Place, DbType.Int32);
            paramsCollection.Add("p_key", bean.Key, DbType.String);
            paramsCollection.Add("p_can_del", bean.Can_del, DbType.Int32);
            paramsCollection.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramsCollection.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paramsCollection.Add("p_flag", flag, DbType.String);
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_zj_mc_diagnose_type", paramsCollection);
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
        /// <param name="bean">Zj_mc_diagnose_typeBE类对象</param>
        public void Delete(CheckUpBE.Zj_mc_diagnose_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            // Delete needs only the id. The procedure decides the outcome, and a non-zero p_flag
            // is reported as in Insert.
            paramsCollection.Add("p_mc_diagnose_type_id", bean.Mc_diagnose_type_id, DbType.Int32);
            paramsCollection.Add("p_flag", flag, DbType.String);
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_mc_diagnose_type", paramsCollection);
            flag = paramsCollection["p_flag"].Value.ToString();
            oda.Close();
            // The same status handling as Insert, so a failed delete shows up only through
            // errString.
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
            // Reads the view v_zj_mc_diagnose_type, which also supplies use_state_name,
            // create_by_name and modify_by_name next to the ids. No ORDER BY is given.
            string sql = "select " +

	        "  mc_diagnose_type_id " +

 	        " , create_by " +

 	        " , modify_by " +

 	        " , use_state_id " +

 	        " , mc_diagnose_type_name " +

 	        " , memo " +

 	        " , place " +

 	        " , pym " +

 	        " , key " +

 	        " , can_del " +

 	        " , is_show " +

 	        " , is_defalt_show " +

 	        " , create_time " +

 	        " , modify_time" +
            ",use_state_name"+
            ",create_by_name" +
            ",modify_by_name"+
	        " from v_zj_mc_diagnose_type";




            return query.GetTable(sql);
        }

        /// <summary>
        /// 通过ID获取 Zj_mc_diagnose_typeBE
        /// </summary>
        public DataTable GetDateByID(int mc_diagnose_type_id)
        {
            // Uses the same columns as GetAll, with the integer id concatenated into the where
            // clause. An id with no row yields no rows.
            string sql = "select " +

          "  mc_diagnose_type_id " +

         " , create_by " +

         " , modify_by " +

         " , use_state_id " +

         " , mc_diagnose_type_name " +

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
         "  from v_zj_mc_diagnose_type where mc_diagnose_type_id = " + mc_diagnose_type_id;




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

            // A direct update on the table, bypassing the procedures, so no p_flag code is
            // produced. modify_by records workID.
            string sql = "update zj_mc_diagnose_type set place = " + place + ", modify_by = " + workID + " where mc_diagnose_type_id  = " + id + "";

            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // Returns true only for exactly one affected row. A missing id gives 0 rows and false.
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
