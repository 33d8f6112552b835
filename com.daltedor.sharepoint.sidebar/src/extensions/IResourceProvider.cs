/*
 * Defines the contract through which the sidebar gets its per-deployment resources: texts, icons,
 * validators, error messages and behavior flags. Callers reach narrower sub-providers for
 * branding, sharing, social, search and sync through getters on the top-level interface. The
 * Java-style enum classes BreadcrumbHints and ISharingProvider.Resources act as keys. A Resources
 * constant finds its text by passing itself to ISharingProvider.getResource, reached directly,
 * through an IResourceProvider, or through an ISharingProviderGetter. Resources builds its
 * constant table in its static constructor: first 42 named constants, then one appended constant
 * for each extraKeys entry. InitAdapter gives branding implementations an onInit hook that runs
 * once, guarded by a volatile flag and a lock.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.feed;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.sharepoint.offline;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.search.editor;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using Obvaro.SDK;
using ikvm.@internal;
using java.io;
using java.util;
using List = java.util.List;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.resource;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	/// <summary>
	/// Top-level provider. Most methods take a context object (view item, site configuration,
	/// exception, view part or favorite) and return a text, image, validator, action or flag for
	/// it. getSyncProvider and getUserProvider take an argument, so their result can differ per
	/// site configuration or per table column. The other sub-provider getters take none.
	/// </summary>
	public interface IResourceProvider
	{
		/// <summary>
		/// Repeated with the same value in __Fields below. The two are separate declarations, so an
		/// edit to one must be copied to the other.
		/// </summary>
		public const string TAB_HAS_UPDATES = "Tab.Has.Updates";

		public const string NO_PERSON = "NoPerson";

		/// <summary>
		/// Resources.getString(IResourceProvider) calls this to reach the sharing text table. If an
		/// implementation returns null here, that overload ends in a call on a null reference and
		/// throws NullReferenceException.
		/// </summary>
		IResourceProvider.ISharingProvider getSharingProvider();

		int getPriority();

		bool isEnabled();

		bool isServerType(string str);

		/// <summary>
		/// Overload of the single-argument createNewItemAction below, with one extra flag. An
		/// interface member has no body here, so implementations must supply both overloads.
		/// </summary>
		ContextMenuAction createNewItemAction(SideBarViewPart sbvp, bool b);

		bool supportLinksSharePermissionEditing(ISiteConfiguration isc);

		/// <summary>
		/// The trailing params array lets callers pass any number of format values after the
		/// exception and string. When they pass none, the implementation receives an empty array,
		/// not null.
		/// </summary>
		string getErrorMessage(System.Exception t, string str, params object[] objarr);

		Image getSiteIcon(ISiteConfiguration isc, ImgType it);

		ContextMenuAction createNewItemAction(SideBarViewPart sbvp);

		IResourceProvider.UserInfoProvider getUserProvider(TableVisibleColumn tvc);

		/// <summary>
		/// List here is the java.util.List alias from the usings, not a .NET generic list, so
		/// elements come back as object and need a cast.
		/// </summary>
		IInputValidator getNewSiteValidator(List l);

		bool supportsFollowing(IFavorite @if);

		/// <summary>
		/// File-name and folder-name validators are fetched per ContentSite, so two sites can apply
		/// different naming rules.
		/// </summary>
		IInputValidator geFileNameValidator(ContentSite cs);

		IInputValidator getFolderNameValidator(ContentSite cs);

		/// <summary>
		/// Takes a thrown exception and answers with a flag, so a caller can branch on this outcome
		/// without inspecting the exception itself.
		/// </summary>
		bool doesFolderAlreadyExist(System.Exception t);

		string createFolderNotFoundMessage(ViewItem vi);

		/// <summary>
		/// The same ResourceProvider key type drives this text lookup and the boolean lookup in
		/// isTrue below.
		/// </summary>
		string getString(ResourceProvider rp);

		IResourceProvider.IBrandingProvider getBrandingProvider();

		IResourceProvider.ISocialProvider getSocialProvider();

		IResourceProvider.ISearchProvider getSearchProvider();

		/// <summary>
		/// Takes the site configuration, so each configured site can get its own sync provider.
		/// </summary>
		IResourceProvider.ISyncProvider getSyncProvider(ISiteConfiguration isc);

		bool isTrue(ResourceProvider rp);

		/// <summary>
		/// ImgType selects the image variant, as it does in getSiteIcon and getLibraryIcon.
		/// </summary>
		Image getViewItemIcon(ViewItem vi, ImgType it);

		Image getFavoriteIconOverride(IFavorite @if);

		ImageDescriptor getOverlayImage(DocumentItem di);

		ImageDescriptor getOneDriveOverlayImage(BaseViewItem bvi);

		DropMenuSingleButtonActionBase.IActionsProvider getBreadCrumbSiteActions(SideBarViewPart sbvp);

		/// <summary>
		/// Returns a raw java.util.List, so callers cast each element themselves.
		/// </summary>
		List getSocialBreadCrumbsPrefix(SideBarViewPart sbvp);

		SortingField getDefaultSortOrder();

		/// <summary>
		/// Returns a plain array of delimiter strings, which callers can use to split tag input.
		/// </summary>
		string[] getTagsDelimeters();

		bool isMultiEditReadOnly(FieldDefinition fd);

		DownloadManager getDownloadManager();

		string getEditPropertyErrorMessage(ViewItem vi, System.Exception t);

		string getEditPropertyErrorDoYouWantToContinueMessage();

		string getPreviewUrl(DocumentItem di, string[] strarr);

		/// <summary>
		/// The three leading bool parameters have the same type. Swapping two of them at a call
		/// site still compiles, so the argument order must match what the implementation expects.
		/// </summary>
		OverrideBehaviorDialogViewModel getOverrideBehaviorDialogViewModel(bool b1, bool b2, bool b3, IUploadItemData iuid, ISiteConfiguration isc);

		bool isCompatibleWith(string str);

		/// <summary>
		/// Takes the target Folder and an SWT Shell and returns the nested upload-data type of
		/// FolderUploadOperation.RecursiveFoldersCreator.
		/// </summary>
		FolderUploadOperation.RecursiveFoldersCreator.RecursiveFoldersUploadData beforeCreateNewFolderDialog(Folder f, Shell s);

		/// <summary>
		/// Java-style enum holding three singleton constants with ordinals AlwaysAdd = 0,
		/// AddWhenLast = 1 and NeverAdd = 2. The __Enum below mirrors the same numbers.
		/// </summary>
		[System.Serializable]
		public sealed class BreadcrumbHints : java.lang.Enum
		{
			/// <summary>
			/// Assigned once in the static constructor and not marked readonly. Outside code reads
			/// them through the PascalCase properties below.
			/// </summary>
			internal static IResourceProvider.BreadcrumbHints alwaysAdd;

			internal static IResourceProvider.BreadcrumbHints addWhenLast;

			internal static IResourceProvider.BreadcrumbHints neverAdd;

			/// <summary>
			/// Backing array in ordinal order. values() hands out a copy of it, never the array
			/// itself.
			/// </summary>
			private static IResourceProvider.BreadcrumbHints[] allValues;

			private BreadcrumbHints(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			static BreadcrumbHints()
			{
				// Construction order fixes each ordinal. A new constant must get the next free
				// number, and a matching __Enum member with the same value.
				alwaysAdd = new IResourceProvider.BreadcrumbHints("AlwaysAdd", 0);
				addWhenLast = new IResourceProvider.BreadcrumbHints("AddWhenLast", 1);
				neverAdd = new IResourceProvider.BreadcrumbHints("NeverAdd", 2);
				allValues = new IResourceProvider.BreadcrumbHints[]
				{
					alwaysAdd,
					addWhenLast,
					neverAdd
				};
			}

			public static IResourceProvider.BreadcrumbHints[] values()
			{
				// Clone returns a new array, so a caller can reorder or overwrite entries without
				// touching allValues. The elements are still the shared singletons.
				return (IResourceProvider.BreadcrumbHints[])allValues.Clone();
			}

			public static IResourceProvider.BreadcrumbHints valueOf(string str)
			{
				// Looks the constant up by the exact name given to the base constructor.
				// "AddWhenLast" returns addWhenLast, but the field spelling "addWhenLast" matches
				// nothing. java.lang.Enum.valueOf throws IllegalArgumentException for an unknown
				// name.
				return (IResourceProvider.BreadcrumbHints)java.lang.Enum.valueOf(ClassLiteral<IResourceProvider.BreadcrumbHints>.Value, str);
			}

			/// <summary>
			/// Returns the singleton, so callers can compare constants with reference equality.
			/// </summary>
			public static IResourceProvider.BreadcrumbHints AlwaysAdd
			{
				get
				{
					return alwaysAdd;
				}
			}

			public static IResourceProvider.BreadcrumbHints AddWhenLast
			{
				get
				{
					return addWhenLast;
				}
			}

			public static IResourceProvider.BreadcrumbHints NeverAdd
			{
				get
				{
					return neverAdd;
				}
			}

			/// <summary>
			/// Integer mirror of the constants whose values equal their ordinals:
			/// (int)__Enum.AddWhenLast is 1, the same as AddWhenLast.ordinal().
			/// </summary>
			[System.Serializable]
			public enum __Enum
			{
				AlwaysAdd = 0,
				AddWhenLast = 1,
				NeverAdd = 2
			}
		}

		/// <summary>
		/// Branding sub-provider: cloud URLs and names, branded texts and images, the offline
		/// registry provider, and hooks for the micro-blogger dialog and paste checks.
		/// </summary>
		public interface IBrandingProvider
		{
			bool isShellExecuterDropped(string str);

			string getDefaultCloudUrl();

			/// <summary>
			/// Both cloud getters take a string key and return text. getDefaultCloudUrl above takes
			/// none.
			/// </summary>
			string getCloudUrl(string str);

			string getCloudFriendlyName(string str);

			/// <summary>
			/// Keyed by a BrandingProvider value, plus params format arguments that arrive as an
			/// empty array when the caller passes none.
			/// </summary>
			string getString(BrandingProvider bp, params object[] objarr);

			Image getImage(string str);

			ISpOfflineRegistryProvider getOfflineRegistryProvider();

			Image getDefaultSiteIcon();

			/// <summary>
			/// Returns a java.io.InputStream, not an Image, so the caller reads the bytes itself.
			/// </summary>
			InputStream getAnimatedGif(string str);

			List getUpdatesChoiceStrings();

			bool shouldCustomizeMicroBloggerDialog(IFeedItem ifi);

			/// <summary>
			/// Paired with shouldCustomizeMicroBloggerDialog above, which takes a feed item and
			/// returns a flag. This method receives the dialog instance to change.
			/// </summary>
			void customizeMicroBloggerDialog(MicroBloggerDialog mbd);

			bool hasActivityStream(UserSelectionInfo usi);

			/// <summary>
			/// Internal and external drops are checked separately. One receives InternalDnDData and
			/// the other DnDFileProvider arrays, each against the target ViewItem.
			/// </summary>
			bool canPasteInternalItems(ViewItem vi, InternalDnDData[] idddarr);

			bool canPasteExternalItems(ViewItem vi, DnDFileProvider[] ddfparr);

			/// <summary>
			/// Abstract base that redeclares every IBrandingProvider member as abstract and adds a
			/// one-time onInit hook. No member of this class calls initialize, so a caller must
			/// invoke it before relying on the work onInit does.
			/// </summary>
			public abstract class InitAdapter : IResourceProvider.IBrandingProvider
			{
				/// <summary>
				/// volatile lets the unlocked check in initialize see a true written by another
				/// thread. That thread set the flag only after onInit returned.
				/// </summary>
				private volatile bool _initialized;

				/// <summary>
				/// Runs at most once for each successful initialize. It is called while the
				/// instance's own monitor is held.
				/// </summary>
				protected internal abstract void onInit();

				/// <summary>
				/// The parameter is a plain object[] without params. It still implements the
				/// interface method, but a call made through an InitAdapter-typed reference must
				/// pass an explicit array, while a call through IBrandingProvider may pass loose
				/// values.
				/// </summary>
				public abstract string getString(BrandingProvider p0, object[] p1);

				public abstract Image getImage(string p0);

				public abstract Image getDefaultSiteIcon();

				public abstract InputStream getAnimatedGif(string p0);

				public abstract ISpOfflineRegistryProvider getOfflineRegistryProvider();

				public abstract bool isShellExecuterDropped(string p0);

				public abstract List getUpdatesChoiceStrings();

				public abstract string getDefaultCloudUrl();

				public abstract string getCloudUrl(string p0);

				public abstract string getCloudFriendlyName(string p0);

				public abstract bool shouldCustomizeMicroBloggerDialog(IFeedItem p0);

				public abstract void customizeMicroBloggerDialog(MicroBloggerDialog p0);

				public abstract bool hasActivityStream(UserSelectionInfo p0);

				public abstract bool canPasteInternalItems(ViewItem p0, InternalDnDData[] p1);

				public abstract bool canPasteExternalItems(ViewItem p0, DnDFileProvider[] p1);

				/// <summary>
				/// Does no work. _initialized starts false, so the first initialize call will run
				/// onInit.
				/// </summary>
				public InitAdapter()
				{
				}

				/// <summary>
				/// Double-checked initialization. If two threads call this at once, both may pass
				/// the first check. One takes the lock, runs onInit and sets the flag. The other
				/// then enters the lock, sees true and returns, so onInit ran once.
				/// </summary>
				public void initialize()
				{
					// Fast path: once initialization has finished, later calls return without
					// taking the lock.
					if(_initialized) return;
					// Locks on the instance itself, so any other code that locks the same object
					// waits behind a running onInit.
					lock(this)
					{
						// Rechecked under the lock, because another thread may have finished
						// onInit between the first check and acquiring the lock.
						if(_initialized)
						{
							return;
						}
						// onInit must not call initialize on the same instance. The lock is
						// reentrant and the flag is still false at that point, so onInit would run
						// again.
						onInit();
						// Set only after onInit returns. If onInit throws, the lock statement
						// releases the monitor, the flag stays false, and the next initialize runs
						// onInit again.
						_initialized = true;
					}
				}
			}
		}

		/// <summary>
		/// Sharing sub-provider: support checks, operation names, dialogs and view models for
		/// sharing. Its texts come from getResource, keyed by the Resources constants below.
		/// </summary>
		public interface ISharingProvider
		{
			/// <summary>
			/// The three support checks take the whole selection as an array, so the answer covers
			/// all the chosen items together. supportsSharingDetails takes a single item.
			/// </summary>
			bool supportShare(ViewItem[] viarr);

			bool supportStopSharing(ViewItem[] viarr);

			bool supportStopExternalSharing(ViewItem[] viarr);

			bool supportsSharingDetails(ViewItem vi);

			string getShareItemsOperationName(ViewItem[] viarr);

			bool getSyncUIOnShareOperations();

			string getStopSharingOperationName(ViewItem[] viarr);

			SharingDetailsDialogViewModel createSharingDetailsViewModel(ViewItem vi);

			/// <summary>
			/// Takes the SWT Shell, the selected items and an IFileShareManager, and returns the
			/// dialog base type that share dialogs derive from.
			/// </summary>
			ShareDialogBase createShareDialog(Shell s, ViewItem[] viarr, IFileShareManager ifsm);

			/// <summary>
			/// Every Resources.getString overload ends here. The constant passes itself as the key,
			/// and the implementation maps it to text.
			/// </summary>
			string getResource(IResourceProvider.ISharingProvider.Resources irpispr);

			int getidType();

			ShareFilesDialogModel createShareFileDialogModel(IListEntry ile, string str, int i, AccessLevel al);

			string getStopSharingConfirmMessage(ViewItem[] viarr);

			bool isSharedItem(ViewItem vi);

			/// <summary>
			/// Java-style enum of sharing text keys. The static constructor creates 42 named
			/// constants with ordinals 0–41, then appends 31 more from extraKeys with ordinals
			/// 42–72, for 73 values in all.
			/// </summary>
			[System.Serializable]
			public sealed class Resources : java.lang.Enum
			{
				/// <summary>
				/// Assigned once in the static constructor and exposed through the PascalCase
				/// properties further down. The property names match the name strings, not these
				/// field names.
				/// </summary>
				internal static IResourceProvider.ISharingProvider.Resources sharingProviderNull;

				internal static IResourceProvider.ISharingProvider.Resources sharingDetailsMenu;

				internal static IResourceProvider.ISharingProvider.Resources shareMenu;

				internal static IResourceProvider.ISharingProvider.Resources shareFileRunTitle;

				internal static IResourceProvider.ISharingProvider.Resources shareFileRunContinue;

				internal static IResourceProvider.ISharingProvider.Resources shareFolderRunTitle;

				internal static IResourceProvider.ISharingProvider.Resources shareRunFailed;

				internal static IResourceProvider.ISharingProvider.Resources shareFileRunSingleItemSuccess;

				internal static IResourceProvider.ISharingProvider.Resources shareFileRunAllItems;

				internal static IResourceProvider.ISharingProvider.Resources shareFileRunNoItems;

				internal static IResourceProvider.ISharingProvider.Resources shareFileRunSomeItems;

				internal static IResourceProvider.ISharingProvider.Resources shareFolderRunSingleItemSuccess;

				internal static IResourceProvider.ISharingProvider.Resources shareFolderRunAllItems;

				internal static IResourceProvider.ISharingProvider.Resources shareFolderRunNoItems;

				internal static IResourceProvider.ISharingProvider.Resources shareFolderRunSomeItems;

				internal static IResourceProvider.ISharingProvider.Resources stopSharingMenu;

				internal static IResourceProvider.ISharingProvider.Resources stopSharingRunTitle;

				internal static IResourceProvider.ISharingProvider.Resources stopSharingRunContinue;

				internal static IResourceProvider.ISharingProvider.Resources stopSharingRunFailed;

				internal static IResourceProvider.ISharingProvider.Resources stopSharingRunSingleItemSuccess;

				internal static IResourceProvider.ISharingProvider.Resources stopSharingRunAllItems;

				internal static IResourceProvider.ISharingProvider.Resources stopSharingRunNoItems;

				internal static IResourceProvider.ISharingProvider.Resources stopSharingRunSomeItems;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingMenu;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFileRunContinue;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFileRunNotItems;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFileRunSomeItems;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFolderRunContinue;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFolderRunNotItems;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFolderRunSomeItems;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFileRunSingleItemSuccess;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFileRunAllItems;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFolderRunSingleItemSuccess;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFolderRunAllItems;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingRunFailed;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingRunTitle;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingTitle;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFileText;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFilesText;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFolderText;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingFoldersText;

				internal static IResourceProvider.ISharingProvider.Resources stopExternalSharingBalloonTitle;

				/// <summary>
				/// Holds the 42 named constants in ordinal order at first. At the end of the static
				/// constructor it is replaced by a 73-entry array that also holds the appended
				/// keys.
				/// </summary>
				private static IResourceProvider.ISharingProvider.Resources[] allValues;

				/// <summary>
				/// Text lookup takes two hops: the resource provider yields its sharing provider,
				/// and the overload that takes an ISharingProvider asks that provider for this key.
				/// </summary>
				public string getString(IResourceProvider prov)
				{
					return getString(prov.getSharingProvider());
				}

				/// <summary>
				/// Same lookup for callers that can only hand out a sharing provider and do not
				/// implement the full IResourceProvider.
				/// </summary>
				public string getString(IResourceProvider.ISharingProviderGetter getter)
				{
					return getString(getter.getSharingProvider());
				}

				private Resources(string str, int i)
					: base(str, i)
				{
					System.GC.KeepAlive(this);
				}

				/// <summary>
				/// Final hop shared by both overloads above. The constant passes itself to
				/// getResource, so the text depends on the provider passed in, not on the constant.
				/// </summary>
				public string getString(IResourceProvider.ISharingProvider prov)
				{
					return prov.getResource(this);
				}

				static Resources()
				{
					// Construction order sets ordinals, which must equal the __Enum values. For
					// example, "Share_FileRunTitle" is built fourth and gets ordinal 3, the value
					// of __Enum.Share_FileRunTitle.
					sharingProviderNull = new IResourceProvider.ISharingProvider.Resources("SharingProvider_Null", 0);
					sharingDetailsMenu = new IResourceProvider.ISharingProvider.Resources("SharingDetails_Menu", 1);
					shareMenu = new IResourceProvider.ISharingProvider.Resources("Share_Menu", 2);
					shareFileRunTitle = new IResourceProvider.ISharingProvider.Resources("Share_FileRunTitle", 3);
					shareFileRunContinue = new IResourceProvider.ISharingProvider.Resources("Share_FileRunContinue", 4);
					shareFolderRunTitle = new IResourceProvider.ISharingProvider.Resources("Share_FolderRunTitle", 5);
					shareRunFailed = new IResourceProvider.ISharingProvider.Resources("Share_RunFailed", 6);
					shareFileRunSingleItemSuccess = new IResourceProvider.ISharingProvider.Resources("Share_FileRunSingleItemSuccess", 7);
					shareFileRunAllItems = new IResourceProvider.ISharingProvider.Resources("Share_FileRunAllItems", 8);
					shareFileRunNoItems = new IResourceProvider.ISharingProvider.Resources("Share_FileRunNoItems", 9);
					shareFileRunSomeItems = new IResourceProvider.ISharingProvider.Resources("Share_FileRunSomeItems", 10);
					shareFolderRunSingleItemSuccess = new IResourceProvider.ISharingProvider.Resources("Share_FolderRunSingleItemSuccess", 11);
					shareFolderRunAllItems = new IResourceProvider.ISharingProvider.Resources("Share_FolderRunAllItems", 12);
					shareFolderRunNoItems = new IResourceProvider.ISharingProvider.Resources("Share_FolderRunNoItems", 13);
					shareFolderRunSomeItems = new IResourceProvider.ISharingProvider.Resources("Share_FolderRunSomeItems", 14);
					stopSharingMenu = new IResourceProvider.ISharingProvider.Resources("StopSharing_Menu", 15);
					stopSharingRunTitle = new IResourceProvider.ISharingProvider.Resources("StopSharing_RunTitle", 16);
					stopSharingRunContinue = new IResourceProvider.ISharingProvider.Resources("StopSharing_RunContinue", 17);
					stopSharingRunFailed = new IResourceProvider.ISharingProvider.Resources("StopSharing_RunFailed", 18);
					stopSharingRunSingleItemSuccess = new IResourceProvider.ISharingProvider.Resources("StopSharing_RunSingleItemSuccess", 19);
					stopSharingRunAllItems = new IResourceProvider.ISharingProvider.Resources("StopSharing_RunAllItems", 20);
					stopSharingRunNoItems = new IResourceProvider.ISharingProvider.Resources("StopSharing_RunNoItems", 21);
					stopSharingRunSomeItems = new IResourceProvider.ISharingProvider.Resources("StopSharing_RunSomeItems", 22);
					stopExternalSharingMenu = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_Menu", 23);
					stopExternalSharingFileRunContinue = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FileRunContinue", 24);
					stopExternalSharingFileRunNotItems = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FileRunNotItems", 25);
					stopExternalSharingFileRunSomeItems = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FileRunSomeItems", 26);
					stopExternalSharingFolderRunContinue = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FolderRunContinue", 27);
					stopExternalSharingFolderRunNotItems = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FolderRunNotItems", 28);
					stopExternalSharingFolderRunSomeItems = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FolderRunSomeItems", 29);
					stopExternalSharingFileRunSingleItemSuccess = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FileRunSingleItemSuccess", 30);
					stopExternalSharingFileRunAllItems = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FileRunAllItems", 31);
					stopExternalSharingFolderRunSingleItemSuccess = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FolderRunSingleItemSuccess", 32);
					stopExternalSharingFolderRunAllItems = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FolderRunAllItems", 33);
					stopExternalSharingRunFailed = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_RunFailed", 34);
					stopExternalSharingRunTitle = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_RunTitle", 35);
					stopExternalSharingTitle = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_Title", 36);
					stopExternalSharingFileText = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FileText", 37);
					stopExternalSharingFilesText = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FilesText", 38);
					stopExternalSharingFolderText = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FolderText", 39);
					stopExternalSharingFoldersText = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_FoldersText", 40);
					stopExternalSharingBalloonTitle = new IResourceProvider.ISharingProvider.Resources("StopExternalSharing_BalloonTitle", 41);
					// First table: the 42 named constants in ordinal order. The lines after this
					// extend it.
					allValues = new IResourceProvider.ISharingProvider.Resources[]
					{
						sharingProviderNull,
						sharingDetailsMenu,
						shareMenu,
						shareFileRunTitle,
						shareFileRunContinue,
						shareFolderRunTitle,
						shareRunFailed,
						shareFileRunSingleItemSuccess,
						shareFileRunAllItems,
						shareFileRunNoItems,
						shareFileRunSomeItems,
						shareFolderRunSingleItemSuccess,
						shareFolderRunAllItems,
						shareFolderRunNoItems,
						shareFolderRunSomeItems,
						stopSharingMenu,
						stopSharingRunTitle,
						stopSharingRunContinue,
						stopSharingRunFailed,
						stopSharingRunSingleItemSuccess,
						stopSharingRunAllItems,
						stopSharingRunNoItems,
						stopSharingRunSomeItems,
						stopExternalSharingMenu,
						stopExternalSharingFileRunContinue,
						stopExternalSharingFileRunNotItems,
						stopExternalSharingFileRunSomeItems,
						stopExternalSharingFolderRunContinue,
						stopExternalSharingFolderRunNotItems,
						stopExternalSharingFolderRunSomeItems,
						stopExternalSharingFileRunSingleItemSuccess,
						stopExternalSharingFileRunAllItems,
						stopExternalSharingFolderRunSingleItemSuccess,
						stopExternalSharingFolderRunAllItems,
						stopExternalSharingRunFailed,
						stopExternalSharingRunTitle,
						stopExternalSharingTitle,
						stopExternalSharingFileText,
						stopExternalSharingFilesText,
						stopExternalSharingFolderText,
						stopExternalSharingFoldersText,
						stopExternalSharingBalloonTitle
					};
					// The further keys, after the ones above.
					IResourceProvider.ISharingProvider.Resources[] all = new IResourceProvider.ISharingProvider.Resources[allValues.Length + extraKeys.Length];
					// Copies the 42 named references into the front of a new array of length 42 +
					// 31 = 73, leaving the tail free for the appended keys.
					System.Array.Copy(allValues, all, allValues.Length);
					// Creates one constant per extraKeys entry with ordinal 42 + k.
					// "ShareProgress" at k = 0 gets 42, and "REMOVE_SHARING_SUCCESS_SINGLE_FOLDER"
					// at k = 30 gets 72.
					for (int k = 0; k < extraKeys.Length; k++)
					{
						all[allValues.Length + k] = new IResourceProvider.ISharingProvider.Resources(extraKeys[k], allValues.Length + k);
					}
					// From here on values() returns all 73 constants.
					allValues = all;
				}

				/// <summary>
				/// A static field initializer runs before the static constructor body even though
				/// it appears later in the source, so the loop above sees this array filled.
				/// Entries get ordinals in list order, so inserting one in the middle shifts the
				/// ordinal of every entry after it.
				/// </summary>
				private static readonly string[] extraKeys = new string[] { "ShareProgress", "ShareProgressDoc", "ShareSuccess", "ShareSuccessDoc", "ShareError", "ShareErrorDoc", "OperationCanceled", "OperationCanceledDoc", "DoYouWantShareAnyway", "DoYouWantContinueAndShare", "Share_Confirmation_Title_Files", "Share_Confirmation_Title_Folders", "DIALOG_TITLE", "REMOVE_SHARING_TITLE", "REMOVE_SHARING_FORMAT", "REMOVE_SHARING_FORMAT_CANCEL", "REMOVE_SHARING_FORMAT_FILE", "REMOVE_SHARING_FORMAT_FOLDER", "REMOVE_SHARING_QUESTION_MULTY", "REMOVE_SHARING_QUESTION_MULTY_FOLDER", "REMOVE_SHARING_QUESTION_SINGLE", "REMOVE_SHARING_QUESTION_SINGLE_FOLDER", "REMOVE_SHARING_SUCCESS_MULTY", "REMOVE_SHARING_SUCCESS_MULTY_CANCELED_SINGLE", "REMOVE_SHARING_SUCCESS_MULTY_CANCELED_SINGLE_FOLDER", "REMOVE_SHARING_SUCCESS_MULTY_FAILURE_SINGLE", "REMOVE_SHARING_SUCCESS_MULTY_FAILURE_SINGLE_FOLDER", "REMOVE_SHARING_SUCCESS_MULTY_SKIPPED__SINGLE", "REMOVE_SHARING_SUCCESS_MULTY_SKIPPED__SINGLE_FOLDER", "REMOVE_SHARING_SUCCESS_SINGLE", "REMOVE_SHARING_SUCCESS_SINGLE_FOLDER" };

				/// <summary>
				/// Looks the constant up through valueOf each time and keeps no field for it. Each
				/// property below therefore repeats a name search on every access, and its string
				/// must match its extraKeys entry character for character.
				/// </summary>
				private static IResourceProvider.ISharingProvider.Resources extra(string name)
				{
					return valueOf(name);
				}

				/// <summary>
				/// Each appended key is reached only through a property like this one. The string
				/// must match the extraKeys entry exactly, including the double underscore in the
				/// REMOVE_SHARING_SUCCESS_MULTY_SKIPPED__SINGLE pair.
				/// </summary>
				public static IResourceProvider.ISharingProvider.Resources ShareProgress => extra("ShareProgress");

				public static IResourceProvider.ISharingProvider.Resources ShareProgressDoc => extra("ShareProgressDoc");

				public static IResourceProvider.ISharingProvider.Resources ShareSuccess => extra("ShareSuccess");

				public static IResourceProvider.ISharingProvider.Resources ShareSuccessDoc => extra("ShareSuccessDoc");

				public static IResourceProvider.ISharingProvider.Resources ShareError => extra("ShareError");

				public static IResourceProvider.ISharingProvider.Resources ShareErrorDoc => extra("ShareErrorDoc");

				public static IResourceProvider.ISharingProvider.Resources OperationCanceled => extra("OperationCanceled");

				public static IResourceProvider.ISharingProvider.Resources OperationCanceledDoc => extra("OperationCanceledDoc");

				public static IResourceProvider.ISharingProvider.Resources DoYouWantShareAnyway => extra("DoYouWantShareAnyway");

				public static IResourceProvider.ISharingProvider.Resources DoYouWantContinueAndShare => extra("DoYouWantContinueAndShare");

				public static IResourceProvider.ISharingProvider.Resources Share_Confirmation_Title_Files => extra("Share_Confirmation_Title_Files");

				public static IResourceProvider.ISharingProvider.Resources Share_Confirmation_Title_Folders => extra("Share_Confirmation_Title_Folders");

				public static IResourceProvider.ISharingProvider.Resources DIALOG_TITLE => extra("DIALOG_TITLE");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_TITLE => extra("REMOVE_SHARING_TITLE");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_FORMAT => extra("REMOVE_SHARING_FORMAT");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_FORMAT_CANCEL => extra("REMOVE_SHARING_FORMAT_CANCEL");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_FORMAT_FILE => extra("REMOVE_SHARING_FORMAT_FILE");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_FORMAT_FOLDER => extra("REMOVE_SHARING_FORMAT_FOLDER");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_QUESTION_MULTY => extra("REMOVE_SHARING_QUESTION_MULTY");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_QUESTION_MULTY_FOLDER => extra("REMOVE_SHARING_QUESTION_MULTY_FOLDER");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_QUESTION_SINGLE => extra("REMOVE_SHARING_QUESTION_SINGLE");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_QUESTION_SINGLE_FOLDER => extra("REMOVE_SHARING_QUESTION_SINGLE_FOLDER");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_MULTY => extra("REMOVE_SHARING_SUCCESS_MULTY");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_MULTY_CANCELED_SINGLE => extra("REMOVE_SHARING_SUCCESS_MULTY_CANCELED_SINGLE");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_MULTY_CANCELED_SINGLE_FOLDER => extra("REMOVE_SHARING_SUCCESS_MULTY_CANCELED_SINGLE_FOLDER");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_MULTY_FAILURE_SINGLE => extra("REMOVE_SHARING_SUCCESS_MULTY_FAILURE_SINGLE");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_MULTY_FAILURE_SINGLE_FOLDER => extra("REMOVE_SHARING_SUCCESS_MULTY_FAILURE_SINGLE_FOLDER");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_MULTY_SKIPPED__SINGLE => extra("REMOVE_SHARING_SUCCESS_MULTY_SKIPPED__SINGLE");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_MULTY_SKIPPED__SINGLE_FOLDER => extra("REMOVE_SHARING_SUCCESS_MULTY_SKIPPED__SINGLE_FOLDER");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_SINGLE => extra("REMOVE_SHARING_SUCCESS_SINGLE");

				public static IResourceProvider.ISharingProvider.Resources REMOVE_SHARING_SUCCESS_SINGLE_FOLDER => extra("REMOVE_SHARING_SUCCESS_SINGLE_FOLDER");

				/// <summary>
				/// Returns a copy of the 73-entry array, so callers can change their copy without
				/// affecting allValues.
				/// </summary>
				public static IResourceProvider.ISharingProvider.Resources[] values()
				{
					return (IResourceProvider.ISharingProvider.Resources[])allValues.Clone();
				}

				/// <summary>
				/// Resolves by the name string given to the constructor, such as "Share_Menu", not
				/// by a field name such as "shareMenu". java.lang.Enum.valueOf throws
				/// IllegalArgumentException when no constant has that name.
				/// </summary>
				public static IResourceProvider.ISharingProvider.Resources valueOf(string str)
				{
					return (IResourceProvider.ISharingProvider.Resources)java.lang.Enum.valueOf(ClassLiteral<IResourceProvider.ISharingProvider.Resources>.Value, str);
				}

				/// <summary>
				/// The 42 named constants are exposed through properties spelled like their name
				/// strings. Share_Menu, for example, returns the field shareMenu, whose name string
				/// is "Share_Menu".
				/// </summary>
				public static IResourceProvider.ISharingProvider.Resources SharingProvider_Null
				{
					get
					{
						return sharingProviderNull;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources SharingDetails_Menu
				{
					get
					{
						return sharingDetailsMenu;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_Menu
				{
					get
					{
						return shareMenu;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FileRunTitle
				{
					get
					{
						return shareFileRunTitle;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FileRunContinue
				{
					get
					{
						return shareFileRunContinue;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FolderRunTitle
				{
					get
					{
						return shareFolderRunTitle;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_RunFailed
				{
					get
					{
						return shareRunFailed;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FileRunSingleItemSuccess
				{
					get
					{
						return shareFileRunSingleItemSuccess;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FileRunAllItems
				{
					get
					{
						return shareFileRunAllItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FileRunNoItems
				{
					get
					{
						return shareFileRunNoItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FileRunSomeItems
				{
					get
					{
						return shareFileRunSomeItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FolderRunSingleItemSuccess
				{
					get
					{
						return shareFolderRunSingleItemSuccess;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FolderRunAllItems
				{
					get
					{
						return shareFolderRunAllItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FolderRunNoItems
				{
					get
					{
						return shareFolderRunNoItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources Share_FolderRunSomeItems
				{
					get
					{
						return shareFolderRunSomeItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopSharing_Menu
				{
					get
					{
						return stopSharingMenu;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopSharing_RunTitle
				{
					get
					{
						return stopSharingRunTitle;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopSharing_RunContinue
				{
					get
					{
						return stopSharingRunContinue;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopSharing_RunFailed
				{
					get
					{
						return stopSharingRunFailed;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopSharing_RunSingleItemSuccess
				{
					get
					{
						return stopSharingRunSingleItemSuccess;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopSharing_RunAllItems
				{
					get
					{
						return stopSharingRunAllItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopSharing_RunNoItems
				{
					get
					{
						return stopSharingRunNoItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopSharing_RunSomeItems
				{
					get
					{
						return stopSharingRunSomeItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_Menu
				{
					get
					{
						return stopExternalSharingMenu;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FileRunContinue
				{
					get
					{
						return stopExternalSharingFileRunContinue;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FileRunNotItems
				{
					get
					{
						return stopExternalSharingFileRunNotItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FileRunSomeItems
				{
					get
					{
						return stopExternalSharingFileRunSomeItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FolderRunContinue
				{
					get
					{
						return stopExternalSharingFolderRunContinue;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FolderRunNotItems
				{
					get
					{
						return stopExternalSharingFolderRunNotItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FolderRunSomeItems
				{
					get
					{
						return stopExternalSharingFolderRunSomeItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FileRunSingleItemSuccess
				{
					get
					{
						return stopExternalSharingFileRunSingleItemSuccess;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FileRunAllItems
				{
					get
					{
						return stopExternalSharingFileRunAllItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FolderRunSingleItemSuccess
				{
					get
					{
						return stopExternalSharingFolderRunSingleItemSuccess;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FolderRunAllItems
				{
					get
					{
						return stopExternalSharingFolderRunAllItems;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_RunFailed
				{
					get
					{
						return stopExternalSharingRunFailed;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_RunTitle
				{
					get
					{
						return stopExternalSharingRunTitle;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_Title
				{
					get
					{
						return stopExternalSharingTitle;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FileText
				{
					get
					{
						return stopExternalSharingFileText;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FilesText
				{
					get
					{
						return stopExternalSharingFilesText;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FolderText
				{
					get
					{
						return stopExternalSharingFolderText;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_FoldersText
				{
					get
					{
						return stopExternalSharingFoldersText;
					}
				}

				public static IResourceProvider.ISharingProvider.Resources StopExternalSharing_BalloonTitle
				{
					get
					{
						return stopExternalSharingBalloonTitle;
					}
				}

				/// <summary>
				/// Integer mirror covering ordinals 0–41 only. The constants appended from
				/// extraKeys, ordinals 42–72, have no member here, so a switch over __Enum cannot
				/// name them.
				/// </summary>
				[System.Serializable]
				public enum __Enum
				{
					SharingProvider_Null = 0,
					SharingDetails_Menu = 1,
					Share_Menu = 2,
					Share_FileRunTitle = 3,
					Share_FileRunContinue = 4,
					Share_FolderRunTitle = 5,
					Share_RunFailed = 6,
					Share_FileRunSingleItemSuccess = 7,
					Share_FileRunAllItems = 8,
					Share_FileRunNoItems = 9,
					Share_FileRunSomeItems = 10,
					Share_FolderRunSingleItemSuccess = 11,
					Share_FolderRunAllItems = 12,
					Share_FolderRunNoItems = 13,
					Share_FolderRunSomeItems = 14,
					StopSharing_Menu = 15,
					StopSharing_RunTitle = 16,
					StopSharing_RunContinue = 17,
					StopSharing_RunFailed = 18,
					StopSharing_RunSingleItemSuccess = 19,
					StopSharing_RunAllItems = 20,
					StopSharing_RunNoItems = 21,
					StopSharing_RunSomeItems = 22,
					StopExternalSharing_Menu = 23,
					StopExternalSharing_FileRunContinue = 24,
					StopExternalSharing_FileRunNotItems = 25,
					StopExternalSharing_FileRunSomeItems = 26,
					StopExternalSharing_FolderRunContinue = 27,
					StopExternalSharing_FolderRunNotItems = 28,
					StopExternalSharing_FolderRunSomeItems = 29,
					StopExternalSharing_FileRunSingleItemSuccess = 30,
					StopExternalSharing_FileRunAllItems = 31,
					StopExternalSharing_FolderRunSingleItemSuccess = 32,
					StopExternalSharing_FolderRunAllItems = 33,
					StopExternalSharing_RunFailed = 34,
					StopExternalSharing_RunTitle = 35,
					StopExternalSharing_Title = 36,
					StopExternalSharing_FileText = 37,
					StopExternalSharing_FilesText = 38,
					StopExternalSharing_FolderText = 39,
					StopExternalSharing_FoldersText = 40,
					StopExternalSharing_BalloonTitle = 41
				}
			}
		}

		/// <summary>
		/// Social sub-provider: breadcrumb images, people-search keywords and operators,
		/// business-card layout and link handling, and user-profile images and labels.
		/// </summary>
		public interface ISocialProvider
		{
			Image getBreadcrumbsFilesImage();

			string getString(SocialProvider sp);

			string getActivityParamsControlIconTooltip(string str);

			Image getImage(string str);

			/// <summary>
			/// Takes the profile card, a Point and an SWT Shell and returns a CardOperation.
			/// </summary>
			CardOperation getAddColleagueOperation(BaseProfileCard bpc, Point p, Shell s);

			/// <summary>
			/// Returns a raw java.util.Map, so callers cast keys and values themselves. The search
			/// provider's getSearchKeywordsMap does the same.
			/// </summary>
			Map getPeopleSearchKeywordsMap();

			ISearchOperator[] getPeopleSearchOperators();

			/// <summary>
			/// Returns a stream rather than a parsed layout, so the caller reads the bytes itself.
			/// </summary>
			InputStream getBizcardLayout();

			Image getBreadcrumbsCommunitiesImage();

			Image getBreadcrumbsUpdatesImage();

			Image getBreadcrumbsProfilesImage();

			/// <summary>
			/// Receives the link as a string plus an untyped object, so the implementation must
			/// cast that object itself.
			/// </summary>
			void handleBizcardLinkClick(string str, object obj);

			string getJobTitleAndDepartment(UserSelectionInfo usi);

			StyledText getMicroBloggerStyledText(Composite c, int i);

			Image getExternalUserImageIfNeeded(UserProfile2 up);

			Image getIntegratedTitleImage(UserProfile2 up);
		}

		/// <summary>
		/// Search sub-provider: locations for navigation data, site and library icons, crumb
		/// formats, progress-bar texts, and keyword maps.
		/// </summary>
		public interface ISearchProvider
		{
			ContentNode[] getLocations(INavigationData ind);

			Image getSiteIcon(SiteItem si);

			Image getLibraryIcon(ContentLibrary cl, ImgType it);

			string getCrumbFormat(ContentNode cn);

			string getSiteProgressBarText();

			string getLibraryProgressBarText();

			/// <summary>
			/// Keyed by both the QueryManager and the ContentLibrary, so each library can get a
			/// different keyword map.
			/// </summary>
			Map getSearchKeywordsMap(QueryManager qm, ContentLibrary cl);
		}

		/// <summary>
		/// Single-method interface that lets an object which only hands out a sharing provider be
		/// passed to Resources.getString.
		/// </summary>
		public interface ISharingProviderGetter
		{
			IResourceProvider.ISharingProvider getSharingProvider();
		}

		/// <summary>
		/// Sync sub-provider, obtained per site configuration through getSyncProvider. It lists,
		/// adds or updates, and removes content links, and reports an offline flag.
		/// </summary>
		public interface ISyncProvider
		{
			void removeLink(string str);

			/// <summary>
			/// Takes a ContentLink and returns a ContentLink.
			/// </summary>
			ContentLink updateOrAddServerConfig(ContentLink cl);

			ContentLink[] getUserLinks();

			bool isOffline();
		}

		/// <summary>
		/// Obtained per table column through getUserProvider. It maps a ViewItem to a UserInfo.
		/// </summary>
		public interface UserInfoProvider
		{
			UserInfo getUserInfo(ViewItem vi);
		}

		/// <summary>
		/// Static class repeating the interface's two constants. The values here and in the
		/// interface must be kept equal by hand.
		/// </summary>
		public static class __Fields
		{
			public const string TAB_HAS_UPDATES = "Tab.Has.Updates";

			public const string NO_PERSON = "NoPerson";
		}
	}
}
