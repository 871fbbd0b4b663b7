/*
 * Manages per-combination department priority settings, where each row ties a department to a
 * combination (COM_ID) with a level number and a time in seconds. Insert, UpDate and Delete call
 * stored procedures and turn a p_flag output code other than "0" into an errString message through
 * ErrorBF. DeleteByComID clears every setting of one combination, and when the procedure returns a
 * code other than "0" it writes its own message naming the combination instead of using ErrorBF.
 * Reads come from the view wv_department_power, the combination view and the department list, and
 * are returned as DataTables.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class W_department_powerBF
    {
        private OracleDataAccess oda;
        /// <summary>
        /// Shared QueryBF. Most read methods declare a local QueryBF of the same name that hides
        /// this field, so only getPowerByComID and the name lookup in DeleteByComID use it.
        /// </summary>
        private QueryBF query;

        public W_department_powerBF()
        {
            this.oda = new OracleDataAccess();
            this.query = new QueryBF();
        }

        public void Insert(W_department_powerBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_depa_id", bean.Depa_id, System.Data.DbType.Int32);
            p.Add("p_com_id", bean.Com_id, System.Data.DbType.Int32);
            p.Add("p_level_num", bean.Level_num, System.Data.DbType.Int32);
            p.Add("p_seconds", bean.Seconds, System.Data.DbType.Int32);
            p.Add("p_created_by", bean.Created_by, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // Output string parameters need a Size for the provider to return the code; 100
            // characters is the cap.
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_w_department_power", p);
            // Read after the procedure has run; only this code, not ret, decides success.
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }
        public void UpDate(W_department_powerBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            // The key selects the row, and the other fields overwrite the stored values;
            // Created_by is not passed.
            p.Add("p_depa_power_id", bean.Depa_power_id, System.Data.DbType.Int32);
            p.Add("p_depa_id", bean.Depa_id, System.Data.DbType.Int32);
            p.Add("p_com_id", bean.Com_id, System.Data.DbType.Int32);
            p.Add("p_level_num", bean.Level_num, System.Data.DbType.Int32);
            p.Add("p_seconds", bean.Seconds, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_w_department_power", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        public void DeleteByComID(int comID, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            // All rows of this combination are targeted; whether they may be deleted is decided by
            // the procedure's returned code.
            p.Add("p_com_id", comID, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_power_by_com_id", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // On failure a second query fetches com_name for the message, which says the
                // combination is in use and asks the user to try again later. workID is not used
                // on this path, and the flag value itself is not reported.
                string comName = query.GetScalar("select com_name from tc_com where com_id = "+comID);
                errString = "组合“" + comName + "”正在使用，请稍候再修改";
                return;
            }
        }
        public void Delete(W_department_powerBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            // Only the key is sent; the other fields of bean are ignored.
            p.Add("p_depa_power_id", bean.Depa_power_id, System.Data.DbType.Int32);
            p.Add("p_flag", flag, System.Data.DbType.String);
            p["p_flag"].Direction = System.Data.ParameterDirection.Output;
            p["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "del_w_department_power", p);
            flag = p["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errorbf = new ErrorBF();
                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        public DataTable GetAll()
        {
            // Also returns FINISH_NUM and USE_FLAG, which Insert and UpDate never send.
            string sql = "select  DEPA_POWER_ID , DEPA_ID ,depa_name, COM_ID ,com_name, LEVEL_NUM , SECONDS , FINISH_NUM , USE_FLAG from wv_department_power";
            QueryBF query = new QueryBF();
            return query.GetTable(sql);
        }

        public DataTable GetDateByID(int depa_power_id)
        {
            string sql = "select  DEPA_POWER_ID , DEPA_ID ,depa_name, COM_ID ,com_name, LEVEL_NUM , SECONDS , FINISH_NUM , USE_FLAG from wv_department_power where DEPA_POWER_ID = " + depa_power_id;
            QueryBF query = new QueryBF();
            return query.GetTable(sql);
        }

        public DataTable getAllCom()
        {
            // Lists combinations from v_tc_com, with the type and combination names under Chinese
            // headings (组合类型, 组合名称) while the ids keep their column names.
            string sql = "select com_type_id,com_type_name as 组合类型,com_id,com_name 组合名称 from v_tc_com";
            QueryBF query = new QueryBF();
            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据com_id获取优先等级设置
        /// </summary>
        public DataTable getPowerByComID(int comID)
        {
            // Returns only DEPA_ID, level_num and seconds, without names, so rows identify
            // departments by DEPA_ID alone.
            string sql = "select  DEPA_ID,level_num,seconds from wv_department_power where com_id = "+comID;
            return query.GetTable(sql);
        }

        public DataTable GetDepaAll()
        {
            // Returns active departments in order_id order, each with two empty columns headed
            // 优先级别 and 处理时间 beside the name.
            string sql = "select  DEPA_ID , DEPA_NAME as 部门名称,null as 优先级别, null as 处理时间 from jb_department_lst where status = 1 order by order_id";
            QueryBF query = new QueryBF();
            return query.GetTable(sql);
        }
    }

}
