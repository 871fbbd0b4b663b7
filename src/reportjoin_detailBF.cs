/*
 * Stores and totals the line items of a statistics report in reportjoin_detail. Insert sends one
 * item to ins_reportjoin_detail, and Delete removes every item under one main_id. GetSumDetailList
 * totals items across several main ids, grouped by item code. The comma-separated id list is
 * turned into bound Oracle parameters by BindIdList. Errors from Insert are translated through
 * ErrorBF. Delete swallows failures and returns false, while GetSumDetailList rethrows them
 * wrapped in a new Exception.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
	/// Description:	统计上报明细 Biz类
	/// </summary>

    public class reportjoin_detailBF
    {

        /// <summary>
        /// One connection object per instance; the methods open it when it is closed and close it
        /// when they finish.
        /// </summary>
        private OracleDataAccess oda;


        public reportjoin_detailBF()
        {
            oda = new OracleDataAccess();
        }


        /// <summary>
        /// 添加统计上报明细信息
        /// </summary>
        /// <param name="bean">统计上报明细对象</param>
        public void Insert(reportjoin_detailBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("p_MAIN_ID", bean.Main_Id, DbType.Int32);
            parms.Add("p_WHEREFROM", bean.WhereFrom, DbType.String);
            parms.Add("p_ITEMCODE", bean.ItemCode, DbType.String);
            parms.Add("p_ITEMNAME", bean.ItemName, DbType.String);
            parms.Add("p_CWTYPE", bean.CwType, DbType.String);
            parms.Add("p_UNIT", bean.Unit, DbType.String);
            // Price and money are sent as Double, so totals are computed on binary floating-point
            // values.
            parms.Add("p_ITEMPRICE", bean.ItemPrice, DbType.Double);
            parms.Add("p_NUM", bean.Num, DbType.Int32);
            parms.Add("p_MONEY", bean.Money, DbType.Double);
            parms.Add("p_flag", flag, DbType.String);
            parms["p_flag"].Direction = ParameterDirection.Output;
            parms["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_reportjoin_detail", parms);
            flag = parms["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// 删除统计上报明细信息
        /// </summary>
        public bool Delete(int main_id)
        {
            bool IsSuccess = false;
            // main_id is an int, so the formatted text is only digits, e.g. 12 gives "main_id=12".
            // Every item under that id is removed.
            string strSql = string.Format(" delete from reportjoin_detail where main_id={0} ", main_id);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            // Any failure is swallowed and reported as false. True only means the statement ran,
            // even if it deleted no rows.
            try
            {
                oda.ExecuteNonQuery(strSql);
                IsSuccess = true;
            }
            catch
            {

            }
            finally
            {
                oda.Close();
            }
            return IsSuccess;
        }

        /// <summary>
        /// 获取统计上报明细 根据上报ID 字符串
        /// </summary>
        public DataTable GetSumDetailList(string strMainIdList)
        {
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable dt = null;
            try
            {
                QueryParameterCollection parms = new QueryParameterCollection();
                // One row per itemcode: num and money are summed and the other columns take their
                // max. Example: two reports each holding an item with num 2 and money 20 give one
                // row with 4 and 40. The aliases become the DataTable column names.
                string strSql = @" select max(t.cwtype) 财务分类, itemcode 编码,max(itemname) 项目名称, max(t.unit) 计算单位, max(t.itemprice) 价格,sum(t.num) 数次,sum(money) 金额 from reportjoin_detail t "
                    + @" where t.main_id in (" + BindIdList(strMainIdList, parms) + ") "
                    + @" group by itemcode order by t.itemcode ";
                dt = oda.ExecuteDataset(CommandType.Text, strSql, parms).Tables[0];
            }
            catch (Exception ex)
            {
                // The new exception's message is the full ToString of the original, including its
                // stack trace, and the connection is still closed in finally.
                throw new Exception(ex.ToString());
            }
            finally
            {
                oda.Close();
            }
            return dt;
        }

        /// <summary>
        /// Splits on commas and strips spaces and single quotes, e.g. "'12', 15" adds main_id0=12
        /// and main_id1=15 and returns ":main_id0,:main_id1". A part that is not an integer,
        /// including the empty part left by a trailing comma, makes Convert.ToInt32 throw.
        /// </summary>
        private static string BindIdList(string idList, QueryParameterCollection parms)
        {
            string[] parts = idList.Split(',');
            string[] names = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                names[i] = ":main_id" + i;
                parms.Add("main_id" + i, Convert.ToInt32(parts[i].Trim().Trim('\'').Trim()), DbType.Int32);
            }
            return string.Join(",", names);
        }

    }
}
