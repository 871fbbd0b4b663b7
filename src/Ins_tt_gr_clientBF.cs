/*
 * Adds and removes links between a group and a client through Oracle stored procedures, using one
 * data-access object per instance. Each method opens the connection, runs its procedure, reads the
 * p_flag output and closes the connection again. When the flag is anything other than "0", a
 * second procedure turns the code into a message, logs it against workID and returns it through
 * errString. Connections are opened and closed around each procedure call.
 */
using CheckUpBE;
using System;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class Ins_tt_gr_clientBF
    {
        OracleDataAccess oda;

        public Ins_tt_gr_clientBF()
        { 
            oda = new OracleDataAccess();
        }

        public void Insert(int p_PLACE,int p_group_id,int p_cid,int p_create_by,ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection list1 = new QueryParameterCollection();
            list1.Add("p_group_id",p_group_id,DbType.Int32 );
            list1.Add("p_cid", p_cid, DbType.Int32); 
            // The procedure's p_create_by parameter is filled from workID, the same id used later
            // for error logging.
            list1.Add("p_create_by", workID, DbType.Int32);
            list1.Add("p_PLACE", p_PLACE, DbType.Int32);
            list1.Add("p_flag", flag, DbType.String);
            // p_flag carries the procedure's result code back as text of up to 100 characters; "0"
            // means success and any other string is an error code.
            list1["p_flag"].Direction = ParameterDirection.Output;
            list1["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_gr_client", list1);
            flag = list1["p_flag"].Value.ToString();
            oda.Close();
            // 更新错误信息
            if (flag != "0")
            {
                QueryParameterCollection list2 = new QueryParameterCollection();
                list2.Add("p_error_code", flag, DbType.String);
                // errString's incoming text is bound to a parameter that becomes output-only on
                // the next line. After the call, the procedure's message of up to 300 characters
                // replaces errString.
                list2.Add("p_error_String", errString, DbType.String);
                list2.Add("p_worker_id", workID, DbType.Int32);
                list2["p_error_String"].Direction = ParameterDirection.Output;
                list2["p_error_String"].Size = 300;
                oda.Open();
                int result2 = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", list2);
                oda.Close();
                errString = list2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Removes the link between group p_group_id and client p_cid. workID is used only when the
        /// removal reports an error code.
        /// </summary>
        public void Delete(int p_group_id, int p_cid, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection list1 = new QueryParameterCollection();
            list1.Add("p_group_id", p_group_id, DbType.Int32);
            list1.Add("p_cid", p_cid, DbType.Int32);
            list1.Add("p_flag", flag, DbType.String);
            list1["p_flag"].Direction = ParameterDirection.Output;
            list1["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tt_gr_client", list1);
            flag = list1["p_flag"].Value.ToString();
            oda.Close();
            // 更新错误信息
            if (flag != "0")
            {
                QueryParameterCollection list2 = new QueryParameterCollection();
                list2.Add("p_error_code", flag, DbType.String);
                list2.Add("p_error_String", errString, DbType.String);
                list2.Add("p_worker_id", workID, DbType.Int32);
                list2["p_error_String"].Direction = ParameterDirection.Output;
                list2["p_error_String"].Size = 300;
                oda.Open();
                int result2 = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", list2);
                oda.Close();
                errString = list2["p_error_String"].Value.ToString();
            }
        }
    }
}
