/*
 * Reads and writes process records for a registration. The two readers select the same columns
 * from the view v_tj_process_record. The three writers pass fields of a tj_process_recordBE to
 * different stored procedures. Insert sends the registration, creator, modifier, node name and
 * next-node tip. InsertKs adds the current ks id and the real next node id and name, and UpdateKs
 * sends the registration, current ks id, modifier and next-node tip. Each writer opens the
 * connection, runs its procedure, reads the p_flag output and closes the connection. A flag other
 * than "0" goes to ErrorBF.GetErrStrByCode, which fills the caller's errString.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using System.Data.OracleClient;
using CheckUpBE;

namespace CheckUpBF
{
    public class tj_process_recordBF
    {
        private Websharp.Data.OracleDataAccess oda;
        public tj_process_recordBF()
        {
            this.oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// Has no filter and no ORDER BY, so it returns every view row in an unspecified order.
        /// </summary>
        public DataTable GetAll()
        {
            string SqlText = @" select RECORD_ID,REG_ID,BARCODE,SIGN_DATE,REG_DATE,
                            CREATE_BY,CREATE_NAME, MODIFY_BY,MODIFY_NAME, 
                            CREATETIME,ENDTIME,CURR_KSID,NODE_NAME,NEXT_NODE_TIP,REALNEXT_NODE_ID, REALNEXT_NODE_NAME 
                            from v_tj_process_record ";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, SqlText);
            return ds.Tables[0];
        }

        /// <summary>
        /// sqlcondtion is inserted verbatim after where 1=1, so it must be empty or begin with and.
        /// For example, " and reg_id=5" yields where 1=1 and reg_id=5 order by barcode,record_id.
        /// Rows come sorted by barcode, then by record_id.
        /// </summary>
        public DataTable GetByCondtion(string sqlcondtion)
        {
            string SqlText = @" select RECORD_ID,REG_ID,BARCODE,SIGN_DATE,REG_DATE,
                            CREATE_BY,CREATE_NAME, MODIFY_BY,MODIFY_NAME, 
                            CREATETIME,ENDTIME,CURR_KSID,NODE_NAME,NEXT_NODE_TIP,REALNEXT_NODE_ID, REALNEXT_NODE_NAME 
                            from v_tj_process_record where 1=1 " + sqlcondtion + " order by barcode,record_id ";

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, SqlText);
            return ds.Tables[0];
        }


        ///<summary>
        ///功能:向tj_process_record表中插入一条记录
        ///</summary>
        ///<param name="bean">tj_process_record实体对象</param>
        public void Insert(tj_process_recordBE bean, ref string errString, int workID)
        {

            string flag = "0";
            QueryParameterCollection paralist = new QueryParameterCollection();
            // Creator and modifier ids come from the bean, not from workID. workID is used only
            // for the error lookup.
            paralist.Add("p_REG_ID", bean.Reg_Id, DbType.Int32);
            paralist.Add("p_create_by", bean.Create_By, DbType.Int32);
            paralist.Add("p_modify_by", bean.Modify_By, DbType.Int32);
            paralist.Add("p_node_name", bean.Node_Name, DbType.String);
            paralist.Add("p_next_node_tip", bean.Next_Node_Tip, DbType.String);
            paralist.Add("p_flag", flag, DbType.String);
            paralist["p_flag"].Direction = ParameterDirection.Output;
            paralist["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,
            "ins_tj_process_record", paralist);
            flag = paralist["p_flag"].Value.ToString();
            oda.Close();
            // 错误处理  返回参数
            if (flag != "0")
            {
                // 错误处理
                ErrorBF errorbf = new ErrorBF();

                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }


        }


        /// <summary>
        /// 检查站台完成
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void InsertKs(tj_process_recordBE bean, ref string errString, int workID)
        {

            string flag = "0";
            QueryParameterCollection paralist = new QueryParameterCollection();
            // Works like Insert, but upd_ins_tj_process_record1 also receives Curr_KsId,
            // RealNext_Node_Id and RealNext_Node_Name. These bean values are sent as they are,
            // default values included.
            paralist.Add("p_REG_ID", bean.Reg_Id, DbType.Int32);
            paralist.Add("p_create_by", bean.Create_By, DbType.Int32);
            paralist.Add("p_modify_by", bean.Modify_By, DbType.Int32);
            paralist.Add("p_CURR_KSID", bean.Curr_KsId, DbType.Int32);
            paralist.Add("p_node_name", bean.Node_Name, DbType.String);
            paralist.Add("p_next_node_tip", bean.Next_Node_Tip, DbType.String);
            paralist.Add("p_realnext_node_id", bean.RealNext_Node_Id, DbType.Int32);
            paralist.Add("p_realnext_node_name", bean.RealNext_Node_Name, DbType.String);
            paralist.Add("p_flag", flag, DbType.String);
            paralist["p_flag"].Direction = ParameterDirection.Output;
            paralist["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,
            "upd_ins_tj_process_record1", paralist);
            flag = paralist["p_flag"].Value.ToString();
            oda.Close();
            // 错误处理  返回参数
            if (flag != "0")
            {
                // 错误处理
                ErrorBF errorbf = new ErrorBF();

                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }


        }

        /// <summary>
        /// errString is written only when the flag is not "0", so on success it keeps whatever
        /// value the caller passed in.
        /// </summary>
        public void UpdateKs(tj_process_recordBE bean, ref string errString, int workID)
        {

            string flag = "0";
            QueryParameterCollection paralist = new QueryParameterCollection();
            paralist.Add("p_REG_ID", bean.Reg_Id, DbType.Int32);           
            paralist.Add("p_CURR_KSID", bean.Curr_KsId, DbType.Int32);
            paralist.Add("p_modify_by", bean.Modify_By, DbType.Int32);
            paralist.Add("p_NEXT_NODE_TIP", bean.Next_Node_Tip, DbType.String);
           
            paralist.Add("p_flag", flag, DbType.String);
            paralist["p_flag"].Direction = ParameterDirection.Output;
            paralist["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure,
            "upd_tj_process_record_save", paralist);
            flag = paralist["p_flag"].Value.ToString();
            oda.Close();
            // 错误处理  返回参数
            if (flag != "0")
            {
                // 错误处理
                ErrorBF errorbf = new ErrorBF();

                errorbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }


        }

    }
}
