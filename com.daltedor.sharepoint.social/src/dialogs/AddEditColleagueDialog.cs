/*
 * Shows a dialog for adding or editing a colleague, where the user picks an existing group or
 * types a new one, chooses who may see the colleague and whether to add them to the team or
 * workgroup. The constructor seeds a ColleagueData from the colleague's stored properties.
 * createDialogArea builds the widgets and starts a LoadGroupsOperation, which fills the group
 * combo through PopulateGroupsRunnable or cancels the dialog through CancelOnErrorRunnable.
 * okPressed copies the widget state back into ColleagueData, which callers read through the public
 * getters once the dialog has closed.
 */
namespace com.daltedor.sharepoint.social.dialogs {
    using System;

    using com.daltedor.common;
    using com.daltedor.common.controls;
    using com.daltedor.contentlibrary;
    using com.daltedor.sharepoint.sidebar.controls;
    using com.daltedor.sharepoint.sidebar.social;
    using com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations;
    using ikvm.@internal;
    using java.util;
    using java.util.function;
    using java.util.logging;
    using org.eclipse.jface.dialogs;
    using org.eclipse.swt;
    using org.eclipse.swt.events;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.layout;
    using org.eclipse.swt.widgets;
    using org.eclipse.ui.views.markers;

    public class AddEditColleagueDialog : org.eclipse.jface.dialogs.Dialog {
        /// <summary>
        /// Holds the three values the dialog edits. The dialog and its nested classes reach them
        /// through the static accessors below, not the fields directly.
        /// </summary>
        internal class ColleagueData : java.lang.Object {
            private bool _addToMyTeam;
            private string _group;
            private int _privacy;

            internal AddEditColleagueDialog _dialog;

            /// <summary>
            /// A null colleague means add mode, and the fields keep their defaults: false, a null
            /// group and privacy 0.
            /// </summary>
            internal ColleagueData(AddEditColleagueDialog dialog, UserProperties colleague) {
                this._dialog = dialog;
                if (colleague != null) {
                    // Boolean.parseBoolean yields false for anything but a case-insensitive
                    // "true", including null.
                    this._addToMyTeam = java.lang.Boolean.parseBoolean(PredefinedUserProperties.getIsInWorkGroup(colleague));
                    this._group = PredefinedUserProperties.getGroup(colleague);
                    // Integer.parseInt throws NumberFormatException on a null or non-numeric
                    // value, so the dialog's constructor fails in that case. The number is later
                    // used as an index into the show-to combo.
                    this._privacy = java.lang.Integer.parseInt(PredefinedUserProperties.getPrivacy(colleague));
                }
            }

            internal static void setAddToMyTeam(AddEditColleagueDialog.ColleagueData data, bool b) {
                data._addToMyTeam = b;
            }

            internal static void setGroup(AddEditColleagueDialog.ColleagueData data, string str) {
                data._group = str;
            }

            internal static void setPrivacy(AddEditColleagueDialog.ColleagueData data, int i) {
                data._privacy = i;
            }

            internal static int getPrivacy(AddEditColleagueDialog.ColleagueData data) {
                return data._privacy;
            }

            internal static bool getAddToMyTeam(AddEditColleagueDialog.ColleagueData data) {
                return data._addToMyTeam;
            }

            internal static string getGroup(AddEditColleagueDialog.ColleagueData data) {
                return data._group;
            }
        }

