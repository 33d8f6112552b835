namespace com.daltedor.sharepoint.sidebar.operations
{
	using IKVM.Attributes;

	using System;

	using StringBuilder = java.lang.StringBuilder;
	using Throwable = java.lang.Throwable;
	using Logger = java.util.logging.Logger;

	using InputDialog = org.eclipse.jface.dialogs.InputDialog;
	using Window = org.eclipse.jface.window.Window;

	using Folder = com.daltedor.contentlibrary.Folder;
	using DocumentSetItem = com.daltedor.sharepoint.view.DocumentSetItem;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using OperationBase = com.daltedor.common.OperationBase;
	using ContentType = com.daltedor.contentlibrary.ContentType;
	using ContentNode = com.daltedor.contentlibrary.ContentNode;
	using ContentLibraryException = com.daltedor.contentlibrary.ContentLibraryException;
	using CallerID = ikvm.@internal.CallerID;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
	using NavigationContent = com.daltedor.sharepoint.sidebar.model.NavigationContent;
	using NavigationFailedException = com.daltedor.sharepoint.sidebar.model.NavigationFailedException;
	using Office365GroupViewItem = com.daltedor.sharepoint.view.Office365GroupViewItem;
	using IFavorite = com.daltedor.sharepoint.sidebar.favorites.IFavorite;
	using PropertiesTabContainer = com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer;
	using PropertyMessages = com.daltedor.sharepoint.sidebar.properties.PropertyMessages;
	using UploadNavigateOperation = com.daltedor.sharepoint.sidebar.operations.navigation.UploadNavigateOperation;
	using ResourceProvider = com.daltedor.sharepoint.sidebar.extensions.ResourceProvider;
	using SharepointTableExplorer = com.daltedor.sharepoint.sidebar.controls.SharepointTableExplorer;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using ExceptionUtils = com.daltedor.utils.ExceptionUtils;


	/// <summary>
	/// Creates new folder under target folder with provided name
	/// </summary>
	public partial class CreateFolderOperation : SidebarOperation
	{
		[LineNumberTable(new byte[]{159, 131, 103, 26})]
		static CreateFolderOperation()
		{
			// getCallerID is called here, so it runs before Log is assigned.
			Log = Logger.getLogger(ikvm.@internal.ClassLiteral<CreateFolderOperation>.Value.getName(), getCallerID());
		}

		private static Logger Log;

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal com.daltedor.contentlibrary.ContentType _contentType
		{
			[HideFromJava]
			get
			{
				// _contentType and _folderContentType are the same value.
				return _folderContentType;
			}

			[HideFromJava]
			private set
			{
				_folderContentType = value;
			}

		}

		protected internal ViewItem _target;

		internal ContentType _folderContentType;

		protected internal string _folderName;

		protected internal com.daltedor.contentlibrary.Folder _newFolder;

		private bool _retry;

		private static CallerID callerID;

		/// <summary>
		/// Create new folder under the provided folder with the specified content type.
		/// User will be prompted for folder name.
		/// </summary>
		/// <param name="contentType">
		///            can be null to specify that default folder should be created. </param>
		[LineNumberTable(new byte[]{159, 129, 130, 110})]
		public CreateFolderOperation(SideBarViewPart sidebar, ViewItem target, ContentType contentType) : this(sidebar, target, contentType, true, null)
		{
		}

		/// <summary>
		/// Create new folder under the provided folder with the specified name and content type.
		/// User will not be prompted for folder name.
		/// </summary>
		/// <param name="contentType">
		///            can be null to specify that default folder should be created. </param>
		[LineNumberTable(new byte[]{159, 128, 162, 111})]
		public CreateFolderOperation(SideBarViewPart sidebar, ViewItem target, ContentType contentType, string folderName) : this(sidebar, target, contentType, true, folderName)
		{
		}

		/// <summary>
		/// The flag says whether the UI is disabled while the folder is created; a group target is
		/// turned into a full view item first.
		/// </summary>
		protected internal CreateFolderOperation(SideBarViewPart sidebar, BaseViewItem target, ContentType contentType, bool disableUI, string folderName) : base(SideBarMessages.CreateNew, sidebar, 8, disableUI)
		{
			_target = target == null ? null : toViewItem(target);
			_folderContentType = contentType;
			_folderName = folderName;
		}

		/// <summary>
		/// Use for group files.
		/// Creates view item as contain in the group we need library and site properties,for group file
		/// we have just group view item which doesn't contain those properties.
		/// </summary>
		[LineNumberTable(new byte[]{159, 124, 130, 108, 109, 142, 111, 159, 5, 99, 191, 7})]
		private static ViewItem toViewItem(BaseViewItem target)
		{
			// Group items lack library and site properties, so a full ViewItem is built from the
			// favorite's site URL.
			if (target is Office365GroupViewItem)
			{
				IFavorite favorite = ((Office365GroupViewItem)target).getFavorite();
				ISiteConfiguration site = SiteHelper.resolveFullUrlConfiguration(favorite.getSiteUrl(), true);
				ContentNode contentNode;
				try
				{
					contentNode = NavigationContent.createViewItemWithContentNode(favorite, site, null).getContentNode();
					return ViewItem.createViewItem(contentNode, UserProfileHelper.getSocialServerConfiguration());
				}
				catch (NavigationFailedException e)
				{
					// On navigation failure the error is only logged, and the plain cast below is
					// used instead.
					Log.severe(new StringBuilder("Error Creating ViewItem :").append(e.getMessage()).toString());
				}
			}
			return (ViewItem)target;
		}

		/// <returns> InputDialog the CreateFolderOperation uses to get the folder name. </returns>
		[LineNumberTable(new byte[]{159, 114, 130, 123})]
		protected internal virtual InputDialog createFolderNameInput()
		{
			// Document set content types get their own prompt text.
			string message = !DocumentSetItem.isDocumentSetContentType(_folderContentType) ? SideBarMessages.FolderName : SideBarMessages.DocumentSetName;

			// Name validation follows the rules of the target's site.
			return _sidebar.getInputNameDialog(message, ResourceProvider.instance(_sidebar).getFolderNameValidator(_target.getSite()));
		}

		/// <summary>
		/// Create a new Folder in the library represented by the target. </summary>
		/// <param name="target"> the library in which to create the Folder object </param>
		/// <returns> the new Folder object </returns>
		[LineNumberTable(135)]
		protected internal virtual Folder createNewFolder(Folder target)
		{
			// _folderContentType may be null, in which case a default folder is requested.
			return target.createFolder(_folderName, _folderContentType, null);
		}

		/// <summary>
		/// Overridden to enable sub-classes to differently create an equal folder. </summary>
		/// <returns> CreateFolderOperation </returns>
		[LineNumberTable(166)]
		protected internal virtual CreateFolderOperation recreate()
		{
			// This uses the three-argument constructor, so _folderName is null and onUIStart shows
			// the name dialog again.
			return new CreateFolderOperation(_sidebar, _target, _folderContentType);
		}

		[LineNumberTable(new byte[]{159, 118, 162, 209, 114, 104, 105, 99, 141})]
		protected internal override bool onUIStart()
		{
			// The dialog appears only when no name was supplied. The constructor that takes
			// folderName skips it.
			if (_folderName == null && _target != null)
			{
				((SharepointTableExplorer)_sidebar.getSharepointExplorer()).setFocus();
				InputDialog inDialog = createFolderNameInput();

				// If the dialog is cancelled, the operation does not start.
				if (inDialog.open() != Window.OK)
					return false;
				_folderName = inDialog.getValue();
			}
			// An empty name also stops the operation, even after the dialog returned OK.
			if (JTextUtil.hasText(_folderName) && base.onUIStart())
				return true;

			return false;
		}

		[Throws(new string[]{"java.lang.Throwable"})]
		[LineNumberTable(new byte[]{159, 112, 66, 103, 115, 125})]
		protected internal override void run()
		{
			base.run();
			_target.getLibrary().getFieldsDefinition(true); //updates content type fields cache in case it was updated
			// The content node of _target must be a Folder. Any other node type fails here and is
			// reported by onUIError.
			_newFolder = createNewFolder((Folder)_target.getContentNode());
		}

		[LineNumberTable(new byte[]{159, 111, 162, 103, 115, 105, 127, 8})]
		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			// The view item is built from the target so it carries the target's library and site
			// context.
			com.daltedor.sharepoint.view.ViewItem item = _target.createViewItem(_newFolder);
			// show properties if required fields are empty
			if (item.hasEmptyRequiredFields())
			{
				// The properties form opens so the user can fill required fields before working
				// with the folder.
				_sidebar.openPropertiesForm(PropertiesTabContainer.PropertiesMode.PropertiesDocUpload, item.asArray(), new object[] {java.lang.Boolean.valueOf(true)});
			}
		}

		/// <summary>
		/// Reports the failure and marks the operation for retry when the folder name can be corrected. </summary>
		[LineNumberTable(new byte[]{159, 107, 66, 103, 140, 116, 127, 7, 141, 
			123, 127, 7, 141, 110, 127, 12, 142, 120, 191, 15, 159, 23, 112})]
		protected internal override void onUIError(Exception error)
		{
			string error_message = SideBarMessages.FailedToCreateNewFolder;
			// With no exception message, only the generic failure text is shown and no retry is
			// scheduled.
			if (Throwable.instancehelper_getMessage(error) != null)
			{
				if (ResourceProvider.instance(_target).doesFolderAlreadyExist(error))
				{
					error_message += " " + SideBarMessages.ExistingFolder;
					// A duplicate name is worth retrying, so the user is asked for another name.
					_retry = true;
				}
				else if (ExceptionUtils.getStatusCode(error) == 400
					 || ExceptionUtils.getStatusCode(error) == 500)
				{
					// A 400 or 500 status is taken to mean the name was too long. Like a duplicate
					// name, it sets _retry so onGetNextOperation prompts for a new name.
					error_message += JTextUtil.CRLF + PropertyMessages.FolderNameTooLong;
					_retry = true;
				}
				else if (ExceptionUtils.getStatusCode(error) == 403)
				{
					error_message += JTextUtil.CRLF + SideBarMessages.AccessDenyMessage;
				}
				else if (ExceptionUtils.getStatusCode(error) == 404)
				{
					var folderNotFoundMessage = ResourceProvider.instance(_target).createFolderNotFoundMessage(_target);
					// If the provider gives no not-found text, the access-denied text is shown
					// instead. Neither 403 nor 404 sets a retry.
					error_message += JTextUtil.CRLF + (folderNotFoundMessage ?? SideBarMessages.AccessDenyMessage);
				}
				else
					error_message += (!(error is ContentLibraryException) ? " " : JTextUtil.CRLF)
							+ Throwable.instancehelper_getMessage(error);
			}
			// This shows every failure. Any other error has its own message appended, on a new
			// line for ContentLibraryException and after a space otherwise.
			_sidebar.informOnFailure(null, error_message);
		}

		[LineNumberTable(new byte[]{159, 100, 162, 105, 106})]
		protected internal override OperationBase onGetNextOperation()
		{
			// A retry replaces this operation with a fresh one that prompts again. Otherwise the
			// next step navigates to the new folder.
			if (_retry)
			{
				return recreate();
			}
			else
			{
				return new UploadNavigateOperation.FromNew(_sidebar, _target, _newFolder);
			}
		}

		internal static CallerID getCallerID()
		{
			// This is created lazily on first call and reused afterwards.
			if (callerID == null)
				callerID = new LoggerCallerID();
			return callerID;
		}

		private sealed class LoggerCallerID : CallerID
		{
			internal LoggerCallerID()
			{
			}
		}
	}
}
