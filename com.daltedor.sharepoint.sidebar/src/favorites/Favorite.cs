using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using MembershipType = com.daltedor.configurations.MembershipType;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.favorites
{
	/// <summary>
	/// A location the user can go back to: a site, library (with a view or tags), folder,
	/// document set, document or one of the virtual locations (teams, all favorites...). It is
	/// kept in memory and serialized into the preferences; the stored favorites list copies it
	/// into a ProvisionedFavorite.
	/// </summary>
	[Serializable]
	public class Favorite : java.lang.Object, IFavorite.WithAltServerTypeDisplayName, java.io.Serializable.__Interface
	{
		private const long serialVersionUID = 1L;

		private const string Splitter = " > ";

		protected internal string _title;
		protected internal string _fullUrl;
		protected internal string _siteUrl;
		protected internal string _libraryId;
		protected internal string _folderPath;
		protected internal string _documentName;
		protected internal string _breadCrumbs;
		protected internal string _shortBreadCrumbs;
		protected internal string _toolTip;
		protected internal string _libraryViewId;
		protected internal bool _isDefaultView = true;
		protected internal string[] _libraryTags;
		protected internal string _mySiteUrl;
		protected internal string _mySiteName;
		protected internal bool _referToMySite;
		protected internal bool _isDocumentSet;
		protected internal bool _isSiteSkyDrive;
		protected internal bool _isInitialized;
		protected internal bool _follow;
		protected internal bool _followSubFolders;
		protected internal bool _offline;
		protected internal bool _offlineUserDecision;
		protected internal bool _readOnly;
		protected internal bool _isEncoded;
		protected internal bool _escapeSpecial;
		protected internal bool _hidden;
		protected internal bool _resolved = true;
		protected internal string _originalUrl;
		protected internal SyncOrigin _syncOrigin;
		protected internal SyncOrigin _linkOrigin;
		protected internal IFavorite.FavoriteType _type = IFavorite.FavoriteType.None;
		protected internal string _listType;
		protected internal string _groupName;
		protected internal bool _syncWithOutlook;
		protected internal bool _syncOutlookFolderHandled;
		protected internal string _syncMetadataFieldName;
		protected internal string _syncMetadataFieldValue;
		protected internal IFavorite.CollageSyncStatus _collageSyncStatus = IFavorite.CollageSyncStatus.Sync;
		protected internal string _internetLink;
		protected internal string _altServerDisplayName;

		public Favorite()
		{
		}

		/// <summary>Copies every value of another favorite.</summary>
		public Favorite(IFavorite other)
		{
			_title = other.getTitle();
			_fullUrl = other.getFullUrl();
			_siteUrl = other.getSiteUrl();
			_libraryId = other.getLibraryId();
			_folderPath = other.getFolderPath();
			_documentName = other.getDocumentName();
			_breadCrumbs = other.getBreadCrumbs();
			_shortBreadCrumbs = other.getShortBreadCrumbs();
			_toolTip = other.getToolTip();
			_libraryViewId = other.getLibraryViewId();
			_isDefaultView = other.isDefaultView();
			_libraryTags = other.getLibraryTags();
			_mySiteUrl = other.getMySiteUrl();
			_mySiteName = other.getMySiteName();
			_referToMySite = other.referToMySite();
			_isDocumentSet = other.isDocumentSet();
			_isSiteSkyDrive = other.isSiteSkyDrive();
			_isInitialized = other.isInitialized(false);
			_follow = other.isFollow();
			_followSubFolders = other.ifFollowSubFolders();
			_offline = other.getOffline();
			_offlineUserDecision = other.isOfflineUserDecision();
			_readOnly = other.isReadOnly();
			_isEncoded = other.isEncoded();
			_escapeSpecial = other.escapeSpecial();
			_hidden = other.isHidden();
			_resolved = other.isResolved();
			_originalUrl = other.getOriginalUrl();
			_syncOrigin = other.getSyncOrigin();
			_linkOrigin = other.getLinkOrigin();
			_type = other.getType();
			_listType = other.getListType() == null ? null : other.getListType().ToString();
			_groupName = other.getFavoritesGroupName();
			_syncWithOutlook = other.getSyncWithOutlook();
			_syncOutlookFolderHandled = other.getSyncOutlookFolderHandled();
			_syncMetadataFieldName = other.getSyncMetadataFieldName();
			_syncMetadataFieldValue = other.getSyncMetadataFieldValue();
			_collageSyncStatus = other.getCollageSyncStatus();
			_internetLink = other.getInternetLink();
			if (other is IFavorite.WithAltServerTypeDisplayName)
			{
				_altServerDisplayName = ((IFavorite.WithAltServerTypeDisplayName)other).getAltServerDisplayName();
			}
		}

		#region factories

		public static Favorite create(BaseViewItem item)
		{
			return create(item, false);
		}

		public static Favorite create(BaseViewItem item, bool follow)
		{
			if (item == null)
			{
				return null;
			}
			if (item is FavoriteViewItem)
			{
				Favorite copy = new Favorite(((FavoriteViewItem)item).getFavorite());
				if (follow)
				{
					copy.follow(true, copy.ifFollowSubFolders());
				}
				return copy;
			}
			if (item is ViewItem)
			{
				return create((ViewItem)item, (string)null, true, (string[])null, follow);
			}
			Favorite fav = new Favorite();
			fav._title = item.getTitle();
			fav._fullUrl = item.getFullUrl();
			fav._breadCrumbs = fav._title;
			fav._shortBreadCrumbs = fav._title;
			fav._toolTip = item.getToolTipText();
			fav._follow = follow;
			fav._isInitialized = true;
			if (item is BaseViewItem.VirtualBaseViewItem)
			{
				fav._type = ((BaseViewItem.VirtualBaseViewItem)item).getFavoriteType();
			}
			return fav;
		}

		/// <summary>
		/// A favorite for a library view (or one filtered by tags) at the location of the item.
		/// </summary>
		public static Favorite create(ViewItem item, LibraryView view, bool isDefaultView, com.daltedor.contentlibrary.metadata.ITerm[] tags, bool follow)
		{
			string[] tagIds = null;
			if (tags != null)
			{
				tagIds = new string[tags.Length];
				for (int i = 0; i < tags.Length; i++)
				{
					tagIds[i] = tags[i].getTermId();
				}
			}
			return create(item, view == null ? null : view.getId(), isDefaultView, tagIds, follow);
		}

		public static Favorite create(ViewItem item, string viewId, bool isDefaultView, string[] libraryTags, bool follow)
		{
			if (item == null)
			{
				return null;
			}
			Favorite fav = new Favorite();
			ContentNode node = item.getContentNode();
			fav._fullUrl = item.getFullUrl();
			fav._siteUrl = item.getSiteUrl();
			fav._libraryId = item.getLibraryId();
			fav._title = item.getTitle();
			fav._toolTip = item.getToolTipText();
			fav._libraryViewId = viewId;
			fav._isDefaultView = isDefaultView;
			fav._libraryTags = libraryTags;
			fav._follow = follow;
			fav._followSubFolders = follow;
			fav._isInitialized = true;
			ContentLibrary library = item.getLibrary();
			if (library != null)
			{
				fav._listType = ((com.daltedor.utils.IPropertiesBase)library).getString("library.ListType");
			}
			if (node is Document)
			{
				fav._type = IFavorite.FavoriteType.Document;
				fav._documentName = node.getName();
				fav._folderPath = item.getParentItem() == null ? null : item.getParentItem().getFolderPath();
			}
			else if (node is ContentLibrary)
			{
				fav._type = IFavorite.FavoriteType.Library;
			}
			else if (node is Folder)
			{
				fav._folderPath = item.getFolderPath();
				fav._isDocumentSet = ((com.daltedor.utils.IPropertiesBase)node).isTrue("folder.IsDocumentSet");
				fav._type = fav._isDocumentSet ? IFavorite.FavoriteType.DocumentSet : IFavorite.FavoriteType.Folder;
			}
			else
			{
				ISiteConfiguration config = item.getConfiguration();
				fav._isSiteSkyDrive = config != null && config.isAnyOneDriveSite();
				fav._type = fav._isSiteSkyDrive ? IFavorite.FavoriteType.SiteSkyDrive : IFavorite.FavoriteType.Site;
			}
			java.util.ArrayList path = com.daltedor.sharepoint.sidebar.model.NavigationContent.getBreadCrumbs(node, item.getConfiguration());
			string[] crumbs = toTitles(path == null ? null : (ViewItem[])path.toArray(new ViewItem[path.size()]));
			fav._breadCrumbs = crumbs.Length == 0 ? fav._title : JTextUtil.join(Splitter, java.util.Arrays.asList(crumbs));
			fav._shortBreadCrumbs = crumbs.Length < 2 ? fav._breadCrumbs : joinCrumbs(crumbs[crumbs.Length - 2], crumbs[crumbs.Length - 1]);
			return fav;
		}

		/// <summary>The favorite of a folder inside a team channel's library.</summary>
		public static Favorite create(IOffice365TeamChannel channel, ViewItem folder, bool follow)
		{
			Favorite fav = create(folder, follow);
			if (fav != null && channel != null)
			{
				fav._groupName = channel.getTeam() == null ? channel.getDisplayName() : joinCrumbs(channel.getTeam().getDisplayName(), channel.getDisplayName());
				fav._altServerDisplayName = fav._groupName;
			}
			return fav;
		}

		public static Favorite createTeamsCategoryFavorite(IOffice365TeamChannel channel, Folder destinationFolder)
		{
			Favorite fav = createSpecialFavorite(channel.getDisplayName(), destinationFolder == null ? ((com.daltedor.sharepoint.services.microsoftgraph.IOData)channel).getUrl() : destinationFolder.getUrl(), channel.getLibraryId(false), getChannelType(channel), ContentLibraryListType.DocumentLibrary);
			fav._groupName = channel.getTeam() == null ? null : channel.getTeam().getDisplayName();
			if (destinationFolder != null)
			{
				fav._folderPath = destinationFolder.getPath();
			}
			return fav;
		}

		private static IFavorite.FavoriteType getChannelType(IOffice365TeamChannel channel)
		{
			if (channel.getMembershipType() == MembershipType.Private)
			{
				return IFavorite.FavoriteType.Office365PrivateTeamChannel;
			}
			return channel.getMembershipType() == MembershipType.Shared ? IFavorite.FavoriteType.Office365SharedTeamChannel : IFavorite.FavoriteType.Office365TeamChannel;
		}

		public static Favorite createOffice365GroupFavorite(IOffice365Group group)
		{
			Favorite fav = createSpecialFavorite(group.getDisplayName(), group.getSiteUrl(), group.getLibId(), group.isTeam() ? IFavorite.FavoriteType.Office365Team : IFavorite.FavoriteType.Office365Group, ContentLibraryListType.DocumentLibrary);
			fav._siteUrl = group.getSiteUrl();
			return fav;
		}

		public static Favorite createSpecialFavorite(string title, string url, string libraryId, IFavorite.FavoriteType type, ContentLibraryListType listType)
		{
			Favorite fav = new Favorite();
			fav._title = title;
			fav._fullUrl = url;
			fav._siteUrl = url;
			fav._libraryId = libraryId;
			fav._type = type;
			fav._listType = listType == null ? null : listType.ToString();
			fav._breadCrumbs = title;
			fav._shortBreadCrumbs = title;
			fav._toolTip = url;
			fav._isInitialized = true;
			return fav;
		}

		public static Favorite createFollowedSiteFavorite(string title, string url)
		{
			return createSpecialFavorite(title, url, null, IFavorite.FavoriteType.FollowedSite, null);
		}

		/// <summary>A favorite taken from a link of the user's profile; it is resolved on first use.</summary>
		public static Favorite createLinkFavorite(string title, string url, SyncOrigin origin)
		{
			Favorite fav = createSpecialFavorite(title, url, null, IFavorite.FavoriteType.None, null);
			fav._linkOrigin = origin;
			fav._originalUrl = url;
			fav._isInitialized = false;
			fav._resolved = false;
			return fav;
		}

		/// <summary>A favorite synchronized from the social server; it is resolved on first use.</summary>
		public static Favorite createSyncedFavorite(string title, string url, SyncOrigin origin, IFavorite.FavoriteType type, ContentLibraryListType listType, string viewId, bool isDefaultView, string[] tags, bool follow, bool followSubFolders, string originalUrl, bool offline, bool encoded, bool escapeSpecial)
		{
			Favorite fav = createSpecialFavorite(title, url, null, type, listType);
			fav._syncOrigin = origin;
			fav._libraryViewId = viewId;
			fav._isDefaultView = isDefaultView;
			fav._libraryTags = tags;
			fav._follow = follow;
			fav._followSubFolders = followSubFolders;
			fav._originalUrl = originalUrl;
			fav._offline = offline;
			fav._isEncoded = encoded;
			fav._escapeSpecial = escapeSpecial;
			fav._isInitialized = false;
			fav._resolved = false;
			return fav;
		}

		public static SiteConfigurationFavorite createFromSiteUrl(ISiteConfiguration config)
		{
			return new SiteConfigurationFavorite(config);
		}

		/// <summary>The favorite an item stands for, or null for items that are no location.</summary>
		public static IFavorite getFavoriteFrom(BaseViewItem item)
		{
			if (item is FavoriteViewItem)
			{
				return ((FavoriteViewItem)item).getFavorite();
			}
			if (item is ViewItem && item.isContainer())
			{
				return create(item);
			}
			return null;
		}

		#endregion

		#region static helpers

		public static string splitter()
		{
			return Splitter;
		}

		public static string joinCrumbs(string first, string second)
		{
			if (JTextUtil.IsNullOrEmpty(first))
			{
				return second;
			}
			if (JTextUtil.IsNullOrEmpty(second))
			{
				return first;
			}
			return first + Splitter + second;
		}

		public static string colonJoinCrumbs(string first, string second)
		{
			if (JTextUtil.IsNullOrEmpty(first))
			{
				return second;
			}
			if (JTextUtil.IsNullOrEmpty(second))
			{
				return first;
			}
			return first + ": " + second;
		}

		/// <summary>
		/// The titles of the crumbs, root first, joined by the splitter; without the site crumb
		/// when skipSite is set and there is more than the site.
		/// </summary>
		public static string computeBreadCrumb(ViewItem[] crumbs, bool skipSite)
		{
			string[] titles = toTitles(crumbs);
			int start = skipSite && titles.Length > 1 ? 1 : 0;
			java.util.ArrayList list = new java.util.ArrayList();
			for (int i = start; i < titles.Length; i++)
			{
				list.add(titles[i]);
			}
			return JTextUtil.join(Splitter, list);
		}

		private static string[] toTitles(ViewItem[] crumbs)
		{
			if (crumbs == null)
			{
				return new string[0];
			}
			string[] titles = new string[crumbs.Length];
			for (int i = 0; i < crumbs.Length; i++)
			{
				titles[i] = crumbs[i].getTitle();
			}
			return titles;
		}

		/// <summary>
		/// Keeps the last crumbs that fit in maxChars; a cut title starts with "...".
		/// </summary>
		public static string trimBreadCrumbs(string title, int maxChars)
		{
			if (title == null || title.Length <= maxChars)
			{
				return title;
			}
			string[] parts = java.lang.String.instancehelper_split(title, Splitter);
			string result = parts[parts.Length - 1];
			for (int i = parts.Length - 2; i >= 0 && result.Length + Splitter.Length + parts[i].Length <= maxChars; i--)
			{
				result = parts[i] + Splitter + result;
			}
			if (result.Length > maxChars)
			{
				result = result.Substring(result.Length - maxChars);
			}
			return "..." + result;
		}

		public static string getBreadCrumbs(IFavorite fav)
		{
			if (fav == null)
			{
				return "";
			}
			return JTextUtil.valOrDefault(fav.getBreadCrumbs(), fav.getTitle());
		}

		// Whether the favorite can be followed, as its site's provider tells (the add dialog offers Follow then, checked).
		public static bool followed(IFavorite fav)
		{
			IResourceProvider provider = fav == null ? null : ResourceHelper.instance().getEnabledProvider(getFavoriteServerType(fav));
			return provider != null && provider.supportsFollowing(fav);
		}

		public static string getFavoriteServerType(IFavorite fav)
		{
			ISiteConfiguration config = fav == null ? null : SiteHelper.findSiteConfiguration(fav.getSiteUrl());
			return config == null ? null : config.getServerType();
		}

		public static string getFavoriteServerTypeDisplayName(IFavorite fav)
		{
			if (fav is IFavorite.WithAltServerTypeDisplayName && JTextUtil.notEmpty(((IFavorite.WithAltServerTypeDisplayName)fav).getAltServerDisplayName()))
			{
				return ((IFavorite.WithAltServerTypeDisplayName)fav).getAltServerDisplayName();
			}
			ISiteConfiguration config = fav == null ? null : SiteHelper.findSiteConfiguration(fav.getSiteUrl());
			return config == null ? null : config.getServerTypeDisplayName();
		}

		private static FabricImages getImageKey(IFavorite fav)
		{
			IFavorite.FavoriteType type = fav.getType();
			if (type == IFavorite.FavoriteType.Office365Team || type == IFavorite.FavoriteType.Office365Group)
			{
				return FabricImages.FavoriteTeam;
			}
			if (type == IFavorite.FavoriteType.Office365TeamChannel)
			{
				return FabricImages.TeamChannel;
			}
			if (type == IFavorite.FavoriteType.Office365PrivateTeamChannel)
			{
				return FabricImages.TeamPrivateChannel;
			}
			if (type == IFavorite.FavoriteType.Office365SharedTeamChannel)
			{
				return FabricImages.TeamSharedChannel;
			}
			if (type == IFavorite.FavoriteType.FollowedSite)
			{
				return FabricImages.SharePointLogoFollowed;
			}
			if (JColl.hasElements(fav.getLibraryTags()))
			{
				return FabricImages.Tag;
			}
			if (fav.isDocumentSet())
			{
				return FabricImages.DocSet;
			}
			if (type == IFavorite.FavoriteType.Document)
			{
				return FabricImages.Document;
			}
			if (JTextUtil.notEmpty(fav.getFolderPath()))
			{
				return FabricImages.Folder;
			}
			if (JTextUtil.notEmpty(fav.getLibraryId()) || type == IFavorite.FavoriteType.Library || type == IFavorite.FavoriteType.LibraryLink)
			{
				return FabricImages.DocLibraryLink;
			}
			if (fav.isSiteSkyDrive())
			{
				return FabricImages.OneDriveLogo;
			}
			return FabricImages.SharePointLogo;
		}

		public static Image getImage(IFavorite fav)
		{
			if (fav == null)
			{
				return null;
			}
			IResourceProvider provider = ResourceHelper.instance().getEnabledProvider(getFavoriteServerType(fav));
			Image image = provider == null ? null : provider.getFavoriteIconOverride(fav);
			return image ?? getImageKey(fav).getImage(ImgType.General);
		}

		public static ImageDescriptor getImageDescriptor(IFavorite fav)
		{
			return fav == null ? null : getImageKey(fav).getDescriptor(ImgType.General);
		}

		private static bool sameTags(string[] tags1, string[] tags2)
		{
			if (tags1 == null || tags2 == null)
			{
				return tags1 == tags2;
			}
			if (tags1.Length != tags2.Length)
			{
				return false;
			}
			string[] sorted1 = (string[])tags1.Clone();
			string[] sorted2 = (string[])tags2.Clone();
			Array.Sort(sorted1, StringComparer.Ordinal);
			Array.Sort(sorted2, StringComparer.Ordinal);
			for (int i = 0; i < sorted1.Length; i++)
			{
				if (sorted1[i] != sorted2[i])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Same location: full urls equal ignoring case, same library view and same tags.
		/// </summary>
		public static bool isSame(IFavorite first, IFavorite second)
		{
			if (first == null || second == null)
			{
				return first == second;
			}
			return string.Equals(first.getFullUrl(), second.getFullUrl(), StringComparison.OrdinalIgnoreCase)
				&& string.Equals(first.getLibraryViewId(), second.getLibraryViewId())
				&& sameTags(first.getLibraryTags(), second.getLibraryTags());
		}

		#endregion

		public virtual void setMySitePath(string mySitePath)
		{
			_mySiteUrl = mySitePath;
			_referToMySite = JTextUtil.notEmpty(mySitePath);
			if (_referToMySite)
			{
				string path = JFileUtil.removeTrailingSlash(mySitePath);
				_mySiteName = path.Substring(path.LastIndexOf('/') + 1);
			}
		}

		/// <summary>
		/// A favorite on the personal site takes the name the branding gives that site, when it
		/// gives one.
		/// </summary>
		public virtual void initMySiteName(string personalSiteName)
		{
			if (_referToMySite && JTextUtil.notEmpty(personalSiteName))
			{
				_mySiteName = personalSiteName;
			}
		}

		#region IFavorite

		public virtual IFavorite.FavoriteType getType() { return _type; }
		public virtual string getFullUrl() { return _fullUrl; }
		public virtual string getFolderPath() { return _folderPath; }
		public virtual bool isFollow() { return _follow; }

		public virtual void follow(bool follow, bool subFolders)
		{
			_follow = follow;
			_followSubFolders = subFolders;
		}

		public virtual string getBreadCrumbs() { return _breadCrumbs; }
		public virtual string getSiteUrl() { return _siteUrl; }
		public virtual bool referToMySite() { return _referToMySite; }
		public virtual bool getOffline() { return _offline; }
		public virtual bool isOfflineUserDecision() { return _offlineUserDecision; }
		public virtual bool isOffline() { return _offline; }
		public virtual bool isReadOnly() { return _readOnly; }
		public virtual void setOffline(bool offline) { _offline = offline; }
		public virtual void setOfflineUserDecision(bool decision) { _offlineUserDecision = decision; }

		public virtual ContentLibraryListType getListType()
		{
			return _listType == null ? null : ContentLibraryListType.parse(_listType);
		}

		public virtual string getTitle() { return _title; }
		public virtual string getLibraryId() { return _libraryId; }
		public virtual bool isSameFavorite(IFavorite other) { return isSame(this, other); }
		public virtual string getMySiteUrl() { return _mySiteUrl; }
		public virtual string getMySiteName() { return _mySiteName; }
		public virtual string getToolTip() { return JTextUtil.valOrDefault(_toolTip, _fullUrl); }
		public virtual string getShortBreadCrumbs() { return JTextUtil.valOrDefault(_shortBreadCrumbs, _title); }
		public virtual void setTitle(string title) { _title = title; }
		public virtual string getLibraryViewId() { return _libraryViewId; }
		public virtual bool isDefaultView() { return _isDefaultView; }
		public virtual string[] getLibraryTags() { return _libraryTags; }
		public virtual bool isInitialized(bool tryInit) { return _isInitialized; }
		public virtual bool isDocumentSet() { return _isDocumentSet; }
		public virtual bool isSiteSkyDrive() { return _isSiteSkyDrive; }
		public virtual string getDocumentName() { return _documentName; }
		public virtual bool isEncoded() { return _isEncoded; }
		public virtual bool escapeSpecial() { return _escapeSpecial; }
		public virtual bool ifFollowSubFolders() { return _followSubFolders; }
		public virtual SyncOrigin getSyncOrigin() { return _syncOrigin; }
		public virtual SyncOrigin getLinkOrigin() { return _linkOrigin; }
		public virtual bool isHidden() { return _hidden; }
		public virtual string getFavoritesGroupName() { return _groupName; }
		public virtual bool isResolved() { return _resolved; }
		public virtual void setResolved() { _resolved = true; }
		public virtual string getOriginalUrl() { return JTextUtil.valOrDefault(_originalUrl, _fullUrl); }
		public virtual bool getSyncWithOutlook() { return _syncWithOutlook; }
		public virtual void setSyncWithOutlook(bool sync) { _syncWithOutlook = sync; }
		public virtual bool getSyncOutlookFolderHandled() { return _syncOutlookFolderHandled; }
		public virtual void setSyncOutlookFolderHandled(bool handled) { _syncOutlookFolderHandled = handled; }
		public virtual string getSyncMetadataFieldName() { return _syncMetadataFieldName; }
		public virtual void setSyncMetadataFieldName(string name) { _syncMetadataFieldName = name; }
		public virtual string getSyncMetadataFieldValue() { return _syncMetadataFieldValue; }
		public virtual void setSyncMetadataFieldValue(string value) { _syncMetadataFieldValue = value; }
		public virtual void setCollageSyncStatus(IFavorite.CollageSyncStatus status) { _collageSyncStatus = status; }
		public virtual IFavorite.CollageSyncStatus getCollageSyncStatus() { return _collageSyncStatus; }
		public virtual string getInternetLink() { return _internetLink; }
		public virtual void setInternetLink(string link) { _internetLink = link; }
		public virtual bool hasInternetLink() { return JTextUtil.notEmpty(_internetLink); }
		public virtual object getContainingFolder() { return null; }
		public virtual string getAltServerDisplayName() { return _altServerDisplayName; }

		#endregion

		public override bool equals(object obj)
		{
			return obj is IFavorite && isSame(this, (IFavorite)obj);
		}

		public override int hashCode()
		{
			return _fullUrl == null ? 0 : _fullUrl.ToLowerInvariant().GetHashCode();
		}

		public override string toString()
		{
			return JTextUtil.valOrDefault(_breadCrumbs, _title);
		}
	}
}
