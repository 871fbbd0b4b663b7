/*
 * Reads and writes blood-draw records for a checkup workflow against an Oracle database: stored
 * procedures do the inserts, updates and deletes, while parameterised or concatenated SQL against
 * views supplies the lookups and report tables. Most methods go through the shared
 * OracleDataAccess field, opening it before their own command and closing it right after, so no
 * method relies on the connection staying open between calls. A few go through the shared QueryBF
 * or a fresh OracleDB instead. Procedure failures come back as a p_flag output code: Insert,
 * InsertCXToRegTime and Delete turn it into text through ErrorBF, while the LIS inserts,
 * Insert_SignRecord and UpDateChouxue hand back the raw code. Many queries splice caller-built
 * inStr or strWhere fragments verbatim into the WHERE clause, so each method's spacing and
 * connector rules apply to those fragments.
 */
using CheckUpBE;
using Websharp.Data;
using System.Data;
using System;
using System.Data.OracleClient;

namespace CheckUpBF
{
    public class Tj_CxBF
    {
        /// <summary>
        /// Shared data-access object that most methods open and close around a single command; the
        /// paired Open/Close in each method is what lets the next method call Open again.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Shared QueryBF used by the scalar, count and table helpers (GetInt, GetTable, GetScalar,
        /// GetRegIDByBarcode).
        /// </summary>
        QueryBF query;
        /// <summary>
        /// Type IDs read once in the constructor from the database functions GetPeeTypeID and
        /// GetBianTypeID; InsertNiaoBianToRegTime compares its typeID argument against them.
        /// </summary>
        int niao, bian;

