/*
 * Reads the template lists used when writing group report text: analysis template types, the
 * analysis templates of one type, illness summary template types, the illness summary templates
 * with their type, and illness related-factor templates. Each method runs one query through the
 * shared QueryBF and returns a DataTable with Chinese column aliases. Every query keeps only rows
 * with use_state_id = 1, ordered by place.
 */
using System.Linq;
using Common;
using System.Data;
using CheckUpBE;
namespace CheckUpBF
{
    public class GroupReportModleBF
    {
        /// <summary>
        /// Created once in the constructor and shared by all the methods.
        /// </summary>
        private QueryBF queryBF;
        public GroupReportModleBF()
        {
            queryBF = new QueryBF();
        }
        /// <summary>
        /// 根据id和name得到分析模板类型
        /// </summary>
        /// <returns></returns>
        public DataTable getAnalyseMTypeIDAndName()
        {
            string sql = "select analyse_m_type_id as 模板类型id,analyse_m_type_name as 模板类型名称 from tt_analyse_m_type where use_state_id = 1 order by place";
            return queryBF.GetTable(sql);
        }

        /// <summary>
        /// 获得分析模板
        /// </summary>
        /// <returns></returns>
        public DataTable getAnalyseM(int typeID)
        {
            // typeID is an int, so the concatenated text holds only digits.
            string sql = "select ill_analyse_m_id  模板ID,  content 模板内容 from tt_analyse_m where use_state_id = 1 and ANALYSE_M_TYPE_ID = "+typeID+"order by place";
            return queryBF.GetTable(sql);
        }

        /// <summary>
        /// 得到疾病总结模板类型
        /// </summary>
        /// <returns></returns>
        public DataTable getIllSumMTypeIDAndName()
        {
            string sql = "select ill_sum_m_type_id as 模板类型id,ill_sum_m_type_name as 模板类型名称 from tt_ill_sum_m_type where use_state_id = 1 order by place";
            return queryBF.GetTable(sql);
        }

       /// <summary>
       /// 获得疾病总结模板
       /// </summary>
       /// <returns></returns>
        public DataTable getIllSumM()
        {
            // Returns both the type id and the type name, so callers can group the templates by
            // type.
            string sql = "select ILL_SUM_M_ID,ill_sum_m_type_id,ill_sum_m_type_name as 模板类型, CONTENT as 模板内容 from v_tt_ill_sum_m  where use_state_id = 1  order by place ";
            return queryBF.GetTable(sql);
        }


        /// <summary>
        /// 得到疾病相关因素
        /// </summary>
        /// <returns></returns>
        public DataTable getIllReasonM()
        {
            // Each row pairs an illness name with its related-factor text.
            string sql = "select ILL_REASON_M_ID,ILL_NAME as 疾病名称, REASON 模板内容 from tt_ill_reason_m where use_state_id = 1 order by place";
            return queryBF.GetTable(sql);
        }
       

    }
}
