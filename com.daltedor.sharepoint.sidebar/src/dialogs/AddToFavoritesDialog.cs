/*
 * Shows a modal JFace dialog in which the user names a favorite and sets its follow, subfolder,
 * offline and Outlook rules folder options, then writes those choices back into the favorite when
 * OK is pressed. The constructor derives the initial flags from the mode and the favorite.
 * createDialogArea builds only the sections whose configuration and favorite conditions hold, and
 * createButtonBar sets the first OK enablement. The nested listener classes copy widget choices
 * into fields and call updateOutlookRulesUI and validateOkButton, which keep control enablement
 * and the OK button consistent. On OK, buttonPressed runs outlookRulesOnOkValidate, which can
 * create, attach or stop an Outlook folder, before it applies the follow and offline settings and
 * starts offline sync; a static hook shared by all instances runs after open, and a background
 * ResolveFavoriteJob builds the metadata rows when no library was available.
 */
using System;
using java.util;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.syncOffline;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.view;
using com.daltedor.usagelogs;
using com.daltedor.utils;
using org.eclipse.core.runtime;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.jface.dialogs;

namespace com.daltedor.sharepoint.sidebar.dialogs
{

	/// <summary>
	/// Dialog for adding location to favourites
	/// 
	/// Note:Ok button callback only updates the favorite.Actual adding is performed by callee after returning from method
	/// </summary>
	public class AddToFavoritesDialog : org.eclipse.jface.dialogs.Dialog 
	{
		/// <summary>
		/// Selects how the constructor seeds the follow flags and how the title, shell text and
		/// folder lookup are prepared. The constructor's switch handles only Add, AddFromOffline,
		/// Edit and Resolve; AddFromLink, ResolveMyLink, dwq and dwr match no case, so both follow
		/// flags keep their default false. Only Edit keeps the stored title and gets the edit shell
		/// title, only Add and AddFromOffline append the view and tags to the suggested name, and
		/// only Add skips the lookup of an already linked rules folder.
		/// </summary>
		public enum FavoriteDialogMode
		{
			Add,
			AddFromOffline,
			Edit,
			Resolve,
			AddFromLink,
			ResolveMyLink,
			dwq,
			dwr
		}

		/// <summary>
		/// Created in the static constructor and used only by ResolveFavoriteJob to log resolve
		/// failures.
		/// </summary>
		private static readonly Logger Log;
		/// <summary>
		/// Static, so one hook is shared by every instance of the dialog; it is replaced through
		/// setHook and, when set, is called shortly after each open.
		/// </summary>
		private static IAddToFavoritesDialogHook dialogHook;
		/// <summary>
		/// Changed in place on OK: the title, resolved state, follow settings, offline flags and
		/// sync metadata are all written to this object.
		/// </summary>
		private readonly IFavorite _favorite;
		private readonly LibraryView _libView;
		private readonly ITerm[] _tags;
		private Text _favoriteTitle;
		/// <summary>
		/// Mirrors the follow checkbox. On OK it is passed to follow() whenever the mode is not
		/// Edit or it differs from the favorite's current follow state.
		/// </summary>
		private bool _followFavorite;
		/// <summary>
		/// Mirrors the subfolders checkbox; the constructor forces it false when subfolder
		/// following is disabled, and FollowSelectionListener recomputes it when following is
		/// turned back on.
		/// </summary>
		private bool _followSubFolders;
		private FavoriteDialogMode _mode;
		private bool _disableSubFoldersFollowing;
		private Button _followSubFoldersButton;
		private bool _gotoHook;
		private SideBarViewPart _sidebar;
		/// <summary>
		/// True only in AddFromOffline mode; it forces the offline checkbox on and disabled.
		/// </summary>
		private bool _addFromOffline;
		/// <summary>
		/// Current offline choice. It stays false when the offline group is not built, and OK
		/// passes it to setOffline in every case.
		/// </summary>
		private bool _offlineSelected;
		private Button _btnOffline;
		private Group _outlookRulesGroup;
		/// <summary>
		/// Current state of the rules checkbox; OK compares it with _outlookRulesInitialState to
		/// choose between connecting a folder, warning about a first connection, or stopping an
		/// existing one.
		/// </summary>
		private bool _outlookRulesSelected;
		/// <summary>
		/// Rules state when the section was built. It also decides which radio button starts
		/// selected.
		/// </summary>
		private bool _outlookRulesInitialState;
		private bool _newFolderSelected;
		/// <summary>
		/// Entry and store ids of the folder to attach. They are seeded from the connector lookup
		/// in the constructor and replaced by the browse dialog; OK attaches only when the entry id
		/// is non-null.
		/// </summary>
		private string _newFolderEntryId;
		private string _newFolderStoreId;
		private Button _btnOutlookRules;
		private Button _btnNewFolder;
		private Button _btnAttachFolder;
		private Text _txtBxOutlookFolderName;
		private Text _txtBxAttachOutlookFolderName;
		private Button _btnBrowseForFolder;
		private Label _metadataHead;
		private Label _metadataFieldLabel;
		private FieldDefinition _metadataField;
		private DropDownCombo _metadataValue;
		private bool _showSyncMessage;
		/// <summary>
		/// Gates writing the sync metadata name and value on OK. initOutlookMetadataSection and a
		/// user choice in the combo both set it true, and it is also passed to
		/// attachOutlookRulesFolder.
		/// </summary>
		private bool _metadataValueSelected;
		/// <summary>
		/// Shows a wait cursor over the rules area while ResolveFavoriteJob runs; the job's finally
		/// block resumes it.
		/// </summary>
		private readonly CursorSuspender _cursosHandler;

		/// <summary>
		/// Only reads state here, because no widgets exist until createDialogArea runs. The mode
		/// decides the initial follow and subfolder flags, which the checkboxes later display.
		/// </summary>
		public AddToFavoritesDialog(SideBarViewPart sb, IFavorite favorite, LibraryView libView, ITerm[] tags, Shell shell, FavoriteDialogMode mode, bool disableSubFoldersFollowing)
			: base(shell)
		{
			_cursosHandler = new CursorSuspender();
			_mode = mode;
			_favorite = favorite;
			// The connector returns the entry id at index 0 and the store id at index 1; both
			// fields stay null when the array has no elements.
			string[] folderIds = ExtensionsHelper.getOutlookConnector().getOutlookRuleFolderEntryIdByUrl(_favorite.getFullUrl());
			_newFolderEntryId = JColl.hasElements(folderIds) ? folderIds[0] : null;
			_newFolderStoreId = JColl.hasElements(folderIds) ? folderIds[1] : null;
			_showSyncMessage = true;
			_metadataValueSelected = false;
			// An empty entry id becomes null so that the attach branch on OK, which tests for
			// null, is skipped instead of attaching with an empty id.
			if (JTextUtil.IsNullOrEmpty(_newFolderEntryId))
			{
				_newFolderEntryId = null;
			}
			_libView = libView;
			_tags = tags;
			_disableSubFoldersFollowing = disableSubFoldersFollowing;
			_sidebar = sb;
			switch (_mode)
			{
				case FavoriteDialogMode.Add:
				case FavoriteDialogMode.AddFromOffline:
					if (_mode == FavoriteDialogMode.AddFromOffline)
					{
						_addFromOffline = true;
					}
					// New favorites start followed according to Favorite.followed, and subfolder
					// following is on by default only for Library-type favorites.
					_followFavorite = Favorite.followed(_favorite);
					_followSubFolders = _favorite.getType() == IFavorite.FavoriteType.Library;
					break;
				case FavoriteDialogMode.Edit:
					_followFavorite = _favorite.isFollow();
					_followSubFolders = _favorite.ifFollowSubFolders();
					break;
				case FavoriteDialogMode.Resolve:
					// Resolve mode turns both on, and createDialogArea always shows the follow
					// group in this mode so the user can change them.
					_followFavorite = true;
					_followSubFolders = true;
					break;
			}
			// Applied after every mode, so disableSubFoldersFollowing wins; for example, Resolve
			// with the flag true ends with following on and subfolders off.
			_followSubFolders = _followSubFolders && !disableSubFoldersFollowing;
		}

