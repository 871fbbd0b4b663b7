/*
 * Inserts registration time records through the ins_tj_reg_time procedure and reads the
 * tj_reg_time table, either in full or by id. The insert passes the registration, creator and
 * check-state ids and reads the p_flag output. A flag other than "0" is handed to
 * ErrorBF.GetErrStrByCode, which can fill errString by ref for the given worker. The read methods
 * use the shared connection without an explicit Open.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tj_reg_timeBF
    {
        OracleDataAccess oda;//用于数据库操作

        public Tj_reg_timeBF() //构造函数
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入登记时间
        /// </summary>
        /// <param name="bean"></param>
        public void Insert(Tj_reg_timeBE bean, ref string errString, int workID)
        {
            // "0" means success; the procedure overwrites it through the output parameter, which
            // is given a size of 100 so the driver can return the flag string.
            String p_flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            p.Add("p_create_by", bean.Create_by, DbType.Int32);
            p.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            p.Add("p_flag", p_flag, DbType.String);
            p["p_flag"].Direction = ParameterDirection.Output;
            p["p_flag"].Size = 100;

            oda.Open();
            Int32 i = oda.ExecuteNonQuery
                (System.Data.CommandType.StoredProcedure,
                "ins_tj_reg_time",
                p
                );
            p_flag = p["p_flag"].Value.ToString();
            oda.Close();

            //错误集处理
            if (p_flag != "0")
            {
                // The code-to-message lookup is delegated to ErrorBF rather than calling the error
                // procedure inline; errString changes only on this path.
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns>DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            String strCmdText = @"select  REG_TIME_ID , REG_ID , CREATE_BY , CHECK_STATE_ID , TIME from tj_reg_time";

            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strCmdText); //访问数据库，返回数据集

            //返回DataTable对象
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID获取
        /// </summary>
        /// <returns>DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int reg_time_id)
        {
            // The int id is concatenated into the WHERE clause; the same five columns as GetAll
            // are returned for the matching row.
            String strCmdText = @"select  REG_TIME_ID , REG_ID , CREATE_BY , CHECK_STATE_ID , TIME from tj_reg_time where REG_TIME_ID = " + reg_time_id;

            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strCmdText); //访问数据库，返回数据集

            //返回DataTable对象
            return ds.Tables[0];
        }
    }
}
