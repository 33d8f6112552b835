/*
 * Sends the favorites marked for syncing to the page hosted in a BrowserHost. The favorite list is
 * fetched from the configuration provider once, when the operation is built. Each run reads the
 * sync items from it, serializes them with getFavoritesAsJSON and passes the text as the only
 * argument to the page's syncFavorites JavaScript function.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.operations
{
    [SourceFile("SyncWithCollageOperation.java")]
    public class SyncWithCollageOperation : OperationBase
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        /// <summary>
        /// Captured once in the constructor and read again on every run.
        /// </summary>
        private ProvisionedFavoriteList _favoriteList;
        private BrowserHost _browserHost;
        [LineNumberTable(new byte[] { 159, 136, 71, 26 })]
        static SyncWithCollageOperation()
        {
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SyncWithCollageOperation>.Value.getName());
        }

        [LineNumberTable(new byte[] { 159, 135, 162, 110, 113, 104 })]
        public SyncWithCollageOperation(BrowserHost browserHost)
            : base("SyncWithCollageOperation")
        {
            _favoriteList = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            _browserHost = browserHost;
        }

        [LineNumberTable(new byte[] { 159, 133, 130, 104, 105, 127, 5 })]
        [Modifiers(Modifiers.Protected)]
        [Throws(new string[] { "java.lang.Throwable" })]
        protected internal override void run()
        {
            List localItems = getLocalItems();
            // Skips the JavaScript call when there is nothing to sync, so the page is not sent an
            // empty favorites array.
            if (JColl.hasElements((Collection)localItems))
            {
                _browserHost.invokeJavaScript("syncFavorites", false, new string[]
                {
                    getFavoritesAsJSON(localItems)
                });
            }
        }

        [LineNumberTable(new byte[] { 159, 130, 130, 120 })]
        [Modifiers(Modifiers.Protected)]
        [Throws(new string[] { "java.lang.Throwable" })]
        protected internal override void onError(System.Exception e)
        {
            // The message is empty, so only the exception and its stack trace identify the
            // failure.
            Log.log(Level.SEVERE, "", e);
        }

        /// <summary>
        /// Protected and virtual, so a subclass can supply a different set of favorites to send.
        /// </summary>
        [LineNumberTable((ushort)45)]
        [Signature("()Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;")]
        [Modifiers(Modifiers.Protected)]
        protected internal virtual List getLocalItems()
        {
            return _favoriteList.getSyncWithCollageFavorites();
        }

        /// <summary>
        /// Builds {"favorites":[...]} with one object per favorite; the separator is empty before
        /// the first object and ", " after it, so two favorites give {"favorites":[{...}, {...}]}.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 129, 162, 103, 108, 153, 112, 127,
            34, 105, 106, 125, 106, 231, 56, 236,
            74
        })]
        [Signature("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;)Ljava/lang/String;")]
        private string getFavoritesAsJSON(List favorites)
        {
            string format = "";
            StringBuilder stringBuilder = new StringBuilder("{\"favorites\":[");
            Iterator enumerator = favorites.iterator();
            while (enumerator.hasNext())
            {
                IFavorite favorite = (IFavorite)enumerator.next();
                stringBuilder.append(format).append('{');
                stringBuilder.append(JTextUtil.format("\"FavoriteId\":\"{0}\",\"FullUrl\":\"{1}\",\"LibraryId\":\"{2}\",\"SiteUrl\":\"{3}\"", new object[]
                {
                    ((ProvisionedFavorite)favorite).getId(),
                    favorite.getFullUrl(),
                    favorite.getLibraryId(),
                    favorite.getSiteUrl()
                }));
                string libraryViewId = favorite.getLibraryViewId();
                // LibraryViewId is written only when it is not empty, so objects for favorites
                // without a view have just the four keys.
                if (JTextUtil.notEmpty(libraryViewId))
                {
                    stringBuilder.append(JTextUtil.format(",\"LibraryViewId\":\"{0}\"", new object[]
                    {
                        libraryViewId
                    }));
                }
                stringBuilder.append('}');
                format = ", ";
            }
            return stringBuilder.append("]}").toString();
        }
    }
}
