using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.favorites
{
	/// <summary>
	/// A favorite kept in the settings store. The item's default value is the full url (an item
	/// without one is not valid) and every other field is a value under "path\Field".
	/// </summary>
	public class ProvisionedFavorite : CachedProvisionedListItem, IFavorite.WithAltServerTypeDisplayName, ILocalSyncedItem
	{
		private const char OriginSeparator = '|';

		private readonly java.beans.PropertyChangeSupport _changes;

		public ProvisionedFavorite(ISettingsProvider settings, string path) : base(settings, path)
		{
			_changes = new java.beans.PropertyChangeSupport(this);
		}

		private string key(string field)
		{
			return getPath() + "\\" + field;
		}

		private string get(string field)
		{
			return getValue(key(field));
		}

		private void set(string field, string value)
		{
			if (!string.Equals(get(field), value))
			{
				setValue(key(field), value);
			}
		}

		private bool getBool(string field, bool defaultValue)
		{
			return getBooleanValue(key(field), defaultValue);
		}

		private void setBool(string field, bool value)
		{
			set(field, value ? "true" : "false");
		}

		internal override string getNamePrefix()
		{
			return "Favorite";
		}

		/// <summary>Copies all values of another favorite into this stored one.</summary>
		public virtual void upgrade(IFavorite fav)
		{
			setDefaultValue(JTextUtil.nullToEmpty(fav.getFullUrl()));
			set("Title", fav.getTitle());
			set("SiteUrl", fav.getSiteUrl());
			set("LibraryId", fav.getLibraryId());
			set("FolderPath", fav.getFolderPath());
			set("DocumentName", fav.getDocumentName());
			set("BreadCrumbs", fav.getBreadCrumbs());
			set("ShortBreadCrumbs", fav.getShortBreadCrumbs());
			set("ToolTip", fav.getToolTip());
			set("LibraryViewId", fav.getLibraryViewId());
			setBool("IsDefaultView", fav.isDefaultView());
			set("LibraryTags", fav.getLibraryTags() == null ? null : JTextUtil.join(";", java.util.Arrays.asList(fav.getLibraryTags())));
			set("MySiteUrl", fav.getMySiteUrl());
			set("MySiteName", fav.getMySiteName());
			setBool("ReferToMySite", fav.referToMySite());
			setBool("IsDocumentSet", fav.isDocumentSet());
			setBool("IsSiteSkyDrive", fav.isSiteSkyDrive());
			setBool("IsInitialized", fav.isInitialized(false));
			setBool("Follow", fav.isFollow());
			setBool("FollowSubFolders", fav.ifFollowSubFolders());
			setBool("Offline", fav.getOffline());
			setBool("OfflineUserDecision", fav.isOfflineUserDecision());
			setBool("Encoded", fav.isEncoded());
			setBool("EscapeSpecial", fav.escapeSpecial());
			setBool("Hidden", fav.isHidden());
			setBool("Resolved", fav.isResolved());
			set("OriginalUrl", fav.getOriginalUrl());
			set("SyncOrigin", toString(fav.getSyncOrigin()));
			set("LinkOrigin", toString(fav.getLinkOrigin()));
			set("Type", fav.getType() == null ? null : fav.getType().name());
			set("ListType", fav.getListType() == null ? null : fav.getListType().ToString());
			set("GroupName", fav.getFavoritesGroupName());
			setBool("SyncWithOutlook", fav.getSyncWithOutlook());
			setBool("SyncOutlookFolderHandled", fav.getSyncOutlookFolderHandled());
			set("SyncMetadataFieldName", fav.getSyncMetadataFieldName());
			set("SyncMetadataFieldValue", fav.getSyncMetadataFieldValue());
			set("CollageSyncStatus", fav.getCollageSyncStatus() == null ? null : fav.getCollageSyncStatus().name());
			set("InternetLink", fav.getInternetLink());
			if (fav is IFavorite.WithAltServerTypeDisplayName)
			{
				set("AltServerDisplayName", ((IFavorite.WithAltServerTypeDisplayName)fav).getAltServerDisplayName());
			}
		}

		private static string toString(SyncOrigin origin)
		{
			if (origin == null)
			{
				return null;
			}
			return origin.getId() + OriginSeparator + origin.getSocialServer() + OriginSeparator + origin.getGroup() + OriginSeparator + origin.getAccountName();
		}

		private SyncOrigin getOrigin(string field)
		{
			string value = get(field);
			if (JTextUtil.IsNullOrEmpty(value))
			{
				return null;
			}
			string[] parts = value.Split(new char[] { OriginSeparator }, 4);
			return parts.Length < 4 ? null : new SyncOrigin(parts[0], parts[1], parts[2], parts[3]);
		}

		#region change notification

		public virtual void addPropertyChangeListener(java.beans.PropertyChangeListener listener)
		{
			_changes.addPropertyChangeListener(listener);
		}

		/// <summary>Tells the listeners that the named value (or several, with null) changed.</summary>
		public virtual void changed(string propertyName)
		{
			_changes.firePropertyChange(new java.beans.PropertyChangeEvent(this, propertyName, null, null));
		}

		#endregion

		public virtual string getId()
		{
			return getName();
		}

		public virtual string getFavName()
		{
			return getName();
		}

		public virtual void setIsHidden(bool hidden)
		{
			setBool("Hidden", hidden);
		}

		public virtual void setIsDefaultView(bool isDefault)
		{
			setBool("IsDefaultView", isDefault);
			changed("IsDefaultView");
		}

		public virtual void setLinkOrigin(SyncOrigin origin)
		{
			set("LinkOrigin", toString(origin));
		}

		public virtual void setSyncOrigin(SyncOrigin origin)
		{
			set("SyncOrigin", toString(origin));
		}

		#region IFavorite

		public virtual IFavorite.FavoriteType getType()
		{
			string type = get("Type");
			return JTextUtil.IsNullOrEmpty(type) ? IFavorite.FavoriteType.None : IFavorite.FavoriteType.valueOf(type);
		}

		public virtual string getFullUrl() { return getDefaultValue(); }

		/// <summary>The full url, with its special characters escaped when escaped is set.</summary>
		public virtual string getFullUrl(bool escaped)
		{
			string url = getFullUrl();
			return escaped && url != null ? com.daltedor.utils.WebHelpers.escapeSpecialCharacters(url) : url;
		}
		public virtual string getFolderPath() { return get("FolderPath"); }
		public virtual bool isFollow() { return getBool("Follow", false); }

		public virtual void follow(bool follow, bool subFolders)
		{
			setBool("Follow", follow);
			setBool("FollowSubFolders", subFolders);
			changed("FollowedModified");
		}

		public virtual string getBreadCrumbs() { return get("BreadCrumbs"); }
		public virtual string getSiteUrl() { return get("SiteUrl"); }
		public virtual bool referToMySite() { return getBool("ReferToMySite", false); }
		public virtual bool getOffline() { return getBool("Offline", false); }
		public virtual bool isOfflineUserDecision() { return getBool("OfflineUserDecision", false); }
		public virtual bool isOffline() { return getOffline(); }

		public virtual void setOffline(bool offline)
		{
			setBool("Offline", offline);
			changed("Offline");
		}

		public virtual void setOfflineUserDecision(bool decision)
		{
			setBool("OfflineUserDecision", decision);
		}

		public virtual ContentLibraryListType getListType()
		{
			string type = get("ListType");
			return JTextUtil.IsNullOrEmpty(type) ? null : ContentLibraryListType.parse(type);
		}

		public virtual string getTitle() { return get("Title"); }
		public virtual string getLibraryId() { return get("LibraryId"); }
		public virtual bool isSameFavorite(IFavorite other) { return Favorite.isSame(this, other); }
		public virtual string getMySiteUrl() { return get("MySiteUrl"); }
		public virtual string getMySiteName() { return get("MySiteName"); }
		public virtual string getToolTip() { return JTextUtil.valOrDefault(get("ToolTip"), getFullUrl()); }
		public virtual string getShortBreadCrumbs() { return JTextUtil.valOrDefault(get("ShortBreadCrumbs"), getTitle()); }

		public virtual void setTitle(string title)
		{
			set("Title", title);
			changed("TitleModified");
		}

		public virtual string getLibraryViewId() { return get("LibraryViewId"); }
		public virtual bool isDefaultView() { return getBool("IsDefaultView", true); }

		public virtual string[] getLibraryTags()
		{
			string tags = get("LibraryTags");
			return tags == null ? null : (tags.Length == 0 ? new string[0] : tags.Split(';'));
		}

		/// <summary>
		/// With tryInit an unresolved favorite looks its location up and takes over what it finds
		/// there, keeping its own title and follow settings.
		/// </summary>
		public virtual bool isInitialized(bool tryInit)
		{
			bool initialized = getBool("IsInitialized", false);
			if (!initialized && tryInit && JTextUtil.notEmpty(getFullUrl()))
			{
				ISiteConfiguration config = SiteHelper.resolveFullUrlConfiguration(getFullUrl(), false);
				IFavorite found = config == null ? null : SiteHelper.createFavoriteFromUrl(config, getFullUrl(), getLibraryViewId(), getLibraryTags());
				if (found != null)
				{
					string title = getTitle();
					bool follow = isFollow();
					bool followSubFolders = ifFollowSubFolders();
					SyncOrigin syncOrigin = getSyncOrigin();
					SyncOrigin linkOrigin = getLinkOrigin();
					bool hidden = isHidden();
					upgrade(found);
					set("Title", JTextUtil.valOrDefault(title, found.getTitle()));
					setBool("Follow", follow);
					setBool("FollowSubFolders", followSubFolders);
					setSyncOrigin(syncOrigin);
					setLinkOrigin(linkOrigin);
					setBool("Hidden", hidden);
					setBool("IsInitialized", true);
					initialized = true;
				}
			}
			return initialized;
		}

		public virtual bool isDocumentSet() { return getBool("IsDocumentSet", false); }
		public virtual bool isSiteSkyDrive() { return getBool("IsSiteSkyDrive", false); }
		public virtual string getDocumentName() { return get("DocumentName"); }
		public virtual bool isEncoded() { return getBool("Encoded", false); }
		public virtual bool escapeSpecial() { return getBool("EscapeSpecial", false); }
		public virtual bool ifFollowSubFolders() { return getBool("FollowSubFolders", false); }
		public virtual SyncOrigin getSyncOrigin() { return getOrigin("SyncOrigin"); }
		public virtual SyncOrigin getLinkOrigin() { return getOrigin("LinkOrigin"); }
		public virtual bool isHidden() { return getBool("Hidden", false); }
		public virtual string getFavoritesGroupName() { return get("GroupName"); }
		public virtual bool isResolved() { return getBool("Resolved", true); }
		public virtual void setResolved() { setBool("Resolved", true); }
		public virtual string getOriginalUrl() { return JTextUtil.valOrDefault(get("OriginalUrl"), getFullUrl()); }
		public virtual bool getSyncWithOutlook() { return getBool("SyncWithOutlook", false); }

		public virtual void setSyncWithOutlook(bool sync)
		{
			setBool("SyncWithOutlook", sync);
			changed("SyncWithOutlook");
		}

		public virtual bool getSyncOutlookFolderHandled() { return getBool("SyncOutlookFolderHandled", false); }
		public virtual void setSyncOutlookFolderHandled(bool handled) { setBool("SyncOutlookFolderHandled", handled); }
		public virtual string getSyncMetadataFieldName() { return get("SyncMetadataFieldName"); }
		public virtual void setSyncMetadataFieldName(string name) { set("SyncMetadataFieldName", name); }
		public virtual string getSyncMetadataFieldValue() { return get("SyncMetadataFieldValue"); }
		public virtual void setSyncMetadataFieldValue(string value) { set("SyncMetadataFieldValue", value); }

		public virtual void setCollageSyncStatus(IFavorite.CollageSyncStatus status)
		{
			set("CollageSyncStatus", status == null ? null : status.name());
			changed("CollageSyncStatus");
		}

		public virtual IFavorite.CollageSyncStatus getCollageSyncStatus()
		{
			string status = get("CollageSyncStatus");
			return JTextUtil.IsNullOrEmpty(status) ? IFavorite.CollageSyncStatus.Sync : IFavorite.CollageSyncStatus.valueOf(status);
		}

		public virtual string getInternetLink() { return get("InternetLink"); }

		public virtual void setInternetLink(string link)
		{
			set("InternetLink", link);
			changed("InternetLink");
		}

		public virtual bool hasInternetLink() { return JTextUtil.notEmpty(getInternetLink()); }

		/// <summary>The favorites folder the favorite is in, if it was put in one.</summary>
		public virtual object getContainingFolder() { return getParent(); }

		public virtual string getAltServerDisplayName() { return get("AltServerDisplayName"); }

		#endregion

		#region ILocalSyncedItem

		public virtual bool isSame(ISyncedItem other)
		{
			return other is IFavorite && isSameFavorite((IFavorite)other);
		}

		/// <summary>Removed by the user: a hidden favorite (removing a synced one only hides it).</summary>
		public virtual bool isRemoved() { return isDeleted() || isHidden(); }
		public virtual bool isForceRemoved() { return isHidden(); }

		/// <summary>Same location and the same follow and offline settings.</summary>
		public virtual bool hasSameSettings(ISyncedItem other, com.daltedor.sharepoint.sidebar.operations.SyncMyLinksOperation.SocialConfigData data)
		{
			if (!(other is IFavorite) || !isSameFavorite((IFavorite)other))
			{
				return false;
			}
			IFavorite fav = (IFavorite)other;
			return string.Equals(getTitle(), fav.getTitle()) && isFollow() == fav.isFollow() && ifFollowSubFolders() == fav.ifFollowSubFolders() && getOffline() == fav.getOffline();
		}

		public virtual bool shouldBeSynced()
		{
			return SyncHelper.shouldBeSynced(this);
		}

		#endregion

		public override string ToString()
		{
			return JTextUtil.valOrDefault(getBreadCrumbs(), getTitle());
		}
	}
}
