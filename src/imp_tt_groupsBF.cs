/*
 * Reads and writes group rows in an Oracle database. Insert, UpDate and Delete call stored
 * procedures that set a p_flag output. When that flag is not "0", a second procedure,
 * c_error_get_string_and_ins_log, turns the code into the text handed back through errString. The
 * query methods run SQL against the v_tt_groups view or related views and return the first table
 * of the result. GetGroupByName and GetGroupByPYM first call GetGroupfatherLst to build a
 * comma-separated id list, then select those ids with an IN clause.
 */
using System;
using System.Collections;
using System.Linq;

using CheckUpBE;
using Websharp.Data;
using System.Data;
using Common;
namespace CheckUpBF
{
    public class imp_tt_groupsBF
    {
        /// <summary>
        /// The constructor creates this one instance, and each command in every method is wrapped
        /// in its own Open and Close on it.
        /// </summary>
        private OracleDataAccess oda;
        public imp_tt_groupsBF() 
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// Returns the new group id that jl_ins_tt_groups reports. When p_flag comes back other
        /// than "0", errString is filled from the error-text procedure and the returned id is
        /// whatever the procedure left in p_tt_group_id, or -1 when it left nothing.
        /// </summary>
        public int Insert(Tt_groupsBE bean, ref  string errString, int workID)
        {
            // These locals only seed the output parameters. Both are overwritten from qpc after
            // the procedure runs.
            string strFlg = "0";
            string strGroup_id = "-1";

            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_create_by", workID, DbType.Int32);
            qpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            qpc.Add("p_group_name", bean.Group_name, DbType.String);
            qpc.Add("p_father", bean.Father, DbType.Int32);
            qpc.Add("p_memo", bean.Memo, DbType.String);
            qpc.Add("p_key", bean.Key, DbType.String);
            qpc.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            qpc.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            qpc.Add("p_flag", strFlg, DbType.String);
            // p_flag and p_tt_group_id are output parameters of size 100. A p_flag of "0" is taken
            // as success, and any other text is treated as an error code below.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            qpc.Add("p_tt_group_id", strGroup_id, DbType.String);
            qpc["p_tt_group_id"].Direction = ParameterDirection.Output;
            qpc["p_tt_group_id"].Size = 100;
            oda.Open();
            int intCnt = oda.ExecuteNonQuery(CommandType.StoredProcedure,
                "jl_ins_tt_groups", qpc);
            strFlg = qpc["p_flag"].Value.ToString();
            strGroup_id = qpc["p_tt_group_id"].Value.ToString();
            oda.Close();


            // The non-zero flag is passed as p_error_code, along with the worker id. The
            // p_error_String output of that call replaces errString. On success errString is left
            // as the caller passed it.
            if (strFlg != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", strFlg, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
                if (strGroup_id == "")
                    strGroup_id = "-1";
            }

            // The id comes back as text and is parsed here. For example, "42" returns 42, and in
            // the error branch an empty id has already become "-1". Text that is not an integer
            // makes Convert.ToInt32 throw FormatException.
            return Convert.ToInt32(strGroup_id);

        }

