/*
 * Manages fw_recheckitemset, a tree of items in which FATHER holds a parent ITEM_ID and
 * NODE_TYPE_ID 9 marks a separate kind of child row. Insert, UpDate and Delete run stored
 * procedures and pass any p_flag other than "0" to ErrorBF. Insert also returns the id its
 * procedure reports. GetAll leaves out type 9 rows. GetDataSelected and GetDataNoSelected list
 * only the type 9 children of one parent, the second limited to rows with is_select 0.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_recheckitemsetBF
    {
        /// <summary>
        /// Used by every method of the instance. The write methods open and close it around each
        /// procedure call.
        /// </summary>
        private OracleDataAccess oda;

        public Fw_recheckitemsetBF()
        {
            oda = new OracleDataAccess();
        }

        #region
        /// <summary>
        /// 添加单个实体
        /// </summary>
        /// <param name="bean">Fw_recheckitemsetBE实例</param>
        public int Insert(Fw_recheckitemsetBE bean, ref string errString, int workID)
        {
            string flagStr = "0";
            // Returned to the caller and set only from p_NewId. It is returned whether or not
            // p_flag reports an error.
            int childID = 0;
            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_item_name", bean.Item_name, DbType.String);
            para.Add("p_father", bean.Father, DbType.Int32);
            para.Add("p_node_type_id", bean.Node_type_id, DbType.Int32);
            para.Add("p_NewId", flagStr, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            // p_NewId and p_flag are both output parameters, so one call yields both the new id
            // and the status.
            para["p_NewId"].Direction = ParameterDirection.Output;
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_NewId"].Size = 100;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_FW_RECHECKITEMSET", para);
            flagStr = para["p_flag"].Value.ToString();
            // Read before Close; if the procedure leaves p_NewId null, childID stays 0.
            childID = para["p_NewId"].Value is DBNull ? 0 : Convert.ToInt32(para["p_NewId"].Value);
            oda.Close();

            // On a non-"0" status ErrorBF fills errString, but the id read above is still
            // returned.
            if (flagStr != "0")
            {

                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flagStr.ToString(), ref errString, workID);
            }
            return childID;
        }
        #endregion


        #region
        /// <summary>
        ///修改单个实体
        /// </summary>
        /// <param name="bean">Fw_recheckitemsetBE实例</param>
        public void UpDate(Fw_recheckitemsetBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();
            // Item_id picks the row. Is_select is sent here, but Insert does not send it.
            para.Add("p_item_id", bean.Item_id, DbType.Int32);
            para.Add("p_item_name", bean.Item_name, DbType.String);
            para.Add("p_father", bean.Father, DbType.Int32);
            para.Add("p_node_type_id", bean.Node_type_id, DbType.Int32);
            para.Add("p_is_select", bean.Is_select, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_recheckitemset", para);
            flagStr = para["p_flag"].Value.ToString();
            oda.Close();

            if (flagStr != "0")
            {

                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flagStr.ToString(), ref errString, workID);
            }

        }
        #endregion
        #region
        /// <summary>
        /// 根据ID删除单个实体
        /// </summary>
        public void Delete(Fw_recheckitemsetBE bean, ref string errString, int workID)
        {
            string flagStr = "0";

            QueryParameterCollection para = new QueryParameterCollection();

            // Only bean.Item_id is read.
            para.Add("p_item_id", bean.Item_id, DbType.Int32);
            para.Add("p_flag", flagStr, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_recheckitemset", para);
            flagStr = para["p_flag"].Value.ToString();
            oda.Close();

            if (flagStr != "0")
            {

                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flagStr.ToString(), ref errString, workID);
            }

        }
        #endregion

        #region
        /// <summary>
        /// 得到所有的复检结果状类型数据集
        /// </summary>
        /// <returns>Fw_recheckitemsetBE实例集</returns>
        public DataTable GetAll()
        {
            // NODE_TYPE_ID<>9 leaves out type 9 rows. A row with a null NODE_TYPE_ID is also left
            // out, because a comparison with null is never true.
            string strSql = "select  ITEM_ID , ITEM_NAME , FATHER , NODE_TYPE_ID , IS_SELECT " +
                            "from fw_recheckitemset where NODE_TYPE_ID<>9 ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        #endregion
        /// <summary>
        /// 得到所有的复检结果状类型byid数据集
        /// </summary>
        /// <returns>Fw_recheckitemsetBE实例集</returns>
        public DataTable GetDateByID(int item_id)
        {
            // item_id is formatted into the SQL text. Unlike GetAll, this does not filter on node
            // type, so a type 9 row can be fetched by its id.
            string strSql = @" select  ITEM_ID , ITEM_NAME , FATHER , NODE_TYPE_ID , IS_SELECT " +
                            "from fw_recheckitemset where    ITEM_ID = " + item_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }


        public DataTable GetDataSelected(int item_id)
        {
            // Returns every type 9 row whose FATHER is item_id, whatever its IS_SELECT value.
            string strSql = "select  ITEM_ID , ITEM_NAME , FATHER , NODE_TYPE_ID , IS_SELECT " +
                            "from fw_recheckitemset where   NODE_TYPE_ID =9  " +
                            "and FATHER = " + item_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
        public DataTable GetDataNoSelected(int item_id)
        {
            // The same rows as GetDataSelected, narrowed to is_select=0. For example, children
            // with IS_SELECT 0, 1 and 0 give two rows here and three there.
            string strSql = "select  ITEM_ID , ITEM_NAME , FATHER , NODE_TYPE_ID , IS_SELECT " +
                            "from fw_recheckitemset where  is_select=0 and  NODE_TYPE_ID =9  " +
                            "and  FATHER = " + item_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

    }

}
