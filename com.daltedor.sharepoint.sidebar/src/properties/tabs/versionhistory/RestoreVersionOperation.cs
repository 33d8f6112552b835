/*
 * Restores a document to one of its earlier versions as a NotifyingOperation. onUIStart asks the
 * user to confirm, showing the version number, when it was created and the creator's display name.
 * run restores the version and refreshes the sidebar's version list. A ContentLibraryException
 * with the PendingForApproval code is caught and only flagged, and onUIFinally then shows an
 * information box; other errors are rethrown. When the operation succeeds, an
 * ItemsRefreshOperation for the document runs next.
 */
using System;
using ikvm.runtime;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
    public class RestoreVersionOperation : NotifyingOperation
    {
        private VersionInfo _version;
        private SideBarViewPart _sidebar;
        private DocumentItem _document;
        /// <summary>
        /// Set only by run and read in onUIFinally, so the notice about approval appears after the
        /// work ends.
        /// </summary>
        private bool pendingForApproval;
        public RestoreVersionOperation(
            DocumentItem document, SideBarViewPart sidebar, VersionInfo version)
            : base(SideBarMessages.RestoreDocumentVersion)
        {
            _sidebar = sidebar;
            _document = document;
            _version = version;
        }

        protected internal override bool onUIStart () {
            base.onUIStart();
            string str = _version.getCreated();
            UserInfo userInfo =
                _version.getCreatedBy();
            // When no creator is known, an empty name goes into the confirmation text.
            string b = userInfo == null
                           ? ""
                           : userInfo.getDisplayName();
            // Any answer other than SWT.YES, closing the box included, makes onUIStart return
            // false.
            if (SWT.YES !=
                JUIUtil.openQuestionMessageBox(
                    _sidebar.getDocumentsDialogTitle(),
                    JTextUtil.format
                                (DialogMessages
                                     .VersionHistoryDialogConfirmRestoreVersion,
                                 _version.getVersion(), str, b),
                    getShell(), true)) {
                return false;
            }
            return true;
        }

        protected internal override void run () {
            try {
                JContentLibraryUtils.throwsContentLibraryException();
                _document.getDocument().restoreVersion(
                    _version.getVersion());
                // The version list is updated only after restoreVersion returns without an
                // exception.
                _sidebar.updateVersions();
            } 
                catch (ContentLibraryException e) {
                // A pending approval ends run normally instead of raising an error; any other
                // error code goes to Utils.rethrow.
                if (e.getErrorCode() == ContentLibraryError.PendingForApproval)
                {
                    pendingForApproval = true;
                    return;
                }
                Utils.rethrow(e);
            
            }
            
        }

        protected internal override void onUIFinally () {
            base.onUIFinally();
            if (pendingForApproval) {
                JUIUtil.openInformationMessageBox(
                    SideBarMessages.PendingApprovalTitle,
                    SideBarMessages.PendingApprovalMessage,
                    _sidebar.getDialogsShell());
            }
        }

        protected internal override string getFailureMessage () {
            return SideBarMessages.FailedToResporeDocumentVersion;
        }

        protected internal override OperationBase onGetNextOperation () {
            OperationBase retVal;
            // The refresh runs only when isSuccess is true; otherwise no further operation is
            // returned.
            if (isSuccess()) {
                retVal = new ItemsRefreshOperation(
                        _sidebar, _document);
            } else {
                retVal = null;
            }
            return retVal;
        }

        protected internal override Shell initShell () {
            return _sidebar.getDialogsShell();
        }

        protected internal override string getErrorDetailsMessage (
            Exception e) {
            return ResourceProvider
                .instance(_sidebar).getErrorMessage(e, null);
        }
    }
}