        /// <summary>
        /// Assigned once in the static constructor and shared by every instance, for example as the
        /// MnemonicsManager's logger.
        /// </summary>
        private static Logger Log;
        /// <summary>
        /// Group name preselected in add mode. In 2010 mode it is also the placeholder when the
        /// server returns no groups, and it is turned into a null group on OK.
        /// </summary>
        private const string GENERAL = "General";
        private string _title;
        private Point _absoluteCoordinates;
        /// <summary>
        /// True when a colleague was passed in; it decides whether stored values preselect the
        /// show-to combo, the team checkbox and the group combo.
        /// </summary>
        private bool _editMode;
        private AddEditColleagueDialog.ColleagueData _colleagueData;
        /// <summary>
        /// Read once in the constructor. It switches the team and workgroup labels and enables the
        /// special handling of the General group.
        /// </summary>
        private bool _is2010;
        /// <summary>
        /// Created disabled. It is enabled only by PopulateGroupsRunnable, when groups exist, or by
        /// the two listeners, once a group is chosen or typed.
        /// </summary>
        private Button _okButton;
        private Button _addToMyTeamButton;
        private Combo _groupsCombo;
        private Button _existingGroupButton;
        private Text _newGroup;
        private Button _newGroupButton;
        private Combo _showToCombo;
        private ColleagueOperation _ownerOp;

        private static CallerID CallerId;

        /// <summary>
        /// ownerOp supplies the window title, which is the owner's display name, and receives load
        /// errors. A non-null colleague switches the dialog into edit mode.
        /// </summary>
        public AddEditColleagueDialog(Shell shell, Point absoluteCoordinates, ColleagueOperation ownerOp, UserProperties colleague)
         : 
            base(shell) {
            this._ownerOp = ownerOp;
            this._title = ownerOp.getUserInfo().getDisplayName();
            this._absoluteCoordinates = absoluteCoordinates;
            this._editMode = colleague != null;
            this._colleagueData = new AddEditColleagueDialog.ColleagueData(this, colleague);
            this._is2010 = UserProfileHelper.getSocialServerConfiguration().getIsExtendedSocialServer();
        }

        /// <summary>
        /// Places the dialog at the screen coordinates given to the constructor and ignores the
        /// computed size.
        /// </summary>
        protected internal override Point getInitialLocation(Point initialSize) {
            return this._absoluteCoordinates;
        }

        protected internal override void createButtonsForButtonBar(Composite parent) {
            // Kept in a field so the listeners and the group loader can toggle it. It stays
            // disabled until a valid group choice exists.
            this._okButton = base.createButton(parent, IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, true);
            this._okButton.setEnabled(false);
            base.createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.CANCEL_LABEL, false);
        }

        protected internal override void configureShell(Shell shell) {
            base.configureShell(shell);
            shell.setText(this._title);
            shell.setImage(FabricImages.__n09a58f3492236dd4a8597b4c.getImage());
        }

        /// <summary>
        /// Ignores the requested style and always applies the same fixed style value.
        /// </summary>
        protected internal override void setShellStyle(int style) {
            base.setShellStyle(67680);
        }

        /// <summary>
        /// One MnemonicsManager is shared by both areas. The group area is built first and starts
        /// loading the groups while the rest of the dialog is still being created.
        /// </summary>
        protected internal override Control createDialogArea(Composite parent) {
            Composite composite = (Composite)base.createDialogArea(parent);
            MnemonicsManager mnemonicsManager = new MnemonicsManager(AddEditColleagueDialog.Log);
            this.createAddToAGroupArea(composite, mnemonicsManager);
            this.createSeparator(composite);
            this.createShowToArea(composite, mnemonicsManager);
            return composite;
        }

        /// <summary>
        /// Example: with the existing-group radio selected and "Sales" in the combo, the group is
        /// "Sales". In 2010 mode, an exact, case-sensitive "General" becomes null. With the
        /// new-group radio selected, the typed text is taken as it stands.
        /// </summary>
        protected internal override void okPressed() {
            string group;
            ColleagueData.setAddToMyTeam(this._colleagueData, this._addToMyTeamButton.getSelection());
            if (!this._existingGroupButton.getSelection()) {
                group = this._newGroup.getText();
            } else if (this._is2010 && GENERAL.Equals(this._groupsCombo.getText())) {
                group = null;
            } else {
                group = this._groupsCombo.getText();
            }
            ColleagueData.setGroup(this._colleagueData, group);
            // Privacy is the combo's index, from 0 for Everyone to 4 for Only me, which matches
            // the order of the items set in createShowToArea.
            ColleagueData.setPrivacy(this._colleagueData, this._showToCombo.getSelectionIndex());
            // The values are stored before the base class closes the dialog, so the public getters
            // still return them afterwards.
            base.okPressed();
        }

