/*
 * Keeps the fw_crersttype rows and gives generic queries over result tables named by the caller.
 * Insert, UpDate and Delete pass bean fields to stored procedures and turn a non-"0" p_flag output
 * into an errString message through ErrorBF, in the same way as the result classes. The readers
 * build select text from fixed columns, caller table names and values, run it on the shared data
 * access object and return the first table. RetureServerTable picks rows with ISDISPOSE=0 and
 * UpdateISDISPOSE sets ISDISPOSE to 1, so rows marked by the second no longer come back from the
 * first for the same table and type.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Unlike the result classes, this class derives from nothing shown and has its own
    /// non-override methods taking a Fw_crersttypeBE.
    /// </summary>
    public class Fw_crersttypeBF
    {
        /// <summary>
        /// One data access object per instance, used by every write and read below.
        /// </summary>
        OracleDataAccess oda;

        public Fw_crersttypeBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 新增Fw_crersttype
        /// </summary>
        public void Insert(Fw_crersttypeBE bean, ref string errString,int workID)
        {
            // "0" is the success code; the procedure overwrites it through the output parameter.
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            // Insert sends 25 fields and no id; UpDate sends the same 25 plus p_creresttype_id
            // first.
            paras.Add("p_creresttype_name", bean.Creresttype_name, DbType.String);
            paras.Add("p_typetoviewname", bean.Typetoviewname, DbType.String);
            paras.Add("p_crerstfidname", bean.Crerstfidname, DbType.String);
            paras.Add("p_decondfield", bean.Decondfield, DbType.String);
            paras.Add("p_condfidbarcode", bean.Condfidbarcode, DbType.String);
            paras.Add("p_condfidcid", bean.Condfidcid, DbType.String);
            paras.Add("p_condfidgrpcode", bean.Condfidgrpcode, DbType.String);
            paras.Add("p_condfidempcode", bean.Condfidempcode, DbType.String);
            paras.Add("p_selectfid1", bean.Selectfid1, DbType.String);
            paras.Add("p_selectfid2", bean.Selectfid2, DbType.String);
            paras.Add("p_selectfid3", bean.Selectfid3, DbType.String);
            paras.Add("p_selectfid4", bean.Selectfid4, DbType.String);
            // The two counts and flags here go as Int32; every other field goes as a string.
            paras.Add("p_autodelrcdnums", bean.Autodelrcdnums, DbType.Int32);
            paras.Add("p_isusereflect", bean.Isusereflect, DbType.Int32);
            paras.Add("p_dllname", bean.Dllname, DbType.String);
            paras.Add("p_functionname", bean.Functionname, DbType.String);
            paras.Add("p_parameter1", bean.Parameter1, DbType.String);
            paras.Add("p_parameter2", bean.Parameter2, DbType.String);
            paras.Add("p_parameter3", bean.Parameter3, DbType.String);
            paras.Add("p_parameter4", bean.Parameter4, DbType.String);
            paras.Add("p_defaultsplit", bean.Defaultsplit, DbType.String);
            paras.Add("p_extendfid1", bean.Extendfid1, DbType.String);
            paras.Add("p_extendfid2", bean.Extendfid2, DbType.String);
            paras.Add("p_extendfid3", bean.Extendfid3, DbType.String);
            paras.Add("p_extendfid4", bean.Extendfid4, DbType.String);
            // Output parameter with room for 100 characters, read back once the procedure has run.
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_crersttype", paras);
            // Taken after ExecuteNonQuery and before Close, while the parameter holds the
            // procedure's value.
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // When the flag is "0" errString is not touched; otherwise ErrorBF writes the message
            // for this code and workID.
            if (flag != "0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
               
            }
        }

        /// <summary>
        /// 更新Fw_crersttype
        /// </summary>
        public void UpDate(Fw_crersttypeBE bean,ref string errString ,int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            // The id picks the row; all other fields replace its stored values.
            paras.Add("p_creresttype_id", bean.Creresttype_id, DbType.Int32);
            paras.Add("p_creresttype_name", bean.Creresttype_name, DbType.String);
            paras.Add("p_typetoviewname", bean.Typetoviewname, DbType.String);
            paras.Add("p_crerstfidname", bean.Crerstfidname, DbType.String);
            paras.Add("p_decondfield", bean.Decondfield, DbType.String);
            paras.Add("p_condfidbarcode", bean.Condfidbarcode, DbType.String);
            paras.Add("p_condfidcid", bean.Condfidcid, DbType.String);
            paras.Add("p_condfidgrpcode", bean.Condfidgrpcode, DbType.String);
            paras.Add("p_condfidempcode", bean.Condfidempcode, DbType.String);
            paras.Add("p_selectfid1", bean.Selectfid1, DbType.String);
            paras.Add("p_selectfid2", bean.Selectfid2, DbType.String);
            paras.Add("p_selectfid3", bean.Selectfid3, DbType.String);
            paras.Add("p_selectfid4", bean.Selectfid4, DbType.String);
            paras.Add("p_autodelrcdnums", bean.Autodelrcdnums, DbType.Int32);
            paras.Add("p_isusereflect", bean.Isusereflect, DbType.Int32);
            paras.Add("p_dllname", bean.Dllname, DbType.String);
            paras.Add("p_functionname", bean.Functionname, DbType.String);
            paras.Add("p_parameter1", bean.Parameter1, DbType.String);
            paras.Add("p_parameter2", bean.Parameter2, DbType.String);
            paras.Add("p_parameter3", bean.Parameter3, DbType.String);
            paras.Add("p_parameter4", bean.Parameter4, DbType.String);
            paras.Add("p_defaultsplit", bean.Defaultsplit, DbType.String);
            paras.Add("p_extendfid1", bean.Extendfid1, DbType.String);
            paras.Add("p_extendfid2", bean.Extendfid2, DbType.String);
            paras.Add("p_extendfid3", bean.Extendfid3, DbType.String);
            paras.Add("p_extendfid4", bean.Extendfid4, DbType.String);
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_crersttype", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
                
            }
        }

        /// <summary>
        /// 删除Fw_crersttype
        /// </summary>
        public void Delete(Fw_crersttypeBE bean, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection paras = new QueryParameterCollection();
            // Only the type id is needed to remove the row.
            paras.Add("p_creresttype_id", bean.Creresttype_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int rows = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_crersttype", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF eBF = new ErrorBF();
                eBF.GetErrStrByCode(flag.ToString(),ref errString,workID);
                
            }
        }

        public DataTable GetAll()
        {
            // Reads the base table with no filter, so every type row is returned.
            string sql = "select  CRERESTTYPE_ID , CRERESTTYPE_NAME , TYPETOVIEWNAME , CRERSTFIDNAME , DECONDFIELD , CONDFIDBARCODE , CONDFIDCID , CONDFIDGRPCODE , CONDFIDEMPCODE , SELECTFID1 , SELECTFID2 , SELECTFID3 , SELECTFID4 , AUTODELRCDNUMS , ISUSEREFLECT , DLLNAME , FUNCTIONNAME , PARAMETER1 , PARAMETER2 , PARAMETER3 , PARAMETER4 , DEFAULTSPLIT , EXTENDFID1 , EXTENDFID2 , EXTENDFID3 , EXTENDFID4 from fw_crersttype";
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }

        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        public DataTable GetDateByID(int creresttype_id)
        {
            // The id is appended as a number, e.g. 3 gives "where CRERESTTYPE_ID = 3".
            string sql = "select  CRERESTTYPE_ID , CRERESTTYPE_NAME , TYPETOVIEWNAME , CRERSTFIDNAME , DECONDFIELD , CONDFIDBARCODE , CONDFIDCID , CONDFIDGRPCODE , CONDFIDEMPCODE , SELECTFID1 , SELECTFID2 , SELECTFID3 , SELECTFID4 , AUTODELRCDNUMS , ISUSEREFLECT , DLLNAME , FUNCTIONNAME , PARAMETER1 , PARAMETER2 , PARAMETER3 , PARAMETER4 , DEFAULTSPLIT , EXTENDFID1 , EXTENDFID2 , EXTENDFID3 , EXTENDFID4 from fw_crersttype " +
                "where CRERESTTYPE_ID = " + creresttype_id;
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }

        public DataTable GetDateByBody_Id(int body_id)
        {
            // Reads the view Vfw_crersttype instead of the table and filters on its BODY_ID
            // column.
            string sql = "select  CRERESTTYPE_ID , CRERESTTYPE_NAME , TYPETOVIEWNAME , CRERSTFIDNAME , DECONDFIELD , CONDFIDBARCODE , CONDFIDCID , CONDFIDGRPCODE , CONDFIDEMPCODE , SELECTFID1 , SELECTFID2 , SELECTFID3 , SELECTFID4 , AUTODELRCDNUMS , ISUSEREFLECT , DLLNAME , FUNCTIONNAME , PARAMETER1 , PARAMETER2 , PARAMETER3 , PARAMETER4 , DEFAULTSPLIT , EXTENDFID1 , EXTENDFID2 , EXTENDFID3 , EXTENDFID4 from Vfw_crersttype where BODY_ID = " + body_id;
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }

        /// <summary>
        /// Runs the given text exactly as passed and returns the first result table; the text must
        /// be a complete select.
        /// </summary>
        public DataTable GetDataBySql(string sql)
        {
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }

        public DataTable IsExitsList(string tableName, string filedName, string filedValue, int creresttype_id)
        {
            // Table and column names go in unquoted, while the value is trimmed and has each
            // single quote doubled to stay inside the SQL string literal, e.g. a'b followed by a
            // space becomes 'a''b'. A table with rows means a match exists for this type.
            string sql = " select *  from " + tableName + " where CRERESTTYPE_ID = " + creresttype_id + " and " + filedName + " = '" + filedValue.Trim().Replace("'", "''") + "' ";
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }

        public string GetCreateTime(string tableName, int creresttype_id)
        {
            string createTime = "";
            // Oracle's rownum=1 limits the result to at most one row, so only a single Create_Time
            // for this type is read.
            string sql = " select  Create_Time from " + tableName + "  where  CRERESTTYPE_ID =" + creresttype_id + " and rownum=1 ";
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);

            // When no row matches the method returns an empty string, never null.
            if (tDataSet.Tables[0].Rows.Count != 0)
            {
                createTime = tDataSet.Tables[0].Rows[0][0].ToString();
            }
            return createTime;
        }

        //查询未处理的数据
        public DataTable RetureServerTable(string tableName, int creresttype_id)
        {
            // Rows with ISDISPOSE=0 are the ones UpdateISDISPOSE has not yet marked as 1.
            string sql = " select * from " + tableName + " where ISDISPOSE=0 and creresttype_id= " + creresttype_id ;
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }

        //查询指定条码号的数据
        public DataTable RetureServerTableCID(string tableName, int creresttype_id, string cid)
        {
            // The CID value is trimmed and single quotes are doubled before being placed inside
            // quotes.
            string sql = " select * from " + tableName + " where creresttype_id= " + creresttype_id + " and CID='" + cid.Trim().Replace("'", "''") + "'";
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }
        
        //查询指定条码组号的数据
        public DataTable RetureServerTableGroupID(string tableName, int creresttype_id, string group_id)
        {
            // Same quoting as the CID query, applied to the GROUPCODE value.
            string sql = " select * from " + tableName + " where creresttype_id= " + creresttype_id + " and GROUPCODE='" + group_id.Trim().Replace("'", "''") + "'";
            DataSet tDataSet = new DataSet();
            tDataSet = oda.ExecuteDataset(CommandType.Text, sql);
            return tDataSet.Tables[0];
        }

        public bool UpdateISDISPOSE(string tableName, string colName, int value)
        {
            // Builds text such as "update T set ISDISPOSE = 1 where ID = 7", where the column name
            // comes from the caller and the value is an integer.
            string sql = " update " + tableName + " set ISDISPOSE = 1 " +//更新为1表示已处理
                        " where " + colName + " = " + value + "";
            oda.Open();
            // Returns the number of rows changed by the update.
            int flag = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed; zero rows or several rows both give false,
            // though any rows changed stay updated.
            if (flag == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



    }
}