        /// <summary>
        /// Unlike Insert, the modifier comes from bean.Modify_by, and workID is used only for the
        /// error log. The row is located by bean.Group_id, and p_place is sent as well. Nothing is
        /// returned, so a caller learns of a failure only through errString.
        /// </summary>
        public void UpDate(Tt_groupsBE bean, ref  string errString, int workID)
        {
            string strFlg = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_group_id", bean.Group_id, DbType.Int32);
            qpc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            qpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            qpc.Add("p_group_name", bean.Group_name, DbType.String);
            qpc.Add("p_father", bean.Father, DbType.Int32);
            qpc.Add("p_memo", bean.Memo, DbType.String);
            qpc.Add("p_place", bean.Place, DbType.Int32);
            qpc.Add("p_key", bean.Key, DbType.String);
            qpc.Add("p_trade_type_id", bean.Trade_type_id, DbType.Int32);
            qpc.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            qpc.Add("p_flag", strFlg, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int intCnt = oda.ExecuteNonQuery(CommandType.StoredProcedure,
                "upd_tt_groups", qpc);
            strFlg = qpc["p_flag"].Value.ToString();
            oda.Close();


            // This error lookup is the same as in Insert. The non-zero flag becomes p_error_code,
            // and the returned text replaces errString.
            if (strFlg != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", strFlg, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Only bean.Group_id is sent to del_tt_groups; every other field of the bean is ignored. A
        /// failure is reported through errString, as in Insert.
        /// </summary>
        public void Delete(Tt_groupsBE bean, ref  string errString, int workID)
        {
            string strFlg = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_group_id", bean.Group_id, DbType.Int32);
            qpc.Add("p_flag", strFlg, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int intCnt = oda.ExecuteNonQuery(CommandType.StoredProcedure,
                "del_tt_groups", qpc);
            strFlg = qpc["p_flag"].Value.ToString();
            oda.Close();


            if (strFlg != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", strFlg, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure,
                    "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = qpc1["p_error_String"].Value.ToString();
            }
        }


        /// <summary>
        /// 获取所有科室分类数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // The columns include class_name and use_state_name from the view, and rows are
            // ordered by place.
            string strSQL = @" select  group_id , create_by , modify_by , client_class_id , use_state_id , group_name , father , memo , place , pym , key , create_time , modify_time ,class_name,  use_state_name from v_tt_groups order by place";
            QueryParameterCollection qpc = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            // qpc is never filled in this method, so the branch without parameters always runs.
            // The same Count test recurs in the other query methods.
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            }
            oda.Close();
            // Only the first table of the returned DataSet is used.
            return ds.Tables[0];
        }
        /// <summary>
        /// 获取所有科室 包括 科室和体检分类
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllInGR()
        {
            // This uses the same column list as GetAll, but reads from V_TT_GROUPS_AND_GR instead
            // of v_tt_groups.
            string strSQL = "select  group_id , create_by , modify_by , client_class_id , use_state_id , group_name , father , memo , place , pym , key , create_time , modify_time ,class_name,  use_state_name from V_TT_GROUPS_AND_GR order by place";
            QueryParameterCollection qpc = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 拼音检索查询科室
        /// </summary>
        /// <param name="pym"></param>
        /// <returns></returns>
        public DataTable GetGroupByPYM(string pym)
        {
            // Type 2 makes GetGroupfatherLst match on pym. The id list it returns is placed
            // straight into the IN clause. A blank list returns an empty DataTable with no
            // columns, and no query is run.
            string groupIDLst=GetGroupfatherLst(pym,2);
            if (groupIDLst.Trim() != "")
            {
                // This column list has no class_name, unlike GetAll and GetDateByID.
                string strSQL =
                    "select  group_id , create_by , modify_by , client_class_id , use_state_id , group_name , father , memo , place , pym , key , create_time , modify_time ,  use_state_name from v_tt_groups where group_id in(" +
                    groupIDLst + ") order by place";

                QueryParameterCollection qpc = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                if (qpc.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSQL);
                }
                oda.Close();
                return ds.Tables[0];
            }
            else
                return new DataTable();
        }
        /// <summary>
        /// 根据科室关键字查询科室
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DataTable GetGroupByKey(string key)
        {
            // The key is bound as :p_key, and a null key is sent as an empty string.
            string strSQL =
                "select  group_id , create_by , modify_by , client_class_id , use_state_id , group_name , father , memo , place , pym , key , create_time , modify_time ,  use_state_name from v_tt_groups where key = :p_key order by place";

            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_key", key ?? "", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 关键字检索查询科室
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataTable GetGroupByName(string name)
        {
            // Type 1 makes GetGroupfatherLst match group names that contain the given text. The
            // same blank-list rule as GetGroupByPYM applies.
            string groupIDLst = GetGroupfatherLst(name, 1);
            if (groupIDLst.Trim() != "")
            {
                string strSQL =
                    "select  group_id , create_by , modify_by , client_class_id , use_state_id , group_name , father , memo , place , pym , key , create_time , modify_time ,  use_state_name from v_tt_groups where group_id in(" +
                    groupIDLst + ") order by place";

                QueryParameterCollection qpc = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                if (qpc.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSQL);
                }
                oda.Close();
                return ds.Tables[0];
            }
            else
                return new DataTable();
        }
        /// <summary>
        /// 科室名称中,存在最小科室或父亲数据
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns>返回科室和所有父亲科室</returns>
        public string GetGroupfatherLst(string value, int type)
        {
            string strSQL;
            QueryParameterCollection qpc = new QueryParameterCollection();
            DataSet ds = new DataSet();

            // Type 1 matches group_name containing value, and a null value is bound as an empty
            // string. Any other type matches pym against the upper-cased value, so value must not
            // be null there, because ToUpper is called on it.
            if (type == 1)
            {
                strSQL = "SELECT v_tt_groups.fatherLst1 FROM v_tt_groups where v_tt_groups.group_name like '%' || :p_value || '%'";
                qpc.Add("p_value", value ?? "", DbType.String);
                oda.Open();
                if (qpc.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSQL);
                }
                oda.Close();
            }
            else
            {
                strSQL = "SELECT v_tt_groups.fatherLst1 FROM v_tt_groups where v_tt_groups.pym  like '%' || :p_value || '%'";
                qpc.Add("p_value", value.ToUpper(), DbType.String);
                oda.Open();
                if (qpc.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSQL);
                }
                oda.Close();   
            }
            // Each row holds one fatherLst1 string. Its comma-separated pieces are merged across
            // all rows into a single list without duplicates.
            DataTable dtTmp1 = ds.Tables[0];
            string[] outString;
       
            Tools clsTool = new Tools();
            String strTmp = "";
            // LstTmp stores each accepted id wrapped as ",id,". This lets Contains compare whole
            // entries. strTmp collects the same ids in the order they are first seen.
            ArrayList LstTmp = new ArrayList();
            for (int iPos = 0; iPos < dtTmp1.Rows.Count; iPos++)
            {
                outString = clsTool.GetSplitString(",", dtTmp1.Rows[iPos][0].ToString());
                for (int iPos1 = 0; iPos1 < outString.Length; iPos1++)
                {
                    //去掉相同的检索科室
                    if (!LstTmp.Contains("," + outString[iPos1].ToString().Trim() + "," )&& outString[iPos1].ToString().Trim()!="")
                    {
                        // Blank pieces are skipped after trimming, and the first accepted id
                        // starts strTmp with no leading comma. For example, rows whose pieces are
                        // 3,1 and 5,1 give "3,1,5".
                        if (strTmp.Trim() != "")
                        {
                            strTmp = strTmp + "," + outString[iPos1].ToString().Trim();
                            LstTmp.Add("," + outString[iPos1].ToString().Trim() + ",");
                        }
                        else
                        {
                            strTmp = outString[iPos1].ToString().Trim();
                            LstTmp.Add("," + outString[iPos1].ToString().Trim() + ",");
                        }
                    }

                }
            }
            // When no rows match, this is the empty string, which the callers treat as "no
            // result".
            return strTmp;
        }