		/// <summary>
		/// When a hook is set, its call is queued on the UI thread with a delay argument of 100
		/// before base.open() enters the modal loop, so the hook runs while the dialog is showing
		/// and can act on it.
		/// </summary>
		public override int open()
		{
			if (dialogHook != null)
			{
				JUIUtil.asyncExec(100L, new DialogOpenHookRunnable(this));
			}
			return base.open();
		}

		/// <summary>
		/// Shows an information box when the flag is set and then returns it, so a caller that gets
		/// true knows the user has already been told.
		/// </summary>
		public virtual bool getGotoHook()
		{
			if (_gotoHook)
			{
				JUIUtil.openInformationMessageBox(DialogMessages.AddToFavoritesDialogFreeFollowNotAllowedTitle, DialogMessages.AddToFavoritesDialogFreeFollowNotAllowedText, getShell());
			}
			return _gotoHook;
		}

		/// <summary>
		/// Counts the followed favorites in the provisioned list and allows a new follow only while
		/// that count is below the configured maximum. Example: with a limit of 10, nine followed
		/// favorites return true, while ten show the error naming 10 and return false. A limit of 0
		/// always refuses.
		/// </summary>
		public static bool checkFollowLimit(Shell shell)
		{
			IConfigurationProvider configurationProvider = ExtensionsHelper.getConfigurationProvider();
			ProvisionedFavoriteList favoriteList = configurationProvider.getFavoriteList();
			com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration socialConfiguration = configurationProvider.getSocialConfiguration();
			int followCount = 0;
			Iterator iterator = favoriteList.getFavorites().iterator();
			while (iterator.hasNext())
			{
				IFavorite favorite = (IFavorite)iterator.next();
				if (favorite.isFollow())
				{
					followCount++;
				}
			}
			int followAllowed = socialConfiguration.getNumFollowAllowed();
			if (followCount < followAllowed)
			{
				return true;
			}
			JUIUtil.openErrorMessageBox(DialogMessages.FollowLocationFailed, JTextUtil.format(DialogMessages.FollowLocationExceededLimitation, new object[]
			{
				java.lang.Integer.valueOf(followAllowed)
			}), shell);
			return false;
		}

		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			// Only Edit mode gets the edit title; every other mode uses the add title.
			string text = _mode == FavoriteDialogMode.Edit ? DialogMessages.EditFavoritesDialogTitle : DialogMessages.AddToFavoritesDialogTitle;
			newShell.setText(text);
			newShell.setImage(null);
		}

		protected internal override void setShellStyle(int style)
		{
			// The requested style is ignored; the dialog is APPLICATION_MODAL with DIALOG_TRIM
			// (title, close box and border), so it is modal, has no resize frame and has no
			// min/max buttons.
			base.setShellStyle(SWT.DIALOG_TRIM | SWT.APPLICATION_MODAL);
		}

