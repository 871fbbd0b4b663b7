/*
 * Reads and writes the bb_datasheet_lst table. Insert, UpDate and Delete copy fields of a
 * Bb_datasheet_lstBE into the stored procedures ins_, upd_ and del_bb_datasheet_lst, and the four
 * readers each run a plain SELECT on the table or one of its views and return the first DataTable.
 * All three writers follow one pattern. An output parameter p_flag starts as "0" and the procedure
 * writes its own code back into it. Any other code is turned into a message in errString by
 * ErrorBF.GetErrStrByCode. Every method uses the one OracleDataAccess made in the constructor:
 * writers open and close it around their call, and readers call ExecuteDataset without opening it.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// 知识库
    /// </summary>
    public class Bb_datasheet_lstBF
    {
        /// <summary>
        /// Shared by all methods of this instance. Only the three writers call Open and Close on
        /// it.
        /// </summary>
        private OracleDataAccess oda;
        public Bb_datasheet_lstBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void Insert(Bb_datasheet_lstBE bean, ref string errString, int workID)
        {
            // "0" is the success value. The procedure's output replaces it, and only a different
            // result reaches ErrorBF.
            String p_flag = "0";

            QueryParameterCollection paras = new QueryParameterCollection();

            // Insert sends only these nine parameters and no datasheet id, place or times, so
            // those columns get whatever values the procedure gives them.
            paras.Add("p_datasheet_type_id", bean.Datasheet_type_id, DbType.Int32);
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_datasheet_name", bean.Datasheet_name, DbType.String);
            paras.Add("p_url", bean.Url, DbType.String);
            paras.Add("p_test_url", bean.Test_url, DbType.String);
            paras.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_flag", p_flag, DbType.String);
            // Marked as output with Size 100 so the procedure can write a code of up to 100
            // characters back into this parameter.
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();

            int v = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_bb_datasheet_lst", paras);
            // Read after the call and before Close. The row count in v is never checked, so
            // success is judged only by this flag.
            p_flag = paras["p_flag"].Value.ToString();
            oda.Close();

            // Any code other than "0" is sent to GetErrStrByCode, which sets errString by
            // reference; on success errString keeps the value the caller passed in.
            if (p_flag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void UpDate(Bb_datasheet_lstBE bean, ref string errString, int workID)
        {
            // Works like Insert, but also sends the row id to locate the row, modify_by instead of
            // create_by, and the caller's Place and Modify_time.
            String p_flag = "0";

            QueryParameterCollection paras = new QueryParameterCollection();

            paras.Add("p_datasheet_id", bean.Datasheet_id, DbType.Int32);
            paras.Add("p_datasheet_type_id", bean.Datasheet_type_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_datasheet_name", bean.Datasheet_name, DbType.String);
            paras.Add("p_url", bean.Url, DbType.String);
            paras.Add("p_test_url", bean.Test_url, DbType.String);
            paras.Add("p_use_flag", bean.Use_flag, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_place", bean.Place, DbType.Int32);
            paras.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            paras.Add("p_flag", p_flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();

            int v = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_bb_datasheet_lst", paras);
            p_flag = paras["p_flag"].Value.ToString();
            oda.Close();

            if (p_flag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void Delete(Bb_datasheet_lstBE bean, ref string errString, int workID)
        {
            String p_flag = "0";

            QueryParameterCollection paras = new QueryParameterCollection();

            // Only Datasheet_id is taken from bean; the bean's other fields do not affect the
            // delete.
            paras.Add("p_datasheet_id", bean.Datasheet_id, DbType.Int32);
            paras.Add("p_flag", p_flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();

            int v = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_bb_datasheet_lst", paras);
            p_flag = paras["p_flag"].Value.ToString();
            oda.Close();

            if (p_flag != "0")
            {
                ErrorBF errorBF = new ErrorBF();
                errorBF.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// Returns every row of the base table with no filter and no ORDER BY, so row order is left
        /// to the database.
        /// </summary>
        public DataTable GetAll()
        {
            string sql = @"select  DATASHEET_ID , DATASHEET_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , DATASHEET_NAME , URL , TEST_URL , USE_FLAG , MEMO , PLACE , CREATE_TIME , MODIFY_TIME from bb_datasheet_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);

            return ds.Tables[0];
        }

        /// <summary>
        /// 增加通过查询视图显示(带类型名称)
        /// </summary>
        /// <returns>知识库集合</returns>
        public DataTable GetAllByView()
        {
            // Reads the view instead of the table so each row also carries datasheet_type_Name for
            // display next to the type id.
            string sql = @"select datasheet_id,create_by ,Modify_by,
                use_state_id,datasheet_type_id,datasheet_name,datasheet_type_Name,
                memo,place,url,test_url,use_flag,create_time,modify_time
                from view_bb_datasheet_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);

            return ds.Tables[0];
        }

        /// <summary>
        /// 通过ID
        /// </summary>
        /// <param name="datasheet_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int datasheet_id)
        {
            // The int id is appended to the text, so id 7 gives "where DATASHEET_ID = 7". An id
            // that matches nothing returns an empty table, not null.
            string sql = @"select  DATASHEET_ID , DATASHEET_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , DATASHEET_NAME , URL , TEST_URL , USE_FLAG , MEMO , PLACE , CREATE_TIME , MODIFY_TIME from bb_datasheet_lst where DATASHEET_ID = " + datasheet_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllBySheetType()
        {

             // Returns all columns the father view defines, so callers must rely on the view's
             // column names.
             string sql = @"select * from view_bb_datasheet_lst_father";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);

            return ds.Tables[0];
        }

    }
}