        /// <summary>
        /// 查询科室
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int group_id)
        {
            // This is the only query here that also returns trade_type_id, and it binds the id as
            // :group_id.
            string strSQL = "select  group_id , create_by , modify_by , client_class_id ,class_name, use_state_id , group_name , father , memo , place , pym , key , create_time , modify_time ,  use_state_name,trade_type_id from v_tt_groups where group_id = :group_id order by place";

            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("group_id", group_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询科室源
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataSource()
        {
            // Only id, name, client_class_id and father are returned, ordered by place.
            string strSQL = "select  group_id , group_name,client_class_id, father from v_tt_groups order by place";

            QueryParameterCollection qpc = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSQL);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 查询是否存在子集
        /// </summary>
        /// <param name="group_id">科室id</param>
        /// <returns></returns>
        public bool IsFather(int group_id)
        {
            bool bl=false;
            // This reads the tt_groups table directly rather than the view, with the integer id
            // concatenated into the SQL.
            string strSQL = " select group_id,group_name,father from tt_groups where father= " + group_id;

            DataTable dt = new DataTable();
            oda.Open();
             dt = oda.ExecuteDataset(strSQL).Tables[0];
                // The result is true as soon as at least one row names group_id as its father.
                if (dt.Rows.Count != 0)
                {
                    bl = true;
                }
            oda.Close();
            return bl;
        }
    }
}
