/*
 * Shows a dialog for an upload that conflicts with existing content, letting the user either save
 * the upload as a new version of a conflicting item or upload it as a new file under a different
 * name. The widgets read their initial state from the view model and write each change back to it:
 * overwrite flag, change comment and destination name. The base class's createContents builds the
 * dialog area and button bar first; only then can the radio listeners and the mode-dependent
 * enabling be applied, because they need the buttons. Overwrite choices close the dialog at once,
 * while a new name is checked on a background job whose result is applied on the UI thread.
 */
using System;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.common.ui.widgets;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using java.util;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public class OverrideBehaviorDialog : com.daltedor.common.ui.widgets.Dialog
    {
        /// <summary>
        /// Key under which each table column stores its TableVisibleColumn and each filled row
        /// stores its ViewItem, so later code can get the model object back from a widget.
        /// </summary>
        private const String ModelKey = "--model--";
        /// <summary>
        /// Button id for the optional OK-to-all button; buttonPressed passes it on unchanged as the
        /// dialog's return code.
        /// </summary>
        public const int OkToAll_ID = 2;

        private Button newVersionOption = null;
        private Button newFileOption = null;
        /// <summary>
        /// Controls that setEnabled turns off and back on together while a name is being validated.
        /// Cancel is never added, so the user can still leave the dialog during validation.
        /// </summary>
        private java.util.List disableEnableControls = null;

        /// <summary>
        /// Stays null when the new version option has a disabled reason; the code that uses it
        /// checks for null.
        /// </summary>
        private Table itemsConflictTable = null;

        /// <summary>
        /// Created only when the view model asks for a change comment; a null value tells
        /// validateForm to skip the length check.
        /// </summary>
        private Text txtChangeComment = null;

        /// <summary>
        /// Created the first time a comment is too long, then only shown or hidden; close disposes
        /// it.
        /// </summary>
        private ToolTip _validationBalloon = null;

        private Text newFileName = null;
        /// <summary>
        /// Static, so the scaling runs once when the type is first used, not once per dialog.
        /// </summary>
        private static int DialogContentWidth = JUIUtil.scale(400);

        public OverrideBehaviorDialog(Shell parentShell, OverrideBehaviorDialogViewModel viewModel)
            : base(parentShell, viewModel)
        {
            disableEnableControls = new ArrayList();
        }

        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            // Clears the window icon that the base configuration may have set.
            newShell.setImage((Image)null);
            newShell.setText(((OverrideBehaviorDialogViewModel)viewModel).getDialogTitle());
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite composite = (Composite)base.createDialogArea(parent);

            GridData layoutData = (GridData)composite.getLayoutData();
            GridLayout layout = (GridLayout)composite.getLayout();
            // DialogContentWidth has already been scaled, so only the margins and padding are
            // passed through JUIUtil.scale.
            layoutData.widthHint = DialogContentWidth + JUIUtil.scale(layout.marginWidth * 2 + 70);

            // Children are added in this order, so the message comes first, then the new version
            // section, then the new file option.
            createTitle(composite);
            createNewVersionOption(composite);
            createNewFileOption(composite);

            return composite;
        }

        protected internal override Control createContents(Composite parent)
        {
            Control control = base.createContents(parent);
            // These calls must come after base.createContents, because both the radio buttons and
            // the button bar must already exist.
            initRadioButtons();
            initOverrideOption();
            return control;
        }

        protected internal override void createButtonsForButtonBar(Composite parent)
        {
            // The last argument makes OK the default button, so Enter triggers it.
            Button okButton = createButton(parent, IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, true);
            disableEnableControls.add(okButton);
            OverrideBehaviorDialogViewModel overrideDlgVM = (OverrideBehaviorDialogViewModel)viewModel;
            // The OK-to-all button is offered only for a multi-file upload with exactly one
            // conflicting target whose new version option is enabled.
            if (overrideDlgVM.isMultiFile() && overrideDlgVM.getTargetConflicts().Length == 1 && overrideDlgVM.isNewVersionOptionEnabled())
            {
                Button okAlltButton = createButton(parent, OkToAll_ID, CommonMessages.OkToAll, false);
                disableEnableControls.add(okAlltButton);
            }
            createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.CANCEL_LABEL, false);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createTitle(Composite parent)
        {
            // With SWT.WRAP and a horizontally grabbing FILL layout, a long conflict message wraps
            // to the width hint set in createDialogArea.
            Label titleLabel = new Label(parent, SWT.WRAP);
            titleLabel.setText(((OverrideBehaviorDialogViewModel)viewModel).getConflictMessage(((OverrideBehaviorDialogViewModel)viewModel).getDestinationName(), ((OverrideBehaviorDialogViewModel)viewModel).getTargetConflicts()));
            titleLabel.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createNewVersionOption(Composite topParent)
        {
            newVersionOption = new Button(topParent, SWT.RADIO);
            // The Boolean stored here is what the shared selection handler passes to setOverwrite;
            // the new file radio stores false.
            newVersionOption.setData(true);
            newVersionOption.setText(((OverrideBehaviorDialogViewModel)viewModel).getOverwriteOptionText());
            newVersionOption.setSelection(((OverrideBehaviorDialogViewModel)viewModel).isOverwrite());

            TightContainer versionSection = new TightContainer(topParent, SWT.NONE, 1, false, 0, 5, 0, 0);
            versionSection.setVerticalSpacing(5);
            versionSection.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));

            // A null reason means the new version option is usable. Any other value disables the
            // radio and shows the reason instead of the table and comment field.
            String disabledReason = ((OverrideBehaviorDialogViewModel)viewModel).getNewVersionOptionDisabledReason();
            if (disabledReason == null)
            {
                // The radio is added to the toggle list only in this branch, so re-enabling after
                // validation never turns on a radio that was disabled for a reason.
                disableEnableControls.add(newVersionOption);
                disableEnableControls.add(createItemsConflictTable(versionSection));

                if (((OverrideBehaviorDialogViewModel)viewModel).getShowChangeComment())
                {
                    // changeComment section title
                    Label changeCommentTitle = new Label(versionSection, SWT.NONE);
                    GridData layoutData1 = new GridData(SWT.LEFT, SWT.TOP, false, false);
                    changeCommentTitle.setLayoutData(layoutData1);
                    // Only checked in debug builds; in release builds a null title is passed
                    // straight to setText.
                    System.Diagnostics.Debug.Assert(((OverrideBehaviorDialogViewModel)viewModel).getChangeCommentTitle() != null);
                    changeCommentTitle.setText(((OverrideBehaviorDialogViewModel)viewModel).getChangeCommentTitle());

                    // changeComment section
                    txtChangeComment = new Text(versionSection, SWT.WRAP | SWT.MULTI | SWT.V_SCROLL | SWT.BORDER);

                    if (((OverrideBehaviorDialogViewModel)viewModel).getChangeComment() != null)
                    {
                        txtChangeComment.setText(((OverrideBehaviorDialogViewModel)viewModel).getChangeComment());
                    }

                    GridData changeCommentLayoutData1 = new GridData(SWT.FILL, SWT.TOP, true, false);
                    // A fixed height of 35 pixels, not passed through JUIUtil.scale like the
                    // dialog width.
                    changeCommentLayoutData1.heightHint = 35;
                    txtChangeComment.setLayoutData(changeCommentLayoutData1);
                    // Each edit re-validates the form and stores the text in the view model.
                    txtChangeComment.addModifyListener(new ModifyListenerAnonymousInnerClassHelper(this));
                    txtChangeComment.addTraverseListener(new TraverseListenerAnonymousInnerClassHelper(this));
                }
            }
            else
            {
                newVersionOption.setEnabled(false);
                Label overwriteReselonLabbel = new Label(versionSection, SWT.WRAP);
                overwriteReselonLabbel.setText(disabledReason);
                overwriteReselonLabbel.setLayoutData(new GridData(SWT.LEFT, SWT.TOP, true, false));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createNewFileOption(Composite parent)
        {
            newFileOption = new Button(parent, SWT.RADIO);
            newFileOption.setData(false);
            newFileOption.setText(DialogMessages.OverrideBehaviorDialog_UploadNewFile);
            // Selected as the opposite of the new version radio, so exactly one of the two starts
            // selected.
            newFileOption.setSelection(!((OverrideBehaviorDialogViewModel)viewModel).isOverwrite());
            disableEnableControls.add(newFileOption);

            newFileName = new Text(parent, SWT.BORDER);
            newFileName.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
            // Starts with the current destination name; the listener writes every edit back to the
            // view model, and the name is checked only when OK is pressed.
            newFileName.setText(((OverrideBehaviorDialogViewModel)viewModel).getDestinationName());
            newFileName.addModifyListener(new ModifyListenerAnonymousInnerClassHelper2(this));
            disableEnableControls.add(newFileName);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initRadioButtons()
        {
            // One adapter serves both radios; it tells them apart by the Boolean each button
            // stores.
            SelectionAdapter selectionAdapter = new SelectionAdapterAnonymousInnerClassHelper(this);

            Button[] radioButtons = new Button[] { newVersionOption, newFileOption };
            foreach (Button radioButton in radioButtons)
            {
                radioButton.addSelectionListener(selectionAdapter);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initOverrideOption()
        {

            // Enables the controls that belong to the chosen mode: the name field for a new file,
            // and the comment, table and OK-to-all for a new version. setEnabled(true) calls this
            // again to undo the bulk enabling of controls that do not match the mode.
            newFileName.setEnabled(!((OverrideBehaviorDialogViewModel)viewModel).isOverwrite());
            if (txtChangeComment != null)
            {
                txtChangeComment.setEnabled(((OverrideBehaviorDialogViewModel)viewModel).isOverwrite());
            }

            if (itemsConflictTable != null)
            {
                itemsConflictTable.setEnabled(((OverrideBehaviorDialogViewModel)viewModel).isOverwrite());
            }


            // getButton returns null when createButtonsForButtonBar did not add OK-to-all.
            Button okAlltButton = getButton(OkToAll_ID);
            if (okAlltButton != null)
            {
                okAlltButton.setEnabled(((OverrideBehaviorDialogViewModel)viewModel).isOverwrite());
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isNameColumn(TableVisibleColumn col)
        {
            // Compares the column's internal name, not its display text, and is case-sensitive.
            return "Name".Equals(col.getName());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Table createItemsConflictTable(Composite parent)
        {
            itemsConflictTable = new Table(parent, SWT.BORDER | SWT.FULL_SELECTION | SWT.SINGLE);
            itemsConflictTable.setHeaderVisible(true);
            itemsConflictTable.setLinesVisible(true);


            TableVisibleColumn[] columns = ((OverrideBehaviorDialogViewModel)viewModel).getConflictColumns();

            foreach (TableVisibleColumn column in columns)
            {
                TableColumn col = new TableColumn(itemsConflictTable, SWT.NONE);
                if (column.getFieldDefinition() != null)
                {
                    // A field definition's display name is preferred over the column's own display
                    // name.
                    col.setText(column.getFieldDefinition().getDisplayName());
                }
                else
                {
                    col.setText(column.getDisplayName());
                }
                col.setData(ModelKey, column);
            }

            // This enabled state also decides below whether folder rows are left empty.
            newVersionOption.setEnabled(((OverrideBehaviorDialogViewModel)viewModel).isNewVersionOptionEnabled());
            foreach (ContentNode node in ((OverrideBehaviorDialogViewModel)viewModel).getTargetConflicts())
            {
                // The row is created before the folder check, so a skipped folder still gives an
                // empty row with no ModelKey data that counts in getItemCount.
                TableItem i = new TableItem(itemsConflictTable, SWT.NONE);

                if (node is Folder && newVersionOption.isEnabled())
                {
                    continue;
                }

                ViewItem item = ViewItem.createViewItem(node, ((OverrideBehaviorDialogViewModel)viewModel).getSiteConfiguration());

                // Index j matches the order in which the columns were created above, so each cell
                // lines up with its header.
                for (int j = 0; j < columns.Length; j++)
                {
                    String value = item.getValueForColumn(columns[j].getName(), columns[j].getFieldName());
                    i.setText(j, isNameColumn(columns[j]) ? JTextUtil.useLeftToRightEmbedding(value) : value);
                }

                i.setData(ModelKey, item);
            }

            // Each column is packed to fit its content, and only the name column is capped. A name
            // column packed to 220 is set to 150, while one packed to 120 keeps its width.
            TableColumn[] tableColumns = itemsConflictTable.getColumns();
            foreach (TableColumn col in tableColumns)
            {
                col.pack();
                if (isNameColumn((TableVisibleColumn)(col.getData(ModelKey))))
                {
                    if (col.getWidth() < 150)
                    {
                        continue;
                    }
                    col.setWidth(150);
                }
            }

            GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
            // Height of one line of table text plus one pixel, used as the unit for the height
            // hint.
            int headerItemHeight = JUIUtil.getTextHeight(itemsConflictTable) + 1;
            int itemCount = itemsConflictTable.getItemCount();
            // -> Leave size by default (and with scroll) if there are 3,4 or 5 items
            if (itemCount < 3 || itemCount > 5)
            {
                // For 2 items: Min(4,2)+1 = 3 and Max(6,3) = 6; for 8 items: Min(4,8)+1 = 5 and
                // Max(6,5) = 6. In both cases the hint comes to six units plus 6 pixels.
                gridData.heightHint = headerItemHeight * System.Math.Max(6, System.Math.Min(4, itemCount) + 1) + 6;
            }
            itemsConflictTable.setLayoutData(gridData);

            // Selecting the first row means buttonPressed finds one selected row unless the user
            // changes it.
            itemsConflictTable.select(0);
            return itemsConflictTable;
        }

        public override bool close()
        {
            // The balloon belongs to this dialog, so it is disposed before the base class closes
            // the shell.
            JUIUtil.safeDispose(_validationBalloon);
            return base.close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void validateNewFileName()
        {
            // The controls stay locked until the job's UI callback either closes the dialog or
            // calls setEnabled(true).
            setEnabled(false);

            new JobAnonymousInnerClassHelper(this).schedule();
        }

        #region TextAreaValidation

        /// <summary>
        /// Cursors saved when the controls are disabled and restored when they are enabled again.
        /// </summary>
        private Cursor defaultCursor;
        private Cursor defaultCancelButtonCursor;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void setEnabled(bool enabled)
        {
            var iterator = disableEnableControls.iterator();
            while (iterator.hasNext())
            {
                Control control = (Control)iterator.next();
                control.setEnabled(enabled);
            }

            Control shell = getContents();
            Button cancelButton = getButton(IDialogConstants.CANCEL_ID);
            // Enabling calls initOverrideOption after the loop, so controls of the mode that is
            // not chosen end up disabled again.
            if (enabled)
            {
                initOverrideOption();
                shell.setCursor(defaultCursor);
                cancelButton.setCursor(defaultCancelButtonCursor);

            }
            else
            {
                // The current cursors are saved before the wait cursor replaces them, so enabling
                // can restore them.
                defaultCursor = shell.getCursor();
                defaultCancelButtonCursor = cancelButton.getCursor();
                // -> wait
                shell.setCursor(shell.getDisplay().getSystemCursor(SWT.CURSOR_WAIT));
                // Cancel keeps an arrow cursor so it still looks clickable while the rest of the
                // dialog shows the wait cursor.
                cancelButton.setCursor(shell.getDisplay().getSystemCursor(SWT.CURSOR_ARROW));
            }
        }

        #endregion


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool getOkButtonEnableStateByText(String text)
        {
            OverrideBehaviorDialogViewModel overrideVM = ((OverrideBehaviorDialogViewModel)viewModel);
            // The length limit applies only when a comment is shown and a target folder exists; in
            // every other case the result is true.
            if (overrideVM.getShowChangeComment() && overrideVM.getTargetFolder() != null)
            {
                Button okButton = getButton(IDialogConstants.OK_ID);
                int textMaxLength = overrideVM.getChangeCommentTextMaxLength();

                // Trim() is applied before the length is compared, so leading and trailing spaces
                // do not count. A comment exactly at the maximum length is accepted.
                if (overrideVM.isOverwrite() && text.Trim().Length > textMaxLength)
                {
                    // The balloon is placed under the horizontal center of the OK button,
                    // converted to display coordinates. It is positioned only once, when created,
                    // and later shown or hidden.
                    if (_validationBalloon == null)
                    {
                        // calc location of popup tip
                        Point loc1 = new Point(okButton.getLocation().x + okButton.getSize().x / 2, okButton.getLocation().y + okButton.getSize().y);
                        Point location = okButton.getParent().toDisplay(loc1);
                        _validationBalloon = JUIUtil.createBalloonTip(getShell(), location, DialogMessages.MessageTooLong, DialogMessages.MessageTooLongToPost, 8, false);
                    }
                    _validationBalloon.setVisible(true);
                    return false;
                }
                else if (_validationBalloon != null)
                {
                    _validationBalloon.setVisible(false);
                }
            }
            // True also covers new-file mode with a long comment, because the length test above
            // requires isOverwrite.
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void validateForm()
        {
            // When there is no comment field, OK is enabled without checks; otherwise the
            // comment's length decides.
            bool showChangeComments = txtChangeComment == null;
            bool okEnabled = showChangeComments || getOkButtonEnableStateByText(txtChangeComment.getText());
            Button okButton = getButton(IDialogConstants.OK_ID);
            okButton.setEnabled(okEnabled);

            Button okToAllButton = getButton(OkToAll_ID);
            if (okToAllButton != null)
            {
                // OK-to-all needs both a valid comment and the new version radio selected.
                okToAllButton.setEnabled(okEnabled && newVersionOption.getSelection() ? true : false);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void buttonPressed(int buttonId)
        {
            // Cancel, or any button in overwrite mode, closes at once with the button id as return
            // code. In new-file mode, OK starts asynchronous name validation and the dialog stays
            // open.
            if (buttonId == IDialogConstants.CANCEL_ID || ((OverrideBehaviorDialogViewModel)viewModel).isOverwrite())
            {
                setReturnCode(buttonId);
                // When the table holds exactly one selected row, that row's item is attached to
                // the upload item as the target document.
                if (buttonId != IDialogConstants.CANCEL_ID && JColl.hasSingleElement(itemsConflictTable.getSelection()))
                {
                    // This reads the row's ModelKey data as a DocumentItem. An empty folder row
                    // has no data and is skipped.
                    DocumentItem selecteDocumentItem = (DocumentItem)(itemsConflictTable.getSelection()[0]).getData(ModelKey);
                    if (selecteDocumentItem != null)
                    {
                        // The document comes from the selected row, so the chosen conflicting item
                        // is the one that gets the new version.
                        UploadFilesAdapter.setDocument((((OverrideBehaviorDialogViewModel)viewModel).getUploadItem()), selecteDocumentItem.getDocument());
                    }
                }
                close();
            }
            else
            {
                validateNewFileName();
            }
        }

        internal class ModifyListenerAnonymousInnerClassHelper : java.lang.Object, ModifyListener
        {
            public ModifyListenerAnonymousInnerClassHelper(OverrideBehaviorDialog outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            internal OverrideBehaviorDialog outerInstance;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public virtual void modifyText(ModifyEvent e)
            {
                // Validation runs on the text already shown; the view model then receives the
                // comment on every keystroke.
                outerInstance.validateForm();
                ((OverrideBehaviorDialogViewModel)(object)outerInstance.viewModel).setChangeComment(outerInstance.txtChangeComment.getText());
            }
        }

        internal class TraverseListenerAnonymousInnerClassHelper : java.lang.Object, TraverseListener
        {
            public TraverseListenerAnonymousInnerClassHelper(OverrideBehaviorDialog outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            internal OverrideBehaviorDialog outerInstance;

            public virtual void keyTraversed(TraverseEvent e)
            {
                // Page-next and page-previous are allowed to traverse; other keys keep the text
                // field's default behavior.
                if (e.detail == SWT.TRAVERSE_PAGE_NEXT || e.detail == SWT.TRAVERSE_PAGE_PREVIOUS)
                {
                    // move focus to the next control
                    e.doit = true;
                }
            }
        }

        internal class ModifyListenerAnonymousInnerClassHelper2 : java.lang.Object, ModifyListener
        {
            public ModifyListenerAnonymousInnerClassHelper2(OverrideBehaviorDialog outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            internal OverrideBehaviorDialog outerInstance;

            /// <summary>
            /// Each edit becomes the view model's destination name, which validateDestinationName
            /// later checks.
            /// </summary>
            public virtual void modifyText(ModifyEvent e)
            {
                ((OverrideBehaviorDialogViewModel)(object)outerInstance.viewModel).setDestinationName(outerInstance.newFileName.getText());
            }
        }

        internal class SelectionAdapterAnonymousInnerClassHelper : SelectionAdapter
        {
            public SelectionAdapterAnonymousInnerClassHelper(OverrideBehaviorDialog outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            internal OverrideBehaviorDialog outerInstance;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override void widgetSelected(SelectionEvent e)
            {
                Button selectedButton = (Button)e.widget;
                // A radio that loses its selection also fires this event; only the newly selected
                // button is handled, so the overwrite flag is set once per change.
                if (selectedButton.getSelection())
                {
                    // Reads the Boolean that createNewVersionOption or createNewFileOption stored
                    // on the button.
                    bool selected = (Boolean)selectedButton.getData();
                    ((OverrideBehaviorDialogViewModel)(object)outerInstance.viewModel).setOverwrite(selected);
                    // setOverwrite must run first, since both following calls read isOverwrite.
                    outerInstance.initOverrideOption();
                    outerInstance.validateForm();
                }
            }
        }

        internal class JobAnonymousInnerClassHelper : SecondJob
        {
            public JobAnonymousInnerClassHelper(OverrideBehaviorDialog outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            internal OverrideBehaviorDialog outerInstance;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected internal override void run()
            {
                // The view model is asked to validate the name, then the result is passed back to
                // the UI thread through asyncExec, since only that thread may touch the widgets.
                string error = ((OverrideBehaviorDialogViewModel)(object)outerInstance.viewModel).validateDestinationName();
                JUIUtil.asyncExec(new RunnableAnonymousInnerClassHelper(this, error));
            }

            internal class RunnableAnonymousInnerClassHelper : java.lang.Object, java.lang.Runnable
            {
                public RunnableAnonymousInnerClassHelper(JobAnonymousInnerClassHelper outerInstance, string STR)
                {
                    this.outerInstance = outerInstance;
                    this.STR = STR;
                }

                internal JobAnonymousInnerClassHelper outerInstance;


                /// <summary>
                /// Error message from validateDestinationName, or null when the name passed.
                /// </summary>
                private string STR;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public virtual void run()
                {
                    // The dialog may have been closed, for example by Cancel, before this callback
                    // runs; then nothing is done.
                    if (JUIUtil.isDisposedOrNull(outerInstance.outerInstance.getShell()))
                    {
                        return;
                    }

                    if (STR == null)
                    {
                        // A valid new name means no existing document is targeted, so the upload
                        // item's document is cleared before OK is returned.
                        UploadFilesAdapter.setDocument((((OverrideBehaviorDialogViewModel)(object)outerInstance.outerInstance.viewModel).getUploadItem()), null);
                        outerInstance.outerInstance.setReturnCode(IDialogConstants.OK_ID);
                        outerInstance.outerInstance.close();
                    }
                    else
                    {
                        // The controls are enabled again first, so the user can fix the name after
                        // closing the error box.
                        outerInstance.outerInstance.setEnabled(true);
                        JUIUtil.openErrorMessageBox(SideBarMessages.UploadDocumentsTitle, STR, outerInstance.outerInstance.getShell());
                    }
                }
            }
        }
    }
}
