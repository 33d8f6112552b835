/*
 * Fetches a document's version list by giving VersionHistoryOperation getVersions as its command,
 * plus its own failure message.
 */
using System;
using ikvm.runtime;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
    public class RetrieveVersionsOperation : VersionHistoryOperation
    {
        public RetrieveVersionsOperation(
            DocumentItem document, SideBarViewPart sidebar)
            : base(SideBarMessages.RetrieveDocumentVersions, document, sidebar)
        {
        }

        /// <summary>
        /// The sidebar's version history dialog is closed first, then the base error handling runs.
        /// </summary>
        protected internal override void onUIError(Exception e) {
            _sidebar.closeVersionHistoryDialog();
            base.onUIError(e);
        }

        protected internal override string getFailureMessage () {
            return SideBarMessages.FailedToRetrieveDocumentVersions;
        }

        protected internal override VersionInfo[] runVersionCommand () {
            return getDocument().getVersions();
        }
    }
}
