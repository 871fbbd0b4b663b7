/*
 * Runs the report storage workflow as Oracle stored procedure calls: the storage request,
 * recording receipt, recording hand-out, cancelling a hand-out and cancelling a request. It also
 * offers read-only lookups on the storage table and its views. Each write method binds bean fields
 * to named parameters, opens the shared connection, runs one procedure, reads the P_FLAG output
 * and closes. A flag other than "0" triggers a second procedure that turns the code into a message
 * returned through errString. Two of the writes also record an audit entry through LogBF when they
 * succeed. The barcode lookup, the group check and the free-form queries go through QueryBF
 * instead of the shared connection.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class TJ_REPORT_STORAGEBF
    {
        /// <summary>
        /// Shared by every method of an instance; the write methods open it just before each
        /// procedure call and close it right after, rather than holding it open between calls.
        /// </summary>
        OracleDataAccess oda;//用于数据库操作

        public TJ_REPORT_STORAGEBF() //构造函数
        {
            oda = new OracleDataAccess();
        }

        #region 报表申请入库
        /// <summary>
        /// 报表申请入库
        /// </summary>
        public void Insert_Req(TJ_REPORT_STORAGEBE bean, ref string errString, int workID)
        {
            // Starts as "0" and is overwritten by the procedure's output; "0" is read as success
            // and any other value as an error code.
            String p_flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("P_REG_ID", bean.REG_ID, DbType.Int32);
            p.Add("P_REQ_OPER", bean.REQ_OPER, DbType.String);
            p.Add("P_REQ_NAME", bean.REQ_NAME, DbType.String);
            p.Add("P_REG_TIME", bean.REG_TIME, DbType.DateTime);
            p.Add("P_FLAG", p_flag, DbType.String);
            // Direction and Size are both set so the driver can return a string of up to 100
            // characters here; the "0" given to Add is only the initial value.
            p["P_FLAG"].Direction = ParameterDirection.Output;
            p["P_FLAG"].Size = 100;

            oda.Open();
            Int32 i = oda.ExecuteNonQuery
                (System.Data.CommandType.StoredProcedure,
                "ins_TJ_REPORT_STORAGE",
                p
                );
            // The out value is read from the parameter collection after execution, while it still
            // holds the procedure's result.
            p_flag = p["P_FLAG"].Value.ToString();
            oda.Close();

            //错误集处理
            if (p_flag != "0")
            {
                // Error path: the code, the caller's current errString and the worker id go to
                // c_error_get_string_and_ins_log. p_error_String is an output of size 300, so its
                // value after the call replaces errString. When the flag is "0", errString is left
                // as the caller passed it.
                QueryParameterCollection pErr = new QueryParameterCollection();
                pErr.Add("p_error_code", p_flag, DbType.String);
                pErr.Add("p_error_String", errString, DbType.String);
                pErr.Add("p_worker_id", workID, DbType.Int32);
                pErr["p_error_String"].Direction = ParameterDirection.Output;
                pErr["p_error_String"].Size = 300;

                oda.Open();
                Int32 j = oda.ExecuteNonQuery
                    (System.Data.CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log",
                    pErr
                    );
                oda.Close();
                errString = pErr["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region 录入报表入库信息
        /// <summary>
        /// 报表录入入库
        /// </summary>
        public void Update_In_Rec(TJ_REPORT_STORAGEBE bean, ref string errString, int workID)
        {
            // Records receipt details (batch, time, memo, receiving operator) against an existing
            // row chosen by STORAGE_ID, not by REG_ID.
            String p_flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_STORAGE_ID", bean.STORAGE_ID, DbType.Int32);
            p.Add("p_IN_BATCH", bean.IN_BATCH, DbType.String);
            p.Add("p_IN_TIME", bean.IN_TIME, DbType.DateTime);
            p.Add("p_IN_MEMO", bean.IN_MEMO, DbType.String);
            p.Add("P_REC_OPER", bean.REC_OPER, DbType.String);
            p.Add("P_REC_NAME", bean.REC_NAME, DbType.String);

            p.Add("P_FLAG", p_flag, DbType.String);
            p["P_FLAG"].Direction = ParameterDirection.Output;
            p["P_FLAG"].Size = 100;

            oda.Open();
            Int32 i = oda.ExecuteNonQuery
                (System.Data.CommandType.StoredProcedure,
                "upd_TJ_REPORT_STORAGE_IN",
                p
                );
            p_flag = p["P_FLAG"].Value.ToString();
            oda.Close();

            //错误集处理
            if (p_flag != "0")
            {
                QueryParameterCollection pErr = new QueryParameterCollection();
                pErr.Add("p_error_code", p_flag, DbType.String);
                pErr.Add("p_error_String", errString, DbType.String);
                pErr.Add("p_worker_id", workID, DbType.Int32);
                pErr["p_error_String"].Direction = ParameterDirection.Output;
                pErr["p_error_String"].Size = 300;

                oda.Open();
                Int32 j = oda.ExecuteNonQuery
                    (System.Data.CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log",
                    pErr
                    );
                oda.Close();
                errString = pErr["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region 录入报表出库信息
        /// <summary>
        /// 报表出库
        /// </summary>
        public void Update_Out_Rec(TJ_REPORT_STORAGEBE bean, ref string errString, int workID)
        {
            // Sends STORAGE_ID, the hand-out operator and time, and the recipient's name, phone
            // and code to upd_TJ_REPORT_STORAGE_OUT, with the same flag handling as the other
            // writes.
            String p_flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_STORAGE_ID", bean.STORAGE_ID, DbType.Int32);
            p.Add("p_OUT_OPER", bean.OUT_OPER, DbType.String);
            p.Add("p_OUT_NAME", bean.OUT_NAME, DbType.String);
            p.Add("p_OUT_TIME", bean.OUT_TIME, DbType.DateTime);
            p.Add("p_GET_NAME", bean.GET_NAME, DbType.String);
            p.Add("p_GET_PHONE", bean.GET_PHONE, DbType.String);
            p.Add("p_GET_CODE", bean.GET_CODE, DbType.String);

            p.Add("P_FLAG", p_flag, DbType.String);
            p["P_FLAG"].Direction = ParameterDirection.Output;
            p["P_FLAG"].Size = 100;

            oda.Open();
            Int32 i = oda.ExecuteNonQuery
                (System.Data.CommandType.StoredProcedure,
                "upd_TJ_REPORT_STORAGE_OUT",
                p
                );
            p_flag = p["P_FLAG"].Value.ToString();
            oda.Close();

            //错误集处理
            if (p_flag != "0")
            {
                QueryParameterCollection pErr = new QueryParameterCollection();
                pErr.Add("p_error_code", p_flag, DbType.String);
                pErr.Add("p_error_String", errString, DbType.String);
                pErr.Add("p_worker_id", workID, DbType.Int32);
                pErr["p_error_String"].Direction = ParameterDirection.Output;
                pErr["p_error_String"].Size = 300;

                oda.Open();
                Int32 j = oda.ExecuteNonQuery
                    (System.Data.CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log",
                    pErr
                    );
                oda.Close();
                errString = pErr["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region 报表出库, 并插入数据
        /// <summary>
        /// 报表出库, 并插入数据
        /// </summary>
        public void Update_Out_In(TJ_REPORT_STORAGEBE bean, ref string errString, Jb_worker_lstBE jb_worker_lst)
        {
            // Only STORAGE_ID is taken from the bean for the procedure; the operator account and
            // name come from the worker object, so the caller does not need to fill OUT_OPER or
            // OUT_NAME for the update itself.
            String p_flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_STORAGE_ID", bean.STORAGE_ID, DbType.Int32);
            p.Add("p_OUT_OPER", jb_worker_lst.Worker_name, DbType.String);
            p.Add("p_OUT_NAME", jb_worker_lst.Real_name, DbType.String);
            p.Add("P_FLAG", p_flag, DbType.String);
            p["P_FLAG"].Direction = ParameterDirection.Output;
            p["P_FLAG"].Size = 100;

            oda.Open();
            Int32 i = oda.ExecuteNonQuery
                (System.Data.CommandType.StoredProcedure,
                "upd_TJ_REPORT_STORAGE_OUT_IN",
                p
                );
            p_flag = p["P_FLAG"].Value.ToString();
            oda.Close();

            //错误集处理
            if (p_flag != "0")
            {
                QueryParameterCollection pErr = new QueryParameterCollection();
                pErr.Add("p_error_code", p_flag, DbType.String);
                pErr.Add("p_error_String", errString, DbType.String);
                // The worker id for the error log also comes from jb_worker_lst rather than a
                // separate argument.
                pErr.Add("p_worker_id", jb_worker_lst.Worker_id, DbType.Int32);
                pErr["p_error_String"].Direction = ParameterDirection.Output;
                pErr["p_error_String"].Size = 300;

                oda.Open();
                Int32 j = oda.ExecuteNonQuery
                    (System.Data.CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log",
                    pErr
                    );
                oda.Close();
                errString = pErr["p_error_String"].Value.ToString();
            }
            else
            {
                //日志
                Jb_logBE newJb_logBE = new Jb_logBE();
                // On success only, an audit entry is written. Its before-text is built from the
                // bean's REG_ID and hand-out fields as passed in, so the caller must pass a bean
                // that still holds the earlier hand-out values for the entry to describe them.
                newJb_logBE.Log_type_id = Convert.ToInt32(LogTypeS.Print);            //操作类型编号（1登陆登出 2业务操作 3增删修改 4病历回收站）                
                newJb_logBE.Operate_type_id = 1;            //操作方式编号（1页面2接口）
                newJb_logBE.Wks_id = 3;  //工作站点编号:3条码采集
                newJb_logBE.Worker_id = jb_worker_lst.Worker_id;           //用户编号
                newJb_logBE.Worker_ip = Common.Tools.getIPAddress();             //工作站点IP
                newJb_logBE.Worker_name = "work_name:" + jb_worker_lst.Worker_name;         //用户名称
                newJb_logBE.Content_before_operate = "报表取消领取前的原始结果：客户编号：" + bean.REG_ID.ToString() + "出库人姓名：" + bean.OUT_NAME + " 出库人账号 ：" + bean.OUT_OPER + " 出库时间："
                    + bean.OUT_TIME.ToString() + " 领取人姓名：" + bean.GET_NAME + " 领取人电话：" + bean.GET_PHONE + " 领取人身份证号：" + bean.GET_CODE;
                // The after-text identifies the operator by Worker_id, while the before-text uses
                // names.
                newJb_logBE.Content_after_operate = "报表取消领取状态，客户编号：" + bean.REG_ID.ToString() + "，操作人：" + jb_worker_lst.Worker_id; 
                
                LogBF logBF = new LogBF();
                // errString is passed on by ref, so whatever LogBF.Insert writes there reaches
                // this method's caller even though the storage update succeeded.
                logBF.Insert(newJb_logBE, ref errString);
            }
        }
        #endregion

        #region 报表取消入库流程
        /// <summary>
        /// 报表取消入库流程
        /// </summary>
        public void Delete_Req(TJ_REPORT_STORAGEBE bean, ref string errString, int workID)
        {
            // The procedure needs only STORAGE_ID. The success log, however, reads REG_ID and
            // REQ_OPER from the bean, so those fields should be filled for the entry to be
            // meaningful.
            String p_flag = "0";
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("p_STORAGE_ID", bean.STORAGE_ID, DbType.Int32);
            p.Add("P_FLAG", p_flag, DbType.String);
            p["P_FLAG"].Direction = ParameterDirection.Output;
            p["P_FLAG"].Size = 100;

            oda.Open();
            Int32 i = oda.ExecuteNonQuery
                (System.Data.CommandType.StoredProcedure,
                "del_TJ_REPORT_STORAGE_REQ",
                p
                );
            p_flag = p["P_FLAG"].Value.ToString();
            oda.Close();

            //错误集处理
            if (p_flag != "0")
            {
                QueryParameterCollection pErr = new QueryParameterCollection();
                pErr.Add("p_error_code", p_flag, DbType.String);
                pErr.Add("p_error_String", errString, DbType.String);
                pErr.Add("p_worker_id", workID, DbType.Int32);
                pErr["p_error_String"].Direction = ParameterDirection.Output;
                pErr["p_error_String"].Size = 300;

                oda.Open();
                Int32 j = oda.ExecuteNonQuery
                    (System.Data.CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log",
                    pErr
                    );
                oda.Close();
                errString = pErr["p_error_String"].Value.ToString();
            }
            else
            {
                //日志
                Jb_logBE newJb_logBE = new Jb_logBE();
                newJb_logBE.Log_type_id = Convert.ToInt32(LogTypeS.Print);            //操作类型编号（1登陆登出 2业务操作 3增删修改 4病历回收站）                
                newJb_logBE.Operate_type_id = 1;            //操作方式编号（1页面2接口）
                newJb_logBE.Wks_id = 3;  //工作站点编号:3条码采集
                newJb_logBE.Worker_id = workID;           //用户编号
                newJb_logBE.Worker_ip = Common.Tools.getIPAddress();             //工作站点IP
                newJb_logBE.Worker_name = "work_name:" + bean.REQ_OPER;         //用户名称
                newJb_logBE.Content_before_operate = "报表申请入库删除，客户编号：" + bean.REG_ID + "，操作人：" + workID; 
                newJb_logBE.Content_after_operate = ""; 
                
                LogBF logBF = new LogBF();
                logBF.Insert(newJb_logBE, ref errString);
            }
        }
        #endregion
 
        #region 获取所有
        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns>DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // Returns the first table of the dataset, holding the eight listed columns for every
            // row, with no filter or ordering.
            String strCmdText = @"select  STORAGE_ID , REPORT_STATE , OUT_OPER , OUT_NAME , OUT_TIME , GET_NAME , GET_PHONE , GET_CODE from TJ_REPORT_STORAGE";

            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strCmdText); //访问数据库，返回数据集

            //返回DataTable对象
            return ds.Tables[0];
        }
        #endregion

        #region 根据ID获取
        /// <summary>
        /// 根据ID获取
        /// </summary>
        /// <returns>DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int STORAGE_ID)
        {
            // The int id is concatenated directly into the WHERE clause, so the text holds only
            // digits and an optional minus sign.
            String strCmdText = @"select  STORAGE_ID , REPORT_STATE , OUT_OPER , OUT_NAME , OUT_TIME , GET_NAME , GET_PHONE , GET_CODE from TJ_REPORT_STORAGE where STORAGE_ID = " + STORAGE_ID;

            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strCmdText); //访问数据库，返回数据集

            //返回DataTable对象
            return ds.Tables[0];
        }
        #endregion

        #region 根据条码号获取体检号
        /// <summary>
        /// 根据条码号获取体检号
        /// </summary>
        /// <param name="barcode">条码号</param>
        /// <returns>体检号</returns>
        public int GetRegidByBarcode(String barcode)
        {
            // The barcode is trimmed and its single quotes are doubled before it is placed inside
            // the literal; for example " ab'c " becomes 'ab''c'. A null barcode throws from Trim.
            String strCmdText = @"select reg_id from tj_regist t where t.barcode = '" + barcode.Trim().Replace("'", "''") + "'";
            DataTable dt = new QueryBF().GetTable(strCmdText);

            // When several registrations share a barcode, only the first row is used. The value -1
            // signals that nothing matched, so callers must test for it before using the id.
            if (dt.Rows.Count > 0)
            {
                // Convert.ToInt32 on the trimmed text throws if the column holds something other
                // than an integer.
                return Convert.ToInt32(dt.Rows[0][0].ToString().Trim());
            }
            else
            {
                return -1;
            }
        }
        #endregion

        #region 根据体检号获取包号
        /// <summary>
        /// 根据体检号判断其所属包是否在指定的包号中
        /// </summary>
        /// <param name="reg_id">体检号</param>
        /// <param name="group_ids">包编号</param>
        /// <returns>是否属于指定的包</returns>
        public bool GetGroupIdByRegid(int reg_id, String group_ids)
        {
            // Joins group, batch and batch registration to find the group of reg_id; if several
            // rows come back, only the first row's group_id is checked.
            String strCmdText = @" select  r.reg_id,t.group_id from tt_groups t,tt_gr_batch b, tt_gr_batchl_reg r where t.group_id = b.group_id and b.gr_batch_id = r.gr_batch_id and reg_id = " + reg_id;
            DataTable dt = new QueryBF().GetTable(strCmdText);

            if (dt.Rows.Count > 0)
            {
                String group_id = dt.Rows[0]["group_id"].ToString().Trim();

                // Example: group_ids "12, 15" and group_id "15" give "15,", which TrimEnd turns
                // back into "15". Splitting and trimming the list gives "12" and "15", so the
                // result is true. For group_id "1", no entry matches and the result is false.
                if (group_ids.Contains(","))
                {
                    group_id = group_id + ",";
                }

                if (group_ids.Split(',').Select(g => g.Trim()).Contains(group_id.TrimEnd(',')))
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                // No row from the join gives false, the same answer as a group that is not in the
                // list.
                return false;
            }
        }
        #endregion 

        #region 根据Sql, 查询报表入库信息
        /// <summary>
        /// 根据Sql, 查询报表入库信息
        /// </summary>
        /// <param name="inSql">条件</param>
        /// <returns>DataTable对象</returns>
        public System.Data.DataTable QueryReqBySql(String inSql)
        {
            // inSql is appended verbatim after "where 1=1", so it must begin with a connector such
            // as " and ...". This text has no trailing space, so inSql must supply its own leading
            // space; an empty inSql returns every row of the view.
            String strCmdText = @"select * from V_TJ_REPORT_STORAGE_SEQ where 1=1";

            strCmdText += inSql;

            return new QueryBF().GetTable(strCmdText);
        }
        #endregion 

        #region 根据Sql, 查询报表入库信息
        /// <summary>
        /// 根据Sql, 查询报表入库信息
        /// </summary>
        /// <param name="inSql">条件</param>
        /// <returns>DataTable对象</returns>
        public System.Data.DataTable QueryRecInBySql(String inSql)
        {
            // Same pattern as QueryReqBySql, but on the receipt view; the trailing space here lets
            // inSql start directly with "and".
            String strCmdText = @"select * from V_TJ_REPORT_STORAGE_IN where 1=1 ";

            strCmdText += inSql;

            return new QueryBF().GetTable(strCmdText);
        }
        #endregion

        #region 根据Sql, 查询报表出库入库信息
        /// <summary>
        /// 根据Sql, 查询报表出库入库信息
        /// </summary>
        /// <param name="inSql">条件</param>
        /// <returns>DataTable对象</returns>
        public System.Data.DataTable QueryRecOutBySql(String inSql)
        {
            // Same pattern on the hand-out view; the text after "where 1=1 " is supplied entirely
            // by the caller.
            String strCmdText = @"select * from V_TJ_REPORT_STORAGE_OUT where 1=1 ";

            strCmdText += inSql;

            return new QueryBF().GetTable(strCmdText);
        }
        #endregion

        #region 取消报告入库（更新tj_report_storage状态为未入库）
        /// <summary>
        /// Sets report_state to 0 on every storage row with this reg_id through direct SQL. It
        /// returns true when the statement runs without an exception, even if no row matched, and
        /// false when it throws.
        /// </summary>
        public bool CancelReportIn(int reg_id)
        {
            string strSql =string.Format( " update tj_report_storage set report_state=0 where reg_id={0} ",reg_id);
            bool flag=false;
            try
            {
                // Opens only when the connection is closed; the finally block closes it on both
                // the success and the failure path.
                if (oda.IsClosed)
                {
                    oda.Open();
                }
               int resultAffectRow=oda.ExecuteNonQuery(strSql);
               flag = true;

            }
            catch (Exception)
            {
                flag = false;
            }
            finally
            {
                oda.Close();
            }
            // Placed after the finally, so the sync task is queued whether or not the update
            // succeeded, and an exception here still escapes to the caller.
            new WX_SYNCHRONOUS_DATA_BF().AddTJRegistTask("104", "取消报表入库", reg_id.ToString());
            return flag;
        }
        #endregion
    }
}
