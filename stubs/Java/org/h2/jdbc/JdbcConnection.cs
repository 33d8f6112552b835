// Stand-in for org.h2.jdbc.JdbcConnection (the H2 database, served by IKVM in the product), over an SQLite connection.
using Mono.Data.Sqlite;

namespace org.h2.jdbc
{
    public class JdbcConnection : java.lang.Object, java.sql.Connection
    {
        private readonly SqliteConnection _connection;
        private readonly jdbcx.JdbcConnectionPool _pool;
        private SqliteTransaction _transaction;
        private bool _autoCommit = true;

        internal JdbcConnection(SqliteConnection connection, jdbcx.JdbcConnectionPool pool)
        {
            _connection = connection;
            _pool = pool;
        }

        // A command joined to the open transaction; with auto-commit off the transaction starts here.
        internal SqliteCommand command(string sql)
        {
            if (_connection.State != System.Data.ConnectionState.Open) throw new java.sql.SQLException("The object is already closed");
            if (!_autoCommit && _transaction == null) _transaction = _connection.BeginTransaction();
            var cmd = _connection.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = _transaction;
            return cmd;
        }

        public virtual java.sql.Statement createStatement() => new JdbcStatement(this);

        public virtual java.sql.PreparedStatement prepareStatement(string sql) => new JdbcPreparedStatement(this, sql);

        public virtual void setAutoCommit(bool autoCommit)
        {
            if (autoCommit && _transaction != null) commit();
            _autoCommit = autoCommit;
        }

        // H2 takes read-only as a hint only.
        public virtual void setReadOnly(bool readOnly) { }

        public virtual void commit()
        {
            try { _transaction?.Commit(); }
            catch (SqliteException e) { throw convert(e); }
            finally { _transaction = null; }
        }

        public virtual void rollback()
        {
            try { _transaction?.Rollback(); }
            catch (SqliteException e) { throw convert(e); }
            finally { _transaction = null; }
        }

        // Uncommitted work is rolled back, as H2 does on close.
        public virtual void close()
        {
            if (isClosed()) return;
            try { _transaction?.Rollback(); } catch (SqliteException) { }
            _transaction = null;
            _connection.Dispose();
            _pool.closed(this);
        }

        private bool isClosed() => _connection.State != System.Data.ConnectionState.Open;

        internal static java.sql.SQLException convert(System.Exception e)
        {
            if (e is java.sql.SQLException sql) return sql;
            return new java.sql.SQLException(e.Message, e);
        }
    }
}
