/*
 * Shows a credentials dialog with an image above a two-column grid. The grid holds a message, the
 * username as an editable field or a fixed label, and a masked password field. Modify listeners on
 * both fields call updateButtons, which enables button 0 only while the trimmed username and
 * password are both non-empty; create runs the same check once after the buttons exist. When
 * button 0 is pressed, buttonPressed copies the raw text into fields that getUsername and
 * getPassword return afterwards. The shell overrides set the title, window icon, style and
 * starting position.
 */
using System;
using org.eclipse.swt;

namespace com.daltedor.common
{
    /// <summary>
    /// Dialog for displaying username/password entry fields
    /// </summary>
    public class UserPasswordDialog : global::com.daltedor.common.CredentialsDialog
    {
        /// <summary>
        /// Window title, applied to the shell in configureShell.
        /// </summary>
        private string _dialogTitle;
        /// <summary>
        /// Message text shown across both grid columns above the fields.
        /// </summary>
        private string _dialogLabel;
        /// <summary>
        /// Untrimmed password text captured when button 0 is pressed; it stays null until then.
        /// </summary>
        private string _passwordValue;
        /// <summary>
        /// Starts as the constructor's username, which may be null. It is overwritten with the
        /// typed text on button 0, but only when the username field exists.
        /// </summary>
        private string _usernameValue;
        /// <summary>
        /// Null whenever a username was given to the constructor, because a label is shown in place
        /// of this field.
        /// </summary>
        private org.eclipse.swt.widgets.Text _usernameText;
        /// <summary>
        /// createDialogArea creates this field in every case, so code that runs after create can
        /// read it without a null check.
        /// </summary>
        private org.eclipse.swt.widgets.Text _passwordText;

