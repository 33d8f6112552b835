/*
 * Synchronizes a user's links from a configured social site. A root operation, constructed with no
 * parent, reads the selected social site into a static SocialConfigData. Each operation created
 * later, parent or not, shares that object, and child operations defer next-operation selection to
 * their parent. Subclasses implement doRun and use the helpers here. These helpers filter fetched
 * links by URL and group, decide whether a previously synced item came from this server, user and
 * group set, and add, update or remove links through the site's sync provider.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar.extensions;
using IKVM.Runtime;
using java.util;
using java.util.logging;
using java.util.regex;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public abstract class SyncMyLinksOperation : OperationBase
	{
		public SyncMyLinksOperation(string operation, SyncMyLinksOperation syncOperation, string groups) 
			: base(operation)
		{
			// A null parent makes the operation its own parent; this must be set before
			// initSocialServer, which uses that identity to decide whether to rebuild the shared
			// data.
			this._parentOperation = syncOperation != null?syncOperation:this;
			this.initSocialServer();
			this.initGroups(groups);
		}

		protected internal sealed override void run()
		{
			// The check reads the static shared data rather than _currentSocialData, so when the
			// selected site has no social server the subclass work is skipped silently.
			if (SyncMyLinksOperation._globalSocialData != null && SyncMyLinksOperation._globalSocialData._socialServer != null)
			{
				SyncMyLinksOperation.Log.log(Level.FINE, JTextUtil.format("Social server {0}, account name: {1}", new object[]
				{
					this.getSocialServer(),
					this.getAccountName()
				}));
				this.doRun();
			}
		}

		protected internal abstract void doRun();

		protected internal virtual OperationBase nextOperation()
		{
			return base.onGetNextOperation();
		}

		protected internal sealed override OperationBase onGetNextOperation()
		{
			// Child operations have their next step chosen by the root parent, so OperationBase's
			// sequencing continues from the parent's position rather than the child's.
			return this._parentOperation.nextOperation();
		}

		private void initSocialServer()
		{
			if (this == this._parentOperation)
			{
				// Only a root operation replaces the shared data; children constructed afterwards
				// pick up whatever the most recent root built.
				SyncMyLinksOperation._globalSocialData = new SyncMyLinksOperation.SocialConfigData(this.getConfigurationProvider().getSelectedSocialSite(false, false));
			}
			this._currentSocialData = SyncMyLinksOperation._globalSocialData;
		}

		protected internal virtual bool isOffline()
		{
			return this._currentSocialData != null && this._currentSocialData.getSyncProvider() != null && this._currentSocialData.getSyncProvider().isOffline();
		}

		protected internal void initGroups(string groups)
		{
			if (groups == null)
			{
				return;
			}
			// The string is split on commas, then each entry is trimmed and lower-cased; "Work,
			// home" yields the set {"work", "home"}. A null string leaves _groups unset.
			string[] array = java.lang.String.instancehelper_split(groups, ",");
			this._groups = new HashSet(array.Length);
			for (int i = 0; i < array.Length; i++)
			{
				string group = array[i];
				this._groups.add(SyncMyLinksOperation.normalizeGroupName(group));
			}
		}

		protected internal virtual string getSocialServer()
		{
			return (this._currentSocialData != null) ? this._currentSocialData._socialServer : null;
		}

		protected internal virtual string getAccountName()
		{
			return (this._currentSocialData != null) ? this._currentSocialData._accountName : null;
		}

		protected internal virtual IConfigurationProvider getConfigurationProvider()
		{
			return ExtensionsHelper.getConfigurationProvider();
		}

		protected internal static string normalizeGroupName(string group)
		{
			if (JTextUtil.IsNullOrEmpty(group))
			{
				return group;
			}
			// Only spaces are trimmed before lower-casing, so " Work " and "work" compare equal;
			// null or empty input is returned unchanged.
			return JTextUtil.toLower(JTextUtil.trim(group, " "));
		}

		protected internal virtual ContentLink[] getContentLinks()
		{
			return (this._currentSocialData != null) ? this._currentSocialData.getContentLinks() : new ContentLink[0];
		}

		protected internal override void onError(Exception e)
		{
			SyncMyLinksOperation.Log.log(Level.SEVERE, "SyncMyLinksOperation: Sync My Links failed.", e);
		}

		protected internal virtual void filterValidLinksFromGroups(ContentLink[] links, Set setGrp, Map filteredOutput)
		{
			ContentLink[] array = links;
			for (int i = 0; i < array.Length; i++)
			{
				ContentLink contentLink = array[i];
				// A link is kept when its URL is HTTP and either no group set is given, the set
				// contains "true" (which accepts every group), or the set contains the link's
				// normalized group. Output is keyed by link id, so a later duplicate id overwrites
				// an earlier one.
				if (this.isValid(contentLink) && (setGrp == null || setGrp.contains(SyncMyLinksOperation.normalizeGroupName("true")) || setGrp.contains(SyncMyLinksOperation.normalizeGroupName(contentLink.getGroup()))))
				{
					filteredOutput.put(contentLink.getId(), contentLink);
				}
			}
		}

		protected internal virtual bool isValid(ContentLink link)
		{
			bool valid = JFileUtil.isHttpUrl(link.getUrl());
			if (!valid)
			{
				SyncMyLinksOperation.Log.info(new java.lang.StringBuilder().append("Sync filtered out My Links item: ").append(link.getTitle()).append(" ").append(link.getUrl()).toString());
			}
			return valid;
		}

		protected internal virtual bool shouldRemove(Map linksMap, SyncOrigin origin)
		{
			// An item is removed only if it was synced by this same group set, server and account
			// and its id is absent from the freshly fetched map; for example, origin id "7" with
			// map keys {"3","5"} returns true.
			return this.isFromSameSource(origin) && !linksMap.containsKey(origin.getId());
		}

		protected internal virtual bool isFromSameSource(SyncOrigin origin)
		{
			return origin != null && this.isOriginFromSameGroup(origin) && this.isOriginFromSameSocialServer(origin) && this.isOriginFromSameUser(origin);
		}

		public virtual bool isOriginFromSameGroup(SyncOrigin origin)
		{
			string fromOrigin = SyncMyLinksOperation.normalizeGroupName(SyncMyLinksOperation.getGroupFromOrigin(origin));
			// A group set containing "true" matches any origin, including one with no group.
			if (this._groups.contains(SyncMyLinksOperation.normalizeGroupName("true")))
			{
				return true;
			}
			return fromOrigin != null && this._groups.contains(fromOrigin);
		}

		public virtual bool isOriginFromSameSocialServer(SyncOrigin origin)
		{
			string fromOrigin = SyncMyLinksOperation.getSocialServerFromOrigin(origin);
			// Server and account comparisons ignore case and fail when either side is empty, so an
			// origin lacking these values is never treated as coming from the same source.
			return this._currentSocialData != null && JTextUtil.notEmptyEqualsIgnoreCase(fromOrigin, this._currentSocialData._socialServer);
		}

		public virtual bool isOriginFromSameUser(SyncOrigin origin)
		{
			string accountname = origin.getAccountName();
			return this._currentSocialData != null && JTextUtil.notEmptyEqualsIgnoreCase(accountname, this._currentSocialData._accountName);
		}

		public static string getIdFromOrigin(SyncOrigin origin)
		{
			return (origin == null) ? null : origin.getId();
		}

		public static string getSocialServerFromOrigin(SyncOrigin origin)
		{
			return (origin == null) ? null : origin.getSocialServer();
		}

		protected internal static string getGroupFromOrigin(SyncOrigin origin)
		{
			return (origin == null) ? null : origin.getGroup();
		}

		protected internal virtual SyncOrigin getSyncOrigin(ContentLink link)
		{
			// Records the current server and account with the link, which is what the
			// isOriginFromSame checks later compare against.
			return new SyncOrigin(link, this._currentSocialData._socialServer, this._currentSocialData._accountName);
		}

		protected internal virtual ContentLink updateOrAddLink(ContentLink link)
		{
			IResourceProvider.ISyncProvider syncProvider = this._currentSocialData.getSyncProvider();
			try
			{
				if (syncProvider != null)
				{
					// Returns the provider's resulting link; the method returns null when there is
					// no provider or the call throws a Java exception, which is logged.
					return syncProvider.updateOrAddServerConfig(link);
				}
			}
			catch (Exception x)
			{
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					// Exceptions that do not map to java.lang.Exception are rethrown rather than
					// swallowed.
					throw;
				}
				SyncMyLinksOperation.Log.log(Level.SEVERE, "Failed to add or update link", e);
			}
			return null;
		}

		protected internal virtual void removeLink(ILocalSyncedItem item, string id)
		{
			try
			{
				this._currentSocialData.getSyncProvider().removeLink(id);
			}
			catch (Exception x)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
				Logger log = SyncMyLinksOperation.Log;
				// SharePointException failures are logged at FINE and all other failures at
				// SEVERE; none are rethrown, so one failed delete does not stop the caller.
				Level level = (!(e is SharePointException)) ? Level.SEVERE : Level.FINE;
				log.log(level, "Could not delete SP link'", e);
			}
		}

		protected internal virtual void removeLinkAsync(ILocalSyncedItem item, string id)
		{
			// The removal runs later as a scheduled job that calls removeLink on this operation;
			// the true flag is passed to the job's noThrow constructor parameter.
			new SyncMyLinksOperation.RemoveLinkJob(this, true, item, id).schedule();
		}

		protected internal static Pattern tailSlashPattern
		{
			get
			{
				return SyncMyLinksOperation._tailSlashPattern;
			}
		}

		/// <summary>
		/// The first '&amp;' of a URL that has no '?', where its query starts.
		/// </summary>
		protected internal static readonly Pattern queryStartPattern = Pattern.compile("(?<=^[^?&#]*)&");

		protected internal static Pattern queryAndAmpersandPartPattern
		{
			get
			{
				return SyncMyLinksOperation._queryAndAmpersandPartPattern;
			}
		}

		static SyncMyLinksOperation()
		{
			SyncMyLinksOperation._tailSlashPattern = Pattern.compile("/(?=\\?|$)", Pattern.CASE_INSENSITIVE);
			// Matches the literal "?&" sequence, where a query begins with an empty parameter.
			SyncMyLinksOperation._queryAndAmpersandPartPattern = Pattern.compile("\\?&", Pattern.CASE_INSENSITIVE);
			// The logger is created with the caller id from getCallerId, so the lazily created
			// CallerIdImpl exists before any logging happens.
			SyncMyLinksOperation.Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SyncMyLinksOperation>.Value.getName(), SyncMyLinksOperation.getCallerId());
		}

		internal static ikvm.@internal.CallerID getCallerId()
		{
			if (SyncMyLinksOperation._callerId == null)
			{
				SyncMyLinksOperation._callerId = new SyncMyLinksOperation.CallerIdImpl();
			}
			return SyncMyLinksOperation._callerId;
		}

		private static Logger Log;

		protected internal static SyncMyLinksOperation.SocialConfigData _globalSocialData;

		/// <summary>
		/// Points to the shared static data as it was when this operation was constructed.
		/// </summary>
		protected internal SyncMyLinksOperation.SocialConfigData _currentSocialData;

		protected internal SyncMyLinksOperation _parentOperation;

		protected internal const string groupsDelimeter = ",";

		protected internal Set _groups;

		internal static Pattern _tailSlashPattern;

		internal static Pattern _queryAndAmpersandPartPattern;

		private static ikvm.@internal.CallerID _callerId;

		internal class RemoveLinkJob : SecondJob
		{
			internal SyncMyLinksOperation _operation;

			private ILocalSyncedItem _item;

			private string _id;

			internal RemoveLinkJob(SyncMyLinksOperation operation, bool noThrow, ILocalSyncedItem item, string id)
				: base(noThrow)
			{
				this._operation = operation;
				this._item = item;
				this._id = id;
			}

			protected internal override void run()
			{
				this._operation.removeLink(this._item, this._id);
			}
		}

		public class SocialConfigData : java.lang.Object
		{
			public ISiteConfiguration _socialConfig;

			public string _socialServer;

			public string _accountName;

			protected internal ContentLink[] _links;

			public int _titleLimit;

			private ContentLink[] _emptyLink;

			public IResourceProvider.ISyncProvider _syncProvider;

			public virtual IResourceProvider.ISyncProvider getSyncProvider()
			{
				return this._syncProvider;
			}

			public SocialConfigData(ISiteConfiguration socialConfig)
			{
				this._titleLimit = 50;
				this._emptyLink = new ContentLink[0];
				if (socialConfig == null)
				{
					return;
				}
				this._socialConfig = socialConfig;
				// When ISiteConfiguration.Properties.faz is true for the site the limit becomes
				// 255; otherwise it stays at 50, which is also the default when there is no site.
				this._titleLimit = ((!ISiteConfiguration.Properties.faz.isTrue(this._socialConfig)) ? 50 : 255);
				this._socialServer = this._socialConfig.getSocialNetworkingServer();
				this._accountName = this._socialConfig.getActualUsername();
				this._syncProvider = ResourceProvider.instance(this._socialConfig).getSyncProvider(this._socialConfig);
			}

			internal virtual ContentLink[] getContentLinks()
			{
				// The first result is cached for the life of this object, so links are fetched
				// from the provider at most once per shared data instance.
				if (this._links != null)
				{
					return this._links;
				}
				if (this._socialConfig == null)
				{
					this._links = this._emptyLink;
					return this._links;
				}
				ContentLink[] userLinks = (this._syncProvider != null)? this._syncProvider.getUserLinks():null;
				// A missing provider or a null result from getUserLinks is replaced by an empty
				// array, so callers never receive null.
				this._links = (userLinks != null) ? userLinks : this._emptyLink;
				return this._links;
			}
		}

		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
