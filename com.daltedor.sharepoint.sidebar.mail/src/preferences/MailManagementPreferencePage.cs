/*
 * Builds the workbench preference page for mail integration: where mail and attachments are saved
 * by default, what happens to attachments, the mail header mapping, and the unique email name
 * option. init has to run before createContents, because it loads the shared
 * MailIntegrationConfiguration into _config, which the control builders read. The nested listeners
 * never write location or action settings straight to the configuration. Instead they record
 * pending edits in the page's _changes map under three string keys, and performOk replays them
 * through savePreferences. The unique-name checkbox is read from its widget at save time, while
 * the header mapping dialog saves the configuration as soon as its own OK is pressed.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using com.daltedor.sharepoint.sidebar.model;
using ikvm.@internal;
using java.util;
using java.util.logging;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.views.markers;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.daltedor.sharepoint.sidebar.mail.preferences
{
	[Implements(new string[] {"org.eclipse.ui.IWorkbenchPreferencePage"})]
	public class MailManagementPreferencePage : org.eclipse.jface.preference.PreferencePage, org.eclipse.ui.IWorkbenchPreferencePage, global::org.eclipse.jface.preference.IPreferencePage, global::org.eclipse.jface.dialogs.IDialogPage
	{
		// Created in the static constructor and used to record exceptions caught while building
		// the page or opening the attachment location dialog.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		// Key in _changes for the chosen attachment action; its value is a boxed Integer 0, 1 or
		// 2, set by ButtonSelectionListener.
		private const string AttachmentsAction = "ATTACHMENTS_ACTION";

		// Key in _changes for the default attachments location; its value is the favorite picked
		// in the dialog, or null after Clear.
		private const string AttachmentsPath = "AttachmentsPath";

		// Key in _changes for the default mail location; its value is the favorite picked in the
		// dialog, or null after Clear.
		private const string MailPath = "MailPath";

		// Stays null until init assigns it, so createContents and savePreferences depend on init
		// having run first.
		private MailIntegrationConfiguration _config;

		// Holds pending edits until OK. A key that is present, even with a null value, means the
		// setting is written in savePreferences; an absent key leaves that setting untouched.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		private Map _changes;

		// Created in initGeneralControls; savePreferences reads its current selection, so it
		// relies on createContents having built the general group.
		private org.eclipse.swt.widgets.Button _uniqeKey;

		// Created lazily by getCallerId and then reused for the rest of the process.
		private static CallerID _callerId;

		// Explicit interface methods

		org.eclipse.swt.graphics.Point org.eclipse.jface.preference.IPreferencePage.computeSize() => computeSize();
		// These explicit implementations forward the JFace interface calls to the methods
		// inherited from PreferencePage or overridden here.
		bool org.eclipse.jface.preference.IPreferencePage.isValid() => isValid();
		bool org.eclipse.jface.preference.IPreferencePage.okToLeave() => okToLeave();
		bool org.eclipse.jface.preference.IPreferencePage.performCancel() => performCancel();
		void org.eclipse.jface.preference.IPreferencePage.setContainer(global::org.eclipse.jface.preference.IPreferencePageContainer a) => setContainer(a);
		void org.eclipse.jface.preference.IPreferencePage.setSize(org.eclipse.swt.graphics.Point a) => setSize(a);
		void org.eclipse.jface.dialogs.IDialogPage.createControl(org.eclipse.swt.widgets.Composite a) => createControl(a);
		void org.eclipse.jface.dialogs.IDialogPage.dispose() => base.dispose();
		org.eclipse.swt.widgets.Control org.eclipse.jface.dialogs.IDialogPage.getControl() => base.getControl();
		string org.eclipse.jface.dialogs.IDialogPage.getDescription() => base.getDescription();
		string org.eclipse.jface.dialogs.IDialogPage.getErrorMessage() => base.getErrorMessage();
		org.eclipse.swt.graphics.Image org.eclipse.jface.dialogs.IDialogPage.getImage() => base.getImage();
		string org.eclipse.jface.dialogs.IDialogPage.getMessage() => base.getMessage();
		string org.eclipse.jface.dialogs.IDialogPage.getTitle() => base.getTitle();
		void org.eclipse.jface.dialogs.IDialogPage.performHelp() => performHelp();
		void org.eclipse.jface.dialogs.IDialogPage.setDescription(string a) => base.setDescription(a);
		void org.eclipse.jface.dialogs.IDialogPage.setImageDescriptor(org.eclipse.jface.resource.ImageDescriptor a) => base.setImageDescriptor(a);
		void org.eclipse.jface.dialogs.IDialogPage.setTitle(string a) => setTitle(a);
		void org.eclipse.jface.dialogs.IDialogPage.setVisible(bool a) => base.setVisible(a);

		// The logger is named after this class's full name and gets the caller identity from
		// getCallerId, which creates it on first use.
		[LineNumberTable(new byte[] {159, 131, 162, 26})]
		static MailManagementPreferencePage() => Log = Logger.getLogger(ClassLiteral<MailManagementPreferencePage>.Value.getName(), getCallerId());

		[LineNumberTable(new byte[] {159, 128, 66, 137, 108, 103})]
		public MailManagementPreferencePage()
		{
			// Each page instance gets its own empty map, so a newly created page has no pending
			// edits.
			_changes = new java.util.HashMap();
			// The returned provider is not stored; the call is made only for whatever it does when
			// invoked.
			ExtensionsHelper.getConfigurationProvider();
		}

		[LineNumberTable(new byte[] {159, 126, 66, 103, 108})]
		public virtual void init(IWorkbench workbench)
		{
            // Takes away the Restore Defaults and Apply buttons, leaving OK as the only way
            // savePreferences runs. JFace needs this before the page's controls exist, which is
            // why it happens in init.
            noDefaultAndApplyButton();
			_config = MailIntegrationConfiguration.getMailIntegrationConfiguration();
		}

		[LineNumberTable(new byte[] {159, 125, 130, 103})]
		public override bool performOk()
		{
			// Pending edits are written first, then the base class result is returned to the
			// container.
			savePreferences();
			return base.performOk();
		}

		// Adds the groups to one single-column composite from top to bottom. In an embedded window
		// the mail location and mail header groups are left out, but the attachment and general
		// groups always appear. Any exception is logged and the method returns null.
		[LineNumberTable(new byte[] {159, 123, 98, 105, 103, 104, 104, 116, 113, 109, 104, 106, 106, 104, 137, 104, 157, 99, 151})]
		protected internal override Control createContents(Composite composite)
		{
			try
			{
				Composite composite2 = new Composite(composite, SWT.NONE);
				global::org.eclipse.swt.layout.GridLayout gridLayout = new global::org.eclipse.swt.layout.GridLayout();
				gridLayout.numColumns = 1;
				composite2.setLayout(gridLayout);
				((Control)composite2).setLayoutData(new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.TOP, true, false));
				// One manager is passed to every builder, so all labels and buttons that go
				// through assign share the same manager.
				MnemonicsManager mnemonicsManager = new MnemonicsManager(Log);
				// The same flag goes to both location builders. There it only controls the Edit
				// and Clear buttons, not the attachment radio buttons.
				bool locationsEnabled = _config.areLocationsEnabled();
				if (!JUIUtil.EMBEDDED_WINDOW)
				{
					createMailLocationControls(composite2, locationsEnabled, mnemonicsManager);
				}
				createAttachmentLocationControls(composite2, locationsEnabled, mnemonicsManager);
				if (!JUIUtil.EMBEDDED_WINDOW)
				{
					createMailHeadersControls(composite2, mnemonicsManager);
				}
				initGeneralControls(composite2);
				return composite2;
			}
			catch (System.Exception e)
			{
				Log.log(Level.SEVERE, "Error createContents SharePointPreferencesPage", e);
			}
			return null;
		}

		// Static accessors let the nested listener classes reach the page's private configuration,
		// pending-change map and breadcrumb helper.
		[Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(52)]
		internal static MailIntegrationConfiguration getConfig(MailManagementPreferencePage mmpp) => mmpp._config;

		[Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(53)]
		internal static Map getChanges(MailManagementPreferencePage mmpp) => mmpp._changes;

		[Modifiers(Modifiers.Synthetic | Modifiers.Static), LineNumberTable(363)]
		internal static void updateBreadCrumbsText(MailManagementPreferencePage mmpp, global::org.eclipse.swt.widgets.Text t, global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite) => mmpp.setBreadCrumbsText(t, favorite);

		// Lazy creation with no locking. The first call comes from the static constructor when the
		// logger is created.
		internal static CallerID getCallerId()
		{
			if (_callerId == null)
			{
				_callerId = new CallerIdentity();
			}
			return _callerId;
		}

		// Writes the favorite's short breadcrumbs and tooltip into the field only when both the
		// favorite and its breadcrumbs are non-null. Otherwise the field keeps its current text,
		// so a missing default leaves it empty.
		[LineNumberTable(new byte[] {
			159, 51, 98, 100, 98, 104, 100, 162, 109, 111
		})]
		private void setBreadCrumbsText(global::org.eclipse.swt.widgets.Text txt, global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
		{
			if ((object)fav != null && (object)fav.getShortBreadCrumbs() != null)
			{
				txt.setText(fav.getShortBreadCrumbs());
				((Control)txt).setToolTipText(fav.getToolTip());
			}
		}

		// Opens the location picker starting at userSelection and returns the chosen favorite, or
		// null on cancel or on an exception, which is logged. If showSave is true and the user
		// ticks save-as-default, the choice is written to the shared configuration at once,
		// bypassing _changes. The page itself passes false, so only other callers can trigger that
		// immediate write.
		[LineNumberTable(new byte[] {159, 43, 97, 67, 117, 104, 105, 104, 108, 108, 190, 99, 151})]
		public static global::com.daltedor.sharepoint.sidebar.favorites.IFavorite selectAttachmentLocation(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite userSelection, global::org.eclipse.swt.widgets.Shell shell, bool showSave)
		{
			try
			{
				SharePointPathDialogEx sharePointPathDialogEx = new SharePointPathDialogEx(userSelection, null, shell, new SidebarTreeContentProvider.SelectUploadLocationProvider(), false);
				sharePointPathDialogEx.showSaveAsDefault(showSave);
				if (sharePointPathDialogEx.open() == Window.OK)
				{
					global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = sharePointPathDialogEx.getSelectedPath();
					// Both conditions must hold: with showSave false the dialog's save-as-default
					// result is ignored, even if it reports true.
					if (sharePointPathDialogEx.getSaveAsDefault() && showSave)
					{
						MailIntegrationConfiguration.getMailIntegrationConfiguration().setDefaultAttachmentsPath(favorite);
					}
					return favorite;
				}
			}
			catch (System.Exception ex)
			{
				Log.log(Level.SEVERE, "Failed to load dialog", ex);
			}
			return null;
		}

		// Applies only the keys that were recorded. For example, if the user only picked "ask me",
		// the map holds ATTACHMENTS_ACTION=1, only setAttachmentsAction(1) runs, and both paths
		// stay as they were. A null path value recorded by Clear is passed on as null.
		[LineNumberTable(new byte[] {159, 48, 130, 115, 191, 7, 115, 191, 2, 115, 191, 2, 120, 120})]
		private void savePreferences()
		{
			if (_changes.containsKey(AttachmentsAction))
			{
				_config.setAttachmentsAction(((java.lang.Integer)_changes.get(AttachmentsAction)).intValue());
			}
			if (_changes.containsKey(AttachmentsPath))
			{
				_config.setDefaultAttachmentsPath((Favorite)_changes.get(AttachmentsPath));
			}
			if (_changes.containsKey(MailPath))
			{
				_config.setDefaultMailPath((Favorite)_changes.get(MailPath));
			}
			// The checkbox is written only when it differs from the stored value, so an unchanged
			// or read-only setting is not written.
			if (EmailConfiguration2.UniqueEmailName.isTrue() != _uniqeKey.getSelection())
			{
				EmailConfiguration2.UniqueEmailName.setValue(_uniqeKey.getSelection());
			}
		}

		[LineNumberTable(new byte[] {
			159, 111, 65, 67, 171, 105, 140, 103, 104, 110, 
			110, 109, 110, 104, 144, 110, 105, 108, 111, 114, 
			138, 110, 139, 119, 106, 110, 104, 105, 115, 106, 
			242, 81, 106, 105, 115, 106, 240, 79, 125, 244, 
			71
		})]
		private void createMailLocationControls(global::org.eclipse.swt.widgets.Composite parent, bool enable, MnemonicsManager mnemonicsManager)
		{
			// Integer copy of the enable flag, 1 when true and 0 when false, used in the enable
			// checks below.
			int enabled = ((enable ? 1 : 0) != 0) ? 1 : 0;
			// This single GridData is shared by both the Edit and Clear buttons, giving them the
			// same width hint and alignment.
			global::org.eclipse.swt.layout.GridData gridData = new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, false, true);
			global::org.eclipse.swt.widgets.Group group = new global::org.eclipse.swt.widgets.Group(parent, SWT.NONE);
			group.setText(MailPreferenceMessages.MailManagementMessagesPathTitle);
			global::org.eclipse.swt.layout.GridLayout gridLayout = new global::org.eclipse.swt.layout.GridLayout();
			// Three columns give one row: the read-only path field, then Edit, then Clear. Sizes
			// go through JUIUtil.scale.
			gridLayout.numColumns = 3;
			gridLayout.marginHeight = JUIUtil.scale(14);
			gridLayout.marginWidth = JUIUtil.scale(10);
			gridLayout.horizontalSpacing = JUIUtil.scale(5);
			gridLayout.verticalSpacing = JUIUtil.scale(10);
			group.setLayout(gridLayout);
			((Control)group).setLayoutData(new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false));
			global::org.eclipse.swt.widgets.Text text = new global::org.eclipse.swt.widgets.Text(group, SWT.BORDER);
			text.setEditable(false);
			global::org.eclipse.swt.layout.GridData layoutData = new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false);
			layoutData.horizontalIndent = JUIUtil.scale(20);
			layoutData.minimumWidth = JUIUtil.scale(340);
			((Control)text).setLayoutData(layoutData);
			// This initial favorite is also handed to the Edit listener, so the picker always
			// opens at the location the page started with.
			global::com.daltedor.sharepoint.sidebar.favorites.IFavorite defaultMailPath = _config.getDefaultMailPath();
			setBreadCrumbsText(text, defaultMailPath);
			// Edit is allowed only when locations are enabled and the configuration does not mark
			// the mail path as read-only.
			int editEnabled = ((enabled == 0 || _config.isDefaultMailPathReadOnly()) ? 0 : 1);
			global::org.eclipse.swt.widgets.Button button = new global::org.eclipse.swt.widgets.Button(group, SWT.NONE);
			gridData.widthHint = JUIUtil.scale(90);
			gridData.horizontalAlignment = SWT.BEGINNING;
			((Control)button).setLayoutData(gridData);
			button.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementMessagesPathEdit));
			((Control)button).setEnabled(0 != editEnabled);
			button.addSelectionListener(new EditMailPathListener(this, defaultMailPath, text));
			global::org.eclipse.swt.widgets.Button button2 = new global::org.eclipse.swt.widgets.Button(group, SWT.NONE);
			((Control)button2).setLayoutData(gridData);
			button2.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementMessagesPathClear));
			((Control)button).setEnabled(0 != editEnabled);
			button2.addSelectionListener(new ClearMailPathListener(this, text));
			((Control)button2).setEnabled(((enabled == 0 || JTextUtil.IsNullOrEmpty(text.getText())) ? 0 : 1) != 0);
			text.addModifyListener(new MailPathModifyListener(this, button2, text));
		}

		// Builds the attachment group in a three-column grid. First comes a label and three radio
		// buttons, one for each attachment action. Below them is a read-only path field with Edit
		// and Clear buttons, wired like the mail location row.
		[LineNumberTable(new byte[] {
			159, 91, 97, 67, 105, 140, 103, 104, 105, 105, 
			104, 137, 104, 176, 105, 108, 105, 105, 178, 108, 
			105, 138, 110, 116, 107, 115, 106, 112, 99, 109, 
			138, 107, 115, 106, 109, 111, 138, 107, 115, 106, 
			109, 111, 138, 106, 108, 105, 105, 111, 106, 147, 
			110, 108, 111, 114, 105, 138, 110, 139, 119, 106, 
			116, 111, 105, 106, 115, 106, 242, 73, 106, 106, 
			115, 106, 240, 79, 125, 244, 71
		})]
		private void createAttachmentLocationControls(global::org.eclipse.swt.widgets.Composite parent, bool enable, MnemonicsManager mnemonicsManager)
		{
			int enabled = ((enable ? 1 : 0) != 0) ? 1 : 0;
			global::org.eclipse.swt.widgets.Group group = new global::org.eclipse.swt.widgets.Group(parent, SWT.NONE);
			group.setText(MailPreferenceMessages.MailManagementAttachmentsPathTitle);
			global::org.eclipse.swt.layout.GridLayout gridLayout = new global::org.eclipse.swt.layout.GridLayout();
			gridLayout.numColumns = 3;
			gridLayout.marginHeight = 14;
			gridLayout.marginWidth = 10;
			gridLayout.horizontalSpacing = 5;
			gridLayout.verticalSpacing = 10;
			group.setLayout(gridLayout);
			((Control)group).setLayoutData(new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false));
			global::org.eclipse.swt.widgets.Label label = new global::org.eclipse.swt.widgets.Label(group, SWT.NONE);
			global::org.eclipse.swt.layout.GridData layoutData = new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
			layoutData.horizontalSpan = 3;
			((Control)label).setLayoutData(layoutData);
			label.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementAttachmentsDefaultAction));
			// One GridData spanning all three columns with a 20-pixel indent is shared by the
			// radio buttons, so each takes a full row.
			global::org.eclipse.swt.layout.GridData gridData = new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
			gridData.horizontalSpan = 3;
			gridData.horizontalIndent = 20;
			// Values 0, 1 and 2 map to the three radio buttons in order. For example, a stored
			// value of 2 selects only the third button. A value outside that range leaves all
			// three unselected.
			int attachmentsAction = _config.getAttachmentsAction();
			// A read-only action disables all three radio buttons but still shows the stored
			// choice.
			int actionEnabled = ((!_config.isAttachmentsActionReadOnly()) ? 1 : 0);
			global::org.eclipse.swt.widgets.Button button = new global::org.eclipse.swt.widgets.Button(group, SWT.RADIO);
			button.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementAttachmentsDoNothing));
			((Control)button).setLayoutData(gridData);
			button.setSelection((attachmentsAction != 0) ? false : true);
			button.addSelectionListener((SelectionListener)new ButtonSelectionListener(this, 0));
			((Control)button).setEnabled(0 != actionEnabled);
			global::org.eclipse.swt.widgets.Button button2 = new global::org.eclipse.swt.widgets.Button(group, SWT.RADIO);
			button2.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementAttachmentsAskMe));
			((Control)button2).setLayoutData(gridData);
			button2.setSelection(attachmentsAction == 1);
			button2.addSelectionListener((SelectionListener)new ButtonSelectionListener(this, 1));
			((Control)button2).setEnabled(0 != actionEnabled);
			global::org.eclipse.swt.widgets.Button button3 = new global::org.eclipse.swt.widgets.Button(group, SWT.RADIO);
			button3.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementAttachmentsReplaceAuto));
			((Control)button3).setLayoutData(gridData);
			button3.setSelection(attachmentsAction == 2);
			button3.addSelectionListener((SelectionListener)new ButtonSelectionListener(this, 2));
			((Control)button3).setEnabled(0 != actionEnabled);
			global::org.eclipse.swt.widgets.Label label2 = new global::org.eclipse.swt.widgets.Label(group, SWT.NONE);
			global::org.eclipse.swt.layout.GridData gridData2 = new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
			gridData2.horizontalSpan = 3;
			gridData2.verticalSpan = 3;
			gridData2.verticalIndent = JUIUtil.scale(10);
			((Control)label2).setLayoutData(gridData2);
			label2.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementAttachmentsPathText));
			global::org.eclipse.swt.widgets.Text text = new global::org.eclipse.swt.widgets.Text(group, SWT.BORDER);
			global::org.eclipse.swt.layout.GridData gridData3 = new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false);
			gridData3.horizontalIndent = JUIUtil.scale(20);
			gridData3.minimumWidth = JUIUtil.scale(340);
			text.setEditable(false);
			((Control)text).setLayoutData(gridData3);
			global::com.daltedor.sharepoint.sidebar.favorites.IFavorite defaultAttachmentsPath = _config.getDefaultAttachmentsPath();
			setBreadCrumbsText(text, defaultAttachmentsPath);
			// The attachment path can be edited only when locations are enabled and the path is
			// not read-only in the configuration.
			int editEnabled = ((enabled == 0 || _config.isDefaultAttachmentsPathReadOnly()) ? 0 : 1);
			global::org.eclipse.swt.widgets.Button button4 = new global::org.eclipse.swt.widgets.Button(group, SWT.NONE);
			global::org.eclipse.swt.layout.GridData gridData4 = new global::org.eclipse.swt.layout.GridData(SWT.LEFT, SWT.CENTER, false, true);
			gridData4.widthHint = JUIUtil.scale(90);
			gridData4.horizontalAlignment = SWT.BEGINNING;
			((Control)button4).setLayoutData(gridData4);
			button4.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementAttachmentsPathEdit));
			((Control)button4).setEnabled(0 != editEnabled);
			// As in the mail row, the listener keeps the initial favorite as the dialog's starting
			// point.
			button4.addSelectionListener(new EditAttachmentsPathListener(this, defaultAttachmentsPath, text));
			global::org.eclipse.swt.widgets.Button button5 = new global::org.eclipse.swt.widgets.Button(group, SWT.NONE);
			((Control)button5).setLayoutData(gridData4);
			button5.setText(mnemonicsManager.assign(MailPreferenceMessages.MailManagementAttachmentsClear));
			((Control)button4).setEnabled(0 != editEnabled);
			button5.addSelectionListener(new ClearAttachmentsPathListener(this, text));
			((Control)button5).setEnabled(((enabled == 0 || JTextUtil.IsNullOrEmpty(text.getText())) ? 0 : 1) != 0);
			text.addModifyListener(new AttachmentsPathModifyListener(this, button5, text));
		}

		// Builds the general group holding the unique email name checkbox. The checkbox starts
		// from the stored value and is disabled when that setting is read-only, so savePreferences
		// finds no difference to write.
		[LineNumberTable(new byte[] {159, 117, 98, 105, 108, 103, 105, 105, 104, 104, 112, 111, 113, 107, 104, 173, 118, 109, 143})]
		private void initGeneralControls(Composite parent)
		{
			Group group = new Group(parent, SWT.NONE);
			group.setText(MailPreferenceMessages.GeneralPrefrencesGroupButtonTitle);
			GridLayout gridLayout = new GridLayout();
			gridLayout.marginHeight = 10;
			gridLayout.marginWidth = 10;
			gridLayout.numColumns = 2;
			((Composite)group).setLayout(gridLayout);
			((Control)group).setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
			_uniqeKey = new Button((Composite)group, SWT.CHECK);
			_uniqeKey.setText(MailPreferenceMessages.GeneralPrefrencesCheckBoxUniqeEmailName);
			GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			gridData.horizontalSpan = 2;
			((Control)_uniqeKey).setLayoutData(gridData);
			_uniqeKey.setSelection(EmailConfiguration2.UniqueEmailName.isTrue());
			if (EmailConfiguration2.UniqueEmailName.isReadOnly())
			{
				((Control)_uniqeKey).setEnabled(false);
			}
		}

		// Builds the mail header group: a descriptive label in the first column and a button in
		// the second that opens the header mapping dialog.
		[LineNumberTable(new byte[] {
			159, 62, 98, 105, 108, 103, 110, 110, 104, 104, 
			144, 105, 112, 140, 105, 114, 116, 111, 109, 109, 
			105, 237, 71, 106, 109, 104, 111, 111, 105, 106, 
			113, 112, 113, 108, 105, 112
		})]
		private void createMailHeadersControls(Composite parent, MnemonicsManager mnemonicsManager)
		{
			Group group = new Group(parent, SWT.NONE);
			group.setText(MailPreferenceMessages.MailPrefrencesGroupButtonTitle);
			GridLayout gridLayout = new GridLayout();
			gridLayout.marginHeight = JUIUtil.scale(10);
			gridLayout.marginWidth = JUIUtil.scale(10);
			gridLayout.numColumns = 2;
			((Composite)group).setLayout(gridLayout);
			((Control)group).setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
			global::org.eclipse.swt.widgets.Label label = new global::org.eclipse.swt.widgets.Label(group, SWT.NONE);
			((Control)label).setLayoutData(new global::org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
			label.setText(MailPreferenceMessages.MailPrefrencesButtonText);
			global::org.eclipse.swt.widgets.Button button = new global::org.eclipse.swt.widgets.Button(group, SWT.NONE);
			button.setText(mnemonicsManager.assign(MailPreferenceMessages.MailPrefrencesButtonTitle));
			global::org.eclipse.swt.layout.GridData gridData = new global::org.eclipse.swt.layout.GridData(SWT.LEFT, SWT.BOTTOM, true, false);
			gridData.widthHint = JUIUtil.scale(90);
			gridData.horizontalAlignment = SWT.END;
			gridData.verticalAlignment = SWT.CENTER;
			((Control)button).setLayoutData(gridData);
			button.addSelectionListener(new MailHeadersButtonListener(this));
		}

		// Handles the mail path Edit button by opening the location picker and recording the
		// result as a pending change.
		[Implements(new string[] {"org.eclipse.swt.events.SelectionListener"})]
		internal class EditMailPathListener : SelectionListener
		{
			internal MailManagementPreferencePage _page;

			private global::com.daltedor.sharepoint.sidebar.favorites.IFavorite _favorite;

			private global::org.eclipse.swt.widgets.Text _text;

			internal EditMailPathListener(MailManagementPreferencePage page, global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite, global::org.eclipse.swt.widgets.Text text)
			{
				_page = page;
				_favorite = favorite;
				_text = text;
			}

			// On OK the selected path goes into _changes under MailPath and is shown in the field;
			// on cancel nothing changes. Showing the path changes the text, which in turn lets the
			// modify listener enable Clear.
			public virtual void widgetSelected(SelectionEvent @event)
			{
				SharePointPathDialogEx dialog = new SharePointPathDialogEx(_favorite, null, _page.getShell(), new SidebarTreeContentProvider.SelectUploadLocationProvider(), false);
				if (dialog.open() == Window.OK)
				{
					getChanges(_page).put(MailPath, dialog.getSelectedPath());
					updateBreadCrumbsText(_page, _text, dialog.getSelectedPath());
				}
			}

			// Pressing the default selection key behaves exactly like a click.
			public virtual void widgetDefaultSelected(SelectionEvent @event)
			{
				widgetSelected(@event);
			}
		}

		// Handles the mail path Clear button.
		[Implements(new string[] {"org.eclipse.swt.events.SelectionListener"})]
		internal class ClearMailPathListener : SelectionListener
		{
			internal MailManagementPreferencePage _page;

			private global::org.eclipse.swt.widgets.Text _text;

			internal ClearMailPathListener(MailManagementPreferencePage page, global::org.eclipse.swt.widgets.Text text)
			{
				_page = page;
				_text = text;
			}

			public virtual void widgetSelected(SelectionEvent e)
			{
				// Stores null rather than removing the key, so savePreferences later writes an
				// empty default mail path. Clearing the text fires a modify event, and
				// MailPathModifyListener then disables the Clear button.
				getChanges(_page).put(MailPath, null);
				_text.setText("");
				((Control)_text).setToolTipText("");
			}

			public virtual void widgetDefaultSelected(SelectionEvent e)
			{
				widgetSelected(e);
			}
		}

		// Keeps the mail Clear button in step with the field's content.
		[Implements(new string[] {"org.eclipse.swt.events.ModifyListener"})]
		internal class MailPathModifyListener : ModifyListener
		{
			internal MailManagementPreferencePage _page;

			private global::org.eclipse.swt.widgets.Button _button;

			private global::org.eclipse.swt.widgets.Text _text;

			internal MailPathModifyListener(MailManagementPreferencePage page, global::org.eclipse.swt.widgets.Button button, global::org.eclipse.swt.widgets.Text text)
			{
				_page = page;
				_button = button;
				_text = text;
			}

			// Clear is enabled exactly when the field shows text. For example, it turns off after
			// Clear empties the field and back on after Edit fills it.
			public virtual void modifyText(ModifyEvent e)
			{
				((Control)_button).setEnabled(!JTextUtil.IsNullOrEmpty(_text.getText()));
			}
		}

		// Handles the attachment Edit button. It extends SelectionAdapter, so default selection
		// does nothing here.
		internal class EditAttachmentsPathListener : SelectionAdapter
		{
			internal MailManagementPreferencePage _page;

			private global::com.daltedor.sharepoint.sidebar.favorites.IFavorite _favorite;

			private global::org.eclipse.swt.widgets.Text _text;

			internal EditAttachmentsPathListener(MailManagementPreferencePage page, global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite, global::org.eclipse.swt.widgets.Text text)
			{
				_page = page;
				_favorite = favorite;
				_text = text;
			}

			public override void widgetSelected(SelectionEvent @event)
			{
				// showSave is false, so the dialog cannot write the default immediately; the
				// choice waits in _changes until OK. A null result from cancel or an error leaves
				// the field and the map untouched.
				global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = selectAttachmentLocation(_favorite, _page.getShell(), false);
				if (favorite != null)
				{
					updateBreadCrumbsText(_page, _text, favorite);
					getChanges(_page).put(AttachmentsPath, favorite);
				}
			}
		}

		// Handles the attachment Clear button.
		[Implements(new string[] {"org.eclipse.swt.events.SelectionListener"})]
		internal class ClearAttachmentsPathListener : SelectionListener
		{
			internal MailManagementPreferencePage _page;

			private global::org.eclipse.swt.widgets.Text _text;

			internal ClearAttachmentsPathListener(MailManagementPreferencePage page, global::org.eclipse.swt.widgets.Text text)
			{
				_page = page;
				_text = text;
			}

			public virtual void widgetSelected(SelectionEvent e)
			{
				// Stores null under the key so that OK writes a cleared attachments path. Emptying
				// the field fires AttachmentsPathModifyListener, which disables Clear.
				getChanges(_page).put(AttachmentsPath, null);
				_text.setText("");
				((Control)_text).setToolTipText("");
			}

			public virtual void widgetDefaultSelected(SelectionEvent e)
			{
				widgetSelected(e);
			}
		}

		// Keeps the attachment Clear button enabled only while the field holds text.
		[Implements(new string[] {"org.eclipse.swt.events.ModifyListener"})]
		internal class AttachmentsPathModifyListener : ModifyListener
		{
			internal MailManagementPreferencePage _page;

			private global::org.eclipse.swt.widgets.Button _button;

			private global::org.eclipse.swt.widgets.Text _text;

			internal AttachmentsPathModifyListener(MailManagementPreferencePage page, global::org.eclipse.swt.widgets.Button button, global::org.eclipse.swt.widgets.Text text)
			{
				_page = page;
				_button = button;
				_text = text;
			}

			public virtual void modifyText(ModifyEvent e)
			{
				((Control)_button).setEnabled(!JTextUtil.IsNullOrEmpty(_text.getText()));
			}
		}

		// Opens the header mapping dialog for the configuration loaded in init.
		internal class MailHeadersButtonListener : SelectionAdapter
		{
			internal MailManagementPreferencePage _page;

			internal MailHeadersButtonListener(MailManagementPreferencePage page)
			{
				_page = page;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// The mapping dialog works on the list from the configuration. Nothing is added to
				// _changes, so savePreferences doesn't touch it; its OK tells the columns at once.
				ProvisionedMailHeaderMappingList mappingList = getConfig(_page).getMailHeaderMappingList();
				MailHeadersMappingDialog dialog = new MailHeadersMappingDialog(mappingList, _page.getShell());
				// Saving here is separate from performOk: once this dialog's OK saves the
				// configuration, it happens whether or not the preference page is later confirmed.
				if (dialog.open() == Window.OK) MailIntegrationConfiguration.saveMailIntegrationConfiguration(getConfig(_page));
			}
		}

		// One instance is attached to each attachment radio button and carries that button's
		// action value.
		[Implements(new string[] {"org.eclipse.swt.events.SelectionListener"})]
		internal class ButtonSelectionListener : SelectionListener
		{
			// Boxed once in the constructor, so the map stores an Integer that savePreferences
			// unboxes with intValue.
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private java.lang.Integer _state;

			internal MailManagementPreferencePage _page;

			public ButtonSelectionListener(MailManagementPreferencePage page, int state)
			{
				_page = page;
				_state = java.lang.Integer.valueOf(state);
			}

			// Default selection is ignored for radio buttons.
			public virtual void widgetDefaultSelected(SelectionEvent e)
			{
			}

			public virtual void widgetSelected(SelectionEvent e)
			{
				// SWT sends a selection event to the radio button losing its selection as well as
				// to the one gaining it. This check keeps only the newly selected one. For
				// example, switching from the second to the third button fires twice, and only the
				// third button's value 2 is stored.
				if (e.widget is Button && ((Button)e.widget).getSelection())
				{
					getChanges(_page).put(AttachmentsAction, _state);
				}
			}
		}

		// Empty subclass that supplies the instance returned by getCallerId.
		private sealed class CallerIdentity : CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
