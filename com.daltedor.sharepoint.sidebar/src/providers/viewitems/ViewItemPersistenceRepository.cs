/*
 * Stores termsets (their terms, synonyms and merged-term links) in per-site, per-termset tables of
 * a file database under the user OSGi location, and loads them back into an ICustomTermSetData.
 * Each termset's tables are named by a table id built from the site key and the termset GUID. A
 * settings row under that id holds a validation key made of the schema version and a
 * caller-supplied external key. saveTerms drops and recreates the tables when that key does not
 * match, batches every insert, then writes the settings row; readTerms returns false unless the
 * row and key match. The read and write versions are static, so each new repository resets them
 * for all instances.
 */
using System;
using com.daltedor.obvaro.data;
using com.daltedor.common;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.obvaro.bridge;
using java.sql;
using java.io;
using java.util.logging;
using java.util;
using StringBuilder = java.lang.StringBuilder;

namespace com.daltedor.sharepoint.sidebar.providers.viewitems
{
  /// <summary>
  /// provide db operations for termsets cache.
  /// </summary>
  public class ViewItemPersistenceRepository : DBRepository, IViewItemPersister
  {
    /// <summary>
    /// Enum-style type for the two term-table layouts; ordinal 0 is 1.3 and ordinal 1 is 1.4, and
    /// the other members branch on the ordinal, so any new layout needs a case in each switch.
    /// </summary>
    internal sealed class TERMSET_SCHEMA_VERSION : java.lang.Enum
    {
      public static readonly TERMSET_SCHEMA_VERSION V_1_3 = new TERMSET_SCHEMA_VERSION("V_1_3", 0);

      public static readonly TERMSET_SCHEMA_VERSION V_1_4 = new TERMSET_SCHEMA_VERSION("V_1_4", 1);

      /// <summary>
      /// This text is the version part of the validation key, so it must stay stable: changing it
      /// would make every stored settings row fail the key check.
      /// </summary>
      public override string toString()
      {
        switch (ordinal())
        {
          case 1:
            return "1.4";
          default:
            return "1.3";
        }
      }

      /// <summary>
      /// Compares case-insensitively after turning null into empty, so "1.4" or "1.4" in any case
      /// gives V_1_4, "1.3" gives V_1_3, and null, "" or "2.0" give defval.
      /// </summary>
      public static TERMSET_SCHEMA_VERSION fromString(string ver, TERMSET_SCHEMA_VERSION defval)
      {
        return string.Equals(JTextUtil.nullToEmpty(ver), V_1_4.toString(), StringComparison.OrdinalIgnoreCase) ? V_1_4 : (string.Equals(JTextUtil.nullToEmpty(ver), V_1_3.toString(), StringComparison.OrdinalIgnoreCase) ? V_1_3 : defval);
      }

      /// <summary>
      /// Picks the SELECT template for the term table; any ordinal other than 1 falls back to the
      /// 1.3 layout, which has no description column.
      /// </summary>
      public static string getReadTermSchema(TERMSET_SCHEMA_VERSION ver)
      {
        switch (ver.ordinal())
        {
          case 1:
            return com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_ReadTerm_1_4;
          default:
            return com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_ReadTerm_1_3;
        }
      }

      /// <summary>
      /// Picks the INSERT template for the term table; saveTerms always binds seven parameters, so
      /// the template it uses must accept all of them.
      /// </summary>
      public static string getInsertTermSchema(TERMSET_SCHEMA_VERSION ver)
      {
        switch (ver.ordinal())
        {
          case 1:
            return com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_InsertTerm_1_4;
          default:
            return com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_InsertTerm_1_3;
        }
      }

      /// <summary>
      /// Filled once by the static constructor in ordinal order.
      /// </summary>
      private static TERMSET_SCHEMA_VERSION[] allValues;

      private TERMSET_SCHEMA_VERSION(string str, int i) : base(str, i)
      {
      }

      /// <summary>
      /// Returns a copy, so callers cannot reorder or replace the shared array.
      /// </summary>
      public static TERMSET_SCHEMA_VERSION[] values()
      {
        return (TERMSET_SCHEMA_VERSION[]) ViewItemPersistenceRepository.TERMSET_SCHEMA_VERSION.allValues.Clone();
      }

