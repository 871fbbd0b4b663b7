/*
 * Maintains gr_class_type rows through the ins_, upd_ and del_tt_gr_class_type stored procedures
 * and reads them straight from the tt_gr_class_type table. Each write fills parameters from a
 * Tt_gr_class_typeBE and runs its call between oda.Open and oda.Close. It then forwards any p_flag
 * other than "0", with errString and workID, to errBF. Reads build a select and hand it to
 * query.GetTable.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tt_gr_class_typeBF
    {
        /// <summary>
        /// The writes open and close this connection around each procedure call; the reads go
        /// through query.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        ErrorBF errBF;
        QueryBF query;

        //构造函数
        public Tt_gr_class_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 对应插入数据库存储过程方法InsertDate
        /// </summary>
        public void Insert(Tt_gr_class_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Insert sends every field in the bean except place and modify_by; UpDate is the only
            // method here that sets place.
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_gr_class_type_name", bean.Gr_class_type_name, DbType.String);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_can_del", bean.Can_del, DbType.Int32);
            param.Add("p_is_show", bean.Is_show, DbType.Int32);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            // This starts as "0" and is made an output below; after the call it holds whatever the
            // procedure returned.
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_gr_class_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            // Any value other than "0", including an empty one, goes to errBF; with "0" errString
            // keeps the caller's value.
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 对应更新方法UpDate，并在这里真正执行
        /// </summary>
        public void UpDate(Tt_gr_class_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // The row is picked by Gr_class_type_id; UpDate sends Insert's fields plus place, with
            // modify_by in place of create_by.
            param.Add("p_gr_class_type_id", bean.Gr_class_type_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_gr_class_type_name", bean.Gr_class_type_name, DbType.String);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_can_del", bean.Can_del, DbType.Int32);
            param.Add("p_is_show", bean.Is_show, DbType.Int32);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tt_gr_class_type", param);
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
        public void Delete(Tt_gr_class_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Only Gr_class_type_id is read from the bean.
            param.Add("p_gr_class_type_id", bean.Gr_class_type_id, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tt_gr_class_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取tt_gr_class_type全部数据
        /// </summary>
        public DataTable GetAll()
        {
            // These reads use the table, not a view, so no use_state_name, create_by_name or
            // modify_by_name columns come back, and create_time is not selected. Code that expects
            // those columns, as the view-based readers supply them, will not find them in this
            // table.
            string sql = "select "
             + " gr_class_type_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", gr_class_type_name "
             + ", memo "
             + ", place "
             + ", pym "
             + ", key "
             + ", can_del "
             + ", is_show "
             + ", is_defalt_show "
             + ", modify_time "
             + " from tt_gr_class_type";
            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据ID获取表中的特定数据，传入条件为：gr_class_type_id => int
        /// </summary>
        public DataTable GetDateByID(int gr_class_type_id)
        {
            // The int id is appended as text, so 4 ends the query with "where gr_class_type_id =
            // 4".
            string sql = "select "
             + " gr_class_type_id "
             + ", create_by "
             + ", modify_by "
             + ", use_state_id "
             + ", gr_class_type_name "
             + ", memo "
             + ", place "
             + ", pym "
             + ", key "
             + ", can_del "
             + ", is_show "
             + ", is_defalt_show "
             + ", modify_time "
             + " from tt_gr_class_type where gr_class_type_id = " + gr_class_type_id;
            return query.GetTable(sql);
        }
    }
}
