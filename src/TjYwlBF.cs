/*
 * Builds exam statistics tables from database queries: a business-volume summary with one row per
 * unit and one per individual registration, a per-person drill-down for one unit, a fee summary
 * split into four categories, and a per-person drill-down for one category. The constructor
 * defines the columns of four DataTable fields once. Each public report method clears its table,
 * fills it from queries run through queryBF, and returns that same instance, so a later call
 * empties a table the caller still holds. Add-on and reduction amounts come from the
 * GetAddComPricePerson helpers, and column totals come from sumTalbe. Each report has two
 * overloads that differ in the views they read and in where the caller's filter text goes; that
 * text is appended directly to the SQL, so it must be empty or start with "and".
 */
using System;
using System.Linq;
using System.Data;

namespace CheckUpBF
{
    public class TjYwlBF
    {
        /// <summary>
        /// Summary rows for units and individuals. The schema is set once in
        /// GetTJYWLTJDataTableColumn, and each GetTJYWLDatatable call rebuilds the rows.
        /// </summary>
        DataTable dtTJYWLResult;
        /// <summary>
        /// Per-person rows for one unit, rebuilt by each GetTJYWLMXDatatable call.
        /// </summary>
        DataTable dtTJYWLMXResult;
        /// <summary>
        /// Four category rows carrying type_id 1 to 4, rebuilt by each GetTJFLDatatable call.
        /// </summary>
        DataTable dtTJFLResult;
        /// <summary>
        /// Per-person rows for one fee category, rebuilt by each GetTJFLMXDatatable call.
        /// </summary>
        DataTable dtTJFLMXResult;
        /// <summary>
        /// Every SQL statement and DataTable filter in this class goes through this object:
        /// GetTable, GetScalar, GetInt, execSql, GetCondisonTable and getConditionCountDistinct.
        /// </summary>
        QueryBF queryBF;
        /// <summary>
        /// Only used to turn the distinct batch-ID table into the text placed inside an SQL in
        /// (...) list.
        /// </summary>
        Common.Tools tool;
       
