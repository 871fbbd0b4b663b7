/*
 * Adds, updates and deletes error detail types through three stored procedures. Each reads an
 * integer output flag and returns true only when that flag is 0; no error message is looked up on
 * failure. All three share the OracleDataAccess built in the constructor and open and close it
 * around their single call. The deleting method shares the name UpdErrorDetailType and is told
 * apart only by taking an int id instead of a bean.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using CommonHelper;

namespace CheckUpBF
{
    /// <summary>
    /// 错误类型操作类
    /// </summary>
    public class JbErrorDetailTypeBF
    {
        private OracleDataAccess oda = null;

        public JbErrorDetailTypeBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 新增一条错误类型
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="developerID"></param>
        /// <returns></returns>
        public bool AddErrorDetailType(Jb_error_detail_typeBE bean, int developerID)
        {
            int flag = 0;
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_error_detail_type_name", bean.Error_detail_type_name, DbType.String);
            pc.Add("p_father", bean.Father, DbType.Int32);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_pym", bean.Pym, DbType.String);
            // The creator id comes from developerID, not from the bean.
            pc.Add("p_create_by", developerID, DbType.Int32);
            // Place is taken from the bean on insert, so the caller chooses the initial order.
            pc.Add("p_place", bean.Place, DbType.Int32);

            pc.Add("p_flag", flag, DbType.Int32);
            pc["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_error_detail_type_lst", pc);
            // Any nonzero value makes the method return false. The row count in intChange is not
            // consulted.
            flag = Convert.ToInt32(pc["p_flag"].Value);
            oda.Close();

            if (flag != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 更改一条错误类型
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="developerID"></param>
        /// <returns></returns>
        public bool UpdErrorDetailType(Jb_error_detail_typeBE bean, int developerID)
        {
            int flag = 0;
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_error_detail_type_name", bean.Error_detail_type_name, DbType.String);
            pc.Add("p_father", bean.Father, DbType.Int32);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_pym", bean.Pym, DbType.String);
            // On update the developer is sent as the modifier, and Error_detail_type_id picks the
            // row to change.
            pc.Add("p_modify_by", developerID, DbType.Int32);
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_error_detail_type_id", bean.Error_detail_type_id, DbType.Int32);

            pc.Add("p_flag", flag, DbType.Int32);
            pc["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_error_detail_type_lst", pc);
            flag = Convert.ToInt32(pc["p_flag"].Value);
            oda.Close();

            if (flag != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 删除一条错误类型
        /// </summary>
        /// <param name="errorDetailTypeID"></param>
        /// <returns></returns>
        public bool UpdErrorDetailType(int errorDetailTypeID)
        {
            // This overload deletes. It sends only the id to del_jb_error_detail_type_lst.
            int flag = 0;
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_error_detail_type_id", errorDetailTypeID, DbType.Int32);

            pc.Add("p_flag", flag, DbType.Int32);
            pc["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_error_detail_type_lst", pc);
            flag = Convert.ToInt32(pc["p_flag"].Value);
            oda.Close();

            // Success depends only on the flag, so a call that changes no row but returns 0 still
            // yields true.
            if (flag != 0)
            {
                return false;
            }

            return true;
        }

    }
}
