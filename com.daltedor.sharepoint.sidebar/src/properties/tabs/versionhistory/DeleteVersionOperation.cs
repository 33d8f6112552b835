/*
 * Deletes a document version as a VersionHistoryOperation. onUIStart picks the confirmation prompt
 * from the flag and stops on No, runVersionCommand passes the version and the same flag to the
 * document's deleteVersion and hands the returned versions to the base class, and
 * onGetNextOperation chains an ItemsRefreshOperation.
 */
using ikvm.runtime;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
    /// <summary>
    /// Asks for confirmation, then deletes one version or, when the flag is set, that version and
    /// all earlier ones.
    /// </summary>
    public class DeleteVersionOperation : VersionHistoryOperation {
        private VersionInfo _version;

        /// <summary>
        /// Sets both the confirmation text and the second argument to deleteVersion, so the prompt
        /// always matches what gets deleted.
        /// </summary>
        private bool deleteAllEarlierVersions;

        public DeleteVersionOperation(DocumentItem document, SideBarViewPart sidebar, VersionInfo version, bool deleteAllEarlierVersions)
            : base(SideBarMessages.DeleteDocumentVersion, document, sidebar) {
            _version = version;
            this.deleteAllEarlierVersions = deleteAllEarlierVersions;
        }

        protected internal override bool onUIStart(
        ) {
            // The base result is ignored here; only the user's answer decides whether the
            // operation goes on.
            base.onUIStart();

            string msg;
            if (deleteAllEarlierVersions) {
                msg = DialogMessages
                    .VersionHistoryDialogConfirmDeleteVersionAndAllEarlierVersions;
            } else {
                msg = DialogMessages
                    .VersionHistoryDialogConfirmDeleteVersion;
            }
            // Answering No cancels the operation before runVersionCommand runs.
            if (SWT.NO == JUIUtil.openQuestionMessageBox
                           (_sidebar.getDocumentsDialogTitle(), msg, getShell())) {
                return false;
            }
            return true;
        }

        protected internal override VersionInfo[] runVersionCommand(
        ) {
            // Only the version value of _version is sent; the returned VersionInfo array goes back
            // to the base class.
            return getDocument().deleteVersion(_version.getVersion(), deleteAllEarlierVersions);
        }

        protected internal override string getFailureMessage(
        ) {
            // This message is returned whether one version or a range was requested.
            return SideBarMessages.FailedToDeleteDocumentVersion;
        }

        /// <summary>
        /// A refresh of the document follows only when the delete succeeded.
        /// </summary>
        protected internal override OperationBase onGetNextOperation(
        ) {
            OperationBase retVal;
            if (isSuccess()) {
                retVal = new ItemsRefreshOperation(
                        _sidebar, _document);
            } else {
                retVal = null;
            }
            return retVal;
        }
    }
}
