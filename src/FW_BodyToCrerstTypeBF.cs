/*
 * Maintains the links in fw_bodytocrersttype between a body and a Creresttype_id entry. Insert,
 * UpDate and Delete copy bean fields into stored-procedure parameters. Three reads pull from the
 * VFW_BODYTOCRERSTTYPE view, which adds BODY_NAME and CRERESTTYPE_NAME to the ids. Each write
 * opens the shared oda, runs its procedure, reads the output p_flag, closes, and passes any flag
 * other than "0" to ErrorBF, so the message lands in the caller's errString. Reads build SQL by
 * appending an integer id and return the first table of the result.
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
    /// 描述：【fw_bodytocrersttype（fw_身体结构与身体结果类型对应表）业务逻辑类】
    //  版本:   1.0
    //  日期:   2019/6/19
    //  说明:   提供业务功能代码.针对页面为下拉框及复选框等户供数据
    //  变更:
    /// </summary>
    public class Fw_bodytocrersttypeBF
    {        
        /// <summary>
        /// Created once in the constructor and used by every method of the instance.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Fw_bodytocrersttypeBF() {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 增加控制层方法
        /// <param name="bean">【fw_bodytocrersttypeBE（fw_身体结构与身体结果类型对应）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Insert(Fw_bodytocrersttypeBE bean, ref string errString, int workID)
        {
            // Seeds the output parameter with "0"; after the call it holds the status code, with
            // "0" treated as success.
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Insert sends both linked ids plus Isdefault and Isuse; Place is left out, and only
            // UpDate passes it.
            pc.Add("p_body_id", bean.Body_id, DbType.Int32);
            pc.Add("p_creresttype_id", bean.Creresttype_id, DbType.Int32);
            pc.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            pc.Add("p_isuse", bean.Isuse, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_bodytocrersttype", pc);
            // p_flag is read once the procedure has run; ToString turns the returned value into
            // the code compared with "0" below.
            ctext = pc["p_flag"].Value.ToString();
            oda.Close();
            // On a flag other than "0", ErrorBF writes the matching message into errString for
            // workID; on "0", errString is untouched.
            if (ctext != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(ctext.ToString(), ref errString, workID);
            }

        }
        /// <summary>
        /// 修改
        /// <param name="bean">【fw_bodytocrersttypeBE（fw_身体结构与身体结果类型对应）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void UpDate(Fw_bodytocrersttypeBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // UpDate identifies the row by Bodytocrersttype_id and resends every editable column,
            // including p_place, so each value goes to the procedure exactly as the bean holds it.
            pc.Add("p_bodytocrersttype_id", bean.Bodytocrersttype_id, DbType.Int32);
            pc.Add("p_body_id", bean.Body_id, DbType.Int32);
            pc.Add("p_creresttype_id", bean.Creresttype_id, DbType.Int32);
            pc.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            pc.Add("p_isuse", bean.Isuse, DbType.Int32);
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_bodytocrersttype", pc);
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
        /// <param name="bean">【fw_bodytocrersttypeBE（fw_身体结构与身体结果类型对应）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Delete(Fw_bodytocrersttypeBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Delete needs only the link row's id; the other bean fields are not read.
            pc.Add("p_bodytocrersttype_id", bean.Bodytocrersttype_id, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_bodytocrersttype", pc);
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
            // Unfiltered read of every link row together with its display names.
            string strSql = " select BODYTOCRERSTTYPE_ID,BODY_ID,BODY_NAME,CRERESTTYPE_ID,CRERESTTYPE_NAME,ISDEFAULT,ISUSE,PLACE from VFW_BODYTOCRERSTTYPE ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据编号获取数据
        /// <param name="bodytocrersttype_id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByID(int bodytocrersttype_id)
        {
            // The id is appended to the SQL text; for example, 3 gives "where BODYTOCRERSTTYPE_ID
            // = 3". An unknown id returns zero rows.
            string strSql = @" select BODYTOCRERSTTYPE_ID,BODY_ID,BODY_NAME,CRERESTTYPE_ID,CRERESTTYPE_NAME,ISDEFAULT,ISUSE,PLACE from VFW_BODYTOCRERSTTYPE where BODYTOCRERSTTYPE_ID = " + bodytocrersttype_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据编号获取数据
        /// <param name="CreRestType_Id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByCreRestType_Id(int CreRestType_Id)
        {
            // Filters on CRERESTTYPE_ID, returning every body linked to that entry; for example,
            // CreRestType_Id 4 gives "where CRERESTTYPE_ID = 4".
            string strSql = @" select BODYTOCRERSTTYPE_ID,BODY_ID,BODY_NAME,CRERESTTYPE_ID,CRERESTTYPE_NAME,ISDEFAULT,ISUSE,PLACE from VFW_BODYTOCRERSTTYPE where CRERESTTYPE_ID = " + CreRestType_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
