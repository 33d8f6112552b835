using System.Runtime.CompilerServices;
using com.daltedor.contentlibrary.feed;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.sharepoint.sidebar.social;
using java.sql;
using java.util;

namespace com.daltedor.sharepoint.sidebar.providers.updates
{
	/// <summary>
	/// The news feed items kept in the sidebar's database, one feed per source and user, each
	/// item as its XML with its id and update time. Writes run in one transaction and roll back on
	/// any SQLException, which is rethrown as RepositoryException.
	/// </summary>
	public class NewsFeedRepository : DBRepository, INewsFeedRepository
	{
		public NewsFeedRepository(string dbName, string dbPassword, string dbFeatures)
			: base(dbName, dbPassword, dbFeatures)
		{
		}

		protected internal override string[] getDdlStatements()
		{
			return new string[] { Messages.NewsFeedRepository_CreateFeedsTable, Messages.NewsFeedRepository_CreateNewsItemTable };
		}

		/// <summary>
		/// The latest items of the feed, newest first, at most max of them.
		/// </summary>
		public virtual IFeedItem[] getFeedItems(string source, string user, int max)
		{
			ArrayList items = new ArrayList();
			Connection connection = getConnection();
			PreparedStatement statement = null;
			try
			{
				statement = connection.prepareStatement(Messages.NewsFeedRepository_SelectItems);
				statement.setString(1, source);
				statement.setString(2, user);
				statement.setInt(3, max);
				ResultSet set = statement.executeQuery();
				while (set.next())
				{
					items.add(FeedItem.fromXml(set.getString(1)));
				}
			}
			catch (SQLException e)
			{
				throw new RepositoryException("Failed reading feed items", e);
			}
			finally
			{
				closeStatement(statement);
				closeConnection(connection);
			}
			return (IFeedItem[])items.toArray(new IFeedItem[0]);
		}

		/// <summary>
		/// An item already kept under its id is replaced.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void persistData(string source, string user, params IFeedItem[] items)
		{
			Connection connection = getConnection();
			PreparedStatement feed = null;
			PreparedStatement item = null;
			try
			{
				connection.setAutoCommit(false);
				feed = connection.prepareStatement(Messages.NewsFeedRepository_InsertFeed);
				feed.setString(1, source);
				feed.setString(2, user);
				feed.executeUpdate();
				item = connection.prepareStatement(Messages.NewsFeedRepository_NewsItem);
				foreach (IFeedItem i in items)
				{
					item.setString(1, i.getPropertyStringValue(AtomManager.Id));
					item.setTimestamp(2, new Timestamp(DateTimeConverter.convertToDate(UserProfileHelper.parseUpdateDate(i.getPropertyStringValue(AtomManager.Updated))).getTime()));
					item.setString(3, i.getXml());
					item.setString(4, source);
					item.setString(5, user);
					item.executeUpdate();
				}
				commitConnection(connection);
			}
			catch (SQLException e)
			{
				rollbackConnection(connection);
				throw new RepositoryException("Failed persisting feed items", e);
			}
			finally
			{
				closeStatement(feed);
				closeStatement(item);
				closeConnection(connection);
			}
		}

		/// <summary>
		/// Removes the items updated before the given time, and the feeds left without items.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void deleteOldFeedItems(Calendar c)
		{
			Connection connection = getConnection();
			PreparedStatement items = null;
			PreparedStatement feeds = null;
			try
			{
				connection.setAutoCommit(false);
				items = connection.prepareStatement(Messages.NewsFeedRepository_DeleteNewsItems);
				items.setTimestamp(1, new Timestamp(c.getTimeInMillis()));
				items.executeUpdate();
				feeds = connection.prepareStatement(Messages.NewsFeedRepository_DeleteFeeds);
				feeds.executeUpdate();
				commitConnection(connection);
			}
			catch (SQLException e)
			{
				rollbackConnection(connection);
				throw new RepositoryException("Failed deleting feed items", e);
			}
			finally
			{
				closeStatement(items);
				closeStatement(feeds);
				closeConnection(connection);
			}
		}
	}
}
