using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.providers.updates;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
using ikvm.@internal;
using Obvaro.SDK;
using Obvaro.SDK.Social.Internal;
using ArrayList = java.util.ArrayList;
using Collection = java.util.Collection;
using Date = java.util.Date;
using Iterator = java.util.Iterator;
using List = java.util.List;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	/// <summary>
	/// Base of the document activity sources. Each fetch first brings the changes made in the
	/// followed locations since the last one (through the lists web service and a change token kept
	/// per location) into the activities repository, then turns the stored activities the subclass
	/// picks into feed items: "created" or "updated" a document, by its author, on its date.
	/// </summary>
	public abstract class WSDocumentsActivitySource : java.lang.Object, IActivitySource
	{
		private static readonly Logger Log = Logger.getLogger(typeof(WSDocumentsActivitySource).FullName);

		private const long MILLIS_IN_MINUTE = 60000L;

		/// <summary>The most changes read for one location in one fetch.</summary>
		private const int MAX_CHANGES = 100;

		/// <summary>How far back changes are read and kept.</summary>
		private const int RANGE_IN_DAYS = 30;

		private const string DOCUMENT_UPDATES = "DocumentUpdates";

		private const string LIST_UPDATES = "ListUpdates";

		private long _lastSync;

		/// <summary>The stored activities of the given locations that this source shows.</summary>
		protected internal abstract PersistedDocumentActivity[] getPersistedActivities(Collection followed);

		/// <summary>The favorites whose changes this source follows.</summary>
		protected internal abstract Collection getFollowedLocations();

		public virtual string getSourceKey()
		{
			return "Documents";
		}

		public virtual void ensureInitailized()
		{
		}

		protected internal virtual ActivitiesRepository getRepository()
		{
			return (ActivitiesRepository)IServiceRegistry.instance.getGlobalService(ClassLiteral<ActivitiesRepository>.Value, true);
		}

		/// <summary>
		/// The account the location's changes are read with: the one stored with its change token,
		/// else the user of its site configuration.
		/// </summary>
		protected internal virtual string getUserForLocation(ProvisionedFavorite fav)
		{
			ActivitiesRepository repository = getRepository();
			string user = repository == null ? null : repository.getFavoriteUser(fav.getName());
			if (JTextUtil.IsNullOrEmpty(user))
			{
				ISiteConfiguration config = SiteHelper.findSiteConfiguration(fav.getSiteUrl());
				user = config == null ? null : config.getUsername();
			}
			return user;
		}

		/// <summary>
		/// Forgets the change tokens of the followed locations, so following them again reads their
		/// changes afresh.
		/// </summary>
		public virtual void resetPersistentState()
		{
			_lastSync = 0L;
			ActivitiesRepository repository = getRepository();
			if (repository == null)
			{
				return;
			}
			Iterator it = getFollowedLocations().iterator();
			while (it.hasNext())
			{
				object fav = it.next();
				if (fav is ProvisionedFavorite)
				{
					repository.deleteToken((ProvisionedFavorite)fav);
				}
			}
		}

		public virtual ActivitySourceResult getActivities(FeedGetParams getPrms)
		{
			Collection followed = getFollowedLocations();
			List errors = new ArrayList();
			if (getRepository() == null)
			{
				return new ActivitySourceResult(new IUserActivity[0]);
			}
			synchronizeLocations(followed, errors);
			_lastSync = java.lang.System.currentTimeMillis();
			PersistedDocumentActivity[] stored = getPersistedActivities(followed);
			List activities = new ArrayList();
			if (stored != null)
			{
				foreach (PersistedDocumentActivity activity in stored)
				{
					activities.add(toUserActivity(activity, findLocation(followed, activity.getFavoriteID())));
				}
			}
			string[] errorTexts = errors.isEmpty() ? null : (string[])errors.toArray(new string[0]);
			return new ActivitySourceResult(activities.toArray(new IUserActivity[0]), errorTexts, null);
		}

		/// <summary>Up to date while the activities interval has not passed since the last fetch.</summary>
		public virtual bool isUpdated(RefreshType refreshType)
		{
			return java.lang.System.currentTimeMillis() <= _lastSync + ActivityManager.getActivitiesInterval(refreshType) * MILLIS_IN_MINUTE;
		}

		public virtual List getSupportedActivityTypes()
		{
			List types = new ArrayList(2);
			types.add(new DocumentsActivityType(DOCUMENT_UPDATES, SPActivityTypeMessages.DisplayName_DocumentUpdates));
			types.add(new DocumentsActivityType(LIST_UPDATES, SPActivityTypeMessages.DisplayName_ListUpdates));
			return types;
		}

		public virtual Boolean3 isActivityTypeInFilter(IFeedItemView feedItemView, IWrappedMap activityStates)
		{
			return Boolean3.None;
		}

		/// <summary>The stored activities come in one piece.</summary>
		public virtual bool hasNextPageInFeed(FeedGetParams getPrms)
		{
			return false;
		}

		public virtual object getMaxNextPageDescriptor(object o1, object o2)
		{
			return o1 != null ? o1 : o2;
		}

		public override string ToString()
		{
			return getSourceKey();
		}

		/// <summary>
		/// Reads each location's changes since its token and stores them with the next token. A
		/// location that fails is reported and the others still sync.
		/// </summary>
		private void synchronizeLocations(Collection followed, List errors)
		{
			ActivitiesRepository repository = getRepository();
			Date since = new Date(java.lang.System.currentTimeMillis() - RANGE_IN_DAYS * 24L * 60L * MILLIS_IN_MINUTE);
			repository.deleteOldActivities(since);
			Iterator it = followed.iterator();
			while (it.hasNext())
			{
				object location = it.next();
				if (!(location is ProvisionedFavorite))
				{
					continue;
				}
				ProvisionedFavorite fav = (ProvisionedFavorite)location;
				try
				{
					Folder folder = getFolder(fav);
					if (folder == null)
					{
						continue;
					}
					ListModifications modifications = folder.getLastModifications(MAX_CHANGES, repository.getToken(fav.getName()), RANGE_IN_DAYS, fav.ifFollowSubFolders());
					if (modifications == null)
					{
						continue;
					}
					repository.addActivities(toPersisted(fav, modifications.getChanges()));
					if (modifications.getNextToken() != null)
					{
						repository.deleteToken(fav);
						repository.saveToken(fav.getName(), modifications.getNextToken(), getUserForLocation(fav));
					}
				}
				catch (System.Exception e)
				{
					Log.log(Level.WARNING, "Failed reading the changes of " + fav.getFullUrl(), e);
					errors.add(JTextUtil.getMoreDetails(e, fav.getTitle()));
				}
			}
		}

		private static Folder getFolder(ProvisionedFavorite fav)
		{
			com.daltedor.sharepoint.view.ViewItem item = ResolveFavoriteOperation.resolveFavorite(fav, new org.eclipse.core.runtime.NullProgressMonitor());
			return item == null ? null : item.getContentNode() as Folder;
		}

		/// <summary>Creations and modifications, by the user who made them; deletions are not shown.</summary>
		private static PersistedDocumentActivity[] toPersisted(ProvisionedFavorite fav, DocumentChange[] changes)
		{
			List result = new ArrayList();
			if (changes != null)
			{
				foreach (DocumentChange change in changes)
				{
					Document doc = change.getDocument();
					if (doc == null || change.getChangeType() == DocumentChangeType.Delete)
					{
						continue;
					}
					bool created = change.getChangeType() == DocumentChangeType.Created;
					UserInfo user = created ? doc.getCreatedByInfo() : doc.getModifiedByInfo();
					int type = (created ? ActivitiesRepository.RepositoryActivityType.DocumentCreate : ActivitiesRepository.RepositoryActivityType.DocumentModified).ordinal();
					Date date = change.getChangeDate() == null ? new Date() : DateTimeConverter.convertToDate(change.getChangeDate(), true);
					result.add(new PersistedDocumentActivity(0L, user == null ? null : user.getEmail(), user == null ? (created ? doc.getCreatedBy() : doc.getModifiedBy()) : user.getAccountName(), user == null ? null : user.getDisplayName(), user == null ? null : user.getSipAddress(), fav.getName(), doc.getUrl(), doc.getName(), type, date));
				}
			}
			return (PersistedDocumentActivity[])result.toArray(new PersistedDocumentActivity[0]);
		}

		private static IFavorite findLocation(Collection followed, string favoriteId)
		{
			Iterator it = followed.iterator();
			while (it.hasNext())
			{
				object fav = it.next();
				if (fav is ProvisionedFavorite && JTextUtil.nullEquals(((ProvisionedFavorite)fav).getName(), favoriteId))
				{
					return (IFavorite)fav;
				}
			}
			return null;
		}

		/// <summary>
		/// "created" or "updated" the document (a link to it), done by the stored user. The type is
		/// a document update in a library and a list update anywhere else.
		/// </summary>
		private UserActivity toUserActivity(PersistedDocumentActivity activity, IFavorite location)
		{
			bool created = activity.getActivityType() == ActivitiesRepository.RepositoryActivityType.DocumentCreate.ordinal();
			string template = SPActivityTypeMessages.getActivityField(created ? "ItemCreated" : "ItemUpdated");
			string type = location != null && location.getListType() != null && location.getListType() != ContentLibraryListType.DocumentLibrary ? LIST_UPDATES : DOCUMENT_UPDATES;
			UserSelectionInfo user = new UserSelectionInfo(activity.getUserEmail(), activity.getSip(), activity.getUserAccountName(), activity.getDisplayName(), null);
			IActivityParam[] prms = new IActivityParam[]
			{
				location == null ? new DocumentActivityParam(activity.getDocName(), activity.getDocumentURL()) : new DocumentActivityParam(activity.getDocName(), activity.getDocumentURL(), location)
			};
			long id = activity.getID() != 0L ? activity.getID() : (activity.getDocumentURL() + activity.getUTCDate()).GetHashCode();
			return new UserActivity(id, getSourceKey(), user, type, prms, activity.getActivityDate(), template, FabricImages.Document.toString());
		}

		/// <summary>A filterable kind of document activity, in the "Documents" group.</summary>
		internal class DocumentsActivityType : java.lang.Object, IActivityType
		{
			private readonly string _type;

			private readonly string _displayName;

			internal DocumentsActivityType(string type, string displayName)
			{
				_type = type;
				_displayName = displayName;
			}

			public virtual string getType()
			{
				return _type;
			}

			public virtual string getDisplayName()
			{
				return _displayName;
			}

			public virtual string getGroup()
			{
				return ActivityTypeConstants.Documents;
			}

			public virtual string getIconName()
			{
				return FabricImages.Document.toString();
			}
		}
	}
}
