/*
 * Keeps the local favorite list and the server's favorite links in step, syncing the favorites and
 * lists link groups. Server links carry favorite settings as query parameters such as type, list
 * type, follow, view, default view, tags, escape flag, encoded flag and offline. createSyncedItem
 * strips these one by one to build a favorite, and createNewLink writes them back when a local
 * favorite has to be stored as a link. getLocalItems supplies the local side, and the generic add,
 * reset, delete and create-link overrides cast their arguments and delegate to typed overloads
 * that work on the shared favorite list. Most patterns are compiled once statically, while the
 * list type patterns are built per instance from all known list types.
 */
namespace com.daltedor.sharepoint.sidebar.operations {
    public partial class SyncFavoritesOperation : SyncWithLinksOperation {
        /// <summary>
        /// Copies the server's offline flag only while the local favorite is not offline and holds
        /// no offline decision by the user, so a local choice is never overwritten. A favorite that
        /// is already offline stays offline even if the server says otherwise.
        /// </summary>
        private void setOfflineStatus(com.daltedor.sharepoint.sidebar.favorites.IFavorite serverFav, com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite fav) {
            if (fav.isOffline() || fav.isOfflineUserDecision()) return;
            fav.setOffline(serverFav.getOffline());
        }

        /// <summary>
        /// Document favorites are left out both when reading server links and when collecting
        /// local items.
        /// </summary>
        private bool shouldBeSynced(com.daltedor.sharepoint.sidebar.favorites.IFavorite fav) {
            com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType type = fav.getType();
            return type != com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.Document;
        }

