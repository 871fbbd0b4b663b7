/*
 * Reads follow-up check records from the v_re_check view and maintains the is_inform flag on
 * zj_mc_diagnose. Both listing methods return the same aliased column set and are always limited
 * to rows with IS_COUNTERCHECK = 1. The first is narrowed by SQL text the caller appends, and the
 * second by a pattern on the pym column. Reads go through QueryBF, while the flag update runs on
 * the class's own OracleDataAccess.
 */
using System;
using System.Data;
using Common;


namespace CheckUpBF
{
    public class ReCheckBF
    {
        private QueryBF query;
        private Query_sys_para_lstBF paraBF;
        private Websharp.Data.OracleDataAccess oda;
        private Tj_ClientCheckBF clientCheckBF;
        private Tools tools;
        public ReCheckBF()
        {

            oda = new Websharp.Data.OracleDataAccess();

            query = new QueryBF();
            paraBF = new Query_sys_para_lstBF();
        }
        /// <summary>
        /// 复查
        /// </summary>
        /// <returns></returns>
        public DataTable ReCheck(string inSql)
        {
            string sql = @" select barcode as 体检号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,phone1 as 手机, phone2 as 固话,DIAGNOSE_RESULT as 主检诊断结果,countercheck_content as 复查内容 ,modify_time as 主检诊断时间,worker_name as 主检诊断医生,COUNTERCHECK_DAYS as 复查天数,to_char(modify_time + COUNTERCHECK_DAYS,'yyyy-mm-dd')  as 需要复查的日期,is_inform_Name 是否通知,main_check_diagnose_id 诊断号 from v_re_check where IS_COUNTERCHECK = 1 " + inSql;
            return query.GetTable(sql);
        }
        /// <summary>
        /// 根据拼音码获取复查数据
        /// </summary>
        /// <returns></returns>
        public DataTable ReCheckByPYM(string pym)
        {
            string sql = @" select barcode as 体检号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,phone1 as 手机, phone2 as 固话,DIAGNOSE_RESULT as 主检诊断结果,countercheck_content as 复查内容 ,modify_time as 主检诊断时间,worker_name as 主检诊断医生,COUNTERCHECK_DAYS as 复查天数,to_char(modify_time + COUNTERCHECK_DAYS,'yyyy-mm-dd')  as 需要复查的日期,is_inform_Name 是否通知,main_check_diagnose_id 诊断号 from v_re_check where IS_COUNTERCHECK = 1 " + "and pym like :pym";
            Websharp.Data.QueryParameterCollection parms = new Websharp.Data.QueryParameterCollection();
            // The text is upper-cased and wrapped in %, so "zs" becomes "%ZS%" and matches
            // anywhere in pym. Oracle LIKE is case-sensitive, so only codes stored in upper case
            // are found. A null pym throws here.
            parms.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            return query.GetTable(sql, parms);
        }
        /// <summary>
        /// 修改复査是否通知用户的标识
        /// </summary>
        /// <param name="diagnose_id"></param>
        /// <param name="value"></param>
        /// <param name="wkid"></param>
        /// <returns></returns>
        public Boolean Change_IsFromValue(int diagnose_id, int value,int wkid)
        {
            string sql = @"update zj_mc_diagnose set is_inform =" + value+"  ,modify_by = "+wkid+" ,MODIFY_TIME=sysdate where main_check_diagnose_id = " + diagnose_id;
            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 获取自动复查结束之前的日期
        /// </summary>
        /// <returns></returns>
        public string GetAutoEndDate()
        {
            // Adds the value stored in jb_sys_para_lst under para_code 179, counted in days, to
            // today. If that row is missing, the sum is NULL and GetScalar returns "".
            string sql = @"select to_char(sysdate+(select para_values from jb_sys_para_lst where para_code = 179),'yyyy-mm-dd') from dual";
            return query.GetScalar(sql);
        }
        /// <summary>
        /// 取得系统日期
        /// </summary>
        /// <returns></returns>
        public string GetSysDate()
        {
            string sql = @"select to_char(sysdate,'yyyy-mm-dd') from dual";
            return query.GetScalar(sql);
        }
        /// <summary>
        /// 查询个是是否有通知信息
        /// </summary>
        /// <param name="diagnose_id"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Boolean Change_IsFromValue(int diagnose_id, int value)
        {
            string sql = @"select count(*) from zj_mc_diagnose  where main_check_diagnose_id = "+diagnose_id+" and is_inform="+value;
            int i = query.GetInt(sql);
            if (i > 0)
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
