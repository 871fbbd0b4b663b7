/*
 * Manages rows of the ex_supply table and lists built from the v_ex_supply view, all through one
 * OracleDataAccess instance. Insert, UpDate and Delete call stored procedures that return an
 * outcome code in the output parameter p_flag, where "0" means success. Any other code is turned
 * into a message in errString, with workID passed along. The read methods build SQL text, run it
 * with ExecuteDataset and return the first table, and several append a caller-supplied condition
 * after a fixed WHERE clause. Check runs a direct UPDATE and reports whether any row changed.
 */
using System;
using System.Data;
using CommonAccess;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Ex_supplyBF
    {
        /// <summary>
        /// Shared by every method. The write paths call Open before and Close after each command,
        /// while the read methods call ExecuteDataset without either.
        /// </summary>
        private OracleDataAccess oda;
        public Ex_supplyBF()
        {
            this.oda = new OracleDataAccess();
        }

        /// <summary>
        /// 新增ex_
        /// </summary>
        /// <param name="bean"> </param>
        public void Insert(Ex_supplyBE bean, ref string errString,int workID)
        {
            // The value sent does not matter once the parameter is made Output; the code read back
            // after the call replaces it.
            string flag = "0";
            QueryParameterCollection objQueryPara = new QueryParameterCollection();
            objQueryPara.Add("p_supply_time",bean.Supply_time,  DbType.DateTime);
            objQueryPara.Add("p_reg_id",bean.Reg_id,  DbType.Int32);
            objQueryPara.Add("p_create_by",bean.Create_by,  DbType.Int32);
            objQueryPara.Add("p_flag",flag,  DbType.String);
            // Output strings need an explicit Size, and 100 characters is the room the returned
            // code gets.
            objQueryPara["p_flag"].Direction = ParameterDirection.Output;
            objQueryPara["p_flag"].Size = 100;
            this.oda.Open();
            // The affected-row count is not used; success is judged only from p_flag.
            int iResult = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ex_supply", objQueryPara);
            // Read after the procedure has run and before the connection is closed.
            flag = objQueryPara["p_flag"].Value.ToString();
            this.oda.Close();
            // Any code other than exactly "0" counts as failure. On success errString is left as
            // the caller passed it.
            if (flag != "0")
            {
                // Unlike UpDate and Delete, Insert hands the code to ErrorBF, which fills
                // errString through its ref parameter and also receives workID.
                ErrorBF objErrBF = new ErrorBF() ;
                objErrBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新ex_
        /// </summary>
        /// <param name="bean"> </param>
        public void UpDate(Ex_supplyBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection objQueryPara = new QueryParameterCollection();
            // p_supply_id picks the row to change, and Modify_by is sent instead of Create_by.
            objQueryPara.Add("p_supply_id", bean.Supply_id,DbType.Int32);
            objQueryPara.Add("p_supply_time", bean.Supply_time,DbType.DateTime);
            objQueryPara.Add("p_reg_id", bean.Reg_id,DbType.Int32);
            objQueryPara.Add("p_modify_by", bean.Modify_by,DbType.Int32);
            objQueryPara.Add("p_flag", flag,  DbType.String);
            objQueryPara["p_flag"].Direction = ParameterDirection.Output;
            objQueryPara["p_flag"].Size = 100;
            this.oda.Open();
            int iResult = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ex_supply", objQueryPara);
            flag = objQueryPara["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
            {
                // A second procedure call with a fresh parameter collection, so the connection is
                // opened again after the first call closed it.
                QueryParameterCollection objQueryPara1 = new QueryParameterCollection();
                objQueryPara1.Add("p_error_code", flag,DbType.String);
                objQueryPara1.Add("p_error_String", errString,DbType.String);
                objQueryPara1.Add("p_worker_id", workID, DbType.Int32);
                // errString goes in as the initial value, but as an Output parameter it is
                // replaced by the text c_error_get_string_and_ins_log returns, up to 300
                // characters; workID goes along as p_worker_id.
                objQueryPara1["p_error_String"].Direction = ParameterDirection.Output;
                objQueryPara1["p_error_String"].Size = 300;
                this.oda.Open();
                this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", objQueryPara1);
                this.oda.Close();
                // Read after Close here, unlike the p_flag read above; the value stays in the
                // parameter collection.
                errString = objQueryPara1["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 删除ex_
        /// </summary>
        /// <param name="bean"> </param>
        public void Delete(Ex_supplyBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection objQueryPara = new QueryParameterCollection();
            // Only Supply_id is taken from the bean; its other fields play no part in a delete.
            objQueryPara.Add("p_supply_id",bean.Supply_id,  DbType.Int32);
            objQueryPara.Add("p_flag",flag,  DbType.String);
            objQueryPara["p_flag"].Direction = ParameterDirection.Output;
            objQueryPara["p_flag"].Size = 100;
            this.oda.Open();
            int iResult = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_ex_supply",objQueryPara );
            flag = objQueryPara["p_flag"].Value.ToString();
            this.oda.Close();
            // Same error path as UpDate: the code and workID go to c_error_get_string_and_ins_log
            // and its text replaces errString.
            if (flag != "0")
            {
                QueryParameterCollection objQueryPara1 = new QueryParameterCollection();
                objQueryPara1.Add("p_error_code", flag, DbType.String);
                objQueryPara1.Add("p_error_String", errString, DbType.String);
                objQueryPara1.Add("p_worker_id", workID, DbType.Int32);
                objQueryPara1["p_error_String"].Direction = ParameterDirection.Output;
                objQueryPara1["p_error_String"].Size = 300;
                this.oda.Open();
                this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", objQueryPara1);
                this.oda.Close();
                errString = objQueryPara1["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Lists every v_ex_supply row, newest supply_id first, with display labels as column
        /// aliases. Group names for dwID and group_id are resolved by get_group_all_name_by_id
        /// inside the database.
        /// </summary>
        public System.Data.DataTable GetAll()
        {
            string sql = @"select  supply_id ,supply_time as 补检时间,barcode as 预约单号,check_in_no as 体检序号,ccode as 客户编号 ,name as 姓名, sex_name as  性别,reg_age as 年龄,
             get_group_all_name_by_id(dwID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,identity_card as  身份证号,phone1 as 手机,phone2 as 固话 from v_ex_supply order by supply_id desc";

            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }

        public System.Data.DataTable GetDateByID(int supply_id)
        {
            // Returns the raw ex_supply columns for one SUPPLY_ID; the int is formatted straight
            // into the SQL text.
            string sql = "select  SUPPLY_ID , SUPPLY_TIME , REG_ID , CREATE_BY , MODIFY_BY from ex_supply where SUPPLY_ID = " + supply_id;
            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }

        /// <summary>
        /// Adds the state and ywy columns to the GetAll set but applies no ordering.
        /// </summary>
        public System.Data.DataTable GetAllByInStr(string inStr)
        {
            string sql = @"select  supply_id ,supply_time as 补检时间,barcode as 预约单号,check_in_no as 检查序号,ccode as 客户编号 ,name as 姓名, sex_name as  性别,reg_age as 年龄,
                get_group_all_name_by_id(dwID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,identity_card as  身份证号,phone1 as 手机,phone2 as 固话,supply_state_cha as 状态,ywy as 业务员 from v_ex_supply where 1=1 ";
            // inStr follows "where 1=1 ", so it must start with a conjunction. For example, "and
            // ywy = 'A'" gives "... where 1=1 and ywy = 'A'", and an empty inStr returns all rows.
            sql = sql + inStr;
            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }

        /// <summary>
        /// Keeps only rows whose Reg_Id joins to tt_gr_batchl_reg with gr_batch_id in strPiciList,
        /// which is placed between the parentheses as given: "3,5" gives in(3,5). A registration
        /// found in several listed batches appears once per matching batch row.
        /// </summary>
        public System.Data.DataTable GetAllByInStr_Pici(string inStr,string strPiciList)
        {
            string sql = @"select  supply_id ,supply_time as 补检时间,barcode as 预约单号,check_in_no as 检查序号,ccode as 客户编号 ,name as 姓名, 
                           sex_name as  性别,reg_age as 年龄, get_group_all_name_by_id(dwID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,
                           identity_card as  身份证号,phone1 as 手机,phone2 as 固话,supply_state_cha as 状态,ywy as 业务员 from v_ex_supply 
                           inner join tt_gr_batchl_reg  on  v_ex_supply.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                           where 1=1 
                           and tt_gr_batchl_reg.gr_batch_id in("+ strPiciList + ") ";
            // inStr is appended after "in(...) ", so like GetAllByInStr it should start with
            // "and".
            sql = sql + inStr;
            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }

        public System.Data.DataTable GetAllBJByBarcode(string barcode)
        {
            // A null barcode becomes empty, and each single quote is doubled so the value stays
            // one literal; ab'c is sent as 'ab''c'.
            string sql = @"select item_name as 补检项目名称 from v_bj_detail_yl t where barcode = '" + (barcode ?? "").Replace("'", "''") + "' ";
            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }


        public System.Data.DataTable GetAllToday()
        {
            // Both sides are formatted as yyyy-MM-dd text, so a row matches when its supply_time
            // falls on the database server's current date, whatever the time of day.
            string sql = @"select  supply_id ,supply_time as 补检时间,barcode as 预约单号,check_in_no as 检查序号,ccode as 客户编号 ,name as 姓名, sex_name as  性别,reg_age as 年龄,
             get_group_all_name_by_id(dwID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,identity_card as  身份证号,phone1 as 手机,phone2 as 固话 , supply_state_cha as 状态,ywy as 业务员 from v_ex_supply where to_char(supply_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd')";
            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }

        public System.Data.DataTable GetAllToday(string sqlCondtion)
        {
            string sql = @"select  supply_id ,supply_time as 补检时间,barcode as 预约单号,check_in_no as 检查序号,ccode as 客户编号 ,name as 姓名, sex_name as  性别,reg_age as 年龄,
             get_group_all_name_by_id(dwID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,identity_card as  身份证号,phone1 as 手机,phone2 as 固话 , supply_state_cha as 状态,ywy as 业务员 from v_ex_supply where to_char(supply_time,'yyyy-MM-dd') = to_char(sysdate,'yyyy-MM-dd') ";
            // Appended after the trailing space of the date test, so sqlCondtion should start with
            // "and".
            sql = sql + sqlCondtion;
            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }

        public System.Data.DataTable GetAllPass()
        {
            // The < compares text. Year comes first and every field is zero-padded, so text order
            // equals date order, and this selects rows dated before the server's current day.
            string sql = @"select  supply_id ,supply_time as 补检时间,barcode as 预约单号,check_in_no as 检查序号,ccode as 客户编号 ,name as 姓名, sex_name as  性别,reg_age as 年龄,
             get_group_all_name_by_id(dwID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,identity_card as  身份证号,phone1 as 手机,phone2 as 固话, supply_state_cha as 状态,ywy as 业务员 from v_ex_supply where to_char(supply_time,'yyyy-MM-dd') < to_char(sysdate,'yyyy-MM-dd')";
            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }
        public System.Data.DataTable GetAllPass(string sqlCondtion)
        {
            string sql = @"select  supply_id ,supply_time as 补检时间,barcode as 预约单号,check_in_no as 检查序号,ccode as 客户编号 ,name as 姓名, sex_name as  性别,reg_age as 年龄,
             get_group_all_name_by_id(dwID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,identity_card as  身份证号,phone1 as 手机,phone2 as 固话, supply_state_cha as 状态,ywy as 业务员 from v_ex_supply where to_char(supply_time,'yyyy-MM-dd') < to_char(sysdate,'yyyy-MM-dd')";
            // No space follows the closing parenthesis of the date test, so sqlCondtion must begin
            // with one, as in " and ywy = 'A'".
            sql = sql + sqlCondtion;
            System.Data.DataSet DS = new System.Data.DataSet();
            DS = this.oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return DS.Tables[0];
        }
        /// <summary>
        /// Sets supply_state to 0 for one id. Returns false when no row has that SUPPLY_ID and true
        /// when at least one row was updated.
        /// </summary>
        public bool Check(int supplyID)
        {
            string sql = "update ex_supply set supply_state = 0 where SUPPLY_ID = " + supplyID;
            this.oda.Open();
            int iResult = this.oda.ExecuteNonQuery(sql);
            this.oda.Close();
            if (iResult == 0)
                return false;
            return true;
        }

    }
}
