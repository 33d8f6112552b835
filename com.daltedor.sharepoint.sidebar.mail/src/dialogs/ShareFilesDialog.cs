/*
 * Shows a yes/no/cancel message dialog that asks how files should be shared, and records the
 * access level the user picks. The constructor reads the unresolved names, grant permission,
 * default permission and available permissions from the model, and turns on the public option when
 * Read is among the available levels. createCustomArea then builds the controls: a recipients
 * radio or a plain label beside a reader/editor combo, an optional public radio, a warning listing
 * unresolved names, and an optional remember-choice checkbox. Nested listeners keep the two radios
 * exclusive and toggle the combo. buttonPressed turns the widget state into the values that
 * getSelectedPermission and isRememberMyChose return.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.preferences;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.dialogs;
using org.eclipse.jface.preference;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.views.markers;
using Label = org.eclipse.swt.widgets.Label;
using Logger = java.util.logging.Logger;
namespace com.daltedor.sharepoint.sidebar.mail.dialogs
{
	public class ShareFilesDialog : ImprovedMessageDialog
	{
		/// <summary>
		/// Logger named after this class; createCustomArea also hands it to each MnemonicsManager
		/// it builds.
		/// </summary>
		private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<ShareFilesDialog>.Value.getName());
		private Button _recipientsRadio;
		private Button _publicVisibilityRadio;
		private Combo _permissionsCombo;
		/// <summary>
		/// Names listed in the collapsible warning; when this is null or empty, no warning is
		/// added.
		/// </summary>
		private String _unresolvedNames;
		/// <summary>
		/// When this is Edit, the combo is disabled. The public radio is enabled only when this is
		/// exactly Read.
		/// </summary>
		private AccessLevel _grantPermission;
		/// <summary>
		/// Set when the available permissions contain Read. When it is false, both radio fields
		/// stay null and a plain label stands in for the recipients radio.
		/// </summary>
		private bool _showPublicOption;
		/// <summary>
		/// Starts as the model's default and picks the combo's first item, then buttonPressed
		/// overwrites it with the user's answer.
		/// </summary>
		private AccessLevel _selectedPermission = AccessLevel.Unknown;
		private readonly ShareFilesDialogModel _model;
		internal AccessLevel[] _availablePermissions;
		// The levels of the permissions combo's items, in the order the combo lists them.
		private static readonly AccessLevel[] ComboPermissions = { AccessLevel.Read, AccessLevel.Edit };
		/// <summary>
		/// Mirrors the checkbox on every toggle and stays false when the checkbox is not shown.
		/// </summary>
		private bool _rememberMyChose;

		/// <summary>
		/// Static setter used by RememberMyChoseSelectionListener to write the flag of the dialog
		/// it was given.
		/// </summary>
		internal static void setRememberMyChose(ShareFilesDialog sfd, bool b)
		{
			sfd._rememberMyChose = b;
		}

		/// <summary>
		/// Builds a one-column container holding a two-column grid. Cell one holds the recipients
		/// radio (initially selected) or a label, and cell two holds the read-only combo. With the
		/// public option, a radio spanning both columns sits below them.
		/// </summary>
		private void createSharingControls(Composite parent, MnemonicsManager mnemonicsManager)
		{
			TightContainer tightContainer = new TightContainer(parent, SWT.NONE, 1, true, 5, 60);
			tightContainer.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			tightContainer.setVerticalSpacing(5);
			if (_showPublicOption)
			{
				Label label = new Label(tightContainer, SWT.NONE);
				label.setText(ShareDialogMessages.ShareFilesDialog_ShareWith + ":");
			}
			TightContainer tightContainer2 = new TightContainer(tightContainer, SWT.NONE, 2, false, 0, 0);
			tightContainer2.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			tightContainer2.setHorizontalSpacing(5);
			if (_showPublicOption)
			{
				_recipientsRadio = new Button(tightContainer2, SWT.RADIO);
				_recipientsRadio.addSelectionListener(new RecipientsSelectionListener(this));
				_recipientsRadio.setText(mnemonicsManager.assign(ShareDialogMessages.ShareFilesDialog_Recipients));
				GridData gridData = new GridData(SWT.LEFT, SWT.FILL, false, true);
				gridData.verticalIndent = 1;
				_recipientsRadio.setLayoutData(gridData);
				_recipientsRadio.setSelection(true);
			}
			else
			{
				Label label2 = new Label(tightContainer2, SWT.NONE);
				label2.setText(ShareDialogMessages.ShareFilesDialog_ShareWithRecipients);
			}
			_permissionsCombo = new Combo(tightContainer2, SWT.READ_ONLY);
			_permissionsCombo.setItems(new String[]
			{
				ShareDialogMessages.ShareFilesDialog_AsReader,
				ShareDialogMessages.ShareFilesDialog_AsEditor
			});
			// For example, a default of Edit selects index 1 (editor), while Unknown or Public
			// falls back to index 0 (reader).
			_permissionsCombo.select(getDefaultIndex());
			_permissionsCombo.setEnabled(_grantPermission != AccessLevel.Edit);
			if (_showPublicOption)
			{
				_publicVisibilityRadio = new Button(tightContainer2, SWT.RADIO);
				GridData gridData2 = new GridData(SWT.LEFT, -1, false, false);
				gridData2.horizontalSpan = 2;
				_publicVisibilityRadio.setLayoutData(gridData2);
				_publicVisibilityRadio.addSelectionListener(new PublicVisibilitySelectionListener(this));
				_publicVisibilityRadio.setText(mnemonicsManager.assign(ShareDialogMessages.ShareFilesDialog_PublicVisibleToEveryone));
				_publicVisibilityRadio.setSelection(false);
				// Starts unselected, so the recipients radio is the initial choice.
				_publicVisibilityRadio.setEnabled(_grantPermission == AccessLevel.Read);
			}
		}

		/// <summary>
		/// Wraps the checkbox in its own container, laid out like the sharing controls.
		/// </summary>
		private void createRememberMyChoseCheckbox(Composite parent, MnemonicsManager mnemonicsManage)
		{
			TightContainer tightContainer = new TightContainer(parent, SWT.NONE, 1, true, 5, 60);
			tightContainer.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			Button button = new Button(tightContainer, SWT.CHECK);
			button.setText(DialogMessages.DocumentPublishingDialogRememberMyChoice);
			button.addSelectionListener(new RememberMyChoseSelectionListener(this, button));
		}

		/// <summary>
		/// Position of the model's default permission among the combo's items, or 0 (first item)
		/// when it isn't there.
		/// </summary>
		private int getDefaultIndex()
		{
			for (int i = 0; i < ComboPermissions.Length; i++)
			{
				if (_selectedPermission == ComboPermissions[i])
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// The base dialog gets the title, the question and the yes/no/cancel labels, with YES and
		/// CANCEL passed as their Buttons ordinals.
		/// </summary>
		public ShareFilesDialog(Shell shell, ShareFilesDialogModel model) : base(shell, ShareDialogMessages.ShareFilesDialog_Title, null, ShareDialogMessages.ShareFilesDialog_Question, 3, JUIUtil.YesNoCancelStrings, null, null, Buttons.YES.ordinal(), Buttons.CANCEL.ordinal())
		{
			_model = model;
			_unresolvedNames = model.getUnresolvedNames();
			_grantPermission = model.getGrantPermission();
			_selectedPermission = model.getDefaultPermission();
			_availablePermissions = model.getAvailablePermissions();
			// Scans every available level; any occurrence of Read turns on the public option,
			// however many times it appears.
			AccessLevel[] availablePermissions = _availablePermissions;
			int j = 0;
			int length = availablePermissions.Length;
			while (j < length)
			{
				AccessLevel accessLevel = availablePermissions[j];
				if (accessLevel == AccessLevel.Read)
				{
					_showPublicOption = true;
				}
				j++;
			}
		}

		protected internal override Control createCustomArea(Composite parent)
		{
			MnemonicsManager mnemonicsManager = new MnemonicsManager(Log);
			createSharingControls(parent, mnemonicsManager);
			// The warning's width hint is 500 scaled by JUIUtil.scale, so it keeps its size on
			// scaled displays.
			if (!JTextUtil.IsNullOrEmpty(_unresolvedNames))
			{
				CollapsibleWarning collapsibleWarning = new CollapsibleWarning(parent, SWT.NONE, _model.getUnresolvedPeopleMessage(), _unresolvedNames, true);
				GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
				gridData.widthHint = JUIUtil.scale(500);
				collapsibleWarning.setLayoutData(gridData);
			}
			if (_model.showRememberMyChoseCheckbox())
			{
				createRememberMyChoseCheckbox(parent, mnemonicsManager);
			}
			// Returns the parent itself, because every control was added straight into it.
			return parent;
		}

		/// <summary>
		/// Yes reads the widgets and No sets Unknown. Cancel leaves _selectedPermission at the
		/// model's default. The base call then runs in every case.
		/// </summary>
		protected internal override void buttonPressed(int buttonId)
		{
			if (buttonId == Buttons.YES.ordinal())
			{
				// Public visibility always resolves to Public, whatever the combo shows.
				if (_showPublicOption && _publicVisibilityRadio.getSelection())
				{
					_selectedPermission = AccessLevel.Public;
				}
				else
				{
					// Combo index maps straight into ComboPermissions, so the combo items
					// (reader, editor) must stay in the same order as that array.
					_selectedPermission = ComboPermissions[_permissionsCombo.getSelectionIndex()];
				}
			}
			else if (buttonId == Buttons.NO.ordinal())
			{
				// After No, getSelectedPermission returns Unknown rather than any level shown in
				// the combo.
				_selectedPermission = AccessLevel.Unknown;
			}
			base.buttonPressed(buttonId);
		}

		/// <summary>
		/// Meant to be read after the dialog closes: Public, Read or Edit after Yes, Unknown after
		/// No, and the model's default after Cancel.
		/// </summary>
		public virtual AccessLevel getSelectedPermission()
		{
			return _selectedPermission;
		}

		public virtual bool isRememberMyChose()
		{
			return _rememberMyChose;
		}

		/// <summary>
		/// Copies the checkbox's checked state into the dialog each time it is toggled.
		/// </summary>
		internal class RememberMyChoseSelectionListener : SelectionAdapter
		{
			internal readonly ShareFilesDialog _dialog;
			private readonly Button _checkbox;

			internal RememberMyChoseSelectionListener(ShareFilesDialog sfd, Button b)
			{
				_dialog = sfd;
				_checkbox = b;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				ShareFilesDialog.setRememberMyChose(_dialog, _checkbox.getSelection());
			}
		}

		/// <summary>
		/// Only created when the public option exists, so both radio fields are set when it runs.
		/// </summary>
		internal class RecipientsSelectionListener : SelectionAdapter
		{
			internal readonly ShareFilesDialog _dialog;

			internal RecipientsSelectionListener(ShareFilesDialog sfd)
			{
				_dialog = sfd;
			}

			public override void widgetSelected(SelectionEvent se)
			{
				// Selecting recipients clears the public radio and restores the combo's enabled
				// state from its initial rule (disabled only for an Edit grant).
				if (_dialog._recipientsRadio.getSelection())
				{
					_dialog._publicVisibilityRadio.setSelection(false);
					_dialog._permissionsCombo.setEnabled(_dialog._grantPermission != AccessLevel.Edit);
				}
			}
		}

		internal class PublicVisibilitySelectionListener : SelectionAdapter
		{
			internal readonly ShareFilesDialog _dialog;

			internal PublicVisibilitySelectionListener(ShareFilesDialog sfd)
			{
				_dialog = sfd;
			}

			public override void widgetSelected(SelectionEvent se)
			{
				// Selecting public clears the recipients radio and disables the combo, since
				// buttonPressed ignores the combo while public is selected.
				if (_dialog._publicVisibilityRadio.getSelection())
				{
					_dialog._recipientsRadio.setSelection(false);
					_dialog._permissionsCombo.setEnabled(false);
				}
			}
		}

		/// <summary>
		/// Enum in the java.lang.Enum style; the ordinals 0, 1 and 2 are the button ids that
		/// buttonPressed compares against and the constructor passes to the base.
		/// </summary>
		[Serializable]
		public sealed class Buttons : java.lang.Enum
		{
			private static readonly Buttons _yes = new Buttons("YES", 0);
			private static readonly Buttons _no = new Buttons("NO", 1);
			private static readonly Buttons _cancel = new Buttons("CANCEL", 2);
			private static readonly Buttons[] _values = new Buttons[] { _yes, _no, _cancel };

			private Buttons(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static Buttons YES
			{
				get { return _yes; }
			}

			public static Buttons NO
			{
				get { return _no; }
			}

			public static Buttons CANCEL
			{
				get { return _cancel; }
			}

			public static Buttons[] values()
			{
				// Returns a clone, so callers cannot change the shared array.
				return (Buttons[])_values.Clone();
			}

			public static Buttons valueOf(string name)
			{
				// Looks up a constant by its exact name through java.lang.Enum.valueOf.
				return (Buttons)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<Buttons>.Value, name);
			}
		}
	}
}
