/*
 * Abstract JFace dialog that lets the user share an item with no one (option 1), with chosen
 * people or communities (option 2), or publicly (option 3), and records the choices in a
 * ShareDialogBaseModel. createDialogArea builds the status labels and the option radio group.
 * createContents then disables the controls and either schedules InitializationJob or enables them
 * directly. Enabling builds sharingOptionControl for the model's option, and each option change
 * disposes and rebuilds it. The package's listener and job classes reach private state through the
 * static access methods. okPressed validates the model before the base dialog completes.
 */
using System;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public abstract class ShareDialogBase : com.daltedor.common.ui.widgets.DialogWithModel
	{

		/// <summary>
		/// Composite for the option area currently shown. switchSharingOption replaces it, and
		/// PublicNotesResizeListener reads its width.
		/// </summary>
		private org.eclipse.swt.widgets.Composite sharingOptionControl;

		/// <summary>
		/// Search field, created only when the people-or-community area is built.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList searchPeopleOrCommunityControl;

		/// <summary>
		/// Created in the constructor with the TEAM scope. Its scope is updated whenever
		/// searchScope changes through the scopes combo.
		/// </summary>
		protected internal SuggestedPeopleOfGroupProvider suggestedLabelsProvider;

		/// <summary>
		/// Scrolled panel holding one TagLabel per share-with entry, rebuilt by
		/// refreshPeopleOrCommunityToShareList.
		/// </summary>
		private com.daltedor.common.ui.widgets.ScrolledPanel peopleOrCommunityToShareList;

		private ShareDialogBaseViewModel.ShareWithScope searchScope;

		/// <summary>
		/// The radio buttons for options 1 and 3 stay null when the view model hides them, so every
		/// use checks for null.
		/// </summary>
		private org.eclipse.swt.widgets.Button shareWithNoOneOption;

		private org.eclipse.swt.widgets.Button shareWithPeopleOption;

		private org.eclipse.swt.widgets.Button sharePublicOption;

		private org.eclipse.swt.widgets.Button shareButton;

		private org.eclipse.swt.widgets.Composite dialogAreaControl;

		private org.eclipse.swt.widgets.Control contentControl;

		/// <summary>
		/// Saved by disableUI so enableUI can put the same cursor back.
		/// </summary>
		private org.eclipse.swt.graphics.Cursor defaultCursor;

		private org.eclipse.swt.widgets.Button cancelButton;

		private org.eclipse.swt.graphics.Cursor defaultCancelButtonCursor;

		/// <summary>
		/// Option whose area is built now. It starts at -1, so the first switch always builds an
		/// area.
		/// </summary>
		private int selectedSharingOption;

		/// <summary>
		/// Set when a public-community pick is rejected. SearchTextWithSuggestedList.selectItem
		/// reads it and clears it.
		/// </summary>
		private bool _restoreText;

		/// <summary>
		/// Becomes true after the first tag sizes the list's vertical increment and is never reset,
		/// so later refreshes keep that value.
		/// </summary>
		private bool _isVerticalIncrementSet;

		private org.eclipse.swt.widgets.Label sharingStatusLabel;

		private org.eclipse.swt.widgets.Label externalSharingStatusLabel;

		private org.eclipse.swt.widgets.Label imgExternalSharingStatusLabel;

		private org.eclipse.swt.widgets.Label anyChangesNoteLabel;

		private com.daltedor.sharepoint.sidebar.controls.ClickableLabel recentPeopleBtn;

		/// <summary>
		/// Two-column grid. The sharing-status label spans both columns, the external-status text
		/// sits beside its image label, and the changes-note label starts the next row. enableUI
		/// fills them in or disposes them.
		/// </summary>
		protected internal virtual void createTitleArea(org.eclipse.swt.widgets.Composite composite)
		{
			org.eclipse.swt.widgets.Composite composite2 = new org.eclipse.swt.widgets.Composite(composite, org.eclipse.swt.SWT.NONE);
			org.eclipse.swt.layout.GridLayout gridLayout = new org.eclipse.swt.layout.GridLayout(2, false);
			gridLayout.marginWidth = 0;
			composite2.setLayout(gridLayout);
			sharingStatusLabel = new org.eclipse.swt.widgets.Label(composite2, org.eclipse.swt.SWT.WRAP);
			org.eclipse.swt.layout.GridData gridData = new org.eclipse.swt.layout.GridData();
			gridData.horizontalSpan = 2;
			sharingStatusLabel.setLayoutData(gridData);
			externalSharingStatusLabel = new org.eclipse.swt.widgets.Label(composite2, org.eclipse.swt.SWT.WRAP);
			imgExternalSharingStatusLabel = new org.eclipse.swt.widgets.Label(composite2, org.eclipse.swt.SWT.CENTER);
			anyChangesNoteLabel = new org.eclipse.swt.widgets.Label(composite2, org.eclipse.swt.SWT.WRAP);
		}

		/// <summary>
		/// Each radio button stores its option number (1, 2 or 3) as data for
		/// SharingOptionSelectionListener. A button starts selected when the model's share option
		/// equals that number. One listener, bound to the dialog area composite, serves all
		/// buttons, and the option areas are created in that composite.
		/// </summary>
		protected internal virtual void createShareOptionsArea(org.eclipse.swt.widgets.Composite composite)
		{
			org.eclipse.swt.widgets.Group group = new org.eclipse.swt.widgets.Group(composite, org.eclipse.swt.SWT.NONE);
			group.setLayout(new org.eclipse.swt.layout.GridLayout());
			group.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
			group.setText(((ShareDialogBaseViewModel)viewModel).getShareWithLabel());
			java.util.ArrayList arrayList = new global::java.util.ArrayList();
			if (((ShareDialogBaseViewModel)viewModel).isShareWithNoOneOptionVisible())
			{
				shareWithNoOneOption = new org.eclipse.swt.widgets.Button(group, org.eclipse.swt.SWT.RADIO);
				shareWithNoOneOption.setData(global::java.lang.Integer.valueOf(1));
				shareWithNoOneOption.setText(((ShareDialogBaseViewModel)viewModel).getNoOneOptionLabel());
				shareWithNoOneOption.setSelection(1 == ((ShareDialogBaseModel)getModel()).getShareOption());
				arrayList.add(shareWithNoOneOption);
			}
			shareWithPeopleOption = new org.eclipse.swt.widgets.Button(group, org.eclipse.swt.SWT.RADIO);
			shareWithPeopleOption.setData(global::java.lang.Integer.valueOf(2));
			shareWithPeopleOption.setText(((ShareDialogBaseViewModel)viewModel).getPeopleOrCommunityOptionLabel());
			shareWithPeopleOption.setSelection(2 == ((ShareDialogBaseModel)getModel()).getShareOption());
			arrayList.add(shareWithPeopleOption);
			if (((ShareDialogBaseViewModel)viewModel).isSharePublicOptionVisible())
			{
				sharePublicOption = new org.eclipse.swt.widgets.Button(group, org.eclipse.swt.SWT.RADIO);
				sharePublicOption.setData(global::java.lang.Integer.valueOf(3));
				sharePublicOption.setText(((ShareDialogBaseViewModel)viewModel).getPublicOptionLabel());
				sharePublicOption.setSelection(3 == ((ShareDialogBaseModel)getModel()).getShareOption());
				arrayList.add(sharePublicOption);
			}
			SharingOptionSelectionListener selectionListener = new SharingOptionSelectionListener(this, composite);
			global::java.util.Iterator iterator = arrayList.iterator();
			while (iterator.hasNext())
			{
				org.eclipse.swt.widgets.Button sharingOption = (org.eclipse.swt.widgets.Button)iterator.next();
				sharingOption.addSelectionListener(selectionListener);
			}
		}

		/// <summary>
		/// Saves the current cursors and shows the wait cursor on the content while keeping an
		/// arrow cursor on Cancel, which stays enabled. It also disables the option buttons and the
		/// Share button until enableUI runs.
		/// </summary>
		protected internal virtual void disableUI()
		{
			defaultCursor = contentControl.getCursor();
			defaultCancelButtonCursor = cancelButton.getCursor();
			contentControl.setCursor(contentControl.getDisplay().getSystemCursor(SWT.CURSOR_WAIT));
			cancelButton.setCursor(contentControl.getDisplay().getSystemCursor(SWT.CURSOR_ARROW));
			if (null != shareWithNoOneOption)
			{
				shareWithNoOneOption.setEnabled(false);
			}
			if (null != shareWithPeopleOption)
			{
				shareWithPeopleOption.setEnabled(false);
			}
			if (null != sharePublicOption)
			{
				sharePublicOption.setEnabled(false);
			}
			shareButton.setEnabled(false);
		}

		/// <summary>
		/// Returns without doing anything if the shell is already gone, because this can run from
		/// InitializationJob after the dialog has closed. If the view model allows sharing, the
		/// controls are enabled and the model's option area is built. Otherwise
		/// AccessDeniedRunnable is queued to report the denial and close the dialog.
		/// </summary>
		private void enableUIAndSwitchSharingOption(bool fromAsyncCall)
		{
			if (com.daltedor.common.JUIUtil.isDisposedOrNull(getShell()))
			{
				return;
			}
			if (((ShareDialogBaseViewModel)viewModel).allowsShare())
			{
				enableUI();
				switchSharingOption(dialogAreaControl, ((ShareDialogBaseModel)getModel()).getShareOption(), fromAsyncCall);
			}
			else
			{
				com.daltedor.common.JUIUtil.asyncExec(new AccessDeniedRunnable(this));
			}
		}

		/// <summary>
		/// Reverses disableUI, except that the public option is enabled only when the view model
		/// allows it.
		/// </summary>
		protected internal virtual void enableUI()
		{
			contentControl.setCursor(defaultCursor);
			cancelButton.setCursor(defaultCancelButtonCursor);
			if (null != shareWithNoOneOption)
			{
				shareWithNoOneOption.setEnabled(true);
			}
			if (null != shareWithPeopleOption)
			{
				shareWithPeopleOption.setEnabled(true);
			}
			if (null != sharePublicOption)
			{
				sharePublicOption.setEnabled(((ShareDialogBaseViewModel)viewModel).isSharePublicOptionEnabled());
			}
			shareButton.setEnabled(true);
			if (null != sharingStatusLabel)
			{
				sharingStatusLabel.setText(((ShareDialogBaseViewModel)viewModel).getSharingStatus());
			}
			// When the view model has no external status, the text and image labels are disposed,
			// which removes them from the layout.
			if (null != externalSharingStatusLabel)
			{
				if (null != ((ShareDialogBaseViewModel)viewModel).getExternalSharingStatus())
				{
					externalSharingStatusLabel.setText(((ShareDialogBaseViewModel)viewModel).getExternalSharingStatus());
					imgExternalSharingStatusLabel.setImage(((ShareDialogBaseViewModel)viewModel).getExternalSharingStatusImage());
				}
				else
				{
					externalSharingStatusLabel.dispose();
					imgExternalSharingStatusLabel.dispose();
				}
			}
			// A null changes note likewise disposes its label.
			if (null != anyChangesNoteLabel)
			{
				if (null != ((ShareDialogBaseViewModel)viewModel).getAnyChangesNote())
				{
					anyChangesNoteLabel.setText(((ShareDialogBaseViewModel)viewModel).getAnyChangesNote());
				}
				else
				{
					anyChangesNoteLabel.dispose();
				}
			}
		}

		/// <summary>
		/// Returns at once if the requested option is already shown, so repeated radio events do no
		/// work. Otherwise the old area is disposed and a new one is built. An option other than 1,
		/// 2 or 3 leaves no new area. When changed is true, the composite is laid out and the shell
		/// packed so the dialog resizes to the new area.
		/// </summary>
		private void switchSharingOption(org.eclipse.swt.widgets.Composite composite, int sharingOption, bool changed)
		{
			if (sharingOption == selectedSharingOption)
			{
				return;
			}
			selectedSharingOption = sharingOption;
			if (null != sharingOptionControl)
			{
				sharingOptionControl.dispose();
			}
			switch (sharingOption)
			{
			case 1:
				createSharingPrivateArea(composite);
				break;
			case 2:
				createSharingPeopleOrCommunityArea(composite);
				break;
			case 3:
				createSharingPublicArea(composite);
				break;
			}
			if (changed)
			{
				composite.layout();
				getShell().pack();
			}
		}

		/// <summary>
		/// Option 1 area: a single label showing the view model's private-sharing note.
		/// </summary>
		private void createSharingPrivateArea(org.eclipse.swt.widgets.Composite composite)
		{
			sharingOptionControl = new org.eclipse.swt.widgets.Composite(composite, org.eclipse.swt.SWT.NONE);
			org.eclipse.swt.layout.GridLayout gridLayout = new org.eclipse.swt.layout.GridLayout();
			gridLayout.marginWidth = 0;
			gridLayout.marginHeight = 0;
			sharingOptionControl.setLayout(gridLayout);
			sharingOptionControl.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.TOP, true, false));
			global::org.eclipse.swt.widgets.Label label = new org.eclipse.swt.widgets.Label(sharingOptionControl, org.eclipse.swt.SWT.NONE);
			label.setText(((ShareDialogBaseViewModel)viewModel).getPrivateSharingNote());
		}

		/// <summary>
		/// Option 2 area. The search row holds the scopes combo, the permissions combo, the search
		/// field and the optional recent-people button. Below it are the tag list, the optional
		/// checkboxes and the optional notes box.
		/// </summary>
		protected internal virtual void createSharingPeopleOrCommunityArea(org.eclipse.swt.widgets.Composite composite)
		{
			// The column count starts at 2 when the recent-people button is shown, or 1 otherwise.
			// It grows by one for each combo created, so the whole search row fits on one line.
			// For example, the recent button plus both combos gives 4 columns, and the tag list
			// spans all of them.
			int numColumns = ((!com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.SHOW_RECENT_PEOPLE.isTrue(new object[0])) ? 1 : 2);
			sharingOptionControl = new org.eclipse.swt.widgets.Composite(composite, org.eclipse.swt.SWT.NONE);
			org.eclipse.swt.layout.GridLayout gridLayout = new org.eclipse.swt.layout.GridLayout(numColumns, false);
			gridLayout.marginWidth = 0;
			gridLayout.marginHeight = 0;
			sharingOptionControl.setLayout(gridLayout);
			sharingOptionControl.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.TOP, true, false));
			org.eclipse.swt.widgets.Combo combo = createScopesCombo(sharingOptionControl);
			if (null != combo)
			{
				// The initial scope is the combo's preselected index 0, and the provider gets the
				// same scope so that suggestions match it.
				searchScope = ((ShareDialogBaseViewModel)viewModel).getAvailableScopes()[combo.getSelectionIndex()];
				suggestedLabelsProvider.setSearchScope(searchScope);
				numColumns++;
			}
			org.eclipse.swt.widgets.Combo combo2 = createPermissionsCombo(sharingOptionControl);
			if (null != combo2)
			{
				numColumns++;
			}
			gridLayout.numColumns = numColumns;
			// ScopeSelectionListener also updates the permissions combo, so it is attached only
			// when both combos exist.
			if (null != combo && null != combo2)
			{
				combo.addSelectionListener(new ScopeSelectionListener(this, combo, combo2));
			}
			// The same permissions combo is given to the suggestion owner and to the recent-people
			// listener, so every added person gets the permission selected there.
			SearchSuggestedListOwner suggestedListOwner = new SearchSuggestedListOwner(this, combo2);
			searchPeopleOrCommunityControl = new SearchTextWithSuggestedList(this, suggestedListOwner, suggestedLabelsProvider, sharingOptionControl, null, new SearchTextStyle(this));
			searchPeopleOrCommunityControl.getText().setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.CENTER, true, false));
			searchPeopleOrCommunityControl.getText().addTraverseListener(new SearchTextTraverseListener(this));
			if (com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.SHOW_RECENT_PEOPLE.isTrue(new object[0]))
			{
				recentPeopleBtn = new com.daltedor.sharepoint.sidebar.controls.DisablingSupportedLabel(sharingOptionControl, (com.daltedor.common.ImageKey)com.daltedor.common.FabricImages.RECENT_ICON);
				recentPeopleBtn.setToolTipText(com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.ShareFilesDialog_SelectAFromListOfPeople);
				recentPeopleBtn.addSelectionListener(new RecentPeopleSelectionListener(this, combo2));
			}
			peopleOrCommunityToShareList = new com.daltedor.common.ui.widgets.ScrolledPanel(sharingOptionControl, org.eclipse.swt.SWT.BORDER | org.eclipse.swt.SWT.V_SCROLL);
			org.eclipse.swt.layout.GridData gridData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.CENTER, true, false, numColumns, 1);
			// Sizes are passed through JUIUtil.scale. The list asks for 80 by 450 before scaling.
			gridData.heightHint = com.daltedor.common.JUIUtil.scale(80);
			gridData.widthHint = com.daltedor.common.JUIUtil.scale(450);
			peopleOrCommunityToShareList.setLayoutData(gridData);
			peopleOrCommunityToShareList.setLayout(new org.eclipse.swt.layout.RowLayout());
			peopleOrCommunityToShareList.getVerticalBar().setIncrement(20);
			peopleOrCommunityToShareList.getVerticalBar().setPageIncrement(70);
			if (((ShareDialogBaseViewModel)viewModel).showAllowOthersToShareCheckbox())
			{
				org.eclipse.swt.widgets.Button button = new org.eclipse.swt.widgets.Button(sharingOptionControl, org.eclipse.swt.SWT.CHECK);
				button.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.LEFT, SWT.CENTER, false, false, 4, 1));
				button.setText(((ShareDialogBaseViewModel)viewModel).getAllowOthersToShareMessage());
				button.setSelection(((ShareDialogBaseModel)getModel()).isAllowOthersToShare());
				button.addSelectionListener(new AllowOthersToShareSelectionListener(this, button));
			}
			((ShareDialogBaseModel)getModel()).setEveryoneCanContribute(false);
			if (((ShareDialogBaseViewModel)viewModel).showEveryoneCanContributeChekbox())
			{
				createEveryoneCanContributeChekbox(sharingOptionControl, new org.eclipse.swt.layout.GridData(SWT.LEFT, SWT.CENTER, false, false, numColumns, 1));
			}
			if (((ShareDialogBaseViewModel)viewModel).showSharingNotesTextbox())
			{
				org.eclipse.swt.widgets.Label label = new org.eclipse.swt.widgets.Label(sharingOptionControl, org.eclipse.swt.SWT.NONE);
				label.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.LEFT, SWT.CENTER, false, false, numColumns, 1));
				label.setText(((ShareDialogBaseViewModel)viewModel).getSharingMessageLabel());
				org.eclipse.swt.widgets.Text text = new org.eclipse.swt.widgets.Text(sharingOptionControl, org.eclipse.swt.SWT.MULTI | org.eclipse.swt.SWT.WRAP | org.eclipse.swt.SWT.BORDER | org.eclipse.swt.SWT.V_SCROLL);
				org.eclipse.swt.layout.GridData gridData2 = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.CENTER, true, false, 4, 1);
				gridData2.heightHint = com.daltedor.common.JUIUtil.scale(50);
				text.setLayoutData(gridData2);
				if (null != ((ShareDialogBaseModel)getModel()).getSharingNotes())
				{
					text.setText(((ShareDialogBaseModel)getModel()).getSharingNotes());
				}
				text.addModifyListener(new SharingNotesModifyListener(this, text));
				text.addTraverseListener(new SharingNotesTraverseListener(this));
			}
			// Fills the tags from the model and moves keyboard focus into the search field.
			refreshPeopleOrCommunityToShareList();
			searchPeopleOrCommunityControl.getText().forceFocus();
		}

		/// <summary>
		/// Option 3 area: an optional everyone-can-contribute checkbox and a wrapping notes label.
		/// A wrapping label needs a width hint to break lines, so PublicNotesResizeListener keeps
		/// that hint equal to the area's width.
		/// </summary>
		private void createSharingPublicArea(org.eclipse.swt.widgets.Composite composite)
		{
			sharingOptionControl = new org.eclipse.swt.widgets.Composite(composite, org.eclipse.swt.SWT.NONE);
			org.eclipse.swt.layout.GridLayout gridLayout = new org.eclipse.swt.layout.GridLayout();
			gridLayout.marginWidth = 0;
			gridLayout.marginHeight = 0;
			sharingOptionControl.setLayout(gridLayout);
			sharingOptionControl.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.TOP, true, false));
			((ShareDialogBaseModel)getModel()).setEveryoneCanContribute(false);
			if (((ShareDialogBaseViewModel)viewModel).showEveryoneCanContributeChekboxWhenSharePublic())
			{
				createEveryoneCanContributeChekbox(sharingOptionControl, null);
			}
			org.eclipse.swt.widgets.Label label = new org.eclipse.swt.widgets.Label(sharingOptionControl, org.eclipse.swt.SWT.WRAP);
			org.eclipse.swt.layout.GridData gridData = new org.eclipse.swt.layout.GridData();
			label.setLayoutData(gridData);
			label.setText(((ShareDialogBaseViewModel)viewModel).getSharePublicNotes());
			sharingOptionControl.addControlListener(new PublicNotesResizeListener(this, gridData));
		}

		/// <summary>
		/// Read-only combo listing scope texts in getAvailableScopes order, so a selection index
		/// maps straight back into that array. The first scope is preselected. Callers also handle
		/// a null return from an override.
		/// </summary>
		protected internal virtual org.eclipse.swt.widgets.Combo createScopesCombo(org.eclipse.swt.widgets.Composite composite)
		{
			ShareDialogBaseViewModel.ShareWithScope[] availableScopes = ((ShareDialogBaseViewModel)viewModel).getAvailableScopes();
			org.eclipse.swt.widgets.Combo combo = new org.eclipse.swt.widgets.Combo(composite, org.eclipse.swt.SWT.READ_ONLY);
			for (int i = 0; i < availableScopes.Length; i++)
			{
				combo.add(availableScopes[i].getText());
			}
			combo.select(0);
			return combo;
		}

		/// <summary>
		/// Read-only combo listing permission names in getAvailablePermissions order. The listeners
		/// rely on this to turn the selected index into an access value. The first permission is
		/// preselected.
		/// </summary>
		protected internal virtual org.eclipse.swt.widgets.Combo createPermissionsCombo(org.eclipse.swt.widgets.Composite composite)
		{
			org.eclipse.swt.widgets.Combo combo = new org.eclipse.swt.widgets.Combo(composite, org.eclipse.swt.SWT.READ_ONLY);
			int[] availablePermissions = ((ShareDialogBaseViewModel)viewModel).getAvailablePermissions();
			foreach (int permission in availablePermissions)
			{
				combo.add(((ShareDialogBaseViewModel)viewModel).getSharePermissionDisplayName(permission));
			}
			combo.select(0);
			return combo;
		}

		/// <summary>
		/// layoutData may be null, as in the public area.
		/// </summary>
		private void createEveryoneCanContributeChekbox(org.eclipse.swt.widgets.Composite parent, object layoutData)
		{
			org.eclipse.swt.widgets.Button button = new org.eclipse.swt.widgets.Button(parent, org.eclipse.swt.SWT.CHECK);
			button.setLayoutData(layoutData);
			button.setText(((ShareDialogBaseViewModel)viewModel).getEveryoneCanContribute());
			button.addSelectionListener(new EveryoneCanContributeSelectionListener(this, button));
		}

		/// <summary>
		/// Disposes every tag and creates one per entry in the model's share-with list, in list
		/// order. Each tag gets its icon, a remove tooltip and a delete listener. Each tag's text
		/// is fitted to 390 pixels.
		/// </summary>
		protected internal virtual void refreshPeopleOrCommunityToShareList()
		{
			// The list is left alone once it has been disposed, for example after switching to
			// another option's area.
			if (peopleOrCommunityToShareList.isDisposed())
			{
				return;
			}
			org.eclipse.swt.widgets.Control[] children = peopleOrCommunityToShareList.getChildren();
			int i = 0;
			int count = children.Length;
			global::org.eclipse.swt.widgets.Control control;
			while (i < count)
			{
				control = children[i];
				control.dispose();
				i++;
			}
			java.util.Iterator iterator = ((ShareDialogBaseModel)getModel()).getShareWithList().iterator();
			while (iterator.hasNext())
			{
				global::com.daltedor.social.ISharingAssignment profile = (com.daltedor.social.ISharingAssignment)iterator.next();
				org.eclipse.swt.graphics.Image sharingAssignmentIcon = ((ShareDialogBaseViewModel)viewModel).getSharingAssignmentIcon(profile);
				global::com.daltedor.common.ui.widgets.TagLabel tagLabel = new com.daltedor.common.ui.widgets.TagLabel(peopleOrCommunityToShareList);
				tagLabel.setText(getDisplayName(profile, tagLabel, 390));
				tagLabel.setImage(sharingAssignmentIcon);
				tagLabel.setRemoveToolTip(((ShareDialogBaseViewModel)viewModel).getRemoveTooltip());
				tagLabel.addDeleteClickListener(new RemoveAssignmentSelectionListener(this, profile));
				if (_isVerticalIncrementSet)
				{
					continue;
				}
				// The first tag ever created sets the panel's vertical increment to the tag's
				// height plus the row spacing, and the flag keeps later tags from changing it.
				peopleOrCommunityToShareList.setVerticalIncrement(tagLabel.computeSize(SWT.DEFAULT, SWT.DEFAULT).y + ((org.eclipse.swt.layout.RowLayout)peopleOrCommunityToShareList.getLayout()).spacing);
				_isVerticalIncrementSet = true;
			}
			peopleOrCommunityToShareList.layout();
		}

		/// <summary>
		/// Empties the search field's value and closes its suggestion list.
		/// </summary>
		private void clearSearchPeopleOrCommunityControl()
		{
			searchPeopleOrCommunityControl.setValue(new object[0]);
			searchPeopleOrCommunityControl.closeSuggestedList();
		}

		/// <summary>
		/// Shortens the title so that title plus suffix fit within width pixels, measured with a GC
		/// on the tag. When the title is too wide, the space left after the suffix and "..." is
		/// used to estimate a cut in proportion, and then the title is trimmed one character at a
		/// time. Example: width 390, a suffix 40 wide and "..." 10 wide leave 340. A 200-character
		/// title 680 wide is first cut to 340*200/680 = 100 characters.
		/// </summary>
		private string getDisplayName(com.daltedor.social.ISharingAssignment entry, com.daltedor.common.ui.widgets.TagLabel tagLabel, int width)
		{
			string text = entry.Title;
			string displayNameSuffix = ((ShareDialogBaseViewModel)viewModel).getDisplayNameSuffix(entry);
			org.eclipse.swt.graphics.GC gC = new org.eclipse.swt.graphics.GC(tagLabel);
			try
			{
				int maxWidth = width - gC.textExtent(displayNameSuffix).x;
				int x = gC.textExtent(text).x;
				if (x > maxWidth)
				{
					maxWidth -= gC.textExtent("...").x;
					int start = maxWidth * text.Length / x;
					text = text.Substring(0, start);
					while (gC.textExtent(text).x > maxWidth)
					{
						text = text.Substring(0, text.Length - 1);
					}
					text = text + "...";
				}
			}
			finally
			{
				// The GC is disposed in finally, so its native resource is released even if
				// measuring throws.
				gC.dispose();
			}
			return text + displayNameSuffix;
		}

		/// <summary>
		/// Returns false when the view model reports the person's Id as the item's author. In that
		/// case it first shows an error and clears the search field. In every other case it returns
		/// true.
		/// </summary>
		private bool checkShareWithOwner(com.daltedor.social.ISharingAssignment person)
		{
			if (((ShareDialogBaseViewModel)viewModel).isAuthor(person.Id))
			{
				com.daltedor.common.JUIUtil.openErrorMessageBox(getShell().getText(), ((ShareDialogBaseViewModel)viewModel).getCannotShareWithOwnerMessage(), getShell());
				clearSearchPeopleOrCommunityControl();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a new SharingAssignment that copies every field of the pick except access, which
		/// comes from the permission choice. It then adds the assignment to the model and rebuilds
		/// the tags.
		/// </summary>
		private void applySelection(com.daltedor.social.ISharingAssignment selected, int access)
		{
			com.daltedor.social.SharingAssignment addedAssignment = new com.daltedor.social.SharingAssignment(selected.Id, selected.IdType, selected.PrincipalType, access, selected.Title, selected.CustomAccessLevel, selected.Properties);
			((ShareDialogBaseModel)getModel()).addUserProfileToShare(addedAssignment);
			refreshPeopleOrCommunityToShareList();
		}

		public ShareDialogBase(org.eclipse.swt.widgets.Shell parentShell, ShareDialogBaseViewModel viewModel)
			: base(parentShell, viewModel)
		{
			// searchScope must be set before the provider is built, because its value is passed to
			// the provider as the initial scope.
			searchScope = ShareDialogBaseViewModel.ShareWithScope.TEAM;
			selectedSharingOption = -1;
			suggestedLabelsProvider = new SuggestedPeopleOfGroupProvider(new SearchViewModelAdapter(this, viewModel), searchScope);
		}

		protected internal override void configureShell(org.eclipse.swt.widgets.Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(((ShareDialogBaseViewModel)viewModel).getDialogTitle());
			// Clears the shell image, so the title bar shows none.
			newShell.setImage((global::org.eclipse.swt.graphics.Image)null);
		}

		/// <summary>
		/// Stores the base composite as dialogAreaControl, where the option areas are later built,
		/// and gives it a scaled minimum width of 480. Title labels come first and the radio group
		/// after them.
		/// </summary>
		protected internal override org.eclipse.swt.widgets.Control createDialogArea(org.eclipse.swt.widgets.Composite parent)
		{
			dialogAreaControl = (org.eclipse.swt.widgets.Composite)base.createDialogArea(parent);
			org.eclipse.swt.layout.GridData gridData = (org.eclipse.swt.layout.GridData)dialogAreaControl.getLayoutData();
			gridData.minimumWidth = com.daltedor.common.JUIUtil.scale(480);
			dialogAreaControl.setLayoutData(gridData);
			createTitleArea(dialogAreaControl);
			createShareOptionsArea(dialogAreaControl);
			return dialogAreaControl;
		}

		/// <summary>
		/// base.createContents must have created the buttons before disableUI uses contentControl,
		/// cancelButton and shareButton. Initialization then runs in InitializationJob. Without
		/// initialization, the UI is enabled directly with changed false, so no extra layout or
		/// pack happens here.
		/// </summary>
		protected internal override org.eclipse.swt.widgets.Control createContents(org.eclipse.swt.widgets.Composite parent)
		{
			contentControl = base.createContents(parent);
			disableUI();
			if (((ShareDialogBaseViewModel)viewModel).isRequiredInitialization())
			{
				new InitializationJob(this, true).schedule();
			}
			else
			{
				enableUIAndSwitchSharingOption(false);
			}
			return contentControl;
		}

		/// <summary>
		/// Hook for subclasses, called through InitializationJob after the view model's postInit.
		/// It does nothing here.
		/// </summary>
		protected internal virtual void onAfterPostInit()
		{
		}

		/// <summary>
		/// For option 2, the share-with list must not be empty unless everyone can contribute. If
		/// the item is not yet shared publicly, a public community in the list needs a Yes to the
		/// confirmation. The notes length is then checked for every option. Option 3 asks for
		/// confirmation only when the view model supplies a non-empty message. Any failed check
		/// returns early and keeps the dialog open.
		/// </summary>
		protected internal override void okPressed()
		{
			if (2 == ((ShareDialogBaseModel)getModel()).getShareOption())
			{
				java.util.List shareWithList = ((ShareDialogBaseModel)getModel()).getShareWithList();
				if (0 == shareWithList.size() && !((ShareDialogBaseModel)getModel()).isEveryoneCanContribute())
				{
					com.daltedor.common.JUIUtil.openErrorMessageBox(getShell().getText(), ((ShareDialogBaseViewModel)viewModel).getShareWithListEmptyMessage(), getShell());
					return;
				}
				if (!((ShareDialogBaseViewModel)viewModel).isSharedPublic())
				{
					int hasPublicCommunity = (com.daltedor.common.collections.JColl.isAny(shareWithList, new PublicCommunityPredicate(this)) ? 1 : 0);
					if (hasPublicCommunity != 0 && SWT.YES != com.daltedor.common.JUIUtil.openQuestionMessageBox(getShell().getText(), ((ShareDialogBaseViewModel)viewModel).getShareWithPublicCommunityConfirmMessage(), getShell(), true))
					{
						return;
					}
				}
			}
			if (!((ShareDialogBaseViewModel)viewModel).isShareNotesLenValid(((ShareDialogBaseModel)((ShareDialogBaseViewModel)viewModel).getModel()).getSharingNotes()))
			{
				com.daltedor.common.JUIUtil.openErrorMessageBox(getShell().getText(), DialogMessages.MessageTooLong, getShell());
				return;
			}
			if (3 == ((ShareDialogBaseModel)getModel()).getShareOption())
			{
				string sharePublicConfirmMessage = ((ShareDialogBaseViewModel)viewModel).getSharePublicConfirmMessage();
				if (com.daltedor.common.JTextUtil.notEmpty(sharePublicConfirmMessage) && SWT.YES != com.daltedor.common.JUIUtil.openQuestionMessageBox(getShell().getText(), sharePublicConfirmMessage, getShell(), true))
				{
					return;
				}
			}
			base.okPressed();
		}

		/// <summary>
		/// Both buttons are kept so disableUI and enableUI can change them. Share is the default
		/// button.
		/// </summary>
		protected internal override void createButtonsForButtonBar(org.eclipse.swt.widgets.Composite parent)
		{
			shareButton = createButton(parent, org.eclipse.jface.dialogs.IDialogConstants.OK_ID, ((ShareDialogBaseViewModel)viewModel).getShareButtonText(), true);
			cancelButton = createButton(parent, org.eclipse.jface.dialogs.IDialogConstants.CANCEL_ID, org.eclipse.jface.dialogs.IDialogConstants.__Fields.CANCEL_LABEL, false);
		}

		/// <summary>
		/// Static accessors that let the package's listeners, runnables and job read and call the
		/// dialog's private members. accessViewModel returns object, so callers cast it to
		/// ShareDialogBaseViewModel.
		/// </summary>
		internal static object accessViewModel(ShareDialogBase dialog)
		{
			return dialog.viewModel;
		}

		internal static void accessEnableUIAndSwitchSharingOption(ShareDialogBase dialog, bool fromAsyncCall)
		{
			dialog.enableUIAndSwitchSharingOption(fromAsyncCall);
		}

		internal static void accessHandleError(ShareDialogBase dialog, System.Exception t, string str)
		{
			dialog.handleError(t, str);
		}

		internal static void accessSetReturnCode(ShareDialogBase dialog, int returnCode)
		{
			dialog.setReturnCode(returnCode);
		}

		internal static void accessSwitchSharingOption(ShareDialogBase dialog, org.eclipse.swt.widgets.Composite composite, int sharingOption, bool changed)
		{
			dialog.switchSharingOption(composite, sharingOption, changed);
		}

		internal static ShareDialogBaseViewModel.ShareWithScope accessSearchScope(ShareDialogBase dialog)
		{
			return dialog.searchScope;
		}

		internal static void accessClearSearchPeopleOrCommunityControl(ShareDialogBase dialog)
		{
			dialog.clearSearchPeopleOrCommunityControl();
		}

		internal static void accessSetSearchScope(ShareDialogBase dialog, ShareDialogBaseViewModel.ShareWithScope scope)
		{
			dialog.searchScope = scope;
		}

		internal static com.daltedor.sharepoint.sidebar.controls.ClickableLabel accessRecentPeopleBtn(ShareDialogBase dialog)
		{
			return dialog.recentPeopleBtn;
		}

		internal static com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList accessSearchPeopleOrCommunityControl(ShareDialogBase dialog)
		{
			return dialog.searchPeopleOrCommunityControl;
		}

		internal static bool accessCheckShareWithOwner(ShareDialogBase dialog, com.daltedor.social.ISharingAssignment person)
		{
			return dialog.checkShareWithOwner(person);
		}

		internal static void accessSetRestoreText(ShareDialogBase dialog, bool restoreText)
		{
			dialog._restoreText = restoreText;
		}

		internal static void accessApplySelection(ShareDialogBase dialog, com.daltedor.social.ISharingAssignment selected, int access)
		{
			dialog.applySelection(selected, access);
		}

		internal static bool accessRestoreText(ShareDialogBase dialog)
		{
			return dialog._restoreText;
		}

		internal static org.eclipse.swt.widgets.Composite accessSharingOptionControl(ShareDialogBase dialog)
		{
			return dialog.sharingOptionControl;
		}
	}
}
