using System;
using System.IO;
using com.daltedor.common;
using Xunit;

namespace Harmony.Tests.Common
{
    // The repositories' database: JDataBaseUtil opens a jdbc:h2 URL as a real database file.
    public class JDataBaseUtilTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "jdbtest-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        private string Url(string name) => "jdbc:h2:" + _dir + "/" + name + ";CIPHER=AES;FILE_LOCK=FS";

        [Fact]
        public void CreatesDatabaseFileAndKeepsCommittedRows()
        {
            var pool = JDataBaseUtil.createDataSource(Url("activities"), "harmon.ie", "pw DB_PASSWORD_PLACEHOLDER");
            var connection = pool.getConnection();
            connection.setAutoCommit(false);
            var ddl = connection.createStatement();
            ddl.addBatch("CREATE TABLE IF NOT EXISTS TOKENS (FAV_ID VARCHAR(255) PRIMARY KEY, TOKEN VARCHAR(255), SAVED TIMESTAMP)");
            ddl.executeBatch();
            var insert = connection.prepareStatement("INSERT INTO TOKENS (FAV_ID, TOKEN, SAVED) VALUES (?, ?, ?)");
            insert.setString(1, "fav1");
            insert.setString(2, "t-1");
            insert.setTimestamp(3, new java.sql.Timestamp(1500000000000L));
            Assert.Equal(1, insert.executeUpdate());
            connection.commit();
            connection.close();
            JDataBaseUtil.disposeDataSource(pool);

            Assert.True(File.Exists(Path.Combine(_dir, "activities.h2.db")));
            pool = JDataBaseUtil.createDataSource(Url("activities"), "harmon.ie", "pw DB_PASSWORD_PLACEHOLDER");
            connection = pool.getConnection();
            var query = connection.prepareStatement("SELECT TOKEN, SAVED FROM TOKENS WHERE FAV_ID = ?");
            query.setString(1, "fav1");
            var rs = query.executeQuery();
            Assert.True(rs.next());
            Assert.Equal("t-1", rs.getString("TOKEN"));
            Assert.Equal(1500000000000L, rs.getTimestamp(2).getTime());
            Assert.False(rs.next());
            connection.close();
            JDataBaseUtil.disposeDataSource(pool);
        }

        [Fact]
        public void RolledBackRowsAreGone()
        {
            var pool = JDataBaseUtil.createDataSource(Url("rollback"), "harmon.ie", "pw");
            var connection = pool.getConnection();
            connection.createStatement().executeUpdate("CREATE TABLE T (V INT)");
            connection.setAutoCommit(false);
            connection.createStatement().executeUpdate("INSERT INTO T VALUES (1)");
            connection.rollback();
            var rs = connection.createStatement().executeQuery("SELECT COUNT(*) FROM T");
            Assert.True(rs.next());
            Assert.Equal(0, rs.getInt(1));
            connection.close();
            JDataBaseUtil.disposeDataSource(pool);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var pool = JDataBaseUtil.createDataSource(Url("secured"), "harmon.ie", "old DB_PASSWORD_PLACEHOLDER");
            pool.getConnection().close();
            JDataBaseUtil.disposeDataSource(pool);

            pool = JDataBaseUtil.createDataSource(Url("secured"), "harmon.ie", "new DB_PASSWORD_PLACEHOLDER");
            Assert.Throws<java.sql.SQLException>(() => pool.getConnection());
            JDataBaseUtil.disposeDataSource(pool);
        }

        [Fact]
        public void DisposedPoolGivesNoConnections()
        {
            var pool = JDataBaseUtil.createDataSource(Url("disposed"), "harmon.ie", "pw");
            var open = pool.getConnection();
            JDataBaseUtil.disposeDataSource(pool);
            Assert.Throws<java.sql.SQLException>(() => open.createStatement().executeQuery("SELECT 1"));
            Assert.Throws<java.lang.IllegalStateException>(() => pool.getConnection());
        }
    }
}