        static AddEditColleagueDialog() {
            // Builds the logger by calling getCallerId, which creates the shared CallerIdImpl on
            // first use.
            AddEditColleagueDialog.Log = Logger.getLogger(ClassLiteral<AddEditColleagueDialog>.Value.getName(), AddEditColleagueDialog.getCallerId());
        }

        /// <summary>
        /// Fetches the colleague group names and hands them to the UI. It holds the container and
        /// the loading widgets so it can remove them, or skip the work once the dialog is gone.
        /// </summary>
        internal class LoadGroupsOperation : OperationBase {
            internal LoadGroupsOperation(AddEditColleagueDialog dialog, string a, TightContainer container, AnimatedLabel loadingAnimation, Label loadingLabel)
             : 
                base(a) {
                this._dialog = dialog;
                this._container = container;
                this._loadingAnimation = loadingAnimation;
                this._loadingLabel = loadingLabel;
            }

            internal static AddEditColleagueDialog getDialog(AddEditColleagueDialog.LoadGroupsOperation operation) {
                return operation._dialog;
            }

            protected internal override void run() {
                // The server's group list may be empty, and the two branches below handle that
                // case differently.
                string[] colleaguesGroups = UserProfileHelper.getSocialSite().getUserProfileManager().getColleaguesGroups();
                // In 2010 mode an empty list is replaced by a single "General" entry, so
                // PopulateGroupsRunnable takes the combo branch. Otherwise an empty list leads to
                // the new-group path.
                if (AddEditColleagueDialog.is2010(this._dialog) && colleaguesGroups.Length == 0) {
                    string[] array = new string[1];
                    array[0] = GENERAL;
                    colleaguesGroups = array;
                }
                // The sort ignores case. Example: {"beta", "Alpha", "General"} becomes {"Alpha",
                // "beta", "General"}.
                Arrays.sort(colleaguesGroups, new AddEditColleagueDialog.LoadGroupsOperation.GroupNameComparator(this));
                // The widgets are updated inside a runnable passed to JUIUtil.syncExec, and the
                // runnable checks again that the container is still alive.
                JUIUtil.syncExec(new AddEditColleagueDialog.LoadGroupsOperation.PopulateGroupsRunnable(this, this._container, this._loadingAnimation, this._loadingLabel, colleaguesGroups));
            }

            /// <summary>
            /// If the dialog was already closed, the error is dropped. Otherwise it is reported to
            /// the owner operation and the dialog is then cancelled.
            /// </summary>
            protected internal override void onError(Exception e) {
                if (this._container.isDisposed()) {
                    return;
                }
                AddEditColleagueDialog.getOwnerOp(this._dialog).onError(e);
                JUIUtil.asyncExec(new AddEditColleagueDialog.LoadGroupsOperation.CancelOnErrorRunnable(this, this._container));
            }

            internal AddEditColleagueDialog _dialog;
            private TightContainer _container;
            private AnimatedLabel _loadingAnimation;
            private Label _loadingLabel;

            /// <summary>
            /// Orders group names case-insensitively for the sort in run.
            /// </summary>
            internal class GroupNameComparator : java.lang.Object, Comparator {
                internal AddEditColleagueDialog.LoadGroupsOperation _operation;

                internal GroupNameComparator(AddEditColleagueDialog.LoadGroupsOperation operation) {
                    this._operation = operation;
                }

                public virtual int compare(string o1, string o2) {
                    return java.lang.String.instancehelper_compareToIgnoreCase(o1, o2);
                }

                /// <summary>
                /// This untyped overload is the one the interface calls; it casts both arguments to
                /// string and defers to the typed compare.
                /// </summary>
                public virtual int compare(object obj1, object obj2) {
                    return this.compare((string)obj1, (string)obj2);
                }

