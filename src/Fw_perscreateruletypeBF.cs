/*
 * Maintains rule types, each an id and a name, in fw_perscreateruletype. Insert, UpDate and Delete
 * each call one stored procedure with a string output p_flag on the shared oda object, opening
 * before the call and closing after reading the flag. "0" means success. Any other code goes with
 * workID to ErrorBF.GetErrStrByCode, which gets errString by reference. GetAll and GetDateByID
 * query the table directly and return the first result table.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Fw_perscreateruletypeBF
    {
        /// <summary>
        /// Created once per instance in the constructor and shared by every method of that
        /// instance.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_perscreateruletypeBF()
        {
            this.oda = new OracleDataAccess();
        }

        /// <summary>
        /// 插入参检人员创建规则类型
        /// </summary>
        /// <param name="bean">插入参检人员创建规则类型对象</param>
        /// <param name="errString">异常</param>
        public void Insert(Fw_perscreateruletypeBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perscreateruletypeParam = new QueryParameterCollection();
            // Only the name is sent; the new type's id is not read back, so the caller has to
            // query for it if needed.
            fw_perscreateruletypeParam.Add("p_percreruletype_name", bean.Percreruletype_name, DbType.String);
            fw_perscreateruletypeParam.Add("p_flag", strFlag, DbType.String);
            fw_perscreateruletypeParam["p_flag"].Direction = ParameterDirection.Output;
            // Gives the output a 100-character buffer; a longer result code cannot be returned.
            fw_perscreateruletypeParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_perscreateruletype", fw_perscreateruletypeParam);
            // Read only after execution, when the output value has been populated, and compared as
            // text against "0".
            strFlag = (fw_perscreateruletypeParam["p_flag"].Value).ToString();
            this.oda.Close();
            // On "0" errString is never assigned, so the caller keeps whatever text it passed in.
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新参检人员创建规则类型
        /// </summary>
        /// <param name="bean">更新参检人员创建规则类型对象</param>
        /// <param name="errString">异常</param>
        public void UpDate(Fw_perscreateruletypeBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perscreateruletypeParam = new QueryParameterCollection();
            // Percreruletype_id selects the row and Percreruletype_name is the value written; both
            // come from bean.
            fw_perscreateruletypeParam.Add("p_percreruletype_id", bean.Percreruletype_id, DbType.Int32);
            fw_perscreateruletypeParam.Add("p_percreruletype_name", bean.Percreruletype_name, DbType.String);
            fw_perscreateruletypeParam.Add("p_flag", strFlag, DbType.String);
            fw_perscreateruletypeParam["p_flag"].Direction = ParameterDirection.Output;
            fw_perscreateruletypeParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_perscreateruletype", fw_perscreateruletypeParam);
            strFlag = (fw_perscreateruletypeParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除参检人员创建规则类型
        /// </summary>
        /// <param name="bean">删除参检人员创建规则类型对象</param>
        /// <param name="errString">异常</param>
        public void Delete(Fw_perscreateruletypeBE bean, ref string errString, int workID)
        {
            string strFlag = "0";
            QueryParameterCollection fw_perscreateruletypeParam = new QueryParameterCollection();
            // Only Percreruletype_id is used; the name in bean plays no part in the delete.
            fw_perscreateruletypeParam.Add("p_percreruletype_id", bean.Percreruletype_id, DbType.Int32);
            fw_perscreateruletypeParam.Add("p_flag", strFlag, DbType.String);
            fw_perscreateruletypeParam["p_flag"].Direction = ParameterDirection.Output;
            fw_perscreateruletypeParam["p_flag"].Size = 100;
            this.oda.Open();
            this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_perscreateruletype", fw_perscreateruletypeParam);
            strFlag = (fw_perscreateruletypeParam["p_flag"].Value).ToString();
            this.oda.Close();
            if (strFlag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 读取所有参检人员创建规则类型表 返回DataTable表
        /// </summary>
        /// <returns>返回DataTable表</returns>
        public DataTable GetAll()
        {
            // Reads the table itself rather than a view, with no filter or ordering, so every type
            // comes back.
            string sqlQuery = "select  PERCRERULETYPE_ID , PERCRERULETYPE_NAME from fw_perscreateruletype";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ID读取参检人员创建规则类型表数据
        /// </summary>
        /// <param name="percreruletype_id">参检人员创建规则类型id</param>
        /// <returns>返回DataTable表</returns>
        public DataTable GetDateByID(int percreruletype_id)
        {
            // With percreruletype_id = 4 the statement ends in "PERCRERULETYPE_ID = 4"; an unknown
            // id returns an empty table.
            string sqlQuery = @"select  PERCRERULETYPE_ID , PERCRERULETYPE_NAME from fw_perscreateruletype where PERCRERULETYPE_ID = " + percreruletype_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlQuery);
            return ds.Tables[0];
        }

    }
}
