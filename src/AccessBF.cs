using System.Data.OleDb;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Runs SQL on a single Jet (Access .mdb) file; each call opens and closes the shared
    /// connection.
    /// </summary>
    public class AccessBF
    {
        QueryBF queryBF;

        OleDbConnection conn;

        string strConn;

        public AccessBF(string fileName)
        {
            // The Jet 4.0 provider is 32-bit only, so the process must run as x86.
            strConn ="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+ fileName;
            conn = new OleDbConnection(strConn);
        }
        public void RunOleCmd(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            // If the command throws, Close is skipped and the connection stays open for the next
            // call.
            conn.Open();
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            conn.Close();
        }

        public int RunOleCmdInt(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            conn.Open();
            int i=cmd.ExecuteNonQuery();
            cmd.Dispose();
            conn.Close();
            return i;
        }
        public string GetScalar(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql,conn);
            conn.Open();
            // A NULL result throws, because ExecuteScalar returns null when there are no rows.
            string str=cmd.ExecuteScalar().ToString();
            cmd.Dispose();
            conn.Close();
            return str;
        }


        public DataTable GetTable(string sql)
        {
            DataSet dsReturn = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, conn);
            conn.Open();
            da.Fill(dsReturn);
            conn.Close();
            // Fill always adds at least one table, so Tables[0] exists even when no rows match.
            return dsReturn.Tables[0];
        }





    }
}
