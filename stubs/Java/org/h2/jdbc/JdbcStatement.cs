// Stand-in for org.h2.jdbc.JdbcStatement (the H2 database, served by IKVM in the product).
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace org.h2.jdbc
{
    public class JdbcStatement : java.lang.Object, java.sql.Statement
    {
        internal readonly JdbcConnection connection;
        private readonly List<string> _batch = new List<string>();
        private JdbcResultSet _results;

        internal JdbcStatement(JdbcConnection connection) { this.connection = connection; }

        internal java.sql.ResultSet query(SqliteCommand cmd)
        {
            _results?.close();
            try
            {
                return _results = new JdbcResultSet(cmd, cmd.ExecuteReader());
            }
            catch (SqliteException e)
            {
                cmd.Dispose();
                throw JdbcConnection.convert(e);
            }
        }

        internal static int update(SqliteCommand cmd)
        {
            using (cmd)
            {
                try { return cmd.ExecuteNonQuery(); }
                catch (SqliteException e) { throw JdbcConnection.convert(e); }
            }
        }

        public virtual java.sql.ResultSet executeQuery(string sql) => query(connection.command(sql));

        public virtual int executeUpdate(string sql) => update(connection.command(sql));

        public virtual void addBatch(string sql) => _batch.Add(sql);

        public virtual int[] executeBatch()
        {
            var counts = new int[_batch.Count];
            try
            {
                for (int i = 0; i < counts.Length; i++) counts[i] = executeUpdate(_batch[i]);
            }
            finally
            {
                _batch.Clear();
            }
            return counts;
        }

        public virtual void close()
        {
            _results?.close();
            _results = null;
        }
    }
}