      /// <summary>
      /// Order here must match the ordinals passed to the constructors.
      /// </summary>
      static TERMSET_SCHEMA_VERSION()
      {
        ViewItemPersistenceRepository.TERMSET_SCHEMA_VERSION.allValues = new TERMSET_SCHEMA_VERSION[] {
          (ViewItemPersistenceRepository.TERMSET_SCHEMA_VERSION.V_1_3), 
          (ViewItemPersistenceRepository.TERMSET_SCHEMA_VERSION.V_1_4)
        }
;
      }
    }
    
    /// <summary>
    /// Deletes both the data file and the trace file named after dbname in the user OSGi location,
    /// e.g. dbname "views" gives views.h2.db and views.trace.db.
    /// </summary>
    public static void removeViewItemRepository(string dbname)
    {
      JFileUtil.try2RemoveFile(new StringBuilder().append(JFileUtil.getUserOSGILocation()).append(java.io.File.separator).append(dbname).append(".h2.db").ToString());
      JFileUtil.try2RemoveFile(new StringBuilder().append(JFileUtil.getUserOSGILocation()).append(java.io.File.separator).append(dbname).append(".trace.db").ToString());
    }

    /// <summary>
    /// Both versions start null and are set only by the instance constructor, so the
    /// version-dependent methods need a repository to have been constructed first.
    /// </summary>
    static ViewItemPersistenceRepository()
    {

      Log = Logger.getLogger(typeof(ViewItemPersistenceRepository).FullName);

      ViewItemPersistenceRepository.termsertSchemaVersionRead = null;
      ViewItemPersistenceRepository.termsertSchemaVersionWrite = null;
    }

    /// <summary>
    /// The feature string falls back to "FILE_LOCK=FS;MODE=MYSQL" when JTextUtil.valOrDefault
    /// decides dbFeatures has no usable value.
    /// </summary>
    public ViewItemPersistenceRepository(string dbName, string dbPassword, string dbFeatures) : base(JFileUtil.getUserOSGILocation(), dbName, dbPassword, JTextUtil.valOrDefault(dbFeatures, "FILE_LOCK=FS;MODE=MYSQL"))
    {
      // Overwrites the static versions shared by every instance, using the global configuration as
      // it is at this moment.
      ViewItemPersistenceRepository.initTermsetSchemaVersion();
    }

    /// <summary>
    /// Writes always use the newest layout. Reads use the configured version, or 1.4 when the
    /// configuration value is missing or not recognized.
    /// </summary>
    private static void initTermsetSchemaVersion()
    {
      ViewItemPersistenceRepository.termsertSchemaVersionWrite = ViewItemPersistenceRepository.TERMSET_SCHEMA_VERSION.V_1_4;
      ViewItemPersistenceRepository.termsertSchemaVersionRead = ViewItemPersistenceRepository.TERMSET_SCHEMA_VERSION.fromString(GlobalSitesConfiguration.getGlobalSitesConfiguration().getTermsetSchemaVersion(), ViewItemPersistenceRepository.TERMSET_SCHEMA_VERSION.V_1_4);
    }

    /// <summary>
    /// Prefixes "ID_" to the database-safe id that DBRepository derives from the host URL; this is
    /// the site part of every table id.
    /// </summary>
    private static string hostUrlToIdentifier(string hostUrl)
    {
      return new StringBuilder().append("ID_").append(com.daltedor.sharepoint.sidebar.DBRepository.createId4DB(hostUrl)).ToString();
    }

    /// <summary>
    /// Turns a GUID into a table-name fragment. For example, "{AB-12}" becomes "{AB_12}", then
    /// "AB_12" once the braces are removed, then "ab_12". The id must be non-empty, because its
    /// first character is read at once.
    /// </summary>
    private static string Guid2Identifier(string termSetId)
    {
      termSetId = termSetId.Replace('-', '_');
      if (termSetId[0] == '{')
      {
        termSetId = termSetId.Substring(1);
      }
      if (termSetId[termSetId.Length - 1] == '}')
      {
        termSetId = termSetId.Substring(0, termSetId.Length - 1);
      }
      termSetId = JTextUtil.toLower(termSetId);
      // Removes every character other than ASCII letters, digits and underscore, so the fragment
      // can be put straight into SQL text.
      termSetId = System.Text.RegularExpressions.Regex.Replace(termSetId, "[^A-Za-z0-9_]", "");
      return termSetId;
    }

