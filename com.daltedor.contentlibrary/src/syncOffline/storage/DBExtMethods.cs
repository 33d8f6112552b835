using System;
using System.Collections.Generic;
using java.sql;
using javax.sql;
using com.daltedor.utils;
using com.daltedor.utils.log;
using Console = System.Console;
using Exception = System.Exception;
using String = System.String;

namespace com.daltedor.contentlibrary.syncOffline.storage
{
	/// <summary>
	/// This is a collection of very useful methods that are used to extant the default time to string method in Java, by doing that the database will store time in its own local time (otherwise everything is saved in GMT) 
	/// Handels the process of error messages and database closing.
	/// </summary>
	public static class DBExtMethods
	{
		/// <summary>
		/// Code that need to be execute transactional, should use executeUpdate.
		/// This lock makes sure that only one transaction is executed at a time.
		/// </summary>
		private static readonly object updateLock = new object();
		/// <summary>
		/// Execuets a function in an atomic transaction.
		/// A transaction is (un)commited in the end of its execution.
		/// </summary>
		/// <param name="database"></param>
		/// <param name="code"></param>
		internal static void executeUpdate(this DataSource database, Action<Connection> code)
		{
			lock (updateLock)
			{
				Connection conn = database.getConnection();
				try
				{
					conn.setAutoCommit(false);
					code(conn);
					conn.commit();
				}
				catch (Exception)
				{
					conn.rollback();
					throw;
				}
				finally
				{
					conn.close();
				}
			}
		}

		/// <summary>
		/// Wrapper for the safe attribute.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="database"></param>
		/// <param name="query"></param>
		/// <returns></returns>
		public static T executeQuery<T>(this DataSource database, Converter<Connection, T> query)
		{
			return executeQuery(database, false, query);
		}

		/// <summary>
		/// Read-only method execution.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="database"></param>
		/// <param name="safe"></param>
		/// <param name="query"></param>
		/// <returns></returns>
		public static T executeQuery<T>(this DataSource database, bool safe, Converter<Connection, T> query)
		{
			Connection conn = database.getConnection();
			try
			{
				conn.setReadOnly(true);
				return query(conn);
			}
			catch (Exception e)
			{
				if (safe)
					Logger.Error(e, "Failed to execute query.");
				else
					throw;
			}
			finally
			{
				conn.close();
			}
			return default(T);
		}

		/// <summary>
		/// Executes an update each time for all the update strigs in the collections.
		/// </summary>
		/// <param name="database"></param>
		/// <param name="createStatements">Collecions of update statements.</param>
		internal static void executeBatch(this DataSource database, System.Collections.IList createStatements)
		{

			database.executeUpdate(conn =>
			{
				Statement s = conn.createStatement();
				try
				{
					foreach (string item in createStatements) s.addBatch(item);
					int[] res = s.executeBatch();
					conn.commit();
				}
				finally
				{
					closeStatement(s);
				}
			});
		}

		/// <summary>
		/// Executes a very basic query which returns the first column
		/// of all the rows.
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="query"></param>
		/// <returns></returns>
		internal static List<string> executeStringQuery(this Connection conn, string query)
		{
			return executeStringQuery(conn, query, new object[] { });
		}

		/// <summary>
		/// Executes a query and returns the values of the first row
		/// by column name.
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="query"></param>
		/// <returns></returns>
		internal static Dictionary<string, object> executeQuery(this Connection conn, string query, params object[] uParams)
		{
			PreparedStatement statement = null;
			try
			{
				statement = prepareStatement(conn, query, uParams);
				ResultSet result = statement.executeQuery();
				if (result != null)
				{

					ResultSetMetaData metaData = result.getMetaData();
					int columns = metaData.getColumnCount();

					if (result.next())
					{
						Dictionary<string, object> retDict = new Dictionary<string, object>();
						for (int i = 1; i <= columns; i++)
						{
							int type = metaData.getColumnType(i);
							Coll.push(retDict, metaData.getColumnName(i), result.getValue(type, i));
						}
						return retDict;
					}
				}
				return null;//null is returned if there are no records to act on.
			}
			catch (Exception)
			{
				Logger.Error(prepareErrorMessage("executeQuery", query, uParams));
				throw;
			}
			finally
			{
				closeStatement(statement);
			}
		}

		internal static List<Dictionary<string, object>> executeQueryMultiValue(this Connection conn, string query, params object[] uParams)
		{
			PreparedStatement statement = null;
			List<Dictionary<string, object>> retList = new List<Dictionary<string, object>>();
			try
			{
				statement = prepareStatement(conn, query, uParams);
				ResultSet result = statement.executeQuery();
				if (result != null)
				{

					ResultSetMetaData metaData = result.getMetaData();
					int columns = metaData.getColumnCount();

					while (result.next())
					{
						Dictionary<string, object> retDict = new Dictionary<string, object>();
						for (int i = 1; i <= columns; i++)
						{
							int type = metaData.getColumnType(i);
							object value = result.getValue(type, i);
							if (value != null)
								Coll.push(retDict, metaData.getColumnName(i), value);
						}
						retList.Add(retDict);
					}
				}
				return retList;//retList is returned if there are no records to act on.
			}
			catch (Exception)
			{
				Logger.Error(prepareErrorMessage("executeQueryMultiValue", query, uParams));
				throw;
			}
			finally
			{
				closeStatement(statement);
			}
		}
		/// <summary>
		/// Executes a very basic query which returns the first column
		/// of all the rows.
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="query"></param>
		/// <returns></returns>
		internal static List<string> executeStringQuery(this Connection conn, string query, params object[] uParams)
		{
			PreparedStatement statement = null;
			try
			{
				List<string> _result = new List<string>();
				statement = prepareStatement(conn, query, uParams);
				ResultSet result = statement.executeQuery();
				while (result.next()) _result.Add(result.getString(1));
				return _result;
			}
			catch (Exception)
			{
				Logger.Error(prepareErrorMessage("executeStringQuery", query, uParams));
				throw;
			}
			finally
			{
				closeStatement(statement);
			}
		}

