#if !NET451
using ikvm.lang;
#endif
using ikvm.@internal;
using java.io;
using java.lang;
using java.sql;
using java.util;
using java.util.logging;
using javax.sql;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.utils;
using org.eclipse.core.runtime;
using Platform = org.eclipse.core.runtime.Platform;

namespace com.daltedor.sharepoint.sidebar
{
    public abstract class DBRepository : com.daltedor.common.DisposableBase
    {
    static DBRepository()
    {
      Log = Logger.getLogger(ClassLiteral<com.daltedor.sharepoint.sidebar.DBRepository>.Value.getName());
      _connectedDBs = (Set) new java.util.HashSet();
    }

    private static Logger Log;

    private static Set _connectedDBs;

    private string _dbFile;

    protected internal abstract string[] getDdlStatements();

    private DataSource _pool;

    public virtual DataSource getDatabase()
    {
      return this._pool;
    }

    public static string getDbPath()
    {
      return !com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.getApplicationConfiguration().getStoreConfigurationOnlyInRoamingProfile() ? Platform.getLocation().toOSString() : JFileUtil.getUserOSGILocation();
    }

    protected internal DBRepository(string dbDir, string dbName, string dbPassword, string dbFeatures)
    {
      if (JTextUtil.IsNullOrEmpty(dbFeatures))
        dbFeatures = "FILE_LOCK=FS";
      this._dbFile = new StringBuilder(String.valueOf((object) dbDir)).append('/').append(dbName).toString();
      string url = JTextUtil.format("jdbc:h2:{0}{1}{2}", new object[] { this._dbFile, dbPassword == null ? "" : ";CIPHER=AES", new StringBuilder(";").append(dbFeatures).toString() });
      string password = new StringBuilder(dbPassword == null ? "" : new StringBuilder(String.valueOf((object) dbPassword)).append(" ").toString()).append("DB_PASSWORD_PLACEHOLDER").toString();
      this._pool = JDataBaseUtil.createDataSource(url, "harmon.ie", password);
      this.createRepository();
    }

    public DBRepository(string dbName, string dbPassword)
      : this(DBRepository.getDbPath(), dbName, dbPassword, (string) null)
    {
    }

    protected internal virtual void createRepository()
    {
      Connection connection = this.getConnection();
      try
      {
        connection.setAutoCommit(false);
        Statement statement = connection.createStatement();
        string[] sqlStatements = this.getDdlStatements();
        for (int index = 0; index < sqlStatements.Length; ++index)
          statement.addBatch(sqlStatements[index]);
        statement.executeBatch();
        com.daltedor.sharepoint.sidebar.DBRepository.commitConnection(connection);
      }
      catch (SQLException sqlException)
      {
        com.daltedor.sharepoint.sidebar.DBRepository.rollbackConnection(connection);
        throw new RepositoryException("Failed executing ddl batch", (System.Exception) sqlException);
      }
      finally
      {
        com.daltedor.sharepoint.sidebar.DBRepository.closeConnection(connection);
      }
    }

    protected internal virtual Connection getConnection()
    {
      try
      {
        DBRepository.Log.fine("Getting connection");
        return this._pool.getConnection();
      }
      catch (System.Exception ex)
      {
        lock (com.daltedor.sharepoint.sidebar.DBRepository._connectedDBs)
        {
          if (com.daltedor.sharepoint.sidebar.DBRepository._connectedDBs.contains(this._dbFile))
            throw new RepositoryException("Failed getting connection", ex);
        }
        try
        {
          DBRepository.Log.severe("Marking DB as corrupted and restarting with an empty one");
          this.markDbAsCorrupted();
          return this._pool.getConnection();
        }
        catch (System.Exception ex2)
        {
          throw new RepositoryException("Failed getting connection", ex2);
        }
      }
      finally
      {
        lock (com.daltedor.sharepoint.sidebar.DBRepository._connectedDBs)
        {
          com.daltedor.sharepoint.sidebar.DBRepository._connectedDBs.add(this._dbFile);
        }
      }
    }

    public DBRepository(string dbName, string dbPassword, string dbFeatures)
      : this(DBRepository.getDbPath(), dbName, dbPassword, dbFeatures)
    {
    }

    protected internal override void disposeInternal()
    {
      JDataBaseUtil.disposeDataSource(this._pool);
      DBRepository.Log.fine(JTextUtil.format("Disposed DB '{0}'.", new object[] { this._dbFile }));
    }

    protected internal static void commitConnection(Connection connection)
    {
      try
      {
        connection.commit();
        DBRepository.Log.fine("Commited transaction");
      }
      catch (SQLException ex)
      {
        SQLException sqlException = ex;
        RepositoryException repositoryException = new RepositoryException("Failed commiting transaction", (System.Exception) sqlException);
        throw repositoryException;
      }
    }

    protected internal static void rollbackConnection(Connection connection)
    {
      try
      {
        connection.rollback();
        DBRepository.Log.fine("Rolled back transaction");
      }
      catch (SQLException ex)
      {
        SQLException sqlException = ex;
        RepositoryException repositoryException = new RepositoryException("Failed rolling back transaction", (System.Exception) sqlException);
        throw repositoryException;
      }
    }

    protected internal static void closeConnection(Connection connection)
    {
      try
      {
        if (connection == null)
          return;
        connection.close();
        DBRepository.Log.fine("Closed connection");
      }
      catch (SQLException ex)
      {
        SQLException sqlException = ex;
        RepositoryException repositoryException = new RepositoryException("Failed closing connection", (System.Exception) sqlException);
        throw repositoryException;
      }
    }

    protected internal static void closeStatement(Statement statement)
    {
      try
      {
        if (statement == null)
          return;
        statement.close();
        DBRepository.Log.fine("Closed statement");
      }
      catch (SQLException ex)
      {
        SQLException sqlException = ex;
        RepositoryException repositoryException = new RepositoryException("Failed closing statement", (System.Exception) sqlException);
        throw repositoryException;
      }
    }

    private void markDbAsCorrupted()
    {
      try
      {
        File file1 = new File(new StringBuilder(String.valueOf((object) this._dbFile)).append(".h2.db").toString());
        File file2 = (File) null;
        for (int index = 0; index < 3; ++index)
        {
          file2 = new File(new StringBuilder(String.valueOf((object) this._dbFile)).append(".h2.db.corrupted").append(index <= 0 ? "" : new StringBuilder("_").append(index).toString()).toString());
          if (!file2.exists())
            break;
        }
        file2.delete();
        if (file1.renameTo(file2))
          return;
        file1.delete();
      }
      catch (System.Exception ex)
      {
        System.Exception exception = ex;
        DBRepository.Log.log(Level.SEVERE, "Failed to mark DB file as corrupted.", exception);
      }
    }

    public static string createId4DB(string val)
    {
      string encoded = Utils.toBase64(String.instancehelper_getBytes(val));
      return encoded.Replace("=", "").Replace("+", "$").Replace("/", "_");
    }

  }
}