    /// <summary>
    /// Gives, for example, "1.4-abc" for external key "abc". A key written under another version or
    /// external key therefore never matches.
    /// </summary>
    private string getValidationKeyForRead(string externalKey)
    {
      return new StringBuilder().append(termsertSchemaVersionRead).append('-').append(externalKey).ToString();
    }

    /// <summary>
    /// The table id is formatted into the SQL text, not bound as a parameter, because it names
    /// tables; the statement's own placeholders are bound later.
    /// </summary>
    private java.sql.PreparedStatement prepareTermSetStatement(java.sql.Connection connection, string statement, string termSetId)
    {
      return connection.prepareStatement(JTextUtil.format(statement, new Object[] {
        termSetId
      }));
    }

    /// <summary>
    /// Description columns exist only in the 1.4 layout; the check goes by ordinal, so any later
    /// version counts as supporting them.
    /// </summary>
    private bool termDescriptionSupported()
    {
      if (termsertSchemaVersionRead.compareTo(ViewItemPersistenceRepository.TERMSET_SCHEMA_VERSION.V_1_4) >= 0)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Adds all three drop statements for the given id to one batch and runs them together; the
    /// statement is closed even when the batch fails.
    /// </summary>
    private void removeTermSetTables(java.sql.Connection connection, string termSetId)
    {
      Statement statement = connection.createStatement();
      string[] array;
      // Order is merged terms, then synonyms, then terms, the same order used for creation.
      int count = (array = getRemoveTermSetTablesStatements()).Length;
      for (int i = 0; i < count; i++)
      {
        string sql = array[i];
        statement.addBatch(JTextUtil.format(sql, new Object[] {
          termSetId
        }));
      }
      try
      {
        statement.executeBatch();
      }
      finally
      {
        closeStatement(statement);
      }
    }

    /// <summary>
    /// Opens its own connection and checks only the settings row, not the term data: the result is
    /// true only when a row exists for the table id and its key equals the current read key.
    /// </summary>
    private bool schemaMatchesDB(ICustomTermSetData termSet, string siteKey, string externalKey)
    {
      string tableId = new StringBuilder().append(hostUrlToIdentifier(siteKey)).append(Guid2Identifier(termSet.getTermSetId())).ToString();
      long startTime = java.lang.System.currentTimeMillis();
      if (Log.isLoggable(Level.FINE))
      {
        Log.log(Level.FINE, JTextUtil.format("schemaMatchesDB for termset {0}", new Object[] {
          tableId
        }));
      }
      Connection connection = getConnection();
      PreparedStatement statement = null;
      try
      {
        // The reading session is ended in the finally block, so it is closed on every return path
        // and on failure.
        termSet.startReadingSession();
        connection.setReadOnly(true);
        statement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_ReadTermSet);
        statement.setString(1, tableId);
        ResultSet results = statement.executeQuery();
        // No settings row means the termset was never saved for this site.
        if (!results.next())
        {
          return false;
        }

        // Column 2 of the settings row holds the validation key written by saveTerms.
        if (!getValidationKeyForRead(externalKey).Equals(results.getString(2)))
        {
          return false;
        }
      }
      catch (SQLException sqlex)
      {
        throw new RepositoryException("schemaMatchesDB failed.", sqlex);
      }
      finally
      {
        closeStatement(statement);
        closeConnection(connection);
        termSet.endReadingSession();
      }
      // Timing is logged only on the true path, because the early false returns leave the method
      // before this point.
      long endTime = java.lang.System.currentTimeMillis();
      if (Log.isLoggable(Level.FINER))
      {
        Log.finer(JTextUtil.format("schemaMatchesDB done in {0} millis", new Object[] {
          java.lang.Long.valueOf(endTime - startTime)
        }));
      }
      return true;
    }

