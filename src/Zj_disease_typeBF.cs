#region << 文 件 说 明 >>
/*
 * 所属模块：  客户端
 * 创建时间：  2016/1/8 14:47:43
 * 文件名：    Zj_disease_typeBF
 */

#endregion

using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Maintains disease type records. Writes go through Oracle stored procedures that return a
    /// status code in p_flag, and reads select from the view v_zj_disease_type. UpDatePlace changes
    /// the ordering column with a direct update.
    /// </summary>
    public class Zj_disease_typeBF
    {
        //数据库访问类
        private OracleDataAccess oda;
        /// <summary>
        /// Receives any non-zero p_flag code, together with the caller's errString by ref and
        /// workID.
        /// </summary>
        private ErrorBF errBF;
        /// <summary>
        /// Runs the SELECT text built by GetAll and GetDateByID. The write methods use oda
        /// directly.
        /// </summary>
        private QueryBF query;

        #region << 构 造 函 数 >>

        /// <summary>
        /// 构造函数
        /// </summary>
        public Zj_disease_typeBF()
        {
            // Each instance creates its own helpers. No connection is opened until a write method
            // calls oda.Open.
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }
        #endregion

        #region<增>
        /// <summary>
        /// 增
        /// </summary>
        /// <param name="bean">Zj_disease_typeBE类对象</param>
        public void Insert(CheckUpBE.Zj_disease_typeBE bean, ref string errString, int workID)
        {
            // flag starts as 0, the value the check after the call treats as success. The
            // procedure overwrites it through the output parameter.
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            // Insert sends no id, place or modify_by. Unlike the diagnose and group type classes,
            // it sends no can_del either.
            paramsCollection.Add("p_create_by", bean.Create_by, DbType.Int32);
            paramsCollection.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramsCollection.Add("p_disease_type_name", bean.Disease_type_name, DbType.String);
            paramsCollection.Add("p_memo", bean.Memo, DbType.String);
            paramsCollection.Add("p_key", bean.Key, DbType.String);
            paramsCollection.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramsCollection.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);

            paramsCollection.Add("p_flag", flag, DbType.String);
            // p_flag is an output string parameter, and its Size gives the provider room for a
            // returned code of up to 100 characters.
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            // The connection is open only around the procedure call. It is closed once the output
            // value has been read.
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_disease_type", paramsCollection);
            flag = paramsCollection["p_flag"].Value.ToString();
            oda.Close();
            // Only a non-zero code reaches errBF. On 0, errString is left exactly as the caller
            // passed it, so an empty string passed in stays empty on success.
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
        /// <param name="bean">Zj_disease_typeBE类对象</param>
        public void UpDate(CheckUpBE.Zj_disease_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            // UpDate identifies the row by Disease_type_id and records Modify_by. It also sends
            // Place, so a full update always carries the ordering value.
            paramsCollection.Add("p_disease_type_id", bean.Disease_type_id, DbType.Int32);
            paramsCollection.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paramsCollection.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paramsCollection.Add("p_disease_type_name", bean.Disease_type_name, DbType.String);
            paramsCollection.Add("p_memo", bean.Memo, DbType.String);
            paramsCollection.Add("p_place", bean.Place, DbType.Int32);
             paramsCollection.Add("p_key", bean.Key, DbType.String);
            paramsCollection.Add("p_is_show", bean.Is_show, DbType.Int32);
            paramsCollection.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paramsCollection.Add("p_flag", flag, DbType.String);
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_zj_disease_type", paramsCollection);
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
        /// <param name="bean">Zj_disease_typeBE类对象</param>
        public void Delete(CheckUpBE.Zj_disease_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection paramsCollection = new QueryParameterCollection();
            // Only the id is sent. Any failure the procedure reports comes back as a non-zero
            // p_flag and is handled as in Insert.
            paramsCollection.Add("p_disease_type_id", bean.Disease_type_id, DbType.Int32);
            paramsCollection.Add("p_flag", flag, DbType.String);
            paramsCollection["p_flag"].Direction = ParameterDirection.Output;
            paramsCollection["p_flag"].Size = 100;


            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_disease_type", paramsCollection);
            flag = paramsCollection["p_flag"].Value.ToString();
            oda.Close();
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
            // Selects from the view rather than the table, so use_state_name, create_by_name and
            // modify_by_name come along with the ids. No ORDER BY is given, so row order is not
            // fixed here.
            string sql = "select " +

	        "  disease_type_id " +

 	        " , create_by " +

 	        " , modify_by " +

 	        " , use_state_id " +

 	        " , disease_type_name " +

 	        " , memo " +

 	        " , place " +

 	        " , pym " +
            " , key " +
            " ,can_del, is_show , is_defalt_show " +
 	        " ,create_time" +
            ", modify_time" +
            ",use_state_name"+
            ",create_by_name" +
            ",modify_by_name"+
             " from v_zj_disease_type";





            return query.GetTable(sql);
        }

        /// <summary>
        /// 通过ID获取 Zj_disease_typeBE
        /// </summary>
        public DataTable GetDateByID(int disease_type_id)
        {
            // Uses the same column list as GetAll, filtered by the integer id written into the SQL
            // text. An id with no row selects nothing.
            string sql = "select " +

          "  disease_type_id " +

         " , create_by " +

         " , modify_by " +

         " , use_state_id " +

         " , disease_type_name " +

         " , memo " +

         " , place " +

         " , pym " +
          " , key " +

          " , can_del, is_show , is_defalt_show " +
         " ,create_time" +
         ", modify_time"+
            ",use_state_name" +
            ",create_by_name" +
            ",modify_by_name" +
         " from v_zj_disease_type where disease_type_id = " + disease_type_id;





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

            // Writes the table directly, bypassing the procedures and p_flag, so no error code is
            // produced. modify_by is set to workID.
            string sql = "update zj_disease_type set place = " + place + ", modify_by = " + workID + " where disease_type_id  = " + id + "";

            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // Returns true only when exactly one row changed. For example, an id with no matching
            // row affects 0 rows and gives false.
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
