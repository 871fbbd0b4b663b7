/*
 * Keeps links between a customer id (cid) and a body_id item, each carrying isdefault and isuse
 * flags. Insert, UpDate and Delete go through the ins_, upd_ and del_fw_custosrvbody procedures,
 * and the reads select from the VFW_CusToSrvBody view. Every method uses the one OracleDataAccess
 * created with the object, and each write opens it just before its call and closes it right after.
 * The three procedure-based writes report failure only through errString: a p_flag output other
 * than "0" is handed to ErrorBF. UpdateFinish and DeleteBySerBody_Id run direct SQL against the
 * table instead and answer with a bool.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_custosrvbodyBF
    {
        /// <summary>
        /// Created once per object and reused by every method below; the write methods open it
        /// before executing and close it afterwards.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_custosrvbodyBF()
        {
            oda = new OracleDataAccess();
        }

        #region 数据插入

        /// <summary>
        /// Sends bean.Cid, Body_id, Isdefault and Isuse as Int32; Custosrvbody_id is not sent. When
        /// p_flag comes back "0", errString is left as the caller passed it.
        /// </summary>
        public void Insert(Fw_custosrvbodyBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_cid", bean.Cid, DbType.Int32);
            ParaCollection.Add("p_body_id", bean.Body_id, DbType.Int32);
            ParaCollection.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            ParaCollection.Add("p_isuse", bean.Isuse, DbType.Int32);
            // p_flag starts as "0" but is an output, so the procedure's value replaces it. Size
            // 100 reserves room for the returned string, which an output string parameter needs.
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_custosrvbody", ParaCollection);

            // The output is read before Close, while the command's connection is still open.
            _returnCode = ParaCollection["p_flag"].Value.ToString();
            oda.Close();
            // Any code other than "0" counts as failure. For example, a flag of "3" is passed with
            // workID to GetErrStrByCode, which takes errString by ref and so can overwrite the
            // caller's string.
            if (_returnCode != "0")
            {
                ErrorBF efb = new ErrorBF();
                efb.GetErrStrByCode(_returnCode.ToString(), ref errString, workID);
            }
        }
        #endregion
        #region--数据更新 
        /// <summary>
        /// Follows the same flow as Insert, but the row is picked by bean.Custosrvbody_id and all
        /// four column values are sent with it.
        /// </summary>
        public void UpDate(Fw_custosrvbodyBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_custosrvbody_id", bean.Custosrvbody_id, DbType.Int32);
            ParaCollection.Add("p_cid", bean.Cid, DbType.Int32);
            ParaCollection.Add("p_body_id", bean.Body_id, DbType.Int32);
            ParaCollection.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            ParaCollection.Add("p_isuse", bean.Isuse, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_custosrvbody", ParaCollection);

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
        /// Only Custosrvbody_id is read from bean. Failure is reported the same way as in Insert.
        /// </summary>
        public void Delete(Fw_custosrvbodyBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_custosrvbody_id", bean.Custosrvbody_id, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_custosrvbody", ParaCollection);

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
        /// <summary>
        /// Returns the first table of the result, with the seven listed columns.
        /// </summary>
        public DataTable GetAll()
        {
            string sql = @" select CUSTOSRVBODY_ID,BODY_ID,BODY_NAME,CID,NAME,ISDEFAULT,ISUSE from VFW_CusToSrvBody ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int custosrvbody_id)
        {
            // The int is placed straight into the SQL text, so 17 yields "where CUSTOSRVBODY_ID =
            // 17". No match gives a table with no rows.
            string sql = @" select CUSTOSRVBODY_ID,BODY_ID,BODY_NAME,CID,NAME,ISDEFAULT,ISUSE from VFW_CusToSrvBody where CUSTOSRVBODY_ID = " + custosrvbody_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }


        /// <summary>
        /// Gives zero or more rows, one for each body_id linked to that customer in the view.
        /// </summary>
        public DataTable GetDateByCid(int cid)
        {
            string sql = @" select CUSTOSRVBODY_ID,BODY_ID,BODY_NAME,CID,NAME,ISDEFAULT,ISUSE from VFW_CusToSrvBody where CID = " + cid + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByBody_Id(int body_id)
        {
            string sql = @" select CUSTOSRVBODY_ID,BODY_ID,BODY_NAME,CID,NAME,ISDEFAULT,ISUSE from VFW_CusToSrvBody where BODY_ID = " + body_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
      
        /// <summary>
        /// 标记体检完成
        /// </summary>
        /// <param name="cid">客户id</param>
        /// <param name="body_id">体检项目ID</param>
        public bool UpdateFinish(int cid, int body_id)
        {
            // Updates the FW_CusToSrvBody table directly, not the view, and is true only when
            // exactly one row changed. If cid 5 has two rows for body_id 9, both get isuse=1, but
            // result is 2 and the method returns false. No matching row also returns false.
            string sql = @" update FW_CusToSrvBody set isuse=1 where cid=" +cid + " and body_id = "+body_id+@"  ";
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (result == 1)
            { return true; }
            else { return false; }
        }


        /// <summary>
        /// Removes every customer link to the item. The result is true when at least one row was
        /// deleted, and false when none was.
        /// </summary>
        public bool DeleteBySerBody_Id(int serBody_id)
        {
            // A plain DELETE rather than del_fw_custosrvbody, so no p_flag is checked and no
            // errString is produced; an id with no rows simply yields false.
            string sql = @" delete fw_custosrvbody where body_id= " + serBody_id + "";
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            if (result >= 1)
            { return true; }
            else { return false; }
        }
        #endregion
    }
}
