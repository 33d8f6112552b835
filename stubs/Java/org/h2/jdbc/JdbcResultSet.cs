// Stand-in for org.h2.jdbc.JdbcResultSet (the H2 database, served by IKVM in the product), over an SQLite reader.
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace org.h2.jdbc
{
    public class JdbcResultSet : java.lang.Object, java.sql.ResultSet, java.sql.ResultSetMetaData
    {
        private readonly SqliteCommand _cmd;
        private readonly SqliteDataReader _reader;
        private bool _wasNull;

        internal JdbcResultSet(SqliteCommand cmd, SqliteDataReader reader)
        {
            _cmd = cmd;
            _reader = reader;
        }

        public virtual bool next()
        {
            try { return _reader.Read(); }
            catch (SqliteException e) { throw JdbcConnection.convert(e); }
        }

        private object value(int columnIndex)
        {
            if (_reader.IsClosed) throw new java.sql.SQLException("The object is already closed");
            if (columnIndex < 1 || columnIndex > _reader.FieldCount) throw new java.sql.SQLException("Invalid value \"" + columnIndex + "\" for parameter \"columnIndex\"");
            object v;
            try { v = _reader.GetValue(columnIndex - 1); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException) { v = _reader.GetString(columnIndex - 1); }
            _wasNull = v == null || v is DBNull;
            return _wasNull ? null : v;
        }

        private int index(string columnLabel)
        {
            for (int i = 0; i < _reader.FieldCount; i++)
                if (string.Equals(_reader.GetName(i), columnLabel, StringComparison.OrdinalIgnoreCase)) return i + 1;
            throw new java.sql.SQLException("Column \"" + columnLabel + "\" not found");
        }

        public virtual string getString(int columnIndex)
        {
            switch (value(columnIndex))
            {
                case null: return null;
                case string s: return s;
                case bool b: return b ? "TRUE" : "FALSE";
                case DateTime d: return java.sql.Timestamp.of(d).toString();
                case IConvertible c: return c.ToString(CultureInfo.InvariantCulture);
                case object o: return o.ToString();
            }
        }

        public virtual string getString(string columnLabel) => getString(index(columnLabel));

        private T number<T>(int columnIndex, Func<object, T> convert)
        {
            object v = value(columnIndex);
            if (v == null) return default(T);
            if (v is bool b) v = b ? 1 : 0;
            try { return convert(v is string s ? (object)decimal.Parse(s, CultureInfo.InvariantCulture) : v); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                throw new java.sql.SQLException("Data conversion error converting \"" + v + "\"");
            }
        }

        public virtual int getInt(int columnIndex) => number(columnIndex, v => Convert.ToInt32(v, CultureInfo.InvariantCulture));

        public virtual int getInt(string columnLabel) => getInt(index(columnLabel));

        public virtual long getLong(int columnIndex) => number(columnIndex, v => Convert.ToInt64(v, CultureInfo.InvariantCulture));

        public virtual double getDouble(int columnIndex) => number(columnIndex, v => Convert.ToDouble(v, CultureInfo.InvariantCulture));

        public virtual bool getBoolean(int columnIndex)
        {
            object v = value(columnIndex);
            if (v is string s && (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("false", StringComparison.OrdinalIgnoreCase)))
                return s.Length == 4;
            return v != null && number(columnIndex, o => Convert.ToDouble(o, CultureInfo.InvariantCulture)) != 0;
        }

        public virtual java.sql.Timestamp getTimestamp(int columnIndex)
        {
            switch (value(columnIndex))
            {
                case null: return null;
                case DateTime d: return java.sql.Timestamp.of(d);
                case string s when DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime d): return java.sql.Timestamp.of(d);
                case long ms: return new java.sql.Timestamp(ms);
                case object o: throw new java.sql.SQLException("Data conversion error converting \"" + o + "\"");
            }
        }

        public virtual object getObject(int columnIndex)
        {
            object v = value(columnIndex);
            return v is DateTime d ? java.sql.Timestamp.of(d) : v;
        }

        public virtual bool wasNull() => _wasNull;

        public virtual java.sql.ResultSetMetaData getMetaData() => this;

        public virtual int getColumnCount() => _reader.FieldCount;

        public virtual string getColumnName(int column) => _reader.GetName(column - 1);

        // The JDBC type from the declared column type, else from the value type SQLite reports.
        public virtual int getColumnType(int column)
        {
            string t = (_reader.GetDataTypeName(column - 1) ?? "").ToUpperInvariant();
            if (t.Contains("BIGINT")) return java.sql.Types.BIGINT;
            if (t.Contains("TINYINT")) return java.sql.Types.TINYINT;
            if (t.Contains("SMALLINT")) return java.sql.Types.SMALLINT;
            if (t.Contains("INT")) return java.sql.Types.INTEGER;
            if (t.Contains("BOOL") || t == "BIT") return java.sql.Types.BOOLEAN;
            if (t.Contains("VARCHAR")) return java.sql.Types.VARCHAR;
            if (t.Contains("CHAR")) return java.sql.Types.CHAR;
            if (t.Contains("CLOB") || t.Contains("TEXT")) return java.sql.Types.CLOB;
            if (t.Contains("TIMESTAMP") || t.Contains("DATETIME")) return java.sql.Types.TIMESTAMP;
            if (t.Contains("DATE")) return java.sql.Types.DATE;
            if (t.Contains("DOUBLE") || t.Contains("FLOAT")) return java.sql.Types.DOUBLE;
            if (t.Contains("REAL")) return java.sql.Types.REAL;
            if (t.Contains("DEC") || t.Contains("NUMERIC")) return java.sql.Types.DECIMAL;
            if (t.Contains("BLOB") || t.Contains("BINARY")) return java.sql.Types.BLOB;
            Type f = _reader.GetFieldType(column - 1);
            if (f == typeof(long) || f == typeof(int)) return java.sql.Types.BIGINT;
            if (f == typeof(double)) return java.sql.Types.DOUBLE;
            if (f == typeof(string)) return java.sql.Types.VARCHAR;
            return java.sql.Types.OTHER;
        }

        public virtual void close()
        {
            _reader.Dispose();
            _cmd.Dispose();
        }
    }
}
