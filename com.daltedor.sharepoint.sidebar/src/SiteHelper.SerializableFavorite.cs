using System;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using java.util;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar
{
    public partial class SiteHelper : java.lang.Object
    {
        public partial class BlockedSiteChecker : java.lang.Object
        {
            /// <summary>
            /// Parses a blocked-site rule into an optional scheme, two wildcard flags and a
            /// normalised host and path. The steps run in order: the scheme is taken off first, so
            /// the host wildcard can be seen at the start. The path wildcard is removed before the
            /// query and the trailing slash are handled. The rule must not be null.
            /// </summary>
            public BlockedSiteChecker(string blockedSiteUrl)
            {
                url = blockedSiteUrl;
                if (url.Contains("://"))
                {
                    schema = url.Substring(0, url.IndexOf("://", StringComparison.Ordinal));
                    url = url.Substring(url.IndexOf("://", StringComparison.Ordinal) + ("://").Length);
                }
                if (url.StartsWith(blockBefore, StringComparison.Ordinal))
                {
                    blockHostCollections = true;
                    url = url.Substring(blockBefore.Length);
                }
                if (url.EndsWith(blockAfter, StringComparison.Ordinal))
                {
                    blockPathCollections = true;
                    // LastIndexOf keeps any earlier occurrence of the marker inside the host or
                    // path.
                    url = url.Substring(0, url.LastIndexOf(blockAfter, StringComparison.Ordinal));
                }
                if (url.Contains("?"))
                {
                    // Everything from the first "?" onward is dropped, so a query never narrows a
                    // rule.
                    url = url.Substring(0, url.IndexOf("?", StringComparison.Ordinal));
                }
                if (!url.EndsWith("/", StringComparison.Ordinal))
                {
                    // The trailing slash keeps "host/a" from matching "host/ab" in the prefix and
                    // suffix checks. It is also what lets the port replacement below find ":80/".
                    url = url + "/";
                }
                // Default ports are dropped only when a slash follows them, so "host:8080/" stays
                // as it is. For example, "host:443/x/" becomes "host/x/".
                url = url.Replace(":80/", "/").Replace(":443/", "/");
            }

            public virtual bool shouldBlock(string rootUrl, bool isPathCollection)
            {
                if (rootUrl.StartsWith("http://", StringComparison.Ordinal) && schema != null && schema.Equals("https", StringComparison.OrdinalIgnoreCase) || rootUrl.StartsWith("https://", StringComparison.Ordinal) && schema != null && schema.Equals("http", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                rootUrl = cleanUrl(rootUrl);
                bool result;
                if (!blockHostCollections && !blockPathCollections)
                {
                    // An exact rule compares without regard to case. The wildcard branches below
                    // compare ordinally, so their case must match.
                    result = rootUrl.Equals(url, StringComparison.OrdinalIgnoreCase);
                }
                else if (blockHostCollections && blockPathCollections)
                {
                    // With both wildcards, any address ending in the rule's host and path is
                    // blocked, whether it is a path collection or not.
                    result = rootUrl.EndsWith(url, StringComparison.Ordinal);
                }
                else if (blockHostCollections)
                {
                    // A host-only wildcard blocks matching hosts but never a path collection under
                    // them.
                    if (rootUrl.EndsWith(url, StringComparison.Ordinal) && !isPathCollection)
                    {
                        return true;
                    }
                    result = false;
                }
                else
                {
                    // A path-only wildcard blocks the rule's own address and every address below
                    // it.
                    result = (blockPathCollections && rootUrl.StartsWith(url, StringComparison.Ordinal));
                }
                return result;
            }

            /// <summary>
            /// Applies the rule's normalisation to a site address: the scheme is removed, a
            /// trailing slash is added and default ports are dropped.
            /// </summary>
            private string cleanUrl(string url)
            {
                if (url.Contains("://"))
                {
                    url = url.Substring(url.IndexOf("://", StringComparison.Ordinal) + ("://").Length);
                }
                if (!url.EndsWith("/", StringComparison.Ordinal))
                {
                    url = url + "/";
                }
                string text = url.Replace(":80/", "/");
                return text.Replace(":443/", "/");
            }
        }

        [Serializable]
        internal partial class SerializableFavorite : java.lang.Object, java.io.Serializable.__Interface, IFavorite.WithAltServerTypeDisplayName
        {
            /// <summary>
            /// Fixed so that stored snapshots keep reading back as long as the fields stay
            /// compatible.
            /// </summary>
            private const long serialVersionUID = 8562466682800670970L;

            private string _breadCrumbs;

            private string _folderPath;

            private string _fullURL;

            private string _libraryID;

            private string[] _libraryTags;

            private bool _isDefaultView;

            private string _libraryViewId;

            private string _mySiteName;

            private string _mySiteURL;

            private string _shortBreadCrumbs;

            private string _siteURL;

            private string _title;

            private string _toolTip;

            private string _originalUrl;

            private bool _isDocumentSet;

            private bool _isSiteSkyDrive;

            private bool _isInitialized;

            private bool _referToMySite;

            private string _documentName;

            private bool _follow;

            private bool _followSubFolders;

            private SyncOrigin _syncOrigin;

            private SyncOrigin _linkOrigin;

            private bool _isHidden;

            private bool _readonly;

            private bool _offline;

            private bool _offlineUserDecision;

            private bool _isEncoded;

            private bool _escapeSpecial;

            private IFavorite.CollageSyncStatus _collageSyncStatus;

            private IFavorite.FavoriteType _favoriteType;

            private string _favoriteListType;

            private bool _persistent;

            private bool _syncWithOutlook;

            private bool _syncWithOutlookFolderHandled;

            private string _syncMetadataFieldName;

            private string _syncMetadataFieldValue;

            private string _altServerTypeDisplayNameOverride;

            private string _internetLink;

            public SerializableFavorite(IFavorite f)
            {
                init(f);
            }

            /// <summary>
            /// Copies every field from the source favourite, and is called again when the snapshot
            /// is refreshed. _mySiteURL is not set here. The display-name override is only replaced
            /// when the source offers one, so a refresh from another kind of source keeps the old
            /// value.
            /// </summary>
            internal virtual void init(IFavorite f)
            {
                // Passing false reads the state without asking the source to initialise itself.
                _isInitialized = f.isInitialized(false);
                _breadCrumbs = f.getBreadCrumbs();
                _folderPath = f.getFolderPath();
                _fullURL = f.getFullUrl();
                _libraryID = f.getLibraryId();
                _libraryTags = f.getLibraryTags();
                _libraryViewId = f.getLibraryViewId();
                _isDefaultView = f.isDefaultView();
                _mySiteName = f.getMySiteName();
                _shortBreadCrumbs = f.getShortBreadCrumbs();
                _siteURL = f.getSiteUrl();
                _title = f.getTitle();
                _toolTip = f.getToolTip();
                _isDocumentSet = f.isDocumentSet();
                _isSiteSkyDrive = f.isSiteSkyDrive();
                _documentName = f.getDocumentName();
                _referToMySite = f.referToMySite();
                _follow = f.isFollow();
                _followSubFolders = f.ifFollowSubFolders();
                _syncOrigin = f.getSyncOrigin();
                _linkOrigin = f.getLinkOrigin();
                _isHidden = f.isHidden();
                _favoriteType = f.getType();
                // Null is stored as "" so the snapshot keeps a string, and getListType parses it
                // back.
                _favoriteListType = ((f.getListType() == null) ? "" : f.getListType().ToString());
                // The persistent flag holds the source's resolved state.
                _persistent = f.isResolved();
                _originalUrl = f.getOriginalUrl();
                _offline = f.getOffline();
                _offlineUserDecision = f.isOfflineUserDecision();
                _syncWithOutlook = f.getSyncWithOutlook();
                _syncWithOutlookFolderHandled = f.getSyncOutlookFolderHandled();
                _syncMetadataFieldName = f.getSyncMetadataFieldName();
                _syncMetadataFieldValue = f.getSyncMetadataFieldValue();
                _collageSyncStatus = f.getCollageSyncStatus();
                _internetLink = f.getInternetLink();
                _isEncoded = f.isEncoded();
                _escapeSpecial = f.escapeSpecial();
                if (f is IFavorite.WithAltServerTypeDisplayName)
                {
                    _altServerTypeDisplayNameOverride = ((IFavorite.WithAltServerTypeDisplayName)f).getAltServerDisplayName();
                }
            }

            public virtual string getFolderPath()
            {
                return _folderPath;
            }

            public virtual string getLibraryId()
            {
                return _libraryID;
            }

            public virtual string getFullUrl()
            {
                return _fullURL;
            }

            public virtual string getLibraryViewId()
            {
                return _libraryViewId;
            }

            public virtual string[] getLibraryTags()
            {
                return _libraryTags;
            }

            /// <summary>
            /// Views are compared by case-sensitive equality. A null view only matches another null
            /// view.
            /// </summary>
            private bool sameViewAndTags(string view1, string[] tagIDs1, string view2, string[] tagIDs2)
            {
				return view1 == null ? (view2 == null && tagsAreEqual(tagIDs1, tagIDs2)) : (view1.Equals(view2) && tagsAreEqual(tagIDs1, tagIDs2));

			}

            /// <summary>
            /// Two null arrays are equal, but a null array and an empty one are not. Order does not
            /// matter: both arrays are sorted in place, so the caller's arrays end up reordered.
            /// </summary>
            private static bool tagsAreEqual(string[] tags1, string[] tags2)
            {
                bool result;
                if (tags1 == null || tags2 == null)
                {
                    result = (tags2 == tags1);
                }
                else
                {
                    if (tags1.Length != tags2.Length)
                    {
                        result = false;
                        return result;
                    }
                    Arrays.sort(tags1);
                    Arrays.sort(tags2);
                    result = Arrays.equals(tags1, tags2);
                }
                return result;
            }

            public virtual IFavorite.FavoriteType getType()
            {
                return _favoriteType;
            }

            /// <summary>
            /// The five favourite types listed here always report DocumentLibrary, whatever list
            /// type was stored. Other types parse the stored text, which is "" when the source had
            /// no list type.
            /// </summary>
            public virtual ContentLibraryListType getListType()
            {
                ContentLibraryListType result;
                IFavorite.FavoriteType type = getType();
                if (type == IFavorite.FavoriteType.fng || type == IFavorite.FavoriteType.fnh || type == IFavorite.FavoriteType.fni || type == IFavorite.FavoriteType.fnj || type == IFavorite.FavoriteType.fnk)
                {
                    result = ContentLibraryListType.DocumentLibrary;
                }
                else
                {
                    result = ContentLibraryListType.parse(_favoriteListType);
                }
                return result;
            }

            public virtual string getBreadCrumbs()
            {
                return _breadCrumbs;
            }

            /// <summary>
            /// Picks the first matching icon in order of priority: tags, library view, document
            /// set, folder, library, SkyDrive site, then plain site. So a tagged folder shows the
            /// tag icon.
            /// </summary>
            public virtual Image getImage()
            {
                if (JColl.hasElements(_libraryTags))
                {
                    return FabricImages.TAG.getImage(ImgType.General);
                }
                if (JTextUtil.notEmpty(_libraryViewId))
                {
                    return FabricImages.LIBRARY_VIEW.getImage(ImgType.General);
                }
                if (_isDocumentSet)
                {
                    return FabricImages.DOCUMENT_SET.getImage(ImgType.General);
                }
                if (JTextUtil.notEmpty(getFolderPath()))
                {
                    return FabricImages.FOLDER.getImage(ImgType.General);
                }
                if (JTextUtil.notEmpty(getLibraryId()))
                {
                    return FabricImages.LIBRARY.getImage(ImgType.General);
                }
                if (_isSiteSkyDrive)
                {
                    return FabricImages.SKYDRIVE.getImage(ImgType.General);
                }
                return FabricImages.SITE.getImage(ImgType.General);
            }

            public virtual bool isDefaultView()
            {
                return _isDefaultView;
            }

            public virtual string getMySiteName()
            {
                return _mySiteName;
            }

            public virtual string getMySiteUrl()
            {
                return _mySiteURL;
            }

            public virtual string getShortBreadCrumbs()
            {
                return _shortBreadCrumbs;
            }

            public virtual string getSiteUrl()
            {
                return _siteURL;
            }

            public virtual string getTitle()
            {
                return _title;
            }

            public virtual string getToolTip()
            {
                return _toolTip;
            }

            public virtual bool isDocumentSet()
            {
                return _isDocumentSet;
            }

            public virtual bool isSiteSkyDrive()
            {
                return _isSiteSkyDrive;
            }

            public virtual bool isFollow()
            {
                return _follow;
            }

            public virtual string getDocumentName()
            {
                return _documentName;
            }

            /// <summary>
            /// With tryInit, an uninitialised snapshot looks itself up in the configured favourite
            /// list. If it is found, the snapshot initialises that entry and copies all of its
            /// fields again. If it is not found, the snapshot stays uninitialised.
            /// </summary>
            public virtual bool isInitialized(bool tryInit)
            {
                if (!_isInitialized && tryInit)
                {
                    IFavorite favorite = ExtensionsHelper.getConfigurationProvider().getFavoriteList().find(this);
                    if (favorite != null)
                    {
                        favorite.isInitialized(tryInit);
                        init(favorite);
                    }
                }
                return _isInitialized;
            }

            /// <summary>
            /// Two favourites are the same when their full URLs match without regard to case and
            /// their view and tag set match. Title, folder and follow settings are ignored. Both
            /// full URLs must be non-null.
            /// </summary>
            public virtual bool isSameFavorite(IFavorite other)
            {
                return getFullUrl().Equals(other.getFullUrl(), StringComparison.OrdinalIgnoreCase) 
                    && sameViewAndTags(getLibraryViewId(), getLibraryTags(), other.getLibraryViewId(), other.getLibraryTags());

			}

            public virtual bool referToMySite()
            {
                return _referToMySite;
            }

            public virtual void setTitle(string value)
            {
                _title = value;
            }

            /// <summary>
            /// Changes only this snapshot. The favourite it was copied from is not touched.
            /// </summary>
            public virtual void follow(bool follow, bool subFolders)
            {
                _follow = follow;
                _followSubFolders = subFolders;
            }
        }
    }
}
