/*
 * Opens the mail-header mapping dialog over the mapping list of the loaded mail integration
 * configuration, and saves that configuration only when the dialog closes with OK.
 */
using System;


using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using com.daltedor.sharepoint.sidebar.messaging;
using org.eclipse.jface.window;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public class EditHeaderMapping : DirectMessage.DialogAsync
    {

        protected internal override void handle(Shell dlgShell, String[] msgParams)
        {

            MailIntegrationConfiguration configuration = MailIntegrationConfiguration.getMailIntegrationConfiguration();
            MailHeadersMappingDialog dlg = new MailHeadersMappingDialog(configuration.getMailHeaderMappingList(), dlgShell);
            // On cancel nothing is saved. On OK, the saved object is the same configuration whose
            // list was handed to the dialog.
            if (dlg.open() == Window.OK) MailIntegrationConfiguration.saveMailIntegrationConfiguration(configuration);
        }
    }
}
