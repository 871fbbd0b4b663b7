/*
 * Wraps the fw_bodymodule table for the business layer. Insert, InsOrUpd, UpDate and Delete copy
 * fields of a Fw_bodymoduleBE into named parameters and run an Oracle stored procedure. GetAll and
 * GetDateByID run SELECTs against the VFW_BodyModule view and return the first DataTable. Every
 * write follows the same sequence on the shared oda instance: build the parameter collection, mark
 * p_flag (and, for Insert, p_NewId) as output, Open, execute, read the outputs, then Close. A
 * p_flag other than "0" is treated as a failure code, which ErrorBF turns into text in the
 * caller's errString rather than being thrown.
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
    /// 描述：【fw_bodymodule（fw_部位模块表）业务逻辑类】
    //  版本:   1.0
    //  日期:   2019/5/13
    //  说明:   提供业务功能代码.针对页面为下拉框及复选框等户供数据
    //  变更:
    /// </summary>
    public class Fw_bodymoduleBF
    {        
        /// <summary>
        /// One OracleDataAccess is created in the constructor and reused by every method of this
        /// instance, so all calls on one Fw_bodymoduleBF go through the same object.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Fw_bodymoduleBF() {
            oda = new OracleDataAccess();
            
        }
        /// <summary>
        /// 增加控制层方法
        /// <param name="bean">【fw_bodymoduleBE（fw_部位模块表）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public int Insert(Fw_bodymoduleBE bean, ref string errString, int workID)
        {
            // Status code from the procedure. It starts as "0" only to seed the output parameter
            // and is then overwritten with the returned value, where "0" is read as success.
            string ctext = "0";
            int newId = 0;
            QueryParameterCollection pc = new QueryParameterCollection();
            // Body_mod_id and Place are not sent; the id of the new row is read back from p_NewId
            // instead.
            pc.Add("p_srvbodymodnodetype_id", bean.Srvbodymodnodetype_id, DbType.Int32);
            pc.Add("p_modshow", bean.Modshow, DbType.String);
            pc.Add("p_modbody", bean.Modbody, DbType.String);
            pc.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            pc.Add("p_isuse", bean.Isuse, DbType.Int32);
            pc.Add("p_create_by_id", bean.Create_by_id, DbType.Int32);
            pc.Add("p_father", bean.Father, DbType.Int32);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_NewId", newId, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            // Both parameters are switched to output after being added, so the 0 and "0" given to
            // Add are only initial values.
            pc["p_NewId"].Direction = ParameterDirection.Output;
            pc["p_flag"].Direction = ParameterDirection.Output;
            // Output parameters get a size of 100 so the returned value has room to be written
            // back.
            pc["p_NewId"].Size = 100;
            pc["p_flag"].Size = 100;
            oda.Open();
            // Runs ins_fw_bodymodule as a stored procedure; the output parameters hold returned
            // values only after this call, which is why they are read next.
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_bodymodule", pc);
            ctext = pc["p_flag"].Value.ToString();
            // Converts the returned id to int; for example, a returned value of 42 makes this
            // method return 42.
            newId =Convert.ToInt32(pc["p_NewId"].Value);
            oda.Close();
            // Any flag other than "0" is looked up through ErrorBF, which writes the message into
            // errString for the given workID; on "0", errString is left as the caller passed it.
            if (ctext != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(ctext.ToString(), ref errString, workID);
            }
            // newId is returned whether or not the flag signalled an error, so callers should
            // check errString before using it.
            return newId;

        }

        /// <summary>
        /// 增加控制层方法
        /// <param name="bean">【fw_bodymoduleBE（fw_部位模块表）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void InsOrUpd(int serBody_Id, Fw_bodymoduleBE bean, ref string errString, int workID)
        {
            // Same flow as Insert, but it calls insOrupd_FW_BODYMODULE with the extra serBody_Id.
            // No id is returned, so errString is the only outcome a caller sees.
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // serBody_Id comes from the argument, not from the bean; the remaining values are
            // copied from the bean exactly as Insert does.
            pc.Add("p_srvBody_Id", serBody_Id, DbType.Int32);
            pc.Add("p_srvbodymodnodetype_id", bean.Srvbodymodnodetype_id, DbType.Int32);
            pc.Add("p_modshow", bean.Modshow, DbType.String);
            pc.Add("p_modbody", bean.Modbody, DbType.String);
            pc.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            pc.Add("p_isuse", bean.Isuse, DbType.Int32);
            pc.Add("p_create_by_id", bean.Create_by_id, DbType.Int32);
            pc.Add("p_father", bean.Father, DbType.Int32);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "insOrupd_FW_BODYMODULE", pc);
            ctext = pc["p_flag"].Value.ToString();
            oda.Close();
            if (ctext != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(ctext.ToString(), ref errString, workID);
            }
        
        }
        
        /// <summary>
        /// 修改
        /// <param name="bean">【fw_bodymoduleBE（fw_部位模块表）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void UpDate(Fw_bodymoduleBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // UpDate is keyed by bean.Body_mod_id. Unlike Insert, it sends p_place and
            // p_modify_by_id and omits p_create_by_id.
            pc.Add("p_body_mod_id", bean.Body_mod_id, DbType.Int32);
            pc.Add("p_srvbodymodnodetype_id", bean.Srvbodymodnodetype_id, DbType.Int32);
            pc.Add("p_modshow", bean.Modshow, DbType.String);
            pc.Add("p_modbody", bean.Modbody, DbType.String);
            pc.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            pc.Add("p_isuse", bean.Isuse, DbType.Int32);
            pc.Add("p_place", bean.Place, DbType.Int32);
            pc.Add("p_modify_by_id", bean.Modify_by_id, DbType.Int32);
            pc.Add("p_father", bean.Father, DbType.Int32);
            pc.Add("p_memo", bean.Memo, DbType.String);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_bodymodule", pc);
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
        /// <param name="bean">【fw_bodymoduleBE（fw_部位模块表）实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Delete(Fw_bodymoduleBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Delete needs only bean.Body_mod_id; all other bean fields are ignored.
            pc.Add("p_body_mod_id", bean.Body_mod_id, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_bodymodule", pc);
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
            // Reads every row of VFW_BodyModule, including SRVBODYMODNODETYPE_NAME, which the
            // write methods never send. There is no WHERE or ORDER BY, so row order is whatever
            // the database returns.
            string strSql = " select BODY_MOD_ID,MODSHOW, MODBODY, SRVBODYMODNODETYPE_ID,SRVBODYMODNODETYPE_NAME,ISDEFAULT,ISUSE,PLACE,CREATE_BY_ID,MODIFY_BY_ID,CREATE_TIME,MODIFY_TIME,FATHER,MEMO from VFW_BodyModule   ";
            DataSet ds = new DataSet();
            // The ExecuteDataset result replaces the empty DataSet made on the previous line; the
            // read methods do not call Open or Close on oda themselves.
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            // Only the first table is returned, the one produced by the single SELECT.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据编号获取数据
        /// <param name="body_mod_id"> 【fw_bodymodule（fw_部位模块表）实体状态】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByID(int body_mod_id)
        {
            // The integer id is appended to the SQL text; for example, body_mod_id 15 gives "where
            // BODY_MOD_ID = 15". An id with no matching row yields zero rows rather than an error.
            string strSql = @" select BODY_MOD_ID,MODSHOW, MODBODY, SRVBODYMODNODETYPE_ID,SRVBODYMODNODETYPE_NAME,ISDEFAULT,ISUSE,PLACE,CREATE_BY_ID,MODIFY_BY_ID,CREATE_TIME,MODIFY_TIME,FATHER,MEMO from VFW_BodyModule   where BODY_MOD_ID = " + body_mod_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

    }
}