		internal static PreparedStatement prepareStatement(this Connection conn, string query, params object[] uParams)
		{
			PreparedStatement statement = conn.prepareStatement(query);
			try
			{
				int v = 1;
				foreach (object param in uParams)
				{
					if (v > statement.getParameterMetaData().getParameterCount()) break;
					statement.setValue(v++, param);
				}
			}
			catch (Exception)
			{
				closeStatement(statement);
				throw;
			}
			return statement;
		}

		/// <summary>
		/// Executes an update query on the database.
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="query"></param>
		/// <returns></returns>
		internal static int executeUpdate(this Connection conn, string query, params object[] uParams)
		{
			PreparedStatement statement = null;
			try
			{
				statement = prepareStatement(conn, query, uParams);
				int result = statement.executeUpdate();
				return result;
			}
			catch (Exception)
			{
				Logger.Error(prepareErrorMessage("executeUpdate", query, uParams));
				throw;
			}
			finally
			{
				closeStatement(statement);
			}
		}

		/// <summary>
		/// Executes the collection of queries, one after the other.
		/// </summary>
		internal static void executeUpdates(this Connection conn, ICollection<string> updateQueries)
		{
			foreach (string updateQuery in updateQueries) conn.executeUpdate(updateQuery);
		}

		/// <summary>
		/// Executes the collection of queries, one after the other.
		/// </summary>
		internal static void executeUpdates(this Connection conn, ICollection<SQLUpdate> updates)
		{
			foreach (SQLUpdate updateQuery in updates) conn.executeUpdate(updateQuery.updateQuery, updateQuery.args);
		}

		/// <summary>
		/// Sets a value to a specific index in a prepared statement object.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="ind"></param>
		/// <param name="v"></param>
		internal static void setValue(this PreparedStatement s, int ind, object v)
		{
			//check to see if this type is a valid type
			if (v is DateTime) s.setTimestamp(ind, ((DateTime)v).toJDBCTimestamp());
			else if (v is String) s.setString(ind, (string)v);
			else if (v is long) s.setLong(ind, (long)v);
			else if (v is int) s.setInt(ind, (int)v);
			else if (v is bool) s.setBoolean(ind, (bool)v);
			else if (v is double) s.setDouble(ind, (double)v);
			else s.setObject(ind, v);
		}

		/// <summary>
		/// Converts a value of a field to c# compatible type.
		/// </summary>
		/// <param name="rs"></param>
		/// <param name="type"></param>
		/// <param name="i"></param>
		/// <returns></returns>
		internal static object getValue(this ResultSet rs, int type, int i)
		{
			object retVal = type == java.sql.Types.VARCHAR || type == java.sql.Types.CHAR || type == java.sql.Types.CLOB || type == java.sql.Types.LONGNVARCHAR
								? (object)rs.getString(i)
							: type == java.sql.Types.BOOLEAN
								? (object)rs.getBoolean(i)
							: type == java.sql.Types.DATE || type == java.sql.Types.TIMESTAMP
								? (object)fromJDBCTimestamp(rs.getTimestamp(i))
							: type == java.sql.Types.TINYINT || type == java.sql.Types.SMALLINT || type == java.sql.Types.INTEGER
								? (object)rs.getInt(i)
							: type == java.sql.Types.BIGINT
								? (object)rs.getLong(i)
							: type == java.sql.Types.DOUBLE || type == java.sql.Types.FLOAT || type == java.sql.Types.REAL
								? (object)rs.getDouble(i)
							: (object)rs.getObject(i);
			return rs.wasNull() ? null : retVal;
		}

		internal static Timestamp toJDBCTimestamp(this DateTime d)
		{
			long time = (long)(d.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);

			time -= java.util.TimeZone.getDefault().getOffset(time);

			return new java.sql.Timestamp(time);
		}

		internal static DateTime fromJDBCTimestamp(Timestamp ts)
		{
			if (ts == null) return DateTime.MaxValue;

			long time = ((java.util.Date)ts).getTime();

			time += java.util.TimeZone.getDefault().getOffset(time);

			var temp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return temp.AddMilliseconds(time).ToLocalTime();
		}

		/// <summary>
		/// Sefely close a statement.
		/// </summary>
		/// <param name="s"></param>
		internal static void closeStatement(Statement s)
		{
			if (s != null) s.close();
		}

		/// <summary>
		/// Used to create an error message.
		/// </summary>
		/// <param name="context">Where it happens</param>
		/// <param name="query">The name of the query</param>
		/// <param name="uParams">The arguments used</param>
		/// <returns></returns>
		internal static string prepareErrorMessage(string context, string query, params object[] uParams)
		{
			string temp = MiscExts.format("{0} failed. Query: {1}. Params: ", context, query);
			foreach (object param in uParams) temp += param + ";";
			return temp;
		}

	}
}
