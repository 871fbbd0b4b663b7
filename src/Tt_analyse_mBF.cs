/*
 * Creates, changes and deletes analyse_m rows through stored procedures and reads them back from
 * the v_tt_analyse_m view as DataTables. Each write method copies fields from a Tt_analyse_mBE
 * into a parameter collection, opens the shared oda connection, runs its procedure, reads the
 * p_flag output and closes the connection. It then passes any flag other than "0" to errBF along
 * with errString and workID. Reads build a SQL string and go through query.GetTable rather than
 * oda. The write methods return nothing, so callers learn of a problem only through errString.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tt_analyse_mBF
    {
        /// <summary>
        /// One connection object is shared by the three write methods; each opens it just before
        /// its procedure and closes it after reading p_flag, so nothing stays open between calls.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        ErrorBF errBF;
        /// <summary>
        /// Only the three read methods use this; the write methods never touch it.
        /// </summary>
        QueryBF query;

        //构造函数
        public Tt_analyse_mBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 对应插入数据库存储过程方法InsertDate
        /// </summary>
        public void Insert(Tt_analyse_mBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Insert sends only creator, type, content and memo; use_state_id and place are not
            // passed here, so only UpDate can set them.
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_analyse_m_type_id", bean.Analyse_m_type_id, DbType.Int32);
            param.Add("p_content", bean.Content, DbType.String);
            param.Add("p_memo", bean.Memo, DbType.String);
            // p_flag starts as "0" and is made an output parameter below; the procedure's value
            // replaces it, and the check after Close treats "0" as the only result that skips the
            // error path.
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            // For an output string the size tells the provider how much of the returned flag to
            // hold, here up to 100 characters.
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_analyse_m", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            // errString is handed on by reference only on this path; when the flag is "0" it keeps
            // whatever value the caller passed in.
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 对应更新方法UpDate，并在这里真正执行
        /// </summary>
        public void UpDate(Tt_analyse_mBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // The row is picked by Ill_analyse_m_id; the other six values, including use_state_id
            // and place that Insert omits, are all sent as the bean holds them.
            param.Add("p_ill_analyse_m_id", bean.Ill_analyse_m_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_analyse_m_type_id", bean.Analyse_m_type_id, DbType.Int32);
            param.Add("p_content", bean.Content, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tt_analyse_m", param);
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
        public void Delete(Tt_analyse_mBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Only Ill_analyse_m_id is read from the bean; its other fields are ignored.
            param.Add("p_ill_analyse_m_id", bean.Ill_analyse_m_id, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tt_analyse_m", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取tt_analyse_m全部数据
        /// </summary>
        public DataTable GetAll()
        {
            // The column pieces are joined with no separator, so each keeps its own comma or
            // space. ", modify_time " ends in a space and " from" starts with one, which keeps
            // ",use_state_name" and ",modify_by_name" apart from the words around them.
            string sql = "select "
             + " ill_analyse_m_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", analyse_m_type_id "
             + ", content "
             + ", place "
             + ", memo "
             + ", create_time "
             + ", modify_time "
+",use_state_name"
+",create_by_name"
+",modify_by_name"

             + " from v_tt_analyse_m";
            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据ID获取表中的特定数据，传入条件为：ill_analyse_m_id => int
        /// </summary>
        public DataTable GetDateByID(int ill_analyse_m_id)
        {
            // The int is appended as text, so an id of 42 ends the query with "where
            // ill_analyse_m_id = 42".
            string sql = "select "
             + " ill_analyse_m_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", analyse_m_type_id "
             + ", content "
             + ", place "
             + ", memo "
             + ", create_time "
             + ", modify_time "
+",use_state_name"
+",create_by_name"
+",modify_by_name"


             + " from v_tt_analyse_m where ill_analyse_m_id = " + ill_analyse_m_id;
            return query.GetTable(sql);
        }
        /// <summary>
        /// 根据类型ID获取表中的特定数据，传入条件为：ill_analyse_m_type_id => int
        /// </summary>
        public DataTable GetDateByTypeID(int ill_analyse_m_type_id)
        {
            // This filters on analyse_m_type_id, so one type can return several rows; a type id of
            // 3 ends the query with "where analyse_m_type_id = 3".
            string sql = "select "
             + " ill_analyse_m_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", analyse_m_type_id "
             + ", content "
             + ", place "
             + ", memo "
             + ", create_time "
             + ", modify_time "
+",use_state_name"
+",create_by_name"
+",modify_by_name"

             + " from v_tt_analyse_m where analyse_m_type_id = " + ill_analyse_m_type_id;
            return query.GetTable(sql);
        }
    }
}
