/*
 * Maintains pay-type records. Insert, update and delete go through Oracle stored procedures, while
 * reads and the place change use direct SQL. Each write method fills a QueryParameterCollection
 * from the bean, adds a string output parameter p_flag, opens the connection, runs the procedure,
 * reads p_flag back and closes. Any p_flag other than "0" is passed to ErrorBF.GetErrStrByCode,
 * which fills errString for the given worker. Another read lists the creators found in payment
 * detail records.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Sf_pay_typeBF
    {
        /// <summary>
        /// One connection shared by all write methods; each method opens it before and closes it
        /// after its single command.
        /// </summary>
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Sf_pay_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 方法名：Insert
        /// 功    能：插入单个记录
        /// 参    数: beanSf_pay_type
        /// </summary>
        public void Insert(CheckUpBE.Sf_pay_typeBE bean, ref string errString, int workID)
        {
            // Starts as "0", the success code; the value actually checked is the one read back
            // from the output parameter after the call.
            string falg = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_create_by", bean.Create_by, DbType.Int32);
         
            qpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            qpc.Add("p_pay_type_name", bean.Pay_type_name, DbType.String);
            qpc.Add("p_memo", bean.Memo, DbType.String);
            // Unlike the pay-mode insert, this insert also passes place and pym.
            qpc.Add("p_place", bean.Place, DbType.Int32);
            qpc.Add("p_pym", bean.Pym, DbType.String);
            qpc.Add("p_key", bean.Key, DbType.String);
            qpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            qpc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            qpc.Add("p_flag", falg, DbType.String);
            // p_flag is the only channel for procedure errors, and 100 characters is the room
            // reserved for the returned code.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();
            // The affected-row count in Result is not used; success is judged only from p_flag.
            int Result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_sf_pay_type", qpc);
            falg = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (falg != "0")
            {
                errBF.GetErrStrByCode(falg.ToString(), ref errString, workID);
            }

        }

        /// <summary>
        /// 方法名：UpDate
        /// 功    能：修改单个记录
        /// 参    数: beanSf_pay_type
        /// </summary>
        public void UpDate(CheckUpBE.Sf_pay_typeBE bean, ref string errString, int workID)
        {
            string falg = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Update sends pay_type_id plus every editable field including place, but no pym, so
            // upd_sf_pay_type receives no pym value.
            qpc.Add("p_pay_type_id", bean.Pay_type_id, DbType.Int32);
             qpc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            qpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            qpc.Add("p_pay_type_name", bean.Pay_type_name, DbType.String);
            qpc.Add("p_memo", bean.Memo, DbType.String);
            qpc.Add("p_place", bean.Place, DbType.Int32);
            qpc.Add("p_key", bean.Key, DbType.String);
            qpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            qpc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            qpc.Add("p_flag", falg, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();
            int Result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_sf_pay_type", qpc);
            falg = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (falg != "0")
            {
                errBF.GetErrStrByCode(falg.ToString(), ref errString, workID);
            }

        }

        /// <summary>
        /// 方法名：Delete
        /// 功    能：删除单个记录
        /// 参    数: beanSf_pay_type
        /// </summary>
        public void Delete(CheckUpBE.Sf_pay_typeBE bean, ref string errString, int workID)
        {
            string falg = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Only pay_type_id is sent; any error from del_sf_pay_type reaches the caller only
            // through p_flag and errString.
            qpc.Add("p_pay_type_id", bean.Pay_type_id, DbType.Int32);
            qpc.Add("p_flag", falg, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;

            oda.Open();
            int Result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_sf_pay_type", qpc);
            falg = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (falg != "0")
            {
                errBF.GetErrStrByCode(falg.ToString(), ref errString, workID);
            }

        }

        /// <summary>
        /// 方法名：GetAll
        /// 功    能：获取所有记录
        /// </summary>
        public DataTable GetAll()
        {
            // GetAll and GetDateByID both read v_sf_pay_type with the same column list.
            string strSql = @"select  pay_type_id , create_by , modify_by , use_state_id , pay_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_sf_pay_type";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// Reads payment detail records, not pay types: distinct collapses repeated entries to one
        /// row per create_by_name and real_name pair, so a creator with 50 payment rows appears
        /// once.
        /// </summary>
        public DataTable GetAllAccountCreateby()
        {
            string strSql = @"select distinct create_by_name,real_name from v_sf_check_pay_detail t";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 方法名：GetDateByID
        /// 功    能：根据ID获取记录详细信息
        /// </summary>
        public DataTable GetDateByID(int pay_type_id)
        {
            string strSql = "select  pay_type_id , create_by , modify_by , use_state_id , pay_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_sf_pay_type where pay_type_id = " + pay_type_id + "";
            return query.GetTable(strSql);
        }


        /// <summary>
        /// 方法名：UpDatePlace
        /// 功    能：修改某个表的Place
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Writes sf_pay_type directly, setting place and modify_by without a procedure or
            // p_flag check.
            string sql = "update sf_pay_type set place = " + place + ", modify_by = " + workID + " where pay_type_id  = " + id;
            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed: an id that matches no row returns false.
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
