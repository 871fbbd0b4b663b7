// Stand-in for the Websharp data-access framework's OracleDataAccess (the real library cannot be
// had here): the members CheckUpBF calls, handed on to MySqlConnector and so to MariaDB running in
// Oracle mode. The connection string is the host program's setting "CheckUp" in its .config
// (the LIS database's: "CheckUpLis").
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Text;
using MySqlConnector;

namespace Websharp.Data
{
    public class OracleDataAccess
    {
        private readonly MySqlConnection conn;

        public OracleDataAccess()
        {
            conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["CheckUp"].ConnectionString);
        }

        // The LIS database: a second connection string, handed over by GetconnectStringLis.
        public OracleDataAccess(string connectionString)
        {
            conn = new MySqlConnection(connectionString);
        }

        public DbConnection DbConnection { get { return conn; } }

        public string GetconnectString() { return conn.ConnectionString; }

        // The LIS database's connection string: the host program's setting "CheckUpLis".
        public string GetconnectStringLis() { return ConfigurationManager.ConnectionStrings["CheckUpLis"].ConnectionString; }

        public bool IsClosed { get { return conn.State != ConnectionState.Open; } }

        public void Open()
        {
            if (conn.State != ConnectionState.Open) conn.Open();
        }

        public void Close()
        {
            conn.Close();
        }

        public DataSet ExecuteDataset(string sql) { return ExecuteDataset(CommandType.Text, sql, null); }
        public DataSet ExecuteDataset(string sql, QueryParameterCollection parms) { return ExecuteDataset(CommandType.Text, sql, parms); }
        public DataSet ExecuteDataset(CommandType type, string sql) { return ExecuteDataset(type, sql, null); }

        public DataSet ExecuteDataset(CommandType type, string sql, QueryParameterCollection parms)
        {
            var ds = new DataSet();
            Run(type, sql, parms, cmd => new MySqlDataAdapter(cmd).Fill(ds));
            return ds;
        }

        public DataSet ExecuteDataset(CommandType type, string sql, QueryParameterCollection parms, DataSet ds, string tableName)
        {
            Run(type, sql, parms, cmd => new MySqlDataAdapter(cmd).Fill(ds, tableName));
            return ds;
        }

        public int ExecuteNonQuery(string sql) { return ExecuteNonQuery(CommandType.Text, sql, null); }
        public int ExecuteNonQuery(string sql, QueryParameterCollection parms) { return ExecuteNonQuery(CommandType.Text, sql, parms); }
        public int ExecuteNonQuery(CommandType type, string sql) { return ExecuteNonQuery(type, sql, null); }

        public int ExecuteNonQuery(CommandType type, string sql, QueryParameterCollection parms)
        {
            int n = 0;
            Run(type, sql, parms, cmd => n = cmd.ExecuteNonQuery());
            return n;
        }

        public object ExecuteScalar(string sql) { return ExecuteScalar(CommandType.Text, sql, null); }
        public object ExecuteScalar(CommandType type, string sql) { return ExecuteScalar(type, sql, null); }

        public object ExecuteScalar(CommandType type, string sql, QueryParameterCollection parms)
        {
            object o = null;
            Run(type, sql, parms, cmd => o = cmd.ExecuteScalar());
            return o;
        }

        private void Run(CommandType type, string sql, QueryParameterCollection parms, System.Action<MySqlCommand> act)
        {
            bool wasClosed = IsClosed;
            Open();
            try
            {
                using (var cmd = new MySqlCommand(type == CommandType.Text ? ToMariaDb(sql, parms, BareFunctions()) : sql, conn))
                {
                    cmd.CommandType = type;
                    if (parms != null)
                    {
                        foreach (QueryParameter p in parms)
                        {
                            // Oracle reads an empty string as null.
                            var mp = new MySqlParameter { ParameterName = p.Name, Direction = p.Direction, Value = p.Value == null || "".Equals(p.Value) ? System.DBNull.Value : p.Value };
                            // An output comes back as the database sets it, whatever type the caller declared.
                            if (p.Direction == ParameterDirection.Input && p.DbType != DbType.Object) mp.DbType = p.DbType;
                            cmd.Parameters.Add(mp);
                        }
                    }
                    if (type == CommandType.StoredProcedure) AddOmitted(cmd);
                    act(cmd);
                    if (parms != null)
                    {
                        foreach (QueryParameter p in parms)
                        {
                            if (p.Direction != ParameterDirection.Input) p.Value = cmd.Parameters[p.Name].Value;
                        }
                    }
                }
            }
            finally
            {
                if (wasClosed) Close();
            }
        }

