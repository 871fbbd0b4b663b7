// Stand-in for the Websharp data-access framework's parameter collection (the real library
// cannot be had here): the members CheckUpBF calls, handed on to MySqlConnector.
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Websharp.Data
{
    /// <summary>
    /// Keeps parameters in a list, returned in the order added; a name lookup ignores case and
    /// gives the first match, or null when none matches, and a new parameter starts as an input.
    /// </summary>
    public class QueryParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public DbType DbType { get; set; }
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public int Size { get; set; }

        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }
    }

    public class QueryParameterCollection : IEnumerable<QueryParameter>
    {
        private readonly List<QueryParameter> items = new List<QueryParameter>();

        public int Count { get { return items.Count; } }

        public void Clear() { items.Clear(); }

        public QueryParameter this[int index] { get { return items[index]; } }

        public QueryParameter this[string name]
        {
            get { return items.Find(p => string.Equals(p.Name, name, System.StringComparison.OrdinalIgnoreCase)); }
        }

        public QueryParameter Add(string name, object value, DbType dbType)
        {
            var p = new QueryParameter { Name = name, Value = value, DbType = dbType };
            items.Add(p);
            return p;
        }

        // No type given: the value's own type is sent.
        public QueryParameter Add(string name, object value)
        {
            return Add(name, value, DbType.Object);
        }

        public IEnumerator<QueryParameter> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
