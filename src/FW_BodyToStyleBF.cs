/*
 * Manages fw_bodytostyle rows, each linking a Sercreate_id entry to a body. Insert, UpDate and
 * Delete run stored procedures that report a status through the output p_flag. Three reads query
 * the VFW_BODYTOSTYLE view. DeleteBySql removes rows directly with a plain DELETE statement. The
 * procedure-based writes report failure only through errString, which ErrorBF fills when p_flag is
 * not "0", while DeleteBySql reports through its bool result instead. All methods share the oda
 * instance created in the constructor.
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
    /// 描述：【fw_bodytostyle（fw_体检检查身体关系表）业务逻辑类】
    //  版本:   1.0
    //  日期:   2019/6/19
    //  说明:   提供业务功能代码.针对页面为下拉框及复选框等户供数据
    //  变更:
    /// </summary>
    public class Fw_bodytostyleBF
    {        
        /// <summary>
        /// One OracleDataAccess per instance, set in the constructor and reused by every write and
        /// read below.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Fw_bodytostyleBF() {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 增加控制层方法
        /// <param name="bean">【fw_bodytostyleBE（fw_体检检查身体关系）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Insert(Fw_bodytostyleBE bean, ref string errString, int workID)
        {
            // Initial value for the output status parameter; the procedure's returned code
            // replaces it, and "0" means success.
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Insert sends only Sercreate_id, Body_id and Isdefault; the row's own id is not
            // passed.
            pc.Add("p_sercreate_id", bean.Sercreate_id, DbType.Int32);
            pc.Add("p_body_id", bean.Body_id, DbType.Int32);
            pc.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_bodytostyle", pc);
            // The status is read after the procedure has run and before oda is closed.
            ctext = pc["p_flag"].Value.ToString();
            oda.Close();
            // A flag other than "0" is looked up through ErrorBF, which writes the message into
            // errString for workID; nothing is returned.
            if (ctext != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(ctext.ToString(), ref errString, workID);
            }

        }
        /// <summary>
        /// 修改
        /// <param name="bean">【fw_bodytostyleBE（fw_体检检查身体关系）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void UpDate(Fw_bodytostyleBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // UpDate is keyed by Bodytostyle_id and resends both linked ids and Isdefault for that
            // row.
            pc.Add("p_bodytostyle_id", bean.Bodytostyle_id, DbType.Int32);
            pc.Add("p_sercreate_id", bean.Sercreate_id, DbType.Int32);
            pc.Add("p_body_id", bean.Body_id, DbType.Int32);
            pc.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_bodytostyle", pc);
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
        /// <param name="bean">【fw_bodytostyleBE（fw_体检检查身体关系）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Delete(Fw_bodytostyleBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Delete by the row's own id; the other bean fields are ignored.
            pc.Add("p_bodytostyle_id", bean.Bodytostyle_id, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_bodytostyle", pc);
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
            // Unlike the other link views in this layer, this one has no ISUSE or PLACE columns;
            // names for both linked ids come from the view.
            string strSql = " select BODYTOSTYLE_ID,SERCREATE_ID,SERCREATE_NAME,BODY_ID,BODY_NAME,ISDEFAULT from VFW_BODYTOSTYLE ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据编号获取数据
        /// <param name="bodytostyle_id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByID(int bodytostyle_id)
        {
            // The id is appended to the SQL text; for example, 9 gives "where BODYTOSTYLE_ID = 9".
            // An unknown id yields zero rows.
            string strSql = @" select BODYTOSTYLE_ID,SERCREATE_ID,SERCREATE_NAME,BODY_ID,BODY_NAME,ISDEFAULT from VFW_BODYTOSTYLE where BODYTOSTYLE_ID = " + bodytostyle_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据检查检验编号获取数据
        /// <param name="serCreate_Id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateBySerCreate_Id(int serCreate_Id)
        {
            // Returns every body linked to one Sercreate_id; for example, serCreate_Id 12 gives
            // "where SERCREATE_ID = 12".
            string strSql = @" select BODYTOSTYLE_ID,SERCREATE_ID,SERCREATE_NAME,BODY_ID,BODY_NAME,ISDEFAULT from VFW_BODYTOSTYLE where SERCREATE_ID = " + serCreate_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据部位获取数据
        /// <param name="body_id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByBody_Id(int body_id)
        {
            // Returns every Sercreate_id entry linked to one body, the reverse of the lookup
            // above.
            string strSql = @" select BODYTOSTYLE_ID,SERCREATE_ID,SERCREATE_NAME,BODY_ID,BODY_NAME,ISDEFAULT from VFW_BODYTOSTYLE where BODY_ID = " + body_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// Deletes by plain SQL instead of a stored procedure, so no p_flag is read and no ErrorBF
        /// message is produced; the bool result is the only outcome.
        /// </summary>
        public Boolean DeleteBySql(int server_id)
        {
            // The argument named server_id is matched against body_id, so every fw_bodytostyle row
            // for that body is removed at once; for example, 5 gives "delete from fw_bodytostyle
            // where body_id= 5".
            string strSql = @" delete from fw_bodytostyle  where body_id= " + server_id;
            oda.Open();
            // This ExecuteNonQuery overload takes only the SQL text; the count it returns decides
            // the result below.
            int num = oda.ExecuteNonQuery(strSql);
            oda.Close();
            // Returns true when at least one row was deleted; removing none gives false.
            if (num >= 1)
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
