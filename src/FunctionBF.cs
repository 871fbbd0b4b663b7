/*
 * Maintains which functions a role holds and which controls a function holds. InsOrUpdRoleFunction
 * and InsOrUpdFunCtrl each pass an id string and a count to a stored procedure that adds or
 * updates the links, and the shared ErrorBF turns a nonzero string flag into a message. Before its
 * procedure call, InsOrUpdFunCtrl reads the function's current controls. After a successful call
 * it compares them with arrayControl and writes one log entry for each control added or removed.
 * The read methods query jb_ctrl_model and v_jb_fun_ctrl through the shared QueryBF.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using CommonHelper;

namespace CheckUpBF
{
    /// <summary>
    /// 功能表附属表操作类
    /// </summary>
    public class FunctionBF
    {
        private OracleDataAccess oda = null;
        /// <summary>
        /// Created once per instance and reused by every call, so one FunctionBF looks up all its
        /// error messages through the same ErrorBF.
        /// </summary>
        private ErrorBF errBF = null;
        private QueryBF query = null;

        public FunctionBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 添加或修改角色功能
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="functionIdString"></param>
        /// <param name="functionCount"></param>
        public void InsOrUpdRoleFunction(int roleID, ref string errString, int workID, string functionIdString, int functionCount)
        {
            string flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_role_id", roleID, DbType.Int32);
            pc.Add("p_create_by", workID, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            pc.Add("p_item_id_string", functionIdString, DbType.String);
            // The code does not derive functionCount from functionIdString or check it against the
            // string; both go to the procedure as given.
            pc.Add("p_count", functionCount, DbType.Int32);

            oda.Open();
            int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_or_upd_role_function", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();

            // Only a nonzero flag fills errString. On success the caller's string is left as it
            // was.
            if (flag != "0")
            {
                //取报错信息
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        #region 控制表模板表 -getDate
        
        /// <summary>
        /// 得到控制表模板表的所有数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetJbCtrlModelAll()
        {
            // Returns every control template with its father column, with no filter or ordering.
            string sql = "select  ctrl_mdl_id , name_on_ctrl ,ctrl_name,father from jb_ctrl_model ";

            return query.GetTable(sql);
        }

        /// <summary>
        /// 得到控制表模板表的具体值
        /// </summary>
        /// <param name="ctrlMdlId"></param>
        /// <returns></returns>
        public DataTable GetJbCtrlModelAllByID(int ctrlMdlId)
        {
            // An id with no matching template gives an empty table.
            string sql = "select  ctrl_mdl_id , name_on_ctrl ,ctrl_name,father from jb_ctrl_model where ctrl_mdl_id = " + ctrlMdlId;

            return query.GetTable(sql);
        }

        #endregion

        #region 功能控制-getDate



        /// <summary>
        /// 添加或修改功能控制
        /// </summary>
        /// <param name="funID"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="ctrlMdlIdString"></param>
        /// <param name="ctrlCount"></param>
        /// <param name="arrayControl"></param>
        public void InsOrUpdFunCtrl(int funID, ref string errString, int workID, string ctrlMdlIdString, int ctrlCount, IList<int> arrayControl)
        {
            // Read before the procedure runs, so this table holds the links as they were before
            // this call. Both logging passes below compare against that earlier state. The
            // procedure receives ctrlMdlIdString, while the logging uses arrayControl, and the
            // code never compares the two.
            string sqlcontrol = "select ctrl_mdl_id,name_on_ctrl from v_jb_fun_ctrl where  function_id = " + funID;
            DataTable dtcontrol = query.GetTable(sqlcontrol);

            string flag = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("p_function_id", funID, DbType.Int32);
            pc.Add("p_create_by", workID, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            pc.Add("p_ctrl_mdl_id_string", ctrlMdlIdString, DbType.String);
            pc.Add("p_count", ctrlCount, DbType.Int32);

            oda.Open();
            int intChange = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_or_upd_jb_fun_ctrl", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();

            // Nothing is logged when the procedure fails; the error message is the only result.
            if (flag != "0")
            {
                //取报错信息
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
            else
            {
                JbCtrlModelBF ctrlBF = new JbCtrlModelBF();
                ArrayList list = ctrlBF.GetAllByString(ctrlMdlIdString);
                // One log entity and one Jb_logBF are reused for every entry, and each field is
                // overwritten before each Insert.
                Jb_logBE logEntity = new Jb_logBE();
                Jb_logBF logBF = new Jb_logBF();
                // First pass: every id in arrayControl that is missing from the earlier snapshot
                // is logged as added. With old {1,2} and new {2,3}, this pass logs 3 and the
                // second pass logs 1. arrayControl must not be null, or the foreach throws.
                foreach (int id in arrayControl)
                {
                    bool jionflag = false;
                    if(dtcontrol.Rows.Count > 0)
                    {
                        for (int i = 0;i < dtcontrol.Rows.Count ;i ++)
                        {
                            
                            if(id == System.Convert.ToInt32(dtcontrol.Rows[i]["ctrl_mdl_id"]))
                            {
                                jionflag = true;
                                break;
                            }
                        }
                    }
                    
                    if (!jionflag)
                    {
                        JBBusiness businessBF = new JBBusiness();
                        // The function name for the log comes from the first row returned. If the
                        // lookup returns no rows, that change is not logged.
                        DataTable dt = businessBF.GetFunctionByWorkID(funID);
                        if (dt.Rows.Count > 0)
                        {
                            logEntity.Content_after_operate = id.ToString();
                            logEntity.Content_before_operate = "";
                            logEntity.Log_type_id = 6;
                            // Records an empty "before" and the new id as "after", matching
                            // Content_before_operate and Content_after_operate above.
                            logEntity.Note = "功能拥有按钮" + id + "变更前： 空； 变更后" + id + "；";
                            logEntity.Object_id = workID;
                            logEntity.Object_string = dt.Rows[0]["function_name"].ToString();
                            logEntity.Deal_worker_id = workID;
                            // errString is passed by ref, so a failing log insert can set the
                            // message the caller reads even though the procedure itself succeeded.
                            logBF.Insert(logEntity, ref errString, workID);
                        }

                    }
                    jionflag = false;
                }

                // Second pass: every old control missing from arrayControl is logged as removed.
                // An empty arrayControl therefore logs every previous control as removed.
                if(dtcontrol.Rows.Count > 0)
                {
                    for (int i = 0; i < dtcontrol.Rows.Count; i++)
                    {
                        bool delflag = false;
                        foreach (int id in arrayControl)
                        {
                            if (id == System.Convert.ToInt32(dtcontrol.Rows[i]["ctrl_mdl_id"]))
                            {
                                delflag = true;
                                break;
                            }
                        }
                        if (!delflag)
                        {
                            JBBusiness businessBF = new JBBusiness();
                            DataTable dt = businessBF.GetFunctionByWorkID(funID);
                            if (dt.Rows.Count > 0)
                            {
                                logEntity.Content_after_operate = "";
                                logEntity.Content_before_operate = dtcontrol.Rows[i]["ctrl_mdl_id"].ToString();
                                logEntity.Log_type_id = 6;
                                // The note mirrors the added case, with the old id as "before" and
                                // an empty "after".
                                logEntity.Note = "功能拥有按钮" + dtcontrol.Rows[i]["ctrl_mdl_id"].ToString() + "变更前：" + dtcontrol.Rows[i]["ctrl_mdl_id"].ToString() + "； 变更后空；";
                                logEntity.Object_id = workID;
                                logEntity.Object_string = dt.Rows[0]["function_name"].ToString();
                                logEntity.Deal_worker_id = workID;
                                logBF.Insert(logEntity, ref errString, workID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 通过功能ID得到一个控制表值
        /// </summary>
        /// <param name="funID"></param>
        /// <returns></returns>
        public DataTable GetJbFunCtrlByFunID(int funID)
        {
            // Unlike the snapshot query in InsOrUpdFunCtrl, this one also returns father.
            string sql = "select  ctrl_mdl_id , father , name_on_ctrl from v_jb_fun_ctrl where function_id = " + funID;

            return query.GetTable(sql);
        }

        #endregion
    }
}