        // Oracle lets a caller leave out a procedure parameter that has a default; MariaDB has no
        // defaults, so an omitted input goes in as null (the procedure applies its default).
        // Oracle also takes a plain input for an IN OUT parameter; MariaDB needs a variable there.
        // A procedure's parameter modes, read once per database and procedure.
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.Dictionary<string, string>> ParameterModes =
            new System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.Dictionary<string, string>>(System.StringComparer.OrdinalIgnoreCase);

        private void AddOmitted(MySqlCommand cmd)
        {
            var modes = ParameterModes.GetOrAdd(conn.Database + "." + cmd.CommandText, _ =>
            {
                var found = new System.Collections.Generic.Dictionary<string, string>();
                using (var q = new MySqlCommand("select parameter_name, parameter_mode from information_schema.parameters where specific_schema = database() and specific_name = @n and parameter_mode in ('IN', 'INOUT')", conn))
                {
                    q.Parameters.AddWithValue("@n", cmd.CommandText);
                    using (var r = q.ExecuteReader()) while (r.Read()) found[r.GetString(0)] = r.GetString(1);
                }
                return found;
            });
            foreach (var m in modes)
            {
                if (!cmd.Parameters.Contains(m.Key)) cmd.Parameters.AddWithValue(m.Key, System.DBNull.Value);
                if (m.Value == "INOUT" && cmd.Parameters[m.Key].Direction == ParameterDirection.Input) cmd.Parameters[m.Key].Direction = ParameterDirection.InputOutput;
            }
        }

        // Oracle calls a stored function that takes no parameters without brackets; MariaDB needs "()".
        // This database's such functions, read once per database.
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.HashSet<string>> Bare =
            new System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.HashSet<string>>(System.StringComparer.OrdinalIgnoreCase);

        private System.Collections.Generic.HashSet<string> BareFunctions()
        {
            return Bare.GetOrAdd(conn.Database, _ =>
            {
                var found = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
                using (var q = new MySqlCommand("select routine_name from information_schema.routines r where routine_schema = database() and routine_type = 'FUNCTION' and not exists (select 1 from information_schema.parameters p where p.specific_schema = r.routine_schema and p.specific_name = r.specific_name and p.ordinal_position > 0)", conn))
                using (var r = q.ExecuteReader()) while (r.Read()) found.Add(r.GetString(0));
                return found;
            });
        }

