/*
 * Opens the save-attachments options dialog, backed by a view model built from the current email
 * configuration.
 */
using System;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.sidebar.messaging;
using org.eclipse.swt.widgets;
using org.eclipse.jface.window;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.configurations;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public class EditSaveAttachmentsSettingsOperation : DirectMessage.DialogAsync
    {
        protected internal override void handle(Shell dlgShell, String[] msgParams)
        {
            EmailConfiguration emailConf = ExtensionsHelper.getConfigurationProvider().getEmailConfiguration();
            SaveAttachmentsOptionsDialogViewModel viewModel = new SaveAttachmentsOptionsDialogViewModel(emailConf);
            SaveAttachmentsOptionsDialog dlg = new SaveAttachmentsOptionsDialog(dlgShell, viewModel);
            // This handler does not check the dialog's result and saves nothing after the dialog
            // closes.
            dlg.open();
        }
    }
}