        /// <summary>
        /// Turns a server link into a favorite by stripping its settings parameters one by one.
        /// Returns null when the link has no type parameter, has a list type that is still unknown
        /// after the known ones are stripped, has a type that is not synced, or matches a favorite
        /// already in the list returned for filter NotSynced.
        /// </summary>
        protected internal override com.daltedor.sharepoint.sidebar.extensions.ISyncedItem createSyncedItem(com.daltedor.contentlibrary.ContentLink link) {
            // The type parameter is mandatory: without it no favorite is built. Every later
            // pattern runs on the URL left by the step before, so each stripped parameter is gone
            // before the next search.
            java.util.regex.Matcher matcher = typePattern.matcher(java.lang.CharSequence.Cast(link.getUrl()));
            if (!matcher.find()) {
                return null;
            }
            string typeName = matcher.group(1);
            // replaceAll removes every occurrence of the type parameter, not just the first.
            // Decoding comes only after that, so the remaining parameters are matched on the
            // decoded URL.
            string url = matcher.replaceAll("");
            url = com.daltedor.common.JFileUtil.decodeUrl(url);

            matcher = followPattern.matcher(java.lang.CharSequence.Cast(url));
            bool follow = matcher.find();
            // followRecursive needs both a follow parameter and the value recursive in any letter
            // case; any other follow value, such as default, gives plain follow. The replacement
            // also runs when nothing matched, which leaves the URL unchanged.
            bool followRecursive = follow && string.Equals(matcher.group(1), "recursive", System.StringComparison.OrdinalIgnoreCase);
            url = matcher.replaceAll("");

            matcher = viewPattern.matcher(java.lang.CharSequence.Cast(url));
            string viewId = null;
            if (matcher.find()) {
                viewId = matcher.group(1);
                url = matcher.replaceAll("");
            }

            matcher = isViewDefaultPattern.matcher(java.lang.CharSequence.Cast(url));
            // isDefaultView starts as true whenever a view id was found and false otherwise, and
            // an explicit isViewDefault parameter overrides that guess either way.
            bool isDefaultView = com.daltedor.common.JTextUtil.notEmpty(viewId);
            if (matcher.find()) {
                isDefaultView = com.daltedor.common.JTextUtil.isTrue(matcher.group(1));
                url = matcher.replaceAll("");
            }

            matcher = escapeSpecialPattern.matcher(java.lang.CharSequence.Cast(url));
            bool escapeSpecial = false;
            if (matcher.find()) {
                escapeSpecial = com.daltedor.common.JTextUtil.isTrue(matcher.group(1));
                url = matcher.replaceAll("");
            }

            matcher = encodedPattern.matcher(java.lang.CharSequence.Cast(url));
            bool encoded = false;
            if (matcher.find()) {
                encoded = com.daltedor.common.JTextUtil.isTrue(matcher.group(1));
                url = matcher.replaceAll("");
            }

            matcher = offlinePattern.matcher(java.lang.CharSequence.Cast(url));
            // offline is true only when the parameter is present and its value reads as true.
            // Unlike the neighbouring steps, this one leaves the URL as it is.
            bool offline = matcher.find() && com.daltedor.common.JTextUtil.isTrue(matcher.group(1));

            matcher = tagPattern.matcher(java.lang.CharSequence.Cast(url));
            string[] tags = null;
            if (matcher.find()) {
                // Tags are split on semicolons, the same separator createNewLink joins them with.
                tags = java.lang.String.instancehelper_split(matcher.group(1), ";");
                url = matcher.replaceAll("");
            }

            matcher = portPattern.matcher(java.lang.CharSequence.Cast(url));
            if (matcher.find()) {
                url = matcher.replaceAll("");
            }

            // listTypeName stays empty when no known list type is present, and it is passed to
            // ContentLibraryListType.parse as it is.
            string listTypeName = "";
            matcher = listTypePattern.matcher(java.lang.CharSequence.Cast(url));
            if (matcher.find()) {
                listTypeName = matcher.group(1);
                url = matcher.replaceAll("");
            }

            matcher = unknownListTypePattern.matcher(java.lang.CharSequence.Cast(url));
            if (matcher.find()) {
                return null;
            }

            // Special characters are allowed if the link said so or if SiteHelper allows them for
            // this URL. That flag decides both how the URL is normalized and whether it is
            // unescaped afterwards. Normalizing, trimming the trailing slash and removing the
            // query run in that order, so any parameter still left in the query is dropped here.
            bool allowSpecialCharacters = escapeSpecial || SiteHelper.allowSpecialCharactersInFileFolderNames(url);
            url = com.daltedor.common.JFileUtil.removeQueryPart(com.daltedor.common.JFileUtil.removeTrailingSlash(SiteHelper.normalizeSPUrl(url, allowSpecialCharacters)));
            if (allowSpecialCharacters) {
                url = com.daltedor.utils.WebHelpers.unescapeSpecialCharacters(url);
            }
            // Besides the cleaned URL and the parsed settings, the unchanged server URL from
            // link.getUrl() is passed on as well.
            com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = com.daltedor.sharepoint.sidebar.favorites.Favorite.createSyncedFavorite(link.getTitle(), url, getSyncOrigin(link), com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.fromName(typeName), com.daltedor.contentlibrary.ContentLibraryListType.parse(listTypeName), viewId, isDefaultView, tags, follow, followRecursive, link.getUrl(), offline, encoded, escapeSpecial);
            // Returns null for document favorites and for favorites that the local list holds
            // under NotSynced; the match uses the list's contains on the newly built favorite.
            return shouldBeSynced(favorite) && !_favoriteList.getFavorites(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList.NotSynced).contains(favorite) ? favorite : null;
        }

        /// <summary>
        /// Takes only the follow settings, the title and, through setOfflineStatus, the offline
        /// flag from the server copy. URL, type, view and tags of the local favorite are left as
        /// they are, and the list is sorted again after every single reset.
        /// </summary>
        protected internal virtual void resetSyncedItem(com.daltedor.sharepoint.sidebar.favorites.IFavorite serverFav, com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite fav) {
            fav.follow(serverFav.isFollow(), serverFav.ifFollowSubFolders());
            fav.setTitle(serverFav.getTitle());
            setOfflineStatus(serverFav, fav);
            _favoriteList.sort();
        }

        /// <summary>
        /// Removes the local favorite from the shared favorite list.
        /// </summary>
        protected internal virtual void deleteSyncedItem(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite item) {
            _favoriteList.removeFavorite((com.daltedor.sharepoint.sidebar.favorites.IFavorite)item);
        }

