/*
 * Keeps favorites under a settings path as a cached provisioned list and raises added, modified,
 * removed and orderChanged events to IFavoritesEventListener subscribers through one dispatcher.
 * Items built by CreateNewItem register this list as their property change listener, so edits to
 * an item come back through propertyChange as modified events. The two id lists,
 * _mySiteFavoritesIds and _myLinksFavoritesIds, place each item in the Persistent, Removed, MySite
 * or Links category that IncludeFlagFilter tests, and most queries go through getFavorites with
 * such a filter. Bulk changes in resetSpecialFavorites and setSocialServer turn dispatcher events
 * off while they run and back on at the end. Sorting reads a sort field and direction stored on
 * the list, orders the persistent and linked favorites by title, and writes the resulting item
 * names into SortOrder.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.beans;
using java.lang;
using java.util;
using java.util.function;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.favorites
{
    /// <summary>
    /// Listens to its own items: propertyChange receives their change events and republishes each
    /// one to subscribers as a modified event.
    /// </summary>
    [Implements(new string[] { "java.beans.PropertyChangeListener" })]
    public class ProvisionedFavoriteList : com.daltedor.settings.ProvisionedList, PropertyChangeListener
    {
        // Used only by FavoriteComparator, to report a sort property it cannot handle.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<ProvisionedFavoriteList>.Value.getName());

        // Keys of the list's own properties, read and written with a null item by the sort getters
        // and setters.
        private const string PROP_SORT_BY = "sortByProperty";
        private const string PROP_ASC = "asc";

        // Sort property values. An empty value or naturalOrder makes internalSort return an empty
        // array. Title is the only value the comparator orders by; FullUrl or any other value is
        // logged and treats all pairs as equal.
        public const string PROPVAL_NATURAL_ORDER = "naturalOrder";
        public const string PROPVAL_TITLE = "Title";
        public const string PROPVAL_FULLURL = "FullUrl";

        public const string MySiteFavorites = "MySiteFavorites";

        // These are bit flags: Persistent, Removed, MySite and Links. The combined values below
        // are their unions, e.g. Visible is Links, MySite and Persistent, and AllFavorites
        // adds Removed.
        public const int Persistent = 1;
        public const int Removed = 16;
        public const int MySite = 256;
        public const int Links = 4096;
        // Visible is 4353 (4096 + 256 + 1). It lacks Removed, so a removed favorite fails
        // IncludeFlagFilter under this flag.
        public const int Visible = Links | MySite | Persistent;
        // 4097, the set that internalSortBy and isSorted order, so MySite and removed items never
        // appear in a sort result.
        public const int PersistentWithLinks = Persistent | Links;
        public const int PersistentWithRemoved = Persistent | Removed;
        // 4352, which has Links and MySite but not Persistent.
        public const int NotSynced = Links | MySite;
        // 4369. Any item passes IncludeFlagFilter with this flag, because every item falls into
        // one of the four categories.
        public const int AllFavorites = Links | MySite | Removed | Persistent;

        // The publisher, cast to IFavoritesEventListener, is how every event in this class is
        // raised. setEventsEnabled on it mutes or resumes delivery.
        [Signature("Lcom/daltedor/common/patterns/ListenerContainer$WithInvoker<Lcom/daltedor/sharepoint/sidebar/favorites/IFavoritesEventListener;>;")]
        private com.daltedor.common.patterns.ListenerContainer.WithInvoker _dispatcher;

        // Passes -1, which means no explicit position. The new item is therefore not moved and
        // onFavoriteAdded does not sort.
        [LineNumberTable((ushort)114)]
        public virtual com.daltedor.sharepoint.sidebar.favorites.IFavorite addNewFavorite(com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite)
        {
            return this.addNewFavorite(favorite, -1);
        }

        // Builds a fresh stored item and copies the given favorite into it with upgrade. It then
        // adds the item, optionally moves it, records it as a link if it has a link origin, and
        // raises added. With an index, onFavoriteAdded also sorts. Example: ind = 2 with sort
        // property Title places the item at 2, then sort rewrites SortOrder by title. With
        // naturalOrder the sort returns an empty array, so the item keeps position 2.
        public virtual IFavorite addNewFavorite(
          IFavorite favorite,
          int ind)
        {
            ProvisionedFavorite item = (ProvisionedFavorite)CreateNewItem();
            item.upgrade(favorite);
            AddItem(item);
            if (ind != -1)
            {
                setItemIndex(item, ind);
            }
            // Must run before the added event so that listeners querying getFavorites(Links) see
            // the new item in the right category.
            updateMyLinks(item);
            onFavoriteAdded(item, ind != -1);
            return item;
        }

        // The remove before the add keeps the id from appearing twice. An item without a link
        // origin is left out of the list, so IncludeFlagFilter treats it as Persistent unless it
        // is removed or in the MySite list.
        private void updateMyLinks(ProvisionedFavorite proFavorite)
        {
            this._myLinksFavoritesIds.remove(proFavorite.getId());
            if (proFavorite.getLinkOrigin() != null)
            {
                this._myLinksFavoritesIds.add(proFavorite.getId());
            }
        }

        // Registering this list on every item created here is what turns later item changes into
        // modified events. getFavoriteById depends on this too.
        protected internal override com.daltedor.settings.ProvisionedListItem CreateNewItem(com.daltedor.settings.ISettingsProvider settings, string path)
        {
            ProvisionedFavorite favorite = new ProvisionedFavorite(settings, path);
            favorite.addPropertyChangeListener(this);
            return favorite;
        }

        // A single removal counts as the last of its batch, so AnyChange subscribers hear about it
        // if an event is raised at all.
        [LineNumberTable(new byte[] { 159, 92, 130, 107 })]
        public virtual void removeFavorite(com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite)
        {
            this.removeFavorite(favorite, true, false);
        }

        // Dropping the id from the links list moves the item into the Persistent category, unless
        // it is removed or in the MySite list. Listeners are then told it was added, without
        // sorting. The argument must be a ProvisionedFavorite or the cast throws.
        [LineNumberTable(new byte[] { 159, 105, 66, 120, 105 })]
        public virtual IFavorite resolveMyLink(IFavorite fav)
        {
            this._myLinksFavoritesIds.remove(((ProvisionedFavorite)fav).getId());
            this.onFavoriteAdded(fav, false);
            return fav;
        }

        // SortOrder is written only when internalSort returns ids. With natural order, or with no
        // persistent or linked favorites, the stored order stays as it is and an empty array is
        // returned.
        [LineNumberTable(new byte[] { 159, 33, 98, 104, 105, 104 })]
        public virtual string[] sort()
        {
            string[] strArray = this.internalSort();
            if (JColl.hasElements((object[])strArray))
            {
                this.SortOrder = strArray;
            }
            return strArray;
        }

        [LineNumberTable((ushort)178)]
        public virtual IFavorite find(IFavorite other)
        {
            return this.find(other, false);
        }

        // all = false searches only the Visible categories. all = true searches every stored
        // favorite, including removed ones.
        public virtual IFavorite find(IFavorite other, bool all)
        {
            return this.exists(other, all);
        }

        [LineNumberTable(new byte[]
        {
         159,
         101,
         66,
         109,
         118,
         111,
         3,
         169
        })]
        public virtual IFavorite findByLocation(string fullUrl)
        {
            // Removed favorites are not in Visible, so a URL that only a removed favorite holds
            // gives null. The first match in list order wins.
            List favorites = this.getFavorites(Visible);
            Iterator iterator = favorites.iterator();
            while (iterator.hasNext())
            {
                IFavorite favorite = (IFavorite)iterator.next();
                if (JWebUtil.isSameUrl(fullUrl, favorite.getFullUrl()))
                {
                    return favorite;
                }
            }
            return null;
        }

        // Looks only at Visible favorites, so a removed favorite is not reported as contained.
        [LineNumberTable((ushort)173)]
        public virtual bool contains(IFavorite favorite)
        {
            return (this.exists(favorite, false) != null);
        }

        // A favorite that is not a ProvisionedFavorite is first resolved to its stored match among
        // visible favorites. A ProvisionedFavorite is used as given, with no membership check. It
        // is editable when found and either the SidebarConfiguration setting checked here is true
        // or the favorite is not read-only.
        public virtual bool canEdit(IFavorite favorite)
        {
            if (favorite == null)
            {
                return false;
            }
            IFavorite fav2 = (!(favorite is ProvisionedFavorite)) ? this.exists(favorite, false) : favorite;
            return fav2 != null && (com.daltedor.configurations.SidebarConfiguration.OutlookDropFolders.isTrue() || !fav2.isReadOnly());
        }

        // Same lookup as canEdit but with no configuration override: read-only favorites can never
        // be deleted.
        public virtual bool canDelete(IFavorite favorite)
        {
            if (favorite == null)
            {
                return false;
            }
            IFavorite fav2 = (!(favorite is ProvisionedFavorite)) ? this.exists(favorite, false) : favorite;
            return fav2 != null && !fav2.isReadOnly();
        }

        [LineNumberTable(new byte[]
        {
         159,
         91,
         161,
         69,
         104,
         99,
         105,
         138,
         107,
         102,
         143,
         228,
         70,
         119,
         144
        })]
        public virtual bool removeFavorite(IFavorite favorite, bool isLast, bool forceRaiseOnLast)
        {
            // Searches the list returned by the base VisibleFilter, not the Visible flag set, so a
            // non-provisioned argument is matched only against items that filter accepts.
            List favorites = this.getFavorites();
            ProvisionedFavorite proFavorite = null;
            if (favorite is ProvisionedFavorite)
            {
                proFavorite = (ProvisionedFavorite)favorite;
            }
            else
            {
                // findFavoriteIndex matches with isSameFavorite and returns -1 when nothing
                // matches, in which case the method returns false.
                int num3 = this.findFavoriteIndex(favorites, favorite);
                if (num3 != -1)
                {
                    proFavorite = (ProvisionedFavorite)favorites.get(num3);
                }
            }
            if (proFavorite != null)
            {
                // Favorites that came from a sync or from a link are only hidden and stay in
                // settings. All others are deleted, non-forced.
                bool hideOnly = proFavorite.getSyncOrigin() != null || proFavorite.getLinkOrigin() != null;
                return this.removeFavorite(proFavorite, hideOnly, false, isLast, forceRaiseOnLast);
            }
            return false;
        }

        // Returns whether a removed event was raised. notify is true when the item was not already
        // hidden, or when it is the last of a batch and the caller forces the event. In the hide
        // path an already hidden, unforced item returns false at once and keeps its links id. In
        // the delete path removeItem runs whether or not notify is set. Example: hidden item,
        // isLast true, forceRaiseOnLast true gives notify true, so the item is hidden again and
        // removed is raised.
        private bool removeFavorite(ProvisionedFavorite favorite, bool hideOnly, bool force, bool isLast, bool forceRaiseOnLast)
        {
            bool notify = !favorite.isHidden() || (isLast && forceRaiseOnLast);
            if (hideOnly)
            {
                if (!notify)
                {
                    return false;
                }
                favorite.setIsHidden(true);
                favorite.changed(null);
            }
            else
            {
                this.removeItem(favorite, force);
            }
            // Runs after both the hide and the delete path, so the removed item no longer counts
            // as a link in IncludeFlagFilter.
            this._myLinksFavoritesIds.remove(favorite.getId());
            if (notify)
            {
                ((IFavoritesEventListener)this._dispatcher.getPublisher()).removed(null, (IFavorite)favorite, isLast);
            }
            return notify;
        }

        // Uses the base class VisibleFilter, which is a separate filter from IncludeFlagFilter
        // with the Visible flag defined here.
        [LineNumberTable((ushort)278)]
        public virtual List getFavorites()
        {
            return getFavorites(com.daltedor.settings.ProvisionedList.VisibleFilter);
        }

        [LineNumberTable(new byte[]
        {
         159,
         125,
         66,
         240,
         57,
         150,
         108,
         236,
         69
        })]
        public ProvisionedFavoriteList(
          com.daltedor.settings.ISettingsProvider settings,
          string path) : base(settings, path, com.daltedor.settings.ProvisionedList.Mode.Cached)
        {
            // Both id lists start empty and are not loaded from settings here. Until updateMyLinks
            // or other code fills them, every item that is not removed is classed Persistent.
            this._dispatcher = new com.daltedor.common.patterns.ListenerContainer.WithInvoker(ikvm.@internal.ClassLiteral<IFavoritesEventListener>.Value);
            this._mySiteFavoritesIds = new ArrayList();
            this._myLinksFavoritesIds = new ArrayList();
        }

        // Each favorite is appended through addNewFavorite, so an added event is raised per item
        // unless events are disabled. The base upgrade runs only after all of them are added.
        [LineNumberTable(new byte[]
        {
         159, 78, 66, 110, 41, 137, 105
        })]
        public virtual void upgrade(Favorite[] favorites)
        {
            Favorite[] favoriteArray;
            int num1 = (favoriteArray = favorites).Length;
            for (int index = 0; index < num1; ++index)
            {
                Favorite fav = favoriteArray[index];
                this.addNewFavorite((IFavorite)fav);
            }
            base.upgrade();
        }

        [LineNumberTable(new byte[]
        {
         159, 56, 66, 109, 115, 140, 115, 172, 108, 109, 162, 168, 136, 103, 103, 103, 103,
         103, 204, 114, 111, 106, 111, 111, 111, 103, 135, 158, 130, 146, 158, 226, 47, 236,
         86, 109
        })]
        public virtual void resetSpecialFavorites(
          com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration mySiteConfig)
        {
            // Events stay off for the whole reset. The removals below raise nothing, and every
            // path out of the method turns events back on.
            this._dispatcher.setEventsEnabled(false);
            // Link favorites are deleted, not hidden, because removeFromFavorites passes hideOnly
            // false. The links list is cleared right after, so nothing stays classed as Links.
            this.removeFromFavorites(this.getFavorites(Links), false);
            this._myLinksFavoritesIds.clear();
            // MySite favorites are removed with force set, then their id list is cleared.
            this.removeFromFavorites(this.getFavorites(MySite), true);
            this._mySiteFavoritesIds.clear();
            // Without a configuration, or when it is not an extended social server, the special
            // favorites stay removed and the method stops here.
            if (mySiteConfig == null || !mySiteConfig.getIsExtendedSocialServer())
            {
                this._dispatcher.setEventsEnabled(true);
                return;
            }
            // Locations come from the overridable getRegistryLocations. A null or empty result
            // takes the first branch.
            string[] registryLocations = this.getRegistryLocations();
            if (registryLocations == null || registryLocations.Length == 0)
            {
                string myDocuments = SideBarMessages_DoNotTranslate.MySiteDocumentsLibRelPath;
                string text2 = SideBarMessages.MySiteDocumentsLibFavDisplayName;
                string mySiteSharedDocumentsLink = SideBarMessages_DoNotTranslate.MySiteSharedDocumentsRelPath;
                string text4 = SideBarMessages.MySiteSharedDocumentsFavDisplayName;
                IFavorite.FavoriteType favoriteType = IFavorite.FavoriteType.fnp;
                ContentLibraryListType documentLibrary = ContentLibraryListType.DocumentLibrary;
            }
            else
            {
                string[] strArray;
                int num1 = (strArray = registryLocations).Length;
                for (int index = 0; index < num1; ++index)
                {
                    string str5 = strArray[index];
                    // The split argument is a regular expression, so the pipe is escaped. An entry
                    // needs at least three fields, and the first three must be non-empty; other
                    // entries are skipped.
                    string[] strArray2 = java.lang.String.instancehelper_split(str5,
                        "\\|");
                    if (strArray2.Length > 2 && JTextUtil.notEmpty(strArray2[0]) && (JTextUtil.notEmpty(strArray2[1]) && JTextUtil.notEmpty(strArray2[2])))
                    {
                        IFavorite.FavoriteType favoriteType = IFavorite.FavoriteType.fnp;
                        ContentLibraryListType documentLibrary = ContentLibraryListType.DocumentLibrary;
                        try
                        {
                            // A third field that fromName rejects is caught, and handling of the
                            // entry continues.
                            IFavorite.FavoriteType.fromName(strArray2[2]);
                        }
                        catch (System.Exception ex)
                        {
                            ByteCodeHelper.MapException<System.Exception>(ex, (ByteCodeHelper.MapFlags)2);
                        }
                        // The fourth field is optional. When it is present and parse rejects it,
                        // the loop moves on to the next entry.
                        if (strArray2.Length > 3 && JTextUtil.notEmpty(strArray2[3]))
                        {
                            try
                            {
                                ContentLibraryListType.parse(strArray2[3]);
                            }
                            catch (System.Exception ex)
                            {
                                ByteCodeHelper.MapException<System.Exception>(ex, (ByteCodeHelper.MapFlags)2);
                                continue;
                            }
                        }
                    }
                }
            }
            this._dispatcher.setEventsEnabled(true);
        }

        [LineNumberTable(new byte[]
        {
         159, 61, 98, 109, 110, 105, 104, 111
        })]
        public virtual void setSocialServer(
          com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration mySiteConfig,
          string socialServer)
        {
            _dispatcher.setEventsEnabled(false);
            // SyncHelper.syncOut chooses, for the given server, which favorites from
            // getFavorites() to drop. Those are removed with force before the special favorites
            // are reset.
            List toRemove = com.daltedor.sharepoint.sidebar.extensions.SyncHelper.syncOut(getFavorites(), socialServer);
            removeFromFavorites(toRemove, true);
            resetSpecialFavorites(mySiteConfig);
            // resetSpecialFavorites already calls setEventsEnabled(true) before it returns, so
            // events are on again by this point.
            _dispatcher.setEventsEnabled(true);
        }

        // Copies the filtered items into a new ArrayList. Changing the returned list does not
        // change the stored list. getAllFavorites passes a null filter.
        [Signature("(Lcom/daltedor/settings/IProvisionedIteratorFilter;)Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;")]
        [LineNumberTable(new byte[] { 159, 69, 162, 103, 105, 99, 109, 9, 233, 69 })]
        public virtual List getFavorites(com.daltedor.settings.IProvisionedIteratorFilter filter)
        {
            ArrayList arrayList = new ArrayList();
            for (com.daltedor.settings.IProvisionedListIterator iterator = this.getIterator(filter); iterator.moveNext();)
            {
                arrayList.add((IFavorite)iterator.getCurrent());
            }
            return arrayList;
        }

        [Signature("(Lcom/daltedor/common/patterns/ListenerInvoker;Lcom/daltedor/sharepoint/sidebar/favorites/IFavoritesEventListener;)Lcom/daltedor/common/patterns/ListenerContainer$ListenerHandle<Lcom/daltedor/sharepoint/sidebar/favorites/IFavoritesEventListener;>;")]
        [LineNumberTable((ushort)97)]
        public virtual com.daltedor.common.patterns.ListenerContainer.ListenerHandle addListener(
          com.daltedor.common.patterns.ListenerInvoker invoker,
          IFavoritesEventListener l)
        {
            // Returns the dispatcher's handle for the registration.
            return this._dispatcher.addListener(invoker, l);
        }

        [Signature("(Lcom/daltedor/common/patterns/ListenerInvoker;Lcom/daltedor/sharepoint/sidebar/favorites/IFavoritesEventListener$AnyChange;)Lcom/daltedor/common/Disposable;")]
        [LineNumberTable((ushort)78)]
        public virtual com.daltedor.common.Disposable addListener(
          com.daltedor.common.patterns.ListenerInvoker invoker,
          IFavoritesEventListener.AnyChange l)
        {
            // AnyChange subscribers are wrapped in an AnyChangeAdapter. They are detached through
            // the returned Disposable, since removeListener takes an IFavoritesEventListener and
            // the adapter is never exposed.
            return this.addListener(invoker, (IFavoritesEventListener)new ProvisionedFavoriteList.AnyChangeAdapter(this, l));
        }

        [Signature("(Lcom/daltedor/sharepoint/sidebar/favorites/IFavoritesEventListener;)Lcom/daltedor/common/patterns/ListenerContainer$ListenerHandle<Lcom/daltedor/sharepoint/sidebar/favorites/IFavoritesEventListener;>;")]
        [LineNumberTable((ushort)92)]
        public virtual com.daltedor.common.patterns.ListenerContainer.ListenerHandle addListener(
          IFavoritesEventListener l)
        {
            // Without an invoker, listeners are called through ListenerInvoker.DirectInvoke.
            return this.addListener(com.daltedor.common.patterns.ListenerInvoker.DirectInvoke, l);
        }

        [Signature("(Lcom/daltedor/sharepoint/sidebar/favorites/IFavoritesEventListener$AnyChange;)Lcom/daltedor/common/Disposable;")]
        [LineNumberTable((ushort)73)]
        public virtual com.daltedor.common.Disposable addListener(IFavoritesEventListener.AnyChange l)
        {
            return this.addListener(com.daltedor.common.patterns.ListenerInvoker.DirectInvoke, l);
        }

        [Signature("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;)I")]
        [LineNumberTable(new byte[]
        {
         159, 80, 66, 118, 106, 11, 169
        })]
        private int findFavoriteIndex(List favs, IFavorite f)
        {
            // Returns the position in favs of the first entry that f.isSameFavorite accepts,
            // looked up with indexOf, or -1 if none.
            Iterator iterator = favs.iterator();
            while (iterator.hasNext())
            {
                IFavorite favorite = (IFavorite)iterator.next();
                if (f.isSameFavorite(favorite))
                {
                    return favs.indexOf(favorite);
                }
            }
            return -1;
        }

        [Signature("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;Z)V")]
        [LineNumberTable(new byte[]
        {
         159, 59, 129, 67, 99, 101, 110, 104, byte.MaxValue, 1, 61, 238, 69
        })]
        private void removeFromFavorites(List toRemove, bool force)
        {
            // num2 becomes 1 once any earlier removal in the batch has raised an event. It is
            // passed as forceRaiseOnLast, so the final item then raises removed with isLast true
            // even if it was already hidden. Example: three items where only the first is visible.
            // The first notifies, the third is forced, and AnyChange subscribers get one call.
            // With all three hidden, no event is raised, yet all three are still deleted because
            // hideOnly is false. An empty list does nothing.
            int num2 = 0;
            for (int index = 0; index < toRemove.size(); ++index)
            {
                ProvisionedFavorite favorite = (ProvisionedFavorite)toRemove.get(index);
                // The sync origin is cleared on each item before removal.
                favorite.setSyncOrigin(null);
                int num3;
                if (!this.removeFavorite(favorite, false, force, index == toRemove.size() - 1, num2 != 0) && num2 == 0)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = 1;
                }
                num2 = num3;
            }
        }

        [LineNumberTable(new byte[]
        {
         159, 41, 66, 113
        })]
        protected internal virtual string[] getRegistryLocations()
        {
            // protected internal virtual, so a subclass can supply locations in place of the
            // social configuration's list.
            return com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSocialConfiguration().getMySiteAutoFavoritesLocations();
        }

        [LineNumberTable(new byte[]
        {
         159, 31, 98, 104, 118, 104, 104
        })]
        private string[] internalSort()
        {
            string sortBy;
            // An empty sort property and naturalOrder both mean no sorting. The empty array tells
            // sort not to touch SortOrder.
            if (JTextUtil.IsNullOrEmpty(sortBy = this.getSortByProperty()) || PROPVAL_NATURAL_ORDER.Equals(sortBy))
            {
                return new string[0];
            }
            return this.internalSortBy(sortBy, this.getSortDirection());
        }

        [Signature("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;)[Ljava/lang/String;")]
        [LineNumberTable(new byte[]
        {
         159, 24, 162, 103, 118, 104, 14, 233, 69, 116
        })]
        public virtual string[] getFavoritesIds(List list)
        {
            // Uses each item's getName as its id; these names are what sort stores in SortOrder.
            // Every element must be a ProvisionedFavorite or the cast throws.
            ArrayList arrayList = new ArrayList();
            Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                IFavorite fav = (IFavorite)iterator.next();
                ProvisionedFavorite proFavorite = (ProvisionedFavorite)fav;
                arrayList.add(((ProvisionedItem)proFavorite).getName());
            }
            return (string[])arrayList.toArray(new string[0]);
        }

        [LineNumberTable(new byte[]
        {
         159, 36, 98, 110
        })]
        public virtual bool getSortDirection()
        {
            // Boolean.parseBoolean is true only for the text "true", in any case. A missing
            // property gives false, so the default direction is descending. Example: a stored
            // "TRUE" gives ascending.
            string s = this.getProperty(null, PROP_ASC);
            return Boolean.parseBoolean(s);
        }

        [LineNumberTable(new byte[]
        {
         159, 29, 129, 67, 109, 239, 78, 105
        })]
        public virtual string[] internalSortBy(string sortByProp, bool asc)
        {
            // Collections.sort is stable. Pairs the comparator reports as equal keep their current
            // order, including every pair when the sort property is not Title.
            List favorites = this.getFavorites(PersistentWithLinks);
            Collections.sort(favorites, new ProvisionedFavoriteList.FavoriteComparator(this, sortByProp, asc));
            return this.getFavoritesIds(favorites);
        }

        // Orders favorites by title in the chosen direction. Any other sort property makes it log
        // and return 0 for every pair.
        [Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;")]
        [EnclosingMethod(null, "internalSortBy", "(Ljava.lang.String;Z)[Ljava.lang.String;")]
        internal class FavoriteComparator : java.lang.Object, Comparator
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal ProvisionedFavoriteList owner;
            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private string sortByProperty;
            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private bool ascending;

            [LineNumberTable(new byte[]
            {
             159, 142, 97, 67, 246, 161, 198
            })]
            internal FavoriteComparator(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList pfl, string str, bool b)
            {
                this.owner = pfl;
                this.sortByProperty = str;
                this.ascending = b;
            }

            [LineNumberTable(new byte[]
            {
             159, 28, 98, 99, 99, 115, 104, 138, 127, 11, 105, 110
            })]
            public virtual int compare(com.daltedor.sharepoint.sidebar.favorites.IFavorite fav1, com.daltedor.sharepoint.sidebar.favorites.IFavorite fav2)
            {
                string title1 = null;
                string title2 = null;
                if (PROPVAL_TITLE.Equals(this.sortByProperty))
                {
                    title1 = fav1.getTitle();
                    title2 = fav2.getTitle();
                }
                else
                {
                    Log.log(Level.SEVERE, new StringBuilder().append("Favorites unknown sort by property").append(this.sortByProperty).ToString());
                }
                // A null title on either side makes the pair compare equal, so such favorites keep
                // their relative order.
                if (title1 == null || title2 == null)
                {
                    return 0;
                }
                // Descending flips the sign. Example: ascending false and compareStrings returning
                // -1 gives 1, so fav1 sorts after fav2.
                int direction = !this.ascending ? -1 : 1;
                return direction * com.daltedor.utils.Utils.compareStrings(title1, title2, true);
            }

            [Modifiers(Modifiers.Synthetic | Modifiers.Public | Modifiers.Final)]
            [LineNumberTable(1)]
            public virtual int compare(object obj1, object obj2)
            {
                return this.compare((com.daltedor.sharepoint.sidebar.favorites.IFavorite)obj1, (com.daltedor.sharepoint.sidebar.favorites.IFavorite)obj2);
            }

            [HideFromJava]
            java.util.Comparator Comparator.thenComparing(java.util.Comparator a) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)(Object)this, a);

            [HideFromJava]
            java.util.Comparator Comparator.reversed() => Comparator.__n0fc25931f46fc65a052dbe47((Comparator)(Object)this);

            [HideFromJava]
            java.util.Comparator Comparator.thenComparing(Function a, java.util.Comparator b) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)(Object)this, a, b);

            [HideFromJava]
            java.util.Comparator Comparator.thenComparing(Function a) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)(Object)this, a);

            [HideFromJava]
            java.util.Comparator Comparator.thenComparingInt(ToIntFunction a) => Comparator.__nb04b953c84fde04b7646fdaf((Comparator)(Object)this, a);

            [HideFromJava]
            java.util.Comparator Comparator.thenComparingLong(ToLongFunction a) => Comparator.__na9863834c1fecd6e3862a9ac((Comparator)(Object)this, a);

            [HideFromJava]
            java.util.Comparator Comparator.thenComparingDouble(ToDoubleFunction a) => Comparator.__nf585929e0bbd59de4c59f838((Comparator)(Object)this, a);

            [HideFromJava]
            bool Comparator.equals(object a) => Object.instancehelper_equals((object)this, a);
        }

        [LineNumberTable(new byte[] { 159, 63, 162, 109, 127, 1 })]
        public virtual void propertyChange(PropertyChangeEvent evt)
        {
            // The event source must be an IFavorite. The changed property's name is passed on as
            // the change type, with no parent folder.
            com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = (com.daltedor.sharepoint.sidebar.favorites.IFavorite)evt.getSource();
            ((com.daltedor.sharepoint.sidebar.favorites.IFavoritesEventListener)_dispatcher.getPublisher()).modified(null, favorite, evt.getPropertyName());
        }

        // Changing the sort field or direction does not reorder anything until sort is called.
        [LineNumberTable(new byte[] { 159, 40, 130, 112 })]
        public virtual void setSortByProperty(string sortByProperty)
        {
            this.setProperty(null, PROP_SORT_BY, sortByProperty);
        }

        [LineNumberTable((ushort)415)]
        public virtual string getSortByProperty()
        {
            return this.getProperty(null, PROP_SORT_BY);
        }

        [LineNumberTable(new byte[] { 159, 37, 65, 67, 117 })]
        public virtual void setSortDirection(bool asc)
        {
            this.setProperty(null, PROP_ASC, Boolean.toString(asc));
        }

        [EnclosingMethod(null, "addListener", "(Lcom.daltedor.common.patterns.ListenerInvoker;Lcom.daltedor.sharepoint.sidebar.favorites.IFavoritesEventListener$AnyChange;)Lcom.daltedor.common.Disposable;")]
        internal class AnyChangeAdapter : java.lang.Object, IFavoritesEventListener
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal ProvisionedFavoriteList owner;
            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private IFavoritesEventListener.AnyChange listener;

            [LineNumberTable(new byte[]
            {
             159, 142, 98, 239, 160, 77
            })]
            internal AnyChangeAdapter(ProvisionedFavoriteList pfl, IFavoritesEventListener.AnyChange anyChange)
            {
                this.owner = pfl;
                this.listener = anyChange;
            }

            [LineNumberTable((ushort)80)]
            public virtual void added(ProvisionedFavoriteFolder parent, IFavorite fav)
            {
                this.listener.onChange(fav);
            }

            [LineNumberTable((ushort)82)]
            public virtual void modified(ProvisionedFavoriteFolder parent, IFavorite fav, string changeType)
            {
                this.listener.onChange(fav);
            }

            [LineNumberTable(new byte[]
            {
             159, 121, 65, 67
            })]
            public virtual void removed(ProvisionedFavoriteFolder parent, IFavorite fav, bool isLast)
            {
                if (isLast)
                {
                    this.listener.onChange(fav);
                }
            }

            /// <summary>
            /// Folder events carry no favorite to report, so AnyChange subscribers do not see them.
            /// </summary>
            [LineNumberTable((ushort)81)]
            public virtual void added(
              ProvisionedFavoriteFolder parent,
              ProvisionedFavoriteFolder child)
            {
            }

            [LineNumberTable((ushort)83)]
            public virtual void modified(
              ProvisionedFavoriteFolder parent,
              ProvisionedFavoriteFolder child,
              string changeType)
            {
            }

            [LineNumberTable((ushort)85)]
            public virtual void removed(
              ProvisionedFavoriteFolder parent,
              ProvisionedFavoriteFolder child,
              bool isLast)
            {
            }

            [LineNumberTable((ushort)86)]
            public virtual void orderChanged(ProvisionedFavoriteFolder folder)
            {
            }
        }

        [LineNumberTable((ushort)307)]
        public virtual List getAllFavorites()
        {
            return getFavorites((com.daltedor.settings.IProvisionedIteratorFilter)null);
        }

        // When sortFav is set, the list is re-sorted before added is raised, so listeners see the
        // new order.
        [LineNumberTable(new byte[]
        {
         159, 125, 161, 67, 100, 104, 122
        })]
        private void onFavoriteAdded(com.daltedor.sharepoint.sidebar.favorites.IFavorite fav, bool sortFav)
        {
            if (sortFav)
            {
                this.sort();
            }
            ((com.daltedor.sharepoint.sidebar.favorites.IFavoritesEventListener)this._dispatcher.getPublisher()).added(null, fav);
        }

        [LineNumberTable((ushort)283)]
        public virtual List getSyncWithCollageFavorites()
        {
            // Returns only the favorites that CollageSyncFilter accepts.
            return this.getFavorites(new ProvisionedFavoriteList.CollageSyncFilter(this));
        }

        [EnclosingMethod(null, "getSyncWithCollageFavorites", "()Ljava.util.List;")]
        [Implements(new string[]
        {
         "com.daltedor.settings.IProvisionedIteratorFilter"
        })]
        internal class CollageSyncFilter : java.lang.Object, com.daltedor.settings.IProvisionedIteratorFilter
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal ProvisionedFavoriteList owner;

            internal CollageSyncFilter(ProvisionedFavoriteList pfl)
            {
                this.owner = pfl;
            }

            [LineNumberTable(new byte[]
            {
             159, 71, 66, 104, 110, 106, 105, 105, 241, 60
            })]
            public virtual bool accept(ProvisionedItem item)
            {
                IFavorite fav = (IFavorite)item;
                // Accepts an item only when all five tests hold: sync status fmw, initialized with
                // false passed, followed, not hidden, and a non-empty library id.
                return (fav.getCollageSyncStatus() == IFavorite.CollageSyncStatus.fmw && fav.isInitialized(false) && fav.isFollow() && !fav.isHidden() && JTextUtil.notEmpty(fav.getLibraryId()));
            }
        }

        [EnclosingMethod(null, "getFavorites", "(I)Ljava.util.List;")]
        internal class IncludeFlagFilter : java.lang.Object, com.daltedor.settings.IProvisionedIteratorFilter
        {
            internal ProvisionedFavoriteList owner;
            private int includeFlag;

            internal IncludeFlagFilter(ProvisionedFavoriteList pfl, int flag)
            {
                this.owner = pfl;
                this.includeFlag = flag;
            }

            public virtual bool accept(ProvisionedItem item)
            {
                ProvisionedFavorite favorite = (ProvisionedFavorite)item;
                if (favorite.isRemoved())
                {
                    return (Removed & this.includeFlag) > 0;
                }
                if (this.owner._mySiteFavoritesIds.contains(favorite.getId()))
                {
                    return (MySite & this.includeFlag) > 0;
                }
                if (this.owner._myLinksFavoritesIds.contains(favorite.getId()))
                {
                    return (Links & this.includeFlag) > 0;
                }
                return (Persistent & this.includeFlag) > 0;
            }
        }

        [LineNumberTable((ushort)400)]
        public virtual void resolveSpecialFavorite(
          com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration socialServer,
          IFavorite specialFav)
        {
        }

        // True when the stored persistent and linked favorites are already in the order
        // internalSort computes. With natural order internalSort is empty, so this is true only
        // when that set is empty.
        [LineNumberTable(new byte[]
        {
         159, 35, 162, 104, 115
        })]
        public virtual bool isSorted()
        {
            string[] strArray = this.internalSort();
            string[] favoritesIds = this.getFavoritesIds(this.getFavorites(PersistentWithLinks));
            return Arrays.equals((object[])strArray, (object[])favoritesIds);
        }

        [LineNumberTable(new byte[]
        {
         159, 21, 161, 67, 111
        })]
        public virtual void setEventsEnabled(bool enable)
        {
            // Mutes or resumes all events, including those of the bulk methods, which turn events
            // back on themselves when they finish.
            this._dispatcher.setEventsEnabled(enable);
        }

        [LineNumberTable(new byte[]
        {
         159, 20, 162, 121
        })]
        public virtual void orginizeFavorites()
        {
            ((com.daltedor.sharepoint.sidebar.favorites.IFavoritesEventListener)this._dispatcher.getPublisher()).orderChanged(null);
        }

        [LineNumberTable(new byte[] { 159, 117, 130, 111 })]
        public virtual void removeListener(IFavoritesEventListener l)
        {
            ((com.daltedor.common.patterns.ListenerContainer)this._dispatcher).removeListener(l);
        }

        [LineNumberTable(new byte[]
        {
         159, 109, 162, 127, 0
        })]
        public virtual IFavorite getFavoriteById(string id)
        {
            // The item path is the list path, a backslash, then the id. A missing settings entry
            // gives null. Otherwise each call builds a new ProvisionedFavorite with this list
            // registered as its listener, and that object is not added to the list.
            string itemPath = JTextUtil.format("{0}\\{1}", new object[]
            {
             base.getPath(),
             id
            });
            return (!this.ProvisionedSettings.exists(itemPath)) ? null : ((ProvisionedFavorite)this.CreateNewItem(this.ProvisionedSettings, itemPath));
        }

        // Ids that IncludeFlagFilter classes as MySite; cleared by resetSpecialFavorites.
        [Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private List _mySiteFavoritesIds;

        // Ids classed as Links, filled by updateMyLinks and emptied by removal, resolveMyLink and
        // resetSpecialFavorites.
        [Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private List _myLinksFavoritesIds;

        [LineNumberTable((ushort)263)]
        public virtual List getFavorites(int includeFlag)
        {
            // includeFlag is a union of the bit flags above, such as Visible or AllFavorites.
            return getFavorites(new ProvisionedFavoriteList.IncludeFlagFilter(this, includeFlag));
        }

        [LineNumberTable(new byte[]
        {
         159, 104, 161, 67, 120, 118, 106, 3, 169
        })]
        private IFavorite exists(IFavorite favorite, bool all)
        {
            // Returns the first stored favorite that isSameFavorite matches, searching every item
            // when all is set and only the Visible categories otherwise, or null.
            List list = all ? this.getAllFavorites() : this.getFavorites(Visible);
            Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                IFavorite favorite2 = (IFavorite)iterator.next();
                if (favorite2.isSameFavorite(favorite))
                {
                    return favorite2;
                }
            }
            return null;
        }
    }
}
