using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using MySqlConnector;

namespace CheckUpBF
{
    /// <summary>
    /// Runs a stored procedure with OracleType parameters (Blob for images and signatures) on the
    /// "CheckUp" connection: parameters are gathered on OracleCmd, and outputs are read back from it.
    /// </summary>
    public class OracleDB
    {
        public OracleCommand OracleCmd { get; } = new OracleCommand();

        public void SetParameters(string name, object value, OracleType type)
        {
            OracleCmd.Parameters.Add(new OracleParameter(name, type) { Value = value ?? System.DBNull.Value });
        }

        public int ExecuteParaProcedure(string procName)
        {
            using (var conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["CheckUp"].ConnectionString))
            using (var cmd = new MySqlCommand(procName, conn) { CommandType = CommandType.StoredProcedure })
            {
                foreach (OracleParameter p in OracleCmd.Parameters)
                {
                    var mp = new MySqlParameter { ParameterName = p.ParameterName, Direction = p.Direction, Value = p.Value };
                    if (p.Direction == ParameterDirection.Input) mp.DbType = p.DbType;
                    cmd.Parameters.Add(mp);
                }
                conn.Open();
                int n = cmd.ExecuteNonQuery();
                foreach (OracleParameter p in OracleCmd.Parameters)
                {
                    if (p.Direction != ParameterDirection.Input) p.Value = cmd.Parameters[p.ParameterName].Value;
                }
                return n;
            }
        }
    }
}