    /// <returns>
    ///  true if termset is match for this table version, and tables in DB are ready for usage </returns>
    public virtual bool readTerms(ICustomTermSetData termSet, string siteKey, string externalKey)
    {
      // The table id is built the same way as in saveTerms, so a read finds only data saved with
      // the same site key and termset GUID.
      string tableId = new StringBuilder().append(hostUrlToIdentifier(siteKey)).append(Guid2Identifier(termSet.getTermSetId())).ToString();
      long startTime = java.lang.System.currentTimeMillis();
      if (Log.isLoggable(Level.FINE))
      {
        Log.log(Level.FINE, JTextUtil.format("Reading terms for termset {0}", new Object[] {
          tableId
        }));
      }
      Connection connection = getConnection();
      PreparedStatement settingsstatement = null;
      PreparedStatement statement = null;
      PreparedStatement synonymsstatement = null;
      PreparedStatement mergestatement = null;
      try
      {
        termSet.startReadingSession();
        connection.setReadOnly(true);
        settingsstatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_ReadTermSet);
        settingsstatement.setString(1, tableId);
        ResultSet results = settingsstatement.executeQuery();
        // Returns false before any term is added, so the termset stays unchanged when nothing
        // matching is cached.
        if (!results.next())
        {
          return false;
        }

        // A key written under another schema version or external key counts as not cached, and the
        // caller gets false.
        if (!getValidationKeyForRead(externalKey).Equals(results.getString(2)))
        {
          return false;
        }

        // Settings columns 3 and 4 hold the name and server timestamp that saveTerms wrote.
        termSet.setName(results.getString(3));
        termSet.setServerTimeStanp(results.getLong(4));
        // The statement uses the configured read layout, which may differ from the 1.4 layout used
        // when writing.
        statement = prepareTermSetStatement(connection, TERMSET_SCHEMA_VERSION.getReadTermSchema(termsertSchemaVersionRead), tableId);
        synonymsstatement = prepareTermSetStatement(connection, com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_ReadSynonyms, tableId);
        mergestatement = prepareTermSetStatement(connection, com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_ReadMergedTerms, tableId);
        results = statement.executeQuery();
        // Columns follow the insert order: 1 id, 2 label, 3 parent id, 4 raw path, 5 order, 6
        // available for tagging, 7 description. Order and parent are set after the term is added.
        while (results.next())
        {
          // Under the 1.3 layout column 7 is never read, and the description is empty.
          ICustomTermData customTerm = (ICustomTermData) termSet.addTerm(termSet.getName(), results.getString(1), results.getString(2), results.getString(4), !termDescriptionSupported() ? "" : results.getString(7), results.getBoolean(6));
          termSet.setOrder(customTerm, results.getInt(5));
          termSet.setParentId(customTerm, results.getString(3));
        }

        // Merge rows are applied only after all terms are loaded. Rows whose column-1 id matches
        // no loaded term are skipped.
        results = mergestatement.executeQuery();
        ICustomTermData newTerm = null;
        while (results.next())
        {
          newTerm = (ICustomTermData)termSet.getTermData(results.getString(1));
          if (newTerm != null)
          {
            termSet.addMergedTerm(newTerm, results.getString(2));
          }
        }

        // Groups synonym rows by term id. For example, rows (t1,a), (t1,b), (t2,c) give t1→[a,b]
        // and t2→[c], so each term gets one setSynonyms call.
        HashMap synonyms = new HashMap();
        results = synonymsstatement.executeQuery();
        while (results.next())
        {
          java.util.List _sysnonyms = (java.util.List)synonyms.get(results.getString(1));
          if (_sysnonyms == null)
          {
            _sysnonyms = new ArrayList();
            synonyms.put(results.getString(1), _sysnonyms);
          }
          _sysnonyms.add(results.getString(2));
        }

        // Synonyms of term ids that are not in the termset are dropped.
        var iter = synonyms.keySet().iterator();
        while (iter.hasNext())
        {
          string termId = (string) iter.next();
          ITermData Term = termSet.getTermData(termId);
          if (Term != null)
          {
            termSet.setSynonyms(Term, (string[]) ((java.util.List) synonyms.get(termId)).toArray(new string[0]));
          }
        }
      }
      catch (SQLException sqlex)
      {
        throw new RepositoryException("Failed saving terms", sqlex);
      }
      finally
      {
        // Statements that were never prepared are still null when they reach closeStatement.
        closeStatement(settingsstatement);
        closeStatement(statement);
        closeStatement(synonymsstatement);
        closeStatement(mergestatement);
        closeConnection(connection);
        termSet.endReadingSession();
      }
      long endTime = java.lang.System.currentTimeMillis();
      if (Log.isLoggable(Level.FINER))
      {
        Log.finer(JTextUtil.format("Read terms in {0} millis", new Object[] {
          java.lang.Long.valueOf(endTime - startTime)
        }));
      }
      return true;
    }

