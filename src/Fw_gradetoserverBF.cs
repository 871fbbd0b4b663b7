/*
 * Keeps the body_id items tied to each client class in rows keyed by gradesvr_id, each with isuse
 * and isdefault flags. Insert, UpDate and Delete pass bean fields to ins_, upd_ and
 * del_fw_gradetoserver on the instance's one OracleDataAccess, opening it just before each call
 * and closing it just after. Their only result is a p_flag output: "0" means success, and any
 * other code goes with workID to ErrorBF, which receives errString by ref. Reads select from
 * VFW_GradeToServer, which adds CLASS_NAME and BODY_NAME to the ids.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_gradetoserverBF
    {
        /// <summary>
        /// Created in the constructor and reused by all methods; the writes open and close it
        /// around each call.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_gradetoserverBF()
        {
            oda = new OracleDataAccess();
        }

        #region 数据插入

        /// <summary>
        /// No gradesvr_id is sent; Client_class_id, Body_id, Isuse and Isdefault go in as Int32.
        /// Here p_isuse is added before p_isdefault, the reverse of the customer and group link
        /// classes.
        /// </summary>
        public void Insert(Fw_gradetoserverBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            ParaCollection.Add("p_body_id", bean.Body_id, DbType.Int32);
            ParaCollection.Add("p_isuse", bean.Isuse, DbType.Int32);
            ParaCollection.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            // An output whose initial "0" is replaced by the procedure's code; Size 100 reserves
            // room for the returned string.
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_gradetoserver", ParaCollection);

            // The output is read before Close, while the connection used by the call is still
            // open.
            _returnCode = ParaCollection["p_flag"].Value.ToString();
            oda.Close();
            // Any code but "0" is a failure; ErrorBF gets the code and workID and can write
            // errString through ref.
            if (_returnCode != "0")
            {
                ErrorBF efb = new ErrorBF();
                efb.GetErrStrByCode(_returnCode.ToString(), ref errString, workID);
            }
        }
        #endregion
        #region--数据更新 
        /// <summary>
        /// Same flow as Insert, with bean.Gradesvr_id sent first to choose the row to change.
        /// </summary>
        public void UpDate(Fw_gradetoserverBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_gradesvr_id", bean.Gradesvr_id, DbType.Int32);
            ParaCollection.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            ParaCollection.Add("p_body_id", bean.Body_id, DbType.Int32);
            ParaCollection.Add("p_isuse", bean.Isuse, DbType.Int32);
            ParaCollection.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_gradetoserver", ParaCollection);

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
        /// Only Gradesvr_id is taken from bean; the remaining fields play no part.
        /// </summary>
        public void Delete(Fw_gradetoserverBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_gradesvr_id", bean.Gradesvr_id, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_gradetoserver", ParaCollection);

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
            // Each row joins the ids with their names; an empty view gives a table with no rows.
            string sql = @" select GRADESVR_ID, CLIENT_CLASS_ID,CLASS_NAME,BODY_ID,BODY_NAME,ISUSE,ISDEFAULT from VFW_GradeToServer ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int gradesvr_id)
        {
            // For example, 12 becomes "where GRADESVR_ID = 12". No match returns an empty table.
            string sql = @" select GRADESVR_ID, CLIENT_CLASS_ID,CLASS_NAME,BODY_ID,BODY_NAME,ISUSE,ISDEFAULT from VFW_GradeToServer where GRADESVR_ID = " + gradesvr_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDataByClentClass_Id(int clent_class_id)
        {
            // Returns every item linked to one client class, zero rows when the class has none.
            string sql = @" select GRADESVR_ID, CLIENT_CLASS_ID,CLASS_NAME,BODY_ID,BODY_NAME,ISUSE,ISDEFAULT from VFW_GradeToServer  where CLIENT_CLASS_ID = " + clent_class_id + " ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }



        #endregion
    }
}
