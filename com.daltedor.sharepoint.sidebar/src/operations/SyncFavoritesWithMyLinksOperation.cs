/*
 * Imports links from the user's SharePoint My Links list into the sidebar's provisioned favorites
 * list, as a kind of SyncMyLinksOperation. doRun first drops unresolved favorites imported from
 * another server, user or group. It then filters the fetched links by group and removes favorites
 * whose source link is gone. Finally it adds one new favorite for each remaining link URL that no
 * existing favorite already covers. A favorite matches a link by normalized, lowercased URL or by
 * SyncOrigin, and isValid excludes links in the reserved Favorites, Lists and Sites groups.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using global::java.lang;
using global::java.util;
using global::java.util.logging;
using Logger = java.util.logging.Logger;

namespace com.daltedor.sharepoint.sidebar.operations
{
    public class SyncFavoritesWithMyLinksOperation : SyncMyLinksOperation
    {
        private static readonly Logger Log;

        /// <summary>
        /// The target list is read once from the configuration provider at construction; every
        /// removal and addition goes through it.
        /// </summary>
        protected internal readonly ProvisionedFavoriteList _favoriteList;

        static SyncFavoritesWithMyLinksOperation()
        {
            Log = Logger.getLogger(typeof(SyncFavoritesWithMyLinksOperation).FullName);
        }

        /// <summary>
        /// Chains to the given sync operation and passes the base a setting read from the
        /// provisioning configuration; the base decides how that flag is used.
        /// </summary>
        protected internal SyncFavoritesWithMyLinksOperation(SyncMyLinksOperation syncOperation)
            : base(Messages.SyncFavoritesWithMyLinksOperation, syncOperation,
                ProvisioningConfiguration.getProvisioningConfiguration().getSyncFavoritesWithMyLinks())
        {
            _favoriteList = getConfigurationProvider().getFavoriteList();
        }

        /// <summary>
        /// Removes each favorite that shouldRemoveForeignUnresolved selects, first replacing its
        /// link origin with a fixed SyncOrigin. Any exception ends the walk and is only logged, so
        /// the rest of doRun still runs.
        /// </summary>
        private void removeUnresolvedImportedFavorites()
        {
            try
            {
                Iterator iterator = _favoriteList.getFavorites().iterator();
                while (iterator.hasNext())
                {
                    IFavorite fav = (IFavorite) iterator.next();
                    if (!shouldRemoveForeignUnresolved(fav))
                        continue;
                    
                    ((ProvisionedFavorite) fav).setLinkOrigin(new SyncOrigin(" ", " ", "notsync", " "));
                    _favoriteList.removeFavorite(fav);
                }
            }
            catch (System.Exception exception)
            {
                Log.log(Level.SEVERE, "SyncFavoritesWithMyLinksOperation: exception caught while cleaning up favorites",
                    exception);
            }
        }

        /// <summary>
        /// Favorites with no link origin are skipped and always kept. Nothing is removed while
        /// isOffline is true; otherwise shouldRemove decides from linksMap and the favorite's
        /// origin.
        /// </summary>
        protected internal virtual void removeDeletedImportedFavorites(Map linksMap)
        {
            List allFavorites = _favoriteList.getAllFavorites();
            Iterator iterator = allFavorites.iterator();
            while (iterator.hasNext())
            {
                IFavorite fav = (IFavorite) iterator.next();
                SyncOrigin linkOrigin = fav.getLinkOrigin();
                if (linkOrigin == null)
                    continue;

                if (!isOffline() && shouldRemove(linksMap, linkOrigin))
                {
                    Log.log(Level.FINE,
                        JTextUtil.format(
                            "SyncFavoritesWithMyLinksOperation: About to remove Favorite {0} because its originating link was deleted", 
                            new object[] { fav.getTitle() }));
                    removeFavorite(fav);
                }
            }
        }

        /// <summary>
        /// Returns true when a favorite in list has the same URL, compared ignoring case, or an
        /// equal origin. The caller must pass linkURL already normalized and lowercased, and only
        /// the first match is examined.
        /// </summary>
        private bool findContentLinkInFavoritesList(List list, string linkURL, string linkTitle,
            SyncOrigin linkOrigin)
        {
            bool bol = false;
            Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                IFavorite fav = (IFavorite) iterator.next();
                string favUrl = JTextUtil.toLower(SiteHelper.normalizeSPUrl(fav.getFullUrl()));
                SyncOrigin favOrigin = fav.getLinkOrigin();
                if (string.Equals(favUrl, linkURL, StringComparison.OrdinalIgnoreCase) || linkOrigin.equals(favOrigin))
                {
                    Log.log(Level.FINE,
                        new StringBuilder()
                            .append("Favorite '")
                            .append(linkTitle)
                            .append("' taken from My Links list on SharePoint site '")
                            .append(getSocialServer())
                            .append("' will not be added to favorites list since favorite '")
                            .append(fav.getTitle())
                            .append("', that already exists in the favorites list, points to the same URL.")
                            .toString());
                    bol = true;
                    // On that first match, the favorite is marked as the default view only if it
                    // has an origin, is not already the default view, has no library view id and
                    // is a ProvisionedFavorite. Any other match is left unchanged.
                    if (favOrigin == null)
                        break;
                    
                    if (fav.isDefaultView())
                        break;
                    
                    if (!JTextUtil.IsNullOrEmpty(fav.getLibraryViewId()))
                        break;
                    
                    ProvisionedFavorite provisionedFavorite = fav as ProvisionedFavorite;
                    if (provisionedFavorite == null)
                        break;

                    provisionedFavorite.setIsDefaultView(true);
                    break;
                }
            }

            return bol;
        }

        /// <summary>
        /// The new favorite keeps the link's title, a normalized URL and the link's sync origin;
        /// that origin is what the origin comparisons and removeDeletedImportedFavorites later
        /// check.
        /// </summary>
        protected internal virtual IFavorite createFavorite(ContentLink link)
        {
            return Favorite.createLinkFavorite(link.getTitle(), SiteHelper.normalizeSPUrl(link.getUrl()), getSyncOrigin(link));
        }

        private void removeFavorite(IFavorite fav)
        {
            _favoriteList.removeFavorite(fav);
        }

        /// <summary>
        /// Only favorites that are not initialized (isInitialized(false) returns false) and carry
        /// an origin qualify. Such a favorite is removed when its origin fails any one of the
        /// same-server, same-user or same-group checks.
        /// </summary>
        private bool shouldRemoveForeignUnresolved(IFavorite fav)
        {
            SyncOrigin linkOrigin = fav.getLinkOrigin();
            if (!fav.isInitialized(false) && linkOrigin != null)
            {
                if (!isOriginFromSameSocialServer(linkOrigin) || !isOriginFromSameUser(linkOrigin) || !isOriginFromSameGroup(linkOrigin))
                    return true;
            }
            return false;
        }

        protected internal override void doRun()
        {
            // Cleanup runs before the favorites are read, so removed favorites take no part in the
            // matching below.
            removeUnresolvedImportedFavorites();
        	ContentLink[] contentLinks = getContentLinks();
        	LinkedHashMap linkedHashMap = new LinkedHashMap(contentLinks.Length);
        	// Fills linkedHashMap with the links that filterValidLinksFromGroups accepts for
        	// _groups; that map drives both deletion and addition.
        	filterValidLinksFromGroups(contentLinks, _groups, linkedHashMap);
        	removeDeletedImportedFavorites(linkedHashMap);
        	// This map is keyed by the normalized, lowercased URL. Example: two My Links entries
        	// whose URLs differ only in letter case produce one key, and the first one seen is the
        	// one added.
        	HashMap hashMap = new HashMap(contentLinks.Length);
        	// This snapshot is taken after the removals, and favorites added further down are not
        	// in it, so hashMap catches duplicates among the new links instead.
        	List allFavorites = _favoriteList.getAllFavorites();
        	Iterator iterator = ((Map) linkedHashMap).values().iterator();
        	while (iterator.hasNext())
        	{
        		ContentLink contentLink = (ContentLink) iterator.next();
        		string linkURL = JTextUtil.toLower(SiteHelper.normalizeSPUrl(contentLink.getUrl()));
        		string title = contentLink.getTitle();
        		SyncOrigin syncOrigin = getSyncOrigin(contentLink);
        		var status = findContentLinkInFavoritesList(allFavorites, linkURL, title, syncOrigin);
        
        		if (!status && !hashMap.containsKey(linkURL))
        		{
        			((Map) hashMap).put(linkURL, contentLink);
        		}
        	}
        	// HashMap keeps no ordering, so new favorites may be added in a different order than
        	// My Links lists them.
        	iterator = ((Map) hashMap).values().iterator();
        	while (iterator.hasNext())
        	{
        		ContentLink contentLink2 = (ContentLink) iterator.next();
        		_favoriteList.addNewFavorite(createFavorite(contentLink2));
        		Log.fine(JTextUtil.format(
        			"Favorite '{0}' taken from My Links list on site '{1}' was added to favorites list.",
        			new object[] { contentLink2.getTitle(), getSocialServer() }));
        	}
        }

        /// <summary>
        /// A failure of the whole run is only logged at SEVERE.
        /// </summary>
        protected internal override void onError(System.Exception ex)
        {
        	Log.log(Level.SEVERE, "SyncFavoritesWithMyLinksOperation: Sync favorites with My Links failed.", ex);
        }

        /// <summary>
        /// Rejects a link whose group equals the Favorites, Lists or Sites group name, ignoring
        /// case. Any other link must still pass the base check.
        /// </summary>
        protected internal override bool isValid(ContentLink link)
        {
        	bool isReservedGroup = string.Equals(link.getGroup(), SideBarMessages_DoNotTranslate.FavoritesGroupName, StringComparison.OrdinalIgnoreCase)
        		|| string.Equals(link.getGroup(), SideBarMessages_DoNotTranslate.ListsGroupName, StringComparison.OrdinalIgnoreCase)
        		|| string.Equals(link.getGroup(), SideBarMessages_DoNotTranslate.SitesGroupName, StringComparison.OrdinalIgnoreCase);
        	return !isReservedGroup && base.isValid(link);
        }
    }
}
