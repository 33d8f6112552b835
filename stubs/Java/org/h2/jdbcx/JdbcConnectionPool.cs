// Stand-in for org.h2.jdbcx.JdbcConnectionPool (the H2 database, served by IKVM in the product).
// The database lives in an SQLite file through Mono.Data.Sqlite: jdbc:h2:<path>[;OPTION=...] opens <path>.h2.db.
// H2 options (FILE_LOCK, MODE, CIPHER ...) are accepted and not applied; user and password are checked as H2 does.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace org.h2.jdbcx
{
    public class JdbcConnectionPool : java.lang.Object, javax.sql.DataSource
    {
        private readonly string _file;
        private readonly int _credentials;
        private readonly List<jdbc.JdbcConnection> _open = new List<jdbc.JdbcConnection>();
        private bool _disposed;

        private JdbcConnectionPool(string file, string user, string password)
        {
            _file = file;
            // H2 keeps the user and password in the database; here a hash of both is kept in PRAGMA user_version.
            int h = java.lang.String.instancehelper_hashCode((user ?? "").ToUpperInvariant() + "\n" + (password ?? ""));
            _credentials = h == 0 ? 1 : h;
        }

        public static JdbcConnectionPool create(string url, string user, string password)
        {
            if (url == null || !url.StartsWith("jdbc:h2:")) throw new java.lang.IllegalArgumentException("Not an H2 URL: " + url);
            string path = url.Substring("jdbc:h2:".Length).Split(';')[0];
            if (path.StartsWith("file:")) path = path.Substring("file:".Length);
            if (path.StartsWith("~")) path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + path.Substring(1);
            return new JdbcConnectionPool(path + ".h2.db", user, password);
        }

        public virtual java.sql.Connection getConnection()
        {
            lock (_open)
            {
                if (_disposed) throw new java.lang.IllegalStateException("Connection pool has been disposed.");
            }
            var connection = new SqliteConnection("Data Source=" + _file + ";Version=3;Default Timeout=30");
            try
            {
                string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(_file));
                if (!string.IsNullOrEmpty(dir)) System.IO.Directory.CreateDirectory(dir);
                connection.Open();
                checkCredentials(connection);
            }
            catch (System.Exception e) when (e is SqliteException || e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                connection.Dispose();
                throw jdbc.JdbcConnection.convert(e);
            }
            var result = new jdbc.JdbcConnection(connection, this);
            lock (_open) _open.Add(result);
            return result;
        }

        private void checkCredentials(SqliteConnection connection)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "PRAGMA user_version";
                int stored = System.Convert.ToInt32(cmd.ExecuteScalar());
                if (stored == _credentials) return;
                if (stored != 0) throw new java.sql.SQLException("Wrong user name or password");
                cmd.CommandText = "PRAGMA user_version = " + _credentials;
                cmd.ExecuteNonQuery();
            }
        }

        internal void closed(jdbc.JdbcConnection connection)
        {
            lock (_open) _open.Remove(connection);
        }

        // Closes every connection still open and refuses new ones.
        public virtual void dispose()
        {
            jdbc.JdbcConnection[] open;
            lock (_open)
            {
                _disposed = true;
                open = _open.ToArray();
            }
            foreach (var c in open) c.close();
        }
    }
}
