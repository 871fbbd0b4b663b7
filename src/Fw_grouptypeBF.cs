/*
 * Maintains fw_grouptype rows (name, isshow, place, isdel, use_flag and creator and modifier ids)
 * through ins_, upd_ and del_fw_grouptype. It reads them back with SELECTs that return only rows
 * where ISShow=1 and Use_Flag=1. The three writes share one OracleDataAccess per instance, open it
 * just before the procedure and close it after, and then check the p_flag output. "0" is success;
 * any other code goes with workID to ErrorBF, which gets errString by ref.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_grouptypeBF
    {
        /// <summary>
        /// One connection wrapper per instance, reused by the writes and the reads.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_grouptypeBF()
        {
            oda = new OracleDataAccess();
        }

        #region 数据插入

        /// <summary>
        /// Sends Create_by_id but neither Place nor Modify_by_id; what those columns hold on a new
        /// row is decided by ins_fw_grouptype.
        /// </summary>
        public void Insert(Fw_grouptypeBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_grouptype_name", bean.Grouptype_name, DbType.String);
            ParaCollection.Add("p_isshow", bean.Isshow, DbType.Int32);
            ParaCollection.Add("p_isdel", bean.Isdel, DbType.Int32);
            ParaCollection.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            ParaCollection.Add("p_create_by_id", bean.Create_by_id, DbType.Int32);
            // An output whose initial "0" is replaced by the procedure; Size 100 reserves space
            // for the returned string.
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_grouptype", ParaCollection);

            _returnCode = ParaCollection["p_flag"].Value.ToString();
            oda.Close();
            // A non-"0" flag is a failure, and errString can be rewritten by ErrorBF through ref.
            if (_returnCode != "0")
            {
                ErrorBF efb = new ErrorBF();
                efb.GetErrStrByCode(_returnCode.ToString(), ref errString, workID);
            }
        }
        #endregion
        #region--数据更新 
        /// <summary>
        /// Grouptype_id picks the row. Place and Modify_by_id are added here, but Create_by_id is
        /// not, so the creator sent by Insert is not sent again.
        /// </summary>
        public void UpDate(Fw_grouptypeBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_grouptype_id", bean.Grouptype_id, DbType.Int32);
            ParaCollection.Add("p_grouptype_name", bean.Grouptype_name, DbType.String);
            ParaCollection.Add("p_isshow", bean.Isshow, DbType.Int32);
            ParaCollection.Add("p_place", bean.Place, DbType.Int32);
            ParaCollection.Add("p_isdel", bean.Isdel, DbType.Int32);
            ParaCollection.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            ParaCollection.Add("p_modify_by_id", bean.Modify_by_id, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_grouptype", ParaCollection);

            _returnCode = ParaCollection["p_flag"].Value.ToString();
            oda.Close();
            if (_returnCode != "0")
            {
                ErrorBF efb = new ErrorBF();
                efb.GetErrStrByCode(_returnCode.ToString(), ref errString, workID);
            }
        }

        #endregion

        #region 数据删除
        /// <summary>
        /// Only Grouptype_id is read from bean; failure is reported as in Insert.
        /// </summary>
        public void Delete(Fw_grouptypeBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_grouptype_id", bean.Grouptype_id, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_grouptype", ParaCollection);

            _returnCode = ParaCollection["p_flag"].Value.ToString();
            oda.Close();
            if (_returnCode != "0")
            {
                ErrorBF efb = new ErrorBF();
                efb.GetErrStrByCode(_returnCode.ToString(), ref errString, workID);
            }
        }
        #endregion
        #region 自定义方法
        public DataTable GetAll()
        {
            // A row with ISShow=0 or Use_Flag=0 is not returned. ISDEL is selected but not
            // filtered on, so a row with ISDEL set still appears when both other flags are 1.
            string sql = @" select  GROUPTYPE_ID , GROUPTYPE_NAME , ISSHOW , PLACE , ISDEL , USE_FLAG , CREATE_BY_ID , MODIFY_BY_ID , CREATE_TIME , MODIFY_TIME from fw_grouptype  where ISShow=1 and Use_Flag=1 ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int grouptype_id)
        {
            // The same filter applies here: for an existing type with Use_Flag=0, such as id 4,
            // this returns an empty table, just as an unknown id would.
            string sql = @"select  GROUPTYPE_ID , GROUPTYPE_NAME , ISSHOW , PLACE , ISDEL , USE_FLAG , CREATE_BY_ID , MODIFY_BY_ID , CREATE_TIME , MODIFY_TIME from fw_grouptype where ISShow=1 and Use_Flag=1 and  GROUPTYPE_ID = " + grouptype_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion
    }
}
