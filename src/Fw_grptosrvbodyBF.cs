/*
 * Links body_id items to groups, each link keyed by grpsrvbody_id and carrying isdefault and isuse
 * flags. Insert, update and delete by key go through ins_, upd_ and del_fw_grptosrvbody on the
 * instance's single OracleDataAccess, which is opened just before each call and closed just after.
 * These writes report failure only by handing a non-"0" p_flag to ErrorBF, which can rewrite
 * errString. Reads come from VFW_GrpToSrvBody, which adds GROUP_NAME and BODY_NAME.
 * DeleteBySerBody_Id skips the procedures and deletes straight from FW_GrpToSrvBody.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_grptosrvbodyBF
    {
        /// <summary>
        /// Created once per object and shared by every method; the writes open and close it around
        /// each call.
        /// </summary>
        private OracleDataAccess oda;
        public Fw_grptosrvbodyBF()
        {
            oda = new OracleDataAccess();
        }

        #region 数据插入

        /// <summary>
        /// Sends Group_id, Body_id, Isdefault and Isuse as Int32; Grpsrvbody_id is not sent.
        /// </summary>
        public void Insert(Fw_grptosrvbodyBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_group_id", bean.Group_id, DbType.Int32);
            ParaCollection.Add("p_body_id", bean.Body_id, DbType.Int32);
            ParaCollection.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            ParaCollection.Add("p_isuse", bean.Isuse, DbType.Int32);
            // An output whose initial "0" is replaced by the procedure; Size 100 reserves room for
            // the string it returns.
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_grptosrvbody", ParaCollection);

            // Read before Close, while the connection used for the call is still open.
            _returnCode = ParaCollection["p_flag"].Value.ToString();
            oda.Close();
            // Any code other than "0" means failure, and ErrorBF gets the code with workID plus
            // errString by ref. On "0", errString is left as passed.
            if (_returnCode != "0")
            {
                ErrorBF efb = new ErrorBF();
                efb.GetErrStrByCode(_returnCode.ToString(), ref errString, workID);
            }
        }
        #endregion
        #region--数据更新 
        /// <summary>
        /// Like Insert, but bean.Grpsrvbody_id is sent first to choose the row, along with all four
        /// values.
        /// </summary>
        public void UpDate(Fw_grptosrvbodyBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_grpsrvbody_id", bean.Grpsrvbody_id, DbType.Int32);
            ParaCollection.Add("p_group_id", bean.Group_id, DbType.Int32);
            ParaCollection.Add("p_body_id", bean.Body_id, DbType.Int32);
            ParaCollection.Add("p_isdefault", bean.Isdefault, DbType.Int32);
            ParaCollection.Add("p_isuse", bean.Isuse, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_grptosrvbody", ParaCollection);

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
        /// Only Grpsrvbody_id is read from bean; failure is handled as in Insert.
        /// </summary>
        public void Delete(Fw_grptosrvbodyBE bean, ref string errString, int workID)
        {
            string _returnCode = "0";
            QueryParameterCollection ParaCollection = new QueryParameterCollection();
            ParaCollection.Add("p_grpsrvbody_id", bean.Grpsrvbody_id, DbType.Int32);
            ParaCollection.Add("p_flag", _returnCode, DbType.String);
            ParaCollection["p_flag"].Direction = ParameterDirection.Output;
            ParaCollection["p_flag"].Size = 100;
            oda.Open();//数据库处于close状态   

            int affectLines = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_grptosrvbody", ParaCollection);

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
            // The column order here starts with the flags, unlike the customer link view; code
            // reading columns by position must follow this order.
            string sql = @" select GRPSRVBODY_ID,ISDEFAULT,ISUSE,GROUP_ID,GROUP_NAME,BODY_ID,BODY_NAME from VFW_GrpToSrvBody ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByID(int grpsrvbody_id)
        {
            // For example, 21 is concatenated as "where GRPSRVBODY_ID = 21". No match returns an
            // empty table.
            string sql = @" select GRPSRVBODY_ID,ISDEFAULT,ISUSE,GROUP_ID,GROUP_NAME,BODY_ID,BODY_NAME from VFW_GrpToSrvBody where GRPSRVBODY_ID = " + grpsrvbody_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }


        public DataTable GetDateByGroup_Id(int group_Id)
        {
            // Zero or more rows, one for each item linked to that group.
            string sql = @" select GRPSRVBODY_ID,ISDEFAULT,ISUSE,GROUP_ID,GROUP_NAME,BODY_ID,BODY_NAME from VFW_GrpToSrvBody where GROUP_ID = " + group_Id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByBody_Id(int body_id)
        {
            // Lists every group that has the item, zero rows if none.
            string sql = @" select GRPSRVBODY_ID,ISDEFAULT,ISUSE,GROUP_ID,GROUP_NAME,BODY_ID,BODY_NAME from VFW_GrpToSrvBody where Body_Id = " + body_id + "";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Removes all group links to the item. The result is true when at least one row was
        /// deleted, and false when none was.
        /// </summary>
        public bool DeleteBySerBody_Id(int serBody_id)
        {
            // A plain DELETE instead of del_fw_grptosrvbody, so no p_flag is checked and errString
            // is not involved. For example, id 8 linked to three groups gives result 3 and true.
            string sql = @" delete FW_GrpToSrvBody where body_id= " + serBody_id + "";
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
