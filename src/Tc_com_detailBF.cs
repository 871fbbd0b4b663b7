/*
 * Handles the tc_com_detail rows, each of which pairs a com_id with an item_id. Insert, UpDate and
 * Delete call the procedures ins_tc_com_detail, upd_tc_com_detail and del_tc_com_detail with a
 * p_flag output. Any flag other than "0" is turned into error text by ErrorBF. The query methods
 * read the table tc_com_detail or the view v_tc_com_detail and return the first result table. One
 * OracleDataAccess per instance serves all calls.
 */
using System;
using System.Linq;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class Tc_com_detailBF
    {
        /// <summary>
        /// The write methods open and close this shared object around each procedure call.
        /// </summary>
        private OracleDataAccess oda;
        public Tc_com_detailBF()
        {
            oda = new OracleDataAccess();
        }

        #region 添加、修改、删除
        /// <summary>
        /// Sends com_id, item_id, state, creator and memo to ins_tc_com_detail. No detail id or
        /// place is passed. errString is touched only when the flag is not "0".
        /// </summary>
        public void Insert(Tc_com_detailBE bean, ref string errString, int workID)
        {
            //1:成功 -1:失败
            string strFlag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_com_id", bean.Com_id, System.Data.DbType.Int32);  
            parms.Add("p_item_id", bean.Item_id, System.Data.DbType.Int32);  
            parms.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);  
            parms.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);  
            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);  
            parms.Add("p_flag", strFlag, System.Data.DbType.String);  
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;  
            // The flag is an output string, so it needs a buffer size; the returned text must fit
            // in 100 characters.
            parms["p_flag"].Size = 100;  
            oda.Open();
            int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"ins_tc_com_detail",parms);
            // The procedure's result is read back from the parameter object after execution; the
            // local string was only its initial value.
            strFlag = parms["p_flag"].Value.ToString();  
            oda.Close();

            //更新错误信息
            if (strFlag != "0")
            {
                ErrorBF bfError = new ErrorBF();
                bfError.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// Mirrors Insert against upd_tc_com_detail. It adds p_com_detail_id to pick the row,
        /// p_modify_by instead of p_create_by, and p_place.
        /// </summary>
        public void UpDate(Tc_com_detailBE bean, ref string errString, int workID)
        {
            //1:成功 -1:失败
            string strFlag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_com_detail_id", bean.Com_detail_id, System.Data.DbType.Int32);
            parms.Add("p_com_id", bean.Com_id, System.Data.DbType.Int32);  
            parms.Add("p_item_id", bean.Item_id, System.Data.DbType.Int32);  
            parms.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);  
            parms.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);  
            parms.Add("p_place", bean.Place, System.Data.DbType.Int32);  
            parms.Add("p_memo", bean.Memo, System.Data.DbType.String);  
            parms.Add("p_flag", strFlag, System.Data.DbType.String);  
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;  
            parms["p_flag"].Size = 100;  
            oda.Open();
            int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "upd_tc_com_detail", parms);
            strFlag = parms["p_flag"].Value.ToString();  
            oda.Close();

            //更新错误信息
            if (strFlag != "0")
            {
                ErrorBF bfError = new ErrorBF();
                bfError.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        } 
        /// <summary>
        /// Only Com_detail_id is read from the bean and sent to del_tc_com_detail.
        /// </summary>
        public void Delete(Tc_com_detailBE bean, ref string errString, int workID)
        {
            //1:成功 -1:失败
            string strFlag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_com_detail_id", bean.Com_detail_id, System.Data.DbType.Int32); 
            parms.Add("p_flag", strFlag, System.Data.DbType.String);  
            parms["p_flag"].Direction = System.Data.ParameterDirection.Output;  
            parms["p_flag"].Size = 100;  
            oda.Open();
            int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"del_tc_com_detail",parms);
            strFlag = parms["p_flag"].Value.ToString();  
            oda.Close();

            //更新错误信息
            if (strFlag != "0")
            {
                ErrorBF bfError = new ErrorBF();
                bfError.GetErrStrByCode(strFlag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region 查询
        //获取所有信息
        public System.Data.DataTable GetAll()
        {
            // Returns all rows of tc_com_detail unfiltered and unordered.
            string strSql = "select " +
                                       "  com_detail_id  " +
                                       ", com_id " +
                                       ", item_id " +
                                       ", use_state_id  " +
                                       ", create_by  " +
                                       ", modify_by  " +
                                       ", place  " +
                                       ", memo  " +
                                       ", create_time  " +
                                       ", modify_time " +
                            "from tc_com_detail ";
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        //通过ID获取信息
        public System.Data.DataTable GetDateByID(int com_detail_id)
        {
            // The integer id is concatenated into the WHERE clause; for example 8 gives "where
            // com_detail_id = 8". The result is empty when there is no match.
            string strSql = "select " +
                                       "  com_detail_id  " +
                                       ", com_id " +
                                       ", item_id " +
                                       ", use_state_id  " +
                                       ", create_by  " +
                                       ", modify_by  " +
                                       ", place  " +
                                       ", memo  " +
                                       ", create_time  " +
                                       ", modify_time " +
                            "from tc_com_detail where com_detail_id = " + com_detail_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        public System.Data.DataTable GetDateByCOMID(int com_id)
        {
            // For each detail row of the given com_id, a scalar subquery looks up PRO_NAME from
            // xm_item and returns it as itemjc. It yields null when no item matches. Oracle raises
            // an error if more than one xm_item row shares that item_id.
            string strSql = "select com_id , item_id,(select PRO_NAME from xm_item where item_id=t.item_id) as itemjc  from v_tc_com_detail t where com_id =" + com_id ;
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        public System.Data.DataTable GetItemNameByCOMID(int com_id)
        {
            // Returns only the item_name column for the given com_id, one row per detail row of
            // the view.
            string strSql = "select item_name  from v_tc_com_detail t where com_id =" + com_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        #endregion
    }
}
