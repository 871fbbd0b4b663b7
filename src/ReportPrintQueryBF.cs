/*
 * Builds report-print search results from the V_FENDAVIO_PRINT_QUERY_ALL_NoPaper view and tags
 * each row with its latest handover state. Each of the three queries starts its select with a
 * "where 1=1" anchor, adds its own filters, then appends the caller's fragment followed by a fixed
 * descending CheckDate ordering, and loads the result through QueryBF.GetTable. After loading, a
 * 交接状态 column is added and filled row by row by a separate scalar lookup keyed on the row's 登记ID.
 * The worker-aware overloads narrow rows by client class and, for workers flagged by
 * IsYwyByWorkId, by clerk code; the batch overload also joins batch membership.
 */
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class ReportPrintQueryBF
    {
        /// <summary>
        /// Shared helper used for the main table load; the per-row handover lookups create their
        /// own QueryBF instances instead.
        /// </summary>
        private QueryBF query;
        public ReportPrintQueryBF()
        {
            query = new QueryBF();
        }
        /// <summary>
        /// inSql is placed after all built-in filters and directly before " order by CheckDate
        /// desc", so it must be zero or more conditions each starting with " and" and must not
        /// carry its own ordering; an empty string returns every row that passes the built-in
        /// filters.
        /// </summary>
        public DataTable Query(string inSql)
        {
            string sql = " select '序号',cid 客户ID, reg_id as 登记ID,group_names as 团体名称 , CHECK_IN_NO as 检查序号,barcode as 预约单号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,phone as 联系电话," +
                            "identity_card as 身份证号," +
                            "CheckDate as 体检日期,ZjDate as 主检日期,check_state_name as 体检状态,print_state_name as 打印状态," +
                            "group_id  as 团体编号,ccode as 客户编号,address as 地址,regDate as 登记日期,clerk_code 业务员号,clerk_name 业务员" +
                            " from V_FENDAVIO_PRINT_QUERY_ALL_NoPaper where 1=1";

            // When the system parameter read by GET_ZhuJian_NoPaper is on, only rows with
            // MAIN_CHECK_STATE 48 are kept; otherwise no main-check filter is added.
            bool flag = new Query_sys_para_lstBF().GET_ZhuJian_NoPaper();
            string strZhuJianNoPaper = string.Empty;
            if (flag) {
                strZhuJianNoPaper = " and MAIN_CHECK_STATE=48 ";
                sql += strZhuJianNoPaper;
            }

            inSql += " order by CheckDate desc";
            sql += inSql;
            DataTable table = query.GetTable(sql);

            // The column is added after loading, so it is not part of the SQL and inSql cannot
            // filter or sort on it.
            table.Columns.Add("交接状态", typeof(string));
            // Costs one extra database round trip per row, so a 200-row result runs 201 queries.
            // The lookup sorts handover records by hand_id descending, putting the most recent
            // handover type name first, and stores whatever GetScalar returns for it.
            for (int i = 0; i < table.Rows.Count; i++)
            {
                table.Rows[i]["交接状态"] = new QueryBF().GetScalar("select b.hand_type_name "+
                                        " from ex_hand a, ex_hand_type b where a.hand_type_id = b.hand_type_id"+
                                        " and a.reg_id = "+table.Rows[i]["登记ID"].ToString()+
                                        "  order by a.hand_id desc");
            }
            return table;
        }

        /// <summary>
        /// Unlike the single-argument overload, this one never checks the main-check parameter, and
        /// it returns extra columns for print time, report collection method and trade type.
        /// </summary>
        public DataTable Query(string inSql, int workerId)
        {
            string sql = " select '序号',cid 客户ID, reg_id as 登记ID,group_names as 团体名称 , CHECK_IN_NO as 检查序号,barcode as 预约单号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,phone as 联系电话," +
                            "identity_card as 身份证号," +
                            "CheckDate as 体检日期,ZjDate as 主检日期,check_state_name as 体检状态,print_state_name as 打印状态,printTime as 打印时间," +
                            "group_id  as 团体编号,ccode as 客户编号,address as 地址,regDate as 登记日期,clerk_code 业务员号,clerk_name 业务员," +
                            "report_collection_method_name 报告领取方式,trade_type_id as 行业类型ID, trade_type_name as 行业类型" +
                            " from V_FENDAVIO_PRINT_QUERY_ALL_NoPaper where 1=1";
            //业务员 根据工作人员ID查询当前能看到的体检登记
            bool isYwy = new Jb_worker_lstBF().IsYwyByWorkId(workerId);
            // For such workers, clerk_code must equal the worker_name of the jb_worker_lst row
            // with this worker_id, so they see only registrations carrying their own clerk code.
            if (isYwy) {
                sql += string.Format(" and clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0}) ", workerId);
            }

            // Applied for every worker: only client classes linked to this worker in
            // worker_clientclass pass, so a worker with no linked classes gets an empty table.
            string strZFfilter = string.Format("  and client_class_id in (select client_class_id from worker_clientclass where worker_id={0}) ", workerId);
            sql += strZFfilter;

            inSql += " order by CheckDate desc";
            sql += inSql;
            DataTable table = query.GetTable(sql);

            table.Columns.Add("交接状态", typeof(string));
            for (int i = 0; i < table.Rows.Count; i++)
            {
                table.Rows[i]["交接状态"] = new QueryBF().GetScalar("select b.hand_type_name "+
                                        " from ex_hand a, ex_hand_type b where a.hand_type_id = b.hand_type_id"+
                                        " and a.reg_id = "+table.Rows[i]["登记ID"].ToString()+
                                        "  order by a.hand_id desc");
            }
            return table;
        }


        /// <summary>
        /// strPiciList is spliced into an IN list, so it must be a non-empty comma-separated list
        /// of batch ids such as "12,15". Because of the inner join, a registration linked to two of
        /// the listed batches appears twice.
        /// </summary>
        public DataTable Query_Pici(string inSql, int workerId,string strPiciList)
        {
            // reg_id is qualified with the view name because tt_gr_batchl_reg also has a Reg_Id
            // column, which would make the bare name ambiguous.
            string sql = @" select '序号',cid 客户ID, V_FENDAVIO_PRINT_QUERY_ALL_NoPaper.reg_id as 登记ID,group_names as 团体名称 , CHECK_IN_NO as 检查序号,barcode as 预约单号,name as 姓名,sex_name as 性别,
                            reg_age as 登记时年龄,phone as 联系电话,identity_card as 身份证号,CheckDate as 体检日期,ZjDate as 主检日期,check_state_name as 体检状态,
                            print_state_name as 打印状态,printTime as 打印时间,group_id  as 团体编号,ccode as 客户编号,address as 地址,regDate as 登记日期,clerk_code 业务员号,
                            clerk_name 业务员,report_collection_method_name 报告领取方式,trade_type_id as 行业类型ID, trade_type_name as 行业类型 from V_FENDAVIO_PRINT_QUERY_ALL_NoPaper 
                            inner join tt_gr_batchl_reg  on  V_FENDAVIO_PRINT_QUERY_ALL_NoPaper.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                            where 1=1 
                            and tt_gr_batchl_reg.gr_batch_id in("+strPiciList+") ";
            //业务员 根据工作人员ID查询当前能看到的体检登记
            bool isYwy = new Jb_worker_lstBF().IsYwyByWorkId(workerId);
            if (isYwy)
            {
                sql += string.Format(" and clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0}) ", workerId);
            }

            string strZFfilter = string.Format("  and client_class_id in (select client_class_id from worker_clientclass where worker_id={0}) ", workerId);
            sql += strZFfilter;

            inSql += " order by CheckDate desc";
            sql += inSql;
            DataTable table = query.GetTable(sql);

            table.Columns.Add("交接状态", typeof(string));
            for (int i = 0; i < table.Rows.Count; i++)
            {
                table.Rows[i]["交接状态"] = new QueryBF().GetScalar("select b.hand_type_name " +
                                        " from ex_hand a, ex_hand_type b where a.hand_type_id = b.hand_type_id" +
                                        " and a.reg_id = " + table.Rows[i]["登记ID"].ToString() +
                                        "  order by a.hand_id desc");
            }
            return table;
        }

       
    }
}
