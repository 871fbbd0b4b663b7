/*
 * Maintains disease entries in the report_m_iils table and their aliases in report_m_iils_detial,
 * all through one Oracle data access object. The write methods copy a Report_m_iilsBE into a named
 * parameter collection, call a stored procedure and read back a string flag. A flag other than "0"
 * triggers a second procedure that turns the code into a message and logs it against the worker
 * ID; the message comes back through the ref errString. The read methods run plain SQL and return
 * the first table of the result. InsertDeleteIllOther moves an alias to another disease, using
 * Report_m_iils_detialBF for the alias insert and LogBF for an audit entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using Websharp.Data;
using System.Data.OleDb;

using CheckUpBE;


namespace CheckUpBF
{
    /// <summary>
    /// 报告单子项目维护业务类
    /// </summary>
    public class Report_m_iilsBF
    {
        /// <summary>
        /// The one data access object used by every method of this instance. The write methods open
        /// it before each procedure call and close it after the output parameters have been read.
        /// </summary>
        private OracleDataAccess oda;

        public Report_m_iilsBF()
        {
            // Created once per business object, so successive calls on the same instance reuse
            // this one wrapper instead of making their own.
            oda = new OracleDataAccess();
        }

        ///<summary>
        /// 插入 
        /// </summary>
        public void Insert(CheckUpBE.Report_m_iilsBE bean, ref String errString, int workID)
        {

            // Adds a disease through the insert procedure that also takes an ills number. p_flag
            // starts as "0" and is overwritten by the procedure's output. A flag of "0" counts as
            // success and leaves errString as the caller passed it. Any other value fetches a
            // message from the error procedure. After that, the codes "-50" and "-100" replace the
            // message with fixed texts saying the disease name or the disease code already exists.
            string p_flag = "0";

            // The bean's fields go in as typed parameters. Place, type ID, the three use switches
            // and the two row indexes are Int32, the morbidity rate is Decimal, and the rest are
            // strings.
            QueryParameterCollection parm = new QueryParameterCollection();

            parm.Add("p_ills_name", bean.Ills_name, DbType.String);
            parm.Add("p_place", bean.Place, DbType.Int32);
            parm.Add("p_pym", bean.Pym, DbType.String);
            parm.Add("p_sicken_rate", bean.Sicken_rate, DbType.Decimal);
            parm.Add("p_ills_type_id", bean.Ills_type_id, DbType.Int32);
            parm.Add("p_memo", bean.Memo, DbType.String);

            parm.Add("p_group_use", bean.Group_use, DbType.Int32);
            parm.Add("p_query_use", bean.Query_use, DbType.Int32);
            parm.Add("p_excel_use", bean.Excel_use, DbType.Int32);
            parm.Add("p_row_index_man", bean.Row_Index_man, DbType.Int32);
            parm.Add("p_row_index_woman", bean.Row_Index_woman, DbType.Int32);

            parm.Add("p_Jbjy", bean.Jbjy, DbType.String);
            parm.Add("p_Jbtype", bean.Jbtype, DbType.String);
            parm.Add("p_Jbcom", bean.Jbcom, DbType.String);

            // p_flag is added with "0" only to create the parameter. It is switched to output
            // below, so the value read back comes from the procedure, not from this one.
            parm.Add("p_flag", p_flag, DbType.String);
            parm.Add("p_ills_number", bean.Ills_Number, DbType.String);

            // An output string parameter needs a Size so the provider can reserve room for the
            // returned text. Here at most 100 characters of flag come back.
            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;

            oda.Open();
            // The affected-row count in result is never used; success is judged only from p_flag.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_REPORT_M_IILS_190412", parm);

            // ToString turns the procedure's output into the text that is compared with "0", "-50"
            // and "-100" below.
            p_flag = parm["p_flag"].Value.ToString();
            oda.Close();


            if (p_flag != "0")
            {
                // The error lookup gets the flag as its error code and the worker ID for the log.
                // p_error_String carries the caller's current errString in and is then switched to
                // output, so the procedure's text replaces it.
                QueryParameterCollection parm2 = new QueryParameterCollection();
                parm2.Add("p_error_code", p_flag, DbType.String);
                parm2.Add("p_error_String", errString, DbType.String);
                parm2.Add("p_worker_id", workID, DbType.Int32);

                parm2["p_error_String"].Direction = ParameterDirection.Output;
                // Up to 300 characters of message come back from the lookup procedure.
                parm2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm2);

                oda.Close();

                // errString now holds the looked-up text. The two checks below run after the
                // lookup, so the log entry is written for "-50" and "-100" as well, and only the
                // returned text is replaced.
                errString = parm2["p_error_String"].Value.ToString();

                // Example: a duplicate name returns "-50". The lookup and log run as for any code,
                // then errString becomes the fixed duplicate-name text instead of the procedure's
                // text.
                if (p_flag == "-50") { 
                    errString="疾病名称已经存在，请重新输入！";
                }

                if (p_flag == "-100") {
                    errString = "疾病编码已经存在，请重新输入！";
                }
            }
        }

        /// <summary>
        /// Adds a disease through a separate procedure that reports the new report_m_iils_id in
        /// p_NewIllCode, and returns that ID. It sends no ills number. Unlike Insert, it does not
        /// override the message for "-50" or "-100": errString is the lookup procedure's text
        /// whenever the flag is not "0".
        /// </summary>
        public int InsertForMainCheck(CheckUpBE.Report_m_iilsBE bean, ref String errString, int workID)
        {

            // -1 is the value placed in the parameter before it becomes output. The method returns
            // whatever the procedure writes back.
            int Report_m_iils_id=-1;

            string p_flag = "0";

            QueryParameterCollection parm = new QueryParameterCollection();

            parm.Add("p_ills_name", bean.Ills_name, DbType.String);
            parm.Add("p_place", bean.Place, DbType.Int32);
            parm.Add("p_pym", bean.Pym, DbType.String);
            parm.Add("p_sicken_rate", bean.Sicken_rate, DbType.Decimal);
            parm.Add("p_ills_type_id", bean.Ills_type_id, DbType.Int32);
            parm.Add("p_memo", bean.Memo, DbType.String);

            parm.Add("p_group_use", bean.Group_use, DbType.Int32);
            parm.Add("p_query_use", bean.Query_use, DbType.Int32);
            parm.Add("p_excel_use", bean.Excel_use, DbType.Int32);
            parm.Add("p_row_index_man", bean.Row_Index_man, DbType.Int32);
            parm.Add("p_row_index_woman", bean.Row_Index_woman, DbType.Int32);

            parm.Add("p_Jbjy", bean.Jbjy, DbType.String);
            parm.Add("p_Jbtype", bean.Jbtype, DbType.String);
            parm.Add("p_Jbcom", bean.Jbcom, DbType.String);

            parm.Add("p_flag", p_flag, DbType.String);
            parm.Add("p_NewIllCode", Report_m_iils_id, DbType.Int32);

            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;
            // The ID parameter is output only and gets no Size, because it is an Int32 rather than
            // a string.
            parm["p_NewIllCode"].Direction = ParameterDirection.Output;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_REPORT_M_IILS_ForMain", parm);

            p_flag = parm["p_flag"].Value.ToString();
            // The ID is read whether or not the flag signals an error. With a non-"0" flag, the
            // caller gets whatever value the procedure left in the parameter, alongside the error
            // text.
            Report_m_iils_id = Convert.ToInt32(parm["p_NewIllCode"].Value);
            oda.Close();

            if (p_flag != "0")
            {
                QueryParameterCollection parm2 = new QueryParameterCollection();
                parm2.Add("p_error_code", p_flag, DbType.String);
                parm2.Add("p_error_String", errString, DbType.String);
                parm2.Add("p_worker_id", workID, DbType.Int32);

                parm2["p_error_String"].Direction = ParameterDirection.Output;
                parm2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm2);

                oda.Close();

                errString = parm2["p_error_String"].Value.ToString();

            }
            return Report_m_iils_id;
        }

        ///<summary>
        /// 插入
        /// </summary>
        public void InsertForMainCheckWeb(CheckUpBE.Report_m_iilsBE bean, ref String errString, int workID)
        {

            // Uses the same parameters, procedure and error handling as Insert, including the
            // fixed texts for "-50" and "-100"; only the method name differs.
            string p_flag = "0";

            QueryParameterCollection parm = new QueryParameterCollection();

            parm.Add("p_ills_name", bean.Ills_name, DbType.String);
            parm.Add("p_place", bean.Place, DbType.Int32);
            parm.Add("p_pym", bean.Pym, DbType.String);
            parm.Add("p_sicken_rate", bean.Sicken_rate, DbType.Decimal);
            parm.Add("p_ills_type_id", bean.Ills_type_id, DbType.Int32);
            parm.Add("p_memo", bean.Memo, DbType.String);

            parm.Add("p_group_use", bean.Group_use, DbType.Int32);
            parm.Add("p_query_use", bean.Query_use, DbType.Int32);
            parm.Add("p_excel_use", bean.Excel_use, DbType.Int32);
            parm.Add("p_row_index_man", bean.Row_Index_man, DbType.Int32);
            parm.Add("p_row_index_woman", bean.Row_Index_woman, DbType.Int32);

            parm.Add("p_Jbjy", bean.Jbjy, DbType.String);
            parm.Add("p_Jbtype", bean.Jbtype, DbType.String);
            parm.Add("p_Jbcom", bean.Jbcom, DbType.String);

            parm.Add("p_flag", p_flag, DbType.String);
            parm.Add("p_ills_number", bean.Ills_Number, DbType.String);

            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_REPORT_M_IILS_190412", parm);

            p_flag = parm["p_flag"].Value.ToString();
            oda.Close();


            if (p_flag != "0")
            {
                QueryParameterCollection parm2 = new QueryParameterCollection();
                parm2.Add("p_error_code", p_flag, DbType.String);
                parm2.Add("p_error_String", errString, DbType.String);
                parm2.Add("p_worker_id", workID, DbType.Int32);

                parm2["p_error_String"].Direction = ParameterDirection.Output;
                parm2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm2);

                oda.Close();

                errString = parm2["p_error_String"].Value.ToString();

                if (p_flag == "-50")
                {
                    errString = "疾病名称已经存在，请重新输入！";
                }

                if (p_flag == "-100")
                {
                    errString = "疾病编码已经存在，请重新输入！";
                }
            }
        }

        ///<summary>
        /// 插入
        /// </summary>
        public void InsertUD(CheckUpBE.Report_m_iilsBE bean, ref String errString, int workID)
        {

            // Adds a disease by code rather than by place and pym. It sends ills code, explain and
            // reason text, and no place, pym or ills number, through its own procedure. For every
            // non-"0" flag it keeps the looked-up error message as it is.
            string p_flag = "0";

            QueryParameterCollection parm = new QueryParameterCollection();

            parm.Add("p_ills_code", bean.Ills_Code, DbType.String);
            parm.Add("p_ills_name", bean.Ills_name, DbType.String);
            parm.Add("p_sicken_rate", bean.Sicken_rate, DbType.Decimal);
            parm.Add("p_ills_type_id", bean.Ills_type_id, DbType.Int32);
            parm.Add("p_memo", bean.Memo, DbType.String);

            parm.Add("p_group_use", bean.Group_use, DbType.Int32);
            parm.Add("p_query_use", bean.Query_use, DbType.Int32);
            parm.Add("p_excel_use", bean.Excel_use, DbType.Int32);
            parm.Add("p_row_index_man", bean.Row_Index_man, DbType.Int32);
            parm.Add("p_row_index_woman", bean.Row_Index_woman, DbType.Int32);

            parm.Add("p_Jbjy", bean.Jbjy, DbType.String);
            parm.Add("p_Jbtype", bean.Jbtype, DbType.String);
            parm.Add("p_Jbcom", bean.Jbcom, DbType.String);
            parm.Add("p_Ills_Explain", bean.Ills_Explain, DbType.String);
            parm.Add("p_ills_reason", bean.Ills_Reason, DbType.String);

            parm.Add("p_flag", p_flag, DbType.String);

            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_REPORT_M_IILS_UD", parm);

            p_flag = parm["p_flag"].Value.ToString();
            oda.Close();


            if (p_flag != "0")
            {
                QueryParameterCollection parm2 = new QueryParameterCollection();
                parm2.Add("p_error_code", p_flag, DbType.String);
                parm2.Add("p_error_String", errString, DbType.String);
                parm2.Add("p_worker_id", workID, DbType.Int32);

                parm2["p_error_String"].Direction = ParameterDirection.Output;
                parm2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm2);

                oda.Close();

                errString = parm2["p_error_String"].Value.ToString();

            }
        }




        ///<summary>
        /// 更新 
        /// </summary>
        public void UpDate(CheckUpBE.Report_m_iilsBE bean, ref String errString, int workID)
        {

            // Updates the row identified by bean.Report_m_iils_id, sending that ID plus the same
            // fields Insert sends. It maps "-50" and "-100" to the same duplicate-name and
            // duplicate-code texts, so callers see identical messages for insert and update.
            string p_flag = "0";

            QueryParameterCollection parm = new QueryParameterCollection();

            parm.Add("p_report_m_iils_id", bean.Report_m_iils_id, DbType.Int32);
            parm.Add("p_ills_name", bean.Ills_name, DbType.String);
            parm.Add("p_place", bean.Place, DbType.Int32);
            parm.Add("p_pym", bean.Pym, DbType.String);
            parm.Add("p_sicken_rate", bean.Sicken_rate, DbType.Decimal);
            parm.Add("p_ills_type_id", bean.Ills_type_id, DbType.Int32);
            parm.Add("p_memo", bean.Memo, DbType.String);

            parm.Add("p_group_use", bean.Group_use, DbType.Int32);
            parm.Add("p_query_use", bean.Query_use, DbType.Int32);
            parm.Add("p_excel_use", bean.Excel_use, DbType.Int32);
            parm.Add("p_row_index_man", bean.Row_Index_man, DbType.Int32);
            parm.Add("p_row_index_woman", bean.Row_Index_woman, DbType.Int32);

            parm.Add("p_Jbjy", bean.Jbjy, DbType.String);
            parm.Add("p_Jbtype", bean.Jbtype, DbType.String);
            parm.Add("p_Jbcom", bean.Jbcom, DbType.String);
            parm.Add("p_ills_number", bean.Ills_Number, DbType.String);

            parm.Add("p_flag", p_flag, DbType.String);

            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_report_m_iils_190412", parm);

            p_flag = parm["p_flag"].Value.ToString();
            oda.Close();

            if (p_flag != "0")
            {
                QueryParameterCollection parm2 = new QueryParameterCollection();
                parm2.Add("p_error_code", p_flag, DbType.String);
                parm2.Add("p_error_String", errString, DbType.String);
                parm2.Add("p_worker_id", workID, DbType.Int32);

                parm2["p_error_String"].Direction = ParameterDirection.Output;
                parm2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm2);

                oda.Close();

                errString = parm2["p_error_String"].Value.ToString();

                if (p_flag == "-50")
                {
                    errString = "疾病名称已经存在，请重新输入！";
                }

                if (p_flag == "-100")
                {
                    errString = "疾病编码已经存在，请重新输入！";
                }
            }
        }

        ///<summary>
        /// 删除 
        /// </summary>
        public void Delete(CheckUpBE.Report_m_iilsBE bean, ref String errString, int workID)
        {
            // Deletes by bean.Report_m_iils_id alone; every other bean field is ignored. The flag
            // check and error lookup work as in the insert methods, with no fixed-text overrides.
            string p_flag = "0";

            QueryParameterCollection parm = new QueryParameterCollection();

            parm.Add("p_report_m_iils_id", bean.Report_m_iils_id, DbType.Int32);
            parm.Add("p_flag", p_flag, DbType.String);

            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_report_m_iils", parm);

            p_flag = parm["p_flag"].Value.ToString();
            oda.Close();

            if (p_flag != "0")
            {
                QueryParameterCollection parm2 = new QueryParameterCollection();
                parm2.Add("p_error_code", p_flag, DbType.String);
                parm2.Add("p_error_String", errString, DbType.String);
                parm2.Add("p_worker_id", workID, DbType.Int32);

                parm2["p_error_String"].Direction = ParameterDirection.Output;
                parm2["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parm2);

                oda.Close();

                errString = parm2["p_error_String"].Value.ToString();
            }
        }


        /// <summary>
        /// 查询所有记录
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {           
            // Joins each disease to its type name in the where clause, which makes it an inner
            // join: a disease whose ills_type_id has no row in report_m_iils_type is not returned.
            // Rows are sorted by place. The column set includes number, big and small type and
            // advice, which the other list queries leave out.
            string sql = "select  REPORT_M_IILS_ID , ILLS_NAME ,report_m_iils.ills_number,report_m_iils_type.ills_type_name, PLACE , PYM , SICKEN_RATE , report_m_iils.ILLS_TYPE_ID , report_m_iils.MEMO,report_m_iils.group_use,report_m_iils.query_use,report_m_iils.excel_use,ROW_INDEX_WOMAN,ROW_INDEX_MAN,report_m_iils.BIGTYPE,report_m_iils.SMALLTYPE,report_m_iils.ADVICE  from report_m_iils,report_m_iils_type where report_m_iils.ills_type_id=report_m_iils_type.ills_type_id order by place";
            DataSet ds = new DataSet();           
            // The DataSet created on the line above is replaced by the one ExecuteDataset returns,
            // and only its first table is handed back.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];          
        }

        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        public DataTable GetDateByID(int report_m_iils_id)
        {
            // The integer ID is joined straight into the SQL text. Because this uses the same
            // inner join as GetAll, an ID whose type row is missing yields an empty table rather
            // than an error.
            string sql = "select  REPORT_M_IILS_ID , ILLS_NAME , PLACE , PYM , SICKEN_RATE , report_m_iils.ILLS_TYPE_ID , report_m_iils.MEMO,report_m_iils_type.ills_type_name from report_m_iils,report_m_iils_type where report_m_iils.ills_type_id=report_m_iils_type.ills_type_id and REPORT_M_IILS_ID = " + report_m_iils_id;
            DataSet ds = new DataSet();        
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }


        /// <summary>
        /// 查询所有记录
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll123()
        {
            // Returns every column of the view v_new_reg_1 as the view defines them, with no
            // filter or order added here.
            string sql = "select * from v_new_reg_1";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// Lists only diseases whose group_use is 1, with columns aliased to ill_id and ill_name
        /// and rows sorted by place.
        /// </summary>
        public DataTable GetIDAndName()
        {
            string sql = "select  REPORT_M_IILS_ID as ill_id, ILLs_NAME  as ill_name from report_m_iils  where group_use = 1 order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// Returns the ID (as ILL_ID), name and pym of every disease, sorted by place, with no
        /// use-flag filter.
        /// </summary>
        public DataTable GetIllBaseInfo()
        {
            string sql = "select  REPORT_M_IILS_ID as ILL_ID , ILLS_NAME ,PYM from report_m_iils order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 悬挂式web服务
        /// </summary>
        /// <returns></returns>
        public DataTable GetIllBaseInfo_Web()
        {
            // The same list as GetIllBaseInfo, but keyed by ILLS_NUMBER instead of the numeric ID.
            string sql = " select ILLS_NUMBER,ILLS_NAME ,PYM from  report_m_iils order by place";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取疾病ID与别名的Table
        /// </summary>
        /// <returns></returns>
        public DataTable GetIllCodeAndOtherName()
        {
            // Returns every alias row with its disease ID, renamed to illCode and otherName.
            // Despite the alias, illCode is the numeric report_m_iils_id, not the ills number.
            string sql = " select Report_m_iils_id as illCode,detial_name as otherName from Report_m_iils_detial";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取疾病ID、编码与别名的Table
        /// </summary>
        /// <returns></returns>
        public DataTable GetIllCodeAndOtherName_Web()
        {

            // The left join keeps aliases whose disease row is missing; in such a row ILLS_NUMBER
            // is null. The embedded CR/LF and spaces only split the SQL text over two lines.
            string sql = " select a.Report_m_iils_id as illId,b.ILLS_NUMBER ,detial_name as otherName from Report_m_iils_detial a\r\n"+
                            "                            left join report_m_iils b on a.report_m_iils_id = b.report_m_iils_id ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 将疾病别名归到指定疾病下，并记录日志
        /// </summary>
        /// <param name="strOtherName">疾病别名</param>
        /// <param name="Ill_Id">疾病ID</param>
        /// <param name="Ill_Name">疾病名称</param>
        public void InsertDeleteIllOther(string strOtherName, int Ill_Id, string Ill_Name, int workId, string workName)
        {
            // Finds alias rows, under any disease, whose name equals strOtherName. If there are
            // none, a new alias is inserted for Ill_Id. If exactly one exists and it already
            // belongs to Ill_Id, nothing changes. Otherwise a new alias row is inserted for
            // Ill_Id, all found rows are deleted by their detail IDs, and the move is logged with
            // the old and new owners.
            string strSql = " select A.Report_m_Iils_Id,A.Ills_Name,B.Report_m_Iils_Detial_Id from report_m_iils A " +
                " inner join report_m_iils_detial B on A.REPORT_M_IILS_ID = B.Report_m_Iils_Id where B.detial_name = :p_detial_name ";
            QueryParameterCollection queryParm = new QueryParameterCollection();
            // A null alias is sent as an empty string, so the parameter always carries a string
            // value.
            queryParm.Add("p_detial_name", strOtherName ?? string.Empty, DbType.String);

            // Opens only when closed. The connection stays open for the later delete statement and
            // is closed on both the early return and the normal end.
            if (oda.IsClosed)
            {
                oda.Open();
            }
            string strResult = "";
            CheckUpBE.Report_m_iils_detialBE bean = new CheckUpBE.Report_m_iils_detialBE();
            DataTable DT = oda.ExecuteDataset(CommandType.Text, strSql, queryParm).Tables[0];
            /////如果查出的DT有数据
            if (DT.Rows.Count > 0)
            {
                // The early exit needs both a single match and the same owner. If the name appears
                // twice and one copy is already under Ill_Id, both rows are still deleted and a
                // fresh one is inserted.
                if (DT.Rows.Count == 1)
                {
                    if (DT.Rows[0]["Report_m_Iils_Id"].ToString().Trim() == Ill_Id.ToString().Trim()) //与当前疾病Id相同  不做任何操作
                    {
                        oda.Close();
                        return;
                    }
                }               

                string strSqlDelete = string.Empty;

                string strOldIllName = string.Empty;
                // Builds the comma list of detail IDs for the delete, plus a readable list of
                // former owners. Example: rows with detail IDs 7 and 9 under diseases 3 and 5,
                // named A and B, give "7,9," and "A(3)、B(5)、" before the trailing separators are
                // cut.
                for (int i = 0; i < DT.Rows.Count; i++)//多个疾病名称相同
                {
                    strSqlDelete += DT.Rows[i]["Report_m_Iils_Detial_Id"];
                    strSqlDelete += ",";

                    /////日志使用，显示修改前的疾病项目名称，原疾病名称
                    strOldIllName += string.Format("{0}({1})",DT.Rows[i]["Ills_Name"].ToString(),DT.Rows[i]["Report_m_Iils_Id"].ToString());
                    strOldIllName += "、";

                }
                // Removes the trailing comma. The list cannot be empty here, because this branch
                // is only reached with at least one row.
                strSqlDelete = strSqlDelete.Remove(strSqlDelete.Length - 1);  //删除最后1个字符串                
                if (strOldIllName != string.Empty)
                {
                    strOldIllName = strOldIllName.Remove(strOldIllName.Length - 1);  //删除最后1个字符串      
                    // Wraps the owner list into the before-text of the log entry, naming the alias
                    // and each former owner as name(ID).
                    strOldIllName = string.Format("别名：{0} 的原疾病:{1}", strOtherName,strOldIllName);
                }                
                /////生成增加疾病别名所需信息
                bean.Detial_name = strOtherName;
                bean.Report_m_iils_id = Ill_Id;

                // The new alias is inserted before the old rows are deleted. The delete list was
                // built from the query above, before the insert, so the new row is not in it.
                try
                {
                    ///生成新别名Id
                    new Report_m_iils_detialBF().Insert(bean, ref strResult, workId);

                    // The IN list is formatted from detail IDs that were read back from the
                    // database in the loop above.
                    strSql = string.Format(" delete from Report_m_iils_detial where Report_m_Iils_Detial_Id in({0}) ", strSqlDelete);
                    oda.ExecuteNonQuery(strSql);
                    /////写入日志表信息
                    CheckUpBE.Jb_logBE logBean = new CheckUpBE.Jb_logBE();
                    // The log entry records the worker ID and name, the client IP from
                    // Common.Tools.getIPAddress, and before/after texts naming the old owners and
                    // the new owner as name(ID).
                    logBean.Log_type_id = Convert.ToInt32(LogTypeS.CheckMain);
                    logBean.Operate_type_id = 1;    //修改
                    logBean.Wks_id = 3;
                    logBean.Worker_id = workId;
                    logBean.Worker_ip = Common.Tools.getIPAddress();
                    logBean.Worker_name = workName;
                    string strNewIllName = string.Format("{0}({1})", Ill_Name, Ill_Id);
                    logBean.Content_before_operate = strOldIllName;
                    logBean.Content_after_operate = string.Format("别名：{0} 的现疾病:{1}", strOtherName, strNewIllName);

                    // strResult is passed by ref to both the alias insert and the log insert, and
                    // this method never reads it afterwards.
                    new LogBF().Insert(logBean, ref strResult);
                }
                catch (Exception ex)
                {
                    // A failure in the insert, delete or log step is rethrown as a plain Exception
                    // carrying only the original message, so callers do not see the original
                    // exception type.
                    throw new Exception(ex.Message);
                }

            }
            else
            {
                /////生成增加疾病别名所需信息
                bean.Detial_name = strOtherName;
                bean.Report_m_iils_id = Ill_Id;
                //生成新别名Id
                new Report_m_iils_detialBF().Insert(bean, ref strResult, workId);
            }
            oda.Close();
        }
        #region 根据疾病代码获取疾病Id 与 疾病项目名称

        /// <summary>
        /// 根据疾病代码获取疾病Id 与 疾病项目名称
        /// </summary>
        /// <param name="strIll_Number">疾病代码</param>
        /// <returns></returns>
        public DataTable GetIllIdAndNameByNumber(string strIll_Number)
        {
            #region
            // Looks up diseases by exact ills number; a null number is sent as an empty string.
            // Several rows come back if the number is stored more than once, and none if it is
            // absent.
            string strSql = " select t.report_m_iils_id,t.ills_name from REPORT_M_IILS t where t.ills_number=:p_ills_number";
            QueryParameterCollection queryParm = new QueryParameterCollection();
            queryParm.Add("p_ills_number", strIll_Number ?? string.Empty, DbType.String);

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParm);
            return ds.Tables[0];
            #endregion
        }
        #endregion

        #region 体检中疾病模板维护


        /// <summary>
        /// Returns every disease with ID, name, advice and memo under Chinese column aliases,
        /// sorted by place. The two variants below return the same four columns.
        /// </summary>
        public DataTable GetIllModleForMainCheck()
        {
            #region
            string sql = "  select t.report_m_iils_id as 疾病ID, t.ills_name 疾病名称,t.advice as 疾病建议,t.memo 疾病指导 from report_m_iils t order by t.place ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
            #endregion
        }

        /// <summary>
        /// Matches pym as a substring. strPym must not be null, because it is upper-cased before
        /// binding; the % wildcards are added on the database side. Example: "ab" becomes "AB" and
        /// matches any pym containing AB.
        /// </summary>
        public DataTable GetIllModleForMainCheckByPYM(string strPym)
        {
            #region
            string sql = "  select t.report_m_iils_id as 疾病ID, t.ills_name 疾病名称,t.advice as 疾病建议,t.memo 疾病指导 from report_m_iils t where t.pym like '%' || :p_pym || '%' order by t.place ";
            QueryParameterCollection queryParm = new QueryParameterCollection();
            queryParm.Add("p_pym", strPym.ToUpper(), DbType.String);
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql, queryParm);
            return ds.Tables[0];
            #endregion
        }
        /// <summary>
        /// Returns the first row for the given ID, or null when no row has that ID, so callers must
        /// check for null before reading columns.
        /// </summary>
        public DataRow GetIllModleForMainCheckByIll_Id(int ill_id)
        {
            #region
            string sql = "  select t.report_m_iils_id as 疾病ID, t.ills_name 疾病名称,t.advice as 疾病建议,t.memo 疾病指导 from report_m_iils t where t.report_m_iils_id= " + ill_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count != 0)
            {
                return ds.Tables[0].Rows[0];
            }
            else
            {
                return null;
            }
            #endregion
        }

        #endregion
    }
}