                /// <summary>
                /// The remaining Comparator members only forward to helpers on the Comparator type
                /// and add no logic of their own.
                /// </summary>
                public virtual Comparator thenComparing(Comparator a)
                 => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, a);
                public virtual Comparator reversed()
                 => Comparator.__n0fc25931f46fc65a052dbe47((Comparator)this);
                public virtual Comparator thenComparing(Function a, Comparator b)
                 => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, a, b);
                public virtual Comparator thenComparing(Function a)
                 => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, a);
                public virtual Comparator thenComparingInt(ToIntFunction a)
                 => Comparator.__nb04b953c84fde04b7646fdaf((Comparator)this, a);
                public virtual Comparator thenComparingLong(ToLongFunction a)
                 => Comparator.__na9863834c1fecd6e3862a9ac((Comparator)this, a);
                public virtual Comparator thenComparingDouble(ToDoubleFunction a)
                 => Comparator.__nf585929e0bbd59de4c59f838((Comparator)this, a);
                bool Comparator.equals(object a) => java.lang.Object.instancehelper_equals((object)this, a);
            }

            /// <summary>
            /// Updates the widgets with the loaded, sorted groups, removes the loading indicator
            /// and sets up the initial selection.
            /// </summary>
            internal class PopulateGroupsRunnable : java.lang.Object, java.lang.Runnable {
                internal AddEditColleagueDialog.LoadGroupsOperation _operation;
                private TightContainer _container;
                private AnimatedLabel _loadingAnimation;
                private Label _loadingLabel;
                private string[] _groups;

                internal PopulateGroupsRunnable(AddEditColleagueDialog.LoadGroupsOperation operation, TightContainer container, AnimatedLabel loadingAnimation, Label loadingLabel, string[] groups) {
                    this._operation = operation;
                    this._container = container;
                    this._loadingAnimation = loadingAnimation;
                    this._loadingLabel = loadingLabel;
                    this._groups = groups;
                }

                public virtual void run() {
                    // The dialog may have closed while the groups were loading; a disposed
                    // container means there is nothing left to update.
                    if (this._container.isDisposed()) {
                        return;
                    }
                    // The animation is stopped before it is disposed, and the loading label is
                    // removed as well.
                    this._loadingAnimation.stop(true);
                    this._loadingAnimation.dispose();
                    this._loadingLabel.dispose();
                    // The new-group radio is enabled in both branches, so a new group can always
                    // be typed.
                    AddEditColleagueDialog.getNewGroupButton(LoadGroupsOperation.getDialog(this._operation)).setEnabled(true);
                    // With no groups at all, the new-group path is preselected and focused, and OK
                    // stays disabled until NewGroupKeyListener sees some text.
                    if (this._groups.Length == 0) {
                        AddEditColleagueDialog.getNewGroupButton(LoadGroupsOperation.getDialog(this._operation)).setSelection(true);
                        AddEditColleagueDialog.getNewGroupText(LoadGroupsOperation.getDialog(this._operation)).setEnabled(true);
                        AddEditColleagueDialog.getNewGroupText(LoadGroupsOperation.getDialog(this._operation)).setFocus();
                    } else {
                        AddEditColleagueDialog.getExistingGroupButton(LoadGroupsOperation.getDialog(this._operation)).setSelection(true);
                        AddEditColleagueDialog.getExistingGroupButton(LoadGroupsOperation.getDialog(this._operation)).setEnabled(true);
                        AddEditColleagueDialog.getExistingGroupButton(LoadGroupsOperation.getDialog(this._operation)).setFocus();
                        AddEditColleagueDialog.getGroupsCombo(LoadGroupsOperation.getDialog(this._operation)).setEnabled(true);
                        AddEditColleagueDialog.getGroupsCombo(LoadGroupsOperation.getDialog(this._operation)).setItems(this._groups);
                        // Add mode targets "General". Edit mode targets the colleague's stored
                        // group, which may be null.
                        string item = (!AddEditColleagueDialog.isEditMode(LoadGroupsOperation.getDialog(this._operation))) ? GENERAL : AddEditColleagueDialog.ColleagueData.getGroup(AddEditColleagueDialog.getColleagueData(LoadGroupsOperation.getDialog(this._operation)));
                        int index = Arrays.asList(this._groups).indexOf(item);
                        // indexOf returns -1 when the target is absent, and the first entry is
                        // selected instead. Example: for groups {"Alpha", "Sales"} in add mode,
                        // "General" is missing, so index 0 ("Alpha") is selected.
                        AddEditColleagueDialog.getGroupsCombo(LoadGroupsOperation.getDialog(this._operation)).select(index >= 0 ? index : 0);
                        // A group is now always selected, so OK can be enabled.
                        AddEditColleagueDialog.getOkButton(LoadGroupsOperation.getDialog(this._operation)).setEnabled(true);
                    }
                }
            }

            /// <summary>
            /// Closes the dialog as cancelled after a load error.
            /// </summary>
            internal class CancelOnErrorRunnable : java.lang.Object, java.lang.Runnable {
                internal AddEditColleagueDialog.LoadGroupsOperation _operation;
                private TightContainer _container;

                internal CancelOnErrorRunnable(AddEditColleagueDialog.LoadGroupsOperation operation, TightContainer container) {
                    this._operation = operation;
                    this._container = container;
                }

                public virtual void run() {
                    // This guard repeats the check in onError, because the dialog may close before
                    // this runnable runs.
                    if (!this._container.isDisposed()) {
                        AddEditColleagueDialog.cancelDialog(LoadGroupsOperation.getDialog(this._operation));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the show-to caption and combo, then the team or workgroup checkbox beneath them.
        /// </summary>
        private void createShowToArea(Composite parent, MnemonicsManager mnemonicsManager) {
            TightContainer tightContainer = new TightContainer(parent, SWT.NONE, 2, false, 0, 0);
            tightContainer.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            this.createCaption(tightContainer, Messages.CooleaguesDialogShowTo, mnemonicsManager);
            TightContainer tightContainer2 = new TightContainer(tightContainer, SWT.NONE, 1, 0, 10);
            tightContainer2.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            this._showToCombo = new Combo(tightContainer2, SWT.READ_ONLY);
            this._showToCombo.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            // The item order defines the privacy values: 0 Everyone, 1 My colleagues, 2 My
            // workgroup or My team, 3 My manager, 4 Only me.
            this._showToCombo.setItems(new string[]  { Messages.CooleaguesDialogEveryone, Messages.CooleaguesDialogMyColleagues, 
            ((!this._is2010) ? Messages.CooleaguesDialogMyWorkgroup : Messages.CooleaguesDialogMyTeam), Messages.CooleaguesDialogMyManager, Messages.CooleaguesDialogOnlyMe });
            if (this._editMode) {
                // In edit mode, the stored privacy value is used directly as the combo index.
                this._showToCombo.select(ColleagueData.getPrivacy(this._colleagueData));
            } else {
                this._showToCombo.select(0);
            }
            // The checkbox is added to parent rather than the container, so it sits on its own row
            // below the show-to line.
            this._addToMyTeamButton = new Button(parent, SWT.CHECK);
            this._addToMyTeamButton.setText(mnemonicsManager.assign((!this._is2010) ? Messages.CooleaguesDialogAddToMyWorkgroup : Messages.CooleaguesDialogAddToMyTeam));
            GridData data = new GridData();
            data.verticalIndent = 5;
            this._addToMyTeamButton.setLayoutData(data);
            if (this._editMode) {
                this._addToMyTeamButton.setSelection(ColleagueData.getAddToMyTeam(this._colleagueData));
            }
        }

        private void createSeparator(Composite parent) {
            // A horizontal line that divides the group area from the show-to area.
            Label label2 = new Label(parent, SWT.SEPARATOR | SWT.HORIZONTAL);
            label2.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
        }

        /// <summary>
        /// Enables OK only while the new-group text is not empty. For example, deleting the last
        /// character disables it again.
        /// </summary>
        internal class NewGroupKeyListener : KeyAdapter {
            internal AddEditColleagueDialog _dialog;

            internal NewGroupKeyListener(AddEditColleagueDialog dialog) {
                this._dialog = dialog;
            }

            public override void keyReleased(KeyEvent e) {
                AddEditColleagueDialog.getOkButton(this._dialog).setEnabled(java.lang.String.instancehelper_length(AddEditColleagueDialog.getNewGroupText(this._dialog).getText()) > 0);
            }
        }

        /// <summary>
        /// In SWT, changing the selection between radio buttons in the same parent fires selection
        /// events on both of them. That is why this one listener, attached only to the
        /// existing-group button, reads that button's state to tell which choice is active.
        /// </summary>
        internal class ExistingGroupSelectionListener : SelectionAdapter {
            internal AddEditColleagueDialog _dialog;

            internal ExistingGroupSelectionListener(AddEditColleagueDialog dialog) {
                this._dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent @event) {
                if (AddEditColleagueDialog.getExistingGroupButton(this._dialog).getSelection()) {
                    AddEditColleagueDialog.getGroupsCombo(this._dialog).setEnabled(true);
                    AddEditColleagueDialog.getNewGroupText(this._dialog).setEnabled(false);
                    AddEditColleagueDialog.getOkButton(this._dialog).setEnabled(true);
                } else {
                    AddEditColleagueDialog.getGroupsCombo(this._dialog).setEnabled(false);
                    AddEditColleagueDialog.getNewGroupText(this._dialog).setEnabled(true);
                    AddEditColleagueDialog.getNewGroupText(this._dialog).setFocus();
                    AddEditColleagueDialog.getOkButton(this._dialog).setEnabled(java.lang.String.instancehelper_length(AddEditColleagueDialog.getNewGroupText(this._dialog).getText()) > 0);
                }
            }
        }

        /// <summary>
        /// A null mnemonicsManager leaves the text without a mnemonic.
        /// </summary>
        private void createCaption(Composite parent, string text, MnemonicsManager mnemonicsManager) {
            Label label2 = new Label(parent, SWT.NONE);
            label2.setText((mnemonicsManager != null) ? mnemonicsManager.assign(text) : text);
        }

        /// <summary>
        /// Every control in the group area starts disabled, with a loading animation and label
        /// shown in their place. LoadGroupsOperation later removes those and enables the right
        /// controls.
        /// </summary>
        private void createAddToAGroupArea(Composite parent, MnemonicsManager mnemonicsManager) {
            TightContainer composite = new TightContainer(parent, SWT.NONE, 2, false, 0, 0);
            // The caption gets no mnemonic because no manager is passed.
            this.createCaption(composite, Messages.CooleaguesDialogAddToGroup, null);
            TightContainer parent2 = new TightContainer(composite, SWT.NONE, 2, false, 0, 10);
            java.io.InputStream stream = com.daltedor.sharepoint.sidebar.Constants.getStream(ClassLiteral<SocialImages>.Value, "", "AjaxLoader.Animated", ".gif");
            FabricImages fabicIcon = FabricImages.__nb1d2d045160b0b7d9a8da4a9;
            AnimatedLabel animatedLabel = new AnimatedLabel(parent2, stream, fabicIcon);
            animatedLabel.setToolTipText(Messages.CooleaguesDialogLoadingGroups);
            animatedLabel.start();
            TightContainer parent3 = new TightContainer(parent2, SWT.NONE, 1, true, 0, 0, 2, 0);
            Label label = new Label(parent3, SWT.WRAP);
            label.setText(Messages.CooleaguesDialogLoadingGroups);
            label.setToolTipText(Messages.CooleaguesDialogLoadingGroups);
            label.setFont(JUIUtil.getItalicFont());
            // This container is the one whose disposal the loading operation checks before it
            // touches any widget.
            TightContainer composite3 = new TightContainer(parent, SWT.NONE, 1, 0, 10);
            composite3.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            this._existingGroupButton = new Button(composite3, SWT.RADIO);
            this._existingGroupButton.setText(mnemonicsManager.assign(Messages.CooleaguesDialogEcistingGroups));
            this._existingGroupButton.setEnabled(false);
            this._groupsCombo = new Combo(composite3, SWT.READ_ONLY);
            this._groupsCombo.setEnabled(false);
            this._groupsCombo.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            // Loading starts as soon as the combo exists, before the new-group controls are
            // created.
            new AddEditColleagueDialog.LoadGroupsOperation(this, "", composite3, animatedLabel, label).start();
            this._newGroupButton = new Button(composite3, SWT.RADIO);
            GridData data = new GridData();
            data.verticalIndent = 5;
            this._newGroupButton.setLayoutData(data);
            this._newGroupButton.setText(mnemonicsManager.assign(Messages.CooleaguesDialogNewGroup));
            this._newGroupButton.setEnabled(false);
            this._newGroup = new Text(composite3, SWT.BORDER);
            // A new group name is limited to 50 characters.
            this._newGroup.setTextLimit(50);
            this._newGroup.setEnabled(false);
            this._newGroup.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
            this._newGroup.addKeyListener(new AddEditColleagueDialog.NewGroupKeyListener(this));
            this._existingGroupButton.addSelectionListener(new AddEditColleagueDialog.ExistingGroupSelectionListener(this));
        }

        /// <summary>
        /// Creates the shared CallerIdImpl on the first call and returns that same instance
        /// afterwards.
        /// </summary>
        internal static CallerID getCallerId() {
            if (AddEditColleagueDialog.CallerId == null) {
                AddEditColleagueDialog.CallerId = new AddEditColleagueDialog.CallerIdImpl();
            }
            return AddEditColleagueDialog.CallerId;
        }

        /// <summary>
        /// These static accessors give the nested classes access to the dialog's private fields.
        /// </summary>
        internal static bool isEditMode(AddEditColleagueDialog dialog) {
            return dialog._editMode;
        }

        internal static AddEditColleagueDialog.ColleagueData getColleagueData(AddEditColleagueDialog dialog) {
            return dialog._colleagueData;
        }

        internal static Button getOkButton(AddEditColleagueDialog dialog) {
            return dialog._okButton;
        }

        internal static Combo getGroupsCombo(AddEditColleagueDialog dialog) {
            return dialog._groupsCombo;
        }

        internal static Button getExistingGroupButton(AddEditColleagueDialog dialog) {
            return dialog._existingGroupButton;
        }

        internal static Text getNewGroupText(AddEditColleagueDialog dialog) {
            return dialog._newGroup;
        }

        internal static Button getNewGroupButton(AddEditColleagueDialog dialog) {
            return dialog._newGroupButton;
        }

        /// <summary>
        /// Once OK has been pressed, these return the user's choices. After a cancel they still
        /// return the values set in the constructor.
        /// </summary>
        public virtual bool getAddToMyTeam() {
            return ColleagueData.getAddToMyTeam(this._colleagueData);
        }

        public virtual string getGroup() {
            return ColleagueData.getGroup(this._colleagueData);
        }

        public virtual int getPrivacy() {
            return ColleagueData.getPrivacy(this._colleagueData);
        }

        internal static ColleagueOperation getOwnerOp(AddEditColleagueDialog dialog) {
            return dialog._ownerOp;
        }

        internal static bool is2010(AddEditColleagueDialog dialog) {
            return dialog._is2010;
        }

        /// <summary>
        /// Closes the dialog through the normal cancel path, so the window ends with the cancel
        /// return code.
        /// </summary>
        internal static void cancelDialog(AddEditColleagueDialog dialog) {
            dialog.cancelPressed();
        }

        /// <summary>
        /// An empty implementation, used only as the caller id passed to Logger.getLogger.
        /// </summary>
        private sealed class CallerIdImpl : CallerID {
            internal CallerIdImpl() {
            }
        }
    }
}
