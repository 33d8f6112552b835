/*
 * Stores and reads document-activity rows, per-favorite tokens and colleague status rows over
 * JDBC, using the connection the base repository hands out. Each public method gets its own
 * connection, prepares a statement from query text kept in Messages, and closes the statement and
 * connection in a finally block, so no connection outlives one call. Any SQLException is rethrown
 * as a RepositoryException that carries the original as its cause. Writes switch auto-commit off,
 * then commit on success or roll back on SQLException; the writing methods are synchronized on the
 * instance, while the reads are not. Private static helpers turn a ResultSet into a typed array,
 * reading columns by name or by position.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.logging;
using com.daltedor.common;

using Logger = java.util.logging.Logger;
using ArrayList = java.util.ArrayList;
using Date = java.util.Date;
using ResultSet = java.sql.ResultSet;
using Connection = java.sql.Connection;
using Statement = java.sql.Statement;
using PreparedStatement = java.sql.PreparedStatement;
using SQLException = java.sql.SQLException;
using Timestamp = java.sql.Timestamp;
using Level = java.util.logging.Level;
using IContact_ = com.daltedor.obvaro.data.IContact;
using Contact = com.daltedor.obvaro.data.Contact;
using ProvisionedFavorite = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite;
using RepositoryException = com.daltedor.sharepoint.sidebar.providers.mail.RepositoryException;
using com.daltedor.sharepoint.sidebar.providers.mail;

namespace com.daltedor.sharepoint.sidebar.providers.updates
{
	/// <summary>
	/// Repository over the activities, tokens, colleague status and contacts tables. The
	/// connection, commit, rollback and close helpers come from DBRepository, and getDdlStatements
	/// supplies the table definitions.
	/// </summary>
	public class ActivitiesRepository : DBRepository
	{
		/// <summary>
		/// Class-wide logger named after this class; deleteToken, addActivities and
		/// deleteOldActivities write fine-level trace messages to it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		/// <summary>
		/// Passes the database name, password and feature string to the base class unchanged; this
		/// class keeps no state of its own.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 133, 130, 108 })]
		public ActivitiesRepository(string dbName, string dbPassword, string dbFeatures)
			: base(dbName, dbPassword, dbFeatures)
		{
		}

		/// <summary>
		/// Runs the parameterless suggestion query and maps each row through getTotalActivities
		/// into a contact that carries an activity count. No rows give an empty array, not null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 77, 98, 104, 131, 109, 104, 247, 70, 103,
			103, 8, 103, 231, 57, 135, 99, 180, 103, 103
		})]
		public virtual IContact_[] getDocumentsSuggestions()
		{
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			try
			{
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_SelectSuggested);
				ResultSet set = preparedStatement.executeQuery();
				IContact_[] totalActivities = getTotalActivities(set);
				return totalActivities;
			}
			catch (SQLException x)
			{
				// Rewraps the driver error so callers only handle RepositoryException; the cause
				// keeps the SQL detail.
				SQLException exc = x;
				string msg = "Failed executing query";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				// Runs on both the return path and the throw path. If prepareStatement failed,
				// preparedStatement is still null when it reaches closeStatement.
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Shared read path for the activity queries. It binds each param string in order to
		/// 1-based JDBC placeholders. For example, getActivitiesByEmail("a@b", "s") binds
		/// placeholder 1 = "a@b" and placeholder 2 = "s%".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 54, 130, 104, 131, 105, 100, 101, 45, 234,
			69, 104, 248, 70, 103, 103, 8, 103, 231, 57,
			136, 99, 180, 103, 103
		})]
		private PersistedDocumentActivity[] getActivities(string query, params string[] param)
		{
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			try
			{
				preparedStatement = connection.prepareStatement(query);
				// A null array skips binding entirely, and an empty varargs array makes the loop
				// run zero times. Either way the query must then have no placeholders.
				if (param != null)
				{
					for (int i = 0; i < param.Length; i++)
					{
						// JDBC parameter indexes start at 1, hence i + 1.
						preparedStatement.setString(i + 1, param[i]);
					}
				}
				ResultSet set = preparedStatement.executeQuery();
				PersistedDocumentActivity[] persistedDocumentActivity = getPersistedDocumentActivity(set);
				return persistedDocumentActivity;
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				string msg = "Failed executing query";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Builds contacts from the suggestion rows by column name, so the query must expose EMAIL,
		/// ACCOUNT_NAME, DISPLAY_NAME and TOTAL. Only email, display name and account name are
		/// filled; the other constructor arguments are null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 45, 98, 103, 99, 109, 109, 109, 111, 113,
			106, 234, 57, 236, 74
		})]
		[Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		private static IContact_[] getTotalActivities(ResultSet set)
		{
			ArrayList arrayList = new ArrayList();
			while (set.next())
			{
				string email = set.getString("EMAIL");
				string accountName = set.getString("ACCOUNT_NAME");
				string displayName = set.getString("DISPLAY_NAME");
				// TOTAL is read as an int and widened to double for setActivityCount. A SQL NULL
				// reads as 0.
				double total = set.getInt("TOTAL");
				Contact contact = new Contact(email, displayName, null, null, null, null, accountName, null, null);
				contact.setActivityCount(total);
				((List)arrayList).add(contact);
			}
			// The array passed to toArray is sized to the list, so the list fills it directly and
			// it is what gets returned.
			return (IContact_[])(object[])((List)arrayList).toArray(new IContact_[((List)arrayList).size()]);
		}

		/// <summary>
		/// Maps colleague status rows by position: columns 1 to 3 as strings, column 4 as a
		/// timestamp. The select list of GetAllColleaguesStatus must keep that order.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 56, 98, 103, 99, 63, 10, 169
		})]
		[Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		private static PersistedColleagueStatus[] getAllColleaguesStatus(ResultSet set)
		{
			ArrayList arrayList = new ArrayList();
			while (set.next())
			{
				((List)arrayList).add(new PersistedColleagueStatus(set.getString(1), set.getString(2), set.getString(3), set.getTimestamp(4)));
			}
			return (PersistedColleagueStatus[])(object[])((List)arrayList).toArray(new PersistedColleagueStatus[0]);
		}

		/// <summary>
		/// Maps activity rows by position into the ten-argument constructor: a long, seven strings,
		/// an int and a timestamp. Every query passed to getActivities must return columns in
		/// exactly this order.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 48, 130, 103, 99, 127, 6, 63, 12, 39,
			233, 69
		})]
		[Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		private static PersistedDocumentActivity[] getPersistedDocumentActivity(ResultSet set)
		{
			ArrayList arrayList = new ArrayList();
			while (set.next())
			{
				((List)arrayList).add(new PersistedDocumentActivity(set.getLong(1), set.getString(2), set.getString(3), set.getString(4), set.getString(5), set.getString(6), set.getString(7), set.getString(8), set.getInt(9), set.getTimestamp(10)));
			}
			return (PersistedDocumentActivity[])(object[])((List)arrayList).toArray(new PersistedDocumentActivity[0]);
		}

		/// <summary>
		/// Creates the logger once per type, using the fully qualified class name.
		/// </summary>
		static ActivitiesRepository()
		{
			Log = Logger.getLogger(ClassLiteral<ActivitiesRepository>.Value.getName());
		}

		/// <summary>
		/// Table-creation statements in a fixed order. The contacts table text comes from the mail
		/// provider's Messages, because addActivities inserts contacts alongside activities.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 132, 162, 113, 113, 7
		})]
		protected internal override string[] getDdlStatements()
		{
			return new string[] {
				com.daltedor.sharepoint.sidebar.providers.mail.Messages.MailRepository_CreateContactsTable,
				com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_CreateDocumentsActivitiesTable,
				com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_CreateTokensTable,
				com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_CreateColleaguesStatusTable
			};
		}

		/// <summary>
		/// Stores a token for a favorite in its own transaction, binding favID, token and user as
		/// placeholders 1, 2 and 3. Synchronized, so it cannot interleave with other writes on this
		/// instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 104, 131, 104, 109, 105, 105, 105,
			104, 103, 245, 71, 103, 103, 235, 57, 99, 103,
			180, 103, 103, 2, 103, 135
		})]
		public virtual void saveToken(string favID, string token, string user)
		{
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			try
			{
				// With auto-commit off, the commit and rollback helpers below decide the fate of
				// the insert.
				connection.setAutoCommit(false);
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_SaveTokenForFavorite);
				preparedStatement.setString(1, favID);
				preparedStatement.setString(2, token);
				preparedStatement.setString(3, user);
				preparedStatement.executeUpdate();
				// The statement is closed before the commit and closed again in finally.
				closeStatement(preparedStatement);
				commitConnection(connection);
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				// Rolls back before rethrowing so a failed insert leaves no partial change on this
				// connection.
				rollbackConnection(connection);
				string msg = "Failed inserting token";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Deletes the token stored under the favorite's name and returns the affected row count
		/// from executeUpdate; a favorite with no token gives 0. A null fav fails at fav.getName()
		/// before any connection is taken.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 124, 130, 123, 108, 104, 99, 131, 104, 109,
			110, 104, 246, 71, 103, 103, 238, 57, 99, 103,
			180, 103, 103, 2, 103, 167
		})]
		public virtual int deleteToken(ProvisionedFavorite fav)
		{
			string message = JTextUtil.format("delete token for {0}", new object[1] { fav.getName() });
			Log.fine(message);
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			// Only read when the try block completes, because the catch always throws.
			int result = 0;
			try
			{
				connection.setAutoCommit(false);
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_DeleteToken);
				preparedStatement.setString(1, fav.getName());
				result = preparedStatement.executeUpdate();
				commitConnection(connection);
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				rollbackConnection(connection);
				string msg = "Failed deleting activities";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
			return result;
		}

		/// <summary>
		/// Returns column 1 of the first row for favID, or null when there is no row. Any further
		/// rows are ignored.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 117, 66, 104, 163, 109, 105, 104, 105, 250,
			73, 103, 103, 10, 103, 231, 54, 227, 73, 103,
			231, 57, 135, 99, 180, 103, 103
		})]
		public virtual string getToken(string favID)
		{
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			try
			{
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_GetTokenForFavorite);
				preparedStatement.setString(1, favID);
				ResultSet resultSet = preparedStatement.executeQuery();
				string result = (resultSet.next() ? resultSet.getString(1) : null);
				return result;
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				string msg = "Failed executing query";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Same single-value lookup as getToken, but runs the user-for-favorite query: first row's
		/// first column, or null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 111, 66, 104, 163, 109, 105, 104, 105, 250,
			73, 103, 103, 10, 103, 231, 54, 227, 73, 103,
			231, 57, 135, 99, 180, 103, 103
		})]
		public virtual string getFavoriteUser(string favID)
		{
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			try
			{
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_GetUserForFavorite);
				preparedStatement.setString(1, favID);
				ResultSet resultSet = preparedStatement.executeQuery();
				string result = (resultSet.next() ? resultSet.getString(1) : null);
				return result;
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				string msg = "Failed executing query";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Returns activities under a favorite's URL. A null, uninitialized or URL-less favorite
		/// short-circuits to an empty array without touching the database.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 105, 66, 122, 136, 104, 123, 124, 111, 63,
			6, 135, 108, 103, 114, 106, 127, 13, 234, 61,
			237, 70, 184
		})]
		public virtual PersistedDocumentActivity[] getFavoriteActivities(ProvisionedFavorite fav)
		{
			if (fav == null || !fav.isInitialized(true) || JTextUtil.IsNullOrEmpty(fav.getFullUrl()))
			{
				return new PersistedDocumentActivity[0];
			}
			string text = fav.getFullUrl();
			// Forces a trailing separator so the prefix pattern matches only entries inside the
			// folder. For example, "lib" becomes "lib/" and the pattern "lib/%". A URL already
			// ending in "\\" is left as is.
			if (!text.EndsWith("/", StringComparison.Ordinal) && !text.EndsWith("\\", StringComparison.Ordinal))
			{
				text = new StringBuilder().append(text).append("/").toString();
			}
			// Binds the prefix pattern as placeholder 1 and the favorite's name as placeholder 2,
			// in the order ActivitiesRepository_getActivitiesInPath expects.
			PersistedDocumentActivity[] array = getActivities(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_getActivitiesInPath, new string[2]
			{
				new StringBuilder().append(text).append("%").toString(),
				fav.getName()
			});
			// Without subfolder following, keeps only direct children. With prefix "lib/",
			// "lib/a.docx" leaves "a.docx" and is kept, while "lib/sub/a.docx" leaves "sub/a.docx"
			// and is dropped. Only "/" is treated as a separator here.
			if (!fav.ifFollowSubFolders())
			{
				ArrayList arrayList = new ArrayList();
				PersistedDocumentActivity[] array2 = array;
				foreach (PersistedDocumentActivity persistedDocumentActivity in array2)
				{
					string documentURL = persistedDocumentActivity.getDocumentURL();
					// Substring relies on each returned URL starting with the prefix text, which
					// is what the pattern argument asks the query to match.
					string relativePath = documentURL.Substring(text.Length);
					if (!relativePath.Contains("/"))
					{
						((List)arrayList).add(persistedDocumentActivity);
					}
				}
				array = (PersistedDocumentActivity[])(object[])((List)arrayList).toArray(new PersistedDocumentActivity[((List)arrayList).size()]);
			}
			return array;
		}

		/// <summary>
		/// Inserts all given activities in one transaction, so an SQLException on any row rolls
		/// back every row written by this call. A null array throws NullPointerException before
		/// logging or connecting. An empty array just commits with nothing written.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 99, 66, 100, 177, 124, 108, 104, 99, 131,
			104, 119, 106, 106, 98, 43, 130, 106, 168, 109,
			106, 111, 111, 143, 111, 111, 111, 111, 121, 105,
			139, 104, 231, 40, 240, 91, 246, 71, 103, 103,
			103, 238, 56, 99, 103, 180, 103, 103, 103, 226,
			61, 103, 103, 135
		})]
		public virtual void addActivities(params PersistedDocumentActivity[] activities)
		{
			if (activities == null)
			{
				string msg = "activities must not be null";
				throw new NullPointerException(msg);
			}
			string message = JTextUtil.format("Persisting data for {0} activities", new object[1] { Integer.valueOf(activities.Length) });
			Log.fine(message);
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			PreparedStatement preparedStatement2 = null;
			try
			{
				connection.setAutoCommit(false);
				PersistedDocumentActivity[] array = activities;
				foreach (PersistedDocumentActivity persistedDocumentActivity in array)
				{
					string userEmail = persistedDocumentActivity.getUserEmail();
					// A contact row keyed by email is inserted first, and only for a non-empty
					// email. The activity row is written even when the email is empty, with that
					// same value in placeholder 1.
					if (JTextUtil.notEmpty(userEmail))
					{
						preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.mail.Messages.MailRepository_InsertContact);
						preparedStatement.setString(1, userEmail);
						preparedStatement.executeUpdate();
						closeStatement(preparedStatement);
					}
					// A fresh statement is prepared and closed for every activity. The last one is
					// also handed to closeStatement again in finally.
					preparedStatement2 = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_AddActivity);
					preparedStatement2.setString(1, userEmail);
					preparedStatement2.setString(2, persistedDocumentActivity.getUserAccountName());
					preparedStatement2.setString(3, persistedDocumentActivity.getDisplayName());
					preparedStatement2.setString(4, persistedDocumentActivity.getSip());
					preparedStatement2.setString(5, persistedDocumentActivity.getFavoriteID());
					preparedStatement2.setString(6, persistedDocumentActivity.getDocumentURL());
					preparedStatement2.setString(7, persistedDocumentActivity.getDocName());
					preparedStatement2.setInt(8, persistedDocumentActivity.getActivityType());
					// Converts the activity's UTC date to a Timestamp, then setNanos(0) drops the
					// fractional second. For example, 12:00:00.750 is stored as 12:00:00.000.
					Timestamp timestamp = new Timestamp(persistedDocumentActivity.getUTCDate().getTime());
					timestamp.setNanos(0);
					preparedStatement2.setTimestamp(9, timestamp);
					preparedStatement2.executeUpdate();
					closeStatement(preparedStatement2);
				}
				commitConnection(connection);
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				rollbackConnection(connection);
				string msg2 = "Failed inserting activities";
				SQLException cause = exc;
				throw new RepositoryException(msg2, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeStatement(preparedStatement2);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Deletes activity rows by comparing them with since, as defined in the
		/// DeleteOldActivities query, and returns how many rows were removed (0 when none match).
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 86, 98, 118, 108, 104, 99, 131, 104, 109,
			120, 104, 246, 71, 103, 103, 238, 57, 99, 103,
			180, 103, 103, 2, 103, 167
		})]
		public virtual int deleteOldActivities(Date since)
		{
			string message = JTextUtil.format("deleteOldActivities since {0}", new object[1] { since });
			Log.fine(message);
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			int result = 0;
			try
			{
				connection.setAutoCommit(false);
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_DeleteOldActivities);
				// Only the millisecond instant of since is passed on; it becomes the single
				// placeholder.
				preparedStatement.setTimestamp(1, new Timestamp(since.getTime()));
				result = preparedStatement.executeUpdate();
				commitConnection(connection);
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				rollbackConnection(connection);
				string msg = "Failed deleting activities";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
			return result;
		}

		/// <summary>
		/// Selects activities for an email under a site, appending "%" to turn siteURL into a
		/// prefix pattern, so "site" matches "site/doc" as well.
		/// </summary>
		[LineNumberTable(251)]
		public virtual PersistedDocumentActivity[] getActivitiesByEmail(string email, string siteURL)
		{
			return getActivities(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_getActivitiesByEmail, new string[2]
			{
				email,
				new StringBuilder().append(siteURL).append("%").toString()
			});
		}

		/// <summary>
		/// Same as getActivitiesByEmail but keyed by account name; placeholder 1 is the account,
		/// placeholder 2 the "siteURL%" pattern.
		/// </summary>
		[LineNumberTable(256)]
		public virtual PersistedDocumentActivity[] getActivitiesByAccountName(string accountName, string siteURL)
		{
			return getActivities(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_getActivitiesByAccountName, new string[2]
			{
				accountName,
				new StringBuilder().append(siteURL).append("%").toString()
			});
		}

		/// <summary>
		/// Inserts one status row: user id, account name and status as placeholders 1 to 3, then
		/// the status date as a timestamp taken from DateTimeConverter's calendar, in one committed
		/// transaction.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 73, 162, 104, 131, 104, 109, 110, 110, 110,
			110, 120, 104, 103, 245, 71, 103, 103, 237, 57,
			99, 103, 180, 103, 103, 2, 103, 135
		})]
		public virtual void saveColleagueStatus(PersistedColleagueStatus status)
		{
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			try
			{
				connection.setAutoCommit(false);
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_AddColleagueStatus);
				preparedStatement.setString(1, status.getUserId());
				preparedStatement.setString(2, status.getAccountName());
				preparedStatement.setString(3, status.getStatus());
				Calendar calendar = DateTimeConverter.convertToCalendar(status.getDate(), true);
				preparedStatement.setTimestamp(4, new Timestamp(calendar.getTimeInMillis()));
				preparedStatement.executeUpdate();
				closeStatement(preparedStatement);
				commitConnection(connection);
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				rollbackConnection(connection);
				string msg = "Failed inserting status";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Removes status rows matching collId, the single placeholder, and commits; it does not
		/// report how many rows went.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 66, 98, 104, 131, 104, 109, 105, 104, 103,
			245, 71, 103, 103, 235, 57, 99, 103, 180, 103,
			103, 2, 103, 135
		})]
		public virtual void removeColleagueStatus(string collId)
		{
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			try
			{
				connection.setAutoCommit(false);
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_RemoveColleagueStatus);
				preparedStatement.setString(1, collId);
				preparedStatement.executeUpdate();
				closeStatement(preparedStatement);
				commitConnection(connection);
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				rollbackConnection(connection);
				string msg = "Failed deleting status";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Public overload with no arguments: runs the query, then hands the ResultSet to the
		/// private static overload of the same name for mapping.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 61, 162, 104, 131, 109, 104, 247, 70, 103,
			103, 8, 103, 231, 57, 135, 99, 180, 103, 103
		})]
		public virtual PersistedColleagueStatus[] getAllColleaguesStatus()
		{
			Connection connection = getConnection();
			PreparedStatement preparedStatement = null;
			try
			{
				preparedStatement = connection.prepareStatement(com.daltedor.sharepoint.sidebar.providers.updates.Messages.ActivitiesRepository_GetAllColleaguesStatus);
				ResultSet set = preparedStatement.executeQuery();
				PersistedColleagueStatus[] allColleaguesStatus = getAllColleaguesStatus(set);
				return allColleaguesStatus;
			}
			catch (SQLException x)
			{
				SQLException exc = x;
				string msg = "Failed executing query";
				SQLException cause = exc;
				throw new RepositoryException(msg, cause);
			}
			finally
			{
				closeStatement(preparedStatement);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Enum-style type with two constants, ordinals 0 and 1, built on java.lang.Enum so that
		/// name, ordinal, values and valueOf behave as for a Java enum.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/providers/updates/ActivitiesRepository$RepositoryActivityType;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class RepositoryActivityType : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static readonly RepositoryActivityType DocumentCreate;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static readonly RepositoryActivityType DocumentModified;

			/// <summary>
			/// Holds the constants in declaration order; values() hands out copies of it.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static RepositoryActivityType[] VALUES;

			[LineNumberTable(31)]
			private RepositoryActivityType(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[LineNumberTable(new byte[]
			{
				159, 134, 98, 31, 2
			})]
			static RepositoryActivityType()
			{
				// The second constructor argument is the ordinal, so DocumentCreate is 0 and
				// DocumentModified is 1.
				DocumentCreate = new RepositoryActivityType("DocumentCreate", 0);
				DocumentModified = new RepositoryActivityType("DocumentModified", 1);
				RepositoryActivityType[] array = new RepositoryActivityType[2] { DocumentCreate, DocumentModified };
				VALUES = array;
			}

			[LineNumberTable(1)]
			public static RepositoryActivityType[] values()
			{
				// Cloned so that a caller changing the returned array cannot reorder or replace
				// the shared constants.
				RepositoryActivityType[] array = (RepositoryActivityType[])VALUES.Clone();
				RepositoryActivityType[] array2 = array;
				return array2;
			}

			[LineNumberTable(1)]
			public static RepositoryActivityType valueOf(string str)
			{
				// Looks a constant up by its exact name, such as "DocumentCreate"; an unknown name
				// makes Enum.valueOf throw IllegalArgumentException.
				return (RepositoryActivityType)java.lang.Enum.valueOf(ClassLiteral<RepositoryActivityType>.Value, str);
			}
		}
	}
}