        // Oracle binds ":name" (or ": name"); MySqlConnector reads "@name". The names "key", "show" and "describe", which
        // MariaDB reserves, are quoted. A number run into a keyword ("5and", which MariaDB reads as one name)
        // is parted. An ideographic space, full-width parentheses and a full-width comma (U+3000, U+FF08, U+FF09,
        // U+FF0C), which Oracle reads as their plain forms, become those.
        // Quoted text is left alone.
        private static readonly System.Collections.Generic.HashSet<string> Reserved = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase) { "key", "show", "describe" };

        private static string ToMariaDb(string sql, QueryParameterCollection parms, System.Collections.Generic.HashSet<string> bare)
        {
            var ic = System.Text.RegularExpressions.RegexOptions.IgnoreCase;
            // Oracle's "listagg(x, sep) within group (order by ...)" is MariaDB's "group_concat(x order by ... separator sep)".
            sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\blistagg\s*\(\s*([^(),]+?)\s*,\s*('[^']*')\s*\)\s*within\s+group\s*\(\s*(order\s+by\s+[^()]+?)\s*\)", "group_concat($1 $3 separator $2)", ic);
            // Oracle reads '' as null, so "decode(x, '', a, ...)" gives a when x is null.
            sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\bdecode\s*\(\s*([^(),']+?)\s*,\s*''\s*,", "decode($1, null,", ic);
            // Oracle adds a number of days to a date (sysdate, or a column named ..._time or ..._date): a number, a column or a bracketed query.
            sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\b(sysdate|\w+_(?:time|date))\s*\+\s*(-?\w+|\([^()]*\))", "$1 + interval $2 day", ic);
            // Oracle's tree walk "select cols from t [a] connect by prior p = c start with cond" (the two clauses either way round) is a recursive with.
            sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\bstart\s+with\s+(.+?)\s+(connect\s+by\s+prior\s+[\w.]+\s*=\s*[\w.]+)", "$2 start with $1", ic);
            sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\bselect\s+([^()]+?)\s+from\s+(\w+)(\s+\w+)?\s+connect\s+by\s+prior\s+(?:\w+\.)?(\w+)\s*=\s*(?:\w+\.)?(\w+)\s+start\s+with\s+([^()]+?)(?=\s*\)|\s+order\s+by\b|\s*$)",
                m => string.Format("with recursive {1}_tree as (select * from {1}{2} where {5} union select c.* from {1} c join {1}_tree p on c.{4} = p.{3}) select {0} from {1}_tree {6}",
                    m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value, m.Groups[5].Value, m.Groups[6].Value, m.Groups[3].Success ? m.Groups[3].Value.Trim() : m.Groups[2].Value), ic);
            // Oracle's "instr(s, t, 1, 1)" (the first t from the start) is MariaDB's "instr(s, t)".
            sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\binstr\s*\(\s*([^(),]+?)\s*,\s*([^(),]+?)\s*,\s*1\s*,\s*1\s*\)", "instr($1, $2)", ic);
            // Oracle's "delete t where ..." is MariaDB's "delete from t where ...", and "delete [from] t a where ..." is "delete a from t a where ...".
            sql = System.Text.RegularExpressions.Regex.Replace(sql, @"^(\s*delete)\s+(?!\s|from\b)", "$1 from ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            sql = System.Text.RegularExpressions.Regex.Replace(sql, @"^(\s*delete)\s+from\s+(\w+)\s+(?!where\b)(\w+)\s+where\b", "$1 $3 from $2 $3 where", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var sb = new StringBuilder(sql.Length);
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (IsWordChar(c) && (i == 0 || !IsWordChar(sql[i - 1])))
                {
                    int j = i;
                    while (j < sql.Length && IsWordChar(sql[j])) j++;
                    string word = sql.Substring(i, j - i);
                    var glued = System.Text.RegularExpressions.Regex.Match(word, @"^([0-9]+)([A-Za-z]{2,}\w*)$");
                    if (glued.Success) word = glued.Groups[1].Value + " " + glued.Groups[2].Value;
                    int colon = i - 1;
                    while (colon >= 0 && sql[colon] == ' ') colon--;
                    bool bind = colon >= 0 && sql[colon] == ':' && parms != null && parms[word] != null;
                    if (!bind && Reserved.Contains(word)) word = "\"" + word.ToLowerInvariant() + "\"";
                    int next = j;
                    while (next < sql.Length && sql[next] == ' ') next++;
                    if (!bind && bare.Contains(word) && (next == sql.Length || sql[next] != '(') && (i == 0 || sql[i - 1] != '.')) word += "()";
                    if (bind) { sb.Length -= i - 1 - colon; sb[sb.Length - 1] = '@'; }
                    sb.Append(word);
                    i = j - 1;
                    continue;
                }
                sb.Append(quote != '\0' ? c : c == '\u3000' ? ' ' : c == '\uFF08' ? '(' : c == '\uFF09' ? ')' : c == '\uFF0C' ? ',' : c);
            }
            return sb.ToString();
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';
        }
    }
}
