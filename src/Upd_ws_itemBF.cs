/*
 * Updates the record with the given id, setting both item names and the worker id, through the
 * upd_ws_item stored procedure.
 */
using System;
using System.Data;

using Websharp.Data;
using System.Data.OracleClient;

namespace CheckUpBF
{
    public class Upd_ws_itemBF
    {
        private OracleDataAccess oda = null;

        public Upd_ws_itemBF()
        {
            oda = new OracleDataAccess();
        }

        public void Update(int p_id, string p_wsitemname, string p_tjitemname, int p_worker_id)
        {
            //待写入的输出参数p_flag
            string op_p_flag = "0";
            //参数内存
            QueryParameterCollection tParamsC = new QueryParameterCollection();
            //为存储过程传递参数
            tParamsC.Add("p_id", p_id, DbType.Int32);
            tParamsC.Add("p_wsitemname", p_wsitemname, DbType.String);
            tParamsC.Add("p_tjitemname", p_tjitemname, DbType.String);
            tParamsC.Add("p_worker_id", p_worker_id, DbType.Int32);
            tParamsC.Add("p_flag", op_p_flag, DbType.String);

            // p_flag returns the procedure's status in up to 100 characters; "0" means success,
            // and any other text is thrown as a MyException message after the connection is
            // closed.
            tParamsC["p_flag"].Direction = ParameterDirection.Output;
            tParamsC["p_flag"].Size = 100;


            //调用存储过程写入
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ws_item", tParamsC);
            op_p_flag = tParamsC["p_flag"].Value.ToString();
            oda.Close();
            //获取返回参数
            if (op_p_flag != "0")
            {
                throw new MyException(op_p_flag);
            }
        }
    }
}