        /// <summary>
        /// Builds the link URL stored on the server for a local favorite. serverItem may be null;
        /// in that case there is no origin id and the URL is built from scratch.
        /// </summary>
        protected internal virtual com.daltedor.contentlibrary.ContentLink createNewLink(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite fav, com.daltedor.sharepoint.sidebar.favorites.IFavorite serverItem) {
            string originId = serverItem == null ? null : serverItem.getSyncOrigin().getId();
            string originalUrl = serverItem == null ? null : serverItem.getOriginalUrl();
            java.lang.StringBuffer buffer;
            // With no original URL, the settings are appended to the favorite's full URL. With an
            // original URL, that URL is edited so that its other parameters survive.
            if (com.daltedor.common.JTextUtil.IsNullOrEmpty(originalUrl)) {
                buffer = new java.lang.StringBuffer(fav.getFullUrl(false));
                // If the URL has no query, a question mark is added; otherwise an ampersand is
                // added. For example, .../Lib becomes .../Lib?type=..., and .../Lib?a=1 becomes
                // .../Lib?a=1&type=...
                int queryIndex = buffer.indexOf("?");
                if (queryIndex == -1) {
                    buffer.append("?");
                } else if (queryIndex < buffer.length()) {
                    buffer.append("&");
                }
                buffer.append("type=" + fav.getType().toName());
                // No listType parameter is written when the list type is null or DocumentLibrary.
                if (fav.getListType() != null && fav.getListType() != com.daltedor.contentlibrary.ContentLibraryListType.DocumentLibrary) {
                    buffer.append("&listType=" + fav.getListType().ToString());
                }
                if (fav.isFollow()) {
                    buffer.append("&follow=" + (fav.ifFollowSubFolders() ? "recursive" : "default"));
                }
                if (com.daltedor.common.JTextUtil.notEmpty(fav.getLibraryViewId())) {
                    buffer.append("&view=" + fav.getLibraryViewId());
                }
                // isViewDefault is written every time, even without a view, while follow, view and
                // tags are written only when set.
                buffer.append("&isViewDefault=" + java.lang.String.valueOf(fav.isDefaultView()));
                if (fav.getLibraryTags() != null && fav.getLibraryTags().Length > 0) {
                    buffer.append("&tags=" + com.daltedor.common.JTextUtil.join(";", (object[])fav.getLibraryTags()));
                }
                // escapespecial is worked out from the favorite's full URL through SiteHelper, not
                // taken from a stored flag.
                buffer.append("&escapespecial=" + java.lang.String.valueOf(SiteHelper.allowSpecialCharactersInFileFolderNames(fav.getFullUrl(false))));
                buffer.append("&encoded=" + java.lang.String.valueOf(fav.isEncoded()));
            } else {
                string url = originalUrl;
                // Each set value replaces its parameter in place through the R pattern, or is
                // added if missing. Values that are now unset are removed with the search pattern.
                // Parameters not handled here, such as offline, stay as they were in the original
                // URL.
                url = com.daltedor.common.JFileUtil.replaceOrAddQueryParam(url, typePatternR, "type=" + fav.getType().toName());
                if (fav.getListType() != null && fav.getListType() != com.daltedor.contentlibrary.ContentLibraryListType.DocumentLibrary) {
                    url = com.daltedor.common.JFileUtil.replaceOrAddQueryParam(url, listTypePatternR, "listType=" + fav.getListType().ToString());
                } else {
                    url = com.daltedor.common.JFileUtil.removeQueryParam(url, listTypePattern);
                }
                // The URL is decoded after type and list type are set but before the rest, so
                // follow, view, isViewDefault, tags, escapespecial and encoded are written into
                // the decoded text.
                url = com.daltedor.common.JFileUtil.decodeUrl(url);
                if (fav.isFollow()) {
                    url = com.daltedor.common.JFileUtil.replaceOrAddQueryParam(url, followPatternR, "follow=" + (fav.ifFollowSubFolders() ? "recursive" : "default"));
                } else {
                    url = com.daltedor.common.JFileUtil.removeQueryParam(url, followPattern);
                }
                if (com.daltedor.common.JTextUtil.notEmpty(fav.getLibraryViewId())) {
                    url = com.daltedor.common.JFileUtil.replaceOrAddQueryParam(url, viewPatternR, "view=" + fav.getLibraryViewId());
                } else {
                    url = com.daltedor.common.JFileUtil.removeQueryParam(url, viewPattern);
                }
                url = com.daltedor.common.JFileUtil.replaceOrAddQueryParam(url, isViewDefaultPatternR, "isViewDefault=" + java.lang.String.valueOf(fav.isDefaultView()));
                if (fav.getLibraryTags() != null && fav.getLibraryTags().Length > 0) {
                    url = com.daltedor.common.JFileUtil.replaceOrAddQueryParam(url, tagPatternR, "tags=" + com.daltedor.common.JTextUtil.join(";", (object[])fav.getLibraryTags()));
                } else {
                    url = com.daltedor.common.JFileUtil.removeQueryParam(url, tagPattern);
                }
                // In this branch, escapespecial is derived from the URL rewritten so far.
                url = com.daltedor.common.JFileUtil.replaceOrAddQueryParam(url, escapeSpecialPatternR, "escapespecial=" + java.lang.String.valueOf(SiteHelper.allowSpecialCharactersInFileFolderNames(url)));
                url = com.daltedor.common.JFileUtil.replaceOrAddQueryParam(url, encodedPatternR, "encoded=" + java.lang.String.valueOf(fav.isEncoded()));
                buffer = new java.lang.StringBuffer(url);
            }
            string linkUrl = buffer.toString();
            // The title limit applies to the favorite itself, so a longer title is cut on the
            // local favorite before the link is made. For example, with a limit of 50, a title of
            // 60 characters keeps its first 50 characters both locally and in the link.
            if (fav.getTitle().Length > _currentSocialData._titleLimit) {
                fav.setTitle(fav.getTitle().Substring(0, _currentSocialData._titleLimit));
            }
            return new com.daltedor.contentlibrary.ContentLink(linkUrl, com.daltedor.common.JTextUtil.cut(fav.getTitle(), _currentSocialData._titleLimit), originId, fav.getFavoritesGroupName());
        }

