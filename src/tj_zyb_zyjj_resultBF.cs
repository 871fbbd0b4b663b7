/*
 * Handles rows of the result table with the same pattern as the class above. Insert and UpDate
 * pass the bean's fields to stored procedures through the shared oda object and read a string
 * status from p_flag. On any status other than "0", they call the error procedure, which logs the
 * code with workID and returns a message in errString. GetAll and GetDateByID query the table
 * directly with a fixed column list, while GetDateByReg_ID reads every column of the view for one
 * reg_id.
 */
using CheckUpBE;
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Tj_zyb_zyjj_resultBF
    {
        /// <summary>
        /// Built in the constructor and reused by every method; the write methods open and close it
        /// around each procedure call.
        /// </summary>
        OracleDataAccess oda;


        public Tj_zyb_zyjj_resultBF()
        {
             oda = new OracleDataAccess();
        }



        /// <summary>
        /// No row key is sent; Check_date is passed as DbType.DateTime, and Creat_by as an integer.
        /// </summary>
        public void Insert(Tj_zyb_zyjj_resultBE bean, ref string errString, int workID)//添加
        {

            string code = "0";//过程中输出错误编码

            QueryParameterCollection ps = new QueryParameterCollection();
            ps.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            ps.Add("p_check_date", bean.Check_date, DbType.DateTime);
            ps.Add("p_zyjj_id", bean.Zyjj_id, DbType.Int32);
            ps.Add("p_zyjj_name", bean.Zyjj_name, DbType.String);
            ps.Add("p_whys_name", bean.Whys_name, DbType.String);
            ps.Add("p_group_id", bean.Group_id, DbType.Int32);
            ps.Add("p_creat_by", bean.Creat_by, DbType.Int32);

            // Output status slot whose "0" start value is overwritten by the procedure.
            ps.Add("p_flag", code, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_zyb_zyjj_result", ps);

            // Read only after the call returns; the row count in result is not used.
            code = ps["p_flag"].Value.ToString();

            oda.Close();

            // A nonzero status sends errString in as the start value of an Output parameter, which
            // the error procedure replaces with its message, limited by Size 300.
            if (code != "0")
            {
                QueryParameterCollection psErr = new QueryParameterCollection();
                psErr.Add("p_error_code", code, DbType.String);
                psErr.Add("p_error_String", errString, DbType.String);
                psErr.Add("p_worker_id", workID, DbType.Int32);
                psErr["p_error_String"].Direction = ParameterDirection.Output;
                psErr["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", psErr);
                oda.Close();
                errString = psErr["p_error_String"].Value.ToString();

            }


        }


        /// <summary>
        /// Same flow as Insert, with the leading key p_ztb_zyjj_result_id naming the row to change.
        /// </summary>
        public void UpDate(Tj_zyb_zyjj_resultBE bean, ref string errString, int workID)//修改
        {

            string code = "0";//过程中输出错误编码

            QueryParameterCollection ps = new QueryParameterCollection();
            ps.Add("p_ztb_zyjj_result_id", bean.Ztb_zyjj_result_id, DbType.Int32);
            ps.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            ps.Add("p_check_date", bean.Check_date, DbType.DateTime);
            ps.Add("p_zyjj_id", bean.Zyjj_id, DbType.Int32);
            ps.Add("p_zyjj_name", bean.Zyjj_name, DbType.String);
            ps.Add("p_whys_name", bean.Whys_name, DbType.String);
            ps.Add("p_group_id", bean.Group_id, DbType.Int32);
            ps.Add("p_creat_by", bean.Creat_by, DbType.Int32);

            ps.Add("p_flag", code, DbType.String);
            ps["p_flag"].Direction = ParameterDirection.Output;
            ps["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_zyb_zyjj_result", ps);

            code = ps["p_flag"].Value.ToString();

            oda.Close();

            if (code != "0")
            {
                QueryParameterCollection psErr = new QueryParameterCollection();
                psErr.Add("p_error_code", code, DbType.String);
                psErr.Add("p_error_String", errString, DbType.String);
                psErr.Add("p_worker_id", workID, DbType.Int32);
                psErr["p_error_String"].Direction = ParameterDirection.Output;
                psErr["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", psErr);
                oda.Close();
                errString = psErr["p_error_String"].Value.ToString();

            }


        }//end


        /// <summary>
        /// Reads the table rather than the view and lists the eight columns explicitly, so the
        /// result has the same columns as GetDateByID.
        /// </summary>
        public DataTable GetAll()       //返回全部
        {
            string sqlCmd = @"select  ZTB_ZYJJ_RESULT_ID , REG_ID , CHECK_DATE , ZYJJ_ID , ZYJJ_NAME , WHYS_NAME , GROUP_ID , CREAT_BY from tj_zyb_zyjj_result";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlCmd);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int ztb_zyjj_result_id)
        {


            // Example: an id of 12 produces the filter ZTB_ZYJJ_RESULT_ID = 12 on the same eight
            // columns.
            string sqlCmd = @"select  ZTB_ZYJJ_RESULT_ID , REG_ID , CHECK_DATE , ZYJJ_ID , ZYJJ_NAME , WHYS_NAME , GROUP_ID , CREAT_BY from tj_zyb_zyjj_result where ZTB_ZYJJ_RESULT_ID = " + ztb_zyjj_result_id + "";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlCmd);
            return ds.Tables[0];
        }

        public DataTable GetDateByReg_ID(int reg_id)   //返回根据reg能获得职业病记录
        {
            
            // Reads the view, so its columns can differ from those of GetAll; every row whose
            // reg_id matches is returned.
            string sqlCmd = @"select  * from v_tj_zyb_zyjj_result where reg_id = " + reg_id + "";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlCmd);
            return ds.Tables[0];
        }


    }
}
