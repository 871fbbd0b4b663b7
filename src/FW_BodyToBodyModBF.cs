/*
 * Maps bodies to body-module rows through fw_bodytobodymod. Insert and Delete pass fields of a
 * Fw_bodytobodymodBE to the ins_fw_bodytobodymod and del_fw_bodytobodymod stored procedures. Four
 * read methods query the VFW_BodyToBodyMod view, filtered by nothing, the link id, the module id
 * or the body id. Writes share one pattern: output p_flag of size 100, Open, execute, read the
 * flag, Close. Any flag other than "0" becomes a message in errString via ErrorBF. This class has
 * no update method.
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
    /// 描述：【fw_bodytobodymod（fw_身体结构与身体异常类型对应表）业务逻辑类】
    //  版本:   1.0
    //  日期:   2019/5/15
    //  说明:   提供业务功能代码.针对页面为下拉框及复选框等户供数据
    //  变更:
    /// </summary>
    public class Fw_bodytobodymodBF
    {
        /// <summary>
        /// A single OracleDataAccess is created in the constructor and shared by every method of
        /// the instance.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Fw_bodytobodymodBF() {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 增加控制层方法
        /// <param name="bean">【fw_bodytobodymodBE（fw_身体结构与身体)异常类型对应实体类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Insert(Fw_bodytobodymodBE bean, ref string errString, int workID)
        {
            // Starts at "0" only to seed the output parameter; after the call it holds the
            // procedure's status, with "0" meaning success.
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Only the two linked ids and the two flags are sent; Place and the link's own id are
            // not set here.
            pc.Add("p_body_id", bean.Body_id, DbType.Int32);
            pc.Add("p_body_mod_id", bean.Body_mod_id, DbType.Int32);
            pc.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            pc.Add("p_isuse", bean.Isuse, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_bodytobodymod", pc);
            ctext = pc["p_flag"].Value.ToString();
            oda.Close();
            // A flag other than "0" is translated by ErrorBF into errString for workID. Nothing is
            // returned, so errString is the only failure signal.
            if (ctext != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(ctext.ToString(), ref errString, workID);
            }

        }
        /// <summary>
        /// 删除
        /// <param name="bean">【fw_bodytobodymodBE（fw_身体！结构与身体异常类型对应类】</param> 
        /// <param name="errString">异常信息</param> 
        /// <param name="workID">workID</param> 
        /// </summary>
        public void Delete(Fw_bodytobodymodBE bean, ref string errString, int workID)
        {
            string ctext = "0";
            QueryParameterCollection pc = new QueryParameterCollection();
            // Deletion is keyed only on Bodytobodymod_id, the link row's own id.
            pc.Add("p_bodytobodymod_id", bean.Bodytobodymod_id, DbType.Int32);
            pc.Add("p_flag", ctext, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_bodytobodymod", pc);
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
            // Unfiltered read of the view; BODY_NAME and MODSHOW come from the view alongside the
            // ids.
            string strSql = " select BODYTOBODYMOD_ID,BODY_ID,BODY_NAME,BODY_MOD_ID,MODSHOW,ISDEFAULT,ISUSE,PLACE from VFW_BodyToBodyMod ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据编号获取数据
        /// <param name="bodytobodymod_id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByID(int bodytobodymod_id)
        {
            // The id is concatenated into the SQL text; for example, 7 gives "where
            // BODYTOBODYMOD_ID = 7". A missing id yields zero rows.
            string strSql = @" select BODYTOBODYMOD_ID,BODY_ID,BODY_NAME,BODY_MOD_ID,MODSHOW,ISDEFAULT,ISUSE,PLACE from VFW_BodyToBodyMod where BODYTOBODYMOD_ID = " + bodytobodymod_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据部位异常ID信息
        /// <param name="body_mod_id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByBodyModId(int body_mod_id)
        {
            // Lists every body linked to one module; filtering on BODY_MOD_ID can match many rows.
            string strSql = @" select BODYTOBODYMOD_ID,BODY_ID,BODY_NAME,BODY_MOD_ID,MODSHOW,ISDEFAULT,ISUSE,PLACE from VFW_BodyToBodyMod where BODY_MOD_ID = " + body_mod_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根部位信息
        /// <param name="body_id"> 】</param> 
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetDateByBodyId(int body_id)
        {
            // Lists every module linked to one body. Unlike the other reads, it also selects
            // MODBODY, so only callers of this method can read that column.
            string strSql = @" select BODYTOBODYMOD_ID,BODY_ID,BODY_NAME,BODY_MOD_ID,MODSHOW,MODBODY, ISDEFAULT,ISUSE,PLACE from VFW_BodyToBodyMod where BODY_ID = " + body_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
