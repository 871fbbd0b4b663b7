/*
 * Writes system parameter-list records through two Oracle stored procedures: one updates an
 * existing entry and the other inserts a new one, and each also receives the acting developer's
 * ID. Both methods share the OracleDataAccess created in the constructor and follow the same order
 * of steps: build named parameters from the bean, open, run the procedure, read the p_flag output,
 * then close.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
namespace CheckUpBF
{
    public class ParaBF
    {
        /// <summary>
        /// One connection object serves both methods, and each call opens it before the procedure
        /// and closes it after reading the output flag.
        /// </summary>
        OracleDataAccess oda;
        public ParaBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Sends every bean field, including Para_id and Order_id, and returns true only when the
        /// procedure leaves p_flag at 0; any other value gives false.
        /// </summary>
        public Boolean UpdSysParaLstMaiLog(Jb_sys_para_lstBE bean, int developerID)
        {

            int rStatus = 0;


            QueryParameterCollection parameter = new QueryParameterCollection();
            parameter.Add("p_para_id", bean.Para_id, DbType.Int32);
            parameter.Add("p_parameter_type_id", bean.Parameter_type_id, DbType.Int32);
            parameter.Add("p_para_name", bean.Para_name, DbType.String);
            parameter.Add("p_para_code", bean.Para_code, DbType.String);
            parameter.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            parameter.Add("p_order_id", bean.Order_id, DbType.Int32);
            parameter.Add("p_para_values", bean.Para_values, DbType.String);
            parameter.Add("p_state", bean.State, DbType.Int32);
            parameter.Add("p_remark", bean.Remark, DbType.String);
            parameter.Add("p_developer_id", developerID, DbType.Int32);
            // p_flag is seeded with 0 but becomes Output on the next line, so the value read
            // afterwards comes from the procedure and not from rStatus.
            parameter.Add("p_flag", rStatus, DbType.Int32);
            parameter["p_flag"].Direction = ParameterDirection.Output;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jb_sys_para_lst_mai_log", parameter);
            rStatus = Convert.ToInt32(parameter["p_flag"].Value);

            oda.Close();
            if (rStatus != 0)
            {
                return false;
            }
            return true;



        }
        /// <summary>
        /// Uses the same flow as the update, but Para_id and Order_id are not sent, so the
        /// procedure gets no ID or ordering value for the new row.
        /// </summary>
        public Boolean AddSysParaLstMaiLog(Jb_sys_para_lstBE bean, int developerID)
        {

            int rStatus = 0;
            QueryParameterCollection parameter = new QueryParameterCollection();
            parameter.Add("p_parameter_type_id", bean.Parameter_type_id, DbType.Int32);
            parameter.Add("p_para_name", bean.Para_name, DbType.String);
            parameter.Add("p_para_code", bean.Para_code, DbType.String);
            parameter.Add("p_parent_id", bean.Parent_id, DbType.Int32);
            parameter.Add("p_para_values", bean.Para_values, DbType.String);
            parameter.Add("p_state", bean.State, DbType.Int32);
            parameter.Add("p_remark", bean.Remark, DbType.String);
            parameter.Add("p_developer_id", developerID, DbType.Int32);
            parameter.Add("p_flag", rStatus, DbType.Int32);
            parameter["p_flag"].Direction = ParameterDirection.Output;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_sys_para_lst_mai_log", parameter);
            rStatus = Convert.ToInt32(parameter["p_flag"].Value);

            oda.Close();
            if (rStatus != 0)
            {
                return false;
            }
            return true;

        }
    }
}
