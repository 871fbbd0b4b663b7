/*
 * Manages links in report_m_abnormitys_coms, each pairing an abnormity id with a COM_ID that
 * refers to an item_id in v_items. Insert and Delete call stored procedures and report failure
 * through errString from the p_flag output, the same pattern as the abnormity class. The
 * one-argument GetMealComByabnormitys_id returns the type-9 v_items rows not yet linked to a given
 * abnormity, and the overload also narrows them by pym. GetDateByabnormitys_id returns the linked
 * items together with the link id that Delete takes.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Report_m_abnormitys_comsBF
    {
        #region Data Access

        private OracleDataAccess oda;

        #endregion

        #region Constructors

        public Report_m_abnormitys_comsBF()
        {
            this.oda = new OracleDataAccess();
        }

        #endregion

        #region Block Common Methods

        /// <summary>
        /// A link is the pair Report_m_abnormitys_id and Com_id taken from the bean; no link id is
        /// sent.
        /// </summary>
        public void Insert(Report_m_abnormitys_comsBE bean, ref string errString, int workID)
        {
            string strFlag = "0";                                  // 传出参数


            QueryParameterCollection queryParameters = new QueryParameterCollection();

            queryParameters.Add("p_report_m_abnormitys_id", bean.Report_m_abnormitys_id, DbType.Int32);
            queryParameters.Add("p_com_id", bean.Com_id, DbType.Int32);

            queryParameters.Add("p_flag", strFlag, DbType.String);			//(out) - 子程序是否运行成功

            queryParameters["p_flag"].Direction = ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;


            oda.Open();

            int row = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_report_m_abnormitys_coms", queryParameters);

            strFlag = queryParameters["p_flag"].Value.ToString();

            oda.Close();


            if (strFlag != "0")
            {
                errString = "添加失败！";
            }
        }

        /// <summary>
        /// Removes a link by its own M_abnormitys_coms_id, not by the abnormity id or the item id.
        /// </summary>
        public void Delete(Report_m_abnormitys_comsBE bean, ref string errString, int workID)
        {
            string strFlag = "0";                                  // 传出参数


            QueryParameterCollection queryParameters = new QueryParameterCollection();

            queryParameters.Add("p_m_abnormitys_coms_id", bean.M_abnormitys_coms_id, DbType.Int32);

            queryParameters.Add("p_flag", strFlag, DbType.String);			//(out) - 子程序是否运行成功

            queryParameters["p_flag"].Direction = ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;


            oda.Open();

            int row = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_report_m_abnormitys_coms", queryParameters);

            strFlag = queryParameters["p_flag"].Value.ToString();

            oda.Close();


            if (strFlag != "0")
            {
                errString = "删除失败！";
            }
        }

        public DataTable GetAll()
        {
            string strSQL = "select  M_ABNORMITYS_COMS_ID , REPORT_M_ABNORMITYS_ID , COM_ID from report_m_abnormitys_coms";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the rows whose link id matches; an unknown id yields an empty table, not an
        /// error.
        /// </summary>
        public DataTable GetDateByID(int m_abnormitys_coms_id)
        {
            string strSQL = "select  M_ABNORMITYS_COMS_ID , REPORT_M_ABNORMITYS_ID , COM_ID from report_m_abnormitys_coms where M_ABNORMITYS_COMS_ID = " + m_abnormitys_coms_id + "";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }

        /// <summary>
        /// Lists v_items rows with note_type_id 9 whose item_id is not among the COM_IDs linked to
        /// abnormitys_id, so an abnormity with no links gets every type-9 item. Example: if
        /// abnormity 5 is linked to items 12 and 30, those two items are left out.
        /// </summary>
        public DataTable GetMealComByabnormitys_id(int abnormitys_id)
        {
            string strSQL = @"select item_id , item_name ,ksname,place from v_items
    where note_type_id=9 and item_id not in
    (
    select  report_m_abnormitys_coms.COM_ID   
   from report_m_abnormitys_coms 
   where   
            report_m_abnormitys_id =" + abnormitys_id + @"
  ) ";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }
        /// <summary>
        /// 查询不同拼音
        /// </summary>
        /// <param name="abnormitys_id"></param>
        /// <param name="pym"></param>
        /// <returns></returns>
        public DataTable GetMealComByabnormitys_id(int abnormitys_id,string pym)
        {         
            // Uses the same exclusion as the one-argument overload without the place column, and
            // keeps only rows whose pym matches the :p_pym parameter.
            string strSQL = @"select item_id , item_name ,ksname  from v_items
    where note_type_id=9 and item_id not in
    (
    select  report_m_abnormitys_coms.COM_ID   
   from report_m_abnormitys_coms 
   where   
            report_m_abnormitys_id =" + abnormitys_id + @"
  )  and pym like :p_pym";

            QueryParameterCollection queryParameters = new QueryParameterCollection();
            // The input is trimmed, upper-cased and wrapped in %, so it matches anywhere in pym;
            // for example " zx " becomes "%ZX%". A null pym throws here before any query runs.
            queryParameters.Add("p_pym", "%" + pym.ToUpper().Trim() + "%", DbType.String);


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL, queryParameters);

            return ds.Tables[0];
        }
        public DataTable GetDateByabnormitys_id(int report_m_abnormitys_id)
        {
            // This is an inner join, so links whose com_id has no v_items row are dropped. The
            // m_abnormitys_coms_id column is the key that Delete expects.
            string strSQL = @"select  v_items.ksname,item_name,report_m_abnormitys_coms.m_abnormitys_coms_id  from report_m_abnormitys_coms,v_items where report_m_abnormitys_coms.com_id=v_items.item_id and report_m_abnormitys_coms.report_m_abnormitys_id =" + report_m_abnormitys_id;


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }
        #endregion
    }
}