        public TjYwlBF()
        {
            dtTJYWLResult = new DataTable();
            dtTJYWLMXResult = new DataTable();
            dtTJFLResult = new DataTable();
            dtTJFLMXResult = new DataTable();
            queryBF = new QueryBF();
            tool = new Common.Tools();
            // The schemas must exist before any report method calls NewRow, because a new row
            // takes its columns from its table. Calling a column builder a second time would
            // throw, since DataTable rejects duplicate column names.
            GetTJYWLTJDataTableColumn();
            GetTJYWLMXTJDataTableColumn();
            GetTJFLDatatableColumn();
            GetTJFLMXDatatableColumn();

        }
        /// <summary>
        /// 获取体检业务量统计的数据字段集合
        /// </summary>
        private void GetTJYWLTJDataTableColumn()
        {
            // Every column is text except 加减项后总额, which is decimal, and 系统收费/财务收费, which is int.
            // Strings assigned to the decimal column are converted when set, so they must hold
            // numeric text.
            dtTJYWLResult.Columns.Add("序号", typeof(string));
            dtTJYWLResult.Columns.Add("单位名称", typeof(string));
            dtTJYWLResult.Columns.Add("体检单价", typeof(string));
            dtTJYWLResult.Columns.Add("人数", typeof(string));
            dtTJYWLResult.Columns.Add("总额", typeof(string));
            dtTJYWLResult.Columns.Add("加项", typeof(string));
            dtTJYWLResult.Columns.Add("减项", typeof(string));
            dtTJYWLResult.Columns.Add("加减项后总额", typeof(decimal));
            dtTJYWLResult.Columns.Add("折扣", typeof(string));
            dtTJYWLResult.Columns.Add("提成", typeof(string));
            dtTJYWLResult.Columns.Add("收款金额", typeof(string));
            // 序号, 折扣, 提成, 收款金额, 系统收费/财务收费 and 统计 are defined here, but no report method in this
            // class sets them.
            dtTJYWLResult.Columns.Add("系统收费/财务收费", typeof(int));
            // Unit rows fill group_id, and individual rows leave it empty. Its value matches the
            // group_id parameter of GetTJYWLMXDatatable.
            dtTJYWLResult.Columns.Add("group_id", typeof(string));
            dtTJYWLResult.Columns.Add("统计", typeof(string));

        }
        /// <summary>
        /// 获取体检业务量统计明细的数据字段集合
        /// </summary>
        private void GetTJYWLMXTJDataTableColumn()
        {
            dtTJYWLMXResult.Columns.Add("序号", typeof(string));
            dtTJYWLMXResult.Columns.Add("姓名", typeof(string));
            dtTJYWLMXResult.Columns.Add("体检金额", typeof(string));
            dtTJYWLMXResult.Columns.Add("加项金额", typeof(string));
            dtTJYWLMXResult.Columns.Add("减项金额", typeof(string));
            // Decimal, like the summary column of the same name; every other column in this table
            // is text.
            dtTJYWLMXResult.Columns.Add("加减项后总额", typeof(decimal));
            dtTJYWLMXResult.Columns.Add("统计", typeof(string));
        }
        /// <summary>
        /// 获取体检费用统计的数据字段集合
        /// </summary>
        private void GetTJFLDatatableColumn()
        {
            dtTJFLResult.Columns.Add("项目名称", typeof(string));
            dtTJFLResult.Columns.Add("金额", typeof(string));
            dtTJFLResult.Columns.Add("自检", typeof(string));
            dtTJFLResult.Columns.Add("外送", typeof(string));
            dtTJFLResult.Columns.Add("统计", typeof(string));
            // type_id holds 1 to 4. Each value matches the typeid branch of GetTJFLMXDatatable
            // that applies the same category condition.
            dtTJFLResult.Columns.Add("type_id", typeof(string));
        }
        /// <summary>
        /// 获取体检费用统计明细的数据字段集合
        /// </summary>
        private void GetTJFLMXDatatableColumn()
        {
            // The table has no reg_id column, so a detail row is identified only by 姓名, although
            // rows are built one per reg_id.
            dtTJFLMXResult.Columns.Add("姓名", typeof(string));
            dtTJFLMXResult.Columns.Add("金额", typeof(string));
            dtTJFLMXResult.Columns.Add("自检", typeof(string));
            dtTJFLMXResult.Columns.Add("外送", typeof(string));
            dtTJFLMXResult.Columns.Add("统计", typeof(string));
        }
        /// <summary>
        /// 体检业务量统计
        /// </summary>
        public DataTable GetTJYWLDatatable(string queryString)
        {
            //清除
            queryBF.execSql("delete jl_regids");
            // Clear removes the rows but keeps the columns built in the constructor, so the NewRow
            // calls below still get every column.
            dtTJYWLResult.Clear();
            // queryString is appended after the fixed conditions, so it must be empty or start
            // with "and". Rows that have a unit are handled in this loop, and rows without one are
            // handled by the second query below.
            DataTable dataTableUnid=queryBF.GetTable("select * from V_JL_REG_srbb where 1=1  and group_id is not null "+queryString);
            //得到所有单位
            DataView dataView = dataTableUnid.DefaultView;
            // ToTable(true, ...) keeps only the distinct group_id values, giving exactly one
            // summary row per unit however many registrations it has.
            DataTable dataTableUnidReference = dataView.ToTable(true, new string[] { "group_id" });
            if (dataTableUnidReference.Rows.Count > 0)
            {
                for (int i = 0; i < dataTableUnidReference.Rows.Count; i++)
                {
                    DataRow row = dtTJYWLResult.NewRow();
                    //单位ID
                    int group_id = Convert.ToInt32(dataTableUnidReference.Rows[i][0]);
                    row["group_id"] = group_id;
                    //单位名称
                    row["单位名称"] = queryBF.GetScalar("select get_group_all_name_by_id(" + group_id + ") from dual");
                    // This set holds all of the unit's rows in every check state. The batch IDs
                    // below are taken from this wider set, while the head count and the total use
                    // only the filtered set.
                    DataTable groupTable = queryBF.GetCondisonTable(dataTableUnid, "group_id = " + group_id);
                    // Only these check_state_id values count toward 人数 and 总额. A unit whose rows
                    // are all in other states still gets a row, with 0 people and a total of 0.
                    DataTable dataTableIS = queryBF.GetCondisonTable(groupTable, "check_state_id in (3,4,48,49,56) ");
                    //获取所有情况任务书ID
                    DataView dataViewExpelse = groupTable.DefaultView;
                    DataTable batchIDTable = dataViewExpelse.ToTable(true, new string[] { "gr_batch_id" });
                    // The resulting text is placed inside gr_batch_id in (...) in both the add-on
                    // query and the reduction query.
                    string batchids = tool.GetTabelToString(batchIDTable);
                    //人数
                    int intPerson = queryBF.getConditionCountDistinct(dataTableIS, "reg_id");
                    row["人数"] = intPerson.ToString();
              
                    decimal decimalJE =sumTalbe(dataTableIS, "book_meal_price");
                    row["总额"] =decimalJE.ToString();
                    decimal decimalPerPrice = 0;
                    //判断分母是否为0
                    if (intPerson != 0)
                    {
                        // Example: a total of 1500 over 3 people gives 500. With 0 people the
                        // price stays 0 instead of dividing by zero.
                        decimalPerPrice = decimalJE / intPerson;
                    }
                   
                    //体检单价
                    row["体检单价"] = decimalPerPrice.ToString();
                    //加项金额
                    decimal feeAdd = GetAddComPricePerson2(batchids, queryString);
                    row["加项"] = feeAdd.ToString();
                    
                    //减项
                    decimal feeMins = GetAddComPricePerson(batchids, queryString);
                    // 减项 receives the decimal itself, and the string column stores its text form.
                    row["减项"] = feeMins;
                    // Example: total 1500, add-ons 200 (pay_type_id 3) and reductions 100
                    // (pay_type_id 4) give 1600. The add-on and reduction sums cover the unit's
                    // batches and are not limited by the check_state_id list used for the total.
                    row["加减项后总额"] = (decimalJE+feeAdd- feeMins).ToString();
                    dtTJYWLResult.Rows.Add(row);

                }
            }
            // Registrations without a unit become one row each, with 人数 fixed at 1. Unlike unit
            // rows, they get no check_state_id filter.
            DataTable dataTablePerson = queryBF.GetTable("select * from V_JL_REG_srbb where 1=1  and group_id is  null "+queryString);
            for (int i = 0; i < dataTablePerson.Rows.Count; i++)
            {
                DataRow dr = dtTJYWLResult.NewRow();
                //单位名称
                dr["单位名称"] = dataTablePerson.Rows[i]["name"].ToString();
                //体检单价
                decimal feePrice;
                // A null or empty price counts as 0 in the arithmetic, but 总额 below copies the raw
                // text. So 总额 can stay empty while 体检单价 shows 0.
                if (dataTablePerson.Rows[i]["book_meal_price"].ToString().Equals(""))
                {
                    feePrice = 0;
                }
                else
                {
                    feePrice = Convert.ToDecimal(dataTablePerson.Rows[i]["book_meal_price"].ToString());
                }
                dr["体检单价"] = feePrice.ToString();
                //人数
                dr["人数"] = "1";
                //总额
                dr["总额"] = dataTablePerson.Rows[i]["book_meal_price"].ToString();
                //加项金额
                int reg_id=Convert.ToInt32(dataTablePerson.Rows[i]["reg_id"].ToString());
                // Individuals take add-ons from memo '+' meal lines and reductions from
                // GetAddComPricePerson4, not from the batch-based helpers used for units. reg_id
                // must be numeric text, or Convert.ToInt32 throws.
                decimal feeAdd = GetAddComPricePerson3(reg_id);
                dr["加项"] = feeAdd.ToString();
                //减项
                decimal feeMins = GetAddComPricePerson4(reg_id);
                dr["减项"] = feeMins.ToString();
                // Example: price 300, add-ons 50 and a reduction of 20 give 330.
                dr["加减项后总额"] = (feePrice+feeAdd-feeMins).ToString();
                dtTJYWLResult.Rows.Add(dr);
            }
            // Unit rows come first, in distinct group_id order, followed by one row per
            // registration without a unit.
            return dtTJYWLResult;
        }
        /// <summary>
        /// 体检业务量统计2014-06-10
        /// </summary>
        public DataTable GetTJYWLDatatable(string strTime, string strCheckTime)
        {
            //清除
            queryBF.execSql("delete jl_regids");
            dtTJYWLResult.Clear();
            // Same flow as the queryString overload. Here strCheckTime filters the registration
            // view and strTime filters the batch add-on and reduction queries; each must be empty
            // or start with "and".
            DataTable dataTableUnid = queryBF.GetTable("select * from V_JL_REG_srbb where 1=1 "+strCheckTime+" and group_id is not null ");
            //得到所有单位
            DataView dataView = dataTableUnid.DefaultView;
            DataTable dataTableUnidReference = dataView.ToTable(true, new string[] { "group_id" });
            if (dataTableUnidReference.Rows.Count > 0)
            {
                for (int i = 0; i < dataTableUnidReference.Rows.Count; i++)
                {
                    DataRow row = dtTJYWLResult.NewRow();
                    //单位ID
                    int group_id = Convert.ToInt32(dataTableUnidReference.Rows[i][0]);
                    row["group_id"] = group_id;
                    //单位名称
                    row["单位名称"] = queryBF.GetScalar("select get_group_all_name_by_id(" + group_id + ") from dual");
                    DataTable groupTable = queryBF.GetCondisonTable(dataTableUnid, "group_id = " + group_id);
                    // This is the same check-state list as in the other overload. The two
                    // overloads report consistently only while both lists match.
                    DataTable dataTableIS = queryBF.GetCondisonTable(groupTable, "check_state_id in (3,4,48,49,56) ");
                    //获取所有情况任务书ID
                    DataView dataViewExpelse = groupTable.DefaultView;
                    DataTable batchIDTable = dataViewExpelse.ToTable(true, new string[] { "gr_batch_id" });
                    string batchids = tool.GetTabelToString(batchIDTable);
                    //人数
                    int intPerson = queryBF.getConditionCountDistinct(dataTableIS, "reg_id");
                    row["人数"] = intPerson.ToString();
              
                    decimal decimalJE =sumTalbe(dataTableIS, "book_meal_price");
                    row["总额"] =decimalJE.ToString();
                    decimal decimalPerPrice = 0;
                    //判断分母是否为0
                    if (intPerson != 0)
                    {
                        decimalPerPrice = decimalJE / intPerson;
                    }
                   
                    //体检单价
                    row["体检单价"] = decimalPerPrice.ToString();
                    //加项金额
                    decimal feeAdd = GetAddComPricePerson2(batchids, strTime);
                    row["加项"] = feeAdd.ToString();
                    
                    //减项
                    decimal feeMins = GetAddComPricePerson(batchids, strTime);
                    row["减项"] = feeMins;
                    // strTime, not strCheckTime, scopes the batch add-on and reduction sums, so
                    // the registration range and the add/reduction range can differ.
                    row["加减项后总额"] = (decimalJE+feeAdd- feeMins).ToString();
                    dtTJYWLResult.Rows.Add(row);

                }
            }
            // Rows without a unit are filtered only by strCheckTime. Their add-ons and reductions
            // are looked up by reg_id alone, so strTime does not affect them.
            DataTable dataTablePerson =queryBF.GetTable("select * from V_JL_REG_srbb where 1=1 "+strCheckTime+"  and group_id is  null " );
            for (int i = 0; i < dataTablePerson.Rows.Count; i++)
            {
                DataRow dr = dtTJYWLResult.NewRow();
                //单位名称
                dr["单位名称"] = dataTablePerson.Rows[i]["name"].ToString();
                //体检单价
                decimal feePrice;
                if (dataTablePerson.Rows[i]["book_meal_price"].ToString().Equals(""))
                {
                    feePrice = 0;
                }
                else
                {
                    // Only the empty case is guarded; any other non-numeric text makes
                    // Convert.ToDecimal throw.
                    feePrice = Convert.ToDecimal(dataTablePerson.Rows[i]["book_meal_price"].ToString());
                }
                dr["体检单价"] = feePrice.ToString();
                //人数
                dr["人数"] = "1";
                //总额
                dr["总额"] = dataTablePerson.Rows[i]["book_meal_price"].ToString();
                //加项金额
                int reg_id=Convert.ToInt32(dataTablePerson.Rows[i]["reg_id"].ToString());
                decimal feeAdd = GetAddComPricePerson3(reg_id);
                dr["加项"] = feeAdd.ToString();
                //减项
                decimal feeMins = GetAddComPricePerson4(reg_id);
                dr["减项"] = feeMins.ToString();
                dr["加减项后总额"] = (feePrice+feeAdd-feeMins).ToString();
                dtTJYWLResult.Rows.Add(dr);
            }
            return dtTJYWLResult;
        }
        /// <summary>
        /// 体检业务量统计明细
        /// </summary>
        public DataTable GetTJYWLMXDatatable(int group_id, string queryString)
        {
            // Clears the shared detail table first, so a result from an earlier call that the
            // caller still holds is emptied too.
            dtTJYWLMXResult.Clear();
            // group_id is the unit key stored in the summary's group_id column. queryString must
            // be empty or start with "and".
            DataTable dataTableDetil =queryBF.GetTable("select * from V_JL_REG_srbb where 1=1  and group_id =" + group_id+" "+queryString);
            // This is the same check-state filter that produces the unit's 人数 and 总额 in the
            // summary.
            DataTable dataTableIS = queryBF.GetCondisonTable(dataTableDetil, "check_state_id in (3,4,48,49,56) ");
            if (dataTableIS.Rows.Count > 0)
            {
                // Each filtered row gives one output row, so a reg_id that appears in several rows
                // is listed several times.
                for (int i = 0; i < dataTableIS.Rows.Count; i++)
                {
                    DataRow row = dtTJYWLMXResult.NewRow();
                    //姓名
                    row["姓名"] = dataTableIS.Rows[i]["name"].ToString();
                    //体检金额
                    decimal decimalJE;
                    // A null or empty price is treated as 0.
                    if(dataTableIS.Rows[i]["book_meal_price"].ToString().Equals(""))
                    {
                        decimalJE = 0;
                    }
                    else 
                    {
                        decimalJE=Convert.ToDecimal(dataTableIS.Rows[i]["book_meal_price"].ToString());
                    }
                    row["体检金额"] = decimalJE.ToString();
                    int reg_id=Convert.ToInt32(dataTableIS.Rows[i]["reg_id"].ToString());
                    //加项金额
                    decimal feeAdd = GetAddComPricePerson3(reg_id);
                    row["加项金额"] = feeAdd.ToString();
                    //减项金额
                    decimal feeMins = GetAddComPricePerson5(reg_id);
                    // Reductions come from GetAddComPricePerson5, looked up by reg_id on
                    // v_tj_gr_reg_item_count. The summary's individual rows use
                    // GetAddComPricePerson4 instead, and unit rows use batch totals.
                    row["减项金额"] = feeMins.ToString();
                    // Example: 体检金额 400, add-ons 60 and reductions 40 give 420.
                    row["加减项后总额"] = (decimalJE+feeAdd-feeMins).ToString();
                    dtTJYWLMXResult.Rows.Add(row);

                }
                
            }
            // Returns an empty table when no rows pass the check-state filter.
            return dtTJYWLMXResult;
        }
        /// <summary>
        /// 体检业务量统计明细2014-06-10
        /// </summary>
        public DataTable GetTJYWLMXDatatable(int group_id, string strTime, string strCheckTime)
        {
            dtTJYWLMXResult.Clear();
            // strCheckTime sits between the fixed conditions, so it must be empty or start with
            // "and".
            DataTable dataTableDetil = queryBF.GetTable("select * from V_JL_REG_srbb where 1=1  "+strCheckTime+" and group_id =" + group_id);
            DataTable dataTableIS = queryBF.GetCondisonTable(dataTableDetil, "check_state_id in (3,4,48,49,56) ");
            if (dataTableIS.Rows.Count > 0)
            {
                for (int i = 0; i < dataTableIS.Rows.Count; i++)
                {
                    DataRow row = dtTJYWLMXResult.NewRow();
                    //姓名
                    row["姓名"] = dataTableIS.Rows[i]["name"].ToString();
                    //体检金额
                    decimal decimalJE;
                    if (dataTableIS.Rows[i]["book_meal_price"].ToString().Equals(""))
                    {
                        decimalJE = 0;
                    }
                    else
                    {
                        decimalJE = Convert.ToDecimal(dataTableIS.Rows[i]["book_meal_price"].ToString());
                    }
                    row["体检金额"] = decimalJE.ToString();
                    // reg_id must be numeric text. Both the add-on lookup and the reduction lookup
                    // use reg_id only.
                    int reg_id = Convert.ToInt32(dataTableIS.Rows[i]["reg_id"].ToString());
                    //加项金额
                    decimal feeAdd = GetAddComPricePerson3(reg_id);
                    row["加项金额"] = feeAdd.ToString();
                    //减项金额
                    decimal feeMins = GetAddComPricePerson5(reg_id);
                    row["减项金额"] = feeMins.ToString();
                    row["加减项后总额"] = (decimalJE + feeAdd - feeMins).ToString();
                    dtTJYWLMXResult.Rows.Add(row);

                }

            }
            return dtTJYWLMXResult;
        }
        /// <summary>
        /// 体检费用统计
        /// </summary>
        public DataTable GetTJFLDatatable(string queryString)
        {
            // The inner query joins each tj_check_item row to v_com_items_type by item_id and to
            // V_CX_BAR_GR_COM by com_id. The left joins keep unmatched rows with nulls in the
            // joined columns. queryString is appended to the inner where clause.
            string sql = @"SELECT a.reg_id,a.item_id,a.modify_time,b.com_id,b.pay_price, b.kstype,b.yjksid,c.bar_gr_type_id FROM tj_check_item a left join v_com_items_type b ON a.item_id = b.item_id left join V_CX_BAR_GR_COM c ON  b.com_id = c.com_id where 1=1 " + queryString;
            // DISTINCT applies to all four selected columns despite the parentheses, so each
            // reg_id, com_id, price and type combination counts once however many items share it.
            // The category condition is added inside the inner where clause, before the closing
            // parenthesis.
            sql = "SELECT  distinct(reg_id),com_id,pay_price,bar_gr_type_id from ( " + sql + " and  kstype= 11401)";
            dtTJFLResult.Clear();
            DataTable dataTableLIS = queryBF.GetTable(sql);
            
            // The table was cleared just above, so the four rows added below, in order, are all it
            // holds.
            DataRow rowLIS = dtTJFLResult.NewRow();
            //检验总收入
            decimal LISJeSum = sumTalbe(dataTableLIS, "pay_price");
            rowLIS["项目名称"] = "检验收入";
            rowLIS["金额"] = LISJeSum.ToString();
            //检验自检收入
            DataTable dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id <> 22 or bar_gr_type_id is null ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["自检"] = LISJeSum.ToString();
            //检验外送收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id = 22 ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["外送"] = LISJeSum.ToString();
            // type_id 1 matches the typeid 1 branch of GetTJFLMXDatatable, which uses the same
            // kstype condition.
            rowLIS["type_id"] = "1";
            dtTJFLResult.Rows.Add(rowLIS);

            sql = @"SELECT a.reg_id,a.item_id,a.modify_time,b.com_id,b.pay_price, b.kstype,b.yjksid,c.bar_gr_type_id FROM tj_check_item a left join v_com_items_type b ON a.item_id = b.item_id left join V_CX_BAR_GR_COM c ON  b.com_id = c.com_id where 1=1 " + queryString;
            // The second category tests yjksid instead of kstype. A row that meets both this
            // condition and the first one is counted in both rows.
            sql = "SELECT  distinct(reg_id),com_id,pay_price,bar_gr_type_id from ( " + sql + " and  yjksid= 11242)";
            dataTableLIS = queryBF.GetTable(sql);
            rowLIS = dtTJFLResult.NewRow();
            //总收入
            LISJeSum = sumTalbe(dataTableLIS, "pay_price");
            rowLIS["项目名称"] = "放射收入";
            rowLIS["金额"] = LISJeSum.ToString();
            //自检收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id <> 22 or bar_gr_type_id is null ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["自检"] = LISJeSum.ToString();
            //外送收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id = 22 ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["外送"] = LISJeSum.ToString();
            rowLIS["type_id"] = "2";
            dtTJFLResult.Rows.Add(rowLIS);

            sql = @"SELECT a.reg_id,a.item_id,a.modify_time,b.com_id,b.pay_price, b.kstype,b.yjksid,c.bar_gr_type_id FROM tj_check_item a left join v_com_items_type b ON a.item_id = b.item_id left join V_CX_BAR_GR_COM c ON  b.com_id = c.com_id where 1=1 " + queryString;
            // Third category, type_id 3, built the same way as the two above.
            sql = "SELECT  distinct(reg_id),com_id,pay_price,bar_gr_type_id from ( " + sql + " and  yjksid= 11113)";
            dataTableLIS = queryBF.GetTable(sql);
            rowLIS = dtTJFLResult.NewRow();
            //总收入
            LISJeSum = sumTalbe(dataTableLIS, "pay_price");
            rowLIS["项目名称"] = "功能检查收入";
            rowLIS["金额"] = LISJeSum.ToString();
            //自检收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id <> 22 or bar_gr_type_id is null");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["自检"] = LISJeSum.ToString();
            //外送收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id = 22 ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["外送"] = LISJeSum.ToString();
            rowLIS["type_id"] = "3";
            dtTJFLResult.Rows.Add(rowLIS);


            
            sql = @"SELECT a.reg_id,a.item_id,a.modify_time,b.com_id,b.pay_price, b.kstype,b.yjksid,c.bar_gr_type_id FROM tj_check_item a left join v_com_items_type b ON a.item_id = b.item_id left join V_CX_BAR_GR_COM c ON  b.com_id = c.com_id where 1=1 " + queryString;
            // The remainder takes rows that fail all three conditions. In SQL a null kstype or
            // yjksid makes the <> test unknown, so such rows fall in no category and no total.
            sql = "SELECT  distinct(reg_id),com_id,pay_price,bar_gr_type_id from ( " + sql + " and   kstype <> 11401 and yjksid<> 11113 and yjksid <> 11242)";
            dataTableLIS = queryBF.GetTable(sql);
            rowLIS = dtTJFLResult.NewRow();
            //总收入
            LISJeSum = sumTalbe(dataTableLIS, "pay_price");
            rowLIS["项目名称"] = "其他";
            rowLIS["金额"] = LISJeSum.ToString();
            //自检收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id <> 22 or bar_gr_type_id is null");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["自检"] = LISJeSum.ToString();
            //外送收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id = 22 ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["外送"] = LISJeSum.ToString();
            rowLIS["type_id"] = "4";
            dtTJFLResult.Rows.Add(rowLIS);

            // Four rows are always returned, in type_id order 1 to 4, even when every sum is 0.
            return dtTJFLResult;

        }
        /// <summary>
        /// 体检费用统计2014-06-10
        /// </summary>
        public DataTable GetTJFLDatatable(string strTime, string strCheckTime)
        {
            // Reads tj_person_meal rows rather than checked items. Price, kstype, yjksid and group
            // type are fetched per row by scalar subqueries and database functions, and
            // bar_gr_type_id takes one matching row through Oracle's rownum = 1. strTime is
            // appended to the inner where clause and must be empty or start with "and".
            string sql = @"SELECT a.reg_id,a.com_id,(select pay_price from tc_com where com_id= a.com_id) as pay_price,get_kstpe_by_com_id(a.com_id), get_yjksnameid_bycomid(a.com_id),(select bar_gr_type_id from v_cx_bar_gr_com t where com_id= a.com_id and rownum =1) as bar_gr_type_id FROM tj_person_meal a  where 1=1 " + strTime;
            // There is no DISTINCT here, unlike the other overload, so every tj_person_meal row
            // adds its price. The category is tested by calling the function again in the inner
            // where clause.
            sql = "SELECT  reg_id,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  get_kstpe_by_com_id(a.com_id)= 11401)";
            dtTJFLResult.Clear();
            DataTable dataTableLIS = queryBF.GetTable(sql);

            DataRow rowLIS = dtTJFLResult.NewRow();
            //检验总收入
            decimal LISJeSum = sumTalbe(dataTableLIS, "pay_price");
            rowLIS["项目名称"] = "检验收入";
            rowLIS["金额"] = LISJeSum.ToString();
            //检验自检收入
            DataTable dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id <> 22 or bar_gr_type_id is null ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["自检"] = LISJeSum.ToString();
            //检验外送收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id = 22 ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["外送"] = LISJeSum.ToString();
            // Categories and type_id values mirror the other overload, so the detail overload
            // given the same typeid applies the same condition.
            rowLIS["type_id"] = "1";
            dtTJFLResult.Rows.Add(rowLIS);

            sql = @"SELECT a.reg_id,a.com_id,(select pay_price from tc_com where com_id= a.com_id) as pay_price,get_kstpe_by_com_id(a.com_id), get_yjksnameid_bycomid(a.com_id),(select bar_gr_type_id from v_cx_bar_gr_com t where com_id= a.com_id and rownum =1) as bar_gr_type_id FROM tj_person_meal a  where 1=1 " + strTime;
            sql = "SELECT  reg_id,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  get_yjksnameid_bycomid(a.com_id)= 11242)";
            dataTableLIS = queryBF.GetTable(sql);
            rowLIS = dtTJFLResult.NewRow();
            //总收入
            LISJeSum = sumTalbe(dataTableLIS, "pay_price");
            rowLIS["项目名称"] = "放射收入";
            rowLIS["金额"] = LISJeSum.ToString();
            //自检收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id <> 22 or bar_gr_type_id is null ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["自检"] = LISJeSum.ToString();
            //外送收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id = 22 ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["外送"] = LISJeSum.ToString();
            rowLIS["type_id"] = "2";
            dtTJFLResult.Rows.Add(rowLIS);

            sql = @"SELECT a.reg_id,a.com_id,(select pay_price from tc_com where com_id= a.com_id) as pay_price,get_kstpe_by_com_id(a.com_id), get_yjksnameid_bycomid(a.com_id),(select bar_gr_type_id from v_cx_bar_gr_com t where com_id= a.com_id and rownum =1) as bar_gr_type_id FROM tj_person_meal a  where 1=1 " + strTime;
            sql = "SELECT  reg_id,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  get_yjksnameid_bycomid(a.com_id)= 11113)";
            dataTableLIS = queryBF.GetTable(sql);
            rowLIS = dtTJFLResult.NewRow();
            //总收入
            LISJeSum = sumTalbe(dataTableLIS, "pay_price");
            rowLIS["项目名称"] = "功能检查收入";
            rowLIS["金额"] = LISJeSum.ToString();
            //自检收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id <> 22 or bar_gr_type_id is null");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["自检"] = LISJeSum.ToString();
            //外送收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id = 22 ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["外送"] = LISJeSum.ToString();
            rowLIS["type_id"] = "3";
            dtTJFLResult.Rows.Add(rowLIS);



            sql = @"SELECT a.reg_id,a.com_id,(select pay_price from tc_com where com_id= a.com_id) as pay_price,get_kstpe_by_com_id(a.com_id), get_yjksnameid_bycomid(a.com_id),(select bar_gr_type_id from v_cx_bar_gr_com t where com_id= a.com_id and rownum =1) as bar_gr_type_id FROM tj_person_meal a  where 1=1 " + strTime;
            // Same remainder rule as before: rows whose function results are null match no
            // category.
            sql = "SELECT  reg_id,com_id,pay_price,bar_gr_type_id from ( " + sql + " and   get_kstpe_by_com_id(a.com_id) <> 11401 and get_yjksnameid_bycomid(a.com_id)<> 11113 and get_yjksnameid_bycomid(a.com_id) <> 11242)";
            dataTableLIS = queryBF.GetTable(sql);
            rowLIS = dtTJFLResult.NewRow();
            //总收入
            LISJeSum = sumTalbe(dataTableLIS, "pay_price");
            rowLIS["项目名称"] = "其他";
            rowLIS["金额"] = LISJeSum.ToString();
            //自检收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id <> 22 or bar_gr_type_id is null");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["自检"] = LISJeSum.ToString();
            //外送收入
            dataTableLISTable = queryBF.GetCondisonTable(dataTableLIS, "bar_gr_type_id = 22 ");
            LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
            rowLIS["外送"] = LISJeSum.ToString();
            rowLIS["type_id"] = "4";
            dtTJFLResult.Rows.Add(rowLIS);

            return dtTJFLResult;

        }
        /// <summary>
        /// 体检费用统计明细
        /// </summary>
        public DataTable GetTJFLMXDatatable(string queryString, int typeid)
        {
            // Reads v_fendavio_check_item, which also supplies name, using the same joins as the
            // summary's inner query. queryString is appended to the inner where clause.
            string sql = @"SELECT  a.name,a.reg_id,a.item_id,a.modify_time,b.com_id,b.pay_price, b.kstype,b.yjksid,c.bar_gr_type_id FROM v_fendavio_check_item a left join v_com_items_type b ON a.item_id = b.item_id left join V_CX_BAR_GR_COM c ON  b.com_id = c.com_id where 1=1 " + queryString;
            dtTJFLMXResult.Clear();
            // typeid 1 to 4 picks the same category condition as the summary row with that
            // type_id. DISTINCT again covers every selected column, now including name.
            if(typeid .Equals(1))
            {
                sql = "SELECT  distinct(reg_id),name,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  kstype= 11401)";
            }
            else if(typeid.Equals(2))
            {
                sql = "SELECT  distinct(reg_id),name,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  yjksid= 11242)";
            }
            else if (typeid.Equals(3))
            {
                sql = "SELECT  distinct(reg_id),name,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  yjksid= 11113)";
            }
            else if (typeid.Equals(4))
            {
                sql = "SELECT  distinct(reg_id),name,com_id,pay_price,bar_gr_type_id from ( " + sql + " and   kstype <> 11401 and yjksid<> 11113 and yjksid <> 11242)";
            }
            // For a typeid outside 1 to 4, the inner query runs unwrapped, so rows of every
            // category come back without DISTINCT.
            DataTable dataTableFYMXTable = queryBF.GetTable(sql);
            DataView dataView = dataTableFYMXTable.DefaultView;

            // Each distinct reg_id gives one output row.
            DataTable dataentity = dataView.ToTable(true, new string[] { "reg_id" });
            for (int i = 0; i < dataentity.Rows.Count; i++)
            {
                DataRow rowLIS = dtTJFLMXResult.NewRow();
                //总收入
                DataTable dataTableLISTable = queryBF.GetCondisonTable(dataTableFYMXTable, "reg_id ="+dataentity.Rows[i]["reg_id"].ToString());
                decimal LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
                rowLIS["姓名"] =dataTableLISTable.Rows[0]["name"].ToString();
                rowLIS["金额"] = LISJeSum.ToString();

                // Same 自检/外送 split as the summary, so the two parts add up to this person's 金额.
                DataTable dataTableLISSubTable = queryBF.GetCondisonTable(dataTableLISTable, "bar_gr_type_id <> 22 or bar_gr_type_id is null ");
                LISJeSum = sumTalbe(dataTableLISSubTable, "pay_price");
                rowLIS["自检"] = LISJeSum.ToString();

                dataTableLISSubTable = queryBF.GetCondisonTable(dataTableLISTable, "bar_gr_type_id = 22 ");
                LISJeSum = sumTalbe(dataTableLISSubTable, "pay_price");
                rowLIS["外送"] = LISJeSum.ToString();
                dtTJFLMXResult.Rows.Add(rowLIS);


            }
           
            
            return dtTJFLMXResult;
        }
        /// <summary>
        /// 体检费用统计明细2014-06-10
        /// </summary>
        public DataTable GetTJFLMXDatatable(string strTime, string strCheckTime, int typeid)
        {
            string sql = @"SELECT (select name from kh_client where cid=(select cid from tj_regist where reg_id=a.reg_id)) as name,a.reg_id,a.com_id,(select pay_price from tc_com where com_id= a.com_id) as pay_price,get_kstpe_by_com_id(a.com_id), get_yjksnameid_bycomid(a.com_id),(select bar_gr_type_id from v_cx_bar_gr_com t where com_id= a.com_id and rownum =1) as bar_gr_type_id FROM tj_person_meal a  where 1=1 " + strTime;
            dtTJFLMXResult.Clear();
            // The branch conditions match those of the tj_person_meal summary and have no
            // DISTINCT, so each meal row adds its price.
            if (typeid.Equals(1))
            {
                sql = "SELECT name, reg_id,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  get_kstpe_by_com_id(a.com_id)= 11401)";
            }
            else if (typeid.Equals(2))
            {
                sql = "SELECT  name, reg_id,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  get_yjksnameid_bycomid(a.com_id)= 11242)";
            }
            else if (typeid.Equals(3))
            {
                sql = "SELECT  name,reg_id,com_id,pay_price,bar_gr_type_id from ( " + sql + " and  get_yjksnameid_bycomid(a.com_id)= 11113)";
            }
            else if (typeid.Equals(4))
            {
                sql = "SELECT name, reg_id,com_id,pay_price,bar_gr_type_id from ( " + sql + " and   get_kstpe_by_com_id(a.com_id) <> 11401 and get_yjksnameid_bycomid(a.com_id)<> 11113 and get_yjksnameid_bycomid(a.com_id) <> 11242)";
            }
            // With typeid outside 1 to 4, the inner query runs as is and returns rows from all
            // categories.
            DataTable dataTableFYMXTable = queryBF.GetTable(sql);
            DataView dataView = dataTableFYMXTable.DefaultView;

            DataTable dataentity = dataView.ToTable(true, new string[] { "reg_id" });
            for (int i = 0; i < dataentity.Rows.Count; i++)
            {
                DataRow rowLIS = dtTJFLMXResult.NewRow();
                //总收入
                DataTable dataTableLISTable = queryBF.GetCondisonTable(dataTableFYMXTable, "reg_id =" + dataentity.Rows[i]["reg_id"].ToString());
                decimal LISJeSum = sumTalbe(dataTableLISTable, "pay_price");
                // Within one reg_id every row carries the same name, because the subquery derives
                // name from reg_id.
                rowLIS["姓名"] = dataTableLISTable.Rows[0]["name"].ToString();
                rowLIS["金额"] = LISJeSum.ToString();

                DataTable dataTableLISSubTable = queryBF.GetCondisonTable(dataTableLISTable, "bar_gr_type_id <> 22 or bar_gr_type_id is null ");
                LISJeSum = sumTalbe(dataTableLISSubTable, "pay_price");
                rowLIS["自检"] = LISJeSum.ToString();

                dataTableLISSubTable = queryBF.GetCondisonTable(dataTableLISTable, "bar_gr_type_id = 22 ");
                LISJeSum = sumTalbe(dataTableLISSubTable, "pay_price");
                rowLIS["外送"] = LISJeSum.ToString();
                dtTJFLMXResult.Rows.Add(rowLIS);


            }


            return dtTJFLMXResult;
        }
      /// <summary>
      /// 获取任务标识申请的加项金额
      /// </summary>
        public decimal GetAddComPricePerson2(string batchids,string queryString)
        {
            string sql = "";
            // Sums pay_price of pay_type_id 3 lines over all the given batches. queryString comes
            // before the batch condition and must be empty or start with "and"; batchids is placed
            // verbatim inside in (...).
            sql = "select sum(pay_price) from v_tj_gr_reg_item_count where 1=1 "+queryString+" and gr_batch_id in (" + batchids + ")  and pay_type_id=3";
            string countPrice = queryBF.GetScalar(sql);
            decimal price;
            // An empty result string becomes 0. Any other text must parse as a decimal, or
            // Convert.ToDecimal throws.
            if (!countPrice.Equals(""))
            {
                price = Convert.ToDecimal(countPrice);
            }
            else
            {
                price = 0;
            }
            return price;
        }
        /// <summary>
        /// 获取任务标识申请的减项金额
        /// </summary>
        public decimal GetAddComPricePerson(string batchids, string queryString)
        {
            string sql = "";
            // Same query as GetAddComPricePerson2 but with pay_type_id 4, giving the reduction
            // total that callers subtract.
            sql = "select sum(pay_price) from v_tj_gr_reg_item_count where  1=1 " + queryString + " and gr_batch_id in (" + batchids + ")  and pay_type_id=4";
            string countPrice = queryBF.GetScalar(sql);
            decimal price;
            if (!countPrice.Equals(""))
            {
                price = Convert.ToDecimal(countPrice);
            }
            else
            {
                price = 0;
            }
            return price;
        }
        /// <summary>
        /// 获取体检的加项金额（非批量登记）
        /// </summary>
        public decimal GetAddComPricePerson3(int reg_id)
        {
            string sql = "";
            // Sums comprice of the registration's meal lines whose memo is '+', giving its add-on
            // total. The individual summary rows and both unit detail overloads use this helper.
            sql = "select sum(comprice) from V_KM_TJ_PERSON_MEAL where reg_id=" + reg_id+" and memo='+'";
            decimal price;
            string countPrice = queryBF.GetScalar(sql);
            if (countPrice.Equals(""))
            {
                price = 0;
            }
            else
            {
                price = Convert.ToDecimal(countPrice);
            }
            return price;
        }
        /// <summary>
        /// 获取体检的减项金额（非批量登记）
        /// </summary>
        public decimal GetAddComPricePerson4(int reg_id)
        {
            string sql = "";
            // Returns the negated sum of should_pay for pay_type_id 4 lines. If those lines sum to
            // -50 the result is 50; if they sum to 50 it is -50. Callers subtract the result.
            sql = "select 0-sum(should_pay) as should_pay from v_account_check_should_pay_1 t where reg_id=" + reg_id+" and pay_type_id= 4 ";
            decimal price;
            string countPrice = queryBF.GetScalar(sql);
            if (countPrice.Equals(""))
            {
                price = 0;
            }
            else
            {
                price = Convert.ToDecimal(countPrice);
            }
            return price;
        }
        /// <summary>
        /// 获取体检的减项金额（非批量登记）
        /// </summary>
        public decimal GetAddComPricePerson5(int reg_id)
        {
            string sql = "";
            // Sums pay_price of pay_type_id 4 lines for one reg_id on the same view as
            // GetAddComPricePerson, which sums by batch instead.
            sql = "select sum(pay_price) from v_tj_gr_reg_item_count where reg_id=" + reg_id + " and pay_type_id=4";
            decimal price;
            string countPrice = queryBF.GetScalar(sql);
            if (countPrice.Equals(""))
            {
                price = 0;
            }
            else
            {
                price = Convert.ToDecimal(countPrice);
            }
            return price;
        }

