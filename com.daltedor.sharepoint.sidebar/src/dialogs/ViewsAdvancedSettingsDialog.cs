/*
 * Shows a dialog with two checkboxes for view settings and applies them when the user confirms.
 * createDialogArea builds a one-column grid holding one SettingsButton per ViewConfiguration
 * setting, with both labels passed through a single MnemonicsManager. buttonPressed calls onApply
 * on both buttons only for the OK button, then hands the press to the base dialog. The checkbox
 * fields are set in createDialogArea, so buttonPressed depends on the dialog area having been
 * created first.
 */
using org.eclipse.ui.views.markers;
using com.daltedor.common;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.swt.layout;
using com.daltedor.common.controls;
using com.daltedor.configurations;
using org.eclipse.swt.graphics;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public class ViewsAdvancedSettingsDialog : Dialog
    {
        /// <summary>
        /// The logger is named after this class's full name, created once for the type, and also
        /// handed to the MnemonicsManager each time a dialog area is built.
        /// </summary>
        static ViewsAdvancedSettingsDialog() { Log = Logger.getLogger(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.dialogs.ViewsAdvancedSettingsDialog>.Value.getName()); }

        /// <summary>
        ///  Constructor
        /// </summary>
        public ViewsAdvancedSettingsDialog(Shell parentShell) :
            base(parentShell)
        {
        }

        /// <summary>
        ///  {@inheritDoc}
        /// </summary>
        protected internal override void configureShell(Shell newShell)
        {
            Shell shell = newShell;
            base.configureShell(shell);
            shell.setText(DialogMessages.ViewsAdvancedSettingsDialogTitle);
            // This runs after the base call, so any image the base configuration set on the shell
            // is cleared.
            shell.setImage((Image)null);
        }

        /// <summary>
        ///  {@inheritDoc}
        /// </summary>
        protected internal override void setShellStyle(int style)
        {
            // The incoming style argument is ignored, and the shell always gets this fixed style
            // value.
            int newShellStyle = 67680;
            base.setShellStyle(newShellStyle);
        }

        /// <summary>
        ///  {@inheritDoc}
        /// </summary>
        protected internal override Control createDialogArea(Composite parent)
        {
            Composite container = (Composite)base.createDialogArea(parent);
            GridLayout layout = new GridLayout();
            layout.numColumns = 1;
            layout.marginTop = JUIUtil.scale(7);
            layout.marginLeft = JUIUtil.scale(10);
            layout.marginBottom = JUIUtil.scale(20);
            layout.marginRight = JUIUtil.scale(30);
            layout.verticalSpacing = JUIUtil.scale(10);
            container.setLayout(layout);
            GridData layoutData = new GridData(GridData.FILL_BOTH);
            ((Control)container).setLayoutData(layoutData);
            // One manager serves both labels, so both mnemonic assignments go through the same
            // instance.
            MnemonicsManager mnemonicsManager = new MnemonicsManager(Log);
            ViewsAdvancedSettingsDialog _sth = this;
            Composite place = container;
            // Each checkbox is bound to a ViewConfiguration setting, and its field keeps it for
            // buttonPressed.
            SettingsButton settingsButton = new SettingsButton(place, SWT.CHECK, ViewConfiguration.ExcludeFoldersFromEmptyGroup);
            _sth.chkExcludeFoldersFromEmptyGroup = settingsButton;
            ((Button)this.chkExcludeFoldersFromEmptyGroup).setText(mnemonicsManager.assign(DialogMessages.ViewsExcludeFoldersFromEmptyGroup));
            ViewsAdvancedSettingsDialog _sth2 = this;
            Composite place2 = container;
            SettingsButton settingsButton2 = new SettingsButton(place2, SWT.CHECK, ViewConfiguration.ShowGroupFieldName);
            _sth2.chkShowGroupFieldName = settingsButton2;
            ((Button)this.chkShowGroupFieldName).setText(mnemonicsManager.assign(DialogMessages.ViewsShowGroupFieldName));
            return container;
        }

        /// <summary>
        ///  {@inheritDoc}
        /// </summary>
        protected internal override void buttonPressed(int buttonId)
        {
            switch (buttonId)
            {
                // 0 is the JFace OK button id. For Cancel and every other id, onApply is never
                // called.
                case 0:
                    this.chkExcludeFoldersFromEmptyGroup.onApply();
                    this.chkShowGroupFieldName.onApply();
                    break;
            }
            // This is called last so the settings are applied before the base handling of OK
            // closes the dialog.
            base.buttonPressed(buttonId);
        }

        private bool _openPropertiesWindowEveryUpload;

        /// <summary>
        /// These stay null until createDialogArea runs.
        /// </summary>
        private SettingsButton chkExcludeFoldersFromEmptyGroup;

        private SettingsButton chkShowGroupFieldName;

        private static Logger Log;
    }
}