        /// <summary>
        /// Empty; calling it only ensures that the static constructor below has run.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
        public new static void ClassInit()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 100, 66, 103, 137, 178, 114, 127, 6 })]
        protected internal virtual void updateButtons()
        {
            // When the username is fixed, a single space stands in for it. Its length is 1 before
            // the whole check is done, so only the password decides the result.
            string username = " ";

            // Null means the username is fixed, and the placeholder above is then kept.
            if (_usernameText != null)
            {
                username = java.lang.String.instancehelper_trim(_usernameText.getText());
            }

            // This needs the password field to exist. It is created in createDialogArea and
            // create() runs that before the first call.
            string password = java.lang.String.instancehelper_trim(_passwordText.getText());
            // For example, a typed username of " bob " trims to length 3 and a password of three
            // spaces trims to length 0. Button 0 therefore stays disabled until a non-space
            // character is typed in the password.
            getButton(0).setEnabled(java.lang.String.instancehelper_length(password) > 0 && java.lang.String.instancehelper_length(username) > 0);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 130, 106, 104, 104, 105 })]
        public UserPasswordDialog(org.eclipse.swt.widgets.Shell shell, string dialogTitle, string dialogLabel, string username)
            : base(shell)
        {
            // Title and label are only stored here; they are applied once the shell and the dialog
            // area are built.
            _dialogTitle = dialogTitle;
            _dialogLabel = dialogLabel;
            // A null username means the user must type one. Any non-null value, even an empty one,
            // is shown as a read-only label.
            _usernameValue = username;
        }

        /// <summary>
        /// Leaves the username null, so the dialog shows an editable username field.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 98, 109 })]
        public UserPasswordDialog(org.eclipse.swt.widgets.Shell shell, string dialogTitle, string dialogLabel)
            : this(shell, dialogTitle, dialogLabel, null)
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 131, 130, 137, 103, 104, 104, 136, 136, 114, 105,
            112, 136, 138, 104, 105, 111, 111, 111, 105, 106, 145,
            107, 110, 108, 105, 138, 108, 137, 108, 201, 107, 109,
            138, 137, 107, 110, 211, 115, 108, 114, 110, 242, 72,
            107, 109, 138, 115, 108, 114, 110, 242, 71
        })]
        protected internal override org.eclipse.swt.widgets.Control createDialogArea(org.eclipse.swt.widgets.Composite parent)
        {
            // Layout is one column with the image above and a two-column grid of labels and fields
            // below it.
            org.eclipse.swt.widgets.Composite area = new org.eclipse.swt.widgets.Composite(parent, org.eclipse.swt.SWT.NONE);

            org.eclipse.swt.layout.GridLayout areaLayout = new org.eclipse.swt.layout.GridLayout();
            areaLayout.numColumns = 1;
            areaLayout.marginHeight = 0;
            areaLayout.marginWidth = 0;
            area.setLayout(areaLayout);
            // The runtime class of this is passed, so a subclass supplies its own class to the
            // image loader.
            org.eclipse.swt.graphics.Image image = com.daltedor.common.JUIUtil.loadImage(java.lang.Object.instancehelper_getClass(this), "/pwd-dialog.png");

            org.eclipse.swt.widgets.Label imageLabel = new org.eclipse.swt.widgets.Label(area, org.eclipse.swt.SWT.NONE);
            // Fills and grabs space both ways, so the image label takes any extra room in the
            // single column.
            org.eclipse.swt.layout.GridData imageData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
            imageLabel.setLayoutData(imageData);
            imageLabel.setImage(image);
            // Inner grid that holds the message and the label and field pairs; it also fills and
            // grabs extra space.
            org.eclipse.swt.widgets.Composite composite = new org.eclipse.swt.widgets.Composite(area, org.eclipse.swt.SWT.NONE);
            org.eclipse.swt.layout.GridLayout gridLayout = new org.eclipse.swt.layout.GridLayout();
            gridLayout.numColumns = 2;
            // Margins, spacing and minimum widths go through JUIUtil.scale, so they grow with the
            // display scaling.
            gridLayout.marginHeight = com.daltedor.common.JUIUtil.scale(10);
            gridLayout.marginWidth = com.daltedor.common.JUIUtil.scale(10);
            gridLayout.verticalSpacing = com.daltedor.common.JUIUtil.scale(10);
            gridLayout.makeColumnsEqualWidth = false;
            composite.setLayout(gridLayout);
            composite.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
            org.eclipse.swt.widgets.Label messageLabel = new org.eclipse.swt.widgets.Label(composite, org.eclipse.swt.SWT.NONE);
            messageLabel.setText(_dialogLabel);
            org.eclipse.swt.layout.GridData messageData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
            // The message spans both columns so that it sits above the label and field pairs.
            messageData.horizontalSpan = 2;
            messageLabel.setLayoutData(messageData);
            // Layout data for both caption labels is built ahead of time with no indent, so the
            // two captions line up in the first column.
            org.eclipse.swt.layout.GridData usernameLabelData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
            usernameLabelData.horizontalIndent = 0;
            org.eclipse.swt.layout.GridData passwordLabelData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
            passwordLabelData.horizontalIndent = 0;
            org.eclipse.swt.widgets.Label usernameLabel = new org.eclipse.swt.widgets.Label(composite, org.eclipse.swt.SWT.NONE);
            // The caption text comes from CommonMessages, not from the constructor.
            usernameLabel.setText(com.daltedor.common.CommonMessages.UserPasswordDialogUsername);
            usernameLabel.setLayoutData(usernameLabelData);

            // Either branch adds exactly one control, which fills the second column so that the
            // password row starts on a new grid row.
            if (_usernameValue != null)
            {
                org.eclipse.swt.widgets.Label label = new org.eclipse.swt.widgets.Label(composite, org.eclipse.swt.SWT.NONE);
                // The given username is shown as is. getUsername returns this same value, since no
                // field exists to replace it.
                label.setText(_usernameValue);
                label.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
            }
            else
            {
                // The username field is created only in this branch. Code that reads it has to
                // check for null when the username is fixed.
                _usernameText = new org.eclipse.swt.widgets.Text(composite, org.eclipse.swt.SWT.SINGLE | org.eclipse.swt.SWT.BORDER);
                org.eclipse.swt.layout.GridData gridData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
                // Gives the field a minimum width of 140 before scaling, the same as the password
                // field.
                gridData.minimumWidth = com.daltedor.common.JUIUtil.scale(140);
                _usernameText.setLayoutData(gridData);
                // Each edit rechecks the fields so the OK button follows what the user types.
                _usernameText.addModifyListener(new global::com.daltedor.common.UserPasswordDialog.UsernameModifyListener(this));
            }

            org.eclipse.swt.widgets.Label passwordLabel = new org.eclipse.swt.widgets.Label(composite, org.eclipse.swt.SWT.NONE);
            passwordLabel.setText(com.daltedor.common.CommonMessages.UserPasswordDialogPassword);
            passwordLabel.setLayoutData(passwordLabelData);
            // PASSWORD masks the typed characters, but getText still returns the real text.
            _passwordText = new org.eclipse.swt.widgets.Text(composite, org.eclipse.swt.SWT.SINGLE | org.eclipse.swt.SWT.PASSWORD | org.eclipse.swt.SWT.BORDER);
            org.eclipse.swt.layout.GridData passwordData = new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true);
            passwordData.minimumWidth = com.daltedor.common.JUIUtil.scale(140);
            _passwordText.setLayoutData(passwordData);
            // Password edits run the same check as username edits.
            _passwordText.addModifyListener(new global::com.daltedor.common.UserPasswordDialog.PasswordModifyListener(this));

            // Returns the outer composite, so the image and the grid both belong to the dialog
            // area.
            return area;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 98, 104, 109, 106 })]
        protected internal override void configureShell(org.eclipse.swt.widgets.Shell shell)
        {
            // The base configuration runs first, so the title and image set next replace whatever
            // it put on the shell.
            base.configureShell(shell);
            shell.setText(_dialogTitle);
            // The title comes from the constructor. The shell image is cleared, so the dialog has
            // no window icon.
            shell.setImage(null);
        }

        /// <summary>
        /// The style handed in is ignored, and the same fixed value is passed to the base on every
        /// call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 108, 66, 110 })]
        protected internal override void setShellStyle(int style)
        {
            base.setShellStyle(67680);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(141)]
        protected internal override org.eclipse.swt.graphics.Point getInitialLocation(org.eclipse.swt.graphics.Point dialogSize)
        {
            // The position is computed by JUIUtil from the dialog size and this dialog's own
            // shell, not left to the base class default.
            return com.daltedor.common.JUIUtil.getCenterDialogLocation(dialogSize, this.getShell());
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(148)]
        public override int open()
        {
            // Only forwards to the base class and returns its result unchanged.
            return base.open();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 104, 98, 132, 137, 178, 178, 106
        })]
        protected internal override void buttonPressed(int buttonId)
        {
            // The values are captured only for button 0, before the base class handles the press.
            // After that the text widgets may no longer be readable. Other buttons leave the
            // earlier values unchanged.
            if (buttonId == 0)
            {
                // Skipped when the username is fixed, so the constructor's value is what
                // getUsername returns.
                if (_usernameText != null)
                {
                    // The username is kept exactly as typed, without trimming, even though
                    // updateButtons trims it for its check.
                    _usernameValue = _usernameText.getText();
                }

                // The password is stored untrimmed, so it keeps any leading or trailing spaces
                // that the check ignored.
                _passwordValue = _passwordText.getText();
            }

            // Runs for every button, after any capture, so the base class still handles each
            // press.
            base.buttonPressed(buttonId);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 97, 66, 103, 105 })]
        public override void create()
        {
            // The buttons exist only after base.create(), so the first update has to come after
            // it. Until then OK would not reflect the empty fields.
            base.create();
            // With the password empty at this point, button 0 starts out disabled.
            updateButtons();
        }

        /// <summary>
        /// Returns the fixed username, or the typed text once button 0 has been pressed. With the
        /// three-argument constructor and no press of button 0, it returns null.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(188)]
        public override string getUsername()
        {
            return _usernameValue;
        }

        /// <summary>
        /// Null unless button 0 was pressed; pressing any other button leaves it as it was.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(193)]
        public override string getPassword()
        {
            return _passwordValue;
        }

        [global::IKVM.Attributes.HideFromJava]
        static UserPasswordDialog()
        {
            // Calls CredentialsDialog.staticInit when this type is initialized.
            global::com.daltedor.common.CredentialsDialog.staticInit();
        }

        /// <summary>
        /// Attached only to the username field, and only when that field exists; it rechecks the
        /// button state on every edit.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName, global::IKVM.Attributes.EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;"), global::IKVM.Attributes.Implements(new string[] { "org.eclipse.swt.events.ModifyListener" })]
        internal class UsernameModifyListener : java.lang.Object, org.eclipse.swt.events.ModifyListener
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.daltedor.common.UserPasswordDialog _dialog;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 100 })]
            internal UsernameModifyListener(global::com.daltedor.common.UserPasswordDialog upd)
            {
                _dialog = upd;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 66, 110 })]
            public virtual void modifyText(org.eclipse.swt.events.ModifyEvent e)
            {
                _dialog.updateButtons();
            }
        }

        /// <summary>
        /// Attached to the password field, which exists in every layout; it makes the same recheck.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName, global::IKVM.Attributes.EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;"), global::IKVM.Attributes.Implements(new string[] { "org.eclipse.swt.events.ModifyListener" })]
        internal class PasswordModifyListener : java.lang.Object, org.eclipse.swt.events.ModifyListener
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.daltedor.common.UserPasswordDialog _dialog;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 116 })]
            internal PasswordModifyListener(global::com.daltedor.common.UserPasswordDialog upd)
            {
                _dialog = upd;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 112, 66, 110 })]
            public virtual void modifyText(org.eclipse.swt.events.ModifyEvent e)
            {
                _dialog.updateButtons();
            }
        }
    }
}
