/*
 * Connects a configured site to its user-profile manager so that the links on a user's profile can
 * be listed, added or updated, and removed. The constructor finds the site through the user
 * profile cache and stores the account name. If the cache or its site is missing, both fields stay
 * null, removeLink does nothing, the other calls return null, and isOffline reports true.
 */
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class SPSyncProvider : java.lang.Object, IResourceProvider.ISyncProvider
	{
		internal com.daltedor.contentlibrary.ContentSite _socialServer;

		internal string _accountName;

		[LineNumberTable(new byte[]
	{
		159,
		137,
		162,
		104,
		108,
		130,
		109,
		109
	})]
		protected internal virtual void init(ISiteConfiguration socialServer)
		{
			com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache cacheForServer = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getCacheForServer(socialServer);
			if (cacheForServer == null || cacheForServer.getSite() == null)
			{
				return;
			}
			_socialServer = cacheForServer.getSite();
			// The account name comes from the configuration rather than the cache, and is set only
			// once a site has been found.
			_accountName = socialServer.getActualUsername();
		}

		[LineNumberTable(new byte[]
	{
		159,
		138,
		66,
		137,
		106
	})]
		public SPSyncProvider(ISiteConfiguration socialServer)
		{
			init(socialServer);
			return;
		}

		[LineNumberTable(new byte[]
	{
		159,
		134,
		98,
		113,
		127,
		0
	})]
		public virtual void removeLink(string id)
		{
			if (_socialServer != null && _accountName != null)
			{
				// The id must be a decimal integer string, for example "42" becomes 42, or
				// parseInt throws NumberFormatException.
				_socialServer.getUserProfileManager().removeLink(_accountName, java.lang.Integer.parseInt(id));
			}
			return;
		}

		[LineNumberTable(new byte[]
	{
		159,
		133,
		162,
		113,
		155
	})]
		public virtual com.daltedor.contentlibrary.ContentLink updateOrAddServerConfig(com.daltedor.contentlibrary.ContentLink link)
		{
			if (_socialServer != null && _accountName != null)
			{
				return _socialServer.getUserProfileManager().updateOrAddLink(_accountName, link);
			}
			return null;
		}

		[LineNumberTable(new byte[]
	{
		159,
		131,
		162,
		105,
		114,
		190
	})]
		public virtual com.daltedor.contentlibrary.ContentLink[] getUserLinks()
		{
			if (_socialServer != null)
			{
				com.daltedor.contentlibrary.UserProfile currentUser = _socialServer.getUserProfileManager().getCurrentUser();
				// Links are read for the profile manager's current user rather than for
				// _accountName, so this works even when _accountName is null, and gives null when
				// there is no current user.
				return (currentUser != null) ? _socialServer.getUserProfileManager().getUserLinks(currentUser.getAccountName()) : null;
			}
			return null;
		}

		[LineNumberTable(57)]
		public virtual bool isOffline()
		{
			return _socialServer == null || _accountName == null;
		}
	}
}
