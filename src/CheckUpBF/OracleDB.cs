using System.Data;
using System.Data.OracleClient;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Runs a stored procedure whose parameters are given as OracleParameters (OracleType, so a Blob
    /// can go in), on the same database connection as OracleDataAccess.
    /// </summary>
    public class OracleDB
    {
        public OracleCommand OracleCmd { get; } = new OracleCommand();

        public void SetParameters(string name, object value, OracleType type)
        {
            OracleParameter p = new OracleParameter(name, type);
            p.Value = value ?? System.DBNull.Value;
            OracleCmd.Parameters.Add(p);
        }

        public int ExecuteParaProcedure(string procName)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            foreach (OracleParameter p in OracleCmd.Parameters)
            {
                QueryParameter q = parms.Add(p.ParameterName, p.Value, ToDbType(p.OracleType));
                q.Direction = p.Direction;
                q.Size = p.Size;
            }
            int n = new OracleDataAccess().ExecuteNonQuery(CommandType.StoredProcedure, procName, parms);
            foreach (OracleParameter p in OracleCmd.Parameters)
            {
                if (p.Direction != ParameterDirection.Input) p.Value = parms[p.ParameterName].Value;
            }
            return n;
        }

        private static DbType ToDbType(OracleType t)
        {
            switch (t)
            {
                case OracleType.Blob:
                case OracleType.Raw:
                case OracleType.LongRaw: return DbType.Binary;
                case OracleType.Int16:
                case OracleType.Int32:
                case OracleType.UInt16:
                case OracleType.UInt32: return DbType.Int32;
                case OracleType.Number:
                case OracleType.Float:
                case OracleType.Double: return DbType.Decimal;
                case OracleType.DateTime:
                case OracleType.Timestamp: return DbType.DateTime;
                default: return DbType.String;
            }
        }
    }
}
