/*
 * Runs ad-hoc queries against a SqlClient database whose connection string is read at construction
 * from DbConfig.xml in the startup folder, plus one OLE DB query whose connection string is set
 * through AccessConnString. Two adapters built in the constructor are reused by replacing their
 * command text. GetT_RegInfoQuestResult clears and refills one shared DataSet, so a view it
 * returned earlier shows the rows of the latest call. The scalar helpers open and close the shared
 * SqlConnection around one command and return "" or -1 instead of throwing when it fails.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Xml;
using System.Windows.Forms;
using Websharp.Data;

namespace CheckUpBF
{
	/// <summary>
	/// QueryDA 的摘要说明。
	/// </summary>
	public class QueryDA
	{
		/// <summary>
		/// da2 reads T_RegInfoView and da3 reads VIEW_RegInfoAndClinetByCID. Both are built from
		/// the connection string rather than con, so their Fill calls do not use the shared
		/// connection.
		/// </summary>
		private SqlDataAdapter da2;
		private SqlDataAdapter da3;
		/// <summary>
		/// Shared result holder for GetT_RegInfoQuestResult only; other methods fill their own
		/// local DataSet.
		/// </summary>
		private DataSet ds;
		private SqlConnection con;
		/// <summary>
		/// Must be set before GetAccessTable is called, since that method builds its connection
		/// from it.
		/// </summary>
		private string accessConnString;		//访问类型的数据库连接

		public string AccessConnString
		{
			get
			{
				return accessConnString;
			}
			set 
			{
				accessConnString = value;
			}
		}


		public QueryDA(string conntionStringName)
		{
			 string conn="";
             
            // The element whose name equals conntionStringName is searched for anywhere in the
            // file by the "//" XPath. Its inner text becomes the connection string. If no such
            // element exists, SelectSingleNode returns null and the next line throws.
            string xmlPath = Application.StartupPath + "\\DbConfig.xml";
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            XmlNode n = doc.SelectSingleNode("//" + conntionStringName);
            conn = n.InnerText;
            con = new SqlConnection(conn);
            ds = new DataSet();
            //获取体检人的信息后再设置具体的查询语句
            da2 = new SqlDataAdapter("select * from T_RegInfoView", conn);
            //获取体检人的信息后再设置具体的查询语句
            da3 = new SqlDataAdapter("select * from VIEW_RegInfoAndClinetByCID", conn);
			
		}
      

        /// <summary>
        /// 获取符合特定条件的体检者简要信息
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public DataView GetT_RegInfoQuestResult(string strSql)
        {
            try
            {
                // strSql is only the condition text, e.g. "col = 1" becomes "select * from
                // T_RegInfoView where col = 1".
                da2.SelectCommand.CommandText = "select * from T_RegInfoView where " + strSql;
                // Fill appends rows, so clearing first keeps rows from an earlier call from piling
                // up.
                ds.Clear();
                da2.Fill(ds);

            }
            catch (Exception e)
            {
                throw e;
            }

            return ds.Tables[0].DefaultView;
        }

        /// <summary>
        /// 从v_RegInfoAndClinet视图中获取符合条件的记录
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetQueryByFrmClient(string sql)
        {
            // Here the caller supplies the whole statement, which replaces the view query set in
            // the constructor.
            da3.SelectCommand.CommandText = sql;
            DataSet ds = new DataSet();
            ds.Clear();
            da3.Fill(ds);
            return ds.Tables[0];
        }

        public DataTable GetLabKsItemBySmallName(string smallName)
        {
            SqlDataAdapter da = new SqlDataAdapter("select distinct ItemName from KsItemOfLabView where SmallName = @SmallName", con);
            // A null smallName is sent as an empty string, so the parameter always has a value and
            // matches only rows whose SmallName is empty.
            da.SelectCommand.Parameters.AddWithValue("@SmallName", (object)smallName ?? string.Empty);
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds.Tables[0];
        }

        /// <summary>
        /// 查询xxx行检查数据库
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public DataTable GetDataTableBySqlStr(string sqlStr)
        {
            SqlDataAdapter da = new SqlDataAdapter(sqlStr, con);
            DataSet ds = new DataSet();
            da.Fill(ds);
            con.Close();
            return ds.Tables[0];
        }

        public string GetScalar(string sqlStr)
        {
            string outStr = "";
            SqlCommand com = null;
            try
            {
                con.Open();
                com = new SqlCommand(sqlStr, con);
                // ExecuteScalar returns null when no row comes back, so ToString throws. The catch
                // then returns "", as it does for any other failure. A database null becomes "".
                outStr = com.ExecuteScalar().ToString();
            }
            catch (Exception ex)
            {
                return "";
            }
            finally { con.Close(); }

            return outStr;
        }
        public int GetIntScalar(string sqlStr)
        {
            string outStr = "";
            SqlCommand com = null;
            try
            {
                con.Open();
                com = new SqlCommand(sqlStr, con);
                outStr = com.ExecuteScalar().ToString();
            }
            catch (Exception ex)
            {
                return -1;
            }
            finally { con.Close(); }

            // An empty result maps to -1, the same value returned on failure, so a -1 from this
            // method cannot show which of the two happened.
            return outStr == "" ? -1 : Convert.ToInt32(outStr);
        }
        public decimal GetDecScalar(string sqlStr)
        {
            string outStr = "";
            SqlCommand com = null;
            try
            {
                con.Open();
                com = new SqlCommand(sqlStr, con);
                outStr = com.ExecuteScalar().ToString();
            }
            catch (Exception ex)
            {
                return -1;
            }
            finally { con.Close(); }

            // Same mapping as GetIntScalar: an empty result or a failure gives -1.
            return outStr == "" ? -1 : Convert.ToDecimal(outStr);
        }

        /// <summary>
        /// 连接Access数据库
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetAccessTable(string sql)
        {
            OleDbConnection oleDbCon = new OleDbConnection(accessConnString);
            oleDbCon.Open();
            OleDbCommand oleDbCom = new OleDbCommand(sql, oleDbCon);
            OleDbDataAdapter oleDbDa = new OleDbDataAdapter(oleDbCom);

            // The returned table is named "1"; its columns come from the query.
            DataTable oleDt = new DataTable("1");

            oleDbDa.Fill(oleDt);

            oleDbCon.Close();
            return oleDt;
        }
	}
}