        /// <summary>
        /// Adds up one column across all rows, skipping cells whose text is empty, which includes
        /// DBNull. Example: 100, null and 50.5 give 150.5, and an empty table gives 0. A missing
        /// column name or non-numeric text throws.
        /// </summary>
        public decimal sumTalbe(DataTable table, string field)
        {
            decimal je = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i][field].ToString() != "")
                {
                    decimal dd = Convert.ToDecimal(table.Rows[i][field]);
                    je = je + dd;
                }
            }

            return je;
        }
        /// <summary>
        /// Returns true as soon as one pay_type_id 3 check_pay_id of the registration gets a GetInt
        /// result other than -1 for the given com_id. Returns false when the registration has no
        /// such check_pay_id or every lookup returns -1.
        /// </summary>
        public bool isPersonAddCom(int regid, int comid)
        {
            DataTable dt = queryBF.GetTable("select check_pay_id from v_account_check_should_pay where reg_id =  " + regid + " and pay_type_id=3");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int check_pay_id = Convert.ToInt32(dt.Rows[i]["check_pay_id"]);
                // Runs one query per check_pay_id, so the number of database calls grows with the
                // registration's pay_type_id 3 lines.
                int count = queryBF.GetInt("select  check_pay_id from v_sf_check_pay_com  where reg_id =  " + regid + " and check_pay_id = " + check_pay_id + "and com_id = " + comid);
                if (count != -1)
                {
                    return true;
                }
            }

            return false;
        }
    }

}