    /// <summary>
    /// Builds the create statements for the given table id and runs them as one batch; the
    /// statement is closed in finally.
    /// </summary>
    private void createTermSetTables(java.sql.Connection connection, string termSetId)
    {
      Statement statement = connection.createStatement();
      string[] array;
      int count = (array = getCreateTermSetTablesStatements()).Length;
      for (int i = 0; i < count; i++)
      {
        string sql = array[i];
        statement.addBatch(JTextUtil.format(sql, new Object[] {
          termSetId
        }));
      }
      try
      {
        statement.executeBatch();
      }
      finally
      {
        closeStatement(statement);
      }
    }

    /// <summary>
    /// Runs the three clean statements as one batch. saveTerms calls it after auto-commit is off,
    /// so the clearing commits together with the new rows.
    /// </summary>
    private void clearTermSetTables(java.sql.Connection connection, string termSetId)
    {
      Statement statement = connection.createStatement();
      string[] array;
      int count = (array = getCleanTermSetStatements()).Length;
      for (int i = 0; i < count; i++)
      {
        string sql = array[i];
        statement.addBatch(JTextUtil.format(sql, new Object[] {
          termSetId
        }));
      }
      try
      {
        statement.executeBatch();
      }
      finally
      {
        closeStatement(statement);
      }
    }

    /// <summary>
    /// Always uses the write version, 1.4, so a repository configured to read 1.3 cannot validate
    /// data it has just saved.
    /// </summary>
    private string getValidationKeyForWrite(string externalKey)
    {
      return new StringBuilder().append(termsertSchemaVersionWrite).append('-').append(externalKey).ToString();
    }

    /// <summary>
    /// Drop and create both go merged terms, synonyms, terms; the clean statements run in reverse.
    /// </summary>
    private static string[] getCreateTermSetTablesStatements()
    {
      string[] queries = new string[] {
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_CreateCustomMergedTermsTable,
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_CreateCustomTermsSynonymTable,
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_CreateCustomTermsTable
      }
;
      return queries;
    }

    private static string[] getRemoveTermSetTablesStatements()
    {
      string[] queries = new string[] {
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_RemoveCustomMergedTermsTable,
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_RemoveCustomTermsSynonymTable,
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_RemoveCustomTermsTable
      }
;
      return queries;
    }

    private static string[] getCleanTermSetStatements()
    {
      string[] queries = new string[] {
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_CleanCustomTerms,
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_CleanCustomTermsSynonyms,
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_CleanCustomMergedTerms
      }
;
      return queries;
    }

