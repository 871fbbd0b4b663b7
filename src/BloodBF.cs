/*
 * Reads and writes blood-collection bar groups and their links to coms and display items in an
 * Oracle database. Lookups run SELECTs against v_cx_ views and return the first result table. The
 * three write methods call stored procedures that report their outcome through the output
 * parameter p_flag. A flag of "0" means success; any other flag becomes a message in the caller's
 * errString, through ErrorBF or through the c_error_get_string_and_ins_log procedure.
 */
using CheckUpBE;
using System;
using System.Data;
using System.Linq;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    public class BloodBF
    {
        /// <summary>
        /// One connection wrapper per instance, reused by every method that runs its own SQL or
        /// procedure; most of them open it just before executing and close it after reading
        /// results.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// Used only by GetComNotInBarGr, which hands its SQL to QueryBF.GetTable instead of going
        /// through oda.
        /// </summary>
        private QueryBF query;
        public BloodBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
        }

        /// <summary>
        /// Returns com_id and com_name for each com the v_cx_bar_gr_com view links to the given bar
        /// group.
        /// </summary>
        public DataTable GetComByBarGroupID(int bar_gr_id)
        {
            string sql = "select  com_id , com_name from v_cx_bar_gr_com where bar_gr_id = :bar_gr_id";
            QueryParameterCollection param = new QueryParameterCollection();
            // The name matches the :bar_gr_id placeholder in the SQL, so the value is bound rather
            // than pasted into the text.
            param.Add("bar_gr_id", bar_gr_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);

            }
            oda.Close();


            return ds.Tables[0];
        }

        /// <summary>
        /// Same pattern as GetComByBarGroupID, but reads the display items (id, name, memo)
        /// configured for the bar group.
        /// </summary>
        public DataTable GeItemByBarGroupID(int bar_gr_id)
        {
            string sql = "select  bar_gr_show_item_id , bar_gr_show_item_name,memo from v_cx_bar_gr_name_show_item where bar_gr_id = :bar_gr_id";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("bar_gr_id", bar_gr_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);

            }
            oda.Close();


            return ds.Tables[0];
        }


        /// <summary>
        /// Lists the cx_bar_gr_show_item base table with no filter, whether or not a group uses
        /// each item.
        /// </summary>
        public DataTable Getcx_bar_gr_show_item()
        {
            string sql = " select bar_gr_show_item_id , bar_gr_show_item_name ,memo from cx_bar_gr_show_item ";
            DataSet ds = new DataSet();
            oda.Open();
            ds = oda.ExecuteDataset(CommandType.Text, sql);

            oda.Close();


            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the bar groups in v_cx_bar_group together with their use-state, tube colour and
        /// type names.
        /// </summary>
        public DataTable GetBarGroupView()
        {
            string sql = "select  bar_gr_id , tube_clour_type_id , create_by , modify_by , use_state_id , bar_gr_type_id , bar_gr_name , pym , key , place , memo , create_time , modify_time , use_state_name , tube_clour_type_name , bar_gr_type_name from v_cx_bar_group";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Single-group version of GetBarGroupView: same columns, filtered by the bound :bar_gr_id.
        /// </summary>
        public DataTable GetBarGroupViewByID(int bar_gr_id)
        {
            string sql = "select  bar_gr_id , tube_clour_type_id , create_by , modify_by , use_state_id , bar_gr_type_id , bar_gr_name , pym , key , place , memo , create_time , modify_time , use_state_name , tube_clour_type_name , bar_gr_type_name from v_cx_bar_group where bar_gr_id = :bar_gr_id";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("bar_gr_id", bar_gr_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);

            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// Creates a bar group and its item links in one call to ins_cx_bar_group_and_item.
        /// itemIdString and itemCount are passed unchanged as p_item_id_string and p_count, so
        /// their format and their agreement are left to the procedure. errString is written only
        /// when the flag is non-zero; on success it keeps its incoming value.
        /// </summary>
        public void InsertBarGroupAndItem(Cx_bar_groupBE bean, ref string errString, int workID, string itemIdString, int itemCount)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_tube_clour_type_id", bean.Tube_clour_type_id, DbType.Int32);
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_bar_gr_type_id", bean.Bar_gr_type_id, DbType.Int32);
            param.Add("p_bar_gr_name", bean.Bar_gr_name, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flag, DbType.String);
            // p_flag is the procedure's status output; the "0" added above is only its starting
            // value, and Size 100 bounds the text the procedure can return in it.
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //传项目的字符串
            param.Add("p_item_id_string", itemIdString, DbType.String);
            param.Add("p_count", itemCount, DbType.Int32);
            oda.Open();
            int reg = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_bar_group_and_item", param);
            // Read after ExecuteNonQuery; before the call the parameter still holds the "0" that
            // was sent in.
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }

        }

        /// <summary>
        /// Update counterpart of InsertBarGroupAndItem: sends Bar_gr_id to select the group and
        /// Modify_by in place of Create_by, plus the new item list, to upd_cx_bar_group_and_item.
        /// </summary>
        public void UpDateBarGroupAndItem(Cx_bar_groupBE bean, ref string errString, int workID, string itemIdString, int itemCount)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            param.Add("p_tube_clour_type_id", bean.Tube_clour_type_id, DbType.Int32);
            param.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            param.Add("p_bar_gr_type_id", bean.Bar_gr_type_id, DbType.Int32);
            param.Add("p_bar_gr_name", bean.Bar_gr_name, DbType.String);
            param.Add("p_key", bean.Key, DbType.String);
            param.Add("p_place", bean.Place, DbType.Int32);
            param.Add("p_memo", bean.Memo, DbType.String);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            //传项目的字符串
            param.Add("p_item_id_string", itemIdString, DbType.String);
            param.Add("p_count", itemCount, DbType.Int32);
            oda.Open();
            int reg = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_cx_bar_group_and_item", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            // Here the error text is fetched inline rather than through ErrorBF: the code, the
            // current errString and workID go to c_error_get_string_and_ins_log over a second
            // Open/Close of the same connection.
            if (flag != "0")
            {
                QueryParameterCollection param1 = new QueryParameterCollection();
                param1.Add("p_error_code", flag, DbType.String);
                param1.Add("p_error_String", errString, DbType.String);
                param1.Add("p_worker_id", workID, DbType.Int32);
                // p_error_String is an output parameter sized to the largest VARCHAR2 value; the
                // incoming errString is sent only as its initial value.
                param1["p_error_String"].Direction = ParameterDirection.Output;
                param1["p_error_String"].Size = 4000;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", param1);
                oda.Close();
                // errString is replaced by the procedure's output, read from the parameter
                // collection after the call.
                errString = param1["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Coms with is_show = 1 whose com_id does not yet appear in cx_bar_gr_com.
        /// </summary>
        public DataTable GetComNotInBarGr()
        {
            string sql = "select com_id,com_name from tc_com t where t.is_show = 1 and  com_id not in(select com_id from cx_bar_gr_com)";
            return query.GetTable(sql);
        }

        /// <summary>
        /// Adds or replaces the com links of one bar group through ins_or_upd_cx_bar_gr_com.
        /// comIdString and comCount go in the p_item_id_string and p_count parameters. A non-zero
        /// flag is resolved into errString by ErrorBF, as in the insert.
        /// </summary>
        public void InsOrUpdBarGroupCom(Cx_bar_gr_comBE bean, ref string errString, int workID, string comIdString, int comCount)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_bar_gr_id", bean.Bar_gr_id, DbType.Int32);
            param.Add("p_create_by", bean.Create_by, DbType.Int32);
            param.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);

            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;
            //传项目的字符串
            param.Add("p_item_id_string", comIdString, DbType.String);
            param.Add("p_count", comCount, DbType.Int32);
            oda.Open();
            int reg = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_or_upd_cx_bar_gr_com", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
        }
    }


}
