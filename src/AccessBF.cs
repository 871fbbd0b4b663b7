/*
 * Runs SQL text against a database file through an OLE DB provider, using one OleDbConnection that
 * the constructor builds from the file name and every method shares. Each method opens that
 * connection, executes one command and closes it again in a finally block, so the connection is
 * closed between calls. Because the connection is shared, calls on one instance must not overlap:
 * Open on a connection that is already open throws.
 */
using System;
using System.Data.OleDb;
using System.Data;

namespace CheckUpBF
{
    public class AccessBF
    {
        QueryBF queryBF;

        OleDbConnection conn;

        string strConn;

        public AccessBF(string fileName)
        {
            strConn ="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+ fileName;
            conn = new OleDbConnection(strConn);
        }
        public void RunOleCmd(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            // Close runs even if the command throws, so the connection is not left open for the
            // next call.
            conn.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
            }
        }

        /// <summary>
        /// Returns what ExecuteNonQuery reports: the affected row count for INSERT, UPDATE and
        /// DELETE, and -1 for other statements such as DDL.
        /// </summary>
        public int RunOleCmdInt(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            conn.Open();
            int i;
            try
            {
                i=cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
            }
            return i;
        }
        public string GetScalar(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql,conn);
            conn.Open();
            // A NULL result, or no rows (ExecuteScalar returns null), gives an empty string.
            string str;
            try
            {
                str=Convert.ToString(cmd.ExecuteScalar());
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
            }
            return str;
        }


        public DataTable GetTable(string sql)
        {
            DataSet dsReturn = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, conn);
            conn.Open();
            try
            {
                da.Fill(dsReturn);
            }
            finally
            {
                conn.Close();
            }
            // Only the first result set is returned; a statement that produces no result set
            // leaves Tables empty, and this indexer then throws.
            return dsReturn.Tables[0];
        }





    }
}
