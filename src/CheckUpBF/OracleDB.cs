using System.Data;
using System.Data.OracleClient;

namespace CheckUpBF
{
    /// <summary>
    /// Collects System.Data.OracleClient parameters on a command and runs a stored procedure with
    /// them through ZylDataAccessOracle.
    /// </summary>
    public class OracleDB
    {
        public OracleCommand OracleCmd = new OracleCommand();

        public void SetParameters(string name, object value, OracleType type)
        {
            OracleParameter p = new OracleParameter(name, type);
            p.Value = value;
            OracleCmd.Parameters.Add(p);
        }

        public int ExecuteParaProcedure(string procName)
        {
            OracleParameter[] parms = new OracleParameter[OracleCmd.Parameters.Count];
            for (int i = 0; i < parms.Length; i++) parms[i] = OracleCmd.Parameters[i];
            return new ZylDataAccessOracle().ExecuteNonQuery(CommandType.StoredProcedure, procName, parms);
        }
    }
}
