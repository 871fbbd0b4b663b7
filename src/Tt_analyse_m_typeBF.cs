/*
 * Maintains analyse_m_type rows through the ins_, upd_ and del_tt_analyse_m_type stored procedures
 * and lists them from the v_tt_analyse_m_type view. Each write method maps a Tt_analyse_m_typeBE
 * onto procedure parameters and runs the call between oda.Open and oda.Close. It then sends any
 * p_flag value other than "0" to errBF with errString and workID. Reads give query a SQL string
 * and return the DataTable it produces.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tt_analyse_m_typeBF
    {
        /// <summary>
        /// Each write method opens this connection and closes it again, so no connection is held
        /// between calls.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;
        //构造函数
        public Tt_analyse_m_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 对应插入数据库存储过程方法InsertDate
        /// </summary>
        public void Insert(Tt_analyse_m_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Insert passes is_defalt_show but neither is_show nor place; only UpDate sets those
            // two.
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_analyse_m_type_name", bean.Analyse_m_type_name, DbType.String);
            param.Add("p_memo", bean.Memo, DbType.String);
            // Key goes out as a string, while pym, which both reads return, is not passed by any
            // write method in this class.
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            // The value read back after the call decides the outcome; "0" is the only value that
            // skips errBF.
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_analyse_m_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            // errString changes only on this path; with "0" the caller's value stays as it was, so
            // a caller that tests errString afterwards needs to clear it before the call.
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 对应更新方法UpDate，并在这里真正执行
        /// </summary>
        public void UpDate(Tt_analyse_m_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // The row is picked by Analyse_m_type_id, and the eight values after it are sent
            // exactly as the bean holds them.
            param.Add("p_analyse_m_type_id", bean.Analyse_m_type_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_analyse_m_type_name", bean.Analyse_m_type_name, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_is_show", bean.Is_show, DbType.Int32);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tt_analyse_m_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除方法
        /// ！！！强调！！！ 此删除为硬删除，若需实现软删除，请更新对应标志，推荐用use_state_id更新为0
        /// </summary>
        public void Delete(Tt_analyse_m_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Only Analyse_m_type_id is read; the rest of the bean is ignored.
            param.Add("p_analyse_m_type_id", bean.Analyse_m_type_id, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tt_analyse_m_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取tt_analyse_m_type全部数据
        /// </summary>
        public DataTable GetAll()
        {
            // The view supplies use_state_name, create_by_name and modify_by_name next to the
            // table columns. Those pieces have no spaces of their own, so the trailing space in ",
            // modify_time " and the leading space in " from" keep the words apart.
            string sql = "select "
             + " analyse_m_type_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", analyse_m_type_name "
             + ", place "
             + ", memo "
             + ", key "
             + ", pym "
             + ", is_show "
             + ", is_defalt_show "
             + ", can_del "
             + ", create_time "
             + ", modify_time "
+",use_state_name"
+",create_by_name"
+",modify_by_name"
             + " from v_tt_analyse_m_type";
            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据ID获取表中的特定数据，传入条件为：analyse_m_type_id => int
        /// </summary>
        public DataTable GetDateByID(int analyse_m_type_id)
        {
            // The int id is appended as text, so 7 ends the query with "where analyse_m_type_id =
            // 7".
            string sql = "select "
             + " analyse_m_type_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", analyse_m_type_name "
             + ", place "
             + ", memo "
             + ", key "
             + ", pym "
             + ", is_show "
             + ", is_defalt_show "
             + ", can_del "
             + ", create_time "
             + ", modify_time "
+",use_state_name"
+",create_by_name"
+",modify_by_name"
             + " from v_tt_analyse_m_type where analyse_m_type_id = " + analyse_m_type_id;
            return query.GetTable(sql);
        }
    }
}
