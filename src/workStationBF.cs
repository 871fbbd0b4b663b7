/*
 * Serves two lookups for a registration. One finds the questionnaire row and page id tied to a
 * page code. The other decides from meal check states whether certain reports can be printed,
 * returning a message or an empty string.
 */
using System;
using System.Linq;
using Websharp.Data;
using CheckUpInterFace;
using System.Data;
namespace CheckUpBF
{
    public class workStationBF
    {
        private Websharp.Data.OracleDataAccess oda;
        public workStationBF()
        {
            this.oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 获取问卷
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public DataTable GetQuestionByKey(string strKey, int regid)
        {
            // regid is formatted in as digits, while the page code is bound as :p_code. strKey is
            // upper-cased first, so "abc" matches code ABC, and a null strKey throws before any
            // query runs.
            string strSql = string.Format(
                " select a.id, b.id pageId from q_main a " +
                " left join q_page b on b.id = a.pageid " +
                " where a.regid={0} and b.code=:p_code ", regid);

            QueryParameterCollection paralist = new QueryParameterCollection();
            paralist.Add("p_code", strKey.ToUpper(), DbType.String);

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql, paralist);

            return ds.Tables[0];
        }

        /// <summary>
        /// 检查核酸、抗体报告是否可以打印
        /// </summary>
        /// <param name="reg_Id"></param>
        /// <returns></returns>
        public string GetXinGuanReport(int reg_Id)
        {
            string msg = string.Empty;

            string sql = " select GetXinGuanComIdList from dual  ";

            // Takes the first column of the single row from dual. That text is inserted into the
            // IN list below, so it has to be a comma-separated list of com ids that is valid SQL.
            string strComID = oda.ExecuteDataset(sql).Tables[0].Rows[0][0].ToString();




            sql = string.Format(" select t.is_checked from tj_person_meal t where t.reg_id={0}  and  t.com_id in ({1}) ", reg_Id,strComID);
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];

            if (dt.Rows.Count == 0)
                msg = "此人没有可以打印的核酸、抗体报告";
            else
            {

                int count = 0;
                // Counts rows whose trimmed is_checked equals "1". For example, the values "0" and
                // " 1" give a count of 1, and a single checked row is enough for the empty,
                // printable result.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i][0].ToString().Trim() == "1")
                    {
                        count++;

                    }
                }
                if (count == 0)
                {
                    msg = "核酸、抗体报告还没检查完毕，请稍后在试！";
                }
                else
                {
                    msg = string.Empty;
                }


            }


            return msg;
        }

    }
}