        /// <summary>
        /// Adds a server favorite that has no local counterpart to the shared list.
        /// </summary>
        protected internal virtual void addSyncedItem(com.daltedor.sharepoint.sidebar.favorites.IFavorite serverItem) {
            _favoriteList.addNewFavorite(serverItem);
        }

        /// <summary>
        /// Each parameter gets two case-insensitive patterns from the same expression. The one
        /// built with the search format finds and removes the parameter, and the one ending in R,
        /// built with the replace format, rewrites it through JFileUtil.replaceOrAddQueryParam.
        /// </summary>
        static SyncFavoritesOperation() {
            Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<SyncFavoritesOperation>.Value.getName());
            followPattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{followPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            typePattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{typePatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            viewPattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{viewPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            isViewDefaultPattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{isViewDefaultPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            tagPattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{tagPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            unknownListTypePattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{unknownListTypePatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            offlinePattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{offlinePatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            escapeSpecialPattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{escapeSpecialPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            encodedPattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{encodedPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            followPatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{followPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            typePatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{typePatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            viewPatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{viewPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            isViewDefaultPatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{isViewDefaultPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            tagPatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{tagPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            unknownListTypePatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{unknownListTypePatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            offlinePatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{offlinePatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            escapeSpecialPatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{escapeSpecialPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            encodedPatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{encodedPatternExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            portPattern = java.util.regex.Pattern.compile(":(80|443)(?=[/\\?]|$)", java.util.regex.Pattern.CASE_INSENSITIVE);
            // favoriteGroups is set here, before any instance exists, because the constructor
            // hands it to the base constructor after SyncMyLinksOperation.normalizeGroupName.
            favoriteGroups = java.lang.String.valueOf((object)SideBarMessages_DoNotTranslate.FavoritesGroupName) + "," + SideBarMessages_DoNotTranslate.ListsGroupName;
        }

        /// <summary>
        /// Fetches the favorite list from the configuration provider and builds the list type
        /// patterns from every known list type. For example, types A, B and C give the expression
        /// listType=(A|B|C), and with no types at all it is listType=().
        /// </summary>
        protected internal SyncFavoritesOperation(SyncMyLinksOperation syncOperation) : base(syncOperation, SyncMyLinksOperation.normalizeGroupName(favoriteGroups)) {
            Recursive = "recursive";
            Default = "default";
            _favoriteList = getConfigurationProvider().getFavoriteList();
            com.daltedor.contentlibrary.ContentLibraryListType[] types = com.daltedor.contentlibrary.ContentLibraryListType.getAllTypes();
            java.lang.StringBuilder expression = new java.lang.StringBuilder("listType=(");
            foreach (com.daltedor.contentlibrary.ContentLibraryListType type in types) {
                expression.append(type.ToString());
                // The separator is left out after the last entry, which is found by comparing with
                // the last array element.
                if (type != types[types.Length - 1]) {
                    expression.append("|");
                }
            }
            expression.append(")");
            string listTypeExpression = expression.toString();
            listTypePattern = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(searchParameterFormat, new object[]{listTypeExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
            listTypePatternR = java.util.regex.Pattern.compile(com.daltedor.common.JTextUtil.format(replaceParameterFormat, new object[]{listTypeExpression}), java.util.regex.Pattern.CASE_INSENSITIVE);
        }

        /// <summary>
        /// A link must pass the base check and also carry a type parameter.
        /// </summary>
        protected internal override bool isValid(com.daltedor.contentlibrary.ContentLink link) {
            return base.isValid(link) && typePattern.matcher(java.lang.CharSequence.Cast(link.getUrl())).find();
        }

        /// <summary>
        /// Failures are logged as SEVERE and not rethrown here.
        /// </summary>
        protected internal override void onError(System.Exception e) {
            Log.log(java.util.logging.Level.SEVERE, "Sync favorites failed.", e);
        }

        /// <summary>
        /// Starts from the PersistentWithRemoved list and keeps only favorites that are not
        /// documents and that SyncHelper also marks for syncing. Each kept entry is returned as a
        /// ProvisionedFavorite.
        /// </summary>
        internal override java.util.List getLocalItems() {
            java.util.List favorites = _favoriteList.getFavorites(com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList.PersistentWithRemoved);
            java.util.ArrayList result = new java.util.ArrayList();
            java.util.Iterator iterator = favorites.iterator();
            while (iterator.hasNext()) {
                com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = (com.daltedor.sharepoint.sidebar.favorites.IFavorite)iterator.next();
                if (shouldBeSynced(favorite) && com.daltedor.sharepoint.sidebar.extensions.SyncHelper.shouldBeSynced((com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite)favorite)) {
                    result.add((com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite)favorite);
                }
            }
            return result;
        }

        /// <summary>
        /// List events are off while the base run works, and the finally block turns them back on
        /// even when the run throws.
        /// </summary>
        protected internal override void doRun() {
            _favoriteList.setEventsEnabled(false);
            try {
                base.doRun();
            } finally {
                _favoriteList.setEventsEnabled(true);
            }
        }

        /// <summary>
        /// This override and the three after it cast the generic sync items to favorite types and
        /// pass them to the typed overloads above. The casts hold as long as server items come from
        /// createSyncedItem and local items come from getLocalItems.
        /// </summary>
        protected internal override void resetSyncedItem(com.daltedor.sharepoint.sidebar.extensions.ISyncedItem serverItem, com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem localItem) {
            resetSyncedItem((com.daltedor.sharepoint.sidebar.favorites.IFavorite)serverItem, (com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite)localItem);
        }

        protected internal override void deleteSyncedItem(com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem localItem) {
            deleteSyncedItem((com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite)localItem);
        }

        protected internal override com.daltedor.contentlibrary.ContentLink createNewLink(com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem localItem, com.daltedor.sharepoint.sidebar.extensions.ISyncedItem serverItem) {
            return createNewLink((com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite)localItem, (com.daltedor.sharepoint.sidebar.favorites.IFavorite)serverItem);
        }

        protected internal override void addSyncedItem(com.daltedor.sharepoint.sidebar.extensions.ISyncedItem serverItem) {
            addSyncedItem((com.daltedor.sharepoint.sidebar.favorites.IFavorite)serverItem);
        }
    }
}
