/*
 * Runs one command whose parameters arrive as OracleClient objects, rebuilding them on the command
 * of a fresh OracleDataAccess connection. Name, direction and value are copied over, the command
 * runs, and the values of the non-input parameters are copied back into the caller's
 * OracleParameter objects. The connection is opened for each call and closed in finally, even when
 * execution throws.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Data access taking System.Data.OracleClient parameters; they run on the same database
    /// connection as OracleDataAccess (the "CheckUp" connection string).
    /// </summary>
    public class ZylDataAccessOracle
    {
        public int ExecuteNonQuery(CommandType type, string sql, params OracleParameter[] parms)
        {
            DbConnection conn = new OracleDataAccess().DbConnection;
            conn.Open();
            try
            {
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = type;
                    cmd.CommandText = sql;
                    foreach (OracleParameter p in parms)
                    {
                        DbParameter dp = cmd.CreateParameter();
                        dp.ParameterName = p.ParameterName;
                        dp.Direction = p.Direction;
                        // A null Value is replaced by DBNull.Value, since ADO.NET sends SQL NULL
                        // only for DBNull.
                        dp.Value = p.Value ?? DBNull.Value;
                        cmd.Parameters.Add(dp);
                    }
                    int n = cmd.ExecuteNonQuery();
                    // Copying back happens only after a successful run; if the command throws, the
                    // caller's output parameters keep their earlier values.
                    foreach (OracleParameter p in parms)
                    {
                        if (p.Direction != ParameterDirection.Input) p.Value = cmd.Parameters[p.ParameterName].Value;
                    }
                    return n;
                }
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
