/*
 * Keeps a folder of internet shortcut files under the platform location in step with the
 * provisioned favorites list. On the first sidebar start, unless the show-favorites-in-office
 * setting is false, it creates the favorites and icons folders and copies any missing icon
 * resources. It then registers itself as a listener on the favorite list, creates shortcuts for
 * valid favorites, and deletes every file in the folder that it is not tracking. After that,
 * listener callbacks create, recreate or delete single shortcuts as favorites are added, modified
 * or removed. The id-to-path map is the shared state: createLink and initLinks fill it, deleteLink
 * removes entries, and deleteExtraLinks reads its values to decide which files to keep.
 */
using java.util;
using java.util.logging;
using ikvm.@internal;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using org.eclipse.core.runtime;
using com.daltedor.settings;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.favorites
{
	public class FavoriteInternetLinks : ISidebarInitializer.FirstTime, IFavoritesEventListener
	{
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static Logger Log = Logger.getLogger(typeof(FavoriteInternetLinks).FullName, getCallerID());

		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static string ObvaroRoamingPath = Platform.getLocation().toOSString();

		private const string LibIcon = "/icons/library.ico";

		private const string SiteIcon = "/icons/site.ico";

		private const string FolderIcon = "/icons/folder.ico";

		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static string LibIconPath = ObvaroRoamingPath + "/icons/library.ico";

		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static string SiteIconPath = ObvaroRoamingPath + "/icons/site.ico";

		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static string FolderIconPath = ObvaroRoamingPath + "/icons/folder.ico";

		private const string FavoriteFolderName = "obvaro favorites";

		private const string IconsFolderName = "Icons";

		/// <summary>
		/// Ends with a backslash, for example "&lt;roaming&gt;\obvaro favorites\".
		/// </summary>
		internal static string favoritesRootPath = ObvaroRoamingPath + "\\" + "obvaro favorites" + "\\";

		/// <summary>
		/// Same "icons" directory the icon files are written into, so initIcons must create it
		/// before copying them.
		/// </summary>
		internal static string iconsRootPath = ObvaroRoamingPath + "\\" + "icons" + "\\";

		/// <summary>
		/// Assigned only in onFirstSidebarStart, so initLinks and init must not run before that.
		/// </summary>
		private ProvisionedFavoriteList _favoriteList;

		/// <summary>
		/// Set only by onFirstSidebarStart; getInstance returns null until then, or forever if the
		/// feature setting is false.
		/// </summary>
		private static FavoriteInternetLinks instance;

		[Signature("Ljava/util/Map<Ljava/lang/String;Lorg/eclipse/core/runtime/Path;>;")]
		private Map _linksMap;

		[SpecialName]
		private static CallerID callerId;

		[LineNumberTable(new byte[] { 159, 119, 98, 211, 121, 108, 104, 105, 106, 106, 111, 138, 255, 4, 55, 236, 76 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initLinks()
		{
			// The filter keeps only favorites that are not hidden and have a valid type.
			List favorites = this._favoriteList.getFavorites((IProvisionedIteratorFilter)new FavoriteInternetLinks.ValidFavoriteFilter(this));
			Iterator iterator = favorites.iterator();
			while (iterator.hasNext())
			{
				IFavorite item = (IFavorite)iterator.next();
				if (item is ProvisionedFavorite)
				{
					ProvisionedFavorite provisioned = (ProvisionedFavorite)item;
					string link = item.getInternetLink();
					// Favorites that have never had a shortcut get one now.
					if (com.daltedor.common.JTextUtil.IsNullOrEmpty(link))
					{
						this.createLink(provisioned);
					}
					else
					{
						// A recorded shortcut whose file was deleted from disk is rebuilt.
						if (!new java.io.File(link).exists())
						{
							this.createLink((IFavorite)provisioned);
						}
						else
						{
							// The existing file is recorded so that deleteExtraLinks keeps it.
							this._linksMap.put(provisioned.getId(), new Path(provisioned.getInternetLink()));
						}
					}
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 122, 162, 113, 175, 113, 40, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Collection<Lorg/eclipse/core/runtime/Path;>;)V")]
		private void deleteExtraLinks(Collection collection)
		{
			File root = new File(FavoriteInternetLinks.ObvaroFavoritesRoot);
			// Selects the files in the favorites root whose Path is not among the tracked shortcut
			// paths.
			File[]  extraFiles = root.listFiles((FileFilter)new ExtraLinksFilter(this, collection));
			File[]  files;
			int count = (files = extraFiles).Length;
			for (int i = 0; i < count; i++)
			{
				File file = files[i];
				com.daltedor.common.JFileUtil.try2RemoveFile(file);
			}
		}

		[LineNumberTable(new byte[] { 159, 112, 98, 127, 1, 131, 119, 120, 159, 15, 99, 127, 13, 130, 104, 105, 159, 9 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void createLink(IFavorite favorite)
		{
			Log.fine("Creating link for: " + (object)favorite);

			string link = null;
			try
			{
				// The site configuration found for the favorite's site URL decides whether special
				// URL characters are escaped before writing the shortcut.
				bool escape = ISiteConfiguration.Properties.EscapeUrlCharacters.isTrue(SiteHelper.findSiteConfiguration(favorite.getSiteUrl()));
				string url;
				if (!escape)
				{
					url = favorite.getFullUrl();
				}
				else
				{
					url = com.daltedor.utils.WebHelpers.escapeSpecialCharacters(favorite.getFullUrl());
				}
				// The shortcut is named after the favorite's title, so a title change needs
				// reCreateLink; a null icon path is passed through when getFavoriteIcon finds no
				// match.
				link = com.daltedor.common.JFileUtil.createInternetShortcut(FavoriteInternetLinks.ObvaroFavoritesRoot, favorite.getTitle(), url, this.getFavoriteIcon(favorite));
			}
			catch (IOException e)
			{
				// Returning here skips setInternetLink and the map update, so the favorite keeps
				// its previous link value.
				Log.log(Level.SEVERE, "failed creating internet link for: " + favorite.getFullUrl(), e);
				return;
			}
			
			// Storing the new path lets shouldCreateLink see an existing file on later events and
			// skip duplicates.
			favorite.setInternetLink(link);
			if (favorite is ProvisionedFavorite)
			{
				this._linksMap.put(((ProvisionedFavorite)favorite).getId(), new Path(favorite.getInternetLink()));
			}
		}

		[LineNumberTable(184)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool shouldCreateLink(IFavorite fav)
		{
			// A favorite needs a new shortcut only when it is valid and its recorded link file is
			// absent. This guards against duplicate shortcuts when added or modified events
			// repeat.
			return this.isValidFavorite(fav) && !com.daltedor.common.JFileUtil.exists(fav.getInternetLink());
		}

		[LineNumberTable(new byte[] { 159, 99, 98, 110, 120, 110, 120, 127, 14, 120 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getFavoriteIcon(IFavorite fav)
		{
			string iconPath;
			// The checks run in order: folder, then site, then document library or a sync origin
			// in the favorites group, which gets the library icon. Anything else returns null.
			if (fav.getType() == IFavorite.FavoriteType.Folder)
			{
				iconPath = new Path(FavoriteInternetLinks.FolderIconPath).toOSString();
			}
			else
			{
				if (fav.getType() == IFavorite.FavoriteType.Site)
				{
					iconPath = new Path(FavoriteInternetLinks.SiteIconPath).toOSString();
				}
				else
				{
					if (fav.getListType() == com.daltedor.contentlibrary.ContentLibraryListType.DocumentLibrary || fav.getSyncOrigin() != null && SideBarMessages_DoNotTranslate.FavoritesGroupName.Equals(fav.getSyncOrigin().getGroup()))
					{
						iconPath = new Path(FavoriteInternetLinks.LibIconPath).toOSString();
					}
					else
					{
						iconPath = null;
					}
				}
			}
			return iconPath;
		}

		[LineNumberTable(new byte[] { 159, 95, 98, 127, 1, 137, 104, 120, 100, 108, 179 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void deleteLink(IFavorite favorite)
		{
			Log.fine("delete link for: " + (object)favorite);
			if (favorite is ProvisionedFavorite)
			{
				ProvisionedFavorite provisioned = (ProvisionedFavorite)favorite;
				// The lookup is by id, not by getInternetLink, so a favorite that was never
				// recorded leaves its file untouched.
				Path path = (Path)this._linksMap.@get((object)provisioned.getId());
				if (path != null)
				{
					com.daltedor.common.JFileUtil.try2RemoveFile(path.toOSString());
					this._linksMap.@remove((object)provisioned.getId());
				}
			}
		}

		[LineNumberTable(161)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isValidFavorite(IFavorite fav)
		{
			return !fav.isHidden() && this.isValidFavoriteType(fav);
		}

		[LineNumberTable(new byte[] { 159, 92, 162, 104, 159, 9, 105, 138, 159, 2, 98, 159, 12 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setLinkName(IFavorite favorite)
		{
			string oldLink = favorite.getInternetLink();
			Log.fine(com.daltedor.common.JTextUtil.format("rename link from {0}, to {1}", new object[]
			{
				oldLink,
				favorite.getTitle()
			}));
			try
			{
				// With no previous link there is nothing to rename, so a fresh shortcut is made.
				// Otherwise the old file is replaced by one named after the new title.
				if (com.daltedor.common.JTextUtil.IsNullOrEmpty(oldLink))
				{
					this.createLink(favorite);
				}
				else
				{
					this.reCreateLink(oldLink, favorite);
				}
			}
			catch (System.Exception e)
			{
				// Any failure during rename is logged and swallowed, so the event dispatch
				// continues.
				Log.log(Level.WARNING, "Failed rename of favorite: " + favorite.getTitle(), e);
			}
		}

		[LineNumberTable(new byte[] { 159, 101, 130, 110, 110, 31, 4 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isValidFavoriteType(IFavorite fav)
		{
			// A favorite is valid if it is a document library, a site, or has a sync origin whose
			// group equals the favorites group name. Any other favorite, including a plain folder,
			// is excluded.
			return fav.getListType() == com.daltedor.contentlibrary.ContentLibraryListType.DocumentLibrary
			       || fav.getType() == IFavorite.FavoriteType.Site
			       || (fav.getSyncOrigin() != null
			           && SideBarMessages_DoNotTranslate.FavoritesGroupName.Equals(
				           fav.getSyncOrigin().getGroup()));
		}

		[LineNumberTable(new byte[] { 159, 88, 130, 127, 1, 104, 105, 104, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void reCreateLink(string oldLink, IFavorite favorite)
		{
			Log.fine("reCreating link for: " + (object)favorite);
			File file = new File(oldLink);
			if (file.exists())
			{
				// The delete result is ignored, and createLink then writes a file under the new
				// title.
				file.delete();
			}
			this.createLink(favorite);
		}

		[LineNumberTable(new byte[] { 159, 79, 162, 127, 4, 114, 162, 127, 7, 127, 30, 127, 7, 127, 30, 127, 7, 127, 32 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		private void initIcons()
		{
			// If the folder cannot be created, no icons are copied, and shortcuts still reference
			// the icon paths.
			if (!com.daltedor.common.JFileUtil.isFolderExists(FavoriteInternetLinks.ObvaroIconsRoot))
			{
				if (!new File(FavoriteInternetLinks.ObvaroIconsRoot).mkdir())
				{
					Log.warning(
						"'obvaro icons' folder could not be created, icons is disabled");
					return;
				}
			}

			// Each icon is copied from the SidebarImages class resources only when missing, so
			// existing files are never overwritten.
			if (!com.daltedor.common.JFileUtil.isFileExists(FavoriteInternetLinks.ObvaroRoamingPath + "/icons/library.ico"))
			{
				com.daltedor.common.JFileUtil.writeAndCloseStreamToFile(new File(FavoriteInternetLinks.ObvaroRoamingPath + "/icons/library.ico"), ClassLiteral<SidebarImages>.Value.getResourceAsStream("/icons/library.ico"));
			}
			if (!com.daltedor.common.JFileUtil.isFileExists(FavoriteInternetLinks.ObvaroRoamingPath + "/icons/site.ico"))
			{
				com.daltedor.common.JFileUtil.writeAndCloseStreamToFile(new File(FavoriteInternetLinks.ObvaroRoamingPath + "/icons/site.ico"), ClassLiteral<SidebarImages>.Value.getResourceAsStream("/icons/site.ico"));
			}
			if (!com.daltedor.common.JFileUtil.isFileExists(FavoriteInternetLinks.ObvaroRoamingPath + "/icons/folder.ico"))
			{
				com.daltedor.common.JFileUtil.writeAndCloseStreamToFile(new File(FavoriteInternetLinks.ObvaroRoamingPath + "/icons/folder.ico"), ClassLiteral<SidebarImages>.Value.getResourceAsStream("/icons/folder.ico"));
			}
		}

		[LineNumberTable(new byte[] { 159, 123, 98, 103, 116 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init()
		{
			// The order matters. Running deleteExtraLinks first would see an empty map and remove
			// every file in the favorites folder.
			this.initLinks();
			this.deleteExtraLinks(this._linksMap.values());
		}

		[LineNumberTable(new byte[] { 159, 131, 130, 233, 84, 236, 44})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FavoriteInternetLinks()
		{
			// Only the map is allocated here; all other setup happens in onFirstSidebarStart.
			this._linksMap = new HashMap();
		}

		[LineNumberTable(68)]
		public static FavoriteInternetLinks getInstance()
		{
			return FavoriteInternetLinks.instance;
		}

		[LineNumberTable(new byte[] { 159, 114, 98, 106, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void added(ProvisionedFavoriteFolder parent, IFavorite favorite)
		{
			// Fires only for valid favorites without an existing shortcut file.
			if (this.shouldCreateLink(favorite))
			{
				this.createLink(favorite);
			}
		}

		[LineNumberTable(117)]
		public virtual void added(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child)
		{
		}

        [LineNumberTable(new byte[] { 159, 107, 98, 124, 98, 159, 12 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removed(ProvisionedFavoriteFolder parent, IFavorite favorite, bool isLast)
		{
			// Deletion failures are logged as warnings and not rethrown; isLast is not used.
			try
			{
				this.deleteLink(favorite);
			}
			catch (System.Exception e)
			{
				Log.log(Level.WARNING, "Failed removing internet link for: " + favorite.getFullUrl(), e);
				return;
			}
		}

		[LineNumberTable(147)]
		public virtual void removed(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, bool isLast)
		{
		}

		[LineNumberTable(new byte[] { 159, 105, 162, 119, 106, 106, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void modified(ProvisionedFavoriteFolder parent, IFavorite favorite, string changeType)
		{
			// A title change on a valid favorite renames its shortcut. Any other change, or a
			// title change on a hidden favorite, falls through to shouldCreateLink. For a hidden
			// favorite that returns false, so nothing is created.
			if ("TitleModified".Equals(changeType) && this.isValidFavorite(favorite))
			{
				this.setLinkName(favorite);
			}
			else
			{
				if (this.shouldCreateLink(favorite))
				{
					this.createLink(favorite);
				}
			}
		}

		[LineNumberTable(157)]
		public virtual void modified(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, string changeType)
		{
		}

		[LineNumberTable(225)]
		public virtual void orderChanged(ProvisionedFavoriteFolder folder)
		{
		}

		[LineNumberTable(new byte[] { 159, 85, 98, 109, 130, 109, 119, 112, 194, 144, 155, 98, 150, 103, 113, 115, 103, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onFirstSidebarStart()
		{
			// When the setting is false the method returns before registering the listener, so no
			// events reach this object.
			if (((com.daltedor.configurations.BaseConfigurationElement)com.daltedor.configurations.SidebarConfiguration.ShowFavoritesInOffice).isFalse())
			{
				return;
			}
			if (!com.daltedor.common.JFileUtil.isFolderExists(FavoriteInternetLinks.ObvaroFavoritesRoot))
			{
				// The folder is created with mkdir, which does not create missing parent
				// directories.
				if (!new File(FavoriteInternetLinks.ObvaroFavoritesRoot).mkdir())
				{
					Log.warning("'obvaro favorites' folder could not be created, feature is disabled");
					return;
				}
			}

			Log.fine("init extension");
			try
			{
				// A failure while preparing icons is logged, and setup continues without them.
				this.initIcons();
			}
			catch (System.Exception e)
			{
				Log.log(Level.SEVERE, "", e);
			}
            // Published before the listener is registered, so event handlers can run while
            // getInstance already returns this object.
            instance = (FavoriteInternetLinks) this;
			this._favoriteList = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
			// Registers this object as a favorites listener, using the UIASyncInvoke invocation
			// mode.
			this._favoriteList.addListener(ListenerInvoker.UIASyncInvoke, (IFavoritesEventListener)this);
			// Runs after the favorite list is assigned, because initLinks reads it.
			this.init();
			Log.fine("finished init");
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(159)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool accessIsValidFavorite(FavoriteInternetLinks fil, IFavorite favorite)
		{
			// Lets ValidFavoriteFilter call the private isValidFavorite.
			return fil.isValidFavorite(favorite);
		}

		internal static CallerID getCallerID()
		{
            // Created lazily on first use; the static Log initializer is the first caller.
            if (FavoriteInternetLinks.callerId == null)
                return (FavoriteInternetLinks.callerId = (CallerID)new FavoriteInternetLinks.CallerIdImpl());
            return FavoriteInternetLinks.callerId;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string ObvaroFavoritesRoot
		{
			[HideFromJava]
			get { return FavoriteInternetLinks.favoritesRootPath; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string ObvaroIconsRoot
		{
			[HideFromJava]
			get { return FavoriteInternetLinks.iconsRootPath; }
		}

		[EnclosingMethod(null, "deleteExtraLinks", "(Ljava.util.Collection;)V")]
		[SpecialName]
        internal class ExtraLinksFilter : java.lang.Object, FileFilter
        {
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal FavoriteInternetLinks outer;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final | Modifiers.Private)]
			private Collection collection;

			[LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 83 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ExtraLinksFilter(FavoriteInternetLinks fil, Collection collection)
			{
				this.outer = fil;
				this.collection = collection;
			}

			[LineNumberTable(85)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool accept(File pathname)
			{
				// Matching depends on Path equality. A file is deleted unless its path string
				// yields the same Path as the one recorded in the map.
				return !this.collection.contains(new Path(pathname.getPath())) ? true : false;
			}
		}

		[EnclosingMethod(null, "initLinks", "()V")]
		[SpecialName]
        internal class ValidFavoriteFilter : java.lang.Object, IProvisionedIteratorFilter
        {
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal FavoriteInternetLinks outer;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 92 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ValidFavoriteFilter(FavoriteInternetLinks fil)
			{
				this.outer = fil;
			}

			[LineNumberTable(new byte[] { 159, 119, 130, 104 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool accept(ProvisionedItem item)
			{
				IFavorite favorite = (IFavorite)item;
				return FavoriteInternetLinks.accessIsValidFavorite(this.outer, favorite);
			}
		}

        /// <summary>
        /// Instance handed out by getCallerID and passed to the logger lookup.
        /// </summary>
        private sealed class CallerIdImpl : ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
	}
}
