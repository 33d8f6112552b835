// Stand-in for org.h2.jdbc.JdbcPreparedStatement (the H2 database, served by IKVM in the product).
// H2's "MERGE INTO t (cols) KEY(k) VALUES(...)" runs as an UPDATE on the key and, when no row matched, an INSERT.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace org.h2.jdbc
{
    public class JdbcPreparedStatement : JdbcStatement, java.sql.PreparedStatement, java.sql.ParameterMetaData
    {
        private static readonly Regex Merge = new Regex(@"^\s*MERGE\s+INTO\s+(\S+)\s*\(([^)]*)\)\s*KEY\s*\(([^)]*)\)\s*VALUES\s*\((.*)\)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly string _sql;
        private readonly int _count;
        private object[] _params;
        private readonly List<object[]> _batch = new List<object[]>();
        // For MERGE: the UPDATE and its parameter order, then the INSERT.
        private readonly string _update, _insert;
        private readonly List<int> _updateOrder;

        internal JdbcPreparedStatement(JdbcConnection connection, string sql) : base(connection)
        {
            _sql = sql;
            _count = placeholders(sql).Count;
            _params = new object[_count];
            Match m = Merge.Match(sql);
            if (!m.Success) return;
            string[] cols = split(m.Groups[2].Value), keys = split(m.Groups[3].Value), values = split(m.Groups[4].Value);
            var paramOf = new Dictionary<string, string>();
            var indexOf = new Dictionary<string, int>();
            int n = 0;
            for (int i = 0; i < cols.Length && i < values.Length; i++)
            {
                paramOf[cols[i]] = values[i];
                if (values[i] == "?") indexOf[cols[i]] = n++;
            }
            _updateOrder = new List<int>();
            var set = new List<string>();
            foreach (string c in cols)
            {
                set.Add(c + "=" + paramOf[c]);
                if (indexOf.ContainsKey(c)) _updateOrder.Add(indexOf[c]);
            }
            var where = new List<string>();
            foreach (string k in keys)
            {
                where.Add(k + "=" + paramOf[k]);
                if (indexOf.ContainsKey(k)) _updateOrder.Add(indexOf[k]);
            }
            _update = "UPDATE " + m.Groups[1].Value + " SET " + string.Join(", ", set) + " WHERE " + string.Join(" AND ", where);
            _insert = "INSERT INTO " + m.Groups[1].Value + " (" + m.Groups[2].Value + ") VALUES (" + m.Groups[4].Value + ")";
        }

        private static string[] split(string list)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < list.Length; i++)
            {
                char c = list[i];
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
                else if (!quoted && depth == 0 && c == ',') { parts.Add(list.Substring(start, i - start).Trim()); start = i + 1; }
            }
            parts.Add(list.Substring(start).Trim());
            return parts.ToArray();
        }

        // Positions of the '?' parameters outside quotes and comments.
        private static List<int> placeholders(string sql)
        {
            var result = new List<int>();
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '"') { int j = sql.IndexOf(c, i + 1); i = j < 0 ? sql.Length : j; }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { int j = sql.IndexOf('\n', i); i = j < 0 ? sql.Length : j; }
                else if (c == '?') result.Add(i);
            }
            return result;
        }

        private SqliteCommand bind(string sql, object[] values, IList<int> order)
        {
            var cmd = connection.command(sql);
            for (int i = 0; i < (order?.Count ?? values.Length); i++)
                cmd.Parameters.Add(new SqliteParameter { Value = values[order == null ? i : order[i]] ?? System.DBNull.Value });
            return cmd;
        }

        private void set(int parameterIndex, object value)
        {
            if (parameterIndex < 1 || parameterIndex > _count) throw new java.sql.SQLException("Invalid value \"" + parameterIndex + "\" for parameter \"parameterIndex\"");
            _params[parameterIndex - 1] = value;
        }

        public virtual void setString(int parameterIndex, string x) => set(parameterIndex, x);
        public virtual void setInt(int parameterIndex, int x) => set(parameterIndex, x);
        public virtual void setLong(int parameterIndex, long x) => set(parameterIndex, x);
        public virtual void setBoolean(int parameterIndex, bool x) => set(parameterIndex, x);
        public virtual void setDouble(int parameterIndex, double x) => set(parameterIndex, x);
        public virtual void setTimestamp(int parameterIndex, java.sql.Timestamp x) => set(parameterIndex, x?.toDateTime());

        public virtual void setObject(int parameterIndex, object x)
        {
            switch (x)
            {
                case java.sql.Timestamp t: set(parameterIndex, t.toDateTime()); break;
                case java.util.Date d: set(parameterIndex, new java.sql.Timestamp(d.getTime()).toDateTime()); break;
                case java.lang.Number num: set(parameterIndex, num is java.lang.Double || num is java.lang.Float ? (object)num.doubleValue() : num.longValue()); break;
                case java.lang.Boolean b: set(parameterIndex, b.booleanValue()); break;
                default: set(parameterIndex, x); break;
            }
        }

        public virtual java.sql.ParameterMetaData getParameterMetaData() => this;

        public virtual int getParameterCount() => _count;

        public virtual java.sql.ResultSet executeQuery() => query(bind(_sql, _params, null));

        public virtual int executeUpdate() => run(_params);

        private int run(object[] values)
        {
            if (_update == null) return update(bind(_sql, values, null));
            if (update(bind(_update, values, _updateOrder)) == 0) update(bind(_insert, values, null));
            return 1;
        }

        public virtual void addBatch() => _batch.Add((object[])_params.Clone());

        public override int[] executeBatch()
        {
            var counts = new int[_batch.Count];
            try
            {
                for (int i = 0; i < counts.Length; i++) counts[i] = run(_batch[i]);
            }
            finally
            {
                _batch.Clear();
            }
            return counts;
        }
    }
}
