/*
 * Wraps a Document and forwards each Document and BasicWorkFlow call to it unchanged, so a
 * subclass can override only the members it needs while the rest behave as the wrapped document
 * does. The wrapped object lives in the ContentNodeProxy base and is read back through
 * RealDocument on each call, so the proxy keeps no state of its own. The only member that does not
 * forward is accept, which hands the proxy itself to the visitor. The workflow members also
 * require the wrapped document to implement BasicWorkFlow.
 */
using System;
using com.daltedor.contentlibrary.visitors;

namespace com.daltedor.contentlibrary.proxy
{
	public class DocumentProxy : ContentNodeProxy, Document, BasicWorkFlow
	{
        /// <summary>
        /// Casts the base class's RealNode on every access rather than caching it; if RealNode is
        /// not a Document the cast throws InvalidCastException, and every forwarding member below
        /// would pass that exception on.
        /// </summary>
        protected Document RealDocument { get { return (Document)RealNode; } }

        /// <summary>
        /// Passes the document to the ContentNodeProxy base constructor; this class keeps no field
        /// of its own for it.
        /// </summary>
        public DocumentProxy(Document doc)
            : base(doc){}

        public virtual string getTitle()
        {
            return RealDocument.getTitle();
        }

        public virtual string getVersion()
        {
            return RealDocument.getVersion();
        }

        public virtual string getOwner()
        {
            return RealDocument.getOwner();
        }

        public virtual UserInfo getOwnerInfo()
        {
            return RealDocument.getOwnerInfo();
        }

        public virtual string getIcon()
        {
            return RealDocument.getIcon();
        }

        public virtual long getFileSize()
        {
            return RealDocument.getFileSize();
        }

        public virtual Object getCreated()
        {
            return RealDocument.getCreated();
        }

        public virtual string getCreatedBy()
        {
            return RealDocument.getCreatedBy();
        }

        public virtual UserInfo getCreatedByInfo()
        {
            return RealDocument.getCreatedByInfo();
        }

        public virtual Object getModified()
        {
            return RealDocument.getModified();
        }

        public virtual string getModifiedBy()
        {
            return RealDocument.getModifiedBy();
        }

        public virtual UserInfo getModifiedByInfo()
        {
            return RealDocument.getModifiedByInfo();
        }

        public virtual string getCheckinComment()
        {
            return RealDocument.getCheckinComment();
        }

        public virtual bool isCheckedoutToLocal()
        {
            return RealDocument.isCheckedoutToLocal();
        }

        public virtual ApprovalStatus getApprovalStatus()
        {
            return RealDocument.getApprovalStatus();
        }

        public virtual string getApprovalComments()
        {
            return RealDocument.getApprovalComments();
        }

        public virtual RecordDeclerationSettings getRecordDeclerationSettings()
        {
            return RealDocument.getRecordDeclerationSettings();
        }

        public virtual RatedSocialData getRatedSocialData()
        {
            return RealDocument.getRatedSocialData();
        }

        public virtual VersionInfo[] getVersions()
        {
            return RealDocument.getVersions();
        }

        public virtual void restoreVersion(string version)
        {
            RealDocument.restoreVersion(version);
        }

        public virtual VersionInfo[] deleteVersion(string version, bool deleteAllEarlierVersions)
        {
            return RealDocument.deleteVersion(version, deleteAllEarlierVersions);
        }

        public virtual bool allowsCheckIn()
        {
            return RealDocument.allowsCheckIn();
        }

        /// <summary>
        /// Check-in, check-out, publish and approval calls change the wrapped document directly;
        /// since the proxy caches nothing, later getters report whatever the wrapped document then
        /// holds.
        /// </summary>
        public virtual void checkInFile(string comment, string checkInType)
        {
            RealDocument.checkInFile(comment, checkInType);
        }

        public virtual void checkOutFile(bool toLocal)
        {
            RealDocument.checkOutFile(toLocal);
        }

        public virtual void undoCheckOut()
        {
            RealDocument.undoCheckOut();
        }

        public virtual void publishToMajor(string comment)
        {
            RealDocument.publishToMajor(comment);
        }

        public virtual bool approveReject(ApprovalStatus approveStatus, string comment)
        {
            return RealDocument.approveReject(approveStatus, comment);
        }
        
        /// <summary>
        /// Returns the wrapped document's refreshed result as is, without wrapping it in a proxy,
        /// so overrides in a subclass do not apply to the returned object.
        /// </summary>
        public virtual Document getRefreshedDocument()
        {
            return RealDocument.getRefreshedDocument();
        }

        /// <summary>
        /// Calls visitDocumentProxy with this proxy instead of forwarding to the wrapped document,
        /// so a visitor can tell a proxied document from a plain one; SearchDocument overrides this
        /// again.
        /// </summary>
        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitDocumentProxy(this);
        }

        public virtual string getAccessUrl(bool useDocumentId, bool forLink)
        {
            return RealDocument.getAccessUrl(useDocumentId, forLink);
        }

        public virtual string getWopiFrameURL(bool previewMode)
        {
            return RealDocument.getWopiFrameURL(previewMode);
        }

        #region BasicWorkFlow members
        /// <summary>
        /// Each workflow member casts the wrapped document to BasicWorkFlow on every call, so a
        /// wrapped Document that does not implement BasicWorkFlow makes these calls throw
        /// InvalidCastException, while the Document members above still work.
        /// </summary>
        public virtual bool isCompletedOK(string workFlowFieldDisplayName)
        {
            return ((BasicWorkFlow)RealDocument).isCompletedOK(workFlowFieldDisplayName);
        }

        public virtual bool isInProgress(string workFlowFieldDisplayName)
        {
            return ((BasicWorkFlow)RealDocument).isInProgress(workFlowFieldDisplayName);
        }

        public virtual string getStateName(string workFlowFieldDisplayName)
        {
            return ((BasicWorkFlow)RealDocument).getStateName(workFlowFieldDisplayName);
        }

        public virtual bool exists(string workFlowFieldDisplayName)
        {
            return ((BasicWorkFlow)RealDocument).exists(workFlowFieldDisplayName);
        }

        public virtual string getWorkFlowFormUrl()
        {
            return ((BasicWorkFlow)RealDocument).getWorkFlowFormUrl();
        }
        public virtual string getContentApprovalSettingsUrl()
        {
            return ((BasicWorkFlow)RealDocument).getContentApprovalSettingsUrl();
        }
        public virtual string getContentApprovalStatusPageUrl()
        {
            return ((BasicWorkFlow)RealDocument).getContentApprovalStatusPageUrl();
        }
        public virtual string getWorkflowsDesc()
        {
            return ((BasicWorkFlow)RealDocument).getWorkflowsDesc();
        }
        #endregion
    }
}