		/// <summary>
		/// Builds a two-column grid with the name and location rows, followed by the follow,
		/// offline and rules groups, each only when its condition holds. The offline group is built
		/// before the rules group because the rules traversal listeners fall back to the name field
		/// when _btnOffline is null.
		/// </summary>
		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			composite.setLayout(new org.eclipse.swt.layout.GridLayout(2, false));
			Label label = new Label(composite, SWT.NONE);
			label.setText(DialogMessages.AddToFavoritesDialogName);
			org.eclipse.swt.layout.GridData gridData = new org.eclipse.swt.layout.GridData();
			gridData.horizontalIndent = JUIUtil.scale(10);
			label.setLayoutData(gridData);
			_favoriteTitle = new Text(composite, SWT.SINGLE | SWT.BORDER);
			_favoriteTitle.addModifyListener(new FavoriteTitleModifyListener(this));
			string text = _favorite.getTitle();
			// Outside Edit mode the stored title is replaced by a name built from the last two
			// breadcrumbs, and in the two Add modes the formatted view and tags are appended.
			if (_mode != FavoriteDialogMode.Edit)
			{
				text = createSuggestedName();
				if ((_mode == FavoriteDialogMode.Add || _mode == FavoriteDialogMode.AddFromOffline))
				{
					text = new java.lang.StringBuilder().append(text).append(SideBarViewPart.FormatUtils.formatViewAndTags(_libView, _tags, false, true)).toString();
				}
			}
			_favoriteTitle.setText(text);
			org.eclipse.swt.layout.GridData layoutData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
			layoutData.widthHint = JUIUtil.scale(300);
			_favoriteTitle.setLayoutData(layoutData);
			// Focus plus full selection lets the user type over the suggested name at once.
			_favoriteTitle.forceFocus();
			_favoriteTitle.selectAll();
			// Read-only favorites cannot be renamed; the follow and offline checkboxes apply the
			// same rule.
			_favoriteTitle.setEnabled(!_favorite.isReadOnly());
			label = new Label(composite, SWT.NONE);
			label.setText(DialogMessages.AddToFavoritesDialogLocation);
			label.setLayoutData(gridData);
			Text locationText = new Text(composite, SWT.SINGLE | SWT.BORDER);
			locationText.setText(this._favorite.getFullUrl());
			// The location is shown for reference only and cannot be edited.
			locationText.setEnabled(false);
			layoutData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
			layoutData.widthHint = JUIUtil.scale(300);
			locationText.setLayoutData(layoutData);
			// The follow group appears only for favorites that Favorite.followed accepts or in
			// Resolve mode; otherwise _followFavorite keeps its constructor value and there is no
			// checkbox to change it.
			if (Favorite.followed(_favorite) || _mode == FavoriteDialogMode.Resolve)
			{
				addFollowing(composite);
			}
			// Needs both the global offline switch and support for this particular favorite.
			if (OfflineSyncConfiguration.EnableOfflineSync.isTrue() && OfflineSyncOperation.isEnabled(_favorite))
			{
				this.addOffline(composite);
			}
			// The rules group needs the embedded window and the drop folders setting, plus either
			// an existing Outlook sync or a favorite type that accepts uploads.
			if (JUIUtil.EMBEDDED_WINDOW && SidebarConfiguration.OutlookDropFolders.isTrue() && 
				(_favorite.getSyncWithOutlook() || _favorite.getType().canUpload(this._favorite)))
			{
				this.addOutlookRules(composite);
			}
			return composite;
		}

		/// <summary>
		/// The OK button exists only after base.createButtonBar, so validateOkButton calls made
		/// while the dialog area was built did nothing. This call sets the first enablement now
		/// that getButton(0) is available.
		/// </summary>
		protected internal override Control createButtonBar(Composite parent)
		{
			Control buttonBar = base.createButtonBar(parent);
			updateOutlookRulesUI();
			return buttonBar;
		}

		/// <summary>
		/// Builds the rules checkbox, the new-folder and attach-folder radios with their fields and
		/// browse button, and the optional metadata rows, then wires listeners and fills values.
		/// The order of the final calls matters: the metadata widgets must exist before listeners
		/// are attached, and initOutlookRulesUI must fill the fields before updateOutlookRulesUI
		/// derives enablement from them.
		/// </summary>
		private void addOutlookRules(Composite composite)
		{
			string[] folderNames = ExtensionsHelper.getOutlookConnector().getOutlookRuleFolderNameByUrl(_favorite.getFullUrl());
			// Rules count as on when the connector already has a folder name for this URL or the
			// favorite is already synced; both the current and the initial state start from this
			// value.
			bool rulesSelected = JColl.hasElements(folderNames) || _favorite.getSyncWithOutlook();
			_outlookRulesSelected = rulesSelected;
			_outlookRulesInitialState = rulesSelected;
			TightContainer container = new TightContainer(composite, SWT.NONE);
			container.setHorizontalSpacing(JUIUtil.scale(5));
			container.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true, 3, 8));
			_outlookRulesGroup = new Group(container, SWT.NONE);
			GridData groupData = new GridData(SWT.FILL, SWT.FILL, true, true, 3, 8);
			groupData.verticalIndent = JUIUtil.scale(10);
			_outlookRulesGroup.setLayoutData(groupData);
			GridLayout layout = new GridLayout(2, false);
			layout.horizontalSpacing = JUIUtil.scale(17);
			_outlookRulesGroup.setLayout(layout);
			_outlookRulesGroup.setText(DialogMessages.AddToFavoritesDialogOutlookRules);

			_btnOutlookRules = new Button(_outlookRulesGroup, SWT.CHECK);
			GridData layoutData = new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1);
			_btnOutlookRules.setLayoutData(layoutData);
			_btnOutlookRules.setText(DialogMessages.AddToFavoritesDialogOutlookRulesText);
			_btnOutlookRules.setToolTipText(DialogMessages.AddToFavoritesDialogOutlookRulesCheckBoxCommentText);
			JUIUtil.setAccessibleInfo(_btnOutlookRules, null, null);
			JUIUtil.setAccessibleRole(composite, 1);

			_btnNewFolder = new Button(_outlookRulesGroup, SWT.RADIO);
			layoutData = new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1);
			layoutData.verticalIndent = JUIUtil.scale(5);
			layoutData.horizontalIndent = JUIUtil.scale(5);
			_btnNewFolder.setLayoutData(layoutData);
			_btnNewFolder.setText(DialogMessages.AddToFavoritesDialogOutlookRulesNewText);
			_btnNewFolder.setToolTipText(JTextUtil.format(DialogMessages.AddToFavoritesDialogOutlookRulesCommentText, new object[]
			{
				ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getShortProductName()
			}));
			JUIUtil.setAccessibleInfo(_btnNewFolder, null, null);

			_txtBxOutlookFolderName = new Text(_outlookRulesGroup, SWT.SINGLE | SWT.BORDER);
			layoutData = new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1);
			layoutData.widthHint = JUIUtil.scale(300);
			layoutData.horizontalIndent = JUIUtil.scale(10);
			_txtBxOutlookFolderName.setLayoutData(layoutData);
			_txtBxOutlookFolderName.addModifyListener(new OutlookFolderNameModifyListener(this));

			Label newFolderComment = new Label(_outlookRulesGroup, SWT.WRAP);
			newFolderComment.setText(JTextUtil.format(DialogMessages.AddToFavoritesDialogOutlookRulesCommentText, new object[]
			{
				ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getShortProductName()
			}));
			newFolderComment.setForeground(JUIUtil.getGrayTextColor());
			JUIUtil.setCssClassName(newFolderComment, "Comment");
			newFolderComment.setLayoutData(layoutData);

			_btnAttachFolder = new Button(_outlookRulesGroup, SWT.RADIO);
			layoutData = new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1);
			layoutData.verticalIndent = JUIUtil.scale(5);
			layoutData.horizontalIndent = JUIUtil.scale(5);
			_btnAttachFolder.setLayoutData(layoutData);
			_btnAttachFolder.setText(DialogMessages.AddToFavoritesDialogOutlookRulesAttachText);
			_btnAttachFolder.setToolTipText(JTextUtil.format(DialogMessages.AddToFavoritesDialogOutlookRulesAttachCommentText, new object[]
			{
				ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getShortProductName()
			}));
			JUIUtil.setAccessibleInfo(_btnAttachFolder, null, null);

			// Read-only: the attach name is filled only from an already linked folder or from the
			// browse dialog.
			_txtBxAttachOutlookFolderName = new Text(_outlookRulesGroup, SWT.SINGLE | SWT.READ_ONLY | SWT.BORDER);
			layoutData = new GridData(SWT.FILL, SWT.FILL, true, true, 1, 1);
			layoutData.horizontalIndent = JUIUtil.scale(10);
			_txtBxAttachOutlookFolderName.setLayoutData(layoutData);
			_txtBxAttachOutlookFolderName.setEditable(false);

			_btnBrowseForFolder = new Button(_outlookRulesGroup, SWT.PUSH);
			layoutData = new GridData(SWT.FILL, SWT.FILL, false, true, 1, 1);
			layoutData.widthHint = JUIUtil.scale(25);
			_btnBrowseForFolder.setLayoutData(layoutData);
			_btnBrowseForFolder.setText(DialogMessages.AddToFavoritesOutlookFoldersBrowse);
			_btnBrowseForFolder.setToolTipText(DialogMessages.AddToFavoritesOutlookFoldersBrowseToolTip);
			JUIUtil.setAccessibleInfo(_btnBrowseForFolder, null, null);

			Label attachComment = new Label(_outlookRulesGroup, SWT.WRAP);
			attachComment.setText(JTextUtil.format(DialogMessages.AddToFavoritesDialogOutlookRulesAttachCommentText, new object[]
			{
				ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getShortProductName()
			}));
			attachComment.setForeground(JUIUtil.getGrayTextColor());
			JUIUtil.setCssClassName(attachComment, "Comment");
			layoutData = new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1);
			layoutData.horizontalIndent = JUIUtil.scale(10);
			attachComment.setLayoutData(layoutData);
			attachComment.pack();

			// Uses the sidebar's current library. When none is available and the field cannot be
			// resolved, this schedules ResolveFavoriteJob to build the metadata rows later.
			addOutlookMetadataSection(_sidebar.getCurrentDocumentLibrary());
			setOutlookRulesBehavior();
			setOutlookRulesTraversalRules();
			initOutlookRulesUI();
			updateOutlookRulesUI();
		}

		/// <summary>
		/// Derives enablement from the checkbox and radios: the radios need rules on, and each text
		/// field and the browse button need rules on plus their own radio. Returns at once when the
		/// rules group was never built. The metadata widgets may be null, so each is checked before
		/// use, and the method ends by revalidating OK.
		/// </summary>
		private void updateOutlookRulesUI()
		{
			if (this._btnOutlookRules == null)
			{
				return;
			}
			bool outlookRules = this._btnOutlookRules.getSelection();
			bool newFolder = this._btnNewFolder.getSelection();
			bool attachFolder = this._btnAttachFolder.getSelection();
			this._btnNewFolder.setEnabled(outlookRules);
			this._btnAttachFolder.setEnabled(outlookRules);
			this._txtBxOutlookFolderName.setEnabled(outlookRules && newFolder);
			this._txtBxAttachOutlookFolderName.setEnabled(outlookRules && attachFolder);
			this._btnBrowseForFolder.setEnabled(outlookRules && attachFolder);
			Label metadataHead = this._metadataHead;
			if (metadataHead != null)
			{
				metadataHead.setEnabled(outlookRules);
			}
			Label metadataFieldLabel = this._metadataFieldLabel;
			if (metadataFieldLabel != null)
			{
				metadataFieldLabel.setEnabled(outlookRules);
			}
			DropDownCombo metadataValue = this._metadataValue;
			if (metadataValue != null)
			{
				metadataValue.setEnabled(outlookRules);
			}
			validateOkButton();
		}

		/// <summary>
		/// Button id 0 is the JFace OK button, so before the button bar exists this does nothing.
		/// An empty name disables OK. While rules are checked, so does an empty new-folder name, an
		/// empty attach name, or a metadata combo with no selected index. Example: rules on, New
		/// folder selected with the name "Reports", and a combo returning -1 leave OK disabled
		/// until a value is picked.
		/// </summary>
		private void validateOkButton()
		{
			if (this.getButton(0) != null)
			{
				int okEnabled = 1;
				if (this._favoriteTitle.getText().Length == 0)
				{
					okEnabled = 0;
				}
				if (this._btnOutlookRules != null && this._btnOutlookRules.getSelection())
				{
					if (this._btnNewFolder.getSelection() && this._txtBxOutlookFolderName.getText().Length == 0)
					{
						okEnabled = 0;
					}
					else
					{
						if (this._btnAttachFolder.getSelection() && this._txtBxAttachOutlookFolderName.getText().Length == 0)
						{
							okEnabled = 0;
						}
						else
						{
							if (this._metadataValue != null && this._metadataValue.getSelectionIndex() == -1)
							{
								okEnabled = 0;
							}
						}
					}
				}
				this.getButton(0).setEnabled(okEnabled != 0);
			}
		}

		/// <summary>
		/// Fills the header, the field label (ellipsized at a scaled width of 150) and the combo
		/// values. The stored value is restored only when its stored field name is null or names
		/// this field, so a value saved for another field is dropped. The value is marked as
		/// selected, so OK writes the combo text even if the user never touches it.
		/// </summary>
		private void initOutlookMetadataSection(ContentLibrary curLib)
		{
			this._metadataHead.setText(DialogMessages.AddToFavoritesDialogFieldHeader);
			string displayName = this._metadataField.getDisplayName();
			this._metadataFieldLabel.setText(displayName);
			AutoEllipsisListener.addAutoEllipsis(this._metadataFieldLabel, displayName);
			((GridData)this._metadataFieldLabel.getLayoutData()).widthHint = JUIUtil.scale(150);
			this._metadataValue.removeAll();
			string[] fieldValues = getFieldValues(this._metadataField);
			for (int i = 0; i < fieldValues.Length; i++)
			{
				string str = fieldValues[i];
				// Null and empty values are skipped, which also drops the empty entries that a
				// configured list such as "A;;B" produces.
				if (str != null && str.Length != 0)
				{
					this._metadataValue.add(str);
				}
			}
			string text = this._favorite.getSyncMetadataFieldValue();
			if (text != null)
			{
				string fieldName = this._favorite.getSyncMetadataFieldName();
				if (fieldName != null && !this._metadataField.hasName(fieldName))
				{
					text = null;
				}
			}
			this._metadataValue.setText(JTextUtil.nullToEmpty(text));
			// Values over 20 characters get a tooltip with the full text.
			this._metadataValue.setToolTipText((text != null && text.Length > 20) ? text : null);
			this._metadataValueSelected = true;
			((GridData)this._metadataValue.getLayoutData()).widthHint = JUIUtil.scale(150);
		}

		/// <summary>
		/// Walks the term tree depth first, parent before children, and adds each term available
		/// for tagging by its label or by its path. Children are visited even when their parent is
		/// not taggable, and a null or empty array ends the recursion.
		/// </summary>
		private void fillTermLabels(java.util.ArrayList list, bool usePath, ICustomTerm[] terms)
		{
			if (JColl.isNullOrEmpty(terms))
			{
				return;
			}
			foreach (ICustomTerm value in terms)
			{
				if (((ITerm)value).isAvailableForTagging())
				{
					list.add(!usePath ? ((ITerm)value).getLabel() : ((ITerm)value).getPath());
				}
				fillTermLabels(list, usePath, value.getChildren());
			}
		}

		/// <summary>
		/// A configured value list wins over the field itself and is split on semicolons, so
		/// "High;Low" gives ["High", "Low"]. Otherwise choice fields give their choices (lookup
		/// fields converted first), taxonomy fields give their sorted term labels or paths, and any
		/// other type gives an empty array.
		/// </summary>
		private string[] getFieldValues(FieldDefinition field)
		{
			if (SidebarConfiguration.OutlookRulesMetadataValues.notEmpty())
			{
				return java.lang.String.instancehelper_split(SidebarConfiguration.OutlookRulesMetadataValues.getValue(), ";");
			}
			if (field is ChoiceFieldDefinition)
			{
				object[] choices = ((ChoiceFieldDefinition)field).getChoices(false);
				if (field is LookupFieldDefinition)
				{
					return LookupChoicePropertyUIItem.convertValuesInternally(choices, (LookupFieldDefinition)field);
				}
				return (string[])choices;
			}
			else
			{
				if (field is TaxonomyFieldDefinition)
				{
					ICustomTermSet icustomTermSet = (ICustomTermSet)((TaxonomyFieldDefinition)field).getTermSet();
					java.util.ArrayList arrayList = new java.util.ArrayList();
					ICustomTerm icustomTerm = icustomTermSet.getRootTerm();
					fillTermLabels(arrayList, ((TaxonomyFieldDefinition)field).isPathRendered(), new ICustomTerm[]
					{
						icustomTerm
					});
					JColl.sort(arrayList);
					return (string[])arrayList.toArray(new string[0]);
				}
				return new string[0];
			}
		}

		/// <summary>
		/// Kept separate so that ResolveFavoriteJob can attach the listener after it builds the
		/// rows late.
		/// </summary>
		private void setOutlookMetadataBehavior()
		{
			this._metadataValue.addSelectionListener(new MetadataValueSelectionListener(this));
		}

		/// <summary>
		/// Returns false without creating widgets when no metadata field is configured, when the
		/// configured column names resolve to nothing in curLib, or when the field type is
		/// unsupported. Only when curLib is null does it also start the background resolve. The
		/// resolve job calls back with a non-null library, so it cannot schedule itself again. On
		/// success it adds a header row and a label plus read-only combo row inside the rules
		/// group.
		/// </summary>
		private bool addOutlookMetadataSection(com.daltedor.contentlibrary.ContentLibrary curLib)
		{
			if (SidebarConfiguration.OutlookRulesMetadataField.isEmpty())
			{
				return false;
			}
			// The setting is split and trimmed into candidate column names, and the helper picks
			// the matching field definition for this library.
			this._metadataField = SharepointServices.getFieldDefinitionForColumn(curLib, JTextUtil.splitAndTrim(SidebarConfiguration.OutlookRulesMetadataField.getValue(), ",|;"));
			if (this._metadataField == null || !this.isFieldTypeSupported(this._metadataField.getFieldType(), this._metadataField))
			{
				if (curLib == null)
				{
					this.resolveOutlookRulesUI();
				}
				return false;
			}
			Composite composite = new Composite(this._outlookRulesGroup, SWT.NONE);
			org.eclipse.swt.layout.GridData layoutData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true, 2, 2);
			layoutData.horizontalIndent = JUIUtil.scale(5);
			composite.setLayoutData(layoutData);
			composite.setLayout(new org.eclipse.swt.layout.GridLayout(2, false));
			this._metadataHead = new Label(composite, SWT.NONE);
			layoutData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true, 2, 1);
			layoutData.verticalIndent = JUIUtil.scale(5);
			this._metadataHead.setLayoutData(layoutData);
			this._metadataFieldLabel = (Label)JUIUtil.setBoldFont(new Label(composite, SWT.NONE));
			layoutData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true, 1, 1);
			layoutData.horizontalIndent = JUIUtil.scale(5);
			this._metadataFieldLabel.setLayoutData(layoutData);
			this._metadataValue = new DropDownCombo(composite, SWT.READ_ONLY | SWT.BORDER);
			this._metadataValue.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true, 1, 1));
			return true;
		}

		/// <summary>
		/// Attach is preselected when rules were already on, and New folder otherwise. SWT sends no
		/// selection event for setSelection, so the listeners just added do not fire here.
		/// </summary>
		private void setOutlookRulesBehavior()
		{
			this._btnNewFolder.addSelectionListener(new NewFolderSelectionListener(this));
			this._btnAttachFolder.addSelectionListener(new AttachFolderSelectionListener(this));
			if (this._outlookRulesInitialState)
			{
				this._btnAttachFolder.setSelection(true);
			}
			else
			{
				this._btnNewFolder.setSelection(true);
			}
			this._btnOutlookRules.addSelectionListener(new OutlookRulesSelectionListener(this));
			this._btnBrowseForFolder.addSelectionListener(new BrowseForFolderListener(this));
			this._txtBxAttachOutlookFolderName.addModifyListener(new AttachFolderNameModifyListener(this));
			if (this._metadataValue != null)
			{
				this.setOutlookMetadataBehavior();
			}
		}

		/// <summary>
		/// Sets a custom Tab order for the rules area; the first listener goes on the offline
		/// checkbox if it exists, otherwise on the name field.
		/// </summary>
		private void setOutlookRulesTraversalRules()
		{
			((Control)JTextUtil.valOrDefault(this._btnOffline, this._favoriteTitle)).addTraverseListener(new FirstControlTraverseListener(this));
			this._btnOutlookRules.addTraverseListener(new OutlookRulesTraverseListener(this));
			this._btnNewFolder.addTraverseListener(new NewFolderTraverseListener(this));
			this._txtBxOutlookFolderName.addTraverseListener(new OutlookFolderNameTraverseListener(this));
			this._btnAttachFolder.addTraverseListener(new AttachFolderTraverseListener(this));
			this._txtBxAttachOutlookFolderName.addTraverseListener(new AttachFolderNameTraverseListener(this));
		}

		/// <summary>
		/// Outside Add mode the connector is asked for the linked folder: index 0 holds its name
		/// and index 1 its full name, which becomes the tooltip. The new-folder field gets that
		/// name or, when nothing is linked, the suggested name with each splitter occurrence
		/// replaced by " - ". The metadata rows are filled only when they were built.
		/// </summary>
		private void initOutlookRulesUI()
		{
			string[] folderInfo = (this._mode == FavoriteDialogMode.Add) ? new string[0] : ExtensionsHelper.getOutlookConnector().getOutlookRuleFolderNameByUrl(this._favorite.getFullUrl());
			bool hasFolder = JColl.hasElements(folderInfo);
			this._btnOutlookRules.setEnabled(true);
			this._btnOutlookRules.setSelection(this._outlookRulesSelected);
			this._showSyncMessage = !this._outlookRulesSelected;
			if (hasFolder)
			{
				this._txtBxAttachOutlookFolderName.setText(folderInfo[0]);
				this._txtBxAttachOutlookFolderName.setToolTipText(folderInfo[1]);
			}
			if (!hasFolder)
			{
				folderInfo = new string[]
				{
					this.createSuggestedName().Replace(Favorite.splitter(), " - ")
				};
			}
			this._txtBxOutlookFolderName.setText(folderInfo[0]);
			if (this._metadataHead != null)
			{
				this.initOutlookMetadataSection(this._sidebar.getCurrentDocumentLibrary());
			}
		}

		/// <summary>
		/// The supported types are choice, multiple choice, yes/no, lookup, custom taxonomy, and
		/// single-line text only when a fixed value list is configured.
		/// </summary>
		private bool isFieldTypeSupported(FieldTypeEnum type, FieldDefinition field)
		{
			return type == FieldTypeEnum.Choice || type == FieldTypeEnum.MultipleChoice || type == FieldTypeEnum.YesNo || type == FieldTypeEnum.Lookup || (type == FieldTypeEnum.TaxonomyFieldType && ((TaxonomyFieldDefinition)field).isCustom()) || (type == FieldTypeEnum.SingleString && SidebarConfiguration.OutlookRulesMetadataValues.notEmpty());
		}

		/// <summary>
		/// Disables the rules group and shows a wait cursor over its parent, then resolves the
		/// favorite in the background; InitMetadataRunnable re-enables the group.
		/// </summary>
		private void resolveOutlookRulesUI()
		{
			this._cursosHandler.add(this._outlookRulesGroup.getParent());
			this._cursosHandler.waitCursor();
			this._outlookRulesGroup.setEnabled(false);
			new ResolveFavoriteJob(this).schedule();
		}

		/// <summary>
		/// Runs on OK before the follow and offline settings, and returning false keeps the dialog
		/// open. It writes sync metadata, asks for confirmations and performs the connector
		/// actions, so a true result means these have already happened. buttonPressed sets the
		/// title and resolved state before this runs, so they stand even when false is returned.
		/// </summary>
		private bool outlookRulesOnOkValidate()
		{
			// Only when rules are checked and the metadata rows exist: a non-empty value stores
			// both field name and value, and an empty one clears both.
			if (this._outlookRulesSelected && this._metadataFieldLabel != null)
			{
				string text = this._metadataValue.getText();
				if (this._metadataValueSelected)
				{
					if (JTextUtil.notEmpty(text))
					{
						this._favorite.setSyncMetadataFieldName(this._metadataField.getName());
						this._favorite.setSyncMetadataFieldValue(text);
					}
					else
					{
						this._favorite.setSyncMetadataFieldName(null);
						this._favorite.setSyncMetadataFieldValue(null);
					}
				}
			}
			if (this._outlookRulesSelected)
			{
				bool scheduled = SidebarConfiguration.DropFolderEnableScheduler.isTrue();
				// The warning appears only when rules are turned on for the first time and either
				// the scheduler or the UseExchangeSynchonizer setting is enabled. With the
				// scheduler, the message names the configured start and end times; otherwise the
				// hang warning is used.
				if (!this._outlookRulesInitialState && (scheduled || SidebarConfiguration.UseExchangeSynchonizer.isTrue()))
				{
					string title = scheduled ? DialogMessages.AddToFavoritesDialogWarnTitleLater : DialogMessages.AddToFavoritesDialogWarnTitle;
					string warning = scheduled ? JTextUtil.format(DialogMessages.AddToFavoritesDialogWarnLater, new object[]
					{
						Utils.timeToCurrentTimeFormat(SidebarConfiguration.DropFolderSrheduleStartTime.getValue()),
						Utils.timeToCurrentTimeFormat(SidebarConfiguration.DropFolderScheduleEndTime.getValue())
					}) : DialogMessages.AddToFavoritesDialogWarnHang;
					string message = new java.lang.StringBuilder(java.lang.String.valueOf(warning)).append("\n\n").append(DialogMessages.AddToFavoritesDialogAskContinue).toString();
					Shell shell = this.getShell();
					int answer = JUIUtil.openQuestionMessageBox(title, message, shell, !scheduled, false);
					// Any answer other than Yes cancels OK.
					if (answer != SWT.YES)
					{
						return false;
					}
				}
				// New folder creates the folder through the connector after the name checks;
				// Attach links the chosen existing folder by its store and entry id.
				if (this._btnNewFolder.getSelection())
				{
					string folderName = this._txtBxOutlookFolderName.getText();
					// A name already linked to a different location is refused outright. A folder
					// that merely exists with that name asks for confirmation, and No
					// cancels.
					if (ExtensionsHelper.getOutlookConnector().isOutlookFolderNameTaken(folderName, this._favorite.getFullUrl()))
					{
						JUIUtil.openErrorMessageBox(DialogMessages.AddToFavoritesOutlookFolderAlreadyExistTitle, JTextUtil.format(DialogMessages.AddToFavoritesOutlookFolderNameTakenMessage, new object[]
						{
							folderName
						}), this.getShell());
						return false;
					}
					if (ExtensionsHelper.getOutlookConnector().isOutlookFolderExist(folderName))
					{
						int answer = JUIUtil.openQuestionMessageBox(DialogMessages.AddToFavoritesOutlookFolderAlreadyExistTitle, JTextUtil.format(DialogMessages.AddToFavoritesOutlookFolderAlreadyExistMessage, new object[]
						{
							JTextUtil.nullToEmpty(this._txtBxOutlookFolderName.getText())
						}), this.getShell());
						if (answer == SWT.NO)
						{
							return false;
						}
					}
					ExtensionsHelper.getOutlookConnector().createOutlookRulesFolder(folderName, this._favorite.getFullUrl(), this._favorite.getTitle(), false);
				}
				else
				{
					// When no entry id is known, because nothing is linked and nothing was
					// browsed, the attach step is skipped and OK still succeeds.
					if (this._btnAttachFolder.getSelection() && this._newFolderEntryId != null)
					{
						ExtensionsHelper.getOutlookConnector().attachOutlookRulesFolder(this._newFolderStoreId, this._newFolderEntryId, this._favorite.getFullUrl(), this._favorite.getTitle(), this._metadataValueSelected);
					}
				}
			}
			else
			{
				// Rules were on and are now off. When findByLocation returns a different favorite
				// for the same URL, the user must confirm first, and No cancels. After that the
				// stored metadata is cleared and the connector stops following the rules folder
				// for this URL.
				if (this._outlookRulesInitialState && !this._outlookRulesSelected)
				{
					IFavorite favorite = ExtensionsHelper.getConfigurationProvider().getFavoriteList().findByLocation(this._favorite.getFullUrl());
					if (favorite != null && !this._favorite.isSameFavorite(favorite))
					{
						int answer = JUIUtil.openQuestionMessageBox(DialogMessages.AddToFavoritesOutlookFolderFollowStopTitle, DialogMessages.AddToFavoritesOutlookFolderFollowStopMessage, this.getShell());
						if (answer == SWT.NO)
						{
							return false;
						}
					}
					this._favorite.setSyncMetadataFieldName(null);
					this._favorite.setSyncMetadataFieldValue(null);
					ExtensionsHelper.getOutlookConnector().stopFollowingOutlookRuleFolder(this._favorite.getFullUrl());
				}
			}
			this.trackRulesUsage();
			return true;
		}

		/// <summary>
		/// Records a usage event only when rules went from off to on. The event notes non-cached
		/// mode, whether an existing folder was attached, whether a metadata value was set, and
		/// whether the scheduler is on.
		/// </summary>
		private void trackRulesUsage()
		{
			if (!this._outlookRulesInitialState && this._outlookRulesSelected)
			{
				ConnectOutlookFolder connectOutlookFolder = new ConnectOutlookFolder();
				connectOutlookFolder.NonCachedMode = SidebarConfiguration.UseExchangeSynchonizer.isTrue();
				connectOutlookFolder.ExistingFolder = this._btnAttachFolder.getSelection();
				connectOutlookFolder.MetadataValue = (this._metadataValue != null && JTextUtil.notEmpty(this._metadataValue.getText()));
				connectOutlookFolder.ScheduledTask = SidebarConfiguration.DropFolderEnableScheduler.isTrue();
				MixpanelGate.Track(connectOutlookFolder);
			}
		}

		/// <summary>
		/// Splits the breadcrumbs with Favorite.splitter() and joins the last two, so crumbs
		/// "Site", "Docs", "Reports" give joinCrumbs("Docs", "Reports"). With no breadcrumbs or
		/// fewer than two, the title is returned.
		/// </summary>
		private string createSuggestedName()
		{
			string text = _favorite.getBreadCrumbs();
			if (JTextUtil.notEmpty(text))
			{
				string[] crumbs = java.lang.String.instancehelper_split(text, Favorite.splitter());
				if (crumbs.Length >= 2)
				{
					string last = crumbs[crumbs.Length - 1];
					string beforeLast = crumbs[crumbs.Length - 2];
					return Favorite.joinCrumbs(beforeLast, last);
				}
			}
			return _favorite.getTitle();
		}

		static AddToFavoritesDialog()
		{
			Log = Logger.getLogger(typeof(AddToFavoritesDialog).FullName);
		}

		/// <summary>
		/// Builds the follow checkbox and the subfolder checkbox. The subfolder box starts checked
		/// only when both flags are true, and it is disabled when following is off or subfolder
		/// following is disabled for this dialog.
		/// </summary>
		private void addFollowing(Composite composite)
		{
			Group group = new Group(composite, SWT.NONE);
			GridData layoutData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true, 2, 1);
			layoutData.verticalIndent = JUIUtil.scale(10);
			group.setLayoutData(layoutData);
			GridLayout layout = new org.eclipse.swt.layout.GridLayout(2, false);
			layout.horizontalSpacing = JUIUtil.scale(17);
			group.setLayout(layout);
			group.setText(DialogMessages.FollowDocumentUpdates);
			Button button = new Button(group, SWT.CHECK);
			button.setSelection(this._followFavorite);
			button.setEnabled(!this._favorite.isReadOnly());
			// Lists other than document libraries get the list wording; a null list type uses the
			// library wording.
			string followTypeText = this._favorite.getListType() != null && this._favorite.getListType() != ContentLibraryListType.DocumentLibrary ? SideBarMessages.FollowListUpdates : SideBarMessages.FollowLibraryUpdates;
			button.setText(followTypeText);
			button.addSelectionListener(new FollowSelectionListener(this, button));
			this._followSubFoldersButton = new Button(group, SWT.CHECK);
			GridData layoutData2 = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
			this._followSubFoldersButton.setLayoutData(layoutData2);
			this._followSubFoldersButton.setSelection((this._followSubFolders && this._followFavorite) ? true : false);
			this._followSubFoldersButton.setText(DialogMessages.FollowSubFolders);
			this._followSubFoldersButton.setEnabled(!this._favorite.isReadOnly());
			this._followSubFoldersButton.addSelectionListener(new FollowSubFoldersSelectionListener(this));
			if (this._disableSubFoldersFollowing || !this._followFavorite)
			{
				this._followSubFoldersButton.setEnabled(false);
			}
		}

		/// <summary>
		/// The checkbox starts on when the favorite is marked offline, is already offline, or comes
		/// from offline mode. In the last two cases, and for read-only favorites, it is disabled so
		/// the choice cannot be undone here.
		/// </summary>
		private void addOffline(Composite composite)
		{
			Group group = new Group(composite, SWT.NONE);
			GridData layoutData = new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1);
			layoutData.verticalIndent = JUIUtil.scale(10);
			group.setLayoutData(layoutData);
			GridLayout layout = new GridLayout(1, false);
			layout.horizontalSpacing = JUIUtil.scale(17);
			group.setLayout(layout);
			group.setText(DialogMessages.AddToFavoritesDialogOffline);
			_btnOffline = new Button(group, SWT.CHECK);
			_offlineSelected = _favorite.getOffline() || _favorite.isOffline() || _addFromOffline;
			_btnOffline.setSelection(_offlineSelected);
			_btnOffline.setEnabled(!_favorite.isReadOnly() && !_favorite.isOffline() && !_addFromOffline);
			_btnOffline.setText(DialogMessages.AddToFavoritesDialogOfflineText);
			_btnOffline.addSelectionListener(new OfflineSelectionListener(this));
			Label comment = new Label(group, SWT.NONE);
			comment.setText(DialogMessages.AddToFavoritesDialogOfflineCommentText);
			comment.setForeground(JUIUtil.getGrayTextColor());
			JUIUtil.setCssClassName(comment, "Comment");
		}

		/// <summary>
		/// Replaces the shared hook and returns the previous one so a caller can restore it;
		/// passing null stops open from scheduling hook calls.
		/// </summary>
		public static IAddToFavoritesDialogHook setHook(IAddToFavoritesDialogHook newHook)
		{
			IAddToFavoritesDialogHook result = dialogHook;
			dialogHook = newHook;
			return result;
		}

		/// <summary>
		/// For OK (id 0) this writes the dialog's state into the favorite before base.buttonPressed
		/// closes the dialog, and any early return leaves the dialog open. Other buttons go
		/// straight to the base handler.
		/// </summary>
		protected internal override void buttonPressed(int buttonId)
		{
			if (buttonId == 0)
			{
				_favorite.setResolved();
				_favorite.setTitle(_favoriteTitle.getText());
				if (!outlookRulesOnOkValidate())
				{
					return;
				}
				// Follow settings are applied in every mode except Edit. In Edit they are applied
				// only when the follow state changes, or when the subfolder option changes on a
				// followed favorite. Example: an edited favorite is followed with subfolders and
				// the user unchecks subfolders; the condition holds, no limit check is needed, and
				// follow(true, false) runs.
				if (_mode != FavoriteDialogMode.Edit || _favorite.isFollow() != _followFavorite || (_favorite.isFollow() && _favorite.ifFollowSubFolders() != _followSubFolders))
				{
					bool canFollow = true;
					// The limit is checked only when following is newly turned on, and a refusal
					// keeps the dialog open.
					if (_followFavorite && !_favorite.isFollow() && !checkFollowLimit(getShell()))
					{
						canFollow = false;
					}
					if (!canFollow)
					{
						return;
					}
					_favorite.follow(_followFavorite, _followSubFolders);
				}
				_favorite.setOffline(_offlineSelected);
				// The user decision flag is the inverse of the choice, so unchecking offline
				// records that decision.
				_favorite.setOfflineUserDecision(!_offlineSelected);
				// Offline sync starts only when the favorite is now marked offline, is not yet
				// offline, and is initialized. If the sidebar is showing the same URL, that
				// current location is synced; otherwise the folder is looked up with no cache
				// refresh.
				if (_favorite.getOffline() && !_favorite.isOffline() && _favorite.isInitialized(true))
				{
					ViewItem currentLocation = _sidebar.getCurrentLocation();
					if (currentLocation != null && _favorite.getFullUrl().Equals(currentLocation.getAccessUrl()))
					{
						_sidebar.syncToOffline(currentLocation);
					}
					else
					{
						_sidebar.syncToOffline(SiteHelper.getFolder(_favorite, UserProfileHelper.CacheRefreshLevel.None));
					}
				}
			}
			base.buttonPressed(buttonId);
		}

		/// <summary>
		/// Exposes the protected JFace setReturnCode to code outside the dialog.
		/// </summary>
		public new void setReturnCode(int code)
		{
			base.setReturnCode(code);
		}

		internal class FavoriteTitleModifyListener : ModifyListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal FavoriteTitleModifyListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void modifyText(ModifyEvent e)
			{
				// Every title edit rechecks whether OK may be enabled.
				_dialog.validateOkButton();
			}
		}

		internal class NewFolderTraverseListener : TraverseListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal NewFolderTraverseListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void keyTraversed(TraverseEvent e)
			{
				// Tab and arrow traversals move the focus by hand. Clearing doit stops the
				// default focus move.
				if (e.detail == SWT.TRAVERSE_TAB_NEXT)
				{
					_dialog._txtBxOutlookFolderName.setFocus();
					e.doit = false;
				}
				else if (e.detail == SWT.TRAVERSE_TAB_PREVIOUS)
				{
					_dialog._btnOutlookRules.setFocus();
					e.doit = false;
				}
				else if (e.detail == SWT.TRAVERSE_ARROW_NEXT)
				{
					// Arrow next moves from New folder to Attach and switches the radio selection
					// by hand, because the default move was cancelled.
					_dialog._btnAttachFolder.setFocus();
					_dialog._btnNewFolder.setSelection(false);
					_dialog._btnAttachFolder.setSelection(true);
					e.doit = false;
				}
			}
		}

		internal class OutlookFolderNameTraverseListener : TraverseListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal OutlookFolderNameTraverseListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void keyTraversed(TraverseEvent e)
			{
				// Shift+Tab from the new-folder name returns to its radio; Tab forward keeps the
				// default order.
				if (e.detail == SWT.TRAVERSE_TAB_PREVIOUS)
				{
					_dialog._btnNewFolder.setFocus();
					e.doit = false;
				}
			}
		}

		internal class AttachFolderTraverseListener : TraverseListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal AttachFolderTraverseListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			/// <summary>
			/// Tab goes to the attach name field and Shift+Tab to the rules checkbox. Arrow next is
			/// swallowed because Attach is the last radio, and arrow previous moves back to New
			/// folder and switches the selection.
			/// </summary>
			public virtual void keyTraversed(TraverseEvent e)
			{
				if (e.detail == SWT.TRAVERSE_TAB_NEXT)
				{
					_dialog._txtBxAttachOutlookFolderName.setFocus();
					e.doit = false;
				}
				else if (e.detail == SWT.TRAVERSE_TAB_PREVIOUS)
				{
					_dialog._btnOutlookRules.setFocus();
					e.doit = false;
				}
				else if (e.detail == SWT.TRAVERSE_ARROW_NEXT)
				{
					e.doit = false;
				}
				else if (e.detail == SWT.TRAVERSE_ARROW_PREVIOUS)
				{
					_dialog._btnNewFolder.setFocus();
					_dialog._btnAttachFolder.setSelection(false);
					_dialog._btnNewFolder.setSelection(true);
					e.doit = false;
				}
			}
		}

		internal class AttachFolderNameTraverseListener : TraverseListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal AttachFolderNameTraverseListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void keyTraversed(TraverseEvent e)
			{
				// Shift+Tab from the attach name returns to the Attach radio.
				if (e.detail == SWT.TRAVERSE_TAB_PREVIOUS)
				{
					_dialog._btnAttachFolder.setFocus();
					e.doit = false;
				}
			}
		}

		internal class OutlookFolderNameModifyListener : ModifyListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal OutlookFolderNameModifyListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void modifyText(ModifyEvent e)
			{
				_dialog.validateOkButton();
			}
		}

		/// <summary>
		/// Resolves the favorite off the UI thread so the dialog stays responsive. When the
		/// resolved item has a library, the metadata rows are built on the UI thread. Failures are
		/// logged and reported through the sidebar, and the cursor is resumed on the UI thread in
		/// every case.
		/// </summary>
		internal class ResolveFavoriteJob : SecondJob
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal ResolveFavoriteJob(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			protected internal override void run()
			{
				try
				{
					ViewItem item = ResolveFavoriteOperation.resolveFavorite(_dialog._favorite, new NullProgressMonitor());
					if (item.getLibrary() != null)
					{
						JUIUtil.syncExec(new InitMetadataRunnable(this, item));
					}
				}
				catch (System.Exception e)
				{
					Log.log(Level.SEVERE, "Failed to resolve faorite", e);
					_dialog._sidebar.informOnFailure(e, DialogMessages.FailedToResolveFavorite, true);
				}
				finally
				{
					JUIUtil.syncExec(new ResumeCursorRunnable(this));
				}
			}

			internal class ResumeCursorRunnable : java.lang.Runnable
			{
				internal readonly ResolveFavoriteJob _job;

				internal ResumeCursorRunnable(ResolveFavoriteJob job)
				{
					_job = job;
				}

				public virtual void run()
				{
					_job._dialog._cursosHandler.resumeCursor();
				}
			}

			internal class InitMetadataRunnable : java.lang.Runnable
			{
				internal readonly ResolveFavoriteJob _job;
				private readonly ViewItem _item;

				internal InitMetadataRunnable(ResolveFavoriteJob job, ViewItem item)
				{
					_job = job;
					_item = item;
				}

				public virtual void run()
				{
					AddToFavoritesDialog dialog = _job._dialog;
					// The dialog may have closed while the job ran; its widgets are then disposed,
					// so nothing is touched.
					if (dialog._outlookRulesGroup.isDisposed())
					{
						return;
					}
					dialog._outlookRulesGroup.setEnabled(true);
					// The library is non-null here, so addOutlookMetadataSection cannot schedule
					// another resolve; false means the field is missing or unsupported.
					if (!dialog.addOutlookMetadataSection(_item.getLibrary()))
					{
						return;
					}
					dialog.initOutlookMetadataSection(_item.getLibrary());
					dialog.setOutlookMetadataBehavior();
					dialog.updateOutlookRulesUI();
					// The new rows change the preferred size, so the bounds are recomputed and the
					// shell is laid out again.
					dialog.initializeBounds();
					dialog._favoriteTitle.getShell().layout(true, true);
				}
			}
		}

		internal class FollowSelectionListener : SelectionAdapter
		{
			internal readonly AddToFavoritesDialog _dialog;
			private readonly Button _button;

			internal FollowSelectionListener(AddToFavoritesDialog dialog, Button button)
			{
				_dialog = dialog;
				_button = button;
			}

			/// <summary>
			/// Turning following off clears and disables the subfolder box on screen. Turning it on
			/// re-enables the box unless subfolders are disabled, and restores the earlier choice
			/// or checks it by default for Library favorites. For example, a Library favorite with
			/// subfolders allowed comes back checked.
			/// </summary>
			public override void widgetSelected(SelectionEvent e)
			{
				_dialog._followFavorite = _button.getSelection();
				// The subfolder button exists only when addFollowing ran.
				if (_dialog._followSubFoldersButton == null)
				{
					return;
				}
				if (!_dialog._followFavorite)
				{
					_dialog._followSubFoldersButton.setSelection(false);
					_dialog._followSubFoldersButton.setEnabled(false);
				}
				else
				{
					_dialog._followSubFoldersButton.setEnabled(!_dialog._disableSubFoldersFollowing);
					_dialog._followSubFolders = !_dialog._disableSubFoldersFollowing && (_dialog._followSubFolders || _dialog._favorite.getType() == IFavorite.FavoriteType.Library);
					_dialog._followSubFoldersButton.setSelection(_dialog._followSubFolders);
				}
			}
		}

		internal class FollowSubFoldersSelectionListener : SelectionAdapter
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal FollowSubFoldersSelectionListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				_dialog._followSubFolders = _dialog._followSubFoldersButton.getSelection();
			}
		}

		internal class DialogOpenHookRunnable : java.lang.Runnable
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal DialogOpenHookRunnable(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void run()
			{
				// Reads the static hook at run time, so it calls whichever hook is set when the
				// queued call runs.
				dialogHook.onDialogOpen(_dialog);
			}
		}

		internal class OfflineSelectionListener : SelectionAdapter
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal OfflineSelectionListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// Keeps the field in step with the checkbox, because OK reads the field.
				_dialog._offlineSelected = _dialog._btnOffline.getSelection();
			}
		}

		internal class NewFolderSelectionListener : SelectionAdapter
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal NewFolderSelectionListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// Switching radios changes which text field and browse button are enabled.
				_dialog.updateOutlookRulesUI();
			}
		}

		internal class AttachFolderSelectionListener : SelectionAdapter
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal AttachFolderSelectionListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				_dialog.updateOutlookRulesUI();
			}
		}

		internal class OutlookRulesSelectionListener : SelectionAdapter
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal OutlookRulesSelectionListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// Records the new state that OK compares with the initial one, then refreshes
				// enablement.
				_dialog._outlookRulesSelected = _dialog._btnOutlookRules.getSelection();
				_dialog.updateOutlookRulesUI();
				_dialog.validateOkButton();
			}
		}

		internal class BrowseForFolderListener : SelectionListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal BrowseForFolderListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			/// <summary>
			/// Starts the folder picker at the known entry id, and looks the ids up again from the
			/// connector if either is missing. A picked folder replaces both ids, shows its name
			/// with the full name as tooltip, and refreshes enablement. A null result leaves
			/// everything as it was.
			/// </summary>
			private void browseForFoldr()
			{
				string entryId = _dialog._newFolderEntryId;
				string storeId = _dialog._newFolderStoreId;
				if (JTextUtil.IsNullOrEmpty(entryId) || JTextUtil.IsNullOrEmpty(storeId))
				{
					string[] folderIds = ExtensionsHelper.getOutlookConnector().getOutlookRuleFolderEntryIdByUrl(_dialog._favorite.getFullUrl());
					if (JColl.hasElements(folderIds))
					{
						entryId = folderIds[0];
						storeId = folderIds[1];
					}
				}
				SelectOutlookFolderDialog folderDialog = new SelectOutlookFolderDialog(_dialog._btnBrowseForFolder.getShell(), entryId);
				folderDialog.open();
				IFolder folder = folderDialog.getValue();
				if (folder != null)
				{
					_dialog._newFolderEntryId = folder.getEntryId();
					_dialog._newFolderStoreId = folder.getStoreId();
					_dialog._txtBxAttachOutlookFolderName.setText(folder.getName());
					_dialog._txtBxAttachOutlookFolderName.setToolTipText(folder.getFullName());
					_dialog.updateOutlookRulesUI();
					_dialog._newFolderSelected = true;
				}
			}

			public virtual void widgetSelected(SelectionEvent e)
			{
				browseForFoldr();
			}

			public virtual void widgetDefaultSelected(SelectionEvent e)
			{
				browseForFoldr();
			}
		}

		internal class AttachFolderNameModifyListener : ModifyListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal AttachFolderNameModifyListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void modifyText(ModifyEvent e)
			{
				// Sets OK from this field alone, and only while the field is enabled and the OK
				// button exists: empty text disables OK and any text enables it.
				if (_dialog._txtBxAttachOutlookFolderName.getEnabled() && _dialog.getButton(0) != null)
				{
					string text = _dialog._txtBxAttachOutlookFolderName.getText();
					if (text == null || text.Length == 0)
					{
						_dialog.getButton(0).setEnabled(false);
					}
					else
					{
						_dialog.getButton(0).setEnabled(true);
					}
				}
			}
		}

		internal class MetadataValueSelectionListener : SelectionListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal MetadataValueSelectionListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void widgetSelected(SelectionEvent e)
			{
				string text = _dialog._metadataValue.getText();
				// Long values get a tooltip, as in initOutlookMetadataSection, and any selection
				// also marks the value for saving on OK.
				_dialog._metadataValue.setToolTipText(text.Length <= 20 ? null : text);
				_dialog._metadataValueSelected = true;
				_dialog.validateOkButton();
			}

			public virtual void widgetDefaultSelected(SelectionEvent e)
			{
				widgetSelected(e);
			}
		}

		internal class FirstControlTraverseListener : TraverseListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal FirstControlTraverseListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void keyTraversed(TraverseEvent e)
			{
				// Tab is not cancelled, so the default traversal runs first and the queued
				// runnable then moves focus to the rules checkbox.
				if (e.detail != SWT.TRAVERSE_TAB_NEXT)
				{
					return;
				}
				JUIUtil.asyncExec(new FocusOutlookRulesRunnable(this));
			}

			internal class FocusOutlookRulesRunnable : SRunnable
			{
				internal readonly FirstControlTraverseListener _listener;

				internal FocusOutlookRulesRunnable(FirstControlTraverseListener listener)
				{
					_listener = listener;
				}

				public override void unsafeRun()
				{
					_listener._dialog._btnOutlookRules.setFocus();
				}
			}
		}

		internal class OutlookRulesTraverseListener : TraverseListener
		{
			internal readonly AddToFavoritesDialog _dialog;

			internal OutlookRulesTraverseListener(AddToFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void keyTraversed(TraverseEvent e)
			{
				// Tab from the rules checkbox goes to the selected radio only while rules are on;
				// otherwise the default traversal continues. Shift+Tab returns to the offline
				// checkbox or, when there is none, to the name field.
				if (e.detail == SWT.TRAVERSE_TAB_NEXT)
				{
					if (_dialog._btnOutlookRules.getSelection())
					{
						if (_dialog._btnAttachFolder.getSelection())
						{
							_dialog._btnAttachFolder.setFocus();
						}
						else
						{
							_dialog._btnNewFolder.setFocus();
						}
						e.doit = false;
					}
				}
				else if (e.detail == SWT.TRAVERSE_TAB_PREVIOUS)
				{
					((Control)JTextUtil.valOrDefault(_dialog._btnOffline, _dialog._favoriteTitle)).setFocus();
					e.doit = false;
				}
			}
		}
	}
}
