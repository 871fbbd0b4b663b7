/*
 * Maintains contact_type rows. Inserts, updates and deletes go through stored procedures that
 * return an output p_flag, reads run SQL against the v_tt_contact_type view, and UpDatePlace
 * rewrites the place column with a direct update statement. The class keeps no ErrorBF or QueryBF
 * field: an ErrorBF is created only when a write returns a flag other than "0", and the reads call
 * oda.ExecuteDataset themselves. UpDatePlace reports its outcome as a bool rather than through
 * errString.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tt_contact_typeBF
    {
        /// <summary>
        /// Every method uses this one object. The writes and UpDatePlace open and close it around
        /// each statement, while the reads call ExecuteDataset without calling Open here.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;//用来连接数据库

        //构造函数
        public Tt_contact_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 对应插入数据库存储过程方法InsertDate
        /// </summary>
        public void Insert(Tt_contact_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Insert passes is_show and can_del as well as is_defalt_show, but not place; UpDate
            // and UpDatePlace are the methods here that set place.
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_contact_type_name", bean.Contact_type_name, DbType.String);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_is_show", bean.Is_show, DbType.Int32);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_can_del", bean.Can_del, DbType.Int32);
            // This starts as "0" and becomes an output below; the procedure's returned value is
            // what the check after Close compares with "0".
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_contact_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            // A flag of "0" skips this block, so errString stays as the caller passed it.
            if (flag != "0")
            {
                // ErrorBF is built only here, so a write that returns "0" creates none, and each
                // failing call gets a fresh instance.
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 对应更新方法UpDate，并在这里真正执行
        /// </summary>
        public void UpDate(Tt_contact_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // The row is picked by Contact_type_id; the nine values after it, including can_del,
            // are sent as the bean holds them.
            param.Add("p_contact_type_id", bean.Contact_type_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_contact_type_name", bean.Contact_type_name, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_is_show", bean.Is_show, DbType.Int32);
            param.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            param.Add("p_can_del", bean.Can_del, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tt_contact_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除方法
        /// ！！！强调！！！ 此删除为硬删除，若需实现软删除，请更新对应标志，推荐用use_state_id更新为0
        /// </summary>
        public void Delete(Tt_contact_typeBE bean, ref string errString, int workID)
        {
            //初始化程序返回标志flag
            string flag = "0";
            //创建存储过程参数对象
            Websharp.Data.QueryParameterCollection param = new Websharp.Data.QueryParameterCollection();
            // Only Contact_type_id is read from the bean.
            param.Add("p_contact_type_id", bean.Contact_type_id, DbType.Int32);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //打开数据库连接
            oda.Open();
            //执行存储过程
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tt_contact_type", param);
            //获取执行过程返回标志  
            flag = param["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取tt_contact_type全部数据
        /// </summary>
        public DataTable GetAll()
        {
            // The last column piece ends with a space and "from v_tt_contact_type" has none in
            // front, so that trailing space alone separates modify_by_name from the keyword.
            string sql = "select "
                 + " contact_type_id "
                 + ", create_by "
                 + ", modify_by "
                 + ", use_state_id "
                 + ", contact_type_name "
                 + ", place "
                 + ", memo "
                 + ", key "
                 + ", pym "
                 + ", is_show "
                 + ", is_defalt_show "
                 + ", can_del "
                 + ", create_time "
                 + ", modify_time "
                 + ", use_state_name "
                 + ", create_by_name "
                 + ", modify_by_name "
                 + "from v_tt_contact_type";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // Tables[0] holds the rows of the single select statement.
            return ds.Tables[0];
        }


        /// <summary>
        /// 根据ID获取表中的特定数据，传入条件为：contact_type_id => int
        /// </summary>
        public DataTable GetDateByID(int contact_type_id)
        {
            // The int id is appended as text, so 12 ends the query with "where contact_type_id =
            // 12"; the same trailing-space rule applies before "from".
            string sql = "select "
                 + " contact_type_id "
                 + ", create_by "
                 + ", modify_by "
                 + ", use_state_id "
                 + ", contact_type_name "
                 + ", place "
                 + ", memo "
                 + ", key "
                 + ", pym "
                 + ", is_show "
                 + ", is_defalt_show "
                 + ", can_del "
                 + ", create_time "
                 + ", modify_time "
                 + ", use_state_name "
                 + ", create_by_name "
                 + ", modify_by_name "
                 + "from v_tt_contact_type where contact_type_id = " + contact_type_id;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// changeplace
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // The ints are written inline: id 5, place 3 and workID 9 give "update tt_contact_type
            // set place = 3, modify_by = 9 where contact_type_id  = 5". workID becomes modify_by,
            // and modify_time is not part of this statement.
            string sql = "update tt_contact_type set place = " + place + ", modify_by = " + workID + " where contact_type_id  = " + id;
            oda.Open();
            // The result is compared with 1 below as the count of affected rows.
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            // Only a count of exactly 1 returns true; 0, as for an id that matches no row, or any
            // other count returns false.
            if(i==1)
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