        /// <summary>
        /// Each construction runs two database queries to fill niao and bian, so creating many
        /// instances costs two round trips apiece.
        /// </summary>
        public Tj_CxBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            niao = query.GetInt("select GetPeeTypeID() from dual");
            bian = query.GetInt("select GetBianTypeID() from dual");
        }
        /// <summary>
        /// Runs ins_cx_blood_record with the bean's fields. p_create_by comes from workID, not from
        /// the bean. On a non-"0" flag, errString receives the text ErrorBF looks up for that code;
        /// on success errString is left untouched.
        /// </summary>
        public void Insert(Cx_blood_recordBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("p_create_by", workID, DbType.Int32);
            collection.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            collection.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            collection.Add("p_reg_bar_gr_id", bean.Reg_bar_gr_id, DbType.Int32);
            collection.Add("p_place", bean.Place, DbType.Int32);
            collection.Add("p_memo", bean.Memo, DbType.String);
            collection.Add("p_flag", flag, DbType.String);
            // The output string parameter needs a Size so the provider can allocate a buffer for
            // the returned code; it is seeded with "0", which every caller treats as success.
            collection["p_flag"].Direction = ParameterDirection.Output;
            collection["p_flag"].Size = 100;

            oda.Open();
            int rlt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_cx_blood_record", collection);
            // The output value is read after the procedure runs but before Close.
            flag = (collection["p_flag"].Value).ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBf = new ErrorBF();
                errBf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// Calls ins_cx_lis_blood_record_main through a new OracleDB and passes the two signature
        /// byte arrays as Oracle BLOBs. On success it returns the id the procedure writes to
        /// p_Newid. On failure it returns 0 and puts the raw flag code, not ErrorBF text, into
        /// errString.
        /// </summary>
        public int Insert_SignRecord(byte[] p_sign1, byte[] p_sign2, int p_create_by, string p_memo, ref string errString)
        {
            string flag = "0";


            OracleDB DB = new OracleDB();
            DB.SetParameters("p_sign1", p_sign1, OracleType.Blob);
            DB.SetParameters("p_sign2", p_sign2, OracleType.Blob);
            DB.SetParameters("p_create_by", p_create_by, OracleType.Int32);
            DB.SetParameters("p_memo", p_memo, OracleType.VarChar);
            DB.SetParameters("p_flag", flag, OracleType.VarChar);
            DB.OracleCmd.Parameters["p_flag"].Direction = ParameterDirection.Output;
            DB.OracleCmd.Parameters["p_flag"].Size = 100;

            // p_Newid is declared Int32 and switched to output, so only the value the procedure
            // writes back is used.
            DB.SetParameters("p_Newid", flag, OracleType.Int32);
            DB.OracleCmd.Parameters["p_Newid"].Direction = ParameterDirection.Output;

            DB.ExecuteParaProcedure("ins_cx_lis_blood_record_main");

            flag = DB.OracleCmd.Parameters["p_flag"].Value.ToString();
            int newID = 0;
            // The new id is read only when the flag is "0"; on any other code the method skips
            // p_Newid, so a failed call always yields 0.
            if (flag != "0")
            {
                errString = flag;
            }
            else
            {
                newID = Convert.ToInt32(DB.OracleCmd.Parameters["p_Newid"].Value);
            }
            return newID;
        }


        /// <summary>
        /// Records a received LIS specimen through ins_CX_LIS_BLOOD_RECORD. A lisbarcode that
        /// already has a CX_LIS_BLOOD_RECORD row is refused before any insert: errString gets a
        /// fixed Chinese message and the method returns. Procedure failures leave the raw flag code
        /// in errString.
        /// </summary>
        public void Insert_Cx_lis_blood_record(Cx_lis_blood_recordBE bean, ref string errString)
        {
            // The existence check is its own query with its own Open/Close, separate from the
            // insert that follows.
            bool isHaveCXLISRecord = IsHaveCXLISRecord(bean.Lisbarcode);

            if (isHaveCXLISRecord)
            {
                errString = "已经接收过此标本信息！";
                return;
            }
            string flag = "0";
            QueryParameterCollection collection = new QueryParameterCollection();

            collection.Add("p_NAME", bean.Name,  DbType.String);
            collection.Add("p_ACCOUNTCODE", bean.Accountcode,  DbType.String);
            collection.Add("p_LISBARCODE", bean.Lisbarcode,  DbType.String);
            collection.Add("p_CONTENT", bean.Content,  DbType.String);
            collection.Add("p_BATCH", bean.Batch,  DbType.String);
            collection.Add("p_CNAME", bean.Cname,  DbType.String);
            collection.Add("p_CSEX", bean.Csex,  DbType.String);
            collection.Add("p_CAGE", bean.Cage,  DbType.String);
            collection.Add("p_BARCODE", bean.Barcode,  DbType.String);
            
            collection.Add("p_flag", flag, DbType.String);
            collection["p_flag"].Direction = ParameterDirection.Output;
            collection["p_flag"].Size = 100;

            oda.Open();
            int rlt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_CX_LIS_BLOOD_RECORD", collection);
            flag = (collection["p_flag"].Value).ToString();
            oda.Close();

            if (!flag.Equals("0"))
            {
                errString = flag;
            }

        }

        /// <summary>
        /// Works like Insert_Cx_lis_blood_record, with the same duplicate-lisbarcode guard and
        /// raw-code error. It differs only in passing signId as p_sign_id and calling the procedure
        /// ins_CX_LIS_BLOOD_RECORD210104.
        /// </summary>
        public void Insert_Cx_lis_blood_record_Sign(Cx_lis_blood_recordBE bean,int signId, ref string errString)
        {
            bool isHaveCXLISRecord = IsHaveCXLISRecord(bean.Lisbarcode);

            if (isHaveCXLISRecord)
            {
                errString = "已经接收过此标本信息！";
                return;
            }
            string flag = "0";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("p_sign_id", signId, DbType.Int32);
            collection.Add("p_NAME", bean.Name, DbType.String);
            collection.Add("p_ACCOUNTCODE", bean.Accountcode, DbType.String);
            collection.Add("p_LISBARCODE", bean.Lisbarcode, DbType.String);
            collection.Add("p_CONTENT", bean.Content, DbType.String);
            collection.Add("p_BATCH", bean.Batch, DbType.String);
            collection.Add("p_CNAME", bean.Cname, DbType.String);
            collection.Add("p_CSEX", bean.Csex, DbType.String);
            collection.Add("p_CAGE", bean.Cage, DbType.String);
            collection.Add("p_BARCODE", bean.Barcode, DbType.String);

            collection.Add("p_flag", flag, DbType.String);
            collection["p_flag"].Direction = ParameterDirection.Output;
            collection["p_flag"].Size = 100;

            oda.Open();
            int rlt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_CX_LIS_BLOOD_RECORD210104", collection);
            flag = (collection["p_flag"].Value).ToString();
            oda.Close();

            if (!flag.Equals("0"))
            {
                errString = flag;
            }

        }

        /// <summary>
        /// 插入抽血登记阶段
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void InsertCXToRegTime(string barcode, ref string errString, int workID)
        {
            // Runs ins_CX_BLOOD_RECORD_Ins_Time for the given barcode with workID as creator; a
            // non-"0" flag is turned into errString text through ErrorBF.
            string flag = "0";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("p_create_by", workID, DbType.Int32);
            collection.Add("p_BARCODE", barcode, DbType.String);

            collection.Add("p_flag", flag, DbType.String);
            collection["p_flag"].Direction = ParameterDirection.Output;
            collection["p_flag"].Size = 100;

            oda.Open();
            int rlt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_CX_BLOOD_RECORD_Ins_Time", collection);
            flag = (collection["p_flag"].Value).ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBf = new ErrorBF();
                errBf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// Deletes via del_cx_blood_record using only bean.Blood_rec_id; workID is used only for
        /// the ErrorBF error lookup.
        /// </summary>
        public void Delete(Cx_blood_recordBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("p_blood_rec_id", bean.Blood_rec_id, DbType.Int32);
            collection.Add("p_flag", flag, DbType.String);
            collection["p_flag"].Direction = ParameterDirection.Output;
            collection["p_flag"].Size = 100;

            oda.Open();
            int rlt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_cx_blood_record", collection);
            flag = (collection["p_flag"].Value).ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF errBf = new ErrorBF();
                errBf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// Returns the barcode groups of one registration barcode from v_cx_reg_bar_group_show,
        /// limited to rows whose kind_id equals Get_SysType_Item_Knd_ID() and ordered by place.
        /// </summary>
        public DataTable GetCxRegBarGroupByBarcode(string barcode, string inStr)
        {
            QueryBF query = new QueryBF();
            // inStr sits between "1=1 " and "and BARCODE". It may be empty; otherwise it must
            // begin with its own connector such as " and ..." and end with a space so that "and"
            // does not run into it.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME,COM_NAMES,REG_BAR_GR_ID,TUBE_BAR,cid from v_cx_reg_bar_group_show where 1=1 " + inStr + "and BARCODE = :barcode and kind_id = Get_SysType_Item_Knd_ID() order by place";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            // Here the collection holds the barcode parameter, so the parameterised overload is
            // the branch taken.
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// Same columns and filters as the barcode overload, keyed on reg_id. regID is concatenated
        /// as a number, and inStr must follow the same spacing rule.
        /// </summary>
        public DataTable GetCxRegBarGroupByBarcode(int regID, string inStr)
        {
            QueryBF query = new QueryBF();
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME,COM_NAMES,REG_BAR_GR_ID,TUBE_BAR,cid from v_cx_reg_bar_group_show where 1=1 " + inStr + "and reg_id = " + regID + " and kind_id = Get_SysType_Item_Knd_ID() order by place";
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            // Nothing is added to this collection, so Count is 0 and the parameterless
            // ExecuteDataset always runs.
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// Display-oriented lookup of one barcode group by REG_BAR_GR_ID. lisBarcode is
        /// concatenated into the SQL as a number.
        /// </summary>
        public DataTable GetCxRegBarGroupByBarcode(int lisBarcode)
        {
            QueryBF query = new QueryBF();
            // The first column is the literal text '序号' on every row, and the other columns carry
            // Chinese display aliases, so callers must read them by those alias names.
            string sql = "select  '序号',REG_BAR_GR_ID as 实验室条码号,COM_NAMES as 条码组内容,BAR_GR_NAME as 条码组名称 , TUBE_CLOUR_TYPE_NAME as 抽血管颜色 , BAR_GR_TYPE_NAME as 条码组类型名称,NAME as 姓名 , SEX_NAME as 性别 , REG_AGE as 年龄,CCODE as 档案号 , BARCODE as 体检号  from v_cx_reg_bar_group_show where 1=1 and REG_BAR_GR_ID = " + lisBarcode + " and kind_id = Get_SysType_Item_Knd_ID() order by place";
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// Same query as the int overload, for REG_BAR_GR_ID values beyond Int32 range.
        /// </summary>
        public DataTable GetCxRegBarGroupByBarcode(long lisBarcode)
        {
            QueryBF query = new QueryBF();
            string sql = "select  '序号',REG_BAR_GR_ID as 实验室条码号,COM_NAMES as 条码组内容,BAR_GR_NAME as 条码组名称 , TUBE_CLOUR_TYPE_NAME as 抽血管颜色 , BAR_GR_TYPE_NAME as 条码组类型名称,NAME as 姓名 , SEX_NAME as 性别 , REG_AGE as 年龄,CCODE as 档案号 , BARCODE as 体检号  from v_cx_reg_bar_group_show where 1=1 and REG_BAR_GR_ID = " + lisBarcode + " and kind_id = Get_SysType_Item_Knd_ID() order by place";
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// Despite the method name, this filters v_cx_blood_record by BARCODE.
        /// </summary>
        public DataTable GetCxRecordByBloodRecID(string barcode, string inStr)
        {
            // No "and" precedes BARCODE here, so a non-empty inStr must end with its own connector
            // such as "... and ". With an empty inStr the SQL reads "1=1  BARCODE" and is invalid.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , CREATE_BY , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE from v_cx_blood_record where 1=1 " + inStr + " BARCODE = :barcode";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }
        /// <summary>
        /// Returns blood records whose BLOOD_TIME, read through to_date with 'yyyy-mm-dd', lies
        /// between startDate and endDate inclusive; both dates are bound as strings.
        /// </summary>
        public DataTable GetCxRecordByBloodRecID(string startDate, string endDate, string inStr)
        {
            // inStr is wrapped in "and ... and" here, so it must be a bare, non-empty condition
            // without a leading connector.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , CREATE_BY , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE from v_cx_blood_record where 1=1 and " + inStr + " and to_date(BLOOD_TIME,'yyyy-mm-dd') >= :startDate and to_date(BLOOD_TIME,'yyyy-mm-dd') <= :endDate";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("startDate", startDate, DbType.String);
            collection.Add("endDate", endDate, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }
        /// <summary>
        /// Returns every v_cx_blood_record row that passes inStr, which is appended as-is and must
        /// start with its own connector.
        /// </summary>
        public DataTable GetCxRecordAll(string inStr)
        {
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , CREATE_BY , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE from v_cx_blood_record where 1=1 " + inStr;
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 是否已有抽血记录
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="inStr"></param>
        /// <returns></returns>
        public bool IsHaveBloodRecord(string barcode, string inStr)
        {
            // inStr is followed by " and BARCODE", so it must be empty or a complete clause
            // beginning with a connector. The method returns true as soon as the view has at least
            // one matching row.
            string sql = "select  BARCODE , REG_AGE , REG_ID , BLOOD_REC_ID from v_is_have_cx_blood_record where 1=1  " + inStr + " and BARCODE = :barcode";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true when CX_LIS_BLOOD_RECORD already has a row with this lisbarcode. Both LIS
        /// insert methods use it as their duplicate guard.
        /// </summary>
        public bool IsHaveCXLISRecord(string lisBarcode)
        {
            string sql = "select lisbarcode from CX_LIS_BLOOD_RECORD where  lisbarcode = :lisBarcode";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("lisBarcode", lisBarcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否已进入候检区
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool IsHaveRegRecord(string barcode)
        {
            // The subquery must yield at most one reg_id for the barcode. If none matches, the
            // comparison never succeeds and the method returns false. Only tj_reg_time rows with
            // CHECK_STATE_ID 23 count.
            string sql = "select * from tj_reg_time where reg_id = (select reg_id from tj_regist where barcode = :barcode) and CHECK_STATE_ID = 23";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("barcode", barcode, DbType.String);
            oda.Open();
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql, collection).Tables[0];
            oda.Close();
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否已进入候检区
        /// </summary>
        /// <param name="regID"></param>
        /// <returns></returns>
        public bool IsHaveRegRecord2(int regID)
        {
            // Same check as IsHaveRegRecord, keyed directly on regID and run through QueryBF
            // instead of oda.
            string sql = "select * from tj_reg_time where reg_id = " + regID + " and CHECK_STATE_ID = 23";
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        public DataTable GetBloodRecordByCreateBy(int create_by, string inStr)
        {
            // As in GetCxRecordByBloodRecID, inStr directly precedes CREATE_BY with no connector,
            // so a non-empty inStr must end with one.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , CREATE_BY , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE from v_cx_blood_record where 1=1 " + inStr + " CREATE_BY = :create_by";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("create_by", create_by, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }
        public DataTable GetBloodRecordDetailByBarcode(string barcode, string inStr)
        {
            // Same inStr rule as GetBloodRecordByCreateBy. Rows come from v_cx_bar_group_detail,
            // which also exposes COM_NAMES.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE , CREATE_BY , COM_NAMES from v_cx_bar_group_detail where 1=1 " + inStr + " BARCODE = :barcode";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        public bool isBloodRecordByBarcode(int regId)
        {
            // Despite the name, this takes a reg_id. It is true when the registration has any
            // v_is_blood_record row whose bar group type is none of the three types returned by
            // GetBaiDaiTypeID, GetPeeTypeID and GetBianTypeID.
            string sql = "select blood_rec_id from v_is_blood_record where  1=1 and bar_gr_type_id not in(GetBaiDaiTypeID(),GetPeeTypeID(),GetBianTypeID()) and   reg_id = " + regId;
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        public bool isBloodRecordByBarcode(int regID, string inStr)
        {
            // inStr precedes " and reg_id", so it must be empty or start with a connector. The
            // result is true when any detail row exists.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE , CREATE_BY , COM_NAMES from v_cx_bar_group_detail where 1=1 " + inStr + " and reg_id =  " + regID;
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        public DataTable GetBloodRecordDetailByBloodTime()
        {
            // Unfiltered: returns every row of v_cx_bar_group_detail.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE , CREATE_BY , COM_NAMES from v_cx_bar_group_detail";
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }
        public bool isExistBarcode(string barcode)
        {
            // True when tj_regist has at least one row with this barcode.
            string sql = "select  REG_ID from tj_regist where BARCODE = :barcode";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        public int isExistBarcode2(string barcode)
        {
            string sql = "select  REG_ID from tj_regist where BARCODE = :barcode";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("barcode", barcode, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Returns the REG_ID of the first returned row, or -1 when the barcode is absent.
                // With several matching rows, the query has no ORDER BY, so which one comes first
                // is not fixed.
                return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            }
            return -1;
        }

        public DataTable GetAllRegArrangeByRecID(int blood_rec_id)
        {
            // Returns every detail row for one blood record id, bound as an Int32 parameter.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE , CREATE_BY , COM_NAMES from v_cx_bar_group_detail where BLOOD_REC_ID = :blood_rec_id";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("blood_rec_id", blood_rec_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }
        public DataTable GetCxRecordAll(string strWhere, string inStr)
        {
            // REG_BAR_GR_ID is left-padded to nine characters and the padding spaces become zeros;
            // for example 12345 becomes "000012345". Oracle's LPAD truncates longer values to nine
            // characters. inStr and then strWhere are appended in that order, each needing its own
            // leading connector.
            string sql = "select  CCODE , BARCODE ,check_in_no, NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , replace(lpad(REG_BAR_GR_ID,9),' ','0') as REG_BAR_GR_ID , BLOOD_REC_ID , CREATE_BY , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE ,COM_NAMES,BUBE_CODE from v_cx_blood_record where 1=1 " + inStr + (strWhere);
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        public DataTable GetCxLISRecordAll(string inStr)
        {
            // The columns come back under Chinese display aliases, except SIGN_ID, which keeps its
            // name.
            string sql = "select lisbarcode as 实验室条码号,datetime as 接收时间,content as 条码组内容,name as 接收姓名, " +
                    "accountcode as 接收账号,batch as 批次说明,cname as 客户姓名,csex as 抽血管颜色,cage as 条码组名称,barcode as 客户体检号,SIGN_ID " +
                    "from CX_LIS_BLOOD_RECORD where 1=1 " + inStr;
            QueryParameterCollection collection = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        public DataTable GetBloodRecordByCreateBy(int create_by, string startDate, string endDate, string inStr)
        {
            // startDate and endDate are yyyy-MM-dd strings. The start gets ' 00:00:00' and the end
            // ' 23:59:59' appended, so both whole days fall inside the window. inStr precedes "
            // and CREATE_BY" and must be empty or start with a connector.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , CREATE_BY , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE from v_cx_blood_record where 1=1 " + inStr + " and CREATE_BY = :create_by and BLOOD_TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and BLOOD_TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("create_by", create_by, DbType.Int32);
            collection.Add("startDate", startDate, DbType.String);
            collection.Add("endDate", endDate, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }
        public DataTable GetBloodRecordDetailByBloodTime(string startDate, string endDate, string inStr)
        {
            // Same whole-day window as GetBloodRecordByCreateBy. Here inStr is appended after the
            // date conditions, so it must start with its own connector; the result also carries
            // bube_code.
            string sql = "select  CCODE , BARCODE , NAME , SEX_NAME , REG_AGE , REG_ID , BAR_GR_NAME , TUBE_CLOUR_TYPE_NAME , BAR_GR_TYPE_ID , BAR_GR_TYPE_NAME , REG_BAR_GR_ID , BLOOD_REC_ID , BLOOD_TIME , IS_PRINT , PRINT_DATE , PLACE , CREATE_BY,COM_NAMES,bube_code from v_cx_bar_group_detail where 1=1 and BLOOD_TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and BLOOD_TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss') " + inStr;
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("startDate", startDate, DbType.String);
            collection.Add("endDate", endDate, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (collection.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, collection);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }
        /// <summary>
        /// Runs upd_setchouxueState with the barcode, the worker id and type. It returns an empty
        /// string on success and the raw flag code otherwise.
        /// </summary>
        public string UpDateChouxue(string barCode, int workID, int type)
        {
            string flag = "0";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("p_barcode", barCode, DbType.String);
            collection.Add("p_wkid", workID, DbType.Int32);
            collection.Add("p_type", type, DbType.Int32);
            collection.Add("p_flag", flag, DbType.String);
            collection["p_flag"].Direction = ParameterDirection.Output;
            collection["p_flag"].Size = 100;

            oda.Open();
            int count= oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_setchouxueState", collection);
            flag = (collection["p_flag"].Value).ToString();
            oda.Close();

            if (flag != "0")
            {
                return flag;
            }
            return "";
        }
        /// <summary>
        /// 插入尿便登记阶段
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="typeID"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void InsertNiaoBianToRegTime(string barcode, int typeID, ref string errString, int workID)
        {
            // The registration is resolved from the barcode first, and the new tj_reg_time row is
            // written through Tj_reg_timeBF.Insert, which fills errString on failure.
            int regID = query.GetRegIDByBarcode(barcode);
            // checkID defaults to 60. A typeID equal to niao gives 58, one equal to bian gives 59,
            // and any other typeID keeps 60. niao is tested first, so it wins if both IDs are
            // equal.
            int checkID = 60;
            if (typeID == niao)
            {
                checkID = 58;
            }
            else if (typeID == bian)
            {
                checkID = 59;
            }
            Tj_reg_timeBE bean = new Tj_reg_timeBE();
            bean.Reg_id = regID;
            bean.Check_state_id = checkID;
            bean.Create_by = workID;
            Tj_reg_timeBF timeBF = new Tj_reg_timeBF();
            timeBF.Insert(bean, ref errString, workID);
        }
        /// <summary>
        /// 是否有此组合号
        /// </summary>
        /// <param name="REG_BAR_GR_ID"></param>
        /// <returns></returns>
        public bool isREG_BAR_GR_IDSaved(int REG_BAR_GR_ID)
        {
            // True when cx_blood_record holds at least one record for this REG_BAR_GR_ID;
            // isHasBloodRecorder runs the same count.
            string sql = "select count(blood_rec_id) from cx_blood_record where reg_bar_gr_id =  " + REG_BAR_GR_ID;
            int count = query.GetInt(sql);
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        public string GetTubeBarByBloodBar(int blood_bar)
        {
            // Returns the bube_bar mapped to this blood_bar, as the string QueryBF.GetScalar
            // produces.
            string sql = "select bube_bar from cx_blood_bar_bube_bar where blood_bar = " + blood_bar;
            return query.GetScalar(sql);
        }

        public string GetBarcodeByBloodBar(int blood_bar)
        {
            // Despite the parameter name, this matches the bube_bar column, not blood_bar, and
            // returns the joined registration's barcode.
            string sql = "select m.barcode from tj_regist m,cx_blood_bar_bube_bar t where t.reg_id=m.reg_id and bube_bar = " + blood_bar;
            return query.GetScalar(sql);
        }
        public string GetBarcode_ByBloodBar(string blood_bar)
        {
            string sql = "select m.barcode from tj_regist m,cx_blood_bar_bube_bar t where t.reg_id=m.reg_id and bube_bar = :blood_bar";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("blood_bar", blood_bar, DbType.String);
            oda.Open();
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql, collection).Tables[0];
            oda.Close();
            // Only the first row is used; an empty result or a NULL barcode both yield an empty
            // string.
            if (dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value)
            {
                return dt.Rows[0][0].ToString();
            }
            return "";
        }

        /// <summary>
        /// 是否有的条码信息
        /// </summary>
        /// <param name="blood_bar"></param>
        /// <returns></returns>
        public bool isHasRecorder(int blood_bar)
        {
            // False only when cx_blood_bar_bube_bar has no row for this blood_bar.
            string sql = "select count(BLOOD_BAR_BUBE_BAR_ID) from cx_blood_bar_bube_bar where blood_bar = " + blood_bar;
            int count = query.GetInt(sql);
            if (count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否有的抽血信息
        /// </summary>
        /// <param name="blood_bar"></param>
        /// <returns></returns>
        public bool isHasBloodRecorder(int blood_bar)
        {
            // Counts blood records whose reg_bar_gr_id equals blood_bar and returns false only
            // when the count is zero.
            string sql = "select count(blood_rec_id) from cx_blood_record t where reg_bar_gr_id= " + blood_bar;
            int count = query.GetInt(sql);
            if (count == 0)
            {
                return false;
            }
            return true;
        }

        public bool upDateCheckState(string barcode)
        {
            // Sets check_state_id to 3 for the barcode.
            string sql = "update tj_regist set check_state_id = 3 where barcode = :barcode";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("barcode", barcode, DbType.String);
            oda.Open();
            int rlt = oda.ExecuteNonQuery(CommandType.Text, sql, collection);
            oda.Close();
            // The method returns true only when exactly one row changed. If zero rows match, or
            // several do (and are all updated), it returns false.
            if (rlt == 1)
            {
                return true;

            }
            return false;

        }
        public DataTable GetTube(string strWhere, string inStr)
        {
            // Groups by bar group name and tube colour, giving a row count and SUM(memo), so memo
            // values must be convertible to numbers. strWhere is placed directly before "group
            // by", so a non-empty strWhere must end with a space.
            string sql = "select BAR_GR_NAME as 条码组名称,TUBE_CLOUR_TYPE_NAME as 管型颜色,count(bar_gr_name)as 个数,sum(memo) as 合计 from v_cx_blood_record where "
                      + " 1=1 " + inStr + (strWhere) + "group by BAR_GR_NAME,TUBE_CLOUR_TYPE_NAME";

            return query.GetTable(sql);

        }
        public DataTable GetCxqkByDate(string startDate, string endDate)
        {
            // Lists barcode rows, excluding bar_gr_type_id 43, for registrations that have a
            // tj_reg_time entry with check_state_id 1 inside the inclusive whole-day window from
            // startDate to endDate.
            string sql = "select " +
                       " REG_BAR_GR_ID as 条码号," +
                       "ccode as 档案号 ,BARCODE as 预约编号 ,check_in_no as 检查序号,NAME 姓名 ,SEX_NAME as 性别, REG_AGE 年龄 , GROUP_NAME 团体名称 ,COM_NAMES 条码内容 " +
                        " from v_barcode_show where " +
                        " reg_id in (select reg_id from tj_reg_time m where TIME >= to_date(:startDate || ' 00:00:00','yyyy-MM-dd hh24:mi:ss') and TIME <= to_date(:endDate || ' 23:59:59','yyyy-MM-dd hh24:mi:ss')  and m.check_state_id = 1 )" +
                      " and bar_gr_type_id <> 43";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("startDate", startDate, DbType.String);
            collection.Add("endDate", endDate, DbType.String);
            oda.Open();
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql, collection).Tables[0];
            oda.Close();
            return dt;
        }
        public bool IsExtisBatchToday(string strBatch)
        {
            bool bResult = false;
            // Counts LIS records with this batch whose datetime falls on the database's current
            // calendar day; both sides are formatted as yyyy-MM-dd, so the time of day is ignored.
            string sql = " select count(cx_lis_id) from CX_LIS_BLOOD_RECORD t where t.batch=:batch and to_char(t.datetime,'yyyy-MM-dd')=to_char(sysdate,'yyyy-MM-dd') ";
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("batch", strBatch, DbType.String);
            // Opens only when closed, unlike the other methods, which call Open unconditionally.
            if (oda.IsClosed)
            {
                oda.Open();
            }
            try
            {
                string tmpStr = oda.ExecuteDataset(CommandType.Text, sql, collection).Tables[0].Rows[0][0].ToString().Trim();
                if (tmpStr != "0")
                {
                    bResult = true;
                }
            }
            catch (Exception e)
            {
                // Any failure reaches the caller as a plain Exception carrying only the original
                // message.
                throw new Exception(e.Message);
            }
            finally
            {
                // The finally block closes the connection on both success and failure.
                oda.Close();
            }
            return bResult;
        }


        /// <summary>
        /// 批次签名查询
        /// </summary>
        /// <param name="signId"></param>
        /// <returns></returns>
        public DataTable GetSignById(int signId)
        {
            // Reads sign1 and sign2 from cx_lis_blood_record_main for one blood_record_main_id;
            // signId is formatted into the SQL text, and this ExecuteDataset overload is called
            // without an explicit Open.
            string sql =string.Format(" select sign1,sign2 from cx_lis_blood_record_main t where t.blood_record_main_id={0} ",signId );
            return oda.ExecuteDataset(sql).Tables[0];
        }


    }
}
