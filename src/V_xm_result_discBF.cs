/*
 * Reads result, summary and advice templates, and copies templates in both directions between
 * per-worker sources (filtered by worker_id) and shared ones. Every query follows one pattern:
 * build the bound parameters, open the shared OracleDataAccess, run ExecuteDataset, close it, and
 * return the first table, so all methods use the one connection object in turn. Each copy method
 * first passes a hand-built where string to IsHasInTable to see whether a matching row exists.
 * Only when none exists does it fill a new entity and hand it to the matching BF's Insert. Any
 * failure in that Insert is replaced by a MyException carrying a fixed message.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// V_XM_RESULT_DISCBF 和XM_RESULT_DISCBF,以及WRORKER_RESULT_DISCBF处理逻辑一致，因为该表为视图
    /// </summary>
    public class V_xm_result_discBF
    {
        /// <summary>
        /// The single data-access object reused by every method; each query opens it and closes it
        /// again before returning.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// These four names are the sources IsHasInTable checks before a copy. The wk names hold
        /// per-worker result and summary templates, and the others hold the shared ones.
        /// </summary>
        private string wkResultTableName = "v_xm_wk_result_disc";
        private string mbResultTableName = "v_xm_result_disc";
        private string wkSummaryTableName = "v_xm_wk_summary";
        private string mbSummaryTableName = "v_xm_summary";
        public V_xm_result_discBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string Quote(string value)
        {
            // Doubles single quotes for the hand-built where strings in the copy methods. A null
            // stays null and, once concatenated between quotes, becomes the empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取所有诊室项目检查结果描述模板
        /// </summary>
        /// <returns></returns>
        public DataTable GetV_xm_Result_DiscAll()
        {
            // There is no filter, so the parameter collection stays empty and the overload without
            // parameters runs.
            string Sql = @"select  item_name , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , check_result_flag_id , use_state_id , result_disc_id , item_id , check_result_flag_name , use_state_name , ksnameid , ksname,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_result_disc";
            QueryParameterCollection qp = new QueryParameterCollection();
            DataSet ds = new DataSet();
            // The connection is opened only after the parameters are built and closed before the
            // table is returned, so it is held just for the ExecuteDataset call.
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据检查项目结果ID查询诊室项目检查结果描述模板
        /// </summary>
        /// <returns></returns>
        public DataTable GetV_xm_Result_DiscByResult_disc_id(int result_disc_id)
        {
            string Sql = @"select  item_name , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , check_result_flag_id , use_state_id , result_disc_id , item_id , check_result_flag_name , use_state_name , ksnameid , ksname,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_result_disc where result_disc_id = :result_disc_id";
            QueryParameterCollection qp = new QueryParameterCollection();
            // Bound as :result_disc_id, so the value is passed to the database rather than pasted
            // into the SQL text.
            qp.Add("result_disc_id", result_disc_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            // With the parameter added above, the count is 1 and the first branch runs.
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据检查项目ID查询诊室项目检查结果描述模板
        /// </summary>
        /// <returns></returns>
        public DataTable GetV_xm_Result_DiscByItemID(int item_id)
        {
            // No use_state_id filter is applied, so templates in every use state are returned.
            string Sql = @"select  item_name , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , check_result_flag_id , use_state_id , result_disc_id , item_id , check_result_flag_name , use_state_name , ksnameid , ksname,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_result_disc where item_id = :item_id";
            QueryParameterCollection qp = new QueryParameterCollection();
            qp.Add("item_id", item_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据检查项目ID和拼音码查询诊室项目检查结果描述模板
        /// </summary>
        public DataTable GetXmReslutByItemIdAndPym(string pym, int item_id)
        {
            string Sql = @"select  item_name , create_by , modify_by , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , check_result_flag_id , use_state_id , result_disc_id , item_id , check_result_flag_name , use_state_name , ksnameid , ksname,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_result_disc where  item_id = :item_id  and pym like :pym";
            QueryParameterCollection qp = new QueryParameterCollection();
            // pym is upper-cased and wrapped in %, so ab becomes %AB% and matches any code
            // containing AB. A null pym throws at ToUpper.
            qp.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            qp.Add("item_id", item_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        #region 操作员常见结果模板

        /// <summary>
        /// 根据ID查询操作员常见结果模板
        /// </summary>
        public DataTable GetV_XM_WK_resultByWorkId(int worker_id)
        {
            // Reads the per-worker view, whose columns add worker_result_disc_id, worker_id and
            // worker_name to the shared template columns.
            string Sql = @"select  item_name , check_result_flag_name , use_state_name , worker_result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , worker_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_wk_result_disc where worker_id = :worker_id";
            QueryParameterCollection qp = new QueryParameterCollection();
            qp.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID查询操作员常见结果模板
        /// </summary>
        public DataTable GetV_xm_Result_DiscByItemIDAndWorkerId(int item_id, int worker_id)
        {
            // Returns one worker's templates for one item; both conditions must hold.
            string Sql = @"select  item_name , check_result_flag_name , use_state_name , worker_result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , worker_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_wk_result_disc where  worker_id = :worker_id and  item_id = :item_id";
            QueryParameterCollection qp = new QueryParameterCollection();
            qp.Add("item_id", item_id, DbType.Int32);
            qp.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }


        /// <summary>
        /// 根据检查项目ID和拼音码查询诊室项目检查结果描述模板
        /// </summary>
        /// <returns></returns>
        public DataTable GetV_xm_Result_DiscByItemIDAndWorkerIdAndPym(int item_id, int worker_id, string pym)
        {
            // The same worker and item filter, plus the contains match on pym described for
            // GetXmReslutByItemIdAndPym.
            string Sql = @"select  item_name , check_result_flag_name , use_state_name , worker_result_disc_id , item_id , worker_id , check_result_flag_id , create_by , modify_by , use_state_id , result , describe , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , worker_name , ksnameid , ksname ,is_zyyxzb,is_zyyxzb_name,jb_zyyxzb_type_id,type_name,age_down,age_up from v_xm_wk_result_disc where worker_id = :worker_id and item_id = :item_id and pym like :pym";
            QueryParameterCollection qp = new QueryParameterCollection();
            qp.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            qp.Add("item_id", item_id, DbType.Int32);
            qp.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }


        #endregion

        #region 常见结果 常见小结模板的转换

        /// <summary>
        /// 将医师常见结果模版转换为操作员模版
        /// </summary>
        /// <param name="xm"></param>
        public void XM_ResultToWrokerResult(Xm_result_discBE xm,int worker_id,int docid)
        {
            // The duplicate check covers only docid's templates. A row counts as present when item
            // and result match exactly and describe either matches or is null. A null Describe
            // produces describe='', which Oracle treats as null and never equal, so in that case
            // only rows with a null describe count.
            string where = "where Worker_id=" + docid + " and item_id=" + xm.Item_id + " and result='" + Quote(xm.Result) + "' and (describe='" + Quote(xm.Describe) + "' or describe is null)";
            bool b = IsHasInTable(wkResultTableName, where);
            if (b == false)
            {
                // The copy belongs to docid, while Create_by records worker_id. It is set visible
                // (Is_show 1) but not shown by default (Is_defalt_show 0), whatever the source
                // had.
                Xm_wk_result_discBE be = new Xm_wk_result_discBE();
                be.Can_del = xm.Can_del;
                be.Check_result_flag_id = xm.Check_result_flag_id;
                be.Create_by = worker_id;
                be.Describe = xm.Describe;
                be.Is_defalt_show = 0;
                be.Is_show = 1;
                be.Item_id = xm.Item_id;
                be.Key = xm.Key;
                be.Memo = xm.Memo;
                be.Result = xm.Result;
                be.Use_state_id = xm.Use_state_id;
                be.Worker_id = docid;
                string str = "";
                try
                {
                    new CheckUpBF.Xm_wk_result_discBF().Insert(be, ref str,worker_id);
                }
                catch
                {
                    // The original exception is discarded, so callers see only this message.
                    throw new MyException("添加操作员常见结果模版中途出现异常，请重新添加！");
                }
            }
        }

        /// <summary>
        /// 将操作员常见结果模版转换为医师模版
        /// </summary>
        /// <param name="xm"></param>
        public void WrokerResultToXM_Result(Xm_wk_result_discBE xm,int worker_id)
        {
            // There is no worker filter, so the check covers the shared templates of all workers,
            // using the same result and describe rules as XM_ResultToWrokerResult.
            string where = "where  item_id=" + xm.Item_id + " and result='" + Quote(xm.Result) + "' and (describe='" + Quote(xm.Describe) + "' or describe is null)";
            bool b = IsHasInTable(mbResultTableName, where);
            if (b == false)
            {
                // The shared template has no Worker_id; the worker who converts it is stored as
                // Create_by.
                Xm_result_discBE be = new Xm_result_discBE();
                be.Can_del = xm.Can_del;
                be.Check_result_flag_id = xm.Check_result_flag_id;
                be.Create_by = worker_id;
                be.Describe = xm.Describe;
                be.Is_defalt_show = 0;
                be.Is_show = 1;
                be.Item_id = xm.Item_id;
                be.Key = xm.Key;
                be.Memo = xm.Memo;
                be.Result = xm.Result;
                be.Use_state_id = xm.Use_state_id;
                string str = "";
                try
                {
                    new CheckUpBF.Xm_result_discBF().Insert(be, ref str,worker_id);
                }
                catch
                {
                    throw new MyException("添加常见结果模版中途出现异常，请重新添加！");
                }
            }
        }

        /// <summary>
        /// 将医师常见小结模板转换为操作员常见小结模版
        /// </summary>
        /// <param name="xm"></param>
        public void AddWrokerResult(Xm_summaryBE xm,int worker_id,int docid)
        {
            // Summaries are matched by comparing ksnameid with xm.Item_id and by exact content,
            // within docid's rows only.
            string where = "where Worker_id=" + docid + " and ksnameid=" + xm.Item_id + " and content='" + Quote(xm.Content) + "'";
            bool b = IsHasInTable(wkSummaryTableName, where);
            if (b == false)
            {
                Xm_wk_summaryBE be = new Xm_wk_summaryBE();
                be.Can_del = xm.Can_del;
                be.Check_result_flag_id = xm.Check_result_flag_id;
                be.Content = xm.Content;
                be.Creat_by = worker_id;
                be.Is_defalt_show = 0;
                // Unlike the result copies, Is_show is copied from the source rather than forced
                // to 1.
                be.Is_show = xm.Is_show;
                be.Item_id = xm.Item_id;
                be.Key = xm.Key;
                be.Memo = xm.Memo;
                be.Use_state_id = xm.Use_state_id;
                be.Worker_id = docid;
                string str = "";
                try
                {
                    new CheckUpBF.Xm_wk_summaryBF().Insert(be, ref str,worker_id);
                }
                catch
                {
                    throw new MyException("添加操作员常小结模版中途出现异常，请重新添加！");
                }
            }
        }

        /// <summary>
        /// 将操作常见小结模板转换为医师常见小结模版
        /// </summary>
        /// <param name="xm"></param>
        public void AddWrokerResult(Xm_wk_summaryBE xm,int worker_id,int docid)
        {
            // This overload is chosen over the other AddWrokerResult by argument type. It checks
            // the shared summary source with no worker filter.
            string where = "where  ksnameid=" + xm.Item_id + " and content='" + Quote(xm.Content) + "'";
            bool b = IsHasInTable(mbSummaryTableName, where);
            if (b == false)
            {
                Xm_summaryBE be = new Xm_summaryBE();
                be.Can_del = xm.Can_del;
                be.Check_result_flag_id = xm.Check_result_flag_id;
                be.Content = xm.Content;
                // The creator is worker_id, and the new shared summary has no worker owner.
                be.Create_by = worker_id;
                be.Is_defalt_show = 0;
                be.Is_show = xm.Is_show;
                be.Item_id = xm.Item_id;
                be.Key = xm.Key;
                be.Memo = xm.Memo;
                be.Use_state_id = xm.Use_state_id;
                string str = "";
                try
                {
                    new Xm_summaryBF().Insert(be, ref str,worker_id);
                }
                catch
                {
                    throw new MyException("添加操作员常小结模版中途出现异常，请重新添加！");
                }
            }
        }
        #endregion

        #region 指引通知单部分
        /// <summary>
        /// 获取所有通知单模板
        /// </summary>
        /// <returns></returns>
        public DataTable GetZj_m_AdviceAll()
        {
            // Lists every advice template, whatever its use state.
            string Sql = @"select  familiar_check_result , advice_type_name , m_advice_id , advice_type_id , create_by , modify_by , use_state_id , item_id , advice , memo , direction_medicine , modify_time , create_time , key , pym , place , use_state_name , item_name , window_place , report_place , xm_item_place from v_zj_m_advice";
            QueryParameterCollection qp = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据项目ID查询通知单模板
        /// </summary>
        /// <returns></returns>
        public DataTable GetZj_m_AdviceByKsNameId(int item_id)
        {
            // Although the method name says KsNameId, the filter is on item_id.
            string Sql = @"select  familiar_check_result , advice_type_name , m_advice_id , advice_type_id , create_by , modify_by , use_state_id , item_id , advice , memo , direction_medicine , modify_time , create_time , key , pym , place , use_state_name , item_name , window_place , report_place , xm_item_place from v_zj_m_advice where item_id = :item_id";
            QueryParameterCollection qp = new QueryParameterCollection();
            qp.Add("item_id", item_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据科室，和拼音码查询通知单
        /// </summary>
        /// <param name="pym"></param>
        /// <param name="item_id"></param>
        /// <returns></returns>
        public DataTable GetZj_m_AdviceByKsNameIdAndPym(int item_id, string pym)
        {
            // Both the item filter and the contains match on pym must hold.
            string Sql = @"select  familiar_check_result , advice_type_name , m_advice_id , advice_type_id , create_by , modify_by , use_state_id , item_id , advice , memo , direction_medicine , modify_time , create_time , key , pym , place , use_state_name , item_name , window_place , report_place , xm_item_place from v_zj_m_advice where item_id = :item_id and pym like :pym";
            QueryParameterCollection qp = new QueryParameterCollection();
            qp.Add("item_id", item_id, DbType.Int32);
            qp.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 根据拼音码查询
        /// </summary>
        /// <param name="pym"></param>
        /// <returns></returns>
        public DataTable GetZj_m_AdviceByKsNameIdAndPym(string pym)
        {
            // Applies the same upper-cased contains match on pym across all items.
            string Sql = @"select  familiar_check_result , advice_type_name , m_advice_id , advice_type_id , create_by , modify_by , use_state_id , item_id , advice , memo , direction_medicine , modify_time , create_time , key , pym , place , use_state_name , item_name , window_place , report_place , xm_item_place from v_zj_m_advice where  pym like :pym";
            QueryParameterCollection qp = new QueryParameterCollection();
            qp.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();

            return ds.Tables[0];
        }
        #endregion

        /// <summary>
        /// 判断表中是否存在指定条件的记录
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public bool IsHasInTable(string tableName, string whereStr)
        {
            // The table name and the where text reach the database function ishasintable as bound
            // strings. Callers build the where text themselves, starting with the word where.
            string Sql = @"select ishasintable(:tableName,:whereStr) from dual";
            QueryParameterCollection qp = new QueryParameterCollection();
            qp.Add("tableName", tableName, DbType.String);
            qp.Add("whereStr", whereStr,DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qp.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql, qp);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, Sql);
            }
            oda.Close();
            // dual yields one row, so Rows[0][0] holds the function's answer. Only the text 1
            // counts as present, so 0, null or any other value returns false.
            if(ds.Tables[0].Rows[0][0].ToString()=="1")
                return true;
            else
               return false;
        }


    }
}
