/*
 * Maintains gr_discount_type rows, each with a discont value, through the ins_, upd_ and
 * del_tt_gr_discount_type stored procedures and reads them from the tt_gr_discount_type table.
 * Each write maps a Tt_gr_discount_typeBE onto parameters and runs its call between oda.Open and
 * oda.Close. It then passes any p_flag other than "0", with errString and workID, to errBF. Reads
 * build a select string and return the DataTable that query.GetTable produces for it.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tt_gr_discount_typeBF
    {
        /// <summary>
        /// Each write method opens and closes this connection around its procedure call; the reads
        /// use query instead.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;

        //构造函数
        public Tt_gr_discount_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 对应插入数据库存储过程方法InsertDate
        /// </summary>
        public void Insert(Tt_gr_discount_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Insert passes place and both display flags; neither write method in this class has a
            // can_del parameter.
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_gr_discount_type_name", bean.Gr_discount_type_name, DbType.String);
            // Discont is declared here as DbType.Int32.
            param.Add("p_discont", bean.Discont, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_is_show", bean.Is_show, DbType.Int32);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            // This starts as "0" and is switched to an output below; the procedure's value
            // replaces it after the call.
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_gr_discount_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            // errString is handed on only when the returned flag differs from "0"; otherwise it
            // keeps the caller's value.
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 对应更新方法UpDate，并在这里真正执行
        /// </summary>
        public void UpDate(Tt_gr_discount_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // The row is picked by Gr_discount_type_id; UpDate sends the same fields as Insert,
            // with modify_by in place of create_by.
            param.Add("p_gr_discount_type_id", bean.Gr_discount_type_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_gr_discount_type_name", bean.Gr_discount_type_name, DbType.String);
            param.Add("p_discont", bean.Discont, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_is_show", bean.Is_show, DbType.Int32);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tt_gr_discount_type", param);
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
        public void Delete(Tt_gr_discount_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Only Gr_discount_type_id is read from the bean.
            param.Add("p_gr_discount_type_id", bean.Gr_discount_type_id, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tt_gr_discount_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取tt_gr_discount_type全部数据
        /// </summary>
        public DataTable GetAll()
        {
            // These reads use the table, not a view, so no name columns or create_time come back.
            // discont is returned under that exact spelling.
            string sql = "select "
             + " gr_discount_type_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", gr_discount_type_name "
             + ", discont "
             + ", memo "
             + ", place "
             + ", pym "
             + ", key "
             + ", is_show "
             + ", is_defalt_show "
             + ", modify_time "
             + " from tt_gr_discount_type";
            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据ID获取表中的特定数据，传入条件为：gr_discount_type_id => int
        /// </summary>
        public DataTable GetDateByID(int gr_discount_type_id)
        {
            // The int id is appended as text, so 2 ends the query with "where gr_discount_type_id
            // = 2".
            string sql = "select "
             + " gr_discount_type_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", gr_discount_type_name "
             + ", discont "
             + ", memo "
             + ", place "
             + ", pym "
             + ", key "
             + ", is_show "
             + ", is_defalt_show "
             + ", modify_time "
             + " from tt_gr_discount_type where gr_discount_type_id = " + gr_discount_type_id;
            return query.GetTable(sql);
        }
    }
}
