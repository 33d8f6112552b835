/*
 * Builds and runs a modal JFace check-in dialog that collects version comments, an optional
 * keep-checked-out flag and, when versioning with minor versions is on, a minor, major or
 * overwrite version choice. The constructor only stores settings; widgets are created later by
 * createDialogArea, which always adds the comments area and adds the version radio buttons only
 * when both versioning flags are true. A nested listener ties the radio buttons to the
 * keep-checked box while the dialog is open. When the OK button is pressed, buttonPressed copies
 * the widget values into plain fields before the base class closes the dialog, so the getters can
 * be read after open returns.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.services;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.util;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.views.markers;

namespace com.daltedor.sharepoint.sidebar.dialogs {
    /// <summary>
    /// The three public constants are the accepted values of dialogType and select the title and
    /// which controls appear.
    /// </summary>
    public class CheckInDialog : org.eclipse.jface.dialogs.Dialog
    {
        public const int CHECKIN_SINGLE_DOCUMENT = 0;
        public const int CHECKIN_MULTIPLE_DOCUMENTS = 1;
        public const int PUBLISH_DOCUMENTS = 2;
        private static Logger Log = Logger.getLogger(ClassLiteral<CheckInDialog>.Value.getName());

        private bool _keepDocumentChecked;
        private string _versionComments;
        private Button _keepDocumentCheckedButton;
        private Text _versionCommentsText;
        /// <summary>
        /// Stays MinorCheckIn unless a version radio is found selected on OK, so it is also the
        /// result when no radio exists or none was chosen.
        /// </summary>
        private SharepointServices.CheckInAction _checkinType = SharepointServices.CheckInAction.MinorCheckIn;
        private Button _minorVersionButton;
        private Button _majorVersionButton;
        private Button _overwriteMinorVersionButton;
        private bool _enableVersioning;
        private bool _enableMinorVersion;
        private string _minorVersion;
        private string _majorVersion;
        private string _overwriteMinorVersion;
        
        private int _dialogType;
        private string _commentSuggestion;
        
        /// <summary>
        /// commentSuggestion must not be null, because createCommentsArea reads its Length.
        /// </summary>
        public CheckInDialog(int dialogType, bool enableVersioning, bool enableMinorVersion, string minorVersion, string majorVersion, string overwriteMinorVersion, string commentSuggestion, Shell sh) : base(sh)
        {
            _versionComments = "";
            this._commentSuggestion = commentSuggestion;
            this._enableVersioning = enableVersioning;
            this._enableMinorVersion = enableMinorVersion;
            this._minorVersion = minorVersion;
            this._majorVersion = majorVersion;
            this._overwriteMinorVersion = overwriteMinorVersion;
            this._dialogType = dialogType;
        }
        
        /// <summary>
        /// Static accessors let the nested VersionSelectionListener reach private button fields
        /// through the dialog it was given.
        /// </summary>
        internal static Button accessKeepDocumentCheckedButton(CheckInDialog cid)
        {
            return cid._keepDocumentCheckedButton;
        }
        
        internal static Button accessMajorVersionButton(CheckInDialog cid)
        {
            return cid._majorVersionButton;
        }
        
        private void  createVersionTypeArea(Composite parent, MnemonicsManager mnemonisManager)
        {
            createCaption(parent, DialogMessages.CheckInDialogVersionType);
            Label hintLabel = new Label(parent, SWT.NONE);
            hintLabel.setText(DialogMessages.CheckInDialogVersionTypeDescription);
            hintLabel.setLayoutData((new GridData(SWT.FILL, SWT.FILL, true, true)));
            // One listener instance is shared by all of the version radio buttons.
            CheckInDialog.VersionSelectionListener listener = new VersionSelectionListener(this);
            _minorVersionButton = new Button(parent, SWT.RADIO);
            _minorVersionButton.addSelectionListener(listener);
            _minorVersionButton.setText(mnemonisManager.assign(_minorVersion + ' ' + DialogMessages.CheckInDialogMinorVersion));
            _majorVersionButton = new Button(parent, SWT.RADIO);
            _majorVersionButton.addSelectionListener(listener);
            _majorVersionButton.setText(mnemonisManager.assign(_majorVersion + ' ' + DialogMessages.CheckInDialogMajorVersion));
            // The overwrite option is only offered when an overwrite version string is supplied;
            // otherwise the field stays null, and buttonPressed checks for that.
            if (_overwriteMinorVersion != null)
            {
                _overwriteMinorVersionButton = new Button(parent, SWT.RADIO);
                _overwriteMinorVersionButton.addSelectionListener(listener);
                _overwriteMinorVersionButton.setText(_overwriteMinorVersion + ' ' + DialogMessages.CheckInDialogOverwriteCurentMinorVersion);
            }
        }
        
        private void  createCommentsArea(Composite parent, MnemonicsManager mnemonisManager)
        {
            createCaption(parent, mnemonisManager.assign(DialogMessages.CheckInDialogVersionComments));
            _versionCommentsText = new Text(parent, SWT.MULTI | SWT.WRAP | SWT.BORDER | SWT.V_SCROLL);
            GridData data = new GridData(SWT.FILL, SWT.FILL, true, true);
            data.heightHint = JUIUtil.scale(100);
            data.widthHint = JUIUtil.scale(200);
            _versionCommentsText.setLayoutData(data);
            _versionCommentsText.setText(_commentSuggestion);
            // Putting the caret after the suggestion's last character means typing extends the
            // suggested comment rather than replacing it.
            _versionCommentsText.setSelection(_commentSuggestion.Length);
            // The publish dialog (type 2) gets no keep-checked box, so its field stays null in
            // that case.
            if (_dialogType != 2)
            {
                _keepDocumentCheckedButton = new Button(parent, SWT.CHECK);
                // Type 1 uses the plural wording and any other type uses the singular wording.
                if (_dialogType == 1)
                {
                    _keepDocumentCheckedButton.setText(mnemonisManager.assign(DialogMessages.CheckInDialogKeepDocumentsChecked));
                }
                else
                {
                    _keepDocumentCheckedButton.setText(mnemonisManager.assign(DialogMessages.CheckInDialogKeepDocumentChecked));
                }
            }
        }
        
        private void  createCaption(Composite parent, string text)
        {
            Label caption = (Label) JUIUtil.setBoldFont(new Label(parent, SWT.NONE));
            caption.setText(text);
            caption.setLayoutData((new GridData(SWT.FILL, SWT.FILL, true, true)));
        }
        
        /// <summary>
        /// Any dialogType other than 0, 1 or 2 leaves the shell title unset.
        /// </summary>
        protected internal override void  configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            if (_dialogType == 1)
            {
                newShell.setText(SideBarMessages.CheckInMultipleDocuments);
            }
            else
            {
                if (_dialogType == 0)
                {
                    newShell.setText(SideBarMessages.CheckInTitle);
                }
                else
                {
                    if (_dialogType == 2)
                    {
                        newShell.setText(SideBarMessages.PublishMajorVersion);
                    }
                }
            }
            // Clears the shell icon.
            newShell.setImage(null);
        }
        
        protected internal override void  setShellStyle(int style)
        {
            // The requested style is ignored and the fixed value is always passed to the base
            // class instead.
            base.setShellStyle(67680);
        }
        
        public override int  open()
        {
            JUIUtil.openHelper(this);
            return base.open();
        }
        
        /// <summary>
        /// Both areas share one MnemonicsManager so the mnemonics it assigns are made by a single
        /// instance across the dialog.
        /// </summary>
        protected internal override Control  createDialogArea(Composite parent)
        {
            Composite parentComposite = (Composite) base.createDialogArea(parent);
            MnemonicsManager mnemonisManager = new MnemonicsManager(Log);
            // With versioning on but minor versions off, no radio buttons exist, and the check-in
            // type remains MinorCheckIn.
            if (_enableVersioning && _enableMinorVersion)
            {
                createVersionTypeArea(parentComposite, mnemonisManager);
            }
            createCommentsArea(parentComposite, mnemonisManager);
            return parentComposite;
        }
        
        public virtual bool  getKeepDocumentChecked()
        {
            return _keepDocumentChecked;
        }
        
        public virtual string  getVersionComments()
        {
            return _versionComments;
        }
        
        public virtual SharepointServices.CheckInAction  getCheckinType()
        {
            return _checkinType;
        }
        
        /// <summary>
        /// Id 0 is the JFace OK button; Cancel leaves every result field at its initial value.
        /// </summary>
        protected internal override void  buttonPressed(int buttonId)
        {
            if (buttonId == 0)
            {
                // Values are read before calling the base method, because the OK path closes the
                // dialog and its widgets cannot be read afterwards.
                _versionComments = _versionCommentsText.getText();
                // For publish (type 2) only the comments are stored; even if version radios were
                // shown, _checkinType keeps its MinorCheckIn default.
                if (_dialogType != 2)
                {
                    _keepDocumentChecked = _keepDocumentCheckedButton.getSelection();
                    // Buttons are tested in the order minor, major, overwrite, and the first
                    // selected one wins; each null check covers buttons that were never created.
                    if (_minorVersionButton != null && _minorVersionButton.getSelection())
                    {
                        _checkinType = SharepointServices.CheckInAction.MinorCheckIn;
                    }
                    else
                    {
                        if (_majorVersionButton != null && _majorVersionButton.getSelection())
                        {
                            _checkinType = SharepointServices.CheckInAction.MajorCheckIn;
                        }
                        else
                        {
                            if (_overwriteMinorVersionButton != null && _overwriteMinorVersionButton.getSelection())
                            {
                                _checkinType = SharepointServices.CheckInAction.OverwriteCheckIn;
                            }
                        }
                    }
                }
            }
            base.buttonPressed(buttonId);
        }

        /// <summary>
        /// Keeps the keep-checked box consistent with the chosen version type while the dialog is
        /// open.
        /// </summary>
        internal class VersionSelectionListener : Object, SelectionListener
        {
            internal CheckInDialog cid;
            
            internal VersionSelectionListener(CheckInDialog cid)
            {
                this.cid = cid;
            }
            
            public virtual void widgetSelected(SelectionEvent @event)
            {
                Button button = (Button) @event.widget;
                // SWT also notifies the radio button that is losing its selection, so only the
                // newly selected button passes this check; the null check covers dialogs without a
                // keep-checked box.
                if (button.getSelection() && CheckInDialog.accessKeepDocumentCheckedButton(cid) != null)
                {
                    // Every new version choice clears the box. For example, choosing major clears
                    // and disables it, and switching back to minor re-enables it but leaves it
                    // unchecked.
                    CheckInDialog.accessKeepDocumentCheckedButton(cid).setSelection(false);
                    CheckInDialog.accessKeepDocumentCheckedButton(cid).setEnabled((!button.Equals(CheckInDialog.accessMajorVersionButton(cid))));
                }
            }
            
            /// <summary>
            /// Default selection needs no handling.
            /// </summary>
            public virtual void widgetDefaultSelected(SelectionEvent @event)
            {
            }
        }
    }

}
