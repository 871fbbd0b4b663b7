/*
 * Maintains report_m_abnormitys_detail, where each row pairs an ABNORMITYS_DETAIL_KSNAME_ID with a
 * REPORT_M_ABNORMITYS_ID and has a place. Insert, UpDate and Delete use stored procedures with the
 * p_flag pattern: open the shared OracleDataAccess, execute, read the flag, close, and set
 * errString only when the flag is not "0". GetDateByABNORMITYSID lists an abnormity's detail rows
 * with the matching xm_item name. GetKsDateByABNORMITYSID lists the father ids of type-9 xm_item
 * rows that are still free for that abnormity, or all of them when given -1.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Report_m_abnormitys_detailBF
    {
          #region Data Access

        private OracleDataAccess oda;

        #endregion

        #region Constructors

        public Report_m_abnormitys_detailBF()
        {
            this.oda = new OracleDataAccess();
        }

        #endregion

        #region Block Common Methods

        /// <summary>
        /// Sends only the ksname id and the abnormity id; place is not passed here and is set only
        /// through UpDate.
        /// </summary>
        public void Insert(Report_m_abnormitys_detailBE bean, ref string errString, int workID)
        {
            string strFlag = "0";                                  // 传出参数


            QueryParameterCollection queryParameters = new QueryParameterCollection();

            queryParameters.Add("p_abnormitys_detail_ksname_id", bean.Abnormitys_detail_ksname_id, DbType.Int32);
            queryParameters.Add("p_report_m_abnormitys_id", bean.Report_m_abnormitys_id, DbType.Int32);
            queryParameters.Add("p_flag", strFlag, DbType.String);			//(out) - 子程序是否运行成功

            queryParameters["p_flag"].Direction = ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;


            oda.Open();
              int row = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_report_m_abnormitys_detail", queryParameters);
            strFlag = queryParameters["p_flag"].Value.ToString();

            oda.Close();


            if (strFlag != "0")
            {
                errString = "添加失败!";
            }
        }

        /// <summary>
        /// Rewrites the row identified by M_abnormitys_detail_id, including its place, through
        /// upd_report_m_abnormitys_detail.
        /// </summary>
        public void UpDate(Report_m_abnormitys_detailBE bean, ref string errString, int workID)
        {
            string strFlag = "0";                                  // 传出参数


            QueryParameterCollection queryParameters = new QueryParameterCollection();

            queryParameters.Add("p_m_abnormitys_detail_id", bean.M_abnormitys_detail_id, DbType.Int32);
            queryParameters.Add("p_abnormitys_detail_ksname_id", bean.Abnormitys_detail_ksname_id, DbType.Int32);
            queryParameters.Add("p_report_m_abnormitys_id", bean.Report_m_abnormitys_id, DbType.Int32);
            queryParameters.Add("p_place", bean.Place, DbType.Int32);

            queryParameters.Add("p_flag", strFlag, DbType.String);			//(out) - 子程序是否运行成功

            queryParameters["p_flag"].Direction = ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;


            oda.Open();

             int row = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_report_m_abnormitys_detail", queryParameters);

            strFlag = queryParameters["p_flag"].Value.ToString();

            oda.Close();


            if (strFlag != "0")
            {
                errString = "修改失败！";
            }
        }

        /// <summary>
        /// Deletes by M_abnormitys_detail_id alone, and the other bean fields are ignored.
        /// </summary>
        public void Delete(Report_m_abnormitys_detailBE bean, ref string errString, int workID)
        {
            string strFlag = "0";                                  // 传出参数


            QueryParameterCollection queryParameters = new QueryParameterCollection();

            queryParameters.Add("p_m_abnormitys_detail_id", bean.M_abnormitys_detail_id, DbType.Int32);

            queryParameters.Add("p_flag", strFlag, DbType.String);			//(out) - 子程序是否运行成功

            queryParameters["p_flag"].Direction = ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;


            oda.Open();

   
            int row = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_report_m_abnormitys_detail", queryParameters);

            strFlag = queryParameters["p_flag"].Value.ToString();

            oda.Close();


            if (strFlag != "0")
            {
                errString = "删除失败！";
            }
        }

        /// <summary>
        /// Returns every detail row unfiltered, with PLACE included.
        /// </summary>
        public DataTable GetAll()
        {
            string strSQL = "select  M_ABNORMITYS_DETAIL_ID , ABNORMITYS_DETAIL_KSNAME_ID , REPORT_M_ABNORMITYS_ID , PLACE from report_m_abnormitys_detail";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }

        /// <summary>
        /// Joins with xm_item on the ksname id and returns that item's name first under a Chinese
        /// alias. Detail rows whose ksname id has no matching xm_item row are omitted.
        /// </summary>
        public DataTable GetDateByABNORMITYSID(int m_ABNORMITYS_ID)
        {
            string strSQL =
            @"select  xm_item.item_name 统计相关科室 ,M_ABNORMITYS_DETAIL_ID, 
            ABNORMITYS_DETAIL_KSNAME_ID 
 , REPORT_M_ABNORMITYS_ID 
            
from report_m_abnormitys_detail,xm_item where report_m_abnormitys_detail.abnormitys_detail_ksname_id=xm_item.item_id and  REPORT_M_ABNORMITYS_ID = " + m_ABNORMITYS_ID + "";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }

        /// <summary>
        /// The value -1 returns all candidates; any other id also excludes fathers already recorded
        /// for that abnormity.
        /// </summary>
        public DataTable GetKsDateByABNORMITYSID(int m_ABNORMITYS_ID)
        {
            string strSQL = "";
            DataSet ds = new DataSet();
            if (m_ABNORMITYS_ID == -1)
            {
                // Takes the distinct father ids of type-9 xm_item rows, with a name from
                // getksnamebyitemid and the place of the father row, sorted by that place.
                // DISTINCT covers the whole row, so a father whose children yield different names
                // appears once per name.
                strSQL =
@"select distinct father as ksnameid, getksnamebyitemid( xm_item.item_id) as ksname,(select x.place
                                       from xm_item x 
                                          where x.item_id=xm_item.father
                                ) place 
                                from xm_item
                                    where xm_item.note_type_id=9 
order by  place
";
                ds = oda.ExecuteDataset(CommandType.Text, strSQL);
                return ds.Tables[0];
            }
            else
            {
                // Same query plus a NOT IN over the ksname ids already stored for this abnormity.
                // Example: if abnormity 7 has ksname ids 3 and 4, fathers 3 and 4 are dropped; an
                // abnormity with no detail rows gets the same list as -1.
                strSQL = @"select distinct father as ksnameid, getksnamebyitemid( xm_item.item_id) as ksname,(select x.place
                                       from xm_item x 
                                          where x.item_id=xm_item.father
                                ) place 
                                from xm_item
                                    where xm_item.note_type_id=9 
                                   and xm_item.father not in 
                                   (select  abnormitys_detail_ksname_id from report_m_abnormitys_detail
                                    where REPORT_M_ABNORMITYS_ID ="
        + m_ABNORMITYS_ID + @")
order by  place
";
                ds = oda.ExecuteDataset(CommandType.Text, strSQL);
                return ds.Tables[0];
            }

        }
        #endregion
    }
}
