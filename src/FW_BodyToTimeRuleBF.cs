/*
 * Links Timerule_name_id entries to bodies in fw_bodytotimerule. Insert, UpDate and Delete send
 * Timerule_name_id and Body_id, with rows keyed by Srvcretotimerule_id, to stored procedures that
 * answer through an output p_flag. Four reads query the VFW_BodyToTimeRule view. Writes open the
 * shared oda, run the procedure, read the flag, close, and hand any flag other than "0" to
 * ErrorBF, so the message appears in the caller's errString. Reads append integer ids to the SQL
 * and return the first table; only GetAll selects the time-type columns.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using CheckUpBE;
using CheckUpInterFace;

namespace CheckUpBF
{
    /// <summary>
    /// 描述：【fw_bodytotimerule（fw_身体缩写关系对照表）业务逻辑类】
    //  版本:   1.0
    //  日期:   2019/5/21
    //  说明:   提供业务功能代码.针对页面为下拉框及复选框等户供数据
    //  变更:
    /// </summary>
    public class Fw_bodytotimeruleBF
    {

        /// <summary>
        /// Created in the constructor and shared by every method of the instance.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Fw_bodytotimeruleBF() {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 增加控制层方法
        /// <param name="bean">【fw_bodytotimeruleBE（fw_身体缩写)关系对照实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Insert(Fw_bodytotimeruleBE bean, ref string errString, int workID)
        {
            // Seeds the output status parameter; after the call it carries the procedure's code,
            // with "0" meaning success.
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Insert sends only the two linked ids; the row id is not passed and is not returned.
            pc.Add("p_timerule_name_id", bean.Timerule_name_id, DbType.Int32);
            pc.Add("p_body_id", bean.Body_id, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_bodytotimerule", pc);
            // Read after the procedure has run and before oda is closed, so the returned status is
            // captured.
            ctext = pc["p_flag"].Value.ToString();
            oda.Close();
            // A flag other than "0" becomes a message in errString via ErrorBF for workID; on "0",
            // errString is left unchanged.
            if (ctext != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(ctext.ToString(), ref errString, workID);
            }

        }
        /// <summary>
        /// 修改
        /// <param name="bean">【fw_bodytotimeruleBE（fw_身体缩写)关系对照实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void UpDate(Fw_bodytotimeruleBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // The row key here is Srvcretotimerule_id; UpDate resends both linked ids for that
            // row.
            pc.Add("p_srvcretotimerule_id", bean.Srvcretotimerule_id, DbType.Int32);
            pc.Add("p_timerule_name_id", bean.Timerule_name_id, DbType.Int32);
            pc.Add("p_body_id", bean.Body_id, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_bodytotimerule", pc);
            ctext = pc["p_flag"].Value.ToString();
            oda.Close();
            if (ctext != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(ctext.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 删除
        /// <param name="bean">【fw_bodytotimeruleBE（fw_身体缩写)关系对照实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Delete(Fw_bodytotimeruleBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Delete by Srvcretotimerule_id only; the linked ids on the bean are not read.
            pc.Add("p_srvcretotimerule_id", bean.Srvcretotimerule_id, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_bodytotimerule", pc);
            ctext = pc["p_flag"].Value.ToString();
            oda.Close();
            if (ctext != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(ctext.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetAll()
        {
            // GetAll alone also returns TIMETYPE_ID and TIMETYPE_NAME from the view.
            string strSql = " select SRVCRETOTIMERULE_ID,BODY_ID,BODY_NAME,TIMERULE_NAME_ID,TIMERULE_NAME,TIMETYPE_ID,TIMETYPE_NAME from VFW_BodyToTimeRule ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据编号获取数据
        /// <param name="srvcretotimerule_id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByID(int srvcretotimerule_id)
        {
            // Selects fewer columns than GetAll: TIMETYPE_ID and TIMETYPE_NAME are absent, so code
            // reading them from this table will not find them. An unknown id gives zero rows.
            string strSql = @"select SRVCRETOTIMERULE_ID,BODY_ID,BODY_NAME,TIMERULE_NAME_ID,TIMERULE_NAME from VFW_BodyToTimeRule where SRVCRETOTIMERULE_ID = " + srvcretotimerule_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据缩写规则编号获取数据
        /// <param name="timeRule_Name_Id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateBytimeRule_Name_Id(int timeRule_Name_Id)
        {
            // Returns every body linked to one Timerule_name_id; for example, 6 gives "where
            // TIMERULE_NAME_ID = 6".
            string strSql = @"select SRVCRETOTIMERULE_ID,BODY_ID,BODY_NAME,TIMERULE_NAME_ID,TIMERULE_NAME from VFW_BodyToTimeRule where TIMERULE_NAME_ID = " + timeRule_Name_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 身体结构关系对应部分
        /// <param name="body_Id"> 】</param> 
        /// <param name="timeType_Id">类型】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByBody_IdAndType_Id(int body_Id, int timeType_Id)
        {
            // Both ids are appended and joined with AND; for example, body_Id 3 and timeType_Id 2
            // give "where body_id = 3 and timetype_id = 2". timetype_id filters the rows even
            // though it is not among the selected columns.
            string strSql = @"select SRVCRETOTIMERULE_ID,BODY_ID,BODY_NAME,TIMERULE_NAME_ID,TIMERULE_NAME from VFW_BodyToTimeRule where body_id = " + body_Id + " and timetype_id = "+timeType_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