    /// <summary>
    /// Replaces the cached copy of a termset for one site. It first removes tables named by the
    /// bare GUID fragment, then drops the site tables if their key no longer matches, recreates
    /// them, and then clears and refills them in one transaction.
    /// </summary>
    public virtual void saveTerms(ICustomTermSetData termSet, string siteKey, string externalKey)
    {
      // schemaId is the bare GUID fragment; tableId adds the site prefix, e.g. "ID_" + site id +
      // "ab_12".
      string schemaId = Guid2Identifier(termSet.getTermSetId());
      string tableId = new StringBuilder().append(hostUrlToIdentifier(siteKey)).append(schemaId).ToString();
      long startTime = java.lang.System.currentTimeMillis();
      ICustomTermData[] terms = termSet.getTermsData();
      if (Log.isLoggable(Level.FINE))
      {
        Log.log(Level.FINE, JTextUtil.format("Persisting {1} terms for termset {0}", new Object[] {
          tableId,
          java.lang.Integer.valueOf(terms.Length)
        }));
      }
      Connection connection = getConnection();
      PreparedStatement settingsStatement = null;
      PreparedStatement termStatement = null;
      PreparedStatement synonymStatement = null;
      PreparedStatement mergedTermStatement = null;
      try
      {
        // Drops tables named by the GUID fragment alone, without the site prefix.
        removeTermSetTables(connection, schemaId);
        // schemaMatchesDB uses a second connection while this one stays open. On a mismatch, the
        // site tables are dropped so they are rebuilt in the write layout.
        if (!schemaMatchesDB(termSet, siteKey, externalKey))
        {
          removeTermSetTables(connection, tableId);
        }
        // Runs before auto-commit is turned off, so any table changes are committed separately
        // from the data below.
        createTermSetTables(connection, tableId);
        // From here the clear, the inserts and the settings row are committed or rolled back as a
        // unit.
        connection.setAutoCommit(false);

        termStatement = prepareTermSetStatement(connection, TERMSET_SCHEMA_VERSION.getInsertTermSchema(termsertSchemaVersionWrite), tableId);
        synonymStatement = prepareTermSetStatement(connection, com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_InsertSynonym, tableId);
        mergedTermStatement = prepareTermSetStatement(connection, com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_InsertMergedTerm, tableId);
        // Nothing runs while binding: each term and synonym is only added to a batch here and
        // executed after the clear.
        ICustomTermData[] _termData = terms;
        int _length = _termData.Length;
        for (int j = 0; j < _length; j++)
        {
          ICustomTermData cTermData = _termData[j];
          termStatement.setString(1, cTermData.getTermId());
          termStatement.setString(2, cTermData.getLabel());
          termStatement.setString(3, cTermData.getParentId());
          termStatement.setString(4, cTermData.getRawPath());
          termStatement.setLong(5, cTermData.getOrder());
          termStatement.setBoolean(6, cTermData.isAvailableForTagging());
          // Only terms that implement ITerm have a description; all others store an empty string.
          termStatement.setString(7, !(cTermData is ITerm) ? "" : ((ITerm) cTermData).getDescription());
          termStatement.addBatch();
          // A term with no synonyms adds no synonym rows.
          string[] _synonyms = cTermData.getSynonyms();
          int _length2 = _synonyms.Length;
          for (int i = 0; i < _length2; i++)
          {
            string _synonym = _synonyms[i];
            synonymStatement.setString(1, cTermData.getTermId());
            synonymStatement.setString(2, _synonym);
            synonymStatement.addBatch();
          }
        }

        // Each merge is stored as an (oldTermId, newTermId) pair.
        MergedTermData[] _mTerms = termSet.getMergedTerms();
        int _mLength = _mTerms.Length;
        for (int k = 0; k < _mLength; k++)
        {
          MergedTermData mTerm = _mTerms[k];
          mergedTermStatement.setString(1, mTerm.oldTermId);
          mergedTermStatement.setString(2, mTerm.newTermId);
          mergedTermStatement.addBatch();
        }

        // The old rows are deleted before the batches run, so the tables end up holding exactly
        // this termset's terms, synonyms and merges.
        clearTermSetTables(connection, tableId);
        termStatement.executeBatch();
        synonymStatement.executeBatch();
        mergedTermStatement.executeBatch();

        // The term data is committed before the settings row is written.
        commitConnection(connection);
        // The settings row stores the table id, the write-version validation key, and the termset
        // name and server timestamp that readTerms restores.
        settingsStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_InsertTermSet);
        settingsStatement.setString(1, tableId);
        settingsStatement.setString(2, getValidationKeyForWrite(externalKey));
        settingsStatement.setString(3, termSet.getName());
        settingsStatement.setLong(4, termSet.getServerTimeStanp());
        settingsStatement.executeUpdate();
        commitConnection(connection);
      }
      catch (SQLException sqlex)
      {
        // Rolls back the uncommitted work; anything already committed, such as dropped or created
        // tables, stays.
        rollbackConnection(connection);
        throw new RepositoryException("Failed saving terms", sqlex);
      }
      finally
      {
        closeStatement(settingsStatement);
        closeStatement(termStatement);
        closeStatement(synonymStatement);
        closeStatement(mergedTermStatement);
        closeConnection(connection);
      }
      long endTime = java.lang.System.currentTimeMillis();
      if (Log.isLoggable(Level.FINER))
      {
        Log.finer(JTextUtil.format("Saved terms in {0} millis", new Object[] {
          java.lang.Long.valueOf(endTime - startTime)
        }));
      }
    }

    /// <summary>
    /// DDL for the shared termset settings table, which holds the validation rows read by
    /// schemaMatchesDB and readTerms.
    /// </summary>
    protected internal override string[] getDdlStatements()
    {
      string[] _ddlScripts = new string[] {
        com.daltedor.sharepoint.sidebar.providers.mail.Messages.ViewItemsRepository_CreateCustomTermSetsTable
      };
      return _ddlScripts;
    }

    /// <summary>
    /// Shared by all instances; set in the static constructor.
    /// </summary>
    private static readonly Logger Log;
    /// <summary>
    /// Both versions are static and are set again by each constructor call, so all repositories
    /// read and write with the versions chosen last.
    /// </summary>
    private static TERMSET_SCHEMA_VERSION termsertSchemaVersionRead;
    private static TERMSET_SCHEMA_VERSION termsertSchemaVersionWrite;
  }
}
