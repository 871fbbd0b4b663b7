#region << 文 件 说 明 >>
/*
 * 所属模块：  客户端
 * 创建时间：  2016/1/8 16:58:54
 * 文件名：    Zj_mc_stateBF
 */

#endregion

using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Edits and lists records of the mc state table. Only UpDate and UpDatePlace write, and there
    /// is no Insert or Delete here, so the set of rows itself is not changed by this class.
    /// </summary>
    public class Zj_mc_stateBF
    {
        //数据库访问类
        private OracleDataAccess oda;
        /// <summary>
        /// Gets any non-zero p_flag code from UpDate, with the caller's errString by ref and
        /// workID.
        /// </summary>
        private ErrorBF errBF;
        /// <summary>
        /// Runs the SELECTs of GetAll and GetDateByID.
        /// </summary>
        private QueryBF query;

        #region << 构 造 函 数 >>

        /// <summary>
        /// 构造函数
        /// </summary>
        public Zj_mc_stateBF()
        {
            // Creates per-instance helpers. The connection opens only inside UpDate and
            // UpDatePlace.
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }
        #endregion

        #region<改>
        /// <summary>
        /// 改
        /// </summary>
        /// <param name="bean">Zj_mc_stateBE类对象</param>
        public void UpDate(CheckUpBE.Zj_mc_stateBE bean, ref string errString, int workID)
        {
            // 0 is the initial output value and the code the check below treats as success.
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            // Unlike the type classes, no name parameter is sent, so mc_state_name cannot be
            // changed through this method.
            paramsCollection.Add("p_mc_state_id", bean.Mc_state_id, DbType.Int32);
            paramsCollection.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramsCollection.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramsCollection.Add("p_memo", bean.Memo, DbType.String);
            paramsCollection.Add("p_place", bean.Place, DbType.Int32);
            paramsCollection.Add("p_key", bean.Key, DbType.String);
            paramsCollection.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramsCollection.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
              paramsCollection.Add("p_flag", flag, DbType.String);
            // An output string parameter with Size 100, which lets the procedure return a status
            // code.
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_zj_mc_state", paramsCollection);
            flag = paramsCollection["p_flag"].Value.ToString();
            oda.Close();
            // A non-zero code is passed to errBF. On success errString keeps the caller's value.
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

            // Reads v_zj_mc_state, which supplies mc_state_name and the three *_name columns. No
            // ORDER BY is given.
            string sql = "select " +

	         " mc_state_id " +

 	        " , create_by " +

 	        " , modify_by " +

 	        " , use_state_id " +

 	        " , mc_state_name " +

 	        " , memo " +
            " ,pym" +
 	        " , place " +

 	        " , key " +

 	        " , is_show " +

 	        " , is_defalt_show " +
            " ,can_del"+
             " , modify_time" +

 	        " , create_time" +
            ",use_state_name" +
            ",create_by_name" +
            ",modify_by_name" +
	        " from v_zj_mc_state";





            return query.GetTable(sql);
        }

        /// <summary>
        /// 通过ID获取 Zj_mc_stateBE
        /// </summary>
        public DataTable GetDateByID(int mc_state_id)
        {
            // Uses the same columns as GetAll, filtered by the integer id in the SQL text.
            string sql = "select " +

           " mc_state_id " +

         " , create_by " +

         " , modify_by " +

         " , use_state_id " +

         " , mc_state_name " +

         " , memo " + " ,pym" +
         " , place " +

         " , key " +

         " , is_show " +

         " , is_defalt_show " + " ,can_del" +
 	      " , modify_time" +

 	       " , create_time" +
             ",use_state_name" +
             ",create_by_name" +
             ",modify_by_name" +
         " from v_zj_mc_state where mc_state_id = " + mc_state_id;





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

            // A direct table update with no p_flag status. modify_by records workID.
            string sql = "update zj_mc_state set place = " + place + ", modify_by = " + workID + " where mc_state_id  = " + id + "";

            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row was updated. A missing id gives false.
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
